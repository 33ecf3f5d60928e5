/*
 * Hosts an in-process ASP.NET Core web server that exposes companion HTTP endpoints, two SignalR
 * hubs and, when its folder exists, a static single-page app. StartAsync builds and starts the app
 * once, and StopAsync or disposal tears it down so the next StartAsync starts from scratch. The
 * endpoint lambdas read the provider delegate fields on every request, so the host can assign or
 * swap providers before or after start; an unset provider makes its route answer 503. Croupier
 * routes share the session cookie through TryGetSession, which both checks and renews the session.
 * Outcomes from the action router go through ToActionResult.
 */
using FluentValidation;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using System.Threading.RateLimiting;
using Microsoft.OpenApi.Models;
using GarriRo.Application.Interfaces;
using GarriRo.Infrastructure.Network.Auth;
using GarriRo.Infrastructure.Network.Companion;
using GarriRo.Infrastructure.Network.Contracts;

namespace GarriRo.Infrastructure.Network;

/// <summary>
/// Embedded ASP.NET Core host that serves the croupier companion API,
/// the SignalR hubs and the static companion web app.
/// </summary>
public class EmbeddedWebServer : IAsyncDisposable, IDisposable
{
    /// <summary>
    /// Cookie carrying the croupier session id. The login endpoint sets it, the logout endpoint
    /// deletes it, and the actions rate limiter reads it to build its partition key.
    /// </summary>
    public const string CroupierCookieName = "ck_sid";
    /// <summary>
    /// Name of the per-IP limiter policy attached to the PIN login route: 10 requests per fixed
    /// one-minute window.
    /// </summary>
    public const string AuthRateLimitPolicy = "CroupierAuth";
    /// <summary>
    /// Name of the limiter policy on the eliminate and rebuy routes: 60 requests per minute, keyed
    /// by session cookie or else by IP.
    /// </summary>
    public const string ActionsRateLimitPolicy = "CroupierActions";

    /// <summary>
    /// Non-null exactly while the server is started; IsRunning, StartAsync, StopAsync and both
    /// dispose methods all key off this field.
    /// </summary>
    private WebApplication? _app;
    private readonly EmbeddedWebServerOptions _options;
    private readonly PinService _pin;
    private readonly SessionStore _sessions;
    private readonly CompanionActionRouter _actions;

    /// <summary>
    /// Delegates supplied by the host through the matching public properties. A null delegate makes
    /// its route answer 503 instead of failing.
    /// </summary>
    private Func<int, Task<TournamentStateDto?>>? _stateProvider;
    private Func<Task<CroupierPlayersResponse?>>? _playerListProvider;
    private Func<string, Task<LeaderboardWebDto?>>? _leaderboardProvider;
    private Func<int, Task<IReadOnlyList<HandHistoryEvent>?>>? _handHistoryProvider;
    private Func<Task<IReadOnlyList<OpenTournament>>>? _openTournamentsProvider;
    private Func<SelfRegistrationRequest, Task<SelfRegistrationResult>>? _registrationCreateProvider;

    public EmbeddedWebServer(
        EmbeddedWebServerOptions? options = null,
        PinService? pin = null,
        SessionStore? sessions = null,
        CompanionActionRouter? actions = null)
    {
        // A missing dependency gets a fresh default instance, so a parameterless construction
        // works, but its PIN and session state belong only to this server.
        _options = options ?? new EmbeddedWebServerOptions();
        _pin = pin ?? new PinService();
        _sessions = sessions ?? new SessionStore();
        _actions = actions ?? new CompanionActionRouter();
    }

