namespace GarriRo.Application.Interfaces;

/// <summary>
/// Result of a successful backup upload — what we store on
/// <c>CloudBackup</c> and what gets cached in the display payload so
/// clients can show a "share link" snippet.
/// </summary>
public sealed record CloudBackupResult(string ProviderId, string FileId, string ShareUrl, long SizeBytes);
