using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.ViewModels;

/// <summary>
/// Statistics — live figures of the active tournament, season ranking, top players and
/// monthly club history. Own the logic here, the view only displays it.
/// </summary>
public class StatisticsViewModel : INotifyPropertyChanged
{
    public IReadOnlyList<RankingRow> Ranking { get; private set; } = Array.Empty<RankingRow>();
    public ObservableCollection<string> Seasons { get; } = new();
    public ObservableCollection<TopPlayerBar> TopRoi { get; } = new();
    public ObservableCollection<TopPlayerBar> TopNet { get; } = new();
    public ObservableCollection<HistoryPoint> HistoryPrizePool { get; } = new();
    public ObservableCollection<HistoryPoint> HistoryRegistrations { get; } = new();

    public ObservableCollection<MonthlyRow> MonthlyRows { get; } = new();

    public ObservableCollection<ProgressionPoint> ProgressionRows { get; } = new();
    public PointCollection ProgressionPoints { get; private set; } = new();
    public ObservableCollection<DefinitionRow> Definitions { get; } = new();

    private readonly IStatisticsService _stats;
    private readonly ISeasonStandingsService? _standings;
    private readonly StatisticsLiveSources? _live;
    private readonly Func<CancellationToken, Task<IReadOnlyDictionary<int, string>>>? _nameProvider;
    private IReadOnlyDictionary<int, string> _names = new Dictionary<int, string>();
    private List<PlayerStats> _playerStats = new();
    private List<RankingRow> _allRanking = new();
    private List<MonthlyStat> _monthly = new();
    private bool _attached;
    private string? _selectedSeason;
    private int? _selectedPlayerId;

    private StatisticsViewMode _viewMode = StatisticsViewMode.Standard;
    private string _rankingSearch = "";
    private Tournament? _liveTournament;
    private IReadOnlyList<TournamentTable> _liveTables = Array.Empty<TournamentTable>();
    private IReadOnlyList<Elimination> _liveEliminations = Array.Empty<Elimination>();
    private IReadOnlyList<TournamentPlayer>? _liveRoster;
    private CancellationTokenSource? _pendingReload;

    private static readonly CultureInfo Fr = CultureInfo.GetCultureInfo("fr-FR");

    public StatisticsViewMode ViewMode
    {
        get => _viewMode;
        set
        {
            if (_viewMode == value) return;
            _viewMode = value;
            OnChanged();
            // The derived flags read _viewMode, so each one is raised along with the mode itself.
            foreach (var p in new[] { "ShowCharts", "ShowAdvanced", "IsSimple", "IsStandard", "IsAdvanced" })
                OnChanged(p);
        }
    }

    public bool IsSimple => _viewMode == StatisticsViewMode.Simple;
    public bool IsStandard => _viewMode == StatisticsViewMode.Standard;
    public bool IsAdvanced => _viewMode == StatisticsViewMode.Advanced;
    public bool ShowCharts => _viewMode != StatisticsViewMode.Simple;
    public bool ShowAdvanced => _viewMode == StatisticsViewMode.Advanced;

    public decimal TotalPrizePool { get; private set; }
    public int TotalTournaments { get; private set; }
    public int TotalUniquePlayers { get; private set; }
    public string TotalPrizePoolText => TotalTournaments == 0 ? "—" : TotalPrizePool.ToString("C0", Fr);
    public bool HasClubHistory => TotalTournaments > 0;
    public int HistoryMonths => _monthly.Count;
    public string HistoryMonthsText => string.Format(L("stats.history.months"), _monthly.Count);
    public HistoryChartState HistoryState => HistoryChart.StateOf(_monthly.Count);
    public bool IsHistoryEmpty => HistoryState == HistoryChartState.NoData;
    public bool IsHistorySingle => HistoryState == HistoryChartState.SingleMonth;
    public bool IsHistorySeries => HistoryState == HistoryChartState.Series;

    private HistoryPoint? SinglePoint => IsHistorySingle ? HistoryPrizePool.FirstOrDefault() : null;
    public string SingleMonthLabel => SinglePoint?.LongLabel ?? "—";
    public string SingleMonthPrizePoolText => SinglePoint is not { } p ? "—" : p.Value.ToString("C0", Fr);
    /// <summary>
    /// Reading _monthly[0] is guarded by IsHistorySingle, which holds only with a single month.
    /// </summary>
    public string SingleMonthRegistrationsText => IsHistorySingle ? _monthly[0].PlayerCount.ToString("N0", Fr) : "—";
    public string SingleMonthTournamentsText => IsHistorySingle ? _monthly[0].TournamentCount.ToString("N0", Fr) : "—";

