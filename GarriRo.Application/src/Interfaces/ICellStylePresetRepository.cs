/*
 * Persistence for cell style presets; SaveAsync returns the saved preset and GetByIdAsync may
 * yield null.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface ICellStylePresetRepository
{
    Task<List<CellStylePreset>> GetAllAsync(CancellationToken ct = default);
    Task<CellStylePreset?> GetByIdAsync(int id, CancellationToken ct = default);
    Task<CellStylePreset> SaveAsync(CellStylePreset preset, CancellationToken ct = default);
    Task DeleteAsync(int id, CancellationToken ct = default);
}
