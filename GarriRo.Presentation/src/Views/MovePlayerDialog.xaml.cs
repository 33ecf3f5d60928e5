using System.Windows;
using System.Windows.Controls;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Moves a seated player to another table or seat through ITableService.MovePlayerAsync. Only
/// free seats of tables that are not closed are offered. <see cref="Applied"/> is true once a
/// move has been made (the caller then refreshes its tables).
/// </summary>
public partial class MovePlayerDialog : Window
{
    private readonly List<TournamentTable> _tables;
    private readonly Func<int?, string> _nameOf;
    private readonly ITableService _tableService;
    private readonly ILocalizationService _loc;

    /// <summary>True when the player was moved.</summary>
    public bool Applied { get; private set; }

    public MovePlayerDialog(List<TournamentTable> tables, Func<int?, string> nameOf,
        ITableService tableService, ILocalizationService loc)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);
        _tables = tables ?? [];
        _nameOf = nameOf;
        _tableService = tableService;
        _loc = loc;

        Title = _loc.T("movePlayer.title");
        PlayerLabel.Text = _loc.T("movePlayer.player");
        TableLabel.Text = _loc.T("movePlayer.targetTable");
        SeatLabel.Text = _loc.T("movePlayer.targetSeat");
        CancelButton.Content = _loc.T("common.cancel");
        MoveButton.Content = _loc.T("movePlayer.move");

        PlayerCombo.ItemsSource = _tables
            .SelectMany(t => t.Seats.Where(s => s.PlayerId is not null)
                .Select(s => new PlayerChoice(s.PlayerId!.Value, t.Id, s.SeatNumber,
                    $"{_nameOf(s.PlayerId)} — {TableName(t)}, {_loc.T("movePlayer.seat")} {s.SeatNumber}")))
            .OrderBy(p => p.Text, StringComparer.CurrentCultureIgnoreCase)
            .ToList();
        TableCombo.ItemsSource = _tables
            .Where(t => t.Status != TableStatus.Closed)
            .OrderBy(t => t.Number)
            .Select(t => new TableChoice(t, TableName(t)))
            .ToList();

        if (PlayerCombo.Items.Count > 0) PlayerCombo.SelectedIndex = 0;
        else
        {
            MessageText.Text = _loc.T("movePlayer.noPlayers");
            MoveButton.IsEnabled = false;
        }
    }

    private string TableName(TournamentTable t)
        => string.IsNullOrWhiteSpace(t.Name) ? $"{_loc.T("movePlayer.table")} {t.Number}" : t.Name;

    /// <summary>A first choice of table: one with a free seat other than the player's.</summary>
    private void Player_Changed(object sender, SelectionChangedEventArgs e)
    {
        if (TableCombo.SelectedItem is null && PlayerCombo.SelectedItem is PlayerChoice player)
        {
            var tables = TableCombo.Items.OfType<TableChoice>().ToList();
            TableCombo.SelectedItem = tables.FirstOrDefault(t => t.Table.Id != player.TableId && t.Table.Seats.Any(s => !s.IsOccupied))
                                      ?? tables.FirstOrDefault();
        }
        FillSeats();
    }

    private void Table_Changed(object sender, SelectionChangedEventArgs e) => FillSeats();

    /// <summary>The free seats of the chosen table, after "first free seat".</summary>
    private void FillSeats()
    {
        MessageText.Text = "";
        var seats = new List<SeatChoice>();
        if (TableCombo.SelectedItem is TableChoice table)
        {
            seats.Add(new SeatChoice(null, _loc.T("movePlayer.anyFreeSeat")));
            seats.AddRange(table.Table.Seats
                .Where(s => !s.IsOccupied)
                .OrderBy(s => s.SeatNumber)
                .Select(s => new SeatChoice(s.SeatNumber, $"{_loc.T("movePlayer.seat")} {s.SeatNumber}")));
            if (seats.Count == 1) MessageText.Text = _loc.T("movePlayer.tableFull");
        }
        SeatCombo.ItemsSource = seats;
        SeatCombo.SelectedIndex = seats.Count > 1 ? 0 : -1;
    }

    private async void Move_Click(object sender, RoutedEventArgs e)
    {
        if (PlayerCombo.SelectedItem is not PlayerChoice player
            || TableCombo.SelectedItem is not TableChoice table
            || SeatCombo.SelectedItem is not SeatChoice seat)
        {
            MessageText.Text = _loc.T("movePlayer.err.choose");
            return;
        }
        if (table.Table.Id == player.TableId && seat.SeatNumber is null)
        {
            // The first free seat of the same table would just be a seat change; it has to be named.
            MessageText.Text = _loc.T("movePlayer.err.chooseSeat");
            return;
        }

        MoveButton.IsEnabled = false;
        try
        {
            await _tableService.MovePlayerAsync(player.PlayerId, player.TableId, table.Table.Id, seat.SeatNumber);

            // The move returns nothing and does nothing when the seat was taken meanwhile, so the
            // stored tables tell whether the player is now where they were sent.
            var tournamentId = table.Table.TournamentId;
            var fresh = await _tableService.GetTablesFreshAsync(tournamentId);
            var moved = fresh.Any(t => t.Id == table.Table.Id && t.Seats.Any(s =>
                s.PlayerId == player.PlayerId
                && (seat.SeatNumber is null || s.SeatNumber == seat.SeatNumber)
                && !(t.Id == player.TableId && s.SeatNumber == player.SeatNumber)));
            if (!moved)
            {
                MessageText.Text = _loc.T("movePlayer.err.notMoved");
                return;
            }

            Applied = true;
            DialogResult = true;
        }
        catch (Exception ex)
        {
            MessageText.Text = ex.Message;
        }
        finally
        {
            MoveButton.IsEnabled = true;
        }
    }

    // The combos show the items' ToString.
    private sealed record PlayerChoice(int PlayerId, int TableId, int SeatNumber, string Text)
    {
        public override string ToString() => Text;
    }

    private sealed record TableChoice(TournamentTable Table, string Text)
    {
        public override string ToString() => Text;
    }

    private sealed record SeatChoice(int? SeatNumber, string Text)
    {
        public override string ToString() => Text;
    }
}
