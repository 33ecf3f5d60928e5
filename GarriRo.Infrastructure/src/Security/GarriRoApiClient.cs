/*
 * Wraps the club and club-admin endpoints of a remote HTTP API as typed async calls that report
 * outcomes as ApiResult values. Each public method builds a relative path, escaping ids and query
 * values, and hands it to one of the private helpers: GetAsync, PostAsync, PutAsync or one of the
 * two SendAsync overloads; UpdateMemberAsync and SetOnlineRegistrationsAsync do the same steps
 * inline. The helpers serialize with shared web-style JSON options and check the status. A
 * non-success reply goes to ReadError, which turns the error body into a Failure code, while a
 * success body is deserialized and an unreadable or null one is reported as "parse_error". The
 * injected HttpClient is configured once in the constructor and used for every call, and the
 * non-generic SendAsync ignores success bodies entirely.
 */
using System.Net.Http.Json;
using System.Text.Json;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// <see cref="IGarriRoApiClient"/> over an injected <see cref="HttpClient"/>. Sends no license
/// key. Transport failures/timeouts/cancellation become a <c>Network</c> result; non-success
/// HTTP becomes a <c>Failure</c> carrying the API's error code.
/// </summary>
public sealed class GarriRoApiClient : IGarriRoApiClient
{
    /// <summary>
    /// Web defaults mean camelCase property names on write and case-insensitive matching on read.
    /// Every call uses these except the request body of the generic SendAsync, which is written
    /// with ApiJsonOptions.Default.
    /// </summary>
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>
    /// The single client behind every request; its base address resolves the relative endpoint
    /// paths below.
    /// </summary>
    private readonly HttpClient _http;

    public GarriRoApiClient(HttpClient http, RemoteApiOptions options)
    {
        _http = http;
        // HttpClient only allows Timeout and BaseAddress to change before its first request, so
        // the injected client must be unused here or this throws InvalidOperationException. An
        // expired timeout later surfaces as TaskCanceledException, which the helpers turn into a
        // Network result.
        _http.Timeout = options.Timeout;
        if (_http.BaseAddress is null && !string.IsNullOrWhiteSpace(options.BaseUrl))
            _http.BaseAddress = new Uri(options.BaseUrl.TrimEnd('/') + RemoteApiOptions.BasePath);
        // Clearing first avoids adding a second set of product tokens. TryParseAdd silently skips
        // a value it cannot parse, which leaves the client with no User-Agent at all.
        _http.DefaultRequestHeaders.UserAgent.Clear();
        _http.DefaultRequestHeaders.UserAgent.TryParseAdd(options.UserAgent);
    }

    public Task<ApiResult<ClubInfo>> GetClubInfoAsync(CancellationToken ct = default)
        => GetAsync<ClubInfo>("v1/club-admin/info", ct);

    public Task<ApiResult<LicenseListResponse>> ListLicensesAsync(
        string? status = null, string? role = null, int limit = 50, int offset = 0, CancellationToken ct = default)
    {
        // Blank or whitespace-only filters are left out, while limit and offset are always sent
        // unchecked. For example, status "active" with limit 10 gives
        // "licenses?status=active&limit=10&offset=0". Values are percent-escaped so an '&' or '='
        // inside them cannot split parameters.
        var query = new List<string>();
        if (!string.IsNullOrWhiteSpace(status)) query.Add("status=" + Uri.EscapeDataString(status));
        if (!string.IsNullOrWhiteSpace(role)) query.Add("role=" + Uri.EscapeDataString(role));
        query.Add($"limit={limit}");
        query.Add($"offset={offset}");
        return GetAsync<LicenseListResponse>("v1/club-admin/licenses?" + string.Join("&", query), ct);
    }

