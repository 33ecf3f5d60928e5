/*
 * Saves and loads persisted tournament clock state by tournament id; loading may return null.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface IClockStateStore
{
    Task SaveAsync(TournamentClockState state, CancellationToken ct = default);
    Task<TournamentClockState?> LoadAsync(int tournamentId, CancellationToken ct = default);
}
