/*
 * Mutable backup options whose initial values are the fallbacks passed along when
 * BackupConfigService loads stored settings.
 */
namespace GarriRo.Infrastructure.Storage;

public class BackupSettings
{
    public string LocalBackupFolder { get; set; } = string.Empty;
    public bool EnableLocalBackup { get; set; } = true;
    public bool EnableDriveBackup { get; set; }
    public int IntervalMinutes { get; set; } = 60;
    public bool AutoBackupOnTournamentEnd { get; set; }
}
