using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// Punct de salvare (Savepoint) pentru turneele active.
/// Permite restaurarea stării de joc dacă aplicația sau devicul se oprește brusc.
/// </summary>
public class Snapshot
{
    /// <summary>
    /// Primary key; several snapshots can exist per tournament, ordered by Timestamp.
    /// </summary>
    public int Id { get; set; }

    /// <summary>ID-ul turneului activ salvat.</summary>
    public int TournamentId { get; set; }
    /// <summary>
    /// Null unless loaded; TournamentId alone links the save point to its tournament.
    /// </summary>
    public Tournament? Tournament { get; set; }

    /// <summary>Tipul snapshotului.</summary>
    public SnapshotType Type { get; set; } = SnapshotType.AutoSave;

    /// <summary>Nivelul/Blind-ul jucat la data la care a fost luat snapshotul.</summary>
    public int Level { get; set; }

    /// <summary>Timpul la care a fost luat snapshotul.</summary>
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    /// <summary>Datele salvate ale stării turneului.</summary>
    public string Data { get; set; } = string.Empty;

    /// <summary>Hash SHA256 asupra Data pentru detectarea coruperii.</summary>
    public string SHA256Hash { get; set; } = string.Empty;

    /// <summary>Notă operator (opțional).</summary>
    public string? Notes { get; set; }
}