    public TournamentFigures? Figures
    {
        get => _figures;
        private set
        {
            _figures = value;
            OnChanged();
            // Every text property that reads _figures is raised here; a new one must be added to
            // this list or the view keeps its old value.
            foreach (var p in new[] { "HasActiveTournament", "ActiveTournamentName", "RemainingText", "OpenTablesText", "LevelText", "BlindsText", "PrizePoolText", "AverageStackText", "AverageStackBBText", "TotalRebuysText", "HasProgression", "EntriesText", "EliminationEventsText", "ProgressionEmptyText", "StatusText", "StatusKind", "LevelSourceText", "PrizePoolFormulaText", "PendingRegistrationsText", "NextActionText" })
                OnChanged(p);
        }
    }

    /// <summary>Bumped before a ranking reload; a load that finds the counter moved on is
    /// discarded, so a slow reload can never overwrite the ranking the user switched to.</summary>
    private int _rankingVersion;
    private TournamentFigures? _figures;

    public bool HasActiveTournament => _figures != null;
    public string ActiveTournamentName => _figures?.TournamentName ?? "—";
    public string RemainingText => _figures is { } f ? $"{f.Headcount.InPlay} / {f.Headcount.Registered}" : "—";
    public string EntriesText => _figures is { } f ? f.Headcount.Entries.ToString(Fr) : "—";
    public string EliminationEventsText => _figures is { } f ? f.Headcount.EliminationEvents.ToString(Fr) : "—";
    public string PendingRegistrationsText => _figures is { } f ? f.Headcount.Pending.ToString(Fr) : "—";
    public string OpenTablesText => _figures is { } f ? f.OpenTables.ToString(Fr) : "—";
    public string LevelText => _figures?.Level is { } l ? l.ToString(Fr) : "—";
    public string BlindsText => _figures?.Blinds ?? "—";
    public string PrizePoolText => _figures?.PrizePool is { } p ? p.ToString("C0", Fr) : "—";
    public string AverageStackText => Number(_figures?.AverageStack);
    public string AverageStackBBText => _figures?.AverageStackInBigBlinds is { } s ? s.ToString("N0", Fr) + " BB" : "—";
    public string TotalRebuysText => _figures is { } f ? f.Headcount.Rebuys.ToString(Fr) : "—";

    public bool HasProgression => _figures?.ProgressionState == ProgressionState.Available;

    public string LevelSourceText => L(_figures?.Level != null ? "stats.source.live" : "stats.source.noClockLevel");

    public string PrizePoolFormulaText
    {
        get
        {
            if (_liveTournament is null || _figures?.PrizePool == null)
                return L("stats.source.derivedPool");

            // Reached only when a pool was computed and a tournament is loaded. The bounty and
            // rake parts are added only when positive.
            var finances = _figures.Headcount.Finances(_liveTournament);
            var text = string.Format(L("stats.source.poolFormula"),
                finances.Entries, MoneyFormat.Euros(finances.PrizePoolPerEntry));
            if (finances.BountyPerEntry > 0)
                text += " · " + string.Format(L("stats.source.poolBountyPart"),
                    MoneyFormat.Euros(finances.BountyPerEntry), MoneyFormat.WholeEuros(finances.BountyPool));
            if (finances.RakePerEntry > 0)
                text += " · " + string.Format(L("stats.source.poolRakePart"),
                    MoneyFormat.Euros(finances.RakePerEntry));
            return text;
        }
    }

    public string ProgressionEmptyText => L(_figures?.ProgressionState == ProgressionState.RankNotRecorded
        ? "stats.progression.rankNotRecorded"
        : "stats.progression.none");

    private TournamentStatus? LiveStatus => _figures == null
        ? null
        : TournamentStatusLabels.Live(_figures.Status, _live?.Clock.IsRunning ?? false, _live?.Clock.IsPaused ?? false);

    public string StatusText => LiveStatus is { } s ? L(TournamentStatusLabels.Key(s)) : string.Empty;

