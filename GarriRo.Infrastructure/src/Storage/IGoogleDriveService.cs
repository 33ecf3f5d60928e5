/*
 * Declares Google Drive authentication and the upload of raw bytes under a given file name and
 * MIME type.
 */
namespace GarriRo.Infrastructure.Storage;

public interface IGoogleDriveService
{
    bool IsAuthenticated { get; }
    Task AuthenticateAsync(CancellationToken ct = default);
    Task<string> UploadAsync(byte[] content, string fileName, string mimeType, CancellationToken ct = default);
}
