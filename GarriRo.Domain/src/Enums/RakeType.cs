namespace GarriRo.Domain.Enums;

/// <summary>
/// How a tournament takes its rake; stored by name in <c>Tournament.RakeType</c>.
/// </summary>
public enum RakeType { None, Percent }