    public Task<ApiResult<AuditListResponse>> GetAuditAsync(
        string? actor = null,
        string? action = null,
        string? structureId = null,
        string? fromIso = null,
        string? toIso = null,
        int limit = 100,
        int offset = 0,
        CancellationToken ct = default)
    {
        // Same scheme as the license list. fromIso and toIso go out as the from and to parameters
        // without being parsed or checked here.
        var query = new List<string>();
        if (!string.IsNullOrWhiteSpace(actor)) query.Add("actor=" + Uri.EscapeDataString(actor));
        if (!string.IsNullOrWhiteSpace(action)) query.Add("action=" + Uri.EscapeDataString(action));
        if (!string.IsNullOrWhiteSpace(structureId)) query.Add("structureId=" + Uri.EscapeDataString(structureId));
        if (!string.IsNullOrWhiteSpace(fromIso)) query.Add("from=" + Uri.EscapeDataString(fromIso));
        if (!string.IsNullOrWhiteSpace(toIso)) query.Add("to=" + Uri.EscapeDataString(toIso));
        query.Add($"limit={limit}");
        query.Add($"offset={offset}");
        return GetAsync<AuditListResponse>("v1/club-admin/audit?" + string.Join("&", query), ct);
    }

    public Task<ApiResult<ClubCreateLicenseResponse>> CreateLicenseAsync(
        string role, string? expiresAtIso = null, string? memberId = null, CancellationToken ct = default)
    {
        // expiresAtIso and memberId may be null; the web options write them as JSON nulls rather
        // than omitting them.
        var body = new ClubCreateLicenseRequest(role, expiresAtIso, memberId);
        return PostAsync<ClubCreateLicenseRequest, ClubCreateLicenseResponse>("v1/club-admin/licenses", body, ct);
    }

    /// <summary>
    /// EscapeDataString turns a '/' in the id into %2F, so the id stays one path segment. The
    /// anonymous new { } is sent as the empty JSON object {}.
    /// </summary>
    public Task<ApiResult<LicenseEntry>> RevokeLicenseAsync(string licenseId, CancellationToken ct = default)
        => PostAsync<object, LicenseEntry>(
            "v1/club-admin/licenses/" + Uri.EscapeDataString(licenseId) + "/revoke", new { }, ct);

    public Task<ApiResult<ClubMemberListResponse>> ListMembersAsync(int limit = 100, int offset = 0, CancellationToken ct = default)
        => GetAsync<ClubMemberListResponse>($"v1/club-admin/members?limit={limit}&offset={offset}", ct);

    public Task<ApiResult<ClubMember>> CreateMemberAsync(
        string firstName, string lastName, string? email = null, string? notes = null, CancellationToken ct = default)
        => PostAsync<CreateClubMemberRequest, ClubMember>(
            "v1/club-admin/members", new CreateClubMemberRequest(firstName, lastName, email, notes), ct);

    public async Task<ApiResult<ClubMember>> UpdateMemberAsync(
        string memberId, UpdateClubMemberRequest update, CancellationToken ct = default)
    {
        try
        {
            // Builds the PATCH by hand. The steps match the generic SendAsync, except that the
            // request body here is written with Json rather than ApiJsonOptions.Default.
            using var content = JsonContent.Create(update, options: Json);
            using var request = new HttpRequestMessage(
                HttpMethod.Patch, "v1/club-admin/members/" + Uri.EscapeDataString(memberId)) { Content = content };
            var response = await _http.SendAsync(request, ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode) return await ReadError<ClubMember>(response, ct).ConfigureAwait(false);
            ClubMember? body;
            // A malformed body keeps the JsonException message as the failure detail. A literal
            // JSON null gives parse_error with no detail. Both carry the success status, e.g. 200.
            try { body = await response.Content.ReadFromJsonAsync<ClubMember>(Json, ct).ConfigureAwait(false); }
            catch (JsonException ex)
            { return ApiResult<ClubMember>.Failure((int)response.StatusCode, "parse_error", ex.Message); }
            return body is null
                ? ApiResult<ClubMember>.Failure((int)response.StatusCode, "parse_error")
                : ApiResult<ClubMember>.Ok(body);
        }
        catch (HttpRequestException ex) { return ApiResult<ClubMember>.Network(ex.Message); }
        catch (TaskCanceledException) { return ApiResult<ClubMember>.Network("Verzoek time-out"); }
    }

    /// <summary>
    /// A null body sends the DELETE with no content. Any success status counts as done, and the
    /// response body is never read.
    /// </summary>
    public Task<ApiResult<object>> DeleteMemberAsync(string memberId, CancellationToken ct = default)
        => SendAsync(HttpMethod.Delete, "v1/club-admin/members/" + Uri.EscapeDataString(memberId), null, ct);

