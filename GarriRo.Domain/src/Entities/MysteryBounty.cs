namespace GarriRo.Domain.Entities;

/// <summary>
/// One sealed envelope of a mystery bounty tournament.
/// </summary>
public class MysteryBounty
{
    public int Id { get; set; }

    public int TournamentId { get; set; }

    public Tournament? Tournament { get; set; }

    public int Position { get; set; }

    public decimal Amount { get; set; }

    public bool IsJackpot { get; set; }

    public DateTime? DrawnAt { get; set; }

    public int? WonByPlayerId { get; set; }

    public int? EliminatedPlayerId { get; set; }

    /// <summary>Not stored: an envelope is drawn once it has a draw time.</summary>
    public bool IsDrawn => DrawnAt.HasValue;
}