    /// <summary>Neutral | Running | Paused: the one key the status chip's color ladder reads.</summary>
    public string StatusKind => LiveStatus switch
    {
        TournamentStatus.Paused => "Paused",
        TournamentStatus.Running => "Running",
        _ => "Neutral",
    };

    public string NextActionText => LiveStatus switch
    {
        null => string.Empty,
        TournamentStatus.Paused => L("stats.next.resume"),
        TournamentStatus.Running => L("stats.next.running"),
        TournamentStatus.Finished => L("stats.next.finished"),
        _ => L("stats.next.start"),
    };

    public DateTime? LastRefreshedAt { get; private set; }
    public string LastRefreshedText => LastRefreshedAt is { } t ? t.ToString("HH:mm:ss", Fr) : "—";

    private static string Number(int? v) => v is { } n ? n.ToString("N0", Fr) : "—";

    public string? SelectedSeason
    {
        get => _selectedSeason;
        set
        {
            if (_selectedSeason == value) return;
            _selectedSeason = value;
            OnChanged();
            // Fire-and-forget. Overlapping loads are settled by the ranking version counter.
            _ = LoadRankingAsync();
        }
    }

    /// <summary>Case-insensitive, accent-blind filter over the player names.</summary>
    public string RankingSearch
    {
        get => _rankingSearch;
        set
        {
            // A null value is stored as empty, so the filter's Trim never sees null.
            value ??= "";
            if (_rankingSearch == value) return;
            _rankingSearch = value;
            OnChanged();
            ApplyRankingFilter();
        }
    }

    public bool HasSeasons => Seasons.Count > 0;
    public bool HasNoSeason => Seasons.Count == 0;
    public bool HasRankingRows => Ranking.Count > 0;

    /// <summary>A season is ranked, but the search matches no player.</summary>
    public bool HasNoMatch => Seasons.Count > 0 && _allRanking.Count > 0 && Ranking.Count == 0;

    public string RankingCountText => string.Format(L("stats.ranking.count"), Ranking.Count, _allRanking.Count);

    // ----- Player detail & results ---------------------------------------------

    public IReadOnlyList<ResultRow> ResultRows { get; private set; } = Array.Empty<ResultRow>();

    public int? SelectedPlayerId
    {
        get => _selectedPlayerId;
        set
        {
            if (_selectedPlayerId == value) return;
            _selectedPlayerId = value;
            OnChanged();
            OnChanged(nameof(SelectedPlayer));
            OnChanged(nameof(HasSelectedPlayer));
        }
    }

    /// <summary>The selected player's season standing and all-time figures; null when the
    /// player is neither ranked nor has any statistics.</summary>
    public PlayerDetail? SelectedPlayer
    {
        get
        {
            if (_selectedPlayerId is not { } id) return null;
            var row = _allRanking.FirstOrDefault(r => r.PlayerId == id);
            var stats = _playerStats.FirstOrDefault(p => p.PlayerId == id);
            // Null only when the id is in neither the ranking nor the statistics. A player found
            // in either one gets a detail.
            if (row == null && stats == null) return null;
            // ROI is left null when there is no buy-in, so the detail never shows a ratio over
            // zero buy-ins.
            double? roi = stats != null && stats.TotalBuyIns > 0 ? stats.Roi : null;
            // The season is given only when the player is ranked in it. An unranked player with
            // statistics gets their name from the name map, or "#id".
            return new PlayerDetail(id, row?.PlayerName ?? NameOf(id), row != null ? _selectedSeason : null,
                row?.Rank, row?.Points, row?.TournamentsPlayed, row?.Wins, row?.BestFinish,
                stats?.TotalBuyIns, stats?.TotalWinnings, stats?.NetProfit, roi);
        }
    }

    public bool HasSelectedPlayer => SelectedPlayer != null;

    public void ClearSelection() => SelectedPlayerId = null;

    public StatisticsViewModel(IStatisticsService stats, ISeasonStandingsService? standings = null, StatisticsLiveSources? live = null, Func<CancellationToken, Task<IReadOnlyDictionary<int, string>>>? nameProvider = null)
    {
        _stats = stats;
        _standings = standings;
        _live = live;
        _nameProvider = nameProvider;
    }

    /// <summary>Debounce window of the live reloads; a test can shrink it.</summary>
    internal TimeSpan ReloadDebounce { get; set; } = TimeSpan.FromMilliseconds(1500);

    /// <summary>Bumped on every live reload; a reload that finds it moved on is discarded.</summary>
    private int _liveVersion;

