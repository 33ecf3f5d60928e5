namespace GarriRo.Application.Services;

/// <summary>Why the roster changed.</summary>
public enum PlayerStateChangeKind
{
    Unspecified = 0,
    Elimination = 1,
    Rebuy = 2,
    Registration = 3,
    SeatsOnly = 4,
    Structural = 5,
}

/// <summary>Event bus signalling roster changes of a tournament.</summary>
public interface IPlayerStateNotifier
{
    /// <summary>
    /// Listeners get the tournament id and the reason for the roster change.
    /// </summary>
    event EventHandler<PlayerStateChangedEventArgs>? PlayersChanged;

    void NotifyPlayersChanged(int tournamentId, PlayerStateChangeKind kind);
}
