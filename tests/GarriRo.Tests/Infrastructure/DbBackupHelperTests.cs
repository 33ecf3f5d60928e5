using GarriRo.Infrastructure.Persistence;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// Only ListBackups runs here. BackupIfMigrationsPending (naming the copy, pruning to five) needs
/// a context with pending migrations, which opens a database, and its stamp format and every
/// Skipped/Failed reason come from hidden strings (StringTable.bl, bj, bK, bk...).
/// </summary>
public class DbBackupHelperTests
{
    [Fact]
    public void Lists_only_this_databases_backups_newest_first()
    {
        var dir = Directory.CreateTempSubdirectory("garriro-backups-").FullName;
        try
        {
            var db = Path.Combine(dir, "garriro.db");
            File.WriteAllText(db, "db");
            var names = new[] { "garriro.db.backup-b", "garriro.db.backup-c", "garriro.db.backup-a" };
            var created = new[] { 20, 0, 10 };
            for (var i = 0; i < names.Length; i++)
            {
                var path = Path.Combine(dir, names[i]);
                File.WriteAllText(path, "copy");
                File.SetCreationTime(path, new DateTime(2026, 1, 1).AddDays(created[i]));
            }
            File.WriteAllText(Path.Combine(dir, "other.db.backup-20260401-0000"), "x");
            File.WriteAllText(Path.Combine(dir, "garriro.db.bak"), "x");

            var listed = DbBackupHelper.ListBackups(db).Select(f => f.Name);

            Assert.Equal(["garriro.db.backup-b", "garriro.db.backup-a", "garriro.db.backup-c"], listed);
            Assert.Empty(DbBackupHelper.ListBackups(Path.Combine(dir, "missing", "garriro.db")));
        }
        finally { Directory.Delete(dir, recursive: true); }
    }
}
