/*
 * Each test builds a workbook through ExcelExportService, reopens the bytes with ClosedXML via
 * Open and compares rows through Row. The layout checked throughout is a title in row 1, column
 * headers in row 3 and data from row 4 on.
 */
using System.Globalization;
using ClosedXML.Excel;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Infrastructure.Export;

namespace GarriRo.Tests.Infrastructure;

/// <summary>Builds workbooks from made-up data and reads them back with ClosedXML.</summary>
public class ExcelExportServiceTests
{
    private readonly ExcelExportService _service = new();

    [Fact]
    public void Leaderboard_has_title_headers_rows_and_every_rank_one_shaded()
    {
        // Two entries tie on rank 1 and both must be shaded; the rank 3 row is the control that
        // must stay unshaded.
        var bytes = _service.BuildLeaderboard("All time", [
            new LeaderboardEntry { Rank = 1, PlayerId = 12, Points = 250.5m, Wins = 4, FinalTables = 6 },
            new LeaderboardEntry { Rank = 1, PlayerId = 30, Points = 250.5m, Wins = 3, FinalTables = 7 },
            new LeaderboardEntry { Rank = 3, PlayerId = 8, Points = 90m, Wins = 0, FinalTables = 2 },
        ]);

        var ws = Open(bytes, "Leaderboard");
        Assert.Equal("Leaderboard - All time", ws.Cell(1, 1).GetString());
        Assert.True(ws.Cell(1, 1).IsMerged());
        Assert.Equal(["Rank", "Player", "Points", "Wins", "Final Tables"], Row(ws, 3, 5));
        Assert.Equal(["1", "Player #12", "250.5", "4", "6"], Row(ws, 4, 5));
        Assert.Equal(["3", "Player #8", "90", "0", "2"], Row(ws, 6, 5));
        // An empty row 7 shows that exactly three data rows were written.
        Assert.True(ws.Cell(7, 1).IsEmpty());
        var gold = XLColor.LightGoldenrodYellow;
        // Cell (4,5) and cell (5,1) check opposite ends of the two rank-one rows, so the shading
        // must reach both the last and the first column.
        Assert.Equal(gold, ws.Cell(4, 5).Style.Fill.BackgroundColor);
        Assert.Equal(gold, ws.Cell(5, 1).Style.Fill.BackgroundColor);
        Assert.NotEqual(gold, ws.Cell(6, 1).Style.Fill.BackgroundColor);
    }

    [Fact]
    public void Payments_write_numbers_with_money_format_on_cash_bounty_and_total_only()
    {
        // PlayerPayment takes the player id first and the rank second, as row 5 showing "Player
        // #5" confirms. Total is cash plus bounty: 1200 + 150.25 = 1350.25.
        var bytes = _service.BuildPayments([new PlayerPayment(21, 1, 1200m, 150.25m), new PlayerPayment(5, 2, 600m, 0m)]);

        var ws = Open(bytes, "Payments");
        Assert.Equal(["Rank", "Player", "Cash", "Bounty", "Total"], Row(ws, 3, 5));
        Assert.Equal(1350.25, ws.Cell(4, 5).GetDouble());
        Assert.Equal("Player #5", ws.Cell(5, 2).GetString());
        Assert.Equal(600, ws.Cell(5, 5).GetDouble());
        // Cash, Bounty and Total (columns 3 to 5) carry the money format; the rank column must
        // not.
        Assert.All(new[] { 3, 4, 5 }, c => Assert.Equal("#,##0.00", ws.Cell(4, c).Style.NumberFormat.Format));
        Assert.NotEqual("#,##0.00", ws.Cell(4, 1).Style.NumberFormat.Format);
    }

    [Fact]
    public void Player_stats_keep_roi_plain_and_format_only_the_money_columns()
    {
        // Net Profit and ROI are derived: 750 - 500 = 250, and 250 / 500 gives 50. The second
        // player has no buy-ins and must still give ROI 0.
        var bytes = _service.BuildPlayerStats([new PlayerStats(9, 10, 2, 40.0, 500m, 750m), new PlayerStats(4, 0, 0, 0, 0m, 0m)]);

        var ws = Open(bytes, "Player Stats");
        Assert.Equal("Player Statistics", ws.Cell(1, 1).GetString());
        Assert.Equal(["ID", "Tournaments", "Wins", "ITM %", "ROI", "Total Buy-Ins", "Net Profit"], Row(ws, 3, 7));
        Assert.Equal(["9", "10", "2", "40", "50", "500", "250"], Row(ws, 4, 7));
        Assert.Equal(0, ws.Cell(5, 5).GetDouble());
        Assert.Equal("#,##0.00", ws.Cell(4, 7).Style.NumberFormat.Format);
        Assert.NotEqual("#,##0.00", ws.Cell(4, 5).Style.NumberFormat.Format);
    }

    private static IXLWorksheet Open(byte[] bytes, string sheet)
    {
        var wb = new XLWorkbook(new MemoryStream(bytes));
        return wb.Worksheet(sheet);
    }

    /// <summary>
    /// The invariant culture keeps "250.5" with a decimal point whatever the test machine's locale.
    /// </summary>
    private static string[] Row(IXLWorksheet ws, int row, int columns) =>
        Enumerable.Range(1, columns).Select(c => ws.Cell(row, c).Value.ToString(CultureInfo.InvariantCulture)).ToArray();
}
