/*
 * Reads and writes cell style presets through the EF Core context: it lists them by name, fetches
 * one by id, inserts or updates on save, and deletes after detaching layout cells that use the
 * preset.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class CellStylePresetRepository : ICellStylePresetRepository
{
    private readonly GarriRoDbContext _db;

    public CellStylePresetRepository(GarriRoDbContext db)
    {
        _db = db;
    }

    public async Task<List<CellStylePreset>> GetAllAsync(CancellationToken ct = default)
    {
        return await _db.CellStylePresets
            .OrderBy(p => p.Name)
            .ToListAsync(ct);
    }

    public async Task<CellStylePreset?> GetByIdAsync(int id, CancellationToken ct = default)
    {
        return await _db.CellStylePresets
            .FirstOrDefaultAsync(p => p.Id == id, ct);
    }

    public async Task<CellStylePreset> SaveAsync(
        CellStylePreset preset,
        CancellationToken ct = default)
    {
        preset.UpdatedAt = DateTime.UtcNow;

        // Id zero means not yet stored, so the preset gets a creation time and is added; any other
        // id is attached as modified.
        if (preset.Id == 0)
        {
            preset.CreatedAt = DateTime.UtcNow;
            _db.CellStylePresets.Add(preset);
        }
        else
        {
            _db.CellStylePresets.Update(preset);
        }

        await _db.SaveChangesAsync(ct);
        return preset;
    }

    public async Task DeleteAsync(int id, CancellationToken ct = default)
    {
        var preset = await _db.CellStylePresets.FindAsync([id], ct);
        // An unknown id is silently ignored.
        if (preset is null) return;

        var referencingCells = await _db.ClockLayoutCells
            .Where(c => c.CellStylePresetId == id)
            .ToListAsync(ct);

        // Cells are unlinked and the preset removed in one SaveChangesAsync, so no cell keeps a
        // dangling preset id.
        foreach (var cell in referencingCells)
            cell.CellStylePresetId = null;

        _db.CellStylePresets.Remove(preset);
        await _db.SaveChangesAsync(ct);
    }
}
