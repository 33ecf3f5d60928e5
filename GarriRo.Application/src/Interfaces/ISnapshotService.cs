using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Creates, checks, restores and prunes snapshots of a tournament, each kept as a serialized data
/// string.
/// </summary>
public interface ISnapshotService
{
    /// <summary>
    /// Level defaults to 0 and notes to null when the caller gives none.
    /// </summary>
    Task<Snapshot> CreateAsync(int tournamentId, SnapshotType type, string data,
        int level = 0, string? notes = null, CancellationToken ct = default);

    Task<List<Snapshot>> GetByTournamentAsync(int tournamentId, CancellationToken ct = default);

    Task<Snapshot?> GetByIdAsync(int id, CancellationToken ct = default);

    /// <summary>Verifies SHA256 integrity of a snapshot.</summary>
    Task<bool> VerifyIntegrityAsync(int snapshotId, CancellationToken ct = default);

    /// <summary>Restores a snapshot.</summary>
    Task<Snapshot> RestoreAsync(int snapshotId, CancellationToken ct = default);

    /// <summary>Prunes old snapshots of a tournament.</summary>
    Task PruneAsync(int tournamentId, CancellationToken ct = default);

    /// <summary>Computes SHA256 of a string.</summary>
    string ComputeSha256(string data);
}
