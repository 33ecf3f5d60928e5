using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Resume-Vorschau eines Turniers: lädt die zuletzt gespeicherte Zeitleistenmarke
/// (Snapshot) mit Integritätsprüfung. Der tatsächliche Restore wird an den
/// Snapshot-Dienst weitergereicht.
/// </summary>
public record ResumePreview(
    int SnapshotId,
    string Type,
    int Level,
    string Hash,
    bool IntegrityOk,
    string DataPreview);

public class TournamentResumeService
{
    private readonly ISnapshotService _snapshots;

    public TournamentResumeService(ISnapshotService snapshots) => _snapshots = snapshots;

    /// <summary>Liefert die Vorschau des neuesten Snapshots eines Turniers.</summary>
    public async Task<ResumePreview?> PreviewLatestAsync(int tournamentId, CancellationToken ct = default)
    {
        var snapshots = await _snapshots.GetByTournamentAsync(tournamentId, ct);
        // Newest by Timestamp wins. OrderByDescending is stable, so equal timestamps keep the
        // repository's order and the first one is taken.
        var snapshot = snapshots.OrderByDescending(s => s.Timestamp).FirstOrDefault();
        if (snapshot is null) return null;

        // A failed check does not block the preview. It is reported through IntegrityOk.
        var ok = await _snapshots.VerifyIntegrityAsync(snapshot.Id, ct);
        // Data over 200 characters is cut to its first 200 plus "…", so 500 characters show as
        // 201.
        return new ResumePreview(
            snapshot.Id,
            snapshot.Type.ToString(),
            snapshot.Level,
            snapshot.SHA256Hash,
            ok,
            snapshot.Data.Length > 200 ? snapshot.Data[..200] + "…" : snapshot.Data);
    }

    /// <summary>
    /// Restore is passed straight to the snapshot service, with no integrity check here.
    /// </summary>
    public Task<Snapshot> RestoreSnapshotAsync(int snapshotId, CancellationToken ct = default) =>
        _snapshots.RestoreAsync(snapshotId, ct);
}
