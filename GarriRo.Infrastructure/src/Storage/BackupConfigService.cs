/*
 * Copies backup and Google Drive options between a key-value settings store and two settings
 * objects passed in at construction. LoadAsync overwrites those objects' properties in place and
 * passes each property's current value along as the fallback. SaveAsync writes every property back
 * under the same keys. The objects are changed rather than replaced, so any code holding the same
 * instances sees the loaded values without reading them again. Null strings are stored as empty
 * strings.
 */
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Storage;

public class BackupConfigService
{
    /// <summary>
    /// LoadAsync and SaveAsync share these key names, so renaming one cuts off values stored under
    /// the old name.
    /// </summary>
    private const string K_LocalEnabled = "backup.local.enabled";
    private const string K_LocalFolder = "backup.local.folder";
    private const string K_DriveEnabled = "backup.drive.enabled";
    private const string K_Interval = "backup.interval.minutes";
    private const string K_AutoOnEnd = "backup.auto.tournament.end";
    private const string K_DriveCred = "drive.credentials.path";
    private const string K_DriveFolder = "drive.folder.id";

    private readonly ISettingsService _settings;
    private readonly BackupSettings _backupSettings;
    private readonly GoogleDriveSettings _driveSettings;

    public BackupConfigService(ISettingsService settings, BackupSettings backup, GoogleDriveSettings drive)
    {
        _settings = settings;
        _backupSettings = backup;
        _driveSettings = drive;
    }

    public async Task LoadAsync()
    {
        _backupSettings.EnableLocalBackup = await _settings.GetAsync(K_LocalEnabled, _backupSettings.EnableLocalBackup);
        // For string keys a null read keeps the current value, so the value from BackupSettings
        // remains in place.
        _backupSettings.LocalBackupFolder = await _settings.GetAsync(K_LocalFolder) ?? _backupSettings.LocalBackupFolder;
        _backupSettings.EnableDriveBackup = await _settings.GetAsync(K_DriveEnabled, _backupSettings.EnableDriveBackup);
        _backupSettings.IntervalMinutes = await _settings.GetAsync(K_Interval, _backupSettings.IntervalMinutes);
        _backupSettings.AutoBackupOnTournamentEnd = await _settings.GetAsync(K_AutoOnEnd, _backupSettings.AutoBackupOnTournamentEnd);

        _driveSettings.CredentialsJsonPath = await _settings.GetAsync(K_DriveCred) ?? _driveSettings.CredentialsJsonPath;
        var folderId = await _settings.GetAsync(K_DriveFolder);
        // Blank or whitespace-only IDs become null again, which reverses SaveAsync storing a null
        // FolderId as an empty string.
        _driveSettings.FolderId = string.IsNullOrWhiteSpace(folderId) ? null : folderId;
    }

    public async Task SaveAsync()
    {
        await _settings.SetAsync(K_LocalEnabled, _backupSettings.EnableLocalBackup);
        await _settings.SetAsync(K_LocalFolder, _backupSettings.LocalBackupFolder ?? string.Empty);
        await _settings.SetAsync(K_DriveEnabled, _backupSettings.EnableDriveBackup);
        await _settings.SetAsync(K_Interval, _backupSettings.IntervalMinutes);
        await _settings.SetAsync(K_AutoOnEnd, _backupSettings.AutoBackupOnTournamentEnd);

        await _settings.SetAsync(K_DriveCred, _driveSettings.CredentialsJsonPath ?? string.Empty);
        await _settings.SetAsync(K_DriveFolder, _driveSettings.FolderId ?? string.Empty);
    }
}
