namespace GarriRo.Domain.Enums;

/// <summary>
/// How the number of paid places is set; stored by name in <c>Tournament.PaidPlacesType</c>.
/// </summary>
public enum PaidPlacesType { Auto, Percent }
