namespace GarriRo.Domain.Entities;

/// <summary>
/// A record of which SpaceKO gift was revealed when a player was eliminated.
/// This is stored at tournament scope, never at player profile level, never global.
/// </summary>
public class SpaceKOAssignment
{
    /// <summary>
    /// One row per reveal; it is stored per tournament, so the same gift can appear in other
    /// tournaments.
    /// </summary>
    public int Id { get; set; }
    public int TournamentId { get; set; }
    public Tournament? Tournament { get; set; }
    /// <summary>
    /// Ties the reveal to the elimination that triggered it.
    /// </summary>
    public int EliminationId { get; set; }
    public Elimination? Elimination { get; set; }
    public int GiftId { get; set; }
    public SpaceKOGift? Gift { get; set; }
    /// <summary>
    /// Plain id with no navigation property, kept for per-tournament uniqueness checks.
    /// </summary>
    public int PlayerId { get; set; }
    public DateTime RevealedAt { get; set; } = DateTime.UtcNow;
}
