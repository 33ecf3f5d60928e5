/*
 * Shows the Day 2 seating produced by a draw. The constructor stores the result and builds the
 * view once. Seats are grouped by table number, in ascending order, into one card per table. Each
 * card lists its seats by seat number with the player, the stack and the flight the player came
 * from. The copy button writes the same grouping and order as fixed-width text to the clipboard.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Fenêtre de résultat du tirage Day 2.
/// </summary>
public partial class MultiFlightSeatingWindow : Window
{
    /// <summary>
    /// Set once in the constructor and read by both Build and Copy_Click, so the screen and the
    /// copied text describe the same seating.
    /// </summary>
    private readonly Day2CreationResult _result;

    public MultiFlightSeatingWindow(Day2CreationResult result)
    {
        InitializeComponent();
        _result = result;
        // Must run after InitializeComponent, because it writes into SummaryText and TablesPanel,
        // which come from the XAML.
        Build();
    }

    private void Build()
    {
        SummaryText.Text =
            $"{_result.TotalSurvivors} survivants répartis sur {_result.NumberOfTables} table(s) — tirage aléatoire.";

        // Tables appear in ascending number order whatever their order in Seating; a table with no
        // seats gets no card.
        foreach (var g in _result.Seating.GroupBy(s => s.TableNumber).OrderBy(g => g.Key))
        {
            var card = new Border
            {
                Background = ThemeBrushes.Background,
                BorderBrush = ThemeBrushes.BrightGold,
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(8),
                Padding = new Thickness(14, 10, 14, 10),
                Margin = new Thickness(0, 0, 0, 12)
            };
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock
            {
                Text = $"🪑 Table {g.Key}",
                FontSize = 14,
                FontWeight = FontWeights.Bold,
                Foreground = ThemeBrushes.BrightGold,
                Margin = new Thickness(0, 0, 0, 8)
            });
            foreach (var seat in g.OrderBy(s => s.SeatNumber))
            {
                // Every row is its own Grid with the same fixed widths: 60 for the seat, star for
                // the name, 100 for the stack and 80 for the origin. This keeps the columns lined
                // up across rows and cards.
                var row = new Grid();
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                var seatNum = new TextBlock
                {
                    Text = $"S{seat.SeatNumber}",
                    Foreground = ThemeBrushes.Gold,
                    FontWeight = FontWeights.Bold
                };
                var name = new TextBlock
                {
                    Text = seat.PlayerName,
                    Foreground = ThemeBrushes.Text,
                    Margin = new Thickness(8, 0, 0, 0)
                };
                // The "N0" format adds group separators and drops decimals using the current
                // culture. For example, 12500 shows as "12,500" in an English culture.
                var stack = new TextBlock
                {
                    Text = seat.Stack.ToString("N0"),
                    Foreground = ThemeBrushes.BrightGold,
                    FontFamily = new FontFamily("Consolas"),
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right
                };
                var origin = new TextBlock
                {
                    Text = seat.FromFlightLabel,
                    Foreground = ThemeBrushes.MutedText,
                    FontSize = 10,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right
                };
                // Without these calls, all four text blocks would stack in column 0.
                Grid.SetColumn(seatNum, 0);
                Grid.SetColumn(name, 1);
                Grid.SetColumn(stack, 2);
                Grid.SetColumn(origin, 3);
                row.Children.Add(seatNum);
                row.Children.Add(name);
                row.Children.Add(stack);
                row.Children.Add(origin);
                panel.Children.Add(row);
            }
            card.Child = panel;
            TablesPanel.Children.Add(card);
        }
    }

    private void Copy_Click(object sender, RoutedEventArgs e)
    {
        var sb = new StringBuilder();
        sb.AppendLine($"=== Day 2 — Plan de sièges ({_result.TotalSurvivors} joueurs / {_result.NumberOfTables} tables) ===");
        foreach (var g in _result.Seating.GroupBy(s => s.TableNumber).OrderBy(g => g.Key))
        {
            sb.AppendLine();
            sb.AppendLine($"Table {g.Key} :");
            foreach (var seat in g.OrderBy(s => s.SeatNumber))
                sb.AppendLine($"  S{seat.SeatNumber}  {seat.PlayerName,-25} {seat.Stack,10:N0}  [{seat.FromFlightLabel}]");
        }
        // Any clipboard exception is discarded, so a failed copy shows no message and the window
        // stays open.
        try { Clipboard.SetText(sb.ToString()); }
        catch { }
    }

    /// <summary>
    /// Closes without a DialogResult, since this window only displays data.
    /// </summary>
    private void Close_Click(object sender, RoutedEventArgs e) => Close();
}
