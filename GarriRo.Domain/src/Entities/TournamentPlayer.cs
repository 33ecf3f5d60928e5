namespace GarriRo.Domain.Entities;

/// <summary>
/// A player's entry in one tournament: registration, payment, bounty, rebuys and result.
/// </summary>
public class TournamentPlayer
{
    public int Id { get; set; }

    public int TournamentId { get; set; }

    public Tournament? Tournament { get; set; }

    public int PlayerId { get; set; }

    public Player? Player { get; set; }

    public RegistrationStatus RegistrationStatus { get; set; }

    public bool IsConfirmed { get; set; }

    public bool IsEliminated { get; set; }

    public string? PhoneNumber { get; set; }

    public DateTime RegisteredAt { get; set; } = DateTime.UtcNow;

    public decimal BuyInPaid { get; set; }

    public decimal CurrentBounty { get; set; }

    public int? FinishPosition { get; set; }

    public int PointsEarned { get; set; }

    public int RebuyCount { get; set; }

    public int? SeatNumber { get; set; }

    /// <summary>Winnings already added to the player's lifetime total, so a re-finalize only adds the difference.</summary>
    public decimal WinningsCredited { get; set; }

    /// <summary>Buy-ins already added to the player's lifetime total.</summary>
    public decimal BuyInsCredited { get; set; }
}
