using App.Text;
using Microsoft.Data.Sqlite;

namespace GarriRo.Infrastructure.Persistence;

/// <summary>
/// Wipe an *expired trial's* data by moving the local database files aside into a backup,
/// so the user's data is still there when (if) they ever license the app.
/// </summary>
public static class TrialDataReset
{
    /// <summary>
    /// Suffixes appended to the database path, one per file that makes up the database. Each one
    /// present is copied and deleted as a set.
    /// </summary>
    private static readonly string[] Sqlite = [StringTable.aD(), StringTable.aE(), StringTable.ad()];

    public static string BackupPathFor(string dbPath) => dbPath + StringTable.bV();

    /// <summary>True if a backup exists — the wipe has run at least once.</summary>
    public static bool HasBackup(string dbPath)
        => !string.IsNullOrWhiteSpace(dbPath) && File.Exists(BackupPathFor(dbPath));

    /// <summary>
    /// Snapshot the database files to a backup, then remove them — leaving a backup behind means
    /// Restore() can reverse the wipe later (e.g. if the user re-opens the trial).
    /// </summary>
    public static void BackupAndWipe(string dbPath)
    {
        if (string.IsNullOrWhiteSpace(dbPath)) return;
        // Pooled connections keep the files open, so the pools must be cleared before they are
        // copied or deleted.
        SqliteConnection.ClearAllPools();           // release our own connection before touching the files

        if (!File.Exists(dbPath)) return;           // no database yet — nothing to protect, nothing to wipe

        var backupPath = BackupPathFor(dbPath);
        SnapshotFiles(dbPath, backupPath);
        // Deletion happens only after every copy succeeded; if a copy throws, the originals stay
        // in place.
        RemoveAll(dbPath);
    }

    /// <summary>
    /// Put the trial data back from the backup, for a licensed install or a reopened trial,
    /// then remove the backup.
    /// </summary>
    public static bool Restore(string dbPath)
    {
        if (!HasBackup(dbPath)) return false;
        SqliteConnection.ClearAllPools();
        var backupPath = BackupPathFor(dbPath);
        // Current files are cleared first, so a file with no counterpart in the backup can't mix
        // with the restored ones.
        RemoveAll(dbPath);
        SnapshotFiles(backupPath, dbPath);
        // The backup is dropped only after the copy back. A failed copy throws before this,
        // leaving the backup and HasBackup true.
        RemoveAll(backupPath);
        return true;
    }

    private static void SnapshotFiles(string src, string dst)
    {
        foreach (var ext in Sqlite)
        {
            var from = src + ext;
            // Missing files are skipped; existing targets are overwritten.
            if (File.Exists(from)) File.Copy(from, dst + ext, true);
        }
    }

    private static void RemoveAll(string dbPath)
    {
        foreach (var ext in Sqlite)
        {
            var f = dbPath + ext;
            if (!File.Exists(f)) continue;
            // A locked or undeletable file is left behind silently, so a later File.Exists check
            // can still see it.
            try { File.Delete(f); } catch { /* best-effort */ }
        }
    }
}