    public EmbeddedWebServerOptions Options => _options;
    /// <summary>
    /// True from a successful StartAsync until StopAsync; a failed start resets it to false.
    /// </summary>
    public bool IsRunning => _app is not null;
    public string Url => $"http://{_options.BindHost}:{_options.Port}";
    /// <summary>
    /// URL safe to hand off to a client/browser. `0.0.0.0` is a wildcard bind
    /// (listen on every interface) that Windows/IE can't actually navigate to,
    /// so we swap in `localhost`. Use <see cref="Url"/> when the raw bind
    /// identity matters (logging, restart configuration, etc).
    /// </summary>
    public string ClientUrl
    {
        get
        {
            var host = _options.BindHost;
            var clientHost = string.IsNullOrEmpty(host)
                             || host == "0.0.0.0"
                             || host == "*"
                             || host == "[::]"
                             || host == "::"
                ? "localhost"
                : host;
            return $"http://{clientHost}:{_options.Port}";
        }
    }
    /// <summary>
    /// Set from Kestrel's first reported address after start; it stays at its previous value (null
    /// before any start) if no address is reported or it fails to parse.
    /// </summary>
    public Uri? ListenUri { get; private set; }
    /// <summary>
    /// Resolved from the app's container after a successful start, so it is null until then.
    /// </summary>
    public TournamentBroadcaster? Tournament { get; private set; }
    public DealerBroadcaster? Dealer { get; private set; }
    public PinService Pin => _pin;
    public SessionStore Sessions => _sessions;
    public CompanionActionRouter Actions => _actions;

    public Func<int, Task<TournamentStateDto?>>? TournamentStateProvider
    {
        get => _stateProvider;
        set => _stateProvider = value;
    }

    public Func<Task<CroupierPlayersResponse?>>? PlayerListProvider
    {
        get => _playerListProvider;
        set => _playerListProvider = value;
    }

    public Func<string, Task<LeaderboardWebDto?>>? LeaderboardWebProvider
    {
        get => _leaderboardProvider;
        set => _leaderboardProvider = value;
    }

    public Func<int, Task<IReadOnlyList<HandHistoryEvent>?>>? HandHistoryProvider
    {
        get => _handHistoryProvider;
        set => _handHistoryProvider = value;
    }

    /// <summary>
    /// Provider for <c>GET /api/open-tournaments</c>. Wired by the host so the
    /// endpoint can list tournaments players can self-register for.
    /// </summary>
    public Func<Task<IReadOnlyList<OpenTournament>>>? OpenTournamentsProvider
    {
        get => _openTournamentsProvider;
        set => _openTournamentsProvider = value;
    }

    /// <summary>
    /// Provider for <c>POST /api/register</c>. Receives a
    /// <see cref="SelfRegistrationRequest"/>; returns a
    /// <see cref="SelfRegistrationResult"/>. Throws
    /// <see cref="InvalidOperationException"/> for IP bans, capacity
    /// overflow, name uniqueness, etc; the host maps those to HTTP 400.
    /// </summary>
    public Func<SelfRegistrationRequest, Task<SelfRegistrationResult>>? RegistrationCreateProvider
    {
        get => _registrationCreateProvider;
        set => _registrationCreateProvider = value;
    }