    /// <summary>Monotonic count of the live reloads that read the database. Tests
    /// assert it.</summary>
    internal int LiveReloadCount { get; private set; }

    /// <summary>Rebuilds the live figures of the active tournament from a fresh read. The
    /// reload is versioned and re-checks the active tournament, so a switch in flight can
    /// neither alter figures of a tournament that is no longer selected, nor leave the
    /// previous one's chart on the screen.</summary>
    public async Task ReloadLiveNowAsync(CancellationToken ct = default)
    {
        // The version is taken before the first await, so a later call always holds a higher
        // number.
        var version = ++_liveVersion;
        var active = _live?.Context.Current;
        // No active tournament: clear the results, figures, chart and live definitions at once.
        // The club-wide definitions are still rebuilt, and nothing is read.
        if (active == null)
        {
            _liveTournament = null;
            ApplyResults(null);
            Figures = null;
            ApplyLiveCollections();
            RebuildDefinitions();
            return;
        }
        LiveReloadCount++;
        // The fresh read wins; the context's copy is used only when the read returns null.
        var tournament = await _live!.Tournaments.GetByIdAsync(active.Id, ct) ?? active;
        var tables = await _live.Tables.GetTablesFreshAsync(active.Id, ct);
        var eliminations = await _live.Eliminations.GetByTournamentAsync(active.Id, ct);
        var roster = _live.Roster == null ? null : await _live.Roster.GetRosterAsync(active.Id, ct);
        var results = _live.Results == null ? null : await _live.Results.GetAsync(active.Id, ct);
        // The selection can move while the reads run: the older reload must not win.
        if (version != _liveVersion || _live!.Context.CurrentId != active.Id) return;
        _liveTournament = tournament;
        _liveTables = tables;
        _liveEliminations = eliminations;
        _liveRoster = roster;
        ApplyResults(results);
        LastRefreshedAt = DateTime.Now;
        OnChanged(nameof(LastRefreshedAt));
        OnChanged(nameof(LastRefreshedText));
        RecomputeLive();
    }

    /// <summary>The active tournament's results, as of the last live reload.</summary>
    public TournamentResults? Results { get; private set; }
    public bool HasResults => ResultRows.Count > 0;
    public bool ShowTopHunter => Results?.HasBounties == true;
    public bool ShowTopScorer => Results?.Unit == RewardType.Points;

    public string TopEarnerName => Results?.TopEarner?.Name ?? "—";
    public string TopEarnerValue => Results?.TopEarner is { } e ? MoneyFormat.Euros(e.Won) : "—";
    public string TopHunterName => Results?.TopBountyHunter?.Name ?? "—";
    public string TopHunterValue => Results?.TopBountyHunter is { } h ? MoneyFormat.Euros(h.BountyCash) : "—";
    public string TopScorerName => Results?.TopScorer?.Name ?? "—";
    public string TopScorerValue => Results?.TopScorer is { } s ? string.Format(Fr, "{0:N0} pts", s.Points) : "—";

    public string BountiesStatusText => Results is { HasBounties: true } r
        ? string.Format(Fr, L("stats.results.bounties"), MoneyFormat.Euros(r.BountiesInPlay),
            MoneyFormat.Euros(r.BountiesUnclaimed))
        : string.Empty;

    private void ApplyResults(TournamentResults? results)
    {
        Results = results;
        // The highlighted row follows the reward unit: top scorer for points, otherwise top
        // earner.
        var topId = results?.Unit == RewardType.Points
            ? results.TopScorer?.PlayerId
            : results?.TopEarner?.PlayerId;
        var points = results?.Unit == RewardType.Points;
        ResultRows = results == null
            ? Array.Empty<ResultRow>()
            : results.Players.Select(p => new ResultRow(
                p.Place?.ToString(Fr) ?? (p.InPlay ? L("stats.results.inPlay") : "—"),
                p.Name,
                MoneyOrDash(p.Prize),
                results.HasBounties ? MoneyOrDash(p.BountyCash) : "—",
                results.HasBounties ? MoneyOrDash(p.InPlay ? p.HeadBounty : p.OwnBounty) : "—",
                MoneyFormat.Euros(p.Won),
                MoneyFormat.Euros(p.Net),
                points ? p.Points.ToString("N0", Fr) : "—",
                topId == p.PlayerId)).ToList<ResultRow>();
        // Same rule for the results: each property that reads Results or ResultRows is listed so
        // the view refreshes it.
        foreach (var p in new[] { "Results", "ResultRows", "HasResults", "ShowTopHunter", "ShowTopScorer", "TopEarnerName", "TopEarnerValue", "TopHunterName", "TopHunterValue", "TopScorerName", "TopScorerValue", "BountiesStatusText" })
            OnChanged(p);
    }

