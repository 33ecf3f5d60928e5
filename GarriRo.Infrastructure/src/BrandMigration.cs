using GarriRo.Application.Services;
using Microsoft.Win32;

namespace GarriRo.Infrastructure;

/// <summary>
/// Renames the historical <c>StackPilot</c> install + data paths to
/// <c>GarriRo</c> so a user updating from a StackPilot build keeps their
/// data. Idempotent: each rename only happens when the legacy path exists
/// and the target doesn't.
///
/// Covers three layers:
/// <list type="bullet">
///   <item><description>Data folder: <c>%LocalAppData%\StackPilot\</c> → <c>%LocalAppData%\GarriRo\</c>.</description></item>
///   <item><description>Run key: <c>HKCU\Software\Microsoft\Windows\CurrentVersion\Run\StackPilot</c>
///         → <c>...\Run\GarriRo</c>.</description></item>
///   <item><description>App-binary sidecars: <c>stackpilot.db[-wal|-shm]</c>
///         next to the running exe — renamed, then moved into the new data
///         folder rather than left behind in the install folder.</description></item>
/// </list>
///
/// Pure side-effecting startup hook; no return value. The caller should
/// invoke it BEFORE the SQLite/Kestrel stack is initialized so the database
/// provider hasn't already grabbed a file handle on the legacy path.
/// </summary>
public static class BrandMigration
{
    const string Legacy  = "StackPilot";
    const string Current = "GarriRo";

    const string CurrentDbFile     = "garriro.db";
    const string LegacyDbFile      = "stackpilot.db";

    public static void Run()
    {
        // When the data paths are redirected, the legacy layout doesn't
        // apply. Skip entirely.
        if (AppDataPaths.IsRedirected) return;

        // Each step is wrapped on its own, so a failure in one (a locked file, a denied registry
        // write) still lets the later steps run.
        try { MigrateDataFolder(); }      catch { /* non-fatal */ }
        try { MigrateRunRegistryName(); } catch { /* non-fatal */ }
        try { MigrateSidecarDbFiles(); }  catch { /* non-fatal */ }
    }

    private static void MigrateDataFolder()
    {
        var localApp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        var legacyDir  = Path.Combine(localApp, Legacy);
        var currentDir = Path.Combine(localApp, Current);
        if (!Directory.Exists(legacyDir)) return;
        if (Directory.Exists(currentDir)) return; // already migrated
        // Directory.Move throws if the target appears between the check and the move; the caller
        // swallows that and the legacy folder stays as it was.
        Directory.Move(legacyDir, currentDir);
    }

    private static void MigrateRunRegistryName()
    {
        // Use the user's hive (CurrentUser) rather than LocalMachine — the
        // app installs don't require admin elevation, and the autostart
        // entry is per-user anyway.
        const string RunPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
        // The Run entry is a value of the Run key named after the brand.
        using var run = Registry.CurrentUser.OpenSubKey(RunPath, writable: true);
        var legacyValue = run?.GetValue(Legacy, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
        if (run is null || legacyValue is null) return;

        // Don't clobber an already-new entry; if both values exist, the legacy one is left untouched.
        if (run.GetValue(Current) is not null) return;

        // Write the new value with the legacy value's data and type, then delete legacy.
        run.SetValue(Current, legacyValue, run.GetValueKind(Legacy));
        run.DeleteValue(Legacy, throwOnMissingValue: false);
    }

    private static void MigrateSidecarDbFiles()
    {
        // An unpackaged install may have written the DB next to the exe.
        // Rename a legacy file there first, then move the DB into the data
        // folder so it isn't stranded in the install folder.
        var appDir   = AppDomain.CurrentDomain.BaseDirectory;
        var localApp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        var current  = Path.Combine(localApp, Current);

        // The main file and its -wal and -shm companions are handled by suffix, e.g.
        // stackpilot.db-wal becomes garriro.db-wal.
        foreach (var suffix in new[] { "", "-wal", "-shm" })
        {
            // Side-by-exe legacy → side-by-exe new name
            var legacyExe = Path.Combine(appDir, LegacyDbFile + suffix);
            var targetExe = Path.Combine(appDir, CurrentDbFile + suffix);
            // A file that already has the new name wins, and the legacy file stays beside the exe.
            if (File.Exists(legacyExe) && !File.Exists(targetExe))
            {
                File.Move(legacyExe, targetExe);
            }
        }

        // Created even when no file is moved; this is a no-op if the folder already exists.
        Directory.CreateDirectory(current);
        // The set moves only when the data folder holds none of its files, so a journal never
        // lands beside a different database.
        foreach (var s in new[] { "", "-wal", "-shm" })
            if (File.Exists(Path.Combine(current, CurrentDbFile + s))) return;
        foreach (var suffix in new[] { "", "-wal", "-shm" })
        {
            // Side-by-exe new name → data folder
            var exeDb    = Path.Combine(appDir, CurrentDbFile + suffix);
            var targetDb = Path.Combine(current, CurrentDbFile + suffix);
            // Each file moves only when its target is absent.
            if (File.Exists(exeDb) && !File.Exists(targetDb))
            {
                File.Move(exeDb, targetDb);
            }
        }
    }
}
