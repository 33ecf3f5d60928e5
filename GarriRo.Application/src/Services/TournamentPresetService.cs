using GarriRo.Domain.Entities;
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

/// <summary>
/// Stores named tournament configurations, so that the standard buy-in, payout and blind
/// structure does not have to be set up again from the dropdowns every time.
/// </summary>
public class TournamentPresetService : ITournamentPresetService
{
    private readonly ITournamentPresetRepository _repo;

    public TournamentPresetService(ITournamentPresetRepository repo) => _repo = repo;

    public Task<List<TournamentPreset>> GetAllAsync(CancellationToken ct = default) => _repo.GetAllAsync(ct);
    public Task<TournamentPreset?> GetByIdAsync(int id, CancellationToken ct = default) => _repo.GetByIdAsync(id, ct);

    public async Task<TournamentPreset> SaveAsync(TournamentPreset preset, CancellationToken ct = default)
    {
        // A blank name is rejected before any timestamp is touched, so a failed save leaves the
        // preset unchanged.
        if (string.IsNullOrWhiteSpace(preset.Name)) throw new ArgumentException(Locale.TournamentPreset.Name);

        // UpdatedAt is set on every save, including the first, so a new preset has both timestamps
        // set.
        preset.UpdatedAt = DateTime.UtcNow;
        // Id 0 marks a preset that has never been stored, so only then is CreatedAt set and the
        // row added.
        if (preset.Id is 0)
        {
            preset.CreatedAt = DateTime.UtcNow;
            await _repo.AddAsync(preset, ct);
        }
        else await _repo.UpdateAsync(preset, ct);

        return preset;
    }

    public Task DeleteAsync(int id, CancellationToken ct = default) => _repo.DeleteAsync(id, ct);
}
