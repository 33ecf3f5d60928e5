/*
 * Registers the application layer's services into a dependency injection container in one call.
 * Most are scoped, so each scope gets its own instance. The rest are singletons, shared by every
 * scope for the container's lifetime. Some services are registered only by their concrete class
 * and must be requested by that class rather than an interface.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using Microsoft.Extensions.DependencyInjection;

namespace GarriRo.Application;

public static class ApplicationServiceExtensions
{
    /// <summary>
    /// These calls only record service descriptors, and nothing is constructed until a service is
    /// first resolved. Each service type appears once, so reordering the calls does not change
    /// which implementation a request gets.
    /// </summary>
    public static IServiceCollection AddApplication(this IServiceCollection services)
    {
        services.AddScoped<CsvImportService>();
        services.AddScoped<IPlayerService, PlayerService>();
        services.AddScoped<TournamentValidation>();
        services.AddScoped<ITournamentService, TournamentService>();
        services.AddScoped<IMultiFlightService, MultiFlightService>();
        services.AddSingleton<ITournamentCoach, TournamentCoach>();
        services.AddScoped<IRegistrationService, RegistrationService>();
        services.AddScoped<IBlindService, BlindService>();
        services.AddScoped<BlindGeneratorService>();
        services.AddScoped<PrizePoolCalculator>();
        services.AddScoped<PayoutCalculator>();
        services.AddSingleton<BlindStructureChanges>();
        services.AddSingleton<IClockService, ClockService>();
        services.AddSingleton<ClockStateRecorder>();
        services.AddSingleton<IAudioService, AudioService>();
        services.AddScoped<ITableService, TableService>();
        services.AddScoped<TableAssignmentService>();
        services.AddScoped<SeasonStandingsService>();
        // The interface resolves to the same scoped instance as the concrete registration.
        services.AddScoped<ISeasonStandingsService>(sp => sp.GetRequiredService<SeasonStandingsService>());
        services.AddScoped<TableBalancingService>();
        services.AddSingleton<HandForHandService>();
        services.AddSingleton<ShotClockService>();
        services.AddScoped<IPKOService, PKOService>();
        services.AddScoped<IFixedKOService, FixedKOService>();
        services.AddScoped<IMysteryBountyService, MysteryBountyService>();
        services.AddScoped<ITournamentResultsService, TournamentResultsService>();
        services.AddScoped<IBountyService, BountyService>();
        services.AddScoped<ClockLayoutValidationService>();
        // Requests for IChopService are served by ICMChopCalculator.
        services.AddScoped<IChopService, ICMChopCalculator>();
        services.AddScoped<IPaymentService, PaymentService>();
        // AddOnService has no fields, and ApplyAddOn depends only on its arguments. The scoped
        // lifetime therefore only means a fresh, interchangeable instance per scope.
        services.AddScoped<AddOnService>();
        services.AddScoped<LeaderboardCalculator>();
        services.AddScoped<ILeaderboardService, LeaderboardService>();
        services.AddScoped<IStatisticsService, StatisticsService>();
        services.AddScoped<StatisticsExportService>();
        services.AddScoped<ISatelliteService, SatelliteService>();
        services.AddScoped<PlayerProfileService>();
        services.AddScoped<ISnapshotService, SnapshotService>();
        services.AddSingleton<AutoSaveService>();
        services.AddScoped<TournamentResumeService>();
        services.AddScoped<ISettingsService, SettingsService>();
        services.AddScoped<IPresentationPreferences, PresentationPreferences>();
        services.AddSingleton<ILocalizationService, LocalizationService>();
        services.AddSingleton<MultiTournamentService>();
        services.AddSingleton<TournamentSwitchService>();
        // As a singleton, the one ActiveTournamentContext is shared by all scopes. A tournament
        // set through SetActive is visible to every consumer, and ActiveChanged handlers fire for
        // all subscribers, however they were resolved.
        services.AddSingleton<ActiveTournamentContext>();
        services.AddSingleton<IPlayerStateNotifier, PlayerStateNotifier>();
        services.AddSingleton<IBlindStructureAnalyzer, BlindStructureAnalyzer>();
        services.AddSingleton<IChipRaceCalculator, ChipRaceCalculator>();
        services.AddScoped<IPreTournamentEmailService, PreTournamentEmailService>();
        services.AddSingleton<IHandHistoryRecorder, HandHistoryRecorder>();
        services.AddScoped<ITournamentPresetService, TournamentPresetService>();
        services.AddScoped<IThemeService, ThemeService>();
        services.AddScoped<IRebuyService, RebuyService>();
        services.AddScoped<ISpaceKOService, SpaceKOService>();
        // Returning the same collection lets the caller chain further registrations after
        // AddApplication.
        return services;
    }
}
