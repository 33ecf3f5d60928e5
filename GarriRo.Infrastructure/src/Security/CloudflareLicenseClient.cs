/*
 * Talks to a remote license server over HTTP: ActivateAsync posts email, key and hardware ID to
 * licenses/activate and expects a token back, and VerifyAsync posts key, hardware ID and that
 * token to licenses/verify. Both methods turn transport failures into Network results and an
 * unreadable body into an "Invalid response" failure. Otherwise they map the JSON body and status
 * code into result records. The constructor configures the injected HttpClient once, so its
 * timeout, base address and user agent apply to every later call. Dates travel as strings through
 * ParseDate, so a missing or malformed date becomes null rather than an error.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Security;

public class CloudflareLicenseClient : IRemoteLicenseService
{
    private readonly HttpClient _http;
    private readonly RemoteLicenseOptions _options;

    /// <summary>
    /// Web defaults give camelCase names and case-insensitive matching, so the response classes
    /// bind fields like "token" and "expiresAt" without attributes.
    /// </summary>
    private static readonly JsonSerializerOptions _json = new(JsonSerializerDefaults.Web);

    public CloudflareLicenseClient(HttpClient http, RemoteLicenseOptions options)
    {
        _http = http;
        _options = options;
        // HttpClient rejects changes to Timeout and BaseAddress after its first request, so the
        // client must be unused when passed in; an elapsed timeout later surfaces as
        // TaskCanceledException.
        _http.Timeout = options.Timeout;
        if (_http.BaseAddress == null && !string.IsNullOrWhiteSpace(options.BaseUrl))
        {
            // The trailing slash makes relative paths append to the base path: a base ending in
            // /api becomes /api/, so requests go to /api/licenses/activate instead of replacing
            // the last segment.
            _http.BaseAddress = new Uri(options.BaseUrl.TrimEnd('/') + "/");
        }
        // Clearing first replaces any user agent the client already had instead of adding a second
        // one; TryParseAdd ignores a value it cannot parse.
        _http.DefaultRequestHeaders.UserAgent.Clear();
        _http.DefaultRequestHeaders.UserAgent.TryParseAdd(options.UserAgent);
    }

    public async Task<RemoteLicenseActivationResult> ActivateAsync(
        string email, string licenseKey, string hardwareId, CancellationToken ct = default)
    {
        var payload = new ActivatePayload(email, licenseKey, hardwareId, _options.UserAgent);
        HttpResponseMessage resp;
        try
        {
            resp = await _http.PostAsJsonAsync("licenses/activate", payload, _json, ct);
        }
        catch (HttpRequestException ex)
        {
            return RemoteLicenseActivationResult.Network(ex.Message);
        }
        catch (TaskCanceledException ex)
        {
            // This catch covers both a timeout and cancellation through ct, so the caller sees
            // both as a network result.
            return RemoteLicenseActivationResult.Network(ex.Message);
        }

        ActivateResponse? body;
        try
        {
            // The body is read even on non-2xx statuses so server errors can still supply Error,
            // Message and MaxDevices; an empty or non-JSON body lands in the catch below.
            body = await resp.Content.ReadFromJsonAsync<ActivateResponse>(_json, ct);
        }
        catch
        {
            return new RemoteLicenseActivationResult(
                false, null, null, null, "Invalid response", $"HTTP {(int)resp.StatusCode}", null);
        }

        // Success needs both a 2xx status and a token; a 2xx reply without a token falls through
        // to the failure path with Error or "HTTP 200".
        if (resp.IsSuccessStatusCode && body?.Token != null)
        {
            return new RemoteLicenseActivationResult(
                true, body.Token, body.Tier, ParseDate(body.ExpiresAt), null, body.Message, null);
        }

        // When the body is null, for example a JSON null literal, the failure reason falls back to
        // the status code, such as "HTTP 403".
        return new RemoteLicenseActivationResult(
            false, null, null, ParseDate(body?.ExpiresAt),
            body?.Error ?? $"HTTP {(int)resp.StatusCode}",
            body?.Message,
            body?.MaxDevices);
    }

    public async Task<RemoteLicenseVerificationResult> VerifyAsync(
        string licenseKey, string hardwareId, string token, CancellationToken ct = default)
    {
        var payload = new VerifyPayload(licenseKey, hardwareId, token);
        HttpResponseMessage resp;
        try
        {
            resp = await _http.PostAsJsonAsync("licenses/verify", payload, _json, ct);
        }
        catch (HttpRequestException)
        {
            return RemoteLicenseVerificationResult.Network();
        }
        catch (TaskCanceledException)
        {
            return RemoteLicenseVerificationResult.Network();
        }

        VerifyResponse? body;
        try
        {
            body = await resp.Content.ReadFromJsonAsync<VerifyResponse>(_json, ct);
        }
        catch
        {
            return new RemoteLicenseVerificationResult(false, null, null, "Invalid response", null);
        }

        // A 2xx status alone is not enough; Valid must be true, and a reply with Valid false or
        // absent reports Reason or the status code.
        if (resp.IsSuccessStatusCode && body?.Valid == true)
        {
            return new RemoteLicenseVerificationResult(
                true, body.Tier, ParseDate(body.ExpiresAt), null,
                ParseDate(body.LastVerifiedAt) ?? DateTime.UtcNow);
        }

        return new RemoteLicenseVerificationResult(
            false, null, ParseDate(body?.ExpiresAt),
            body?.Reason ?? $"HTTP {(int)resp.StatusCode}", null);
    }

    /// <summary>
    /// Invariant culture keeps parsing independent of the machine locale, and RoundtripKind gives a
    /// trailing Z a Utc Kind and leaves a string without an offset Unspecified.
    /// </summary>
    private static DateTime? ParseDate(string? s)
    {
        if (string.IsNullOrWhiteSpace(s)) return null;
        return DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.RoundtripKind, out var d) ? d : null;
    }

    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    private sealed record ActivatePayload(
        [property: JsonPropertyName("email")] string Email,
        [property: JsonPropertyName("licenseKey")] string LicenseKey,
        [property: JsonPropertyName("hardwareId")] string HardwareId,
        [property: JsonPropertyName("userAgent")] string UserAgent);

    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    private sealed record VerifyPayload(
        [property: JsonPropertyName("licenseKey")] string LicenseKey,
        [property: JsonPropertyName("hardwareId")] string HardwareId,
        [property: JsonPropertyName("token")] string Token);

    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    private sealed class ActivateResponse
    {
        public string? Token { get; set; }
        public string? Tier { get; set; }
        public string? ExpiresAt { get; set; }
        public string? Error { get; set; }
        public string? Message { get; set; }
        public int? MaxDevices { get; set; }
    }

    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    private sealed class VerifyResponse
    {
        /// <summary>
        /// A non-nullable bool defaults to false, so a reply without a Valid field counts as
        /// invalid.
        /// </summary>
        public bool Valid { get; set; }
        public string? Tier { get; set; }
        public string? ExpiresAt { get; set; }
        public string? Reason { get; set; }
        public string? LastVerifiedAt { get; set; }
    }
}
