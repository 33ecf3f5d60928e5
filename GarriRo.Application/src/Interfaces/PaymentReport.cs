namespace GarriRo.Application.Interfaces;

/// <summary>
/// What one player is paid: prize for the final rank plus bounties won.
/// </summary>
public sealed record PlayerPayment(int PlayerId, int FinalRank, decimal CashWinnings, decimal BountyWinnings)
{
    public decimal Total => CashWinnings + BountyWinnings;
}

/// <summary>
/// The payments of one tournament.
/// </summary>
public sealed record PaymentReport(int TournamentId, IReadOnlyList<PlayerPayment> Payments)
{
    public decimal GrandTotal => Payments.Sum(p => p.Total);
}
