using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// CRUD de denominaciones de fichas con sus imágenes.
/// </summary>
public interface IChipService
{
    /// <summary>
    /// Chips with their images, in stored order.
    /// </summary>
    Task<List<ChipDenomination>> GetAllAsync(CancellationToken ct = default);
    /// <summary>
    /// Copies the image at the source path and stores a new chip of the given value.
    /// </summary>
    Task<ChipDenomination> AddAsync(string sourceImagePath, decimal value, CancellationToken ct = default);
    /// <summary>
    /// Updates metadata only; use ReplaceImageAsync to change the picture.
    /// </summary>
    Task UpdateAsync(ChipDenomination chip, CancellationToken ct = default);
    /// <summary>Sustituye la imagen conservando los metadatos.</summary>
    Task ReplaceImageAsync(int chipId, string newSourceImagePath, CancellationToken ct = default);
    /// <summary>Borra la ficha y su imagen.</summary>
    Task DeleteAsync(int chipId, CancellationToken ct = default);
    /// <summary>
    /// Recalcula <see cref="ChipDenomination.DisplayOrder"/> ordenando las
    /// fichas por <see cref="ChipDenomination.Value"/> y persiste el resultado.
    /// </summary>
    Task ReorderByValueAsync(CancellationToken ct = default);
}
