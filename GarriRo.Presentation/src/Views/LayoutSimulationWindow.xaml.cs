/*
 * Previews a ClockLayout full-screen with made-up tournament values instead of live data. On
 * Loaded it sets the background image, builds the cell grid and starts a one-second
 * DispatcherTimer. Each tick advances the simulated clock by the current speed step and then
 * rebuilds the whole grid, so every cell is recreated by ClockCellFactory and refilled from the
 * shared level, blind, ante and remaining-time fields. Keyboard input can pause the clock, change
 * the speed or resize the window while the timer keeps driving the refresh.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Fenêtre de simulation : rend un layout avec des données factices qui s'incrémentent
/// localement toutes les secondes.
/// Esc ferme, F11 alterne plein écran.
/// </summary>
public partial class LayoutSimulationWindow : Window
{
    private readonly ClockLayout _layout;
    private readonly System.Windows.Threading.DispatcherTimer _timer;
    /// <summary>
    /// Index into SpeedSteps, starting at 0 (1×); Window_KeyDown keeps it between 0 and
    /// SpeedSteps.Length - 1.
    /// </summary>
    private int _speedIndex;
    /// <summary>
    /// Simulated seconds per real tick; at 60× one tick consumes a full minute of the level.
    /// </summary>
    private static readonly int[] SpeedSteps = { 1, 4, 16, 60 };

    /// <summary>
    /// Starting level state; the reset in Advance restores these exact values after level 30.
    /// </summary>
    private int _levelNumber = 1;
    private int _smallBlind = 100;
    private int _bigBlind = 200;
    private int _ante = 0;
    /// <summary>
    /// Uses the constant declared below, which C# allows because consts are compile-time values.
    /// </summary>
    private TimeSpan _remaining = TimeSpan.FromSeconds(LevelDurationSeconds);
    private const int LevelDurationSeconds = 12 * 60; // durée d'un niveau (12 min)

    public LayoutSimulationWindow(ClockLayout layout)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this, true);
        _layout = layout ?? throw new ArgumentNullException(nameof(layout));
        // 1 tick/seconde, laisse le CPU de l'horloge libre entre les ticks.
        _timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        // The lambda reads _speedIndex on every tick, so a speed change takes effect on the next
        // tick without restarting the timer.
        _timer.Tick += (_, _) => Advance(SpeedSteps[_speedIndex]);
        // The background and grid are built after Loaded.
        Loaded += (_, _) =>
        {
            ApplyBackgroundImage();
            BuildGrid();
            _timer.Start();
        };
        // Stopping on Closing prevents further ticks from rebuilding a grid in a window that is
        // going away.
        Closing += (_, _) => _timer.Stop();
    }

    /// <summary>
    /// Advances one simulated second per iteration and checks for level end before each decrement.
    /// From 12:00 it reaches 00:00 after 720 seconds, and the 721st second rolls to the next level
    /// and drops straight to 11:59.
    /// </summary>
    private void Advance(int seconds)
    {
        // Plusieurs secondes peuvent s'écouler en un seul tick si on accélère (×4/×16...).
        for (var i = 0; i < seconds; i++)
        {
            if (_remaining.TotalSeconds <= 0)
            {
                // Niveau terminé → niveau suivant (blinds ×1.5, arrondi à l'entier)
                _levelNumber++;
                // Example: 100/200 becomes 200/300 with ante 60, then 300/450 with ante 90, then
                // 450/675 with ante 135. Next, 675 × 1.5 = 1012.5 becomes 1012, because Math.Round
                // rounds halves to even by default.
                _smallBlind = _bigBlind;
                _bigBlind = (int)Math.Round(_bigBlind * 1.5);
                // Integer division drops the remainder, e.g. 1012 / 5 = 202.
                _ante = _bigBlind / 5;
                _remaining = TimeSpan.FromSeconds(LevelDurationSeconds);

                // Boucler la simulation à 30 niveaux pour éviter que les blinds partent trop haut.
                if (_levelNumber > 30)
                {
                    _levelNumber = 1;
                    _smallBlind = 100;
                    _bigBlind = 200;
                    _ante = 0;
                }
            }
            // This runs after a possible rollover, so a new level never shows its full duration at
            // a tick boundary.
            _remaining = _remaining.Subtract(TimeSpan.FromSeconds(1));
        }
        // Rebuilds once per tick rather than once per simulated second, so the cost stays the same
        // at any speed.
        BuildGrid();
    }

    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
            case Key.Escape:
                Close();
                break;
            case Key.Space:
                // IsEnabled mirrors Start/Stop, so Space toggles pause and resume.
                if (_timer.IsEnabled) _timer.Stop(); else _timer.Start();
                break;
            case Key.OemPlus:
            case Key.Add:
                // Clamped at the last step (60×); extra presses change nothing but still rewrite
                // the label.
                _speedIndex = Math.Min(SpeedSteps.Length - 1, _speedIndex + 1);
                SpeedText.Text = $"{SpeedSteps[_speedIndex]}×";
                break;
            case Key.OemMinus:
            case Key.Subtract:
                _speedIndex = Math.Max(0, _speedIndex - 1);
                SpeedText.Text = $"{SpeedSteps[_speedIndex]}×";
                break;
            case Key.F11:
                // F11 s'applique ici à la fenêtre de simulation uniquement.
                WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                break;
        }
    }

    /// <summary>
    /// Discards and recreates all rows, columns and cells on every call. Each tick therefore gets
    /// fresh factory elements, which is why ApplySimulatedValue can break their bindings without
    /// affecting later refreshes.
    /// </summary>
    private void BuildGrid()
    {
        ClockGrid.RowDefinitions.Clear();
        ClockGrid.ColumnDefinitions.Clear();
        ClockGrid.Children.Clear();

        // Grille de 4 lignes × 6 colonnes de tailles égales (stretch)
        for (var r = 0; r < ClockLayoutValidationService.MaxRows; r++)
            ClockGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        for (var c = 0; c < ClockLayoutValidationService.MaxCols; c++)
            ClockGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        // Cell coordinates are 1-based and inclusive. For example, ColStart 2 to ColEnd 4 gives
        // column 1 with a span of 3.
        foreach (var cell in _layout.Cells)
        {
            // Empty cells create no element, leaving that grid area showing only the background.
            if (cell.DataType == Domain.Enums.ClockDataType.Empty) continue;

            var element = ClockCellFactory.Create(cell);
            ApplySimulatedValue(element, cell.DataType);

            Grid.SetColumn(element, cell.ColStart - 1);
            Grid.SetColumnSpan(element, cell.ColEnd - cell.ColStart + 1);
            Grid.SetRow(element, cell.RowStart - 1);
            Grid.SetRowSpan(element, cell.RowEnd - cell.RowStart + 1);
            ClockGrid.Children.Add(element);
        }
    }

    private void ApplyBackgroundImage()
    {
        // Guards against the named image element not being available.
        if (BackgroundImage == null)
            return;

        if (_layout.BackgroundMode == BackgroundImageMode.None
            || string.IsNullOrWhiteSpace(_layout.BackgroundImagePath)
            || !File.Exists(_layout.BackgroundImagePath))
        {
            // Mode None, a blank path or a missing file all hide the image instead of showing a
            // stale one.
            BackgroundImage.Visibility = Visibility.Collapsed;
            return;
        }

        try
        {
            var bitmap = new System.Windows.Media.Imaging.BitmapImage();
            bitmap.BeginInit();
            // OnLoad reads the whole file during EndInit, so the bitmap does not keep the file
            // open afterwards. Freeze makes it immutable.
            bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            // UriKind.Absolute needs a rooted path; a relative one throws and ends up in the catch
            // below.
            bitmap.UriSource = new Uri(_layout.BackgroundImagePath, UriKind.Absolute);
            bitmap.EndInit();
            bitmap.Freeze();

            BackgroundImage.Source = bitmap;
            // Any mode not listed falls back to UniformToFill, the same as the explicit
            // UniformToFill case.
            BackgroundImage.Stretch = _layout.BackgroundMode switch
            {
                BackgroundImageMode.Stretch => System.Windows.Media.Stretch.Fill,
                BackgroundImageMode.Uniform => System.Windows.Media.Stretch.Uniform,
                BackgroundImageMode.UniformToFill => System.Windows.Media.Stretch.UniformToFill,
                _ => System.Windows.Media.Stretch.UniformToFill
            };

            // Clamps the stored opacity to WPF's valid 0–1 range.
            BackgroundImage.Opacity = Math.Clamp(_layout.BackgroundOpacity, 0, 1);
            BackgroundImage.Visibility = Visibility.Visible;
        }
        catch
        {
            // Any load or decode failure hides the image instead of letting the exception escape
            // Loaded.
            BackgroundImage.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>Remplit un élément déjà construit par ClockCellFactory avec une valeur simulée lisible (au lieu du binding live).</summary>
    private void ApplySimulatedValue(FrameworkElement element, Domain.Enums.ClockDataType dt)
    {
        // Marquee, bounties, chips and timer cells have their own handling; every other type goes
        // through the text switch below.
        if (dt == Domain.Enums.ClockDataType.PayoutMarquee)
        {
            FillMarqueeSample(element);
            return;
        }

        if (dt == Domain.Enums.ClockDataType.TopBounties)
        {
            FillTopBountiesSample(element);
            return;
        }

        if (dt == Domain.Enums.ClockDataType.ChipsRow)
        {
            // image réelle non simulée
            return;
        }

        if (dt == Domain.Enums.ClockDataType.Timer)
        {
            // Le TextBlock du countdown a un binding Path=Remaining — il faut le casser avant
            // d'assigner Text, sinon WPF lève "Cannot set Text property" (priorité du binding).
            var target = FindDeepestTextBlock(element);
            if (target != null)
            {
                BindingOperations.ClearBinding(target, TextBlock.TextProperty);
                // The mm:ss format is sufficient because a level never exceeds 12 minutes.
                target.Text = _remaining.ToString(@"mm\:ss");
            }

            return;
        }

        // NextBlinds applies the same ×1.5 rounding as Advance, so the preview matches what the
        // next level will really use. N0 output depends on the current culture, and Replace turns
        // comma group separators into spaces. The BB values use integer division, e.g. 72000 / 200
        // = 360 BB.
        var text = dt switch
        {
            Domain.Enums.ClockDataType.LevelName => $"Niveau {_levelNumber}",
            Domain.Enums.ClockDataType.LevelNumber => _levelNumber.ToString(),
            Domain.Enums.ClockDataType.CurrentBlinds => $"{_smallBlind:N0} / {_bigBlind:N0}".Replace(",", " "),
            Domain.Enums.ClockDataType.NextBlinds => $"{_bigBlind:N0} / {(int)Math.Round(_bigBlind * 1.5):N0}".Replace(",", " "),
            Domain.Enums.ClockDataType.PlayersRemaining => "64 / 312",
            Domain.Enums.ClockDataType.TotalEntries => "312",
            Domain.Enums.ClockDataType.TotalPrizePool => "28 450 €",
            Domain.Enums.ClockDataType.FirstPlacePrize => "6 200 €",
            Domain.Enums.ClockDataType.AverageStack => "72 000",
            Domain.Enums.ClockDataType.AverageStackBB => $"{72000 / _bigBlind} BB",
            Domain.Enums.ClockDataType.LargestStack => "485 000",
            Domain.Enums.ClockDataType.LargestStackBB => $"{485000 / _bigBlind} BB",
            Domain.Enums.ClockDataType.SmallestStack => "8 500",
            Domain.Enums.ClockDataType.SmallestStackBB => $"{8500 / _bigBlind} BB",
            Domain.Enums.ClockDataType.StartingStack => "15 000",
            Domain.Enums.ClockDataType.TournamentName => "Simulation",
            Domain.Enums.ClockDataType.TournamentFormat => "FREEZEOUT · PKO",
            Domain.Enums.ClockDataType.BubblePlace => "Bulle : 36 places",
            Domain.Enums.ClockDataType.NextBreakCountdown => "Pause dans 18 min",
            Domain.Enums.ClockDataType.NextBreakLevelsCount => "Pause dans 2 niveaux",
            Domain.Enums.ClockDataType.CurrentPlacePrize => "450 €",
            Domain.Enums.ClockDataType.NextPlacePrize => "380 €",
            Domain.Enums.ClockDataType.MoneyJump => "+70 €",
            _ => ""
        };

        // Unlisted types map to "", so the factory-built content is left untouched.
        if (string.IsNullOrEmpty(text))
            return;

        // Unwraps at most one Border; deeper nesting is not searched, and such cells keep their
        // factory content.
        var wrapping = element as Border;
        var inner = wrapping != null ? wrapping.Child as FrameworkElement : element;
        if (inner == null)
            return;

        if (inner is Viewbox vb && vb.Child is TextBlock vbTb)
        {
            vbTb.Text = text;
            return;
        }

        if (inner is StackPanel sp)
        {
            // In a StackPanel, the last TextBlock is treated as the value line and overwritten.
            var valueTextBlock = sp.Children.OfType<TextBlock>().LastOrDefault();
            if (valueTextBlock != null)
                valueTextBlock.Text = text;
            return;
        }

        if (inner is TextBlock tb)
        {
            // The binding must be cleared first, as with the countdown, or the assigned Text would
            // not stick.
            BindingOperations.ClearBinding(tb, TextBlock.TextProperty);
            tb.Text = text;
        }
    }

    /// <summary>Parcours en profondeur (arbre visuel, Content, Child, Children) ; renvoie le TextBlock le plus profond trouvé.</summary>
    private static TextBlock? FindDeepestTextBlock(DependencyObject root)
    {
        // Walks both the visual tree and the Content/Child/Children properties, so it also finds
        // TextBlocks in freshly created elements whose templates have not produced visual children
        // yet. Because the comparison is strict (>), the first TextBlock found at the deepest
        // level wins. A node reached through two paths is harmless, since only depth is compared.
        TextBlock? best = null;
        var bestDepth = -1;
        void Walk(DependencyObject node, int depth)
        {
            if (node is TextBlock tb && depth > bestDepth) { best = tb; bestDepth = depth; }
            var count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(node);
            for (var i = 0; i < count; i++)
                Walk(System.Windows.Media.VisualTreeHelper.GetChild(node, i), depth + 1);
            if (node is ContentControl cc && cc.Content is DependencyObject dc)
                Walk(dc, depth + 1);
            if (node is Decorator dec && dec.Child is { } decChild)
                Walk(decChild, depth + 1);
            if (node is Panel pnl)
                foreach (var child in pnl.Children.OfType<DependencyObject>())
                    Walk(child, depth + 1);
        }
        Walk(root, 0);
        return best;
    }

    private static void FillMarqueeSample(FrameworkElement element)
    {
        // Only a Border tagged "MarqueeContainer" is filled, and its existing child is replaced
        // entirely by static gold text.
        if (element is not Border b || b.Tag as string != "MarqueeContainer")
            return;

        b.Child = new TextBlock
        {
            Text = "★    1ère  6 200 €    ·    2ème  3 100 €    ·    3ème  1 850 €    ·    4ème  920 €    ★",
            Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 215, 0)),
            FontFamily = new System.Windows.Media.FontFamily("Consolas"),
            FontWeight = FontWeights.Bold,
            FontSize = 18,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis
        };
    }

    private static void FillTopBountiesSample(FrameworkElement element)
    {
        // The first StackPanel inside the outer panel is treated as the row list. It is cleared
        // and refilled with five lines such as "1. Player1 — 1 250 €".
        var inner = element is Border b ? b.Child as FrameworkElement : element;
        if (inner is not StackPanel outer)
            return;

        var rowPanel = outer.Children.OfType<StackPanel>().FirstOrDefault();
        if (rowPanel == null)
            return;

        rowPanel.Children.Clear();

        (string Name, string Amount)[] bounties =
        [
            ("Player1", "1 250 €"),
            ("PokerKing", "980 €"),
            ("Alice", "725 €"),
            ("BobThe…", "510 €"),
            ("Charlie", "390 €")
        ];

        for (var i = 0; i < bounties.Length; i++)
        {
            rowPanel.Children.Add(new TextBlock
            {
                Text = $"{i + 1}. {bounties[i].Name} — {bounties[i].Amount}",
                FontWeight = FontWeights.Bold,
                FontSize = 14,
                Foreground = System.Windows.Media.Brushes.White
            });
        }
    }
}