    public Task<ApiResult<ClubStructureListResponse>> ListStructuresAsync(
        int limit = 100, int offset = 0, CancellationToken ct = default)
        => GetAsync<ClubStructureListResponse>($"v1/club-admin/structures?limit={limit}&offset={offset}", ct);

    public Task<ApiResult<ClubStructure>> CreateStructureAsync(CreateClubStructureRequest request, CancellationToken ct = default)
        => PostAsync<CreateClubStructureRequest, ClubStructure>("v1/club-admin/structures", request, ct);

    public Task<ApiResult<object>> DeleteStructureAsync(string slug, CancellationToken ct = default)
        => SendAsync(HttpMethod.Delete, "v1/club-admin/structures/" + Uri.EscapeDataString(slug), null, ct);

    public async Task<ApiResult<object>> SetOnlineRegistrationsAsync(bool enabled, CancellationToken ct = default)
    {
        try
        {
            var body = new SetOnlineRegistrationsRequest(enabled);
            using var content = JsonContent.Create(body, options: Json);
            using var request = new HttpRequestMessage(HttpMethod.Patch, "v1/club/settings/online-registrations") { Content = content };
            var response = await _http.SendAsync(request, ct).ConfigureAwait(false);
            // Any 2xx reply counts as done and its body is ignored; the Ok value is only a
            // placeholder object.
            if (response.IsSuccessStatusCode) return ApiResult<object>.Ok(new object());
            return await ReadError<object>(response, ct).ConfigureAwait(false);
        }
        catch (HttpRequestException ex) { return ApiResult<object>.Network(ex.Message); }
        catch (TaskCanceledException) { return ApiResult<object>.Network("Verzoek time-out"); }
    }

    public Task<ApiResult<PublishedTournamentListResponse>> ListPublishedTournamentsAsync(
        string? status = null, int limit = 100, int offset = 0, CancellationToken ct = default)
    {
        // Same query pattern as the license list; with no status and the defaults, the query is
        // just "limit=100&offset=0".
        var query = new List<string>();
        if (!string.IsNullOrWhiteSpace(status)) query.Add("status=" + Uri.EscapeDataString(status));
        query.Add($"limit={limit}");
        query.Add($"offset={offset}");
        return GetAsync<PublishedTournamentListResponse>("v1/club/tournaments?" + string.Join("&", query), ct);
    }

    public Task<ApiResult<ClubRosterResponse>> UpsertClubRosterAsync(
        ClubRosterRequest request, CancellationToken ct = default)
        => PutAsync<ClubRosterRequest, ClubRosterResponse>("v1/club/roster", request, ct);

    public Task<ApiResult<PublishedTournament>> PublishTournamentAsync(
        PublishTournamentRequest request, CancellationToken ct = default)
        => PostAsync<PublishTournamentRequest, PublishedTournament>("v1/club/tournaments", request, ct);

    /// <summary>
    /// Goes through the non-generic SendAsync, so the body {} is sent and whatever the server
    /// returns on success is discarded.
    /// </summary>
    public Task<ApiResult<object>> ClosePublishedTournamentAsync(string tournamentId, CancellationToken ct = default)
        => SendAsync(
            HttpMethod.Post,
            "v1/club/tournaments/" + Uri.EscapeDataString(tournamentId) + "/close",
            new { },
            ct);

    public Task<ApiResult<object>> CancelPublishedTournamentAsync(string tournamentId, CancellationToken ct = default)
        => SendAsync(
            HttpMethod.Post,
            "v1/club/tournaments/" + Uri.EscapeDataString(tournamentId) + "/cancel",
            new { },
            ct);

    public Task<ApiResult<TournamentRegistrationListResponse>> ListRegistrationsAsync(
        string tournamentId, string? status = null, int limit = 200, int offset = 0, CancellationToken ct = default)
    {
        var query = new List<string>();
        if (!string.IsNullOrWhiteSpace(status)) query.Add("status=" + Uri.EscapeDataString(status));
        query.Add($"limit={limit}");
        query.Add($"offset={offset}");
        // The tournament id in the path and the status value in the query are escaped separately
        // before being joined.
        return GetAsync<TournamentRegistrationListResponse>(
            "v1/club/tournaments/" + Uri.EscapeDataString(tournamentId) + "/registrations?" + string.Join("&", query), ct);
    }

