/*
 * Writes one backup payload to a timestamped local file, uploads it to Google Drive, or does both,
 * as the BackupSettings flags direct. It reports both outcomes in a BackupResult. The two targets
 * are tried independently: a failure in one is caught and recorded and does not stop the other.
 * When an entitlement service is supplied, the Drive upload also requires the CloudBackup feature.
 */
using App.Text;
using GarriRo.Application.Licensing;

namespace GarriRo.Infrastructure.Storage;

public record BackupResult(bool LocalSaved, string? LocalPath, bool DriveUploaded, string? DriveFileId, string? Error)
{
    public bool AnySucceeded => LocalSaved || DriveUploaded;
    /// <summary>
    /// Any recorded error makes this true, so a result can be both Failed and AnySucceeded when
    /// only one target worked.
    /// </summary>
    public bool Failed => Error is not null;

    public static BackupResult Fail(string error) => new(false, null, false, null, error);
}

public class BackupService
{
    private readonly BackupSettings _settings;
    private readonly IGoogleDriveService _drive;
    private readonly IEntitlementService? _entitlements;

    public BackupService(BackupSettings settings, IGoogleDriveService drive, IEntitlementService? entitlements = null)
    {
        _settings = settings;
        _drive = drive;
        // Without an entitlement service the Drive entitlement check simply doesn't apply.
        _entitlements = entitlements;
    }

    public async Task<BackupResult> BackupAsync(byte[] content, string fileName, string mimeType, CancellationToken ct = default)
    {
        string? localPath = null;
        bool localSaved = false;
        string? driveFileId = null;
        bool driveUploaded = false;
        string? error = null;

        if (_settings.EnableLocalBackup && !string.IsNullOrWhiteSpace(_settings.LocalBackupFolder))
        {
            try
            {
                // The UTC timestamp prefix in the name keeps backups of the same fileName that are
                // made in different seconds from overwriting each other.
                localPath = Path.Combine(_settings.LocalBackupFolder, $"{DateTime.UtcNow:yyyyMMdd-HHmmss}{StringTable.GT()}{fileName}");
                // The file name may hold sub-folders, so the file's own folder is created.
                Directory.CreateDirectory(Path.GetDirectoryName(localPath)!);
                await File.WriteAllBytesAsync(localPath, content, ct);
                localSaved = true;
            }
            catch (Exception ex)
            {
                error = StringTable.Gt() + ex.Message;
            }
        }

        bool driveAllowed = _entitlements?.Has(Feature.CloudBackup) ?? true;
        if (_settings.EnableDriveBackup && driveAllowed)
        {
            try
            {
                driveFileId = await _drive.UploadAsync(content, fileName, mimeType, ct);
                driveUploaded = true;
            }
            catch (Exception ex)
            {
                // When both targets fail, the Drive message is added to the local one so neither
                // error is lost.
                error = (error is null ? StringTable.Gu() : error + StringTable.GU()) + ex.Message;
            }
        }

        return new BackupResult(localSaved, localPath, driveUploaded, driveFileId, error);
    }
}