    /// <summary>A zero amount shows a dash alone.</summary>
    private static string MoneyOrDash(decimal amount) =>
        amount == 0 ? "—" : MoneyFormat.Euros(amount);

    public void RecomputeLive()
    {
        Figures = _liveTournament == null
            ? null
            : TournamentStatisticsCalculator.Compute(_liveTournament, _liveRoster, _liveTables, _liveEliminations, ReadClock());
        ApplyLiveCollections();
        RebuildDefinitions();
    }

    /// <summary>Replaces any pending reload, so only the last event of a burst reads the
    /// database.</summary>
    internal void ScheduleLiveReload()
    {
        // Cancelling the previous token ends its delay with OperationCanceledException, so only
        // the last call of a burst reaches the reload.
        _pendingReload?.Cancel();
        var cts = new CancellationTokenSource();
        _pendingReload = cts;
        _ = RunDebouncedAsync(cts.Token);
    }

    private async Task RunDebouncedAsync(CancellationToken ct)
    {
        try
        {
            // ReloadDebounce is 1500 ms by default.
            await Task.Delay(ReloadDebounce, ct);
            // The same token goes into the reload, so Detach or a newer event also cancels its
            // database reads.
            await OnUiAsync(() => ReloadLiveNowAsync(ct));
        }
        catch (OperationCanceledException)
        {
            // A newer change restarted the window: this reload never happened.
        }
        catch (Exception ex)
        {
            // A failed reload keeps the last figures until the next change retries it.
            Serilog.Log.Warning(ex, "Statistics live reload failed");
        }
    }

    private ClockReading? ReadClock()
    {
        var clock = _live?.Clock;
        var level = clock?.CurrentLevel;
        // A reading exists only with both a clock and a current level; otherwise the figures lack
        // level and blinds.
        return clock == null || level == null
            ? null
            : new ClockReading(clock.CurrentLevelIndex + 1, level.SmallBlind, level.BigBlind,
                level.EffectiveAnte, clock.IsRunning, clock.IsPaused);
    }

    private void ApplyLiveCollections()
    {
        ProgressionRows.Clear();
        var points = new PointCollection();
        if (_figures is { } f)
        {
            foreach (var p in f.Progression)
            {
                ProgressionRows.Add(p);
            }

            // x: eliminations as a share of all, y: remaining entries as a share of the
            // entries at the start — the chart is "progression by elimination".
            var maxRemaining = Math.Max(1, Math.Max(f.Headcount.Registered, f.Progression.Select(p => p.Remaining + 1).DefaultIfEmpty(0).Max()));
            // The x axis spreads the eliminations over the progression steps, floored at 1 for an
            // empty list. With 4 steps, elimination 2 lands at x = 50.
            var steps = Math.Max(1, f.Progression.Count);
            // The curve always starts at the origin, so a single elimination still draws a
            // segment.
            points.Add(new System.Windows.Point(0, 0));
            foreach (var p in f.Progression)
            {
                points.Add(new System.Windows.Point(p.EliminationNumber * 100.0 / steps, 100 - p.Remaining * 100.0 / maxRemaining));
            }
        }
        ProgressionPoints = points;
        OnChanged(nameof(ProgressionPoints));
    }

