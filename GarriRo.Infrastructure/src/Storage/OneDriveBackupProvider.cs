/*
 * Uploads a byte array as a file to a cloud drive over HTTP and reports the stored file's id, link
 * and size. The access token and target folder are read from the settings service on every upload,
 * so changes take effect without rebuilding the provider. UploadAsync builds a PUT request from a
 * table prefix, the escaped folder-and-file path and a table suffix, then sends it through the
 * injected HttpClient. A non-success status becomes a CloudBackupException carrying the status
 * code and provider id, while a success response is parsed loosely, with fallbacks.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using GarriRo.Application.Interfaces;
using Resources = App.Text;

namespace GarriRo.Infrastructure.Storage;

public sealed class OneDriveBackupProvider : ICloudBackupProvider
{
    public const string KeyAccessToken = "backup.onedrive.accessToken";
    public const string KeyFolderPath  = "backup.onedrive.folderPath";

    private readonly HttpClient _http;
    private readonly ISettingsService _settings;

    public OneDriveBackupProvider(HttpClient http, ISettingsService settings)
    {
        _http     = http;
        _settings = settings;
    }

    public string ProviderId => Resources.StringTable.aR();

    public string DisplayName
        => Resources.StringTable.ar();

    /// <summary>
    /// Reads the same setting key UploadAsync uses for the token, blocking until the settings call
    /// completes, and is true only for a non-blank value.
    /// </summary>
    public bool IsConfigured
        => !string.IsNullOrWhiteSpace(_settings.GetAsync(Resources.StringTable.aS()).GetAwaiter().GetResult());

    public async Task<CloudBackupResult> UploadAsync(byte[] content,
                                                     string  fileName,
                                                     string  mimeType,
                                                     CancellationToken ct = default)
    {
        var token = await _settings.GetAsync(Resources.StringTable.aS(), ct);
        // A missing or whitespace-only token fails before any request is sent.
        if (string.IsNullOrWhiteSpace(token))
            throw new CloudBackupException(Resources.StringTable.gf()) { ProviderId = ProviderId };

        // A null folder setting falls back to a table default, and trimming slashes leaves the
        // au() separator as the only one between folder and file name.
        var folder = await _settings.GetAsync(Resources.StringTable.gG(), ct) ?? Resources.StringTable.ab();
        // The joined path is escaped as one data string, so any slash inside it is percent-encoded
        // along with other reserved characters.
        var safePath = Uri.EscapeDataString(folder.Trim('/') + Resources.StringTable.au() + fileName);

        var requestUri = Resources.StringTable.gg() + safePath + Resources.StringTable.gH();

        using var req = new HttpRequestMessage(HttpMethod.Put, requestUri);
        req.Headers.Authorization = new AuthenticationHeaderValue(Resources.StringTable.aw(), token);
        req.Content = new ByteArrayContent(content);
        req.Content.Headers.ContentType = new MediaTypeHeaderValue(
            string.IsNullOrEmpty(mimeType) ? Resources.StringTable.gD() : mimeType);

        using var resp = await _http.SendAsync(req, ct);

        if (!resp.IsSuccessStatusCode)
        {
            // The response body is appended after the status code so the exception message shows
            // the server's reason.
            var body = await resp.Content.ReadAsStringAsync(ct);
            throw new CloudBackupException($"{Resources.StringTable.gh()}{(int)resp.StatusCode}{Resources.StringTable.gE()}{body}")
            {
                HttpStatusCode = (int)resp.StatusCode,
                ProviderId     = ProviderId
            };
        }

        // Best-effort parse — never fail the backup if Graph's response shape drifts.
        string fileId  = Resources.StringTable.aD();
        string? webUrl = null;
        // Starts at the uploaded length and is replaced only when the response holds a numeric
        // size.
        long sizeBytes = content.Length;
        // Cancellation is rethrown, but any other parse failure keeps the defaults and still
        // returns success.
        try
        {
            var data = await resp.Content.ReadFromJsonAsync<JsonElement>(ct);
            if (data.ValueKind == JsonValueKind.Object)
            {
                // A missing or null id falls back to the same default string.
                fileId  = data.TryGetProperty(Resources.StringTable.ge(), out var idEl)  ? idEl.GetString() ?? Resources.StringTable.aD() : Resources.StringTable.aD();
                webUrl  = data.TryGetProperty(Resources.StringTable.gI(), out var urlEl) ? urlEl.GetString() : null;
                if (data.TryGetProperty(Resources.StringTable.gF(), out var sizeEl) && sizeEl.ValueKind == JsonValueKind.Number)
                    sizeBytes = sizeEl.GetInt64();
            }
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception) { /* shape drift — treat as success without detail */ }

        return new CloudBackupResult(ProviderId, fileId, webUrl, sizeBytes);
    }
}
