/*
 * Stores, reads and deletes tournament presets through an EF Core context, loading each preset's
 * blind template on reads. Each write saves at once, so every call commits its own changes on the
 * shared context.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class TournamentPresetRepository : ITournamentPresetRepository
{
    private readonly GarriRoDbContext _ctx;
    public TournamentPresetRepository(GarriRoDbContext ctx) => _ctx = ctx;

    public Task<List<TournamentPreset>> GetAllAsync(CancellationToken ct = default)
        => _ctx.TournamentPresets.Include(p => p.BlindTemplate).OrderBy(p => p.Name).ToListAsync(ct);

    public Task<TournamentPreset?> GetByIdAsync(int id, CancellationToken ct = default)
        => _ctx.TournamentPresets.Include(p => p.BlindTemplate)
               .FirstOrDefaultAsync(p => p.Id == id, ct);

    public async Task AddAsync(TournamentPreset preset, CancellationToken ct = default)
    {
        _ctx.TournamentPresets.Add(preset);
        await _ctx.SaveChangesAsync(ct);
    }

    public async Task UpdateAsync(TournamentPreset preset, CancellationToken ct = default)
    {
        // Update attaches the preset and reachable entities, marking those with keys as modified,
        // so all their columns are written.
        _ctx.TournamentPresets.Update(preset);
        await _ctx.SaveChangesAsync(ct);
    }

    public async Task DeleteAsync(int id, CancellationToken ct = default)
    {
        // FindAsync checks already-tracked entities before querying; an unknown id leaves the
        // method without saving.
        var entity = await _ctx.TournamentPresets.FindAsync([id], ct);
        if (entity is not null)
        {
            _ctx.TournamentPresets.Remove(entity);
            await _ctx.SaveChangesAsync(ct);
        }
    }
}