    private void RebuildDefinitions()
    {
        Definitions.Clear();
        if (_figures != null)
        {
            Definitions.Add(new DefinitionRow(L("stats.def.inPlay"), RemainingText, L("stats.source.roster")));
            Definitions.Add(new DefinitionRow(L("stats.def.entries"), EntriesText, L("stats.def.entries.source")));
            Definitions.Add(new DefinitionRow(L("stats.def.eliminations"), EliminationEventsText, L("stats.def.eliminations.source")));
            Definitions.Add(new DefinitionRow(L("stats.def.pending"), PendingRegistrationsText, L("stats.def.pending.source")));
            Definitions.Add(new DefinitionRow(L("stats.def.tables"), OpenTablesText, L("stats.def.tables.source")));
            Definitions.Add(new DefinitionRow(L("stats.def.prizePool"), PrizePoolText, PrizePoolFormulaText));
            Definitions.Add(new DefinitionRow(L("stats.def.averageStack"), AverageStackText, L("stats.source.derivedStack")));
            Definitions.Add(new DefinitionRow(L("stats.def.level"), LevelText, LevelSourceText));
        }
        Definitions.Add(new DefinitionRow(L("stats.def.clubPrizePool"), TotalPrizePoolText, L("stats.source.estimatedClubPool")));
        // Registrations are summed from the monthly rows, so they count entries, not distinct
        // players.
        Definitions.Add(new DefinitionRow(L("stats.def.registrations"), _monthly.Sum(m => m.PlayerCount).ToString("N0", Fr), L("stats.def.registrations.source")));
        Definitions.Add(new DefinitionRow(L("stats.def.uniquePlayers"), TotalUniquePlayers.ToString("N0", Fr), L("stats.def.uniquePlayers.source")));
    }

    /// <summary>Rebuilds the localized texts after a language switch, so they are not held
    /// in the old language.</summary>
    public void RefreshLocalizedTexts()
    {
        // Results is re-applied to itself so the row texts built with L are rebuilt in the new
        // language.
        ApplyResults(Results);
        ApplyLiveCollections();
        RebuildDefinitions();
        foreach (var p in new[] { "StatusText", "NextActionText", "LevelSourceText", "PrizePoolFormulaText",
                                  "ProgressionEmptyText", "HistoryMonthsText", "RankingCountText" }) OnChanged(p);
    }

    // ----- Live subscription --------------------------------------------------

    /// <summary>Subscribes the live figures to the clock, to the active tournament and to
    /// the roster changes. Idempotent: the view re-attaches on every mount.</summary>
    public void Attach()
    {
        // A second Attach returns early, so handlers are never added twice. Without live sources
        // there is nothing to subscribe to.
        if (_attached || _live == null) return;
        _attached = true;
        _live.Clock.LevelChanged += OnClockLevelChanged;
        _live.Clock.Started += OnClockStateChanged;
        _live.Clock.Paused += OnClockStateChanged;
        _live.Clock.Resumed += OnClockStateChanged;
        _live.Context.ActiveChanged += OnActiveChanged;
        if (_live.Notifier != null)
            _live.Notifier.PlayersChanged += OnPlayersChanged;
    }

    public void Detach()
    {
        if (!_attached || _live == null) return;
        _attached = false;
        _live.Clock.LevelChanged -= OnClockLevelChanged;
        _live.Clock.Started -= OnClockStateChanged;
        _live.Clock.Paused -= OnClockStateChanged;
        _live.Clock.Resumed -= OnClockStateChanged;
        _live.Context.ActiveChanged -= OnActiveChanged;
        if (_live.Notifier != null)
            _live.Notifier.PlayersChanged -= OnPlayersChanged;
        // A reload still waiting in its debounce window is abandoned, so no figures change after
        // the view leaves.
        _pendingReload?.Cancel();
    }

    internal bool IsAttached => _attached;

    // The service events arrive on this thread (the clock) or on the application one
    // (the notifier); the figures are recomputed on the UI thread.
    private void OnClockLevelChanged(object? sender, BlindLevel e) => OnUiAsync(() => { RecomputeLive(); return Task.CompletedTask; });
    private void OnClockStateChanged(object? sender, EventArgs e) => OnUiAsync(() => { RecomputeLive(); return Task.CompletedTask; });

    /// <summary>
    /// A switch of tournament goes through the debounce like the roster events, rather than
    /// reloading at once.
    /// </summary>
    private void OnActiveChanged(object? sender, Tournament? e) => ScheduleLiveReload();

    private void OnPlayersChanged(object? sender, PlayerStateChangedEventArgs e)
    {
        // Roster changes of any other tournament are ignored.
        if (_live?.Context.CurrentId == e.TournamentId)
            ScheduleLiveReload();
    }

    private static Task OnUiAsync(Func<Task> action)
    {
        var dispatcher = System.Windows.Application.Current?.Dispatcher;
        // With no dispatcher, or already on the UI thread, the action runs inline. Otherwise it is
        // queued, and the returned task completes when the inner task does.
        return dispatcher is null || dispatcher.CheckAccess()
            ? action()
            : dispatcher.InvokeAsync(action).Task.Unwrap();
    }

