/*
 * Service contract for tournament presets. SaveAsync is its single save entry point and returns a
 * TournamentPreset, whereas the repository's add and update return nothing.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface ITournamentPresetService
{
    Task<List<TournamentPreset>> GetAllAsync(CancellationToken ct = default);
    Task<TournamentPreset?> GetByIdAsync(int id, CancellationToken ct = default);
    Task<TournamentPreset> SaveAsync(TournamentPreset preset, CancellationToken ct = default);
    Task DeleteAsync(int id, CancellationToken ct = default);
}
