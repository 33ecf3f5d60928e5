/*
 * Preset persistence with separate AddAsync and UpdateAsync operations, while reads return every
 * preset or one nullable preset by id.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface ITournamentPresetRepository
{
    Task<List<TournamentPreset>> GetAllAsync(CancellationToken ct = default);
    Task<TournamentPreset?> GetByIdAsync(int id, CancellationToken ct = default);
    Task AddAsync(TournamentPreset preset, CancellationToken ct = default);
    Task UpdateAsync(TournamentPreset preset, CancellationToken ct = default);
    Task DeleteAsync(int id, CancellationToken ct = default);
}
