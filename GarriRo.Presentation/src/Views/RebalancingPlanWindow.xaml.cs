/*
 * Shows a precomputed rebalancing plan of player moves and table closures, and carries it out
 * through the table service once the operator confirms. The constructor copies the player names
 * and sets the table labels. BuildUi then renders a headline, a closed-tables badge and one row
 * per move. Apply_Click runs the moves in order, then closes tables, renumbers the open tables
 * that remain, notifies listeners, sets Applied and closes the window. The _movesDone field
 * persists across Apply attempts, so a retry after a failure skips the moves already done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class RebalancingPlanWindow : Window
{
    private readonly BalancingPlan _plan;
    private readonly int _tournamentId;
    private readonly ITableService _tables;
    private readonly ILocalizationService _loc;
    /// <summary>
    /// Copied from the caller's dictionary, so later changes the caller makes to theirs don't reach
    /// the move rows.
    /// </summary>
    private readonly Dictionary<int, string> _playerNames;
    private readonly Dictionary<int, string> _tableLabels;
    /// <summary>
    /// Counts moves completed across every Apply attempt in this window. For example, with 5 moves
    /// and a failure on the third, it holds 2, and the next attempt starts at the third move.
    /// </summary>
    private int _movesDone;

    /// <summary>
    /// True only once moves, closures and renumbering have all succeeded. It stays false after
    /// Later or after a failed attempt, so the caller can read it once the window has closed.
    /// </summary>
    public bool Applied { get; private set; }

    public RebalancingPlanWindow(
        BalancingPlan plan,
        int tournamentId,
        IReadOnlyList<TournamentTable> currentTables,
        IDictionary<int, string> playerNames)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);

        _plan          = plan;
        _tournamentId  = tournamentId;
        // GetRequiredService throws if the service is not registered, so the window cannot open
        // without these services.
        _tables        = App.ServiceProvider.GetRequiredService<ITableService>();
        _loc           = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        _playerNames   = new Dictionary<int, string>(playerNames);

        // Labels come from sorting tables by id, so the first table becomes label
        // 1. For tables with ids 7, 3 and 9, id 3 is 1, id 7 is 2 and id 9 is 3. They are fixed
        // when the window opens and never recomputed.
        _tableLabels = currentTables
            .OrderBy(t => t.Id)
            .Select((t, i) => new { t.Id, Label = _loc.T("rebalance.tableLabel", i + 1) })
            .ToDictionary(x => x.Id, x => x.Label);

        // The UI is built once here and never refreshed, because a successful apply closes the
        // window.
        BuildUi();
    }

    private void BuildUi()
    {
        // The headline key is chosen by move count: 0 gives none, 1 gives one, and 3 gives the
        // many key with 3 as its argument.
        HeadlineText.Text = _plan.Moves.Count switch
        {
            0     => _loc.T("rebalance.headline.none"),
            1     => _loc.T("rebalance.headline.one"),
            _     => _loc.T("rebalance.headline.many", _plan.Moves.Count)
        };

        // The badge is made visible only when the plan closes at least one table.
        if (_plan.ClosedTableIds.Count > 0)
        {
            // A closed table that was not among currentTables has no label and shows as "#12" for
            // id 12.
            var labels = _plan.ClosedTableIds.Select(id =>
                _tableLabels.TryGetValue(id, out var l) ? l : $"#{id}");
            ClosedTablesText.Text = _loc.T("rebalance.closedTables", string.Join(", ", labels));
            ClosedTablesBadge.Visibility = Visibility.Visible;
        }

        MovesList.Items.Clear();

        // With no moves, a placeholder row replaces the list and Apply is disabled, so nothing in
        // the plan can be run from this window.
        if (_plan.Moves.Count == 0)
        {
            MovesList.Items.Add(new TextBlock
            {
                Text       = _loc.T("rebalance.noMoves"),
                Padding    = new Thickness(16),
                Foreground = ThemeBrushes.MutedText,
                FontStyle  = System.Windows.FontStyles.Italic
            });
            ApplyButton.IsEnabled = false;
            return;
        }

        foreach (var m in _plan.Moves)
            MovesList.Items.Add(BuildMoveRow(m));
    }

    /// <summary>
    /// Missing names fall back to "P#" plus the id, and unknown tables to "#" plus the id. The
    /// player fills a fixed 180-wide column and the from → to chips fill the rest.
    /// </summary>
    private FrameworkElement BuildMoveRow(BalancingMove m)
    {
        string playerName = _playerNames.TryGetValue(m.PlayerId, out var pn) ? pn : $"P#{m.PlayerId}";
        string fromLabel  = _tableLabels.TryGetValue(m.FromTableId, out var fl) ? fl : $"#{m.FromTableId}";
        string toLabel    = _tableLabels.TryGetValue(m.ToTableId,   out var tl) ? tl : $"#{m.ToTableId}";

        var row = new Border
        {
            BorderThickness = new Thickness(0, 0, 0, 1),
            BorderBrush     = ThemeBrushes.Border,
            Padding         = new Thickness(14, 10, 14, 10)
        };

        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        grid.Children.Add(new TextBlock
        {
            Text = playerName,
            FontWeight = System.Windows.FontWeights.Bold,
            FontSize = 14,
            Foreground = ThemeBrushes.BrightGold,
            VerticalAlignment = System.Windows.VerticalAlignment.Center
        });

        var moveStack = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal, VerticalAlignment = System.Windows.VerticalAlignment.Center };
        moveStack.Children.Add(MakeChip(_loc.T("rebalance.seatLabel", fromLabel, m.FromSeatNumber), emphasis: false));
        moveStack.Children.Add(new TextBlock { Text = "  →  ", Foreground = ThemeBrushes.Gold, FontSize = 14, FontWeight = System.Windows.FontWeights.Bold, VerticalAlignment = System.Windows.VerticalAlignment.Center });
        moveStack.Children.Add(MakeChip(_loc.T("rebalance.seatLabel", toLabel, m.ToSeatNumber), emphasis: true));
        Grid.SetColumn(moveStack, 1);
        grid.Children.Add(moveStack);

        row.Child = grid;
        return row;
    }

    /// <summary>
    /// Emphasis chips get a fixed background with white text, and plain chips use the theme surface
    /// and text brushes. Both use a monospace font.
    /// </summary>
    private static Border MakeChip(string text, bool emphasis)
    {
        var border = new Border
        {
            Background = emphasis
                ? new SolidColorBrush(Color.FromRgb(0x1B, 0x5E, 0x20))
                : ThemeBrushes.SurfaceHover,
            CornerRadius = new CornerRadius(3),
            Padding = new Thickness(8, 4, 8, 4)
        };

        border.Child = new TextBlock
        {
            Text = text,
            FontFamily = new System.Windows.Media.FontFamily("Consolas"),
            FontSize = 12,
            FontWeight = System.Windows.FontWeights.Bold,
            Foreground = emphasis ? new SolidColorBrush(Colors.White) : ThemeBrushes.Text
        };

        return border;
    }

    private async void Apply_Click(object sender, RoutedEventArgs e)
    {
        // Both buttons stay disabled for the whole run, so a second click or Later cannot act
        // while moves are in flight.
        ApplyButton.IsEnabled = false;
        LaterButton.IsEnabled = false;

        try
        {
            // Counts only this attempt's moves, which is the number shown in the status text.
            int applied = 0;
            // Moves run one at a time and in plan order. If one fails, the earlier moves stay
            // applied and the catch re-enables Apply; a retry then resumes from the first move
            // not yet applied.
            foreach (var m in _plan.Moves.Skip(_movesDone))
            {
                await _tables.MovePlayerAsync(
                    m.PlayerId, m.FromTableId, m.ToTableId, m.ToSeatNumber);
                // Incremented only after the await completes, so a move that throws is counted as
                // not done and is tried again.
                _movesDone++;
                applied++;
            }

            // Closures run only after every move has succeeded. They have no progress counter, so
            // a retry runs all of them again.
            foreach (int tableId in _plan.ClosedTableIds)
                await _tables.CloseTableAsync(tableId);

            // Tables are re-read so that the status filter sees the closures just made.
            var tables = await _tables.GetTablesAsync(_tournamentId);
            // Renumbering uses the remaining active tables ordered by id, like the labels above.
            // With active ids 3, 7 and 9, they become labels 1, 2 and 3.
            var survivors = tables
                .Where(t => t.Status == GarriRo.Domain.Enums.TableStatus.Open)
                .OrderBy(t => t.Id)
                .ToList();

            for (int i = 0; i < survivors.Count; i++)
            {
                string expected = _loc.T("rebalance.tableLabel", i + 1);
                // Only tables whose name or number differs are saved, which avoids writing tables
                // that already have the right ones.
                if (!string.Equals(survivors[i].Name, expected, StringComparison.Ordinal) || survivors[i].Number != i + 1)
                {
                    survivors[i].Name = expected;
                    survivors[i].Number = i + 1;
                    await _tables.SaveAsync(survivors[i]);
                }
            }

            // Seat-list display, clock display and dealer phones follow the new seats.
            App.ServiceProvider.GetService<IPlayerStateNotifier>()?.NotifyPlayersChanged(_tournamentId, PlayerStateChangeKind.Structural);
            // Set before the pause, so Applied is already true while the window is still on
            // screen.
            Applied = true;
            StatusText.Text = _loc.T("rebalance.appliedCount", applied);
            // The 700 ms pause keeps the applied count visible before the window closes.
            await Task.Delay(700);
            Close();
        }
        catch (Exception ex)
        {
            // Moves that succeeded stay applied. Re-enabling both buttons lets the operator retry
            // or leave with Applied still false.
            StatusText.Text = "✗ " + ex.Message;
            ApplyButton.IsEnabled = true;
            LaterButton.IsEnabled = true;
        }
    }

    private void Later_Click(object sender, RoutedEventArgs e) => Close();
}
