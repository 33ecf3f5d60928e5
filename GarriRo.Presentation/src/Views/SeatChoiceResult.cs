namespace GarriRo.Presentation.Views;

/// <summary>
/// Choix de l'opérateur quand un joueur doit être placé.
/// </summary>
public enum SeatChoiceResult
{
    /// <summary>
    /// Later is the first member, value 0, so it is the default choice.
    /// </summary>
    Later,
    PlaceOnFree,
    OpenNewTables,
    /// <summary>
    /// The dialog was closed without seating anyone (NewPlayersAlertDialog's "Later" too).
    /// </summary>
    Cancel
}
