namespace GarriRo.Infrastructure.Storage;

/// <summary>
/// The service-account credentials file and the Drive folder that backups are uploaded to.
/// </summary>
public class GoogleDriveSettings
{
    public string? CredentialsJsonPath { get; set; }
    public string? FolderId { get; set; }
}
