using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Storage;

/// <summary>
/// Uploads a byte array to Dropbox in one request authorised by the stored token, overwriting a
/// file of the same name; setting keys are read on each call, so a token change takes effect on
/// the next upload.
/// </summary>
public sealed class DropboxBackupProvider : ICloudBackupProvider
{
    public const string KeyAccessToken    = "backup.dropbox.accessToken";
    public const string KeyFolderPath     = "backup.dropbox.folderPath";
    public const string DefaultFolderPath = "/GarriRo";

    private const string UploadUri = "https://content.dropboxapi.com/2/files/upload";

    private readonly HttpClient _http;
    private readonly ISettingsService _settings;

    public DropboxBackupProvider(HttpClient http, ISettingsService settings)
    {
        _http     = http;
        _settings = settings;
    }

    public string ProviderId => "dropbox";

    public string DisplayName => "Dropbox";

    /// <summary>
    /// Blocks on the settings read because a property cannot be async; true only when the stored
    /// token has non-whitespace text.
    /// </summary>
    public bool IsConfigured
        => !string.IsNullOrWhiteSpace(_settings.GetAsync(KeyAccessToken).GetAwaiter().GetResult());

    /// <summary>
    /// Dropbox takes the file as raw bytes, so mimeType is not sent. Dropbox returns no link on
    /// upload, so the result's ShareUrl carries the file's Dropbox path.
    /// </summary>
    public async Task<CloudBackupResult> UploadAsync(byte[] content,
                                                     string  fileName,
                                                     string  mimeType,
                                                     CancellationToken ct = default)
    {
        var token = await _settings.GetAsync(KeyAccessToken, ct);
        if (string.IsNullOrWhiteSpace(token))
            throw new CloudBackupException("Dropbox is not configured: no access token is stored.") { ProviderId = ProviderId };

        var folder = await _settings.GetAsync(KeyFolderPath, ct);
        if (string.IsNullOrWhiteSpace(folder))
            folder = DefaultFolderPath;
        folder = folder.Trim().Trim('/');
        var path = folder.Length == 0 ? "/" + fileName : "/" + folder + "/" + fileName;

        // The default encoder escapes every non-ASCII character, as Dropbox requires for this header.
        var apiArg = JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["path"]       = path,
            ["mode"]       = "overwrite",
            ["autorename"] = false,
            ["mute"]       = true,
        });

        using var req = new HttpRequestMessage(HttpMethod.Post, UploadUri);
        req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        req.Headers.TryAddWithoutValidation("Dropbox-API-Arg", apiArg);
        req.Content = new ByteArrayContent(content);
        req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

        HttpResponseMessage resp;
        try
        {
            resp = await _http.SendAsync(req, ct);
        }
        catch (HttpRequestException ex)
        {
            throw new CloudBackupException($"Dropbox upload failed: {ex.Message}", ex) { ProviderId = ProviderId };
        }
        catch (TaskCanceledException ex) when (!ct.IsCancellationRequested)
        {
            throw new CloudBackupException("Dropbox upload timed out.", ex) { ProviderId = ProviderId };
        }

        using (resp)
        {
            if (!resp.IsSuccessStatusCode)
            {
                var body = await resp.Content.ReadAsStringAsync(ct);
                throw new CloudBackupException($"Dropbox upload failed with HTTP {(int)resp.StatusCode}: {body}")
                {
                    HttpStatusCode = (int)resp.StatusCode,
                    ProviderId     = ProviderId
                };
            }

            // Best-effort parse: a success status is a successful backup even if the body is odd.
            string fileId    = path;
            string location  = path;
            long   sizeBytes = content.Length;
            try
            {
                var data = await resp.Content.ReadFromJsonAsync<JsonElement>(ct);
                if (data.ValueKind == JsonValueKind.Object)
                {
                    if (data.TryGetProperty("id", out var idEl) && idEl.ValueKind == JsonValueKind.String)
                        fileId = idEl.GetString() ?? fileId;
                    if (data.TryGetProperty("path_display", out var pathEl) && pathEl.ValueKind == JsonValueKind.String)
                        location = pathEl.GetString() ?? location;
                    if (data.TryGetProperty("size", out var sizeEl) && sizeEl.ValueKind == JsonValueKind.Number)
                        sizeBytes = sizeEl.GetInt64();
                }
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception) { /* unexpected body: keep the local values */ }

            return new CloudBackupResult(ProviderId, fileId, location, sizeBytes);
        }
    }
}
