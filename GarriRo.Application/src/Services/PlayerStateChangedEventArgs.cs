/*
 * Event data naming the tournament whose players changed and the kind of change.
 */
namespace GarriRo.Application.Services;

public sealed class PlayerStateChangedEventArgs(int tournamentId, PlayerStateChangeKind kind) : EventArgs
{
    public int TournamentId { get; } = tournamentId;
    public PlayerStateChangeKind Kind { get; } = kind;
}
