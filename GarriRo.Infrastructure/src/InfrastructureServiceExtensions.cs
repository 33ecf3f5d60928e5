using App.Tournaments;
using GarriRo.Application.Constants;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Licensing;
using GarriRo.Application.Services;
using GarriRo.Infrastructure.Email;
using GarriRo.Infrastructure.Export;
using GarriRo.Infrastructure.Network;
using GarriRo.Infrastructure.Network.Auth;
using GarriRo.Infrastructure.Network.Companion;
using GarriRo.Infrastructure.Notifications;
using GarriRo.Infrastructure.Persistence;
using GarriRo.Infrastructure.Persistence.Repositories;
using GarriRo.Infrastructure.External;
using GarriRo.Infrastructure.Security;
using GarriRo.Infrastructure.Services;
using GarriRo.Infrastructure.Storage;
using GarriRo.Infrastructure.Updates;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GarriRo.Infrastructure;

public static class InfrastructureServiceExtensions
{
    /// <summary>
    /// Must run before any consumer resolves the database context, since SQLite fails to open a
    /// file in a directory that does not exist.
    /// </summary>
    public static IServiceCollection AddInfrastructure(this IServiceCollection services, IConfiguration configuration)
    {
        // Ensure the per-user data directory exists before opening SQLite.
        Directory.CreateDirectory(AppDataPaths.Root);
        var dbPath = AppDataPaths.DatabasePath;
        // The path is used unquoted; a path containing a semicolon would break the connection
        // string.
        var connectionString = $"Data Source={dbPath}";

        services.AddDbContext<GarriRoDbContext>(options => options.UseSqlite(connectionString));

        services.AddSingleton<LicenseValidator>();
        services.AddSingleton<TrialManager>();

        // Remote license activation. The base URL is read from GARRIRO_API_BASE_URL
        // so you can point the app at another deployment without rebuilding;
        // it falls back to the production deployment.
        services.AddSingleton<RemoteLicenseOptions>(_ => new RemoteLicenseOptions
        {
            BaseUrl = Environment.GetEnvironmentVariable("GARRIRO_API_BASE_URL") ?? "https://api.garriro.com"
        });
        services.AddHttpClient<IRemoteLicenseService, CloudflareLicenseClient>();

        // The authenticated API. Same platform as the activation client above,
        // but every call goes through the authentication handler.
        services.AddSingleton<RemoteApiOptions>(_ => new RemoteApiOptions
        {
            BaseUrl = Environment.GetEnvironmentVariable("GARRIRO_API_BASE_URL") ?? ApiConstants.DefaultApiBaseUrl
        });
        services.AddSingleton<IApiAuthState, ApiAuthState>();
        // Transient because the HTTP client factory builds a fresh handler chain per pipeline and
        // rejects a reused handler instance.
        services.AddTransient<AuthenticationHandler>();
        static void ConfigureApiClient(IServiceProvider sp, HttpClient http)
        {
            var opts = sp.GetRequiredService<RemoteApiOptions>();
            http.BaseAddress = new Uri(opts.BaseUrl.TrimEnd('/') + RemoteApiOptions.BasePath);
            http.Timeout = opts.Timeout;
            http.DefaultRequestHeaders.UserAgent.TryParseAdd(opts.UserAgent);
        }
        services.AddHttpClient(RemoteApiOptions.HttpClientName, ConfigureApiClient);
        // The typed client gets its own HttpClient, configured the same way as the named client.
        services.AddHttpClient<IGarriRoApiClient, GarriRoApiClient>(ConfigureApiClient)
            .AddHttpMessageHandler<AuthenticationHandler>();

        // The protector is optional so the registry still opens in a DI
        // context that hasn't wired it.
        services.AddSingleton(sp => new LicenseRegistry(
            protector: sp.GetService<ISecretProtector>()));
        // Singletons (not scoped): the license state is shared by every consumer.
        services.AddSingleton<ILicenseService>(sp => new LicenseService(
            sp.GetRequiredService<LicenseRegistry>(),
            sp.GetRequiredService<LicenseValidator>(),
            sp.GetRequiredService<TrialManager>(),
            remote: sp.GetService<IRemoteLicenseService>()));
        // Resolved lazily, so the loop exists only once something requests it; registration alone
        // starts nothing.
        services.AddSingleton<LicenseRevalidationLoop>();
        services.AddSingleton<IEntitlementService>(sp => new EntitlementService(
            sp.GetRequiredService<ILicenseService>()));

        services.AddScoped<IPlayerRepository, PlayerRepository>();
        services.AddScoped<ITournamentRepository, TournamentRepository>();
        services.AddScoped<IMysteryBountyRepository, MysteryBountyRepository>();
        // Singleton unlike the other stores, so clock state outlives any single request scope; it
        // must not depend on the scoped DbContext directly.
        services.AddSingleton<IClockStateStore, ClockStateStore>();
        services.AddScoped<IBlindRepository, BlindRepository>();
        services.AddScoped<ITableRepository, TableRepository>();
        services.AddScoped<IEliminationRepository, EliminationRepository>();
        services.AddScoped<ITournamentRosterReader, TournamentRosterReader>();
        services.AddScoped<ILeaderboardRepository, LeaderboardRepository>();
        services.AddScoped<ISatelliteRepository, SatelliteRepository>();
        services.AddScoped<ITicketRepository, TicketRepository>();
        services.AddScoped<IClockLayoutRepository, ClockLayoutRepository>();
        services.AddScoped<ICellStylePresetRepository, CellStylePresetRepository>();
        services.AddScoped<ISpaceKORepository, SpaceKORepository>();
        services.AddScoped<SpaceKOCatalogSyncer>();
        services.AddScoped<IChipService, ChipService>();

        services.AddSingleton<EmbeddedWebServerOptions>();
        services.AddSingleton<EmbeddedWebServer>();
        services.AddSingleton<PwaBroadcasters>();
        services.AddSingleton<PwaClockBridge>();
        // Scoped while the broadcasters and bridge are singletons; a singleton that holds this
        // provider would capture one scope's DbContext.
        services.AddScoped<TournamentStateProvider>();
        services.AddSingleton<PinService>();
        services.AddSingleton<SessionStore>();
        services.AddSingleton<CompanionActionRouter>();
        services.AddScoped<IEliminationOrchestrator, EliminationOrchestrator>();
        services.AddHttpClient<IWebhookNotifier, WebhookNotifier>();
        services.AddHttpClient<OneDriveBackupProvider>();
        services.AddHttpClient<DropboxBackupProvider>();
        services.AddHttpClient<IPlayerStatsLookup, HendonMobLookup>();
        // Default cloud destination is OneDrive.
        services.AddSingleton<ICloudBackupProvider>(sp => sp.GetRequiredService<OneDriveBackupProvider>());

        services.AddSingleton<PdfExportService>();
        services.AddSingleton<ExcelExportService>();
        // The e-mail and update settings come from the configuration's Email and Updates sections.
        services.AddSingleton(configuration.GetSection("Email").Get<EmailSettings>() ?? new EmailSettings());
        services.AddSingleton<EmailService>();
        // Forwarding keeps one EmailService instance whether it is resolved by concrete type or
        // through IEmailSender.
        services.AddSingleton<IEmailSender>(sp => sp.GetRequiredService<EmailService>());
        services.AddSingleton<GoogleDriveSettings>();
        services.AddSingleton<GoogleDriveService>();
        // Same forwarding pattern as the e-mail sender, so both resolution paths share one Drive
        // service.
        services.AddSingleton<IGoogleDriveService>(sp => sp.GetRequiredService<GoogleDriveService>());

        services.AddScoped<BackupConfigService>();
        services.AddScoped<TournamentBackupService>();
        services.AddScoped<ISnapshotRepository, SnapshotRepository>();

        services.AddSingleton<BackupSettings>();
        services.AddSingleton<BackupService>();

        // Keep the settings repository scoped like the rest of the data layer.
        services.AddScoped<ISettingsRepository, SettingsRepository>();

        // DPAPI-backed protector for per-user settings secrets.
        services.AddSingleton<ISecretProtector, DpapiSecretProtector>();

        // Velopack-backed update service.
        services.AddSingleton(configuration.GetSection("Updates").Get<UpdateOptions>() ?? new UpdateOptions());
        services.AddSingleton<IUpdateService, VelopackUpdateService>();

        // Named tournament configurations that operators can reuse as templates.
        services.AddScoped<ITournamentPresetRepository, TournamentPresetRepository>();

        return services;
    }
}