    public Task<ApiResult<TournamentRegistration>> ConfirmRegistrationAsync(
        string registrationId, CancellationToken ct = default)
        => PostAsync<object, TournamentRegistration>(
            "v1/club/registrations/" + Uri.EscapeDataString(registrationId) + "/confirm", new { }, ct);

    /// <summary>
    /// reason may be null and is then sent as a JSON null inside ModerationRequest.
    /// </summary>
    public Task<ApiResult<TournamentRegistration>> RejectRegistrationAsync(
        string registrationId, string? reason = null, CancellationToken ct = default)
        => PostAsync<ModerationRequest, TournamentRegistration>(
            "v1/club/registrations/" + Uri.EscapeDataString(registrationId) + "/reject",
            new ModerationRequest(reason),
            ct);

    /// <summary>
    /// Uses the non-generic SendAsync, so the reply body is not parsed and only the status decides
    /// between Ok and Failure.
    /// </summary>
    public Task<ApiResult<object>> AssignMemberToLicenseAsync(string licenseId, string memberId, CancellationToken ct = default)
    {
        var body = new AssignMemberRequest(memberId);
        return SendAsync(
            HttpMethod.Post,
            "v1/club-admin/licenses/" + Uri.EscapeDataString(licenseId) + "/assign-member",
            body,
            ct);
    }

    public Task<ApiResult<PointScheme>> GetPointSchemeAsync(CancellationToken ct = default)
        => GetAsync<PointScheme>("v1/club-admin/point-scheme", ct);

    /// <summary>
    /// Sent through the generic SendAsync. The request body is therefore written with
    /// ApiJsonOptions.Default, while the returned PointScheme is read with Json.
    /// </summary>
    public Task<ApiResult<PointScheme>> UpsertPointSchemeAsync(
        UpsertPointSchemeRequest request, CancellationToken ct = default)
        => SendAsync<UpsertPointSchemeRequest, PointScheme>(HttpMethod.Put, "v1/club-admin/point-scheme", request, ct);

    public Task<ApiResult<object>> DeletePointSchemeAsync(CancellationToken ct = default)
        => SendAsync(HttpMethod.Delete, "v1/club-admin/point-scheme", null, ct);

    public Task<ApiResult<PublishResultsResponse>> PublishTournamentResultsAsync(
        string tournamentId, PublishResultsRequest request, CancellationToken ct = default)
        => PostAsync<PublishResultsRequest, PublishResultsResponse>(
            "v1/club/tournaments/" + Uri.EscapeDataString(tournamentId) + "/results", request, ct);

    /// <summary>
    /// Shares the v1/club-admin/members path with ListMembersAsync. It adds an optional status
    /// filter, defaults to a limit of 200 and parses the reply as ClubMembershipListResponse.
    /// </summary>
    public Task<ApiResult<ClubMembershipListResponse>> ListClubMembershipsAsync(
        string? status = null, int limit = 200, int offset = 0, CancellationToken ct = default)
    {
        var q = new List<string>();
        if (!string.IsNullOrWhiteSpace(status)) q.Add("status=" + Uri.EscapeDataString(status));
        q.Add($"limit={limit}");
        q.Add($"offset={offset}");
        return GetAsync<ClubMembershipListResponse>("v1/club-admin/members?" + string.Join("&", q), ct);
    }

    /// <summary>
    /// Deserializing into object yields a JsonElement for any JSON value, so success still needs a
    /// readable body; a literal null gives parse_error.
    /// </summary>
    public Task<ApiResult<object>> ApproveMembershipAsync(string membershipId, CancellationToken ct = default)
        => PostAsync<object, object>("v1/club-admin/members/" + Uri.EscapeDataString(membershipId) + "/confirm", new { }, ct);

