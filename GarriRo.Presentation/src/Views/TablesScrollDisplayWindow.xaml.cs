/*
 * Shows the open tables of one tournament that have at least one player, as cards listing each
 * occupied seat, and scrolls them vertically in an endless loop. The constructor takes its
 * services from App.ServiceProvider; any of them may be null, and a missing one turns off its
 * feature. On Loaded the window fills a player-name cache and then runs RefreshAsync, and each
 * PlayersChanged for the same tournament runs it again on the dispatcher. RefreshAsync builds two
 * identical copies of the cards and queues StartMarquee, which animates both copies. Players
 * seated since the previous refresh get a fading highlight.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class TablesScrollDisplayWindow : Window
{
    private readonly int _tournamentId;
    private readonly string _tournamentName;
    private readonly ITableService? _tableSvc;
    private readonly IPlayerStateNotifier? _notifier;
    private readonly ILocalizationService? _loc;
    private readonly IPlayerService? _players;

    /// <summary>
    /// True in projector-span or maximized mode; while it is true SaveWindowedBounds does nothing,
    /// so the saved bounds are always windowed ones.
    /// </summary>
    private bool _isFullscreen;
    private double _windowedLeft, _windowedTop, _windowedW, _windowedH;
    /// <summary>
    /// Maps player id to display name; NameOf falls back to "#id" for any id that is not here.
    /// </summary>
    private Dictionary<int, string> _names = new();
    /// <summary>
    /// Seated ids from the previous refresh, compared with the current set to find newly seated
    /// players; _firstBuild stops the first refresh from highlighting everyone.
    /// </summary>
    private HashSet<int> _prevSeatedIds = new();
    private bool _firstBuild = true;

    /// <summary>
    /// Scroll speed: a loop lasts contentHeight / 30 seconds, so 1500 px of cards takes 50 s.
    /// </summary>
    private const double PixelsPerSecond = 30.0;

    public TablesScrollDisplayWindow(int tournamentId, string tournamentName)
    {
        InitializeComponent();
        GarriRo.Presentation.Services.DarkTitleBar.Apply(this, dark: true);

        _tournamentId = tournamentId;
        _tournamentName = tournamentName;

        var sp = App.ServiceProvider;
        _tableSvc   = sp?.GetService<ITableService>();
        _notifier   = sp?.GetService<IPlayerStateNotifier>();
        _loc        = sp?.GetService<ILocalizationService>();
        _players    = sp?.GetService<IPlayerService>();

        PositionWindow();

        TournamentTitle.Text = !string.IsNullOrWhiteSpace(_tournamentName)
            ? _tournamentName.ToUpperInvariant()
            : _loc?.T("tablesScroll.defaultTitle") ?? "PLAN DE SALLE";

        // Names are awaited before the first refresh so the first cards show names rather than
        // "#id" placeholders.
        Loaded += async (_, _) => { await EnsureNamesAsync(); await RefreshAsync(); };
        if (_notifier is not null) _notifier.PlayersChanged += OnPlayersChanged;
        // Unsubscribing on Closed removes the notifier's reference to this window, so a closed
        // window is no longer refreshed.
        Closed += (_, _) =>
        {
            if (_notifier is not null) _notifier.PlayersChanged -= OnPlayersChanged;
        };
    }

    private void PositionWindow()
    {
        double monitorW = SystemParameters.PrimaryScreenWidth;
        double monitorH = SystemParameters.PrimaryScreenHeight;
        double virtualLeft  = SystemParameters.VirtualScreenLeft;
        double virtualWidth = SystemParameters.VirtualScreenWidth;
        // A projector is assumed when the virtual desktop is more than 1 px wider than the primary
        // screen.
        bool hasProjector = virtualWidth > monitorW + 1;

        WindowStartupLocation = WindowStartupLocation.Manual;
        if (hasProjector)
        {
            // A negative virtualLeft means the extra screen lies left of the primary, e.g. -1280
            // gives Left -1280 and Width 1280; otherwise with 1920 primary and 3840 virtual width,
            // Left 1920 and Width 1920. Height uses the primary screen height in both cases.
            if (virtualLeft < 0)
            {
                Left = virtualLeft;
                Width = -virtualLeft;
            }
            else
            {
                Left = monitorW;
                Width = virtualWidth - monitorW;
            }
            Top = 0;
            Height = monitorH;
            Topmost = true;
            _isFullscreen = true;
        }
        else
        {
            // Centered window capped at 1200x820; on a 1366x768 screen it is about 1065x653.
            Width  = Math.Min(1200, monitorW * 0.78);
            Height = Math.Min(820,  monitorH * 0.85);
            Left   = (monitorW - Width) / 2;
            Top    = (monitorH - Height) / 2;
            Topmost = false;
            _isFullscreen = false;
        }

        // In projector mode this stores nothing, leaving _windowedW at 0 so ToggleFullscreen falls
        // back to its default bounds.
        SaveWindowedBounds();
    }

    private void SaveWindowedBounds()
    {
        if (_isFullscreen) return;
        _windowedLeft = Left;
        _windowedTop = Top;
        _windowedW = Width;
        _windowedH = Height;
    }

    // --------- Names lookup ---------
    private async Task EnsureNamesAsync()
    {
        // Names load only while the cache is empty; an empty player list leaves it empty, so a
        // later call tries again.
        if (_players is null || _names.Count > 0) return;
        try
        {
            var players = await _players.GetAllAsync();
            // Nickname wins when not blank; otherwise first and last name, trimmed so a missing
            // part leaves no stray space. A failing load leaves the cache unchanged.
            _names = players.ToDictionary(
                p => p.Id,
                p => !string.IsNullOrWhiteSpace(p.Nickname)
                    ? p.Nickname!
                    : (p.FirstName + " " + p.LastName).Trim());
        }
        catch { /* ignore */ }
    }

    /// <summary>
    /// Null gives an em dash, a cached id its name, an unknown id like 42 gives "#42".
    /// </summary>
    private string NameOf(int? id) => id is int v && _names.TryGetValue(v, out var n) ? n : (id is null ? "—" : $"#{id}");

    // --------- Event handling ---------
    private void OnPlayersChanged(object? sender, PlayerStateChangedEventArgs e)
    {
        // Notifications for other tournaments are ignored.
        if (e.TournamentId != _tournamentId) return;
        // RefreshAsync updates UI elements, so it is run through the window's dispatcher; the call
        // is not awaited.
        Dispatcher.InvokeAsync(async () => await RefreshAsync());
    }

    // --------- Refresh ---------
    private async Task RefreshAsync()
    {
        // Without the table service the display stays empty.
        if (_tableSvc is null) return;

        List<TournamentTable> tables;
        try
        {
            var all = await _tableSvc.GetTablesFreshAsync(_tournamentId);
            // Only open tables with at least one occupant are shown, ordered by table number. If
            // loading fails, the previous display is kept.
            tables = all.Where(t => t.Status == TableStatus.Open && t.OccupiedCount > 0)
                        .OrderBy(t => t.Number)
                        .ToList();
        }
        catch { return; }

        var seated = tables.SelectMany(t => t.Seats)
                           .Where(s => s.PlayerId.HasValue)
                           .Select(s => s.PlayerId!.Value)
                           .ToHashSet();

        // A seated player missing from the cache (for example one registered after opening)
        // triggers a reload of names; the old cache is kept if the reload yields nothing.
        if (seated.Any(id => !_names.ContainsKey(id)))
        {
            var oldNames = _names;
            // The cache must be emptied first because EnsureNamesAsync returns at once when it
            // holds entries.
            _names = new();
            await EnsureNamesAsync();
            if (_names.Count == 0) _names = oldNames;
        }

        // After the first build, newIds is the current set minus the previous one: previous {1,2}
        // and current {2,3} give {3}. Players who left are not tracked.
        var newIds = _firstBuild
            ? new HashSet<int>()
            : seated.Except(_prevSeatedIds).ToHashSet();
        _prevSeatedIds = seated;
        _firstBuild = false;

        // Counts seats flagged IsOccupied across the listed tables, shown beside the table count.
        int totalPlayers = tables.Sum(t => t.Seats.Count(s => s.IsOccupied));
        StatsCounter.Text = $"{totalPlayers}  ·  {tables.Count} {_loc?.T("tablesScroll.tablesShort") ?? "tables"}";

        // Both hosts get the same cards so the marquee can place copy B right below copy A and
        // scroll without a visible seam.
        BuildRows(RowsHostA, tables, newIds);
        BuildRows(RowsHostB, tables, newIds);

        // Queued at Loaded priority so layout has measured the new rows before StartMarquee reads
        // ActualHeight.
        Dispatcher.BeginInvoke(new Action(StartMarquee), System.Windows.Threading.DispatcherPriority.Loaded);
    }

    /// <summary>
    /// Replaces the host's content with one centered WrapPanel of cards; the trailing 48 px spacer
    /// counts in the content height and leaves a gap between the end of one copy and the start of
    /// the next.
    /// </summary>
    private void BuildRows(StackPanel host, IReadOnlyList<TournamentTable> tables, HashSet<int> newIds)
    {
        host.Children.Clear();
        var panel = new WrapPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Center,
        };

        foreach (var t in tables.OrderBy(t => t.Number))
            panel.Children.Add(BuildTableCard(t, newIds));

        host.Children.Add(panel);
        host.Children.Add(new Border { Height = 48 });
    }

    /// <summary>
    /// Builds a 320 px card: a header with the upper-cased table name and an occupied/max badge
    /// such as "7/9", then one 36 px row per occupied seat in seat-number order.
    /// </summary>
    private FrameworkElement BuildTableCard(TournamentTable table, HashSet<int> newIds)
    {
        int occupied = table.Seats.Count(s => s.IsOccupied);

        var card = new Border
        {
            Width = 320,
            Background = new SolidColorBrush(Color.FromRgb(0x12, 0x12, 0x18)),
            BorderBrush = new SolidColorBrush(Color.FromRgb(0xC5, 0xA0, 0x59)),
            BorderThickness = new Thickness(1),
            CornerRadius = new CornerRadius(10),
            Margin = new Thickness(10),
        };

        var stack = new StackPanel();

        var header = new Border
        {
            Background = new SolidColorBrush(Color.FromRgb(0x18, 0x18, 0x20)),
            CornerRadius = new CornerRadius(10, 10, 0, 0),
            Padding = new Thickness(16, 10, 16, 10),
        };
        var headerGrid = new Grid();
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var nameTb = new TextBlock
        {
            Text = table.Name.ToUpperInvariant(),
            FontSize = 18,
            FontWeight = FontWeights.Bold,
            Foreground = new SolidColorBrush(Color.FromRgb(0xFF, 0xD7, 0x00)),
            VerticalAlignment = VerticalAlignment.Center,
            Effect = new System.Windows.Media.Effects.DropShadowEffect
            {
                Color = Color.FromRgb(0xFF, 0xD7, 0x00),
                BlurRadius = 10, ShadowDepth = 0, Opacity = 0.5,
            },
        };
        Grid.SetColumn(nameTb, 0);
        headerGrid.Children.Add(nameTb);

        var badge = new Border
        {
            CornerRadius = new CornerRadius(8),
            Background = new SolidColorBrush(Color.FromRgb(0x2A, 0x24, 0x10)),
            BorderBrush = new SolidColorBrush(Color.FromRgb(0xC5, 0xA0, 0x59)),
            BorderThickness = new Thickness(1),
            Padding = new Thickness(10, 4, 10, 4),
            VerticalAlignment = VerticalAlignment.Center,
            Child = new TextBlock
            {
                Text = $"{occupied}/{table.MaxSeats}",
                FontSize = 14,
                FontWeight = FontWeights.Bold,
                FontFamily = new FontFamily("Consolas"),
                Foreground = new SolidColorBrush(Color.FromRgb(0xFF, 0xD7, 0x00)),
            }
        };
        Grid.SetColumn(badge, 1);
        headerGrid.Children.Add(badge);
        header.Child = headerGrid;
        stack.Children.Add(header);

        // Flips after every row for zebra striping; a highlighted new player's row skips the
        // stripe, but the flip still happens.
        bool alt = false;
        foreach (var seat in table.Seats.Where(s => s.IsOccupied).OrderBy(s => s.SeatNumber))
        {
            bool isNew = seat.PlayerId is int pid && newIds.Contains(pid);

            var row = new Grid { Height = 36 };
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            if (isNew)
            {
                // Highlight halo (fond animé) pour les nouveaux joueurs.
                var brush = new SolidColorBrush(Color.FromArgb(150, 0xFF, 0xD7, 0x00));
                row.Background = brush;
                // Alpha goes from 150 to 0 over 5 s, and the animation then holds its end value,
                // so the row ends transparent.
                brush.BeginAnimation(SolidColorBrush.ColorProperty,
                    new ColorAnimation(Color.FromArgb(150, 0xFF, 0xD7, 0x00),
                                       Color.FromArgb(0,   0xFF, 0xD7, 0x00),
                                       TimeSpan.FromSeconds(5)));
            }
            else if (alt)
            {
                row.Background = new SolidColorBrush(Color.FromArgb(15, 255, 255, 255));
            }

            var seatText = new TextBlock
            {
                Text = $"S{seat.SeatNumber}",
                FontSize = 13, FontWeight = FontWeights.Bold,
                FontFamily = new FontFamily("Consolas"),
                Foreground = new SolidColorBrush(Color.FromRgb(0xC5, 0xA0, 0x59)),
                VerticalAlignment = VerticalAlignment.Center,
                Padding = new Thickness(14, 0, 0, 0),
            };
            Grid.SetColumn(seatText, 0);
            row.Children.Add(seatText);

            var name = new TextBlock
            {
                Text = NameOf(seat.PlayerId),
                FontSize = 14,
                FontWeight = isNew ? FontWeights.Bold : FontWeights.SemiBold,
                Foreground = new SolidColorBrush(isNew
                    ? Color.FromRgb(0x0A, 0x0A, 0x0A)
                    : Color.FromRgb(0xE0, 0xE0, 0xE0)),
                VerticalAlignment = VerticalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
            };
            Grid.SetColumn(name, 1);
            row.Children.Add(name);

            stack.Children.Add(row);
            alt = !alt;
        }

        stack.Children.Add(new Border { Height = 8 });

        card.Child = stack;
        return card;
    }

    // --------- Marquee scroll vertical (2 copies) ---------
    private void StartMarquee()
    {
        // Copy A's height is the loop distance; copy B is identical.
        double contentHeight = RowsHostA.ActualHeight;
        double canvasHeight  = MarqueeCanvas.ActualHeight;
        if (contentHeight <= 0 || canvasHeight <= 0)
        {
            // Attendre le layout
            Dispatcher.BeginInvoke(new Action(StartMarquee), System.Windows.Threading.DispatcherPriority.Background);
            return;
        }

        // Si le contenu rentre déjà dans le canvas : statique, pas d'animation
        if (contentHeight < canvasHeight)
        {
            // Passing null removes any running animation from an earlier refresh; otherwise the
            // animation would override the SetTop value.
            RowsHostA.BeginAnimation(Canvas.TopProperty, null);
            RowsHostB.BeginAnimation(Canvas.TopProperty, null);
            Canvas.SetTop(RowsHostA, 0);
            RowsHostB.Visibility = Visibility.Collapsed;
            return;
        }

        RowsHostB.Visibility = Visibility.Visible;

        Canvas.SetTop(RowsHostA, 0);
        // Copy B starts directly below copy A.
        Canvas.SetTop(RowsHostB, contentHeight);

        // Duration grows with height so speed stays constant, e.g. 900 px takes 30 s.
        var duration = TimeSpan.FromSeconds(contentHeight / PixelsPerSecond);

        // Both copies move up by contentHeight together; when A reaches -contentHeight, B sits at
        // 0, which looks like the start, so the repeat jumps back without a visible seam. Each
        // refresh restarts the scroll from the top.
        var animA = new DoubleAnimation(0, -contentHeight, duration)
        {
            RepeatBehavior = RepeatBehavior.Forever,
        };
        var animB = new DoubleAnimation(contentHeight, 0, duration)
        {
            RepeatBehavior = RepeatBehavior.Forever,
        };

        RowsHostA.BeginAnimation(Canvas.TopProperty, animA);
        RowsHostB.BeginAnimation(Canvas.TopProperty, animB);
    }

    // --------- Window events ---------
    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
        // Escape closes the window.
        if (e.Key == Key.Escape) Close();
    }

    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ButtonState != MouseButtonState.Pressed) return;
        try
        {
            // DragMove returns once the button is released, so the new position is saved after the
            // drag. It throws InvalidOperationException when the left button is not down, and that
            // case is ignored.
            DragMove();
            if (!_isFullscreen) SaveWindowedBounds();
        }
        catch (InvalidOperationException) { }
    }

    private void Window_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        // A new menu is built on each right click so the check marks show the current fullscreen
        // and topmost state; the labels use the clockDisplay localization keys.
        var menu = new ContextMenu { PlacementTarget = this, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };

        var fsItem = new MenuItem { Header = _loc?.T("clockDisplay.menu.fullscreen") ?? "Plein écran", IsChecked = _isFullscreen };
        fsItem.Click += (_, _) => ToggleFullscreen();
        menu.Items.Add(fsItem);

        var topItem = new MenuItem { Header = _loc?.T("clockDisplay.menu.alwaysOnTop") ?? "Toujours au premier plan", IsChecked = Topmost };
        // Topmost can be toggled on its own, in either mode.
        topItem.Click += (_, _) => Topmost = !Topmost;
        menu.Items.Add(topItem);

        menu.Items.Add(new Separator());

        var closeItem = new MenuItem { Header = _loc?.T("clockDisplay.menu.close") ?? "Fermer" };
        closeItem.Click += (_, _) => Close();
        menu.Items.Add(closeItem);

        menu.IsOpen = true;
    }

    private void ToggleFullscreen()
    {
        if (_isFullscreen)
        {
            _isFullscreen = false;
            WindowState = WindowState.Normal;
            // No saved bounds means the window opened in projector mode; it then gets 78% by 85%
            // of the primary screen at (100, 60).
            if (_windowedW <= 0)
            {
                _windowedW = SystemParameters.PrimaryScreenWidth * 0.78;
                _windowedH = SystemParameters.PrimaryScreenHeight * 0.85;
                _windowedLeft = 100; _windowedTop = 60;
            }
            Left = _windowedLeft; Top = _windowedTop; Width = _windowedW; Height = _windowedH;
            Topmost = false;
        }
        else
        {
            // Bounds are saved before leaving windowed mode so toggling back restores them.
            SaveWindowedBounds();
            _isFullscreen = true;
            Topmost = true;
            // The state is reset to Normal before Maximized is applied; maximizing fills the
            // monitor the window is currently on.
            WindowState = WindowState.Normal;
            WindowState = WindowState.Maximized;
        }
    }
}