    /// <summary>
    /// Replaces the player id → name map the views display. Without it every cell
    /// falls back to "#id".
    /// </summary>
    private async Task RefreshNamesAsync()
    {
        if (_nameProvider is null) return;
        try
        {
            // CancellationToken.None: the name read is never cancelled.
            _names = await _nameProvider(CancellationToken.None);
        }
        catch
        {
            // Keep the previous names rather than blanking the lists on a failed read.
        }
    }

    private string NameOf(int playerId) =>
        _names.TryGetValue(playerId, out var n) && !string.IsNullOrWhiteSpace(n) ? n : $"#{playerId}";

    public async Task LoadAllAsync()
    {
        // Names are loaded first, so the top lists and details built afterwards show names, not
        // "#id".
        await RefreshNamesAsync();
        await ReloadLiveNowAsync();
        await LoadTournamentsAsync();
        await LoadPlayersAsync();
        await LoadRankingAsync();
    }

    public async Task LoadRankingAsync()
    {
        // A season switch or a boot load may overlap: a late reload must not replace
        // the ranking of the season the user switched to meanwhile.
        var version = ++_rankingVersion;

        SeasonRanking? ranking = null;
        if (_standings is not null)
        {
            try
            {
                // A failed read leaves ranking null. That empties the seasons and rows and clears
                // the selected season.
                ranking = await _standings.GetRankingAsync(_selectedSeason);
            }
            catch (Exception ex)
            {
                Serilog.Log.Warning(ex, "Statistics ranking could not be loaded");
            }
        }

        // A newer load started while this one awaited. Applying its seasons, selection or rows
        // would overwrite the newer ones.
        if (version != _rankingVersion) return;

        var seasons = ranking?.Seasons ?? Array.Empty<string>();
        // The list is rebuilt only when the seasons differ, so a bound season picker does not lose
        // its selection on each reload.
        if (!Seasons.SequenceEqual(seasons))
        {
            Seasons.Clear();
            foreach (var s in seasons) Seasons.Add(s);
        }
        // What the service finally fell back to.
        if (ranking?.Season != _selectedSeason)
        {
            // The field is set directly, not through the setter, because the setter would start
            // another ranking load.
            _selectedSeason = ranking?.Season;
            OnChanged(nameof(SelectedSeason));
        }

        _allRanking = (ranking?.Standings ?? Array.Empty<SeasonStandingsService.Standing>())
            .Select(s => new RankingRow(s.Rank, s.PlayerId, s.PlayerName, s.TotalPoints, s.TournamentsPlayed, s.Wins, s.BestFinish))
            .ToList();
        OnChanged(nameof(HasSeasons));
        OnChanged(nameof(HasNoSeason));
        ApplyRankingFilter();
    }

