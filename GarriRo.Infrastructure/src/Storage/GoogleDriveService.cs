using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Google.Apis.Auth.OAuth2;

namespace GarriRo.Infrastructure.Storage;

/// <summary>
/// Uploads files to Google Drive as the service account whose key file GoogleDriveSettings points
/// to; the credential keeps and refreshes its access token, and is reloaded when the path changes.
/// </summary>
public sealed class GoogleDriveService : IGoogleDriveService
{
    public const string DriveFileScope = "https://www.googleapis.com/auth/drive.file";

    private const string UploadUri =
        "https://www.googleapis.com/upload/drive/v3/files?uploadType=multipart&supportsAllDrives=true";

    private readonly GoogleDriveSettings _settings;
    private readonly IHttpClientFactory _httpFactory;

    // Path and credential are swapped together so a reader never sees one without the other.
    private volatile AuthState? _auth;

    public GoogleDriveService(GoogleDriveSettings settings, IHttpClientFactory httpFactory)
    {
        _settings    = settings;
        _httpFactory = httpFactory;
    }

    public bool IsAuthenticated => _auth is not null;

    /// <summary>
    /// Always rereads the key file named in the settings and fetches a token, so a failure here
    /// means the file or the account is unusable.
    /// </summary>
    public async Task AuthenticateAsync(CancellationToken ct = default)
    {
        var path = _settings.CredentialsJsonPath?.Trim();
        if (string.IsNullOrEmpty(path))
            throw new InvalidOperationException("Google Drive is not configured: no credentials file is set.");
        if (!File.Exists(path))
            throw new FileNotFoundException($"The Google Drive credentials file was not found: {path}", path);

        GoogleCredential credential;
        try
        {
            var serviceAccount = await CredentialFactory.FromFileAsync<ServiceAccountCredential>(path, ct);
            credential = serviceAccount.ToGoogleCredential().CreateScoped(DriveFileScope);
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            throw new InvalidOperationException(
                $"The file {path} is not a usable Google service-account key: {ex.Message}", ex);
        }

        var token = await credential.UnderlyingCredential.GetAccessTokenForRequestAsync(cancellationToken: ct);
        if (string.IsNullOrEmpty(token))
            throw new InvalidOperationException("Google returned no access token for the service account.");

        _auth = new AuthState(path, credential);
    }

    /// <summary>
    /// Sends metadata and bytes in one multipart request into the configured folder (the Drive
    /// root of the service account when none is set) and returns the new file's id.
    /// </summary>
    public async Task<string> UploadAsync(byte[] content, string fileName, string mimeType, CancellationToken ct = default)
    {
        ArgumentNullException.ThrowIfNull(content);
        if (string.IsNullOrWhiteSpace(fileName))
            throw new ArgumentException("A file name is required.", nameof(fileName));

        var auth = _auth;
        if (auth is null || !string.Equals(auth.Path, _settings.CredentialsJsonPath?.Trim(), StringComparison.Ordinal))
        {
            await AuthenticateAsync(ct);
            auth = _auth!;
        }
        var token = await auth.Credential.UnderlyingCredential.GetAccessTokenForRequestAsync(cancellationToken: ct);

        var metadata = new Dictionary<string, object> { ["name"] = fileName };
        if (!string.IsNullOrWhiteSpace(_settings.FolderId))
            metadata["parents"] = new[] { _settings.FolderId.Trim() };

        var body = new MultipartContent("related")
        {
            new StringContent(JsonSerializer.Serialize(metadata), Encoding.UTF8, "application/json"),
        };
        var file = new ByteArrayContent(content);
        file.Headers.ContentType = new MediaTypeHeaderValue(
            string.IsNullOrWhiteSpace(mimeType) ? "application/octet-stream" : mimeType);
        body.Add(file);

        using var req = new HttpRequestMessage(HttpMethod.Post, UploadUri) { Content = body };
        req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

        var http = _httpFactory.CreateClient(nameof(GoogleDriveService));
        using var resp = await http.SendAsync(req, ct);
        var text = await resp.Content.ReadAsStringAsync(ct);
        if (!resp.IsSuccessStatusCode)
            throw new HttpRequestException(
                $"Google Drive upload failed with HTTP {(int)resp.StatusCode}: {text}", null, resp.StatusCode);

        using var json = JsonDocument.Parse(text);
        if (json.RootElement.ValueKind == JsonValueKind.Object
            && json.RootElement.TryGetProperty("id", out var id)
            && id.ValueKind == JsonValueKind.String
            && !string.IsNullOrEmpty(id.GetString()))
            return id.GetString()!;

        throw new InvalidOperationException($"Google Drive accepted the upload but returned no file id: {text}");
    }

    private sealed record AuthState(string Path, GoogleCredential Credential);
}
