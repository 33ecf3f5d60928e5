using System.Windows;
using GarriRo.Application;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Enums;
using GarriRo.Infrastructure;
using GarriRo.Infrastructure.Network;
using GarriRo.Infrastructure.Network.Auth;
using GarriRo.Infrastructure.Network.Contracts;
using GarriRo.Infrastructure.Network.Companion;
using GarriRo.Infrastructure.Persistence;
using GarriRo.Infrastructure.Security;
using GarriRo.Infrastructure.Storage;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.ViewModels;
using GarriRo.Presentation.Views;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace GarriRo.Presentation;

/// <summary>
/// The program's start: builds the services, brings the database up to date, applies language
/// and theme, holds the licence gate, starts the background loops and opens the main window.
/// </summary>
public partial class App : System.Windows.Application
{
    /// <summary>The composition root that views resolve their services from.</summary>
    public static IServiceProvider? ServiceProvider { get; private set; }

    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        Log.Logger = new LoggerConfiguration()
            .WriteTo.File(AppDataPaths.Combine("logs", "garriro-.log"), rollingInterval: RollingInterval.Day, retainedFileCountLimit: 14)
            .CreateLogger();
        try
        {
            // Before anything opens the SQLite database or the web server.
            BrandMigration.Run();

            var sp = BuildServices();
            ServiceProvider = sp;

            PrepareDatabase(sp);
            await SeedAsync(sp);

            var settings = sp.GetRequiredService<ISettingsService>();
            LocalizationProxy.Instance.Bind(sp.GetRequiredService<ILocalizationService>());
            sp.GetRequiredService<ILocalizationService>().SetLanguage(await settings.GetAsync("ui.language") ?? "fr");
            ThemeManager.Apply(await sp.GetRequiredService<IThemeService>().GetActiveThemeAsync());

            var license = sp.GetRequiredService<ILicenseService>();
            if (!license.IsLicenseValid() && !license.IsTrialActive() && new LicenseActivationWindow().ShowDialog() != true)
            {
                Shutdown();
                return;
            }
            // The trial-data guard decided before the gate: after an activation there it decides
            // again, so a wiped trial's backup comes back before the main window opens.
            if (TrialDataReset.HasBackup(AppDataPaths.DatabasePath)) { PrepareDatabase(sp); await SeedAsync(sp); }

            // The club token is refreshed now, so the club views show for a club administrator.
            try { await sp.GetRequiredService<IApiAuthState>().EnsureFreshAsync(); }
            catch (Exception ex) { Log.Warning(ex, "Club token not refreshed at start-up"); }
            sp.GetRequiredService<LicenseRevalidationLoop>().Start();
            sp.GetRequiredService<ClockStateRecorder>().Start();
            sp.GetRequiredService<PwaClockBridge>().Start();
            await sp.GetRequiredService<IAudioService>().LoadSettingsAsync(settings);
            await sp.GetRequiredService<BackupConfigService>().LoadAsync();
            // The saved backup interval paces the automatic snapshots; zero or less leaves them off.
            var backupInterval = sp.GetRequiredService<BackupSettings>().IntervalMinutes;
            if (backupInterval > 0) sp.GetRequiredService<AutoSaveService>().Start(TimeSpan.FromMinutes(backupInterval));
            await ConfigureWebServerAsync(sp, settings);

            var main = new MainWindow();
            MainWindow = main;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            main.Show();
            await OnboardingWindow.ShowIfFirstRunAsync(sp, main);
        }
        catch (Exception ex)
        {
            Log.Fatal(ex, "Start-up failed");
            MessageBox.Show(ex.Message, "GarriRo", MessageBoxButton.OK, MessageBoxImage.Error);
            Shutdown(1);
        }
    }

    protected override void OnExit(ExitEventArgs e)
    {
        if (ServiceProvider is IDisposable provider)
        {
            try
            {
                // Run off the UI thread: the awaits inside would otherwise wait for the thread blocked here.
                var recorder = ServiceProvider.GetService<ClockStateRecorder>();
                var server = ServiceProvider.GetService<EmbeddedWebServer>();
                Task.Run(async () =>
                {
                    if (recorder is not null) await recorder.FlushAsync();
                    if (server is not null) await server.StopAsync();
                }).GetAwaiter().GetResult();
                provider.Dispose();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Shutdown failed");
            }
        }
        Log.CloseAndFlush();
        base.OnExit(e);
    }

    private static ServiceProvider BuildServices()
    {
        // An optional appsettings.json beside the exe holds the e-mail and update settings.
        var configuration = new ConfigurationBuilder().AddJsonFile("appsettings.json", optional: true).Build();
        var services = new ServiceCollection();
        services.AddApplication();
        services.AddInfrastructure(configuration);

        services.AddSingleton<IAudioPlayer, WpfAudioPlayer>();
        services.AddSingleton<IClockDisplayWindowRegistry, ClockDisplayWindowRegistry>();
        services.AddSingleton<Func<ClockDisplayWindow>>(_ => () => new ClockDisplayWindow());
        services.AddSingleton<IHotkeyService>(sp => new HotkeyService(
            sp.GetRequiredService<ISettingsService>(),
            sp.GetRequiredService<IClockService>(),
            sp.GetRequiredService<IClockDisplayWindowRegistry>(),
            sp.GetRequiredService<Func<ClockDisplayWindow>>()));
        services.AddSingleton<IDialogService, DialogService>();
        services.AddSingleton<PlayerNameCache>();
        services.AddSingleton<SpaceKoVideoWarmUpService>();
        services.AddSingleton<Mp4FaststartCacheService>();
        services.AddSingleton<VideoPreloader>();
        services.AddTransient<BlindStructureViewModel>();
        services.AddTransient<TournamentListViewModel>();
        services.AddTransient<TournamentCreateViewModel>();
        services.AddTransient<LicenseActivationViewModel>();

        // Views resolve scoped services straight from the root, so scopes are not validated.
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// The trial data guard runs before the database is opened, since it may move the files aside;
    /// then a backup is taken when migrations are pending, and the migrations are applied.
    /// </summary>
    private static void PrepareDatabase(IServiceProvider sp)
    {
        var license = sp.GetRequiredService<ILicenseService>();
        var dbPath = AppDataPaths.DatabasePath;
        switch (TrialDataGuard.Decide(license.IsLicenseValid(), license.IsExpired(), license.IsTampered,
                     license.IsTrialActive(), TrialDataReset.HasBackup(dbPath)))
        {
            case TrialDataAction.RestoreForLicense:
            case TrialDataAction.RestoreReopenedTrial:
                TrialDataReset.Restore(dbPath);
                break;
            case TrialDataAction.WipeExpiredTrial:
                TrialDataReset.BackupAndWipe(dbPath);
                break;
        }

        using var scope = sp.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<GarriRoDbContext>();
        DbBackupHelper.BackupIfMigrationsPending(db);
        db.Database.Migrate();
    }

    private static async Task SeedAsync(IServiceProvider sp)
    {
        using var scope = sp.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<GarriRoDbContext>();
        await DefaultTemplatesSeeder.SeedAsync(db);
        await DefaultPresetsSeeder.SeedAsync(db);
        await ClockLayoutSeeder.SeedAsync(db);
    }

    /// <summary>
    /// Gives the web server its saved port and PIN throttle, and joins the dealer actions to the
    /// tournament services. The server itself is started from the network settings.
    /// </summary>
    private static async Task ConfigureWebServerAsync(IServiceProvider sp, ISettingsService settings)
    {
        var options = sp.GetRequiredService<EmbeddedWebServerOptions>();
        options.Port = await settings.GetAsync(NetworkSettingKeys.ServerPort, options.Port);
        var throttled = await settings.GetAsync(NetworkSettingKeys.ThrottleEnabled, true);
        var perMinute = await settings.GetAsync(NetworkSettingKeys.ThrottlePerMin, NetworkSettingKeys.DefaultThrottlePerMin);
        sp.GetRequiredService<PinService>().MaxAttemptsPerMinute = throttled ? perMinute : 0;
        // Auto-lock: an idle croupier session ends after the chosen minutes.
        if (await settings.GetAsync(NetworkSettingKeys.AutoLockEnabled, false))
            sp.GetRequiredService<SessionStore>().SessionTtl = TimeSpan.FromMinutes(
                await settings.GetAsync(NetworkSettingKeys.AutoLockMinutes, NetworkSettingKeys.DefaultAutoLockMinutes));
        CompanionExecutors.Wire(sp, sp.GetRequiredService<CompanionActionRouter>());

        // The data behind the phone pages comes from the services that compute it, each call in a
        // scope of its own.
        var server = sp.GetRequiredService<EmbeddedWebServer>();
        var active = sp.GetRequiredService<ActiveTournamentContext>();
        var history = sp.GetRequiredService<IHandHistoryRecorder>();
        // The route's number is a table's, not a tournament's: the state is the active tournament's.
        server.TournamentStateProvider = async _ =>
        {
            if (active.CurrentId is not { } id) return null;
            using var scope = sp.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<TournamentStateProvider>().GetStateAsync(id);
        };
        server.PlayerListProvider = async () =>
        {
            if (active.Current is not { } tournament) return null;
            using var scope = sp.CreateScope();
            return await CroupierPlayerQuery.BuildAsync(scope.ServiceProvider.GetRequiredService<GarriRoDbContext>(), tournament);
        };
        server.LeaderboardWebProvider = async period =>
        {
            using var scope = sp.CreateScope();
            var leaderboardPeriod = period switch
            {
                "all-time" => LeaderboardPeriod.AllTime,
                "month" => LeaderboardPeriod.Rolling12Months,
                _ => LeaderboardPeriod.CurrentSeason,
            };
            var entries = await scope.ServiceProvider.GetRequiredService<ILeaderboardService>().GetByPeriodAsync(leaderboardPeriod);
            // Tournaments played: the period's tournaments where the player has a finish position.
            var played = LeaderboardService.InPeriod(await scope.ServiceProvider.GetRequiredService<ITournamentRepository>().GetAllAsync(), leaderboardPeriod, DateTime.UtcNow)
                .SelectMany(t => t.TournamentPlayers).Where(tp => tp.FinishPosition.HasValue)
                .CountBy(tp => tp.PlayerId).ToDictionary();
            var names = await sp.GetRequiredService<PlayerNameCache>().GetNamesAsync();
            return new LeaderboardWebDto(period, DateTime.UtcNow, entries
                .Select(e => new LeaderboardWebRow(e.Rank, names.GetValueOrDefault(e.PlayerId, $"#{e.PlayerId}"), e.Points, played.GetValueOrDefault(e.PlayerId), e.Wins, e.FinalTables))
                .ToList());
        };
        server.HandHistoryProvider = async id => await history.GetTimelineAsync(id);
        server.OpenTournamentsProvider = async () =>
        {
            using var scope = sp.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<IRegistrationService>().GetOpenTournamentsAsync();
        };
        server.RegistrationCreateProvider = async request =>
        {
            using var scope = sp.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<IRegistrationService>().CreateSelfRegistrationAsync(request);
        };
    }
}

/// <summary>
/// The entry point: Velopack's install and update hooks run before anything else, then the WPF
/// application starts as its generated Main starts it.
/// </summary>
public static class Program
{
    [STAThread]
    public static void Main()
    {
        Velopack.VelopackApp.Build().Run();
        App.Main();
    }
}
