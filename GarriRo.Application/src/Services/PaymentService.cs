/*
 * Builds a per-player payment report for one tournament from its elimination records and exports
 * it as CSV. ComputeReportAsync loads the eliminations once. It gives each eliminated player their
 * summed cash and the highest rank recorded for them. It then adds bounty totals keyed by
 * eliminator, and creates zero-rank rows for eliminators who were never eliminated themselves.
 * ExportCsv writes the report's rows and grand total in invariant culture.
 */
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

public class PaymentService : IPaymentService
{
    private readonly IEliminationRepository _eliminations;

    public PaymentService(IEliminationRepository eliminations) 
        => _eliminations = eliminations;

    public async Task<PaymentReport> ComputeReportAsync(int tournamentId, 
        CancellationToken ct = default)
    {
        var elims = await _eliminations.GetByTournamentAsync(tournamentId, ct);

        var payments = elims
            .GroupBy(e => e.EliminatedPlayerId)
            .Select(g => new PlayerPayment(
                PlayerId: g.Key,
                FinalRank: g.Max(d => d.FinalRank),
                CashWinnings: g.Sum(d => d.CashAwarded),
                BountyWinnings: 0m))
            .ToList();

        // Only eliminations with a recorded eliminator contribute bounty, summed per eliminator.
        var bountyByPlayer = elims
            .Where(e => e.EliminatorPlayerId.HasValue)
            .GroupBy(e => e.EliminatorPlayerId!.Value)
            .ToDictionary(g => g.Key, g => g.Sum(e => e.BountyAwarded));

        // Loops over a copy because the body replaces entries in payments. PlayerIds are unique
        // after grouping, so IndexOf finds the single matching row.
        foreach (var p in payments.ToList())
        {
            if (bountyByPlayer.TryGetValue(p.PlayerId, out var bounty))
            {
                payments[payments.IndexOf(p)] = p with { BountyWinnings = bounty };
            }
        }

        foreach (var (pid, bounty) in bountyByPlayer)
        {
            if (payments.All(p => p.PlayerId != pid))
            {
                payments.Add(new PlayerPayment(pid, 0, 0m, bounty));
            }
        }

        // Rank 0 marks players with no finishing rank and sorts them last; the rest follow in
        // ascending rank order.
        return new PaymentReport(tournamentId,
            payments.OrderBy(p => p.FinalRank == 0 ? int.MaxValue : p.FinalRank).ToList());
    }

    public string ExportCsv(PaymentReport report)
    {
        var sb = new System.Text.StringBuilder();
        sb.AppendLine("PlayerId,FinalRank,CashWinnings,BountyWinnings,Total");
        foreach (var p in report.Payments)
            sb.AppendLine(string.Join(",",
                p.PlayerId,
                p.FinalRank,
                p.CashWinnings.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.BountyWinnings.ToString(System.Globalization.CultureInfo.InvariantCulture),
                p.Total.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        // Two empty fields and a label place the grand total under the Total column.
        sb.AppendLine($",,(Grand Total),,{report.GrandTotal.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        return sb.ToString();
    }
}