    /// <summary>
    /// Builds the service container, middleware and routes, then starts Kestrel and finally reads
    /// back the broadcasters and listen address. Calling it while already running is a no-op.
    /// </summary>
    public async Task StartAsync(CancellationToken ct = default)
    {
        if (_app is not null) return;

        // No arguments are passed, so the builder has no command-line args, and the Kestrel setup
        // below decides the port.
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        // Console logging at Warning and above only, replacing the default providers removed just
        // before.
        builder.Logging.AddConsole().SetMinimumLevel(LogLevel.Warning);
        builder.WebHost.ConfigureKestrel(ConfigureKestrel);
        builder.Services.AddSignalR();
        // Singletons, so every resolution from this app's container, including the one after
        // start, sees the same broadcaster instance.
        builder.Services.AddSingleton<TournamentBroadcaster>();
        builder.Services.AddSingleton<DealerBroadcaster>();
        builder.Services.AddRateLimiter(options =>
        {
            // QueueLimit 0 in both policies means a request over the limit is rejected at once
            // with this 429 instead of waiting for the next window.
            options.RejectionStatusCode = StatusCodes.Status429TooManyRequests;
            // Keyed by remote IP, so the 11th login attempt from one address within a minute gets
            // 429 before the PIN is even checked. Requests with no remote address all share the
            // single "unknown" bucket.
            options.AddPolicy(AuthRateLimitPolicy, httpContext =>
                RateLimitPartition.GetFixedWindowLimiter(
                    partitionKey: httpContext.Connection.RemoteIpAddress?.ToString() ?? "unknown",
                    factory: _ => new FixedWindowRateLimiterOptions
                    {
                        PermitLimit = 10,
                        Window = TimeSpan.FromMinutes(1),
                        QueueLimit = 0,
                        AutoReplenishment = true,
                    }));
            // Per-session cap on the action endpoints, falling back to per-IP when
            // there is no session cookie. Prevents a misconfigured or compromised
            // croupier client from spamming eliminate/rebuy.
            options.AddPolicy(ActionsRateLimitPolicy, httpContext =>
            {
                // The "sid:" and "ip:" prefixes keep the two key kinds in separate buckets. Any
                // non-empty cookie value counts as a session here, whether or not the session is
                // valid.
                var partitionKey = httpContext.Request.Cookies.TryGetValue(CroupierCookieName, out var sid)
                                  && !string.IsNullOrEmpty(sid)
                    ? "sid:" + sid
                    : "ip:" + (httpContext.Connection.RemoteIpAddress?.ToString() ?? "unknown");
                return RateLimitPartition.GetFixedWindowLimiter(
                    partitionKey: partitionKey,
                    factory: _ => new FixedWindowRateLimiterOptions
                    {
                        PermitLimit = 60,
                        Window = TimeSpan.FromMinutes(1),
                        QueueLimit = 0,
                        AutoReplenishment = true,
                    });
            });
        });
        // Registers the router instance this server already holds, so the Actions property and
        // request handling share one object.
        builder.Services.AddSingleton(_actions);
        // Validators registered here are injected into the eliminate and rebuy handlers through
        // their IValidator parameters.
        builder.Services.AddSingleton<FluentValidation.IValidator<EliminateRequest>, EliminateRequestValidator>();
        builder.Services.AddSingleton<FluentValidation.IValidator<RebuyRequest>, RebuyRequestValidator>();
        builder.Services.AddCors(options =>
        {
            options.AddDefaultPolicy(policy =>
            {
                // The policy reflects whatever Origin the request sends and allows credentials.
                // Endpoints that carry DisableCorsAttribute below are left out of it.
                policy.AllowAnyHeader()
                      .AllowAnyMethod()
                      .SetIsOriginAllowed(_ => true)
                      .AllowCredentials();
            });
        });
        // Endpoint metadata from the WithName, WithTags and Produces calls below feeds the
        // generated OpenAPI document served under /swagger.
        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen(options =>
        {
            options.SwaggerDoc("v1", new OpenApiInfo
            {
                Title = "GarriRo Backup Host API",
                Version = "v1",
                Description = "Routes for the embedded backup host (croupier PIN auth, action endpoints, live state, last-good snapshot reads).",
                Contact = new OpenApiContact
                {
                    Name = "GarriRo",
                    Url = new Uri("https://github.com/Alletra/GarriRo_2"),
                },
            });
        });

        _app = builder.Build();
        // Middleware order matters: CORS and the rate limiter are added before the endpoints, so
        // rejected requests never reach a handler.
        _app.UseCors();
        _app.UseRateLimiter();
        _app.UseSwagger();
        _app.UseSwaggerUI(options =>
        {
            options.SwaggerEndpoint("/swagger/v1/swagger.json", "GarriRo Backup Host API v1");
            options.RoutePrefix = "swagger";
        });

        _app.MapGet("/health", () =>
            Results.Ok(new { status = "ok", service = "GarriRo" }))
            .WithName("Health")
            .WithTags("Infrastructure")
            .WithSummary("Liveness probe")
            .Produces(StatusCodes.Status200OK);

        // The version comes from the assembly metadata, or "unknown" if it has none. The timestamp
        // uses the round-trip "O" format, so it carries the full date, time and offset.
        _app.MapGet("/api/infra/server-info", () => Results.Ok(new
        {
            product = "GarriRo",
            role = "backup-host",
            version = typeof(EmbeddedWebServer).Assembly.GetName().Version?.ToString() ?? "unknown",
            endpoints = new[]
            {
                "/api/croupier/state",
                "/api/croupier/history",
                "/api/leaderboards",
                "/api/open-tournaments",
                "swagger",
            },
            timestampUtc = DateTime.UtcNow.ToString("O"),
        }))
            .WithName("GetInfraServerInfo")
            .WithTags("Infrastructure")
            .WithSummary("Describes this host")
            .Produces(StatusCodes.Status200OK);

        _app.MapGet("/api/croupier/history/{tableNumber}", async (int tableNumber) =>
        {
            // The delegate is copied to a local once, so the null check and the call use the same
            // delegate even if the property is reassigned mid-request.
            var provider = _handHistoryProvider;
            if (provider is null) return Results.StatusCode(StatusCodes.Status503ServiceUnavailable);
            var snapshot = await provider(tableNumber);
            // A null result from the provider means there is no history for that table, which
            // becomes 404. A non-null result, even an empty list, is returned as 200.
            if (snapshot is null)
                return Results.NotFound();
            return Results.Ok(new
            {
                tableNumber,
                events = snapshot,
            });
        })
            .WithName("GetCroupierHandHistoryForTable")
            .WithTags("GetCroupierHandHistoryForTable")
            .WithSummary("Hand history for a table")
            .Produces(StatusCodes.Status200OK)
            .Produces(StatusCodes.Status404NotFound)
            .Produces(StatusCodes.Status503ServiceUnavailable);

        _app.MapGet("/api/leaderboards/{period}", async (string period) =>
        {
            if (_leaderboardProvider is null) return Results.StatusCode(StatusCodes.Status503ServiceUnavailable);
            // Matching ignores case: "Tonight" becomes "tonight" and passes, while "week" gets 400
            // with the allowed list.
            var normalized = (period ?? string.Empty).ToLowerInvariant();
            if (normalized != "tonight"
                && normalized != "month"
                && normalized != "all-time")
            {
                return Results.BadRequest(new
                {
                    error = "unknown_period",
                    allowed = new[] { "tonight", "month", "all-time" },
                });
            }
            var snapshot = await _leaderboardProvider(normalized);
            // Unlike the state and history routes, a null snapshot here gives 204 No Content, not
            // 404.
            return snapshot is null ? Results.NoContent() : Results.Ok(snapshot);
        })
            .WithName("GetLeaderboardSnapshot")
            .WithTags("Leaderboards")
            .WithSummary("Leaderboard snapshot for a period")
            .Produces<LeaderboardWebDto>(StatusCodes.Status200OK)
            .Produces(StatusCodes.Status204NoContent)
            .Produces(StatusCodes.Status400BadRequest)
            .Produces(StatusCodes.Status503ServiceUnavailable);

        _app.MapGet("/api/croupier/state/{tableNumber}", async (int tableNumber) =>
        {
            var provider = _stateProvider;
            if (provider is null) return Results.StatusCode(StatusCodes.Status503ServiceUnavailable);
            var snapshot = await provider(tableNumber);
            // A non-integer tableNumber never reaches this lambda, because route binding fails it
            // first.
            return snapshot is null ? Results.NotFound() : Results.Ok(snapshot);
        })
            .WithName("GetCroupierTournamentState")
            .WithTags("State")
            .WithSummary("Live tournament state for a table")
            .Produces<TournamentStateDto>(StatusCodes.Status200OK)
            .Produces(StatusCodes.Status404NotFound)
            .Produces(StatusCodes.Status503ServiceUnavailable);

        _app.MapGet("/api/open-tournaments", async () =>
        {
            if (_openTournamentsProvider is null) return Results.StatusCode(StatusCodes.Status503ServiceUnavailable);
            // The provider's list is returned as is, so an empty list is a 200 with an empty
            // array.
            return Results.Ok(await _openTournamentsProvider());
        })
            .WithName("GetOpenTournaments")
            .WithTags("Registration")
            .WithSummary("Tournaments open for self-registration")
            .Produces(StatusCodes.Status200OK)
            .Produces(StatusCodes.Status503ServiceUnavailable);

        _app.MapPost("/api/register", async (HttpContext ctx) =>
        {
            if (_registrationCreateProvider is null)
                return Results.StatusCode(StatusCodes.Status503ServiceUnavailable);

            SelfRegistrationRequest? request;
            try
            {
                // Malformed JSON or a wrong content type throws here and becomes the same
                // invalid_json 400 as a literal JSON null body.
                request = await ctx.Request.ReadFromJsonAsync<SelfRegistrationRequest>();
            }
            catch
            {
                return Results.BadRequest(new { error = "invalid_json" });
            }

            if (request is null)
                return Results.BadRequest(new { error = "invalid_json" });

            try
            {
                // Only InvalidOperationException and ArgumentException (including its subclasses)
                // become 400s; any other exception escapes the handler.
                var result = await _registrationCreateProvider(request);
                return Results.Ok(result);
            }
            catch (InvalidOperationException ex)
            {
                // Domain rule violations (IP banned, capacity, name taken)
                return Results.BadRequest(new { error = "registration_rejected", message = ex.Message });
            }
            catch (ArgumentException ex)
            {
                return Results.BadRequest(new { error = "validation_failed", message = ex.Message });
            }
        })
            .WithName("PostSelfRegistration")
            .WithTags("Registration")
            .WithSummary("Self-register for an open tournament")
            .Produces(StatusCodes.Status200OK)
            .Produces(StatusCodes.Status400BadRequest)
            .Produces(StatusCodes.Status503ServiceUnavailable);

        // Login route: parses the PIN, checks it through PinService keyed by caller IP, and on
        // success creates a session and sets the cookie. It is covered both by the middleware
        // limiter and by PinService's own attempt tracking, which answers 429 on its own.
        _app.MapPost("/api/auth/pin", async (HttpContext ctx) =>
        {
            AuthPinRequest? body;
            try
            {
                body = await ctx.Request.ReadFromJsonAsync<AuthPinRequest>();
            }
            catch
            {
                return Results.BadRequest(new AuthPinResponse(false, "invalid_json"));
            }
            // A missing or empty pin is reported with the same invalid_json code as unreadable
            // JSON.
            if (body is null || string.IsNullOrEmpty(body.Pin))
                return Results.BadRequest(new AuthPinResponse(false, "invalid_json"));

            // The same IP string used for the middleware partition is handed to PinService, so
            // both limits count attempts per address.
            var ip = ctx.Connection.RemoteIpAddress?.ToString() ?? "unknown";
            var attempt = _pin.TryValidate(body.Pin, ip);
            switch (attempt)
            {
                case PinAttemptResult.Success:
                    // Each successful login creates a new session; earlier sessions are not
                    // revoked here.
                    var session = _sessions.Create();
                    AppendSessionCookie(ctx, session.SessionId);
                    return Results.Ok(new AuthPinResponse(true, null));
                case PinAttemptResult.RateLimited:
                    return Results.Json(new AuthPinResponse(false, "rate_limited"), statusCode: 429);
                case PinAttemptResult.NoPinConfigured:
                    return Results.Json(new AuthPinResponse(false, "no_pin_configured"), statusCode: 503);
                case PinAttemptResult.Expired:
                    return Results.Json(new AuthPinResponse(false, "expired"), statusCode: 401);
                // Every other attempt result, including plain wrong PINs, maps to 401 invalid_pin.
                default:
                    return Results.Json(new AuthPinResponse(false, "invalid_pin"), statusCode: 401);
            }
        })
            .RequireRateLimiting(AuthRateLimitPolicy)
            .WithMetadata(new DisableCorsAttribute());

        // The session check comes before the provider check, so an unauthenticated caller gets 401
        // even when no provider is set.
        _app.MapGet("/api/croupier/players", async (HttpContext ctx) =>
        {
            if (!TryGetSession(ctx, out var _)) return Results.StatusCode(StatusCodes.Status401Unauthorized);
            var provider = _playerListProvider;
            if (provider is null) return Results.StatusCode(StatusCodes.Status503ServiceUnavailable);
            var snapshot = await provider();
            return snapshot is null ? Results.NotFound() : Results.Ok(snapshot);
        })
            .WithName("GetCroupierPlayerList")
            .WithTags("Croupier")
            .WithSummary("Player list for the croupier")
            .Produces<GarriRo.Infrastructure.Network.Contracts.CroupierPlayersResponse>(StatusCodes.Status200OK)
            .Produces(StatusCodes.Status401Unauthorized)
            .Produces(StatusCodes.Status404NotFound)
            .Produces(StatusCodes.Status503ServiceUnavailable)
            .WithMetadata(new DisableCorsAttribute());

        _app.MapPost("/api/auth/logout", (HttpContext ctx) =>
        {
            // Revokes and deletes only when the cookie is present, yet the response is always 200
            // success, so logging out twice does no harm.
            if (ctx.Request.Cookies.TryGetValue(CroupierCookieName, out var sessionId))
            {
                _sessions.Revoke(sessionId);
                ctx.Response.Cookies.Delete(CroupierCookieName);
            }
            return Results.Ok(new AuthPinResponse(true, null));
        })
            .WithMetadata(new DisableCorsAttribute());

        // The explicit delegate cast fixes the parameter types, so HttpContext and the registered
        // IValidator are bound from the request and the container rather than from the body. The
        // body is read by hand afterwards.
        _app.MapPost("/api/croupier/eliminate", (Func<HttpContext, IValidator<EliminateRequest>, Task<IResult>>)(async (ctx, validator) =>
        {
            // Order of checks: session (401), then JSON (400), then validator (400), then the
            // router. A bad request without a session therefore reports 401.
            if (!TryGetSession(ctx, out var _)) return Results.StatusCode(StatusCodes.Status401Unauthorized);

            EliminateRequest? body;
            try
            {
                body = await ctx.Request.ReadFromJsonAsync<EliminateRequest>();
            }
            catch
            {
                return Results.BadRequest(new ActionErrorResponse(false, "invalid_json"));
            }
            if (body is null) return Results.BadRequest(new ActionErrorResponse(false, "invalid_json"));

            var validation = await validator.ValidateAsync(body);
            if (!validation.IsValid)
            {
                // Only the first validator error message goes back to the client, even when
                // several rules fail.
                return Results.BadRequest(new ActionErrorResponse(false, "validation_failed", validation.Errors[0].ErrorMessage));
            }

            // RequestAborted is passed on, so a client disconnect can cancel the router's work.
            var outcome = await _actions.ExecuteEliminateAsync(body, ctx.RequestAborted);
            return ToActionResult(outcome.Code, outcome.Result, outcome.Detail);
        }))
            .RequireRateLimiting(ActionsRateLimitPolicy)
            .WithMetadata(new DisableCorsAttribute());

        // Same handling as eliminate, differing only in request type, validator and router method.
        _app.MapPost("/api/croupier/rebuy", (Func<HttpContext, IValidator<RebuyRequest>, Task<IResult>>)(async (ctx, validator) =>
        {
            if (!TryGetSession(ctx, out var _)) return Results.StatusCode(StatusCodes.Status401Unauthorized);

            RebuyRequest? body;
            try
            {
                body = await ctx.Request.ReadFromJsonAsync<RebuyRequest>();
            }
            catch
            {
                return Results.BadRequest(new ActionErrorResponse(false, "invalid_json"));
            }
            if (body is null) return Results.BadRequest(new ActionErrorResponse(false, "invalid_json"));

            var validation = await validator.ValidateAsync(body);
            if (!validation.IsValid)
            {
                return Results.BadRequest(new ActionErrorResponse(false, "validation_failed", validation.Errors[0].ErrorMessage));
            }

            // Both action routes share ToActionResult, so their error codes and statuses match.
            var outcome = await _actions.ExecuteRebuyAsync(body, ctx.RequestAborted);
            return ToActionResult(outcome.Code, outcome.Result, outcome.Detail);
        }))
            .RequireRateLimiting(ActionsRateLimitPolicy)
            .WithMetadata(new DisableCorsAttribute());

        // SPA static assets, served from the same origin as the API.
        // Path comes from EmbeddedWebServerOptions.PwaRootOverride; null resolves
        // relative to the application base directory.
        var pwaRoot = _options.PwaRootOverride ?? AppBaseDirectory();
        // The static-file middleware is added only if the folder exists at start time; without it,
        // app paths get 404 while API routes still work.
        if (Directory.Exists(pwaRoot))
        {
            // Default files rewrite a request for a folder such as "/" to its index.html, which
            // the static file middleware below then serves from the same root.
            _app.UseDefaultFiles(new DefaultFilesOptions
            {
                FileProvider = new PhysicalFileProvider(pwaRoot),
                DefaultFileNames = new[] { "index.html" },
            });
            _app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(pwaRoot),
                RequestPath = "",
            });
        }

        // Hub routes are registered last; they do not overlap the /api paths above.
        _app.MapHub<TournamentHub>("/hubs/tournament");
        _app.MapHub<DealerHub>("/hubs/dealer");

        try
        {
            // If Kestrel fails to start (for example the port is in use), the half-built app is
            // disposed and _app cleared, so IsRunning stays false and a later StartAsync can
            // retry; the exception still reaches the caller.
            await _app.StartAsync(ct);
        }
        catch
        {
            await _app.DisposeAsync();
            _app = null;
            throw;
        }

        // Read only after a successful start, so these properties never point into an app that
        // failed to start.
        Tournament = _app.Services.GetRequiredService<TournamentBroadcaster>();
        Dealer = _app.Services.GetRequiredService<DealerBroadcaster>();

        var server = _app.Services.GetRequiredService<IServer>();
        // Only the first reported address is used, so with several bindings ListenUri reflects
        // whichever Kestrel lists first.
        var address = server.Features.Get<IServerAddressesFeature>()?.Addresses.FirstOrDefault();
        if (address is not null && Uri.TryCreate(address, UriKind.Absolute, out var resolved))
        {
            // Kestrel reports `0.0.0.0` / `::` when the bind host is a wildcard.
            // Browsers can't navigate to a wildcard address ("This site can't be
            // reached" under IE), so we rewrite the reported listen URI host to
            // `localhost`. The actual TCP socket still accepts on every interface.
            if (resolved.Host == "0.0.0.0" || resolved.Host == "[::]" || resolved.Host == "::" || resolved.Host == "*")
            {
                var clientUri = new UriBuilder(resolved) { Host = "localhost" };
                ListenUri = clientUri.Uri;
            }
            else
            {
                ListenUri = resolved;
            }
        }
    }

    /// <summary>
    /// Returns true only when the cookie names a session the store still knows. On success it also
    /// renews the session, which gives every authenticated route sliding expiry.
    /// </summary>
    private bool TryGetSession(HttpContext ctx, out CroupierSession? session)
    {
        session = null;
        // Missing and empty cookie values both fail here without asking the store.
        if (!ctx.Request.Cookies.TryGetValue(CroupierCookieName, out var sessionId) || string.IsNullOrEmpty(sessionId))
            return false;
        session = _sessions.TryGet(sessionId);
        if (session is null) return false;
        _sessions.Touch(sessionId);
        // The session slides on every signed-in request, so the cookie's lifetime is renewed too.
        AppendSessionCookie(ctx, sessionId);
        return true;
    }

    /// <summary>
    /// HttpOnly keeps the cookie out of page scripts, SameSite Strict keeps browsers from sending
    /// it on cross-site requests, and MaxAge matches the store's TTL so the cookie and the server
    /// session expire together.
    /// </summary>
    private void AppendSessionCookie(HttpContext ctx, string sessionId)
        => ctx.Response.Cookies.Append(CroupierCookieName, sessionId, new CookieOptions
        {
            HttpOnly = true,
            SameSite = SameSiteMode.Strict,
            Secure = false,
            Path = "/",
            MaxAge = _sessions.SessionTtl,
        });

    /// <summary>
    /// Maps a croupier action outcome onto an HTTP <see cref="IResult"/>.
    /// <see cref="CroupierActionCode.Success"/> with a result returns 200 with
    /// that result as the body; everything else becomes an error response.
    /// </summary>
    internal static IResult ToActionResult(CroupierActionCode code, object? result, string? detail)
    {
        // The first matching arm wins. Success with a null result matches no specific arm and
        // falls through to the last one, giving 500 internal_error, as does any unlisted code.
        return code switch
        {
            CroupierActionCode.Success when result is not null => Results.Ok(result),
            CroupierActionCode.NoActiveTournament => Results.Json(
                new ActionErrorResponse(false, "no_active_tournament", detail),
                statusCode: StatusCodes.Status404NotFound),
            CroupierActionCode.PlayerNotFound => Results.Json(
                new ActionErrorResponse(false, "player_not_found", detail),
                statusCode: StatusCodes.Status404NotFound),
            CroupierActionCode.AlreadyEliminated => Results.Json(
                new ActionErrorResponse(false, "already_eliminated", detail),
                statusCode: StatusCodes.Status409Conflict),
            CroupierActionCode.NotEligible => Results.Json(
                new ActionErrorResponse(false, "not_eligible", detail),
                statusCode: StatusCodes.Status409Conflict),
            CroupierActionCode.NoSeatAvailable => Results.Json(
                new ActionErrorResponse(false, "no_seat_available", detail),
                statusCode: StatusCodes.Status409Conflict),
            CroupierActionCode.SelfElimination => Results.Json(
                new ActionErrorResponse(false, "self_elimination", detail),
                statusCode: StatusCodes.Status400BadRequest),
            CroupierActionCode.ValidationFailed => Results.Json(
                new ActionErrorResponse(false, "validation_failed", detail),
                statusCode: StatusCodes.Status400BadRequest),
            _ => Results.Json(
                new ActionErrorResponse(false, "internal_error", detail),
                statusCode: StatusCodes.Status500InternalServerError),
        };
    }

    /// <summary>
    /// Stops the host and then disposes it, clearing _app so StartAsync can build a new one;
    /// calling it when not running does nothing.
    /// </summary>
    public async Task StopAsync(CancellationToken ct = default)
    {
        if (_app is null) return;
        // The token bounds only the graceful stop; disposal runs afterwards either way, unless the
        // stop throws.
        await _app.StopAsync(ct);
        await _app.DisposeAsync();
        _app = null;
    }

    public async ValueTask DisposeAsync()
    {
        // Calls StopAsync without a token, so shutdown waits for the host's own stop timeout.
        if (_app is not null) await StopAsync();
    }

    public void Dispose()
    {
        if (_app is null) return;
        // Blocks on the async dispose and ignores any exception, so a synchronous Dispose never
        // throws from here.
        try { DisposeAsync().AsTask().GetAwaiter().GetResult(); }
        catch { /* shutting down anyway */ }
    }

    /// <summary>
    /// Default location of the companion web app, below the application's base
    /// directory. Callers still check <see cref="Directory.Exists"/> since the
    /// folder is not guaranteed to be there.
    /// </summary>
    private static string AppBaseDirectory() => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot", "croupier-web");

    /// <summary>
    /// Passed to ConfigureKestrel in StartAsync. Listening on every interface means BindHost only
    /// shapes the Url and ClientUrl strings.
    /// </summary>
    private void ConfigureKestrel(KestrelServerOptions kestrel)
    {
        // Listen on every interface, whatever BindHost says.
        kestrel.ListenAnyIP(_options.Port);
    }
}
