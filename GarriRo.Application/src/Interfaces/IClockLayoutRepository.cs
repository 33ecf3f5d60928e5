using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Stores the clock display layouts with their cells; built-in templates cannot be deleted.
/// </summary>
public interface IClockLayoutRepository
{
    Task<List<ClockLayout>> GetAllAsync(CancellationToken ct = default);
    Task<ClockLayout> GetByIdAsync(int id, CancellationToken ct = default);
    Task<ClockLayout> SaveAsync(ClockLayout layout, CancellationToken ct = default);
    Task DeleteAsync(int id, CancellationToken ct = default);
    /// <summary>
    /// Copies the stored layout under the given id, saving the copy as newName.
    /// </summary>
    Task<ClockLayout> DuplicateAsync(int id, string newName, CancellationToken ct = default);

    /// <summary>
    /// Default does nothing, so implementations without pending changes need not override it.
    /// </summary>
    void DiscardChanges() { }
}