    public Task<ApiResult<object>> RejectMembershipAsync(string membershipId, string? reason = null, CancellationToken ct = default)
        => PostAsync<MembershipModerationRequest, object>(
            "v1/club-admin/members/" + Uri.EscapeDataString(membershipId) + "/reject",
            new MembershipModerationRequest(reason),
            ct);

    public Task<ApiResult<object>> RevokeMembershipAsync(string membershipId, string? reason = null, CancellationToken ct = default)
        => PostAsync<MembershipModerationRequest, object>(
            "v1/club-admin/members/" + Uri.EscapeDataString(membershipId) + "/revoke",
            new MembershipModerationRequest(reason),
            ct);

    public Task<ApiResult<SeasonListResponse>> ListSeasonsAsync(CancellationToken ct = default)
        => GetAsync<SeasonListResponse>("v1/club-admin/seasons", ct);

    public Task<ApiResult<Season>> CreateSeasonAsync(CreateSeasonRequest request, CancellationToken ct = default)
        => PostAsync<CreateSeasonRequest, Season>("v1/club-admin/seasons", request, ct);

    public Task<ApiResult<Season>> UpdateSeasonAsync(string seasonId, UpdateSeasonRequest request, CancellationToken ct = default)
        => SendAsync<UpdateSeasonRequest, Season>(HttpMethod.Patch, "v1/club-admin/seasons/" + Uri.EscapeDataString(seasonId), request, ct);

    public Task<ApiResult<object>> DeleteSeasonAsync(string seasonId, CancellationToken ct = default)
        => SendAsync(HttpMethod.Delete, "v1/club-admin/seasons/" + Uri.EscapeDataString(seasonId), null, ct);

    /// <summary>
    /// Status-only helper. A null body means the request carries no Content at all, and success
    /// returns a fresh placeholder without touching the response body.
    /// </summary>
    private async Task<ApiResult<object>> SendAsync(HttpMethod method, string path, object? body, CancellationToken ct)
    {
        try
        {
            using var request = new HttpRequestMessage(method, path);
            if (body is not null)
                request.Content = JsonContent.Create(body, options: Json);
            var response = await _http.SendAsync(request, ct).ConfigureAwait(false);
            return response.IsSuccessStatusCode
                ? ApiResult<object>.Ok(new object())
                : await ReadError<object>(response, ct).ConfigureAwait(false);
        }
        catch (HttpRequestException ex) { return ApiResult<object>.Network(ex.Message); }
        catch (TaskCanceledException) { return ApiResult<object>.Network("Verzoek time-out"); }
    }

