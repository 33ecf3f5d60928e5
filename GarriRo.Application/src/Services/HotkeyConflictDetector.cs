using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Services;

/// <summary>
/// Detects conflicts on a <see cref="Domain.Entities.AppSettings.Hotkeys"/> dictionary —
/// pairs of actions that share a non-empty binding. Empty bindings are ignored
/// (both actions can be left unbound without a conflict).
/// </summary>
public static class HotkeyConflictDetector
{
    /// <summary>
    /// A and B are ordered as they were enumerated from the map; Binding is the shared value, equal
    /// for both.
    /// </summary>
    public sealed record Conflict(HotkeyAction A, HotkeyAction B, HotkeyBinding Binding);

    public static List<Conflict> Find(IReadOnlyDictionary<HotkeyAction, HotkeyBinding>? map)
    {
        var result = new List<Conflict>();
        // A null map is treated like an empty one: no conflicts, no exception.
        if (map is null) return result;

        // Only consider non-empty bindings — both pressing the same key is
        // a real conflict, while two empty bindings are intentional ("unbound").
        var nonEmpty = new List<KeyValuePair<HotkeyAction, HotkeyBinding>>();
        foreach (var kv in map)
        {
            if (kv.Value is null || kv.Value.IsEmpty) continue;
            nonEmpty.Add(kv);
        }

        for (int i = 0; i < nonEmpty.Count; i++)
        {
            for (int j = i + 1; j < nonEmpty.Count; j++)
            {
                // Compares with the record's == operator, so two distinct instances with equal
                // components conflict. Three actions on one key yield three pairs, not one group.
                if (nonEmpty[i].Value == nonEmpty[j].Value)
                {
                    result.Add(new Conflict(nonEmpty[i].Key, nonEmpty[j].Key, nonEmpty[i].Value));
                }
            }
        }
        return result;
    }
}
