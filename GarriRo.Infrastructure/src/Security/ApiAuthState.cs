/*
 * Keeps the latest API token and its decoded claims behind one lock, and gets a new token by
 * posting the license credentials to the issue-token route. EnsureFreshAsync reuses the cached
 * claims until they are within a minute of expiry, then calls ReissueAsync. Missing credentials or
 * a 401/403 reply clear the cache, while network, timeout and parse failures return false and keep
 * the old token.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using GarriRo.Application.Constants;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Security;

// Helper JWT kiểm tra cache vs API, ReissueAsync.
public sealed class ApiAuthState : IApiAuthState
{
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);
    /// <summary>
    /// A token with 45 seconds left already counts as expired and is renewed.
    /// </summary>
    private static readonly TimeSpan RenewalMargin = TimeSpan.FromMinutes(1);

    public const string AuthHttpClientName = "garriro-api-auth";

    private readonly IHttpClientFactory _httpFactory;
    private readonly ILicenseService _license;
    /// <summary>
    /// Guards _token and _claims together, so a reader never sees a token paired with another
    /// token's claims.
    /// </summary>
    private readonly object _gate = new();

    private string? _token;
    private ApiClaims? _claims;

    public ApiAuthState(IHttpClientFactory httpFactory, ILicenseService license)
    {
        _httpFactory = httpFactory;
        _license = license;
    }

    public string? CurrentToken
    {
        get { lock (_gate) return _token; }
    }

    public ApiClaims? CurrentClaims
    {
        get { lock (_gate) return _claims; }
    }

    public bool IsClubAdmin
    {
        get
        {
            // Returns false once the claims are inside the renewal margin, even though
            // CurrentClaims still returns them.
            lock (_gate)
                return _claims is { CanAccessClubAdminUi: true } && !IsExpired(_claims);
        }
    }

    public void Clear()
    {
        lock (_gate)
        {
            _token = null;
            _claims = null;
        }
    }

    public async Task<bool> EnsureFreshAsync(CancellationToken ct = default)
    {
        ApiClaims? snapshot;
        // The claims are copied under the lock and reissued outside it, so the await never holds
        // the lock, and two callers may both reissue at once.
        lock (_gate) snapshot = _claims;
        if (snapshot is not null && !IsExpired(snapshot))
            return true;

        return await ReissueAsync(ct).ConfigureAwait(false);
    }

    public async Task<bool> ReissueAsync(CancellationToken ct = default)
    {
        var credentials = _license.GetRemoteCredentials();
        if (credentials is null)
        {
            // No token can be issued without credentials, so the old one is dropped.
            Clear();
            return false;
        }

        var client = _httpFactory.CreateClient(AuthHttpClientName);
        var request = new IssueTokenRequest(credentials.LicenseKey, credentials.HardwareId, credentials.WorkerToken);

        HttpResponseMessage response;
        try
        {
            response = await client.PostAsJsonAsync(ApiConstants.IssueTokenRoute, request, JsonOptions, ct).ConfigureAwait(false);
        }
        catch (HttpRequestException)
        {
            return false;
        }
        catch (TaskCanceledException)
        {
            return false;
        }

        if (!response.IsSuccessStatusCode)
        {
            // Only 401 and 403 clear the cache, and other errors such as 500 keep the current
            // token.
            if (response.StatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
                Clear();
            return false;
        }

        IssueTokenResponse? body;
        try
        {
            body = await response.Content.ReadFromJsonAsync<IssueTokenResponse>(JsonOptions, ct).ConfigureAwait(false);
        }
        catch (JsonException)
        {
            return false;
        }

        if (body is null || string.IsNullOrWhiteSpace(body.Token))
            return false;

        // A token that cannot be decoded is rejected and leaves the state unchanged.
        var claims = JwtDecoder.TryDecode(body.Token);
        if (claims is null)
            return false;

        lock (_gate)
        {
            _token = body.Token;
            _claims = claims;
        }

        return true;
    }

    /// <summary>
    /// ExpiresAt ninety seconds ahead gives a difference of ninety seconds, which is not below
    /// sixty, so the claims are not expired.
    /// </summary>
    private static bool IsExpired(ApiClaims claims) => claims.ExpiresAt - DateTimeOffset.UtcNow < RenewalMargin;
}
