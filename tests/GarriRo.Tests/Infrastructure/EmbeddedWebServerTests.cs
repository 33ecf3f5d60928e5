/*
 * Drives EmbeddedWebServer over real HTTP. Each test gets a fresh server on a free loopback port
 * and an HttpClient whose CookieContainer keeps the croupier session cookie between calls.
 * PinService.Rotate issues the PIN a test signs in with, and SessionStore.Count shows whether a
 * session opened or closed. CompanionActionRouter executors record whether a request got past
 * authentication and validation. The helpers near the end post PINs and read the JSON reason field
 * that refusals carry.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using GarriRo.Infrastructure.Network;
using GarriRo.Infrastructure.Network.Auth;
using GarriRo.Infrastructure.Network.Companion;
using GarriRo.Infrastructure.Network.Contracts;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// Starts the embedded web server as the program wires it (options, PIN service, session store
/// and action router handed to its constructor) and talks to it over HTTP on 127.0.0.1.
/// </summary>
public class EmbeddedWebServerTests : IAsyncLifetime
{
    private readonly PinService _pin = new();
    private readonly SessionStore _sessions = new();
    private readonly CompanionActionRouter _router = new();
    /// <summary>
    /// Shared with the HttpClient handler, so cookies the server sets are sent back automatically
    /// and can be inspected.
    /// </summary>
    private readonly CookieContainer _cookies = new();
    private EmbeddedWebServer _server = null!;
    private HttpClient _http = null!;
    private Uri _base = null!;

    public async Task InitializeAsync()
    {
        // A port from FreePort may be taken by the time the server binds it. A start that throws
        // IOException is disposed and retried on a new port up to five times, and a sixth failure
        // propagates.
        for (var attempt = 0; ; attempt++)
        {
            var port = LoopbackHttpServer.FreePort();
            _server = new EmbeddedWebServer(
                new EmbeddedWebServerOptions { Port = port, BindHost = "127.0.0.1" }, _pin, _sessions, _router);
            try
            {
                await _server.StartAsync();
                _base = new Uri($"http://127.0.0.1:{port}/");
                break;
            }
            catch (IOException) when (attempt < 5)
            {
                await _server.DisposeAsync();
            }
        }
        // The client is built only after the loop, so _base holds the port that actually started.
        _http = new HttpClient(new HttpClientHandler { CookieContainer = _cookies }) { BaseAddress = _base };
    }

    public async Task DisposeAsync()
    {
        _http.Dispose();
        await _server.DisposeAsync();
        // Disposing must leave the server stopped, and every test checks this on teardown.
        Assert.False(_server.IsRunning);
    }

    [Fact]
    public async Task Health_answers_ok()
    {
        using var resp = await _http.GetAsync("health");

        Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
        Assert.Equal("ok", (await ReadJson(resp)).GetProperty("status").GetString());
    }

    [Fact]
    public async Task Good_pin_opens_a_session_that_sign_out_closes()
    {
        // The player list comes from this provider, and its 7 is expected back as tournamentId in
        // the JSON.
        _server.PlayerListProvider = () => Task.FromResult<CroupierPlayersResponse?>(new(7, "Main event", []));
        // Rotate returns the new current PIN, which the sign-in below uses.
        var pin = _pin.Rotate();

        using var signIn = await PostPin(pin);
        Assert.Equal(HttpStatusCode.OK, signIn.StatusCode);
        Assert.True((await ReadJson(signIn)).GetProperty("ok").GetBoolean());
        // A successful sign-in sets the croupier cookie and adds exactly one session.
        Assert.NotNull(_cookies.GetCookies(_base)[EmbeddedWebServer.CroupierCookieName]);
        Assert.Equal(1, _sessions.Count);

        using var players = await _http.GetAsync("api/croupier/players");
        Assert.Equal(HttpStatusCode.OK, players.StatusCode);
        Assert.Equal(7, (await ReadJson(players)).GetProperty("tournamentId").GetInt32());

        // Logout removes the session on the server, so the same cookie is then refused with 401.
        using var signOut = await _http.PostAsync("api/auth/logout", null);
        Assert.Equal(HttpStatusCode.OK, signOut.StatusCode);
        Assert.Equal(0, _sessions.Count);
        using var after = await _http.GetAsync("api/croupier/players");
        Assert.Equal(HttpStatusCode.Unauthorized, after.StatusCode);
    }

    [Fact]
    public async Task A_signed_in_request_renews_the_cookie_for_the_sessions_idle_limit()
    {
        _server.PlayerListProvider = () => Task.FromResult<CroupierPlayersResponse?>(new(7, "Main event", []));
        await SignIn();
        var sessionId = _cookies.GetCookies(_base)[EmbeddedWebServer.CroupierCookieName]!.Value;
        // The TTL is changed after sign-in. So max-age=300 shows that each signed-in request
        // renews the cookie from the store's current setting, under the same session id.
        _sessions.SessionTtl = TimeSpan.FromMinutes(5);

        using var players = await _http.GetAsync("api/croupier/players");

        Assert.Equal(HttpStatusCode.OK, players.StatusCode);
        var cookie = Assert.Single(players.Headers.GetValues("Set-Cookie"));
        Assert.StartsWith($"{EmbeddedWebServer.CroupierCookieName}={sessionId};", cookie);
        Assert.Contains("max-age=300", cookie);
    }

    [Fact]
    public async Task Pin_sign_in_is_refused_without_a_pin_with_a_wrong_pin_and_without_a_body()
    {
        // Before any Rotate there is no PIN, which answers 503 rather than 401.
        using var noPin = await PostPin("123456");
        Assert.Equal(HttpStatusCode.ServiceUnavailable, noPin.StatusCode);
        Assert.Equal("no_pin_configured", await Reason(noPin));

        var pin = _pin.Rotate();
        using var wrong = await PostPin(WrongPin(pin));
        Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
        Assert.Equal("invalid_pin", await Reason(wrong));

        // A body that is not JSON is rejected as invalid_json before any PIN check.
        using var empty = await _http.PostAsync("api/auth/pin", new StringContent("not json", null, "application/json"));
        Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
        Assert.Equal("invalid_json", await Reason(empty));

        // None of the three refusals may leave a session or a cookie behind.
        Assert.Equal(0, _sessions.Count);
        Assert.Empty(_cookies.GetCookies(_base));
    }

    [Fact]
    public async Task Five_wrong_pins_throttle_even_the_right_one_until_the_pin_is_rotated()
    {
        var pin = _pin.Rotate();
        // Five wrong attempts reach the limit, so the sixth gets 429 even though it is correct.
        for (var i = 0; i < 5; i++)
        {
            using var wrong = await PostPin(WrongPin(pin));
            Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
        }

        using var throttled = await PostPin(pin);
        Assert.Equal((HttpStatusCode)429, throttled.StatusCode);
        Assert.Equal("rate_limited", await Reason(throttled));
        Assert.Equal(0, _sessions.Count);

        // Rotating issues a new PIN and lifts the throttle, so the fresh PIN signs in.
        using var fresh = await PostPin(_pin.Rotate());
        Assert.Equal(HttpStatusCode.OK, fresh.StatusCode);
    }

    [Fact]
    public async Task Eliminate_and_rebuy_refuse_without_a_live_session()
    {
        var called = false;
        _router.EliminateExecutor = (_, _) => { called = true; return Task.FromResult(new EliminateOutcome(CroupierActionCode.Success)); };
        _router.RebuyExecutor = (_, _) => { called = true; return Task.FromResult(new RebuyOutcome(CroupierActionCode.Success)); };

        // The first call has no cookie, the second a well-formed but unknown session id. Both must
        // stop at 401 before any executor runs.
        using var eliminate = await _http.PostAsJsonAsync("api/croupier/eliminate", new { eliminatedPlayerId = 3 });
        _cookies.Add(_base, new Cookie(EmbeddedWebServer.CroupierCookieName, "0123456789ABCDEF0123456789ABCDEF"));
        using var rebuy = await _http.PostAsJsonAsync("api/croupier/rebuy", new { playerId = 3 });

        Assert.Equal(HttpStatusCode.Unauthorized, eliminate.StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, rebuy.StatusCode);
        Assert.False(called);
    }

    [Fact]
    public async Task Eliminate_and_rebuy_reject_invalid_input_before_the_router()
    {
        var called = false;
        _router.EliminateExecutor = (_, _) => { called = true; return Task.FromResult(new EliminateOutcome(CroupierActionCode.Success)); };
        _router.RebuyExecutor = (_, _) => { called = true; return Task.FromResult(new RebuyOutcome(CroupierActionCode.Success)); };
        await SignIn();

        // Each body breaks one rule: a zero player id, a negative eliminator, or an eliminator
        // equal to the eliminated player. The detail text must match the matching SpanishStrings
        // entry.
        var cases = new (string Route, object Body, string Detail)[]
        {
            ("eliminate", new { eliminatedPlayerId = 0 }, SpanishStrings.ValidationPlayerIdRequired),
            ("eliminate", new { eliminatedPlayerId = 4, eliminatorPlayerId = -1 }, SpanishStrings.ValidationEliminatorIdInvalid),
            ("eliminate", new { eliminatedPlayerId = 7, eliminatorPlayerId = 7 }, SpanishStrings.ValidationEliminatorMatchesEliminated),
            ("rebuy", new { playerId = 0 }, SpanishStrings.ValidationPlayerIdRequired),
        };
        foreach (var (route, body, detail) in cases)
        {
            using var resp = await _http.PostAsJsonAsync("api/croupier/" + route, body);
            Assert.Equal(HttpStatusCode.BadRequest, resp.StatusCode);
            var json = await ReadJson(resp);
            Assert.Equal("validation_failed", json.GetProperty("reason").GetString());
            Assert.Equal(detail, json.GetProperty("detail").GetString());
        }

        // Truncated JSON is rejected as invalid_json, not validation_failed.
        using var broken = await _http.PostAsync("api/croupier/rebuy", new StringContent("{", null, "application/json"));
        Assert.Equal(HttpStatusCode.BadRequest, broken.StatusCode);
        Assert.Equal("invalid_json", await Reason(broken));
        Assert.False(called);
    }

    [Fact]
    public async Task Valid_actions_reach_the_router_and_an_unset_executor_answers_no_active_tournament()
    {
        EliminateRequest? seen = null;
        _router.EliminateExecutor = (req, _) =>
        {
            seen = req;
            // The JSON finalRank of 9 comes from this outcome's response, so the executor's result
            // reaches the client.
            return Task.FromResult(new EliminateOutcome(CroupierActionCode.Success, new EliminateResponse(true, 41, 9, 0m, 25m, 75m, 0)));
        };
        await SignIn();

        using var eliminate = await _http.PostAsJsonAsync("api/croupier/eliminate", new { eliminatedPlayerId = 5, eliminatorPlayerId = 2 });
        Assert.Equal(HttpStatusCode.OK, eliminate.StatusCode);
        Assert.Equal(9, (await ReadJson(eliminate)).GetProperty("finalRank").GetInt32());
        // The route binds eliminatorPlayerId into the request as a nullable int.
        Assert.Equal((5, (int?)2), (seen!.EliminatedPlayerId, seen.EliminatorPlayerId));

        // No RebuyExecutor is set in this test, so the router answers 404 with
        // no_active_tournament.
        using var rebuy = await _http.PostAsJsonAsync("api/croupier/rebuy", new { playerId = 5 });
        Assert.Equal(HttpStatusCode.NotFound, rebuy.StatusCode);
        Assert.Equal("no_active_tournament", await Reason(rebuy));
    }

    [Fact]
    public async Task The_phone_pages_and_the_signalr_client_are_served_from_the_programs_output()
    {
        // Each page, one with a query string included, must come back as French HTML. The SignalR
        // client script is checked only for its status.
        foreach (var page in new[] { "", "player/", "dealer/", "handhistory/?t=3" })
        {
            using var resp = await _http.GetAsync(page);
            Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
            Assert.Equal("text/html", resp.Content.Headers.ContentType?.MediaType);
            Assert.Contains("<html lang=\"fr\">", await resp.Content.ReadAsStringAsync());
        }
        using var client = await _http.GetAsync("signalr.min.js");
        Assert.Equal(HttpStatusCode.OK, client.StatusCode);
    }

    /// <summary>
    /// Posts a JSON object with a single pin property to the sign-in route.
    /// </summary>
    private Task<HttpResponseMessage> PostPin(string pin) => _http.PostAsJsonAsync("api/auth/pin", new { pin });

    /// <summary>
    /// Signs in with a freshly rotated PIN, which also lifts any throttle, and fails the test if
    /// sign-in is refused.
    /// </summary>
    private async Task SignIn()
    {
        using var resp = await PostPin(_pin.Rotate());
        Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
    }

    /// <summary>
    /// Returns one of two fixed six-digit values, choosing the one that differs from the current
    /// PIN.
    /// </summary>
    private static string WrongPin(string pin) => pin == "000000" ? "111111" : "000000";

    private static async Task<JsonElement> ReadJson(HttpResponseMessage resp) =>
        JsonDocument.Parse(await resp.Content.ReadAsStringAsync()).RootElement;

    /// <summary>
    /// Reads the reason field of a JSON refusal; it throws if the body has no such field.
    /// </summary>
    private static async Task<string?> Reason(HttpResponseMessage resp) =>
        (await ReadJson(resp)).GetProperty("reason").GetString();

    [Fact]
    public async Task A_start_that_finds_the_port_taken_can_be_tried_again_once_it_is_free()
    {
        // A second server on the port the first already holds: StartAsync must throw IOException
        // and leave it not running.
        var second = new EmbeddedWebServer(
            new EmbeddedWebServerOptions { Port = _base.Port, BindHost = "127.0.0.1" }, _pin, _sessions, _router);
        await Assert.ThrowsAnyAsync<IOException>(() => second.StartAsync());
        Assert.False(second.IsRunning);

        // Once the first server is disposed the port is free, and the same instance that failed
        // can start. It becomes _server so that teardown disposes it.
        await _server.DisposeAsync();
        _server = second;
        await second.StartAsync();

        using var resp = await _http.GetAsync("health");
        Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
    }
}
