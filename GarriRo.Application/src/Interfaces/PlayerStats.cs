namespace GarriRo.Application.Interfaces;

/// <summary>
/// A player's lifetime figures. ROI is net profit over buy-ins in percent, 0 without buy-ins.
/// </summary>
public sealed record PlayerStats(
    int PlayerId,
    int TournamentsPlayed,
    int Wins,
    double ItmPercent,
    decimal TotalBuyIns,
    decimal TotalWinnings)
{
    public decimal NetProfit => TotalWinnings - TotalBuyIns;

    public double Roi => TotalBuyIns > 0 ? (double)(NetProfit / TotalBuyIns * 100m) : 0d;
}
