/*
 * Shows the active tournament's tables as seat tiles and as per-table summaries, with search and
 * selection, and suggests balancing moves. Tables are loaded from the table service. When none are
 * stored, they are generated from the registered players and saved. Every load or refresh goes
 * through ReplaceTables, which refills Tables once and then rebuilds the derived summaries, the
 * filtered views and the selection. Events for a changed active tournament or changed player state
 * trigger reloads. Version counters make sure only the latest async load or refresh reaches the
 * collections. Tile width and height follow the column count, the visible table count and the
 * measured width.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Presentation.ViewModels;

/// <summary>
/// ViewModel de la page Tables - gestion complete (remplace le mockup).
/// </summary>
public class TableManagementViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// The only required dependency. If the context, players, assignment or table service is null,
    /// the load and regenerate methods only set a message.
    /// </summary>
    private readonly TableBalancingService _balancing;
    private readonly ActiveTournamentContext? _context;
    private readonly IPlayerService? _players;
    private readonly TableAssignmentService? _assignment;
    private readonly ITableService? _tables;
    private readonly GarriRo.Application.Services.ILocalizationService? _loc;
    private readonly IPlayerStateNotifier? _playerStateNotifier;
    /// <summary>
    /// Supplies an id-to-name map for the summaries. Without it, the map stays as last set by
    /// ReplaceTables or a previous refresh, which starts empty.
    /// </summary>
    private readonly Func<CancellationToken, Task<IReadOnlyDictionary<int, string>>>? _nameProvider;
    /// <summary>
    /// Guards Attach and Detach, so each handler is subscribed at most once and removed at most
    /// once.
    /// </summary>
    private bool _attached;
    // Versioning : ne garde que la derniere validation d'etat.
    private int _tablesRefreshVersion;
    // Versioning du chargement : seul le dernier chargement lance remplace les tables.
    private int _loadVersion;

    public TableManagementViewModel(
        TableBalancingService balancing,
        ActiveTournamentContext? context = null,
        IPlayerService? players = null,
        TableAssignmentService? assignment = null,
        ITableService? tables = null,
        GarriRo.Application.Services.ILocalizationService? loc = null,
        IPlayerStateNotifier? playerStateNotifier = null,
        Func<CancellationToken, Task<IReadOnlyDictionary<int, string>>>? nameProvider = null)
    {
        _balancing = balancing;
        _context = context;
        _players = players;
        _assignment = assignment;
        _tables = tables;
        _loc = loc;
        _playerStateNotifier = playerStateNotifier;
        _nameProvider = nameProvider;

        // EffectiveColumns depends on the visible table count, so any filter change can alter the
        // column count, tile width and tile height.
        VisibleTables.CollectionChanged += (_, _) =>
        {
            OnChanged(nameof(EffectiveColumns));
            OnChanged(nameof(TableWidth));
            OnChanged(nameof(TableHeight));
        };
        // During ReplaceTables, _bulkUpdate suppresses this handler. Otherwise a Clear followed by
        // N adds would rebuild the summaries N+1 times.
        Tables.CollectionChanged += (_, _) =>
        {
            if (!_bulkUpdate) RebuildDerived();
        };
        // Subscribes at construction, so the context and notifier hold this instance until Detach
        // is called.
        Attach();
    }

    private bool _balancingHintVisible;

    /// <summary>Indique (suggestion passive) que le plan d'equilibrage n'est pas vide.</summary>
    public bool BalancingHintVisible
    {
        get => _balancingHintVisible;
        // Raises both the bool and the derived Visibility, so bindings to either one refresh.
        private set { _balancingHintVisible = value; OnChanged(); OnChanged(nameof(BalancingHintVisibility)); }
    }

    /// <summary>Visibilite XAML derivee de <see cref="BalancingHintVisible"/>.</summary>
    public System.Windows.Visibility BalancingHintVisibility =>
        _balancingHintVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

    private string _balancingHintText = "";
    /// <summary>Texte de la suggestion d'equilibrage.</summary>
    public string BalancingHintText
    {
        get => _balancingHintText;
        private set { _balancingHintText = value; OnChanged(); }
    }

    public ObservableCollection<TournamentTable> Tables { get; } = new();

    private string _message = string.Empty;
    public string Message
    {
        get => _message;
        set { _message = value; OnChanged(); }
    }

    /// <summary>
    /// This value is computed, so RebuildDerived raises its change notification whenever the tables
    /// are replaced or edited.
    /// </summary>
    public int TotalPlayers => System.Linq.Enumerable.Sum(Tables, t => t.OccupiedCount);
    public int TableCount => Tables.Count;

    private int _columnsPerRow = 3;
    public int ColumnsPerRow
    {
        get => _columnsPerRow;
        set
        {
            // Clamps to the range 2 to 4: for example, 1 becomes 2 and 7 becomes 4. Setting the
            // current value again raises nothing.
            var clamped = value < 2 ? 2 : value > 4 ? 4 : value;
            if (_columnsPerRow == clamped) return;
            _columnsPerRow = clamped;
            OnChanged(nameof(ColumnsPerRow));
            OnChanged(nameof(EffectiveColumns));
            OnChanged(nameof(TableWidth));
            OnChanged(nameof(TableHeight));
        }
    }

    /// <summary>Colonnes reelles du wrap (borne a la largeur disponible).</summary>
    public int EffectiveColumns
    {
        get
        {
            // An empty view counts as one table, so this value is never 0 and TableWidth never
            // divides by zero. Example: 3 columns with 2 visible tables gives 2.
            var visible = VisibleTables.Count < 1 ? 1 : VisibleTables.Count;
            return System.Math.Min(_columnsPerRow, visible);
        }
    }

    private double _availableWidth;

    /// <summary>Largeur disponible pour le calcul des tuiles (non binde).</summary>
    public double AvailableWidth
    {
        get => _availableWidth;
        set
        {
            // Non-positive widths are ignored, so the fixed fallback stays in use until a real
            // measure arrives. Changes under half a pixel are dropped to avoid relayout churn.
            if (value <= 0d) return;
            if (System.Math.Abs(_availableWidth - value) < 0.5) return;
            _availableWidth = value;
            OnChanged(nameof(TableWidth));
            OnChanged(nameof(TableHeight));
        }
    }

    private const double TileMarginX = 12;
    private const double MinTableWidth = 320;
    private const double MaxTableWidth = 900;

    /// <summary>Largeur d'une tuile : largeur reelle / colonnes moins marge, bornee. Fallback fixe sans largeur mesuree.</summary>
    public double TableWidth
    {
        get
        {
            var cols = EffectiveColumns;
            // No width has been measured yet, so a fixed width per column count is used instead.
            if (_availableWidth <= 0d)
                return cols switch { 1 => 900, 2 => 800, 3 => 540, 4 => 420, _ => 540 };
            // Example: a width of 1500 over 3 columns gives 500 - 12 = 488. A width of 900 over 4
            // columns gives 213, which is raised to 320. A width of 2000 over 1 column gives 1988,
            // which is capped at 900.
            var rawWidth = _availableWidth / cols - TileMarginX;
            if (rawWidth < MinTableWidth) return MinTableWidth;
            if (rawWidth > MaxTableWidth) return MaxTableWidth;
            return rawWidth;
        }
    }

    /// <summary>Hauteur du tapis (ratio 0.55).</summary>
    public double TableHeight => TableWidth * 0.55;

    /// <summary>Affichage des stacks sur les sieges.</summary>
    private bool _showStack;
    public bool ShowStack
    {
        get => _showStack;
        set { _showStack = value; OnChanged(); }
    }

    /// <summary>Affichage des bounties sur les sieges.</summary>
    private bool _showBounty;
    public bool ShowBounty
    {
        get => _showBounty;
        set { _showBounty = value; OnChanged(); }
    }

    private bool _bulkUpdate;

    /// <summary>Traduit une cle via la localisation si disponible, sinon fallback neutre.</summary>
    private string T(string key, params object[] args) =>
        _loc?.T(key, args) ?? key;

    /// <summary>Charge les tables du tournoi actif (genere depuis les inscrits si absentes).</summary>
    public async Task LoadFromActiveTournamentAsync()
    {
        // All four dependencies are needed to read or generate tables. If any is missing, only a
        // message is set.
        if (_context?.Current is not { } tournament || _players is null || _assignment is null || _tables is null)
        {
            Message = T("tables.vm.noActiveTournament");
            return;
        }
        // Stored before loading so OnActiveTournamentChanged can skip a reload when the id, seats
        // per table and capacity are unchanged.
        _lastLoadedTournamentId = tournament.Id;
        _lastLoadedPlayersPerTable = tournament.PlayersPerTable;
        _lastLoadedMaxPlayers = tournament.MaxPlayers;
        // A load that finds _loadVersion changed after an await has been superseded by a newer
        // load and stops without touching Tables.
        var loadVersion = ++_loadVersion;

        // Tables persistees ? reouvrir la gestion sans regenerer
        var existing = await _tables.GetTablesAsync(tournament.Id);
        // Names are fetched before ReplaceTables, so the summaries are built with the fresh map.
        await RefreshPlayerNamesAsync();
        if (loadVersion != _loadVersion) return;
        if (existing.Count > 0)
        {
            // Only open tables that still hold players are shown, ordered by table number. Closed
            // or empty stored tables are hidden.
            ReplaceTables(existing.Where(x => x.Status == TableStatus.Open && x.OccupiedCount > 0).OrderBy(x => x.Number), null);
            Message = T("tables.vm.loaded", TotalPlayers, Tables.Count);
            return;
        }

        // With no registrations, nothing is generated and the display is cleared.
        if (tournament.TournamentPlayers.Count == 0)
        {
            Message = T("tables.vm.noPlayersRegistered");
            ReplaceTables(Array.Empty<TournamentTable>(), null);
            return;
        }

        var all = await _players.GetAllAsync();
        // Keeps the players whose id appears among the tournament's registrations.
        var inscrits = all.Where(p => tournament.TournamentPlayers.Any(tp => tp.PlayerId == p.Id)).ToList();

        // Uses 9 seats and a 10000 stack when the tournament values are zero or negative.
        var generated = _assignment.AssignInitial(
            inscrits, tournament.Id,
            tournament.PlayersPerTable > 0 ? tournament.PlayersPerTable : 9,
            tournament.StartingStack > 0 ? tournament.StartingStack : 10000);

        foreach (var t in generated)
        {
            // Generated tables are saved before the version check, so a superseded load still
            // stores them but does not display them.
            await _tables.SaveAsync(t);
        }

        if (loadVersion != _loadVersion) return;
        ReplaceTables(generated, null);
        Message = T("tables.vm.created", inscrits.Count, Tables.Count);
    }

    /// <summary>Regenere depuis zero (explicite) : supprime les tables existantes puis recree depuis les inscrits.</summary>
    public async Task RegenerateTablesAsync(GarriRo.Application.Interfaces.ITableRepository tableRepo)
    {
        // The passed repository does the deletion, while _tables reads and saves.
        if (_context?.Current is not { } tournament || _players is null || _assignment is null || _tables is null)
        {
            Message = T("tables.vm.noActiveShort");
            return;
        }

        // Supprimer toutes les tables existantes
        var existing = await _tables.GetTablesAsync(tournament.Id);
        foreach (var t in existing)
        {
            await tableRepo.DeleteAsync(t.Id);
        }

        // This check comes after the deletion, so with no registrations the stored tables are
        // already removed and the view is emptied.
        if (tournament.TournamentPlayers.Count == 0)
        {
            ReplaceTables(Array.Empty<TournamentTable>(), null);
            Message = T("tables.vm.deletedNoPlayers");
            return;
        }

        var all = await _players.GetAllAsync();
        var inscrits = all.Where(p => tournament.TournamentPlayers.Any(tp => tp.PlayerId == p.Id)).ToList();

        var generated = _assignment.AssignInitial(
            inscrits, tournament.Id,
            tournament.PlayersPerTable > 0 ? tournament.PlayersPerTable : 9,
            tournament.StartingStack > 0 ? tournament.StartingStack : 10000);

        foreach (var t in generated)
        {
            await _tables.SaveAsync(t);
        }

        ReplaceTables(generated, null);
        Message = T("tables.vm.regenerated", inscrits.Count, Tables.Count, tournament.PlayersPerTable);
    }

    /// <summary>Charge des donnees fictives (demo du PoC).</summary>
    public void LoadDemo()
    {
        var tables = new List<TournamentTable>();

        // Seats 8, 5 and 2 players on three 9-seat tables. Player ids count up from 100: table 1
        // gets 100 to 107, table 2 gets 108 to 112, and table 3 gets 113 and 114.
        var sizes = new[] { 8, 5, 2 };
        for (int ti = 0; ti < sizes.Length; ti++)
        {
            var t = new TournamentTable { Id = ti + 1, Name = $"Table {ti + 1:D2}", MaxSeats = 9 };
            for (int s = 1; s <= 9; s++)
                t.Seats.Add(new TableSeat { SeatNumber = s, TableId = ti + 1 });
            tables.Add(t);
        }

        int idx = 100;
        foreach (var (n, t) in new[]
        {
            (sizes[0], tables[0]),
            (sizes[1], tables[1]),
            (sizes[2], tables[2]),
        })
        {
            for (int i = 0; i < n; i++)
            {
                t.Seats[i].PlayerId = idx++;
                t.Seats[i].Stack = 10000;
            }
        }

        ReplaceTables(tables, null);
    }

    /// <summary>Recalcule le plan d'equilibrage.</summary>
    public BalancingPlan? Rebalance()
    {
        // Only computes the plan over the shown tables; the view hands it to RebalancingPlanWindow,
        // which saves the moves and closures.
        var plan = _balancing.ComputePlan(Tables.ToList(), TableBalancingRules.Default);
        if (plan.IsEmpty)
        {
            Message = T("tables.vm.alreadyBalanced");
            return null;
        }

        return plan;
    }

    /// <summary>Plan that closes the chosen table, or null when the other tables cannot seat its players.</summary>
    public BalancingPlan? CloseTablePlan(TournamentTable target)
    {
        // The merge closes the highest-numbered table first, so the chosen table is handed in last.
        var last = new TournamentTable { Id = target.Id, Number = int.MaxValue, MaxSeats = target.MaxSeats, Seats = target.Seats };
        // The target is swapped for its high-numbered copy. The plan is returned only if it
        // actually closes the target. Otherwise a no-room message is set.
        var plan = _balancing.ComputePlan(Tables.Where(t => t.Id != target.Id).Append(last).ToList(), TableBalancingRules.Default);
        if (plan.ClosedTableIds.Contains(target.Id)) return plan;
        Message = T("tables.vm.closeTableNoRoom", target.Name);
        return null;
    }

    // ---------------- Vue, recherche, detail ----------------

    public ObservableCollection<TournamentTable> VisibleTables { get; } = new();
    public ObservableCollection<TableSummary> Summaries { get; } = new();
    public IReadOnlyList<TableSummary> AllSummaries { get; private set; } = Array.Empty<TableSummary>();

    private string _searchText = string.Empty;
    private string _selectionNotice = string.Empty;
    private GarriRo.Application.Services.TableViewMode _viewMode;
    private int? _selectedTableId;
    private int? _selectedPlayerId;

    private IReadOnlyDictionary<int, string> _playerNames =
        new Dictionary<int, string>();

    /// <summary>
    /// Passing null for names keeps the current name map. Both load paths pass null and rely on
    /// RefreshPlayerNamesAsync.
    /// </summary>
    internal void ReplaceTables(
        IEnumerable<TournamentTable> tables,
        IReadOnlyDictionary<int, string>? names = null)
    {
        if (names is not null)
            _playerNames = names;

        // The input is materialized before Clear, so a lazy query is evaluated once, even if it
        // reads from Tables.
        var list = tables.ToList();
        _bulkUpdate = true;
        try
        {
            Tables.Clear();
            foreach (var t in list) Tables.Add(t);
        }
        finally
        {
            // Toujours repasser et relancer le recalcul
            _bulkUpdate = false;
        }
        // One rebuild after the whole refill, because the per-item handler was muted.
        RebuildDerived();
    }

    /// <summary>
    /// Récupère les prénoms pour votre TableSummary en fonction des IDs du repository
    /// </summary>
    private async Task RefreshPlayerNamesAsync()
    {
        // Without a provider, or when the provider throws, the previous map is kept.
        if (_nameProvider == null) return;
        try
        {
            _playerNames = await _nameProvider(CancellationToken.None);
        }
        catch
        {
            // Nom indisponible : l'affichage retombe sur "#id".
        }
    }

    private void RebuildDerived()
    {
        IReadOnlySet<int> involved;
        try
        {
            // Marks the tables that a plan would touch. If the computation fails, an empty set is
            // used, so the summaries are still built.
            involved = GarriRo.Application.Services.TableOverview.TablesInvolvedIn(
                _balancing.ComputePlan(Tables.ToList()));
        }
        catch
        {
            involved = new HashSet<int>();
        }

        // AllSummaries is built first because ApplyFilter and RestoreSelection both read it.
        AllSummaries = GarriRo.Application.Services.TableOverview.Build(
            Tables, _playerNames, involved);
        ApplyFilter();
        RestoreSelection();
        OnChanged(nameof(TableCount));
        OnChanged(nameof(TotalPlayers));
        OnChanged(nameof(AllSummaries));
    }

    private void ApplyFilter()
    {
        // Visibility is decided by table id. VisibleTables keeps the order of Tables, and
        // Summaries keeps the order of AllSummaries.
        var visibleIds = GarriRo.Application.Services.TableOverview
            .Filter(AllSummaries, _searchText).Select(s => s.TableId).ToHashSet();

        VisibleTables.Clear();
        foreach (var t in Tables.Where(t => visibleIds.Contains(t.Id)))
            VisibleTables.Add(t);

        Summaries.Clear();
        foreach (var s in AllSummaries.Where(s => visibleIds.Contains(s.TableId)))
            Summaries.Add(s);

        // Indicateur recherche sans résultat
        OnChanged(nameof(HasNoVisibleTable));
    }

    /// <summary>
    /// True only when tables exist but the search hides them all. This tells "no results" apart
    /// from "no tables".
    /// </summary>
    public bool HasNoVisibleTable => Tables.Count > 0 && Summaries.Count == 0;

    public GarriRo.Application.Services.TableViewMode ViewMode
    {
        get => _viewMode;
        set
        {
            // The four mode flags derive from _viewMode, so all of them are raised on each change.
            if (_viewMode == value) return;
            _viewMode = value;
            OnChanged(nameof(ViewMode));
            OnChanged(nameof(IsClassicMode));
            OnChanged(nameof(IsCompactMode));
            OnChanged(nameof(IsListMode));
            OnChanged(nameof(IsHybridMode));
        }
    }

    public bool IsClassicMode => _viewMode == GarriRo.Application.Services.TableViewMode.GraphicalClassic;
    public bool IsCompactMode => _viewMode == GarriRo.Application.Services.TableViewMode.GraphicalCompact;
    public bool IsListMode => _viewMode == GarriRo.Application.Services.TableViewMode.DetailedList;
    public bool IsHybridMode => _viewMode == GarriRo.Application.Services.TableViewMode.Hybrid;

    public string SearchText
    {
        get => _searchText;
        set
        {
            // Null is treated as an empty search.
            if (value == null) value = string.Empty;
            if (_searchText == value) return;
            _searchText = value;
            OnChanged(nameof(SearchText));
            ApplyFilter();
            // RestoreSelection checks AllSummaries, not the filtered list, so a selection that is
            // hidden by the search is kept.
            RestoreSelection();
        }
    }

    public int? SelectedTableId
    {
        get => _selectedTableId;
        set
        {
            if (_selectedTableId == value) return;
            _selectedTableId = value;
            // A selected player stays selected only if seated at the newly selected table.
            // Selecting null or another table clears the player.
            if (_selectedPlayerId is int pid)
            {
                var seat = SeatOf(pid);
                if (seat == null || seat.TableId != value)
                {
                    _selectedPlayerId = null;
                    OnChanged(nameof(SelectedPlayerId));
                    OnChanged(nameof(SelectedSeat));
                }
            }
            SelectionNotice = string.Empty;
            RaiseSelectionChanged();
        }
    }

    /// <summary>Joueur sélectionné, null dans le cas d'un empreinte de table (pas de ligne sélectionnée).</summary>
    public int? SelectedPlayerId
    {
        get => _selectedPlayerId;
        set
        {
            if (_selectedPlayerId == value) return;
            _selectedPlayerId = value;
            // Selecting a seated player moves the table selection to that player's table. If the
            // player has no seat, the table selection is left as it was.
            if (value is int pid)
            {
                var seat = SeatOf(pid);
                if (seat != null) _selectedTableId = seat.TableId;
            }
            SelectionNotice = string.Empty;
            RaiseSelectionChanged();
        }
    }

    public TableSummary? SelectedTable =>
        _selectedTableId is int id ? AllSummaries.FirstOrDefault(s => s.TableId == id) : null;

    public TournamentTable? SelectedTableEntity =>
        _selectedTableId is int id ? Tables.FirstOrDefault(t => t.Id == id) : null;

    public SeatSummary? SelectedSeat =>
        _selectedPlayerId is int pid ? SeatOf(pid) : null;

    public bool HasSelectedTable => SelectedTable is not null;

    public string SelectionNotice
    {
        get => _selectionNotice;
        private set { if (_selectionNotice == value) return; _selectionNotice = value; OnChanged(nameof(SelectionNotice)); }
    }

    /// <summary>Selectionne la premiere correspondance de la recherche. Retourne false si aucune.</summary>
    public bool FindPlayer()
    {
        // Writes the fields directly, bypassing the setters' cross-clearing, and then raises every
        // selection property once.
        var s = GarriRo.Application.Services.TableOverview.FindPlayer(AllSummaries, _searchText);
        if (s?.PlayerId is not int pid) return false;
        _selectedTableId = s.TableId;
        _selectedPlayerId = pid;
        SelectionNotice = string.Empty;
        RaiseSelectionChanged();
        return true;
    }

    /// <summary>
    /// Searches all summaries, not only the visible ones, and returns the first seat holding the
    /// player.
    /// </summary>
    private SeatSummary? SeatOf(int playerId) =>
        AllSummaries.SelectMany(t => t.Seats).FirstOrDefault(s => s.PlayerId == playerId);

    private void RestoreSelection()
    {
        // A player still seated pulls the table selection to that player's seat. A player no
        // longer seated is cleared, and a notice names them, or shows "#id" when no name is known.
        if (_selectedPlayerId is int pid)
        {
            var seat = SeatOf(pid);
            if (seat is not null)
            {
                _selectedTableId = seat.TableId;
            }
            else
            {
                var name = _playerNames.TryGetValue(pid, out var n) ? n : $"#{pid}";
                _selectedPlayerId = null;
                SelectionNotice = T("tables.detail.playerGone", name);
            }
        }

        // The table notice is set only if no player notice was just written. Example: player 7
        // leaves with table 3 closed. Both selections are cleared and the player notice stays.
        if (_selectedTableId is int tid && AllSummaries.All(s => s.TableId != tid))
        {
            _selectedTableId = null;
            if (string.IsNullOrEmpty(SelectionNotice))
                SelectionNotice = T("tables.detail.tableGone");
        }

        // Raised unconditionally, because the table id may have changed without going through a
        // setter.
        RaiseSelectionChanged();
    }

    private void RaiseSelectionChanged()
    {
        OnChanged(nameof(SelectedTableId));
        OnChanged(nameof(SelectedPlayerId));
        OnChanged(nameof(SelectedTable));
        OnChanged(nameof(SelectedTableEntity));
        OnChanged(nameof(SelectedSeat));
        OnChanged(nameof(HasSelectedTable));
    }

    /// <summary>Equilibrage actif : dernier nb de joueurs/table utilise pour generer.</summary>
    private int _lastLoadedPlayersPerTable;
    /// <summary>Capacite du tournoi charge.</summary>
    private int _lastLoadedMaxPlayers;
    /// <summary>Identifiant du tournoi initialement charge.</summary>
    private int? _lastLoadedTournamentId;

    /// <summary>Ecoute les changements de tournoi actif et de participants.</summary>
    public void Attach()
    {
        if (_attached) return;
        _attached = true;
        if (_context is not null)
            _context.ActiveChanged += OnActiveTournamentChanged;
        if (_playerStateNotifier is not null)
            _playerStateNotifier.PlayersChanged += OnPlayerStateChanged;
    }

    public void Detach()
    {
        if (!_attached) return;
        _attached = false;
        if (_context is not null)
            _context.ActiveChanged -= OnActiveTournamentChanged;
        if (_playerStateNotifier is not null)
            _playerStateNotifier.PlayersChanged -= OnPlayerStateChanged;
    }

    internal bool IsAttached => _attached;

    /// <summary>
    /// Async void event handler. It reads _context.Current rather than the argument, and the catch
    /// keeps load exceptions from escaping the event.
    /// </summary>
    private async void OnActiveTournamentChanged(object? sender, Tournament? newActive)
    {
        var current = _context?.Current;
        if (current is null) return;

        if (current.Id == _lastLoadedTournamentId &&
            current.PlayersPerTable == _lastLoadedPlayersPerTable &&
            current.MaxPlayers == _lastLoadedMaxPlayers)
        {
            return;
        }

        try
        {
            await LoadFromActiveTournamentAsync();
        }
        catch
        {
            // Garde defensive : ne casse pas la navigation.
        }
    }

    private void OnPlayerStateChanged(
        object? sender,
        GarriRo.Application.Services.PlayerStateChangedEventArgs e)
    {
        // Notifications for other tournaments are ignored.
        var current = _context?.Current?.Id;
        if (current != e.TournamentId)
            return;

        // ReplaceTables mutates bound collections, so the refresh runs on the UI dispatcher. It
        // runs inline when already on that thread or when no WPF application exists.
        var dispatcher = System.Windows.Application.Current?.Dispatcher;
        if (dispatcher == null || dispatcher.CheckAccess())
            _ = RefreshTablesFromDbAsync();
        else
            _ = dispatcher.InvokeAsync(RefreshTablesFromDbAsync);
    }

    /// <summary>Recharge les tables depuis la base, version-garde.</summary>
    internal async Task RefreshTablesFromDbAsync()
    {
        if (_context?.Current is not { } tournament || _tables is null)
            return;

        // Each refresh takes a new version. A result is applied only if no later refresh started
        // and the same tournament is still active.
        var version = ++_tablesRefreshVersion;
        var id = tournament.Id;
        var tableService = _tables;

        try
        {
            var fresh = await tableService.GetTablesFreshAsync(id);
            await RefreshPlayerNamesAsync();

            // Nouvelle validation ou changement de tournoi entre-temps : ignorer.
            if (version != _tablesRefreshVersion || _context.Current?.Id != id)
                return;

            ReplaceTables(
                fresh.Where(x => x.Status == TableStatus.Open && x.OccupiedCount > 0).OrderBy(x => x.Number),
                null);
            // The hint uses the full fresh list, including closed or empty tables, unlike the
            // filtered display.
            ComputeBalancingHint(fresh);
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed, because the call is fire-and-forget from the
            // event handler.
            Serilog.Log.Warning(ex,
                "Table refresh after a player-state change failed for tournament {TournamentId}", id);
        }
    }

    /// <summary>Calcule le plan d'equilibrage sans modifier les tables.</summary>
    private void ComputeBalancingHint(IReadOnlyList<TournamentTable> tables)
    {
        try
        {
            // Example: 3 moves and 1 closure produce the text with both counts. With 0 closures,
            // only the move count appears.
            var plan = _balancing.ComputePlan(tables);
            if (plan.IsEmpty)
            {
                BalancingHintVisible = false;
                BalancingHintText = "";
            }
            else
            {
                // Both counts come from the same plan, so the text matches the plan that made the
                // hint visible.
                var movesCount = plan.Moves.Count;
                var closedCount = plan.ClosedTableIds.Count;
                BalancingHintText = closedCount > 0
                    ? $"⚖ Plan d'équilibrage : {movesCount} mouvement(s), {closedCount} table(s) à fermer"
                    : $"⚖ Plan d'équilibrage : {movesCount} mouvement(s) suggéré(s)";
                BalancingHintVisible = true;
            }
        }
        catch
        {
            // Non bloquant : un echec de calcul ne doit pas casser le rafraichissement
            BalancingHintVisible = false;
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the property name when OnChanged is called from a setter with no
    /// argument.
    /// </summary>
    private void OnChanged([CallerMemberName] string? n = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n));
}
