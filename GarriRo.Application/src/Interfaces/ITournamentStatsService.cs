/*
 * Holds tournament statistics as immutable records: per-month figures nested in an overall summary
 * with totals.
 */
namespace GarriRo.Application.Interfaces;

public record MonthlyStat(int Year, int Month, int TournamentCount, int PlayerCount, decimal PrizePool);

/// <summary>
/// Monthly carries the per-month breakdown, while the totals and per-format counts are held as
/// separate fields.
/// </summary>
public record TournamentStats(
    IReadOnlyList<MonthlyStat> Monthly,
    IReadOnlyDictionary<string, int> CountByFormat,
    decimal TotalPrizePool,
    int TotalTournaments,
    int TotalUniquePlayers);
