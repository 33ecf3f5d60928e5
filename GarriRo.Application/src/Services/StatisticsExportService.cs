/*
 * Turns player and monthly tournament statistics into CSV text. Each method writes the header from
 * AppStrings and then one row per item, with fields joined by AppStrings.CsvSeparator. Decimal
 * values are formatted with the invariant culture, so the output does not change with the
 * machine's locale.
 */
using System.Globalization;
using System.Text;
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

public class StatisticsExportService
{
    public string ExportPlayersToCsv(IEnumerable<PlayerStats> players)
    {
        var sb = new StringBuilder();
        sb.AppendLine(AppStrings.CsvHeaderPlayers);
        // ItmPercent and Roi use the two-decimal format, while the money totals use the default
        // invariant formatting.
        foreach (var p in players)
            sb.AppendLine(string.Join(AppStrings.CsvSeparator, new object[]
            {
                p.PlayerId,
                p.TournamentsPlayed,
                p.Wins,
                p.ItmPercent.ToString(AppStrings.FormatDecimal2, CultureInfo.InvariantCulture),
                p.Roi.ToString(AppStrings.FormatDecimal2, CultureInfo.InvariantCulture),
                p.TotalBuyIns.ToString(CultureInfo.InvariantCulture),
                p.TotalWinnings.ToString(CultureInfo.InvariantCulture),
                p.NetProfit.ToString(CultureInfo.InvariantCulture)
            }));
        // An empty players sequence yields only the header line.
        return sb.ToString();
    }

    public string ExportTournamentsToCsv(TournamentStats stats)
    {
        var sb = new StringBuilder();
        sb.AppendLine(AppStrings.CsvHeaderMonthly);
        // Each month's row contains the year, month, tournament count, player count and prize
        // pool, in that order.
        foreach (var m in stats.Monthly)
            sb.AppendLine(string.Join(AppStrings.CsvSeparator,
                m.Year, m.Month, m.TournamentCount, m.PlayerCount,
                m.PrizePool.ToString(CultureInfo.InvariantCulture)));
        return sb.ToString();
    }
}
