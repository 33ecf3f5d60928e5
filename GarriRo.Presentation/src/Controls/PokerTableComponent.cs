/*
 * Lays out a tournament table's seats on an ellipse inside RootGrid and exposes them to the XAML
 * as PositionedSeat items in PositionedSeats. Rebuild regenerates that collection from Table, or
 * from MaxSeats placeholders, whenever the table, seat count, bounty display, stack mode or grid
 * size change. It also runs once more after Loaded has fetched player names and bounty amounts
 * from the application's service provider. Each PositionedSeat receives references to the shared
 * name and bounty dictionaries and derives its display texts from them and from its TableSeat. A
 * right-button release on a seat becomes the bubbling SeatInteraction event, carrying the table
 * and the seat.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Controls;

public partial class PokerTableComponent : System.Windows.Controls.UserControl
{
    // Show bounty seulement si le format le supporte.
    private bool _formatHasBounty;

    /// <summary>
    /// Assigning a different table rebuilds the seats; changes inside the same table instance do
    /// not trigger a rebuild here.
    /// </summary>
    public static readonly DependencyProperty TableProperty =
        DependencyProperty.Register(nameof(Table), typeof(TournamentTable), typeof(PokerTableComponent),
            new PropertyMetadata(null, (d, _) => ((PokerTableComponent)d).Rebuild()));

    /// <summary>
    /// Used only when there is no table or the table has no seats; 0 produces no seats at all.
    /// </summary>
    public static readonly DependencyProperty MaxSeatsProperty =
        DependencyProperty.Register(nameof(MaxSeats), typeof(int), typeof(PokerTableComponent),
            new PropertyMetadata(9, (d, _) => ((PokerTableComponent)d).Rebuild()));

    /// <summary>
    /// Toggling stack mode resets the four seat size and offset properties and then rebuilds, since
    /// the ellipse radii depend on SeatWidth and SeatHeight.
    /// </summary>
    public static readonly DependencyProperty ShowStackProperty =
        DependencyProperty.Register(nameof(ShowStack), typeof(bool), typeof(PokerTableComponent),
            new PropertyMetadata(false, (d, _) =>
            {
                // Adapter la géométrie des sièges quand on bascule le mode
                ((PokerTableComponent)d).UpdateSeatLayout();
            }));

    public static readonly DependencyProperty ShowBountyProperty =
        DependencyProperty.Register(nameof(ShowBounty), typeof(bool), typeof(PokerTableComponent),
            new PropertyMetadata(false, (d, _) => ((PokerTableComponent)d).Rebuild()));

    /// <summary>
    /// Read by Rebuild for the radius margin; setting it directly does not rebuild by itself.
    /// </summary>
    public static readonly DependencyProperty SeatWidthProperty =
        DependencyProperty.Register(nameof(SeatWidth), typeof(double), typeof(PokerTableComponent),
            new PropertyMetadata(120.0));

    public static readonly DependencyProperty SeatHeightProperty =
        DependencyProperty.Register(nameof(SeatHeight), typeof(double), typeof(PokerTableComponent),
            new PropertyMetadata(50.0));

    // Seat offsets (replace magic doubles in XAML)
    public static readonly DependencyProperty SeatOffsetXProperty =
        DependencyProperty.Register(nameof(SeatOffsetX), typeof(double), typeof(PokerTableComponent),
            new PropertyMetadata(-60.0));

    /// <summary>
    /// Each offset is minus half the matching size (-60 for 120, -25 for 50), and UpdateSeatLayout
    /// keeps that pairing in both modes.
    /// </summary>
    public static readonly DependencyProperty SeatOffsetYProperty =
        DependencyProperty.Register(nameof(SeatOffsetY), typeof(double), typeof(PokerTableComponent),
            new PropertyMetadata(-25.0));

    /// <summary>
    /// Carries the table and the seat through SeatInteractionEventArgs.
    /// </summary>
    public static readonly RoutedEvent SeatInteractionEvent =
        EventManager.RegisterRoutedEvent(nameof(SeatInteraction),
                                         RoutingStrategy.Bubble,
                                         typeof(SeatInteractionEventHandler),
                                         typeof(PokerTableComponent));

    public TournamentTable? Table
    {
        get => (TournamentTable?)GetValue(TableProperty);
        set => SetValue(TableProperty, value);
    }

    public int MaxSeats { get => (int)GetValue(MaxSeatsProperty); set => SetValue(MaxSeatsProperty, value); }
    public bool ShowStack { get => (bool)GetValue(ShowStackProperty); set => SetValue(ShowStackProperty, value); }
    public bool ShowBounty { get => (bool)GetValue(ShowBountyProperty); set => SetValue(ShowBountyProperty, value); }
    public double SeatWidth { get => (double)GetValue(SeatWidthProperty); set => SetValue(SeatWidthProperty, value); }
    public double SeatHeight { get => (double)GetValue(SeatHeightProperty); set => SetValue(SeatHeightProperty, value); }
    public double SeatOffsetX { get => (double)GetValue(SeatOffsetXProperty); set => SetValue(SeatOffsetXProperty, value); }
    public double SeatOffsetY { get => (double)GetValue(SeatOffsetYProperty); set => SetValue(SeatOffsetYProperty, value); }

    /// <summary>
    /// Two presets: 140 by 90 with stacks and 120 by 50 without; the second matches the dependency
    /// property defaults.
    /// </summary>
    private void UpdateSeatLayout()
    {
        if (ShowStack)
        {
            SeatWidth = 140;
            SeatHeight = 90;
            SeatOffsetX = -70;
            SeatOffsetY = -45;
        }
        else
        {
            SeatWidth = 120;
            SeatHeight = 50;
            SeatOffsetX = -60;
            SeatOffsetY = -25;
        }
        Rebuild();
    }
    /// <summary>
    /// Computed rather than a dependency property, so it raises no change notification; shows "—"
    /// when no table is set.
    /// </summary>
    public string TableLabel => Table?.Name ?? "—";

    public ObservableCollection<PositionedSeat> PositionedSeats { get; } = new();

    /// <summary>
    /// Both maps are handed by reference to each PositionedSeat. _playerNames is replaced by a new
    /// dictionary once loaded, so seats built earlier keep the old one until the next Rebuild,
    /// while _playerBounties is cleared and refilled in place.
    /// </summary>
    private Dictionary<int, string> _playerNames = new();
    private Dictionary<int, decimal> _playerBounties = new();

    public PokerTableComponent()
    {
        InitializeComponent();
        // A preview (tunnelling) event on the items host, so the release is seen before the seat's
        // own elements can handle it.
        SeatsItems.PreviewMouseRightButtonUp += OnSeatRightClick;
        // Pré-charge noms + re-rebuild dès qu'on est affiché.
        Loaded += async (_, _) =>
        {
            // Names are awaited first so that the Rebuild below sees them; RefreshBountyMap is
            // called only here, on each Loaded.
            await EnsurePlayerNamesAsync();
            RefreshBountyMap();
            Rebuild();
        };
    }

    public event SeatInteractionEventHandler SeatInteraction
    {
        add => AddHandler(SeatInteractionEvent, value);
        remove => RemoveHandler(SeatInteractionEvent, value);
    }

    private void OnSeatRightClick(object sender, MouseButtonEventArgs e)
    {
        if (Table is null) return;
        // OriginalSource is the innermost element hit; its DataContext is inherited from the seat
        // item, which is how the PositionedSeat is recovered.
        if (e.OriginalSource is not FrameworkElement fe) return;
        if (fe.DataContext is not PositionedSeat ps) return;

        // Raise the typed routed event
        RaiseEvent(new SeatInteractionEventArgs(SeatInteractionEvent, this, Table, ps.Seat));
        // Marking the release handled stops it from going further.
        e.Handled = true;
    }

    private async Task EnsurePlayerNamesAsync()
    {
        // Loads once: after a non-empty result, later Loaded events skip the lookup, while an
        // empty or failed load is tried again next time.
        if (_playerNames.Count > 0) return; // déjà chargé
        try
        {
            // Cache de la couche Presentation : Id joueur → nom affiché.
            var cache = App.ServiceProvider?.GetService(typeof(PlayerNameCache)) as PlayerNameCache;
            if (cache is null) return;
            var map = await cache.GetNamesAsync();
            _playerNames = new Dictionary<int, string>(map);
        }
        catch
        {
            // best-effort ; les sièges afficheront le fallback ("P#id").
        }
    }

    /// <summary>
    /// Snapshot des montants bounty courants : lus depuis le contexte actif.
    /// Appelé au (re)build pour refléter les éliminations. no-op si le format
    /// ne supporte pas le bounty.
    /// </summary>
    private void RefreshBountyMap()
    {
        _playerBounties.Clear();
        // Reset before any lookup, so a missing context or an exception leaves no bounties and the
        // flag false.
        _formatHasBounty = false;
        try
        {
            var tournament = (App.ServiceProvider?.GetService(typeof(ActiveTournamentContext)) as ActiveTournamentContext)?.Current;
            if (tournament is null) return;
            // Either format flag enables the map; TournamentFormat is tested as a flags enum.
            _formatHasBounty = tournament.Format.HasFlag(TournamentFormat.Progressive)
                            || tournament.Format.HasFlag(TournamentFormat.Mystery);
            if (!_formatHasBounty) return;
            // A duplicate PlayerId keeps the last player's bounty.
            foreach (var p in tournament.TournamentPlayers)
                _playerBounties[p.PlayerId] = p.CurrentBounty;
        }
        catch
        {
            // best-effort
        }
    }

    private void RootGrid_SizeChanged(object sender, SizeChangedEventArgs e) => Rebuild();

    private void Rebuild()
    {
        // Nothing is laid out until the grid has a size; the Loaded and size-change handlers call
        // this again later.
        if (RootGrid is null || RootGrid.ActualWidth <= 0 || RootGrid.ActualHeight <= 0) return;
        // Real seats are ordered by SeatNumber, so index 0 is the lowest-numbered seat.
        var seats = Table?.Seats is { Count: > 0 } list
            ? list.OrderBy(s => s.SeatNumber).ToList()
            : Enumerable.Range(1, MaxSeats).Select(i => new TableSeat { SeatNumber = i }).ToList();

        int n = seats.Count;
        if (n == 0) { PositionedSeats.Clear(); return; }

        double w = RootGrid.ActualWidth, h = RootGrid.ActualHeight;
        double cx = w / 2, cy = h / 2;
        // Radii leave half a seat plus 10 pixels of margin. For an 800 by 400 grid with 120 by 50
        // seats, the centre is (400, 200), rx = 400 − 70 = 330 and ry = 200 − 35 = 165.
        double rx = (w / 2) - (SeatWidth / 2 + 10);
        double ry = (h / 2) - (SeatHeight / 2 + 10);
        // Safety: force a minimum radius to prevent overlapping at small sizes
        if (rx < 80) rx = 80;
        // The floors of 80 and 60 apply even when the grid is smaller, so seats can then extend
        // past its edges.
        if (ry < 60) ry = 60;

        // The collection is cleared and refilled, so bound views receive a reset and then one add
        // per seat.
        PositionedSeats.Clear();
        for (int i = 0; i < n; i++)
        {
            // Angles start at −π/2 and step by 2π/n; with y growing downward, seat 0 sits at the
            // top and the rest follow clockwise. With n = 4 and the sizes above, the seats land at
            // (400, 35), (730, 200), (400, 365) and (70, 200).
            double angle = (2 * Math.PI / n) * i - (Math.PI / 2);
            double x = cx + rx * Math.Cos(angle);
            double y = cy + ry * Math.Sin(angle);
            PositionedSeats.Add(new PositionedSeat(seats[i], x, y, _playerNames, _playerBounties, ShowBounty));
        }
    }
}

/// <summary>
/// View model for one seat: X and Y fixed by Rebuild, plus texts computed on each read from the
/// TableSeat and the shared dictionaries. Only the X and Y setters raise PropertyChanged.
/// </summary>
public class PositionedSeat : INotifyPropertyChanged
{
    private readonly IReadOnlyDictionary<int, string>? _names;
    private readonly IReadOnlyDictionary<int, decimal>? _bounties;
    private readonly bool _showBounty;

    public TableSeat Seat { get; }

    public PositionedSeat(TableSeat seat, double x, double y,
                          IReadOnlyDictionary<int, string>? names = null,
                          IReadOnlyDictionary<int, decimal>? bounties = null,
                          bool showBounty = false)
    {
        Seat = seat; _x = x; _y = y; _names = names; _bounties = bounties; _showBounty = showBounty;
    }

    private double _x, _y;
    public double X { get => _x; set { _x = value; OnChanged(nameof(X)); } }
    public double Y { get => _y; set { _y = value; OnChanged(nameof(Y)); } }

    public string SeatLabel => $"S{Seat.SeatNumber}";

    public string PlayerName
    {
        get
        {
            // An empty seat shows "Libre" whatever the dictionaries hold.
            if (!Seat.IsOccupied) return "Libre";
            // Hiérarchie Player.Nickname → FirstName → FullName.
            if (_names is not null && Seat.PlayerId is { } pid
                && _names.TryGetValue(pid, out var n))
                return n;
            // A cached name wins over the seat's Player entity; the entity is used only when there
            // is no cache entry, and "P#" plus the id when neither exists.
            var p = Seat.Player;
            if (p is null) return $"P#{Seat.PlayerId}";
            if (!string.IsNullOrWhiteSpace(p.Nickname)) return p.Nickname!;
            return string.IsNullOrWhiteSpace(p.FirstName) ? p.FullName : p.FirstName;
        }
    }

    /// <summary>
    /// Formatted with the current culture, so 12500 gives "12,500" under en-US.
    /// </summary>
    public string StackText => Seat.IsOccupied ? Seat.Stack.ToString("N0") : "";
    public string BountyText
    {
        get
        {
            // Format compact : "60 €" sans décimales. Vide pour les joueurs
            // sans bounty courant.
            if (!Seat.IsOccupied || _bounties is null || Seat.PlayerId is not { } pid) return "";
            // A missing entry, or an amount of zero or less, hides the text.
            if (!_bounties.TryGetValue(pid, out var b) || b <= 0) return "";
            // The currency format is fixed to fr-FR whatever the UI culture is.
            var ci = System.Globalization.CultureInfo.GetCultureInfo("fr-FR");
            return b.ToString("C0", ci);
        }
    }
    /// <summary>
    /// Visibilité de la ligne bounty (XAML bind sur BooleanToVisibilityConverter).
    /// Caché si: Show off, format inadaptés, ou joueur sans bounty en cours.
    /// </summary>
    public bool HasBounty => _showBounty && !string.IsNullOrEmpty(BountyText);
    public bool IsDealer => Seat.IsDealer;
    public bool IsEmptySeat => !Seat.IsOccupied;

public event PropertyChangedEventHandler? PropertyChanged;
    private void OnChanged([CallerMemberName] string? n = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(n));
}

/// <summary>
/// Payload of SeatInteraction: the table set at the moment of the click and the seat under the
/// mouse.
/// </summary>
public class SeatInteractionEventArgs : RoutedEventArgs
{
    public TournamentTable Table { get; }
    public TableSeat Seat { get; }
    public SeatInteractionEventArgs(RoutedEvent routedEvent, object source,
                                    TournamentTable table, TableSeat seat)
        : base(routedEvent, source)
    {
        Table = table;
        Seat = seat;
    }
}
