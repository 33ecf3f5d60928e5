/*
 * Builds four kinds of spreadsheet exports (leaderboard, tournament history, player statistics,
 * payments) and returns each as the bytes of an .xlsx file. Every builder follows the same layout:
 * it makes a new workbook with one worksheet, puts a merged, bold, 16-point title in row 1, leaves
 * row 2 blank, writes a bold gold header row in row 3, and adds one data row per input item from
 * row 4 down, in input order. Builders share no state, so calls are independent. Empty input
 * yields a sheet with only the title and headers.
 */
using ClosedXML.Excel;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Export;

public class ExcelExportService
{
    public byte[] BuildLeaderboard(string period, IEnumerable<LeaderboardEntry> entries)
    {
        // The workbook is disposed at the end of the method, after ToByteArray has already
        // serialized it for the return value.
        using var wb = new XLWorkbook();
        var ws = wb.Worksheets.Add("Leaderboard");

        ws.Cell(1, 1).Value = $"Leaderboard - {period}";
        // The merge spans exactly the five header columns, so a new column needs this range and
        // the header range widened too.
        ws.Range(1, 1, 1, 5).Merge().Style.Font.SetBold().Font.FontSize = 16;

        // Header row
        ws.Cell(3, 1).Value = "Rank";
        ws.Cell(3, 2).Value = "Player";
        ws.Cell(3, 3).Value = "Points";
        ws.Cell(3, 4).Value = "Wins";
        ws.Cell(3, 5).Value = "Final Tables";
        ws.Range(3, 1, 3, 5).Style.Font.SetBold().Fill.SetBackgroundColor(XLColor.Gold);

        // Rows are written in enumeration order; ranks are never sorted or checked here.
        var row = 4;
        foreach (var entry in entries)
        {
            ws.Cell(row, 1).Value = entry.Rank;
            // Only the id is shown, e.g. PlayerId 42 appears as "Player #42".
            ws.Cell(row, 2).Value = $"Player #{entry.PlayerId}";
            ws.Cell(row, 3).Value = entry.Points;
            ws.Cell(row, 4).Value = entry.Wins;
            ws.Cell(row, 5).Value = entry.FinalTables;

            // Every entry with Rank 1 is highlighted, so tied winners all get the fill.
            if (entry.Rank == 1)
                ws.Range(row, 1, row, 5).Style.Fill.SetBackgroundColor(XLColor.LightGoldenrodYellow);

            row++;
        }

        // Runs after all values are written so widths fit the data rows as well as the headers.
        ws.Columns().AdjustToContents();
        return ToByteArray(wb);
    }

    public byte[] BuildTournamentHistory(IEnumerable<Tournament> tournaments)
    {
        using var wb = new XLWorkbook();
        var ws = wb.Worksheets.Add("Tournaments");

        ws.Cell(1, 1).Value = "Tournament History";
        ws.Range(1, 1, 1, 6).Merge().Style.Font.SetBold().Font.FontSize = 16;

        ws.Cell(3, 1).Value = "ID";
        ws.Cell(3, 2).Value = "Name";
        ws.Cell(3, 3).Value = "Start Date";
        ws.Cell(3, 4).Value = "Format";
        ws.Cell(3, 5).Value = "Buy-In";
        ws.Cell(3, 6).Value = "Status";
        ws.Range(3, 1, 3, 6).Style.Font.SetBold().Fill.SetBackgroundColor(XLColor.Gold);

        var row = 4;
        foreach (var t in tournaments)
        {
            ws.Cell(row, 1).Value = t.Id;
            ws.Cell(row, 2).Value = t.Name;
            ws.Cell(row, 3).Value = t.StartDateTime;
            // Enums are written as their names, so the cells hold text rather than numbers.
            ws.Cell(row, 4).Value = t.Format.ToString();
            ws.Cell(row, 5).Value = t.BuyInAmount;
            ws.Cell(row, 6).Value = t.Status.ToString();
            row++;
        }

        // Formats the whole Buy-In column, e.g. 1500 shows as "1,500.00"; text cells such as the
        // header are unaffected.
        ws.Column(5).Style.NumberFormat.Format = "#,##0.00";
        ws.Columns().AdjustToContents();
        return ToByteArray(wb);
    }

    public byte[] BuildPlayerStats(IEnumerable<PlayerStats> players)
    {
        using var wb = new XLWorkbook();
        var ws = wb.Worksheets.Add("Player Stats");

        ws.Cell(1, 1).Value = "Player Statistics";
        ws.Range(1, 1, 1, 7).Merge().Style.Font.SetBold().Font.FontSize = 16;

        ws.Cell(3, 1).Value = "ID";
        ws.Cell(3, 2).Value = "Tournaments";
        ws.Cell(3, 3).Value = "Wins";
        ws.Cell(3, 4).Value = "ITM %";
        ws.Cell(3, 5).Value = "ROI";
        ws.Cell(3, 6).Value = "Total Buy-Ins";
        ws.Cell(3, 7).Value = "Net Profit";
        ws.Range(3, 1, 3, 7).Style.Font.SetBold().Fill.SetBackgroundColor(XLColor.Gold);

        var row = 4;
        foreach (var p in players)
        {
            ws.Cell(row, 1).Value = p.PlayerId;
            ws.Cell(row, 2).Value = p.TournamentsPlayed;
            ws.Cell(row, 3).Value = p.Wins;
            // ITM % and ROI get no number format and display as stored.
            ws.Cell(row, 4).Value = p.ItmPercent;
            ws.Cell(row, 5).Value = p.Roi;
            ws.Cell(row, 6).Value = p.TotalBuyIns;
            ws.Cell(row, 7).Value = p.NetProfit;
            row++;
        }

        // Only the two money columns, Total Buy-Ins and Net Profit, get two-decimal grouping.
        ws.Columns(6, 7).Style.NumberFormat.Format = "#,##0.00";
        ws.Columns().AdjustToContents();
        return ToByteArray(wb);
    }

    public byte[] BuildPayments(IEnumerable<PlayerPayment> payments)
    {
        using var wb = new XLWorkbook();
        var ws = wb.Worksheets.Add("Payments");

        ws.Cell(1, 1).Value = "Payments";
        ws.Range(1, 1, 1, 5).Merge().Style.Font.SetBold().Font.FontSize = 16;

        ws.Cell(3, 1).Value = "Rank";
        ws.Cell(3, 2).Value = "Player";
        ws.Cell(3, 3).Value = "Cash";
        ws.Cell(3, 4).Value = "Bounty";
        ws.Cell(3, 5).Value = "Total";
        ws.Range(3, 1, 3, 5).Style.Font.SetBold().Fill.SetBackgroundColor(XLColor.Gold);

        var row = 4;
        foreach (var p in payments)
        {
            ws.Cell(row, 1).Value = p.FinalRank;
            ws.Cell(row, 2).Value = $"Player #{p.PlayerId}";
            ws.Cell(row, 3).Value = p.CashWinnings;
            ws.Cell(row, 4).Value = p.BountyWinnings;
            // Total is taken from the record, not recomputed from cash plus bounty.
            ws.Cell(row, 5).Value = p.Total;
            row++;
        }

        ws.Columns(3, 5).Style.NumberFormat.Format = "#,##0.00";
        ws.Columns().AdjustToContents();
        return ToByteArray(wb);
    }

    /// <summary>
    /// ToArray copies the stream buffer, so the returned array stays valid after the stream is
    /// disposed.
    /// </summary>
    private static byte[] ToByteArray(XLWorkbook wb)
    {
        using var ms = new MemoryStream();
        wb.SaveAs(ms);
        return ms.ToArray();
    }
}