    /// <summary>
    /// Serves the PUT and PATCH calls that need a typed reply. The content is disposed together
    /// with the request, and error replies go to ReadError before any parse is attempted.
    /// </summary>
    private async Task<ApiResult<TResponse>> SendAsync<TRequest, TResponse>(
        HttpMethod method, string path, TRequest body, CancellationToken ct) where TResponse : class
    {
        try
        {
            using var content = JsonContent.Create(body, options: ApiJsonOptions.Default);
            using var request = new HttpRequestMessage(method, path) { Content = content };
            var response = await _http.SendAsync(request, ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return await ReadError<TResponse>(response, ct).ConfigureAwait(false);
            TResponse? parsed;
            try
            {
                parsed = await response.Content.ReadFromJsonAsync<TResponse>(Json, ct).ConfigureAwait(false);
            }
            catch (JsonException ex)
            {
                return ApiResult<TResponse>.Failure((int)response.StatusCode, "parse_error", ex.Message);
            }
            return parsed is null
                ? ApiResult<TResponse>.Failure((int)response.StatusCode, "parse_error")
                : ApiResult<TResponse>.Ok(parsed);
        }
        catch (HttpRequestException ex) { return ApiResult<TResponse>.Network(ex.Message); }
        catch (TaskCanceledException) { return ApiResult<TResponse>.Network("Verzoek time-out"); }
    }

    /// <summary>
    /// Shape of an API error reply, {"error": code, "detail": text}. Extra fields are ignored and
    /// missing ones stay null.
    /// </summary>
    private sealed record ApiErrorBody(string? Error, string? Detail);

    private async Task<ApiResult<T>> GetAsync<T>(string path, CancellationToken ct) where T : class
    {
        try
        {
            // The parse try sits inside the network try, so HttpRequestException or
            // TaskCanceledException raised while the body is read still becomes a Network result.
            // Ok is returned without the HttpStatus step that PostAsync adds.
            var response = await _http.GetAsync(path, ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode) return await ReadError<T>(response, ct).ConfigureAwait(false);
            try
            {
                var body = await response.Content.ReadFromJsonAsync<T>(Json, ct).ConfigureAwait(false);
                return body is null
                    ? ApiResult<T>.Failure((int)response.StatusCode, "parse_error")
                    : ApiResult<T>.Ok(body);
            }
            catch (JsonException ex)
            {
                return ApiResult<T>.Failure((int)response.StatusCode, "parse_error", ex.Message);
            }
        }
        catch (HttpRequestException ex) { return ApiResult<T>.Network(ex.Message); }
        catch (TaskCanceledException) { return ApiResult<T>.Network("Verzoek time-out"); }
    }

    private async Task<ApiResult<T>> PostAsync<TRequest, T>(string path, TRequest body, CancellationToken ct) where T : class
    {
        try
        {
            // PostAsJsonAsync serializes body with Json; the anonymous new { } passed by the
            // revoke and confirm calls becomes {}.
            var response = await _http.PostAsJsonAsync(path, body, Json, ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode) return await ReadError<T>(response, ct).ConfigureAwait(false);
            try
            {
                var parsed = await response.Content.ReadFromJsonAsync<T>(Json, ct).ConfigureAwait(false);
                // The status is kept on success too, so a caller can tell 201 Created from 200.
                return parsed is null
                    ? ApiResult<T>.Failure((int)response.StatusCode, "parse_error")
                    : ApiResult<T>.Ok(parsed) with { HttpStatus = (int)response.StatusCode };
            }
            catch (JsonException ex)
            {
                return ApiResult<T>.Failure((int)response.StatusCode, "parse_error", ex.Message);
            }
        }
        catch (HttpRequestException ex) { return ApiResult<T>.Network(ex.Message); }
        catch (TaskCanceledException) { return ApiResult<T>.Network("Verzoek time-out"); }
    }

    /// <summary>
    /// UpsertClubRosterAsync is the only caller. Like GetAsync, it returns Ok without setting
    /// HttpStatus.
    /// </summary>
    private async Task<ApiResult<T>> PutAsync<TRequest, T>(string path, TRequest body, CancellationToken ct) where T : class
    {
        HttpResponseMessage response;
        try
        {
            response = await _http.PutAsJsonAsync(path, body, Json, ct).ConfigureAwait(false);
        }
        catch (HttpRequestException ex) { return ApiResult<T>.Network(ex.Message); }
        catch (TaskCanceledException) { return ApiResult<T>.Network("Verzoek time-out"); }
        if (!response.IsSuccessStatusCode) return await ReadError<T>(response, ct).ConfigureAwait(false);
        try
        {
            var parsed = await response.Content.ReadFromJsonAsync<T>(Json, ct).ConfigureAwait(false);
            return parsed is null
                ? ApiResult<T>.Failure((int)response.StatusCode, "parse_error")
                : ApiResult<T>.Ok(parsed);
        }
        catch (JsonException ex)
        {
            return ApiResult<T>.Failure((int)response.StatusCode, "parse_error", ex.Message);
        }
    }

    private async Task<ApiResult<T>> ReadError<T>(HttpResponseMessage response, CancellationToken ct) where T : class
    {
        ApiErrorBody? err = null;
        // A body that parses as JSON is used even when neither field is present. A body that is
        // not JSON is swallowed, leaving err null.
        try { err = await response.Content.ReadFromJsonAsync<ApiErrorBody>(Json, ct).ConfigureAwait(false); }
        catch (JsonException) { /* non-JSON error body */ }
        // The code falls back to "http_" plus the status: a 503 with an HTML body gives code
        // "http_503" and a null detail. The real status code is kept in either case, so callers
        // can branch on it even when the code text is synthetic.
        return ApiResult<T>.Failure((int)response.StatusCode, err?.Error ?? "http_" + (int)response.StatusCode, err?.Detail);
    }
}
