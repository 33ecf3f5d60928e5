/*
 * Entity Framework Core context that exposes a set for each persisted entity type and builds the
 * model from one configuration class per entity. After those configurations run, every
 * non-nullable value-type property with a configured default gets that default as its sentinel.
 * Both save overrides pass a failed save to DbErrorClassifier only when no explicit transaction is
 * open, then rethrow the original exception. Cascade deletes are deferred until save time.
 */
using DataAccessErrors;
using Microsoft.EntityFrameworkCore;
using GarriRo.Domain.Entities;
using GarriRo.Infrastructure.Persistence.Configurations;

namespace GarriRo.Infrastructure.Persistence;

public class GarriRoDbContext : DbContext
{
    public GarriRoDbContext(DbContextOptions<GarriRoDbContext> options) : base(options)
    {
        // Dependents of a deleted principal are cascaded only when SaveChanges runs, not at the
        // moment the principal is marked deleted, so tracked dependents keep their state until the
        // save.
        ChangeTracker.CascadeDeleteTiming = Microsoft
            .EntityFrameworkCore
            .ChangeTracking
            .CascadeTiming
            .OnSaveChanges;
    }

    /// <summary>
    /// Each property calls Set&lt;T&gt;() on every access rather than holding a field.
    /// </summary>
    public DbSet<Player> Players => Set<Player>();
    public DbSet<PlayerBlacklistHistory> PlayerBlacklistHistory => Set<PlayerBlacklistHistory>();
    public DbSet<Tournament> Tournaments => Set<Tournament>();
    public DbSet<TournamentPlayer> TournamentPlayers => Set<TournamentPlayer>();
    public DbSet<BlindTemplate> BlindTemplates => Set<BlindTemplate>();
    public DbSet<BlindLevel> BlindLevels => Set<BlindLevel>();
    public DbSet<PayoutStructure> PayoutStructures => Set<PayoutStructure>();
    public DbSet<AudioSettings> AudioSettings => Set<AudioSettings>();
    public DbSet<TournamentTable> TournamentTables => Set<TournamentTable>();
    public DbSet<TableSeat> TableSeats => Set<TableSeat>();
    public DbSet<Elimination> Eliminations => Set<Elimination>();
    public DbSet<LeaderboardFormula> LeaderboardFormulas => Set<LeaderboardFormula>();
    public DbSet<LeaderboardEntry> LeaderboardEntries => Set<LeaderboardEntry>();
    public DbSet<SatelliteSettings> SatelliteSettings => Set<SatelliteSettings>();
    public DbSet<SatelliteTicket> SatelliteTickets => Set<SatelliteTicket>();
    public DbSet<Snapshot> Snapshots => Set<Snapshot>();
    public DbSet<AppSetting> AppSettings => Set<AppSetting>();
    public DbSet<TournamentPreset> TournamentPresets => Set<TournamentPreset>();
    public DbSet<ClockLayout> ClockLayouts => Set<ClockLayout>();
    public DbSet<ClockLayoutCell> ClockLayoutCells => Set<ClockLayoutCell>();
    public DbSet<SpaceKOGift> SpaceKOGifts => Set<SpaceKOGift>();
    public DbSet<SpaceKOAssignment> SpaceKOAssignments => Set<SpaceKOAssignment>();
    public DbSet<MysteryBounty> MysteryBounties => Set<MysteryBounty>();
    public DbSet<TournamentClockState> TournamentClockStates => Set<TournamentClockState>();
    public DbSet<ChipDenomination> ChipDenominations => Set<ChipDenomination>();
    public DbSet<CellStylePreset> CellStylePresets => Set<CellStylePreset>();

    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        // The exception filter runs before unwinding, so inside an explicit transaction the
        // failure propagates untouched and the transaction owner decides what to do; the bare
        // throw keeps the original stack trace.
        try { return base.SaveChanges(acceptAllChangesOnSuccess); }
        catch (Exception ex) when (Database.CurrentTransaction == null)
        {
            DbErrorClassifier.ClassifySaveFailure(this, ex);
            throw;
        }
    }

    public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        // Same rule as the synchronous overload; a cancellation that surfaces as an exception
        // outside a transaction also reaches the classifier before being rethrown.
        try { return await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken); }
        catch (Exception ex) when (Database.CurrentTransaction == null)
        {
            DbErrorClassifier.ClassifySaveFailure(this, ex);
            throw;
        }
    }

    /// <summary>
    /// The sentinel pass must run after all ApplyConfiguration calls, because it reads the defaults
    /// those configurations set.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);

        modelBuilder.ApplyConfiguration(new PlayerConfiguration());
        modelBuilder.ApplyConfiguration(new PlayerBlacklistHistoryConfiguration());
        modelBuilder.ApplyConfiguration(new TournamentConfiguration());
        modelBuilder.ApplyConfiguration(new TournamentPlayerConfiguration());
        modelBuilder.ApplyConfiguration(new BlindTemplateConfiguration());
        modelBuilder.ApplyConfiguration(new BlindLevelConfiguration());
        modelBuilder.ApplyConfiguration(new PayoutStructureConfiguration());
        modelBuilder.ApplyConfiguration(new TournamentTableConfiguration());
        modelBuilder.ApplyConfiguration(new TableSeatConfiguration());
        modelBuilder.ApplyConfiguration(new EliminationConfiguration());
        modelBuilder.ApplyConfiguration(new LeaderboardFormulaConfiguration());
        modelBuilder.ApplyConfiguration(new LeaderboardEntryConfiguration());
        modelBuilder.ApplyConfiguration(new SatelliteConfiguration());
        modelBuilder.ApplyConfiguration(new TicketConfiguration());
        modelBuilder.ApplyConfiguration(new SnapshotConfiguration());
        modelBuilder.ApplyConfiguration(new AppSettingConfiguration());
        modelBuilder.ApplyConfiguration(new TournamentPresetConfiguration());
        modelBuilder.ApplyConfiguration(new ClockLayoutConfiguration());
        modelBuilder.ApplyConfiguration(new ClockLayoutCellConfiguration());
        modelBuilder.ApplyConfiguration(new SpaceKOGiftConfiguration());
        modelBuilder.ApplyConfiguration(new SpaceKOAssignmentConfiguration());
        modelBuilder.ApplyConfiguration(new MysteryBountyConfiguration());
        modelBuilder.ApplyConfiguration(new TournamentClockStateConfiguration());
        modelBuilder.ApplyConfiguration(new ChipDenominationConfiguration());
        modelBuilder.ApplyConfiguration(new CellStylePresetConfiguration());

        // Non-nullable value-type properties with a configured default value use that default as their sentinel.
        ApplyDataDrivenSentinels(modelBuilder);
    }

    /// <summary>
    /// EF Core treats a property still equal to its sentinel as unset and leaves it to the database
    /// default on insert. For example, an int property with default 1 gets sentinel 1, so a new
    /// entity holding 1 omits the column, while 0 is sent explicitly.
    /// </summary>
    private static void ApplyDataDrivenSentinels(ModelBuilder b)
    {
        foreach (var e in b.Model.GetEntityTypes())
        foreach (var p in e.GetProperties())
        {
            var t = p.ClrType;
            // Reference types and nullable properties are skipped, because null already acts as
            // their sentinel.
            if (!t.IsValueType || p.IsNullable) continue;
            var dv = p.GetDefaultValue();
            // Without a configured default, the property keeps the CLR default as its sentinel.
            if (dv is null) continue;
            // The default's runtime type may differ from the property's: an int literal 0
            // configured on a long property converts to 0L. Invariant culture keeps that
            // conversion independent of machine locale. Enum defaults are assigned as they are,
            // since Convert.ChangeType throws when the target is an enum type.
            p.Sentinel = dv.GetType() == t || t.IsEnum ? dv : Convert.ChangeType(dv, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
