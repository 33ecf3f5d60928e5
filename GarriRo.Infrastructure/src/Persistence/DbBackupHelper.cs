/*
 * Makes a timestamped copy of a file-based database before pending EF Core migrations run, then
 * trims older copies. BackupIfMigrationsPending checks for pending migrations and reads the file
 * path from the connection string through GetDatabasePath. It then copies the file next to itself
 * and calls PruneOldBackups, which relies on ListBackups returning copies newest first. Failures
 * in the migration check and in the copy come back as a BackupResult instead of an exception,
 * while pruning failures are ignored.
 */
using App.Text;
using Microsoft.EntityFrameworkCore;

namespace GarriRo.Infrastructure.Persistence;

public static class DbBackupHelper
{
    /// <summary>
    /// Retention limit: after each new copy, only this many newest copies are kept.
    /// </summary>
    private const int MaxBackupsToKeep = 5;
    /// <summary>
    /// Goes between the database file name and the timestamp, and ListBackups searches for the same
    /// prefix, so changing it leaves copies made under the old suffix outside pruning.
    /// </summary>
    private const string BackupSuffix = ".backup-";


    public static BackupResult BackupIfMigrationsPending(DbContext db)
    {
        if (db is null) return BackupResult.Skipped(reason: StringTable.bj());

        try
        {
            // If reading pending migrations throws, for example when the database can't be opened,
            // no copy is made and the exception message is returned in a Failed result.
            var pending = db.Database.GetPendingMigrations().ToList();
            if (pending.Count == 0) return BackupResult.Skipped(reason: StringTable.bK());
        }
        catch (Exception ex)
        {
            return BackupResult.Failed(reason: StringTable.bk() + ex.Message);
        }

        // A null path or a missing file gives Skipped rather than Failed; a relative path is
        // resolved against the current directory by File.Exists.
        var dbPath = GetDatabasePath(db);
        if (string.IsNullOrEmpty(dbPath) || !File.Exists(dbPath))
        {
            return BackupResult.Skipped(reason: StringTable.bL());
        }

        var stamp = DateTime.Now.ToString(format: StringTable.bl());
        // For example "app.db" becomes "app.db.backup-" followed by the stamp, in the same
        // directory.
        var backupPath = dbPath + BackupSuffix + stamp;

        try
        {
            // With overwrite false, an existing file with the same stamp makes the copy throw, and
            // a Failed result is returned instead of replacing the earlier copy.
            File.Copy(sourceFileName: dbPath, destFileName: backupPath, overwrite: false);
        }
        catch (Exception ex)
        {
            return BackupResult.Failed(reason: StringTable.bm() + ex.Message);
        }

        // Prune oldest if we exceed retention
        try
        {
            // Runs only after a successful copy, so the new copy counts toward the limit.
            PruneOldBackups(dbPath);
        }
        catch
        {
            // Pruning is best-effort; don't fail startup
        }

        return BackupResult.Success(path: backupPath);
    }

    public static FileInfo[] ListBackups(string dbPath)
    {
        var dir = Path.GetDirectoryName(dbPath);
        if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
        {
            return [];
        }

        var basename = Path.GetFileName(path: dbPath);
        var pattern = basename + BackupSuffix + "*";

        // Ordered newest first by creation time, which PruneOldBackups needs so that Skip keeps
        // the newest copies.
        return new DirectoryInfo(path: dir)
            .EnumerateFiles(searchPattern: pattern)
            .OrderByDescending(file => file.CreationTime)
            .ToArray();
    }

    private static void PruneOldBackups(string dbPath)
    {
        var backups = ListBackups(dbPath: dbPath);
        // For example, with 7 matching files Skip(5) leaves the 2 oldest to delete.
        if (backups.Length <= MaxBackupsToKeep) return;

        foreach (var file in backups.Skip(MaxBackupsToKeep))
        {
            try { file.Delete(); } catch { /* best effort */ }
        }
    }

    private static string? GetDatabasePath(DbContext db)
    {
        try
        {
            var connStr = db.Database.GetDbConnection().ConnectionString;
            if (string.IsNullOrEmpty(connStr)) return null;

            // Parse "Data Source=path/to/file.db"
            var parts = connStr.Split(separator: ';');
            foreach (var part in parts)
            {
                var kv = part.Split(separator: '=', count: 2);
                // The key is compared after removing spaces and lowercasing, so differently spaced
                // or cased spellings match. Splitting on the first '=' only keeps any later '=' in
                // the path value.
                if (kv.Length == 2 && kv[0].Trim().Replace(" ", "").ToLowerInvariant() == StringTable.bn())
                {
                    return kv[1].Trim();
                }
            }
        }
        catch
        {
            // Can't determine path
        }

        return null;
    }
}

/// <summary>
/// Result of a pre-migration backup attempt. `Done` is true only when a backup copy was
/// written, in which case `BackupPath` holds its location. `Reason` explains why the backup
/// was skipped or failed.
/// </summary>
public sealed record BackupResult(bool Done, string? BackupPath, string? Reason)
{
    public static BackupResult Success(string path) => new(Done: true, BackupPath: path, Reason: null);
    public static BackupResult Skipped(string reason) => new(Done: false, BackupPath: null, Reason: reason);
    public static BackupResult Failed(string reason) => new(Done: false, BackupPath: null, Reason: reason);
}