    private void ApplyRankingFilter()
    {
        var compare = CultureInfo.InvariantCulture.CompareInfo;
        // A blank or whitespace-only term shows the full ranking.
        var term = _rankingSearch.Trim();
        var list = term.Length == 0
            ? _allRanking
            : _allRanking.Where(r => compare.IndexOf(r.PlayerName, term, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0).ToList();
        // A copy is always assigned, so the bound list is a new instance even when unfiltered.
        Ranking = list.ToList();
        OnChanged(nameof(Ranking));
        OnChanged(nameof(HasRankingRows));
        OnChanged(nameof(HasNoMatch));
        OnChanged(nameof(RankingCountText));
        // The filter changes only what is shown; the selected player's detail is read from the
        // full ranking.
        OnChanged(nameof(SelectedPlayer));
        OnChanged(nameof(HasSelectedPlayer));
    }

    public async Task LoadPlayersAsync()
    {
        const int topCount = 10;

        var allPlayers = await _stats.GetAllPlayerStatsAsync();
        _playerStats = allPlayers;

        // Top ROI: joueurs avec au moins un buy-in, triés par ROI décroissant
        var rankedRoi = allPlayers
            .Where(p => p.TotalBuyIns > 0)
            .OrderByDescending(p => p.Roi)
            .Take(topCount)
            .ToList();

        TopRoi.Clear();
        // An empty list gives 0 here, and the check below keeps the division from running.
        var maxAbsRoi = rankedRoi.Select(p => Math.Abs(p.Roi)).DefaultIfEmpty(0).Max();
        foreach (var p in rankedRoi)
        {
            // Bars scale against the largest absolute ROI among the shown players. Zero and
            // negative ROIs get an empty bar. With ROIs 50 and 25, the bars are 100 and 50.
            var pct = maxAbsRoi == 0 || p.Roi <= 0 ? 0d : (p.Roi / maxAbsRoi) * 100d;
            TopRoi.Add(new TopPlayerBar(
                p.PlayerId,
                NameOf(p.PlayerId),
                p.Roi,
                WidthPercent: pct,
                Label: $"{p.Roi:F1} %"));
        }

        // Top net winners: at least one participation, sorted by net profit
        var rankedNet = allPlayers
            .Where(p => p.TotalBuyIns != 0 || p.TotalWinnings != 0)
            .OrderByDescending(p => p.NetProfit)
            .Take(topCount)
            .ToList();

        TopNet.Clear();
        var maxAbsNet = rankedNet.Select(p => Math.Abs((double)p.NetProfit)).DefaultIfEmpty(0).Max();
        foreach (var p in rankedNet)
        {
            // Same scaling by absolute net profit. A loss shows its value but no bar, and an
            // all-zero list gives empty bars with no division.
            var pct = maxAbsNet == 0 || p.NetProfit <= 0 ? 0d : ((double)p.NetProfit / maxAbsNet) * 100d;
            TopNet.Add(new TopPlayerBar(
                p.PlayerId,
                NameOf(p.PlayerId),
                (double)p.NetProfit,
                WidthPercent: pct,
                Label: p.NetProfit.ToString("C0", Fr)));
        }

        OnChanged(nameof(HasTopRoi));
        OnChanged(nameof(HasTopNet));
        OnChanged(nameof(SelectedPlayer));
        OnChanged(nameof(HasSelectedPlayer));
    }

    public bool HasTopRoi => TopRoi.Count > 0;
    public bool HasTopNet => TopNet.Count > 0;

    public async Task LoadTournamentsAsync()
    {
        var stats = await _stats.GetTournamentStatsAsync();

        TotalPrizePool = stats.TotalPrizePool;
        TotalTournaments = stats.TotalTournaments;
        TotalUniquePlayers = stats.TotalUniquePlayers;
        _monthly = stats.Monthly.ToList();

        var culture = MonthCulture();

        HistoryPrizePool.Clear();
        HistoryRegistrations.Clear();
        MonthlyRows.Clear();
        foreach (var p in HistoryChart.Points(
                     _monthly.Select(m => (m.Year, m.Month, m.PrizePool)), culture))
            HistoryPrizePool.Add(p);
        foreach (var p in HistoryChart.Points(
                     _monthly.Select(m => (m.Year, m.Month, (decimal)m.PlayerCount)), culture))
            HistoryRegistrations.Add(p);

        // Rows are sorted by year, then month, whatever order the service returns.
        foreach (var m in _monthly.OrderBy(m => m.Year).ThenBy(m => m.Month))
            MonthlyRows.Add(new MonthlyRow(new DateTime(m.Year, m.Month, 1).ToString("MMMM yyyy", culture),
                m.TournamentCount, m.PlayerCount, m.PrizePool));

        foreach (var p in new[] { nameof(TotalPrizePool), nameof(TotalTournaments), nameof(TotalUniquePlayers), nameof(TotalPrizePoolText), nameof(HasClubHistory), nameof(HistoryMonths), nameof(HistoryMonthsText), nameof(HistoryState), nameof(IsHistoryEmpty), nameof(IsHistorySingle), nameof(IsHistorySeries), nameof(SingleMonthLabel), nameof(SingleMonthPrizePoolText), nameof(SingleMonthRegistrationsText), nameof(SingleMonthTournamentsText) })
            OnChanged(p);
        RebuildDefinitions();
    }

    /// <summary>The culture the month names are written in, following the UI language.</summary>
    private static CultureInfo MonthCulture() => LocalizationProxy.Instance.Language switch
    {
        "en" => CultureInfo.GetCultureInfo("en-GB"),
        "de" => CultureInfo.GetCultureInfo("de-DE"),
        "es" => CultureInfo.GetCultureInfo("es-ES"),
        _ => Fr,
    };

    private static string L(string key) => LocalizationProxy.Instance[key];

    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([CallerMemberName] string? n = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n));
}
