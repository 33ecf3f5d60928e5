/*
 * Raises PlayersChanged on the calling thread, with this notifier as the sender; if nothing is
 * subscribed, the call does nothing.
 */
namespace GarriRo.Application.Services;

public sealed class PlayerStateNotifier : IPlayerStateNotifier
{
    public event EventHandler<PlayerStateChangedEventArgs>? PlayersChanged;

    public void NotifyPlayersChanged(int tournamentId, PlayerStateChangeKind kind)
        => PlayersChanged?.Invoke(this, new PlayerStateChangedEventArgs(tournamentId, kind));
}
