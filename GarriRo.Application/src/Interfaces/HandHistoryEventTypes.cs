/*
 * String constants naming hand-history event types, each equal to its field name. Being const, the
 * text is copied into calling code at compile time, so a changed value needs callers rebuilt.
 */
namespace GarriRo.Application.Interfaces;

public static class HandHistoryEventTypes
{
    public const string TournamentStarted = "TournamentStarted";
    public const string LevelChanged = "LevelChanged";
    public const string BreakStarted = "BreakStarted";
    public const string BreakEnded = "BreakEnded";
    public const string Elimination = "Elimination";
    public const string Rebuy = "Rebuy";
    public const string HandForHandStarted = "HandForHandStarted";
    public const string FinalTableReached = "FinalTableReached";
    public const string TournamentFinished = "TournamentFinished";
    public const string Custom = "Custom";
}
