using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Announcer of blind-structure mutations.
/// </summary>
public sealed class BlindStructureChanges
{
    /// <summary>
    /// Handlers get the template id and an ordered copy of its levels.
    /// </summary>
    public event EventHandler<(int TemplateId, IReadOnlyList<BlindLevel> Levels)>? Saved;

    public void RaiseSaved(BlindTemplate template)
    {
        // Templates with a non-positive id or null levels raise nothing.
        if (template.Id <= 0 || template.Levels is null)
            return;

        // Snapshot the levels — otherwise the consumer only sees the original
        // collection reference, which the editor usually still owns and may
        // keep mutating after save completes.
        var snapshot = template.Levels
            .OrderBy(l => l.LevelNumber)
            .ToList();

        // The copy is sorted by LevelNumber, so listeners need not sort it.
        Saved?.Invoke(this, (template.Id, snapshot));
    }
}
