using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// One player knocked out of a tournament, with the rank, cash and bounty awarded.
/// </summary>
public class Elimination
{
    public int Id { get; set; }

    public int TournamentId { get; set; }

    public Tournament? Tournament { get; set; }

    public int EliminatedPlayerId { get; set; }

    public Player? EliminatedPlayer { get; set; }

    /// <summary>Null when nobody gets the knockout (blind-out, deal).</summary>
    public int? EliminatorPlayerId { get; set; }

    public Player? EliminatorPlayer { get; set; }

    public int FinalRank { get; set; }

    public DateTime Timestamp { get; set; } = DateTime.UtcNow;

    public decimal CashAwarded { get; set; }

    public decimal BountyAwarded { get; set; }

    public EliminationReason Reason { get; set; }
}
