namespace GarriRo.Application.Interfaces;

/// <summary>
/// Checks rebuy eligibility, registers a rebuy, processes a player elimination, records a bounty payout,
/// and confirms a self-registration that arrived via the public registration link.
/// </summary>
public interface IRebuyEliminationService
{
    // ── Rebuy operations ──────────────────────────────────────────────────────

    /// <summary>
    /// Checks whether a player is eligible to rebuy given the tournament's format,
    /// current tournament status, elimination status, per-format rebuy cap, and seat availability.
    /// </summary>
    Task<RebuyEligibility> CheckRebuyEligibilityAsync(
        int      tournamentPlayerId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Registers a rebuy for the specified player and records the new buy-in in the prize pool.
    /// <para>
    /// Throws <see cref="NotFoundException"/> when the TournamentPlayer record does not exist.
    /// Throws <see cref="ValidationException"/> when the player is not eligible.
    /// </para>
    /// </summary>
    Task<RebuyResult> RegisterRebuyAsync(
        int      tournamentPlayerId,
        CancellationToken cancellationToken = default);

    // ── Elimination operations ────────────────────────────────────────────────

    /// <summary>
    /// Processes a player elimination within a running tournament:
    /// marks the player as eliminated, computes and records bounty payouts,
    /// closes the player's table seat, and triggers the table-merge algorithm if required.
    /// <para>
    /// Throws <see cref="NotFoundException"/> when either IDs are not found.
    /// Throws <see cref="ValidationException"/> when the eliminator belongs to a different tournament.
    /// </para>
    /// </summary>
    Task ProcessEliminationAsync(
        int eliminatedTournamentPlayerId,
        int eliminatingTournamentPlayerId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Records a bounty payout event after a player is eliminated.
    /// <para>
    /// Throws <see cref="NotFoundException"/> when either IDs are not found.
    /// </para>
    /// </summary>
    Task<int> RecordBountyPayoutAsync(
        int   recipientTournamentPlayerId,
        int   eliminatedTournamentPlayerId,
        decimal bountyAmountAwarded,
        CancellationToken cancellationToken = default);

    // ── Self-registration confirmation ────────────────────────────────────────

    /// <summary>
    /// Confirms a self-registration request submitted through the public registration link.
    /// Creates a new TournamentPlayer record and notifies the tournament director.
    /// <para>
    /// Throws <see cref="NotFoundException"/> when the catalog ID is not a native tournament.
    /// Throws <see cref="ValidationException"/> when the tournament is locked.
    /// </para>
    /// </summary>
    Task<SelfRegistrationResult> ConfirmSelfRegistrationAsync(
        Interfaces.SelfRegistrationRequest request,
        CancellationToken cancellationToken = default);
}

/// <summary>Eligibility details for a player's rebuy request.</summary>
/// <param name="IsEligible">True when all rebuy rules are satisfied.</param>
/// <param name="FormatAllowsRebuy">True when the tournament format is rebuy-enabled.</param>
/// <param name="TournamentInProgress">True when the tournament is actively running.</param>
/// <param name="PlayerEliminated">True when the player has been eliminated.</param>
/// <param name="UnderRebuyLimit">True when the player has rebuys remaining under the format cap.</param>
/// <param name="CurrentRebuyCount">Current number of rebuys already recorded for the player.</param>
/// <param name="MaxRebuys">Maximum rebuys permitted by the tournament format.</param>
/// <param name="SeatAvailable">True when at least one seat is open for a returning player.</param>
/// <param name="Reason">Human-readable explanation when ineligible.</param>
public sealed record RebuyEligibility(
    bool   IsEligible,
    bool   FormatAllowsRebuy,
    bool   TournamentInProgress,
    bool   PlayerEliminated,
    bool   UnderRebuyLimit,
    int    CurrentRebuyCount,
    int    MaxRebuys,
    bool   SeatAvailable,
    string Reason);

/// <summary>Result of a successfully registered rebuy.</summary>
/// <param name="TableId">Table ID the player was seated at.</param>
/// <param name="SeatNumber">Seat number the player was assigned.</param>
/// <param name="NewRebuyCount">Updated rebuy counter for this player.</param>
/// <param name="NewBuyInPaid">Running total of buy-ins after this rebuy, net of fee.</param>
/// <param name="NewBounty">Running bounty balance after this rebuy.</param>
public sealed record RebuyResult(
    int  TableId,
    int  SeatNumber,
    int  NewRebuyCount,
    decimal NewBuyInPaid,
    decimal NewBounty);

/// <summary>Data submitted by a player via the public self-registration link.</summary>
/// <param name="TournamentId">Which tournament the player wants to join.</param>
/// <param name="FirstName">Player's first name.</param>
/// <param name="LastName">Player's last name.</param>
/// <param name="Email">Player's email address for notifications.</param>
/// <param name="PhoneNumber">Optional SMS notification number.</param>
public sealed record SelfRegistrationRequest(
    int    TournamentId,
    string FirstName,
    string LastName,
    string Email,
    string? PhoneNumber);

/// <summary>Result of confirming a self-registration request.</summary>
/// <param name="TournamentPlayerId">New TournamentPlayer record that was created.</param>
/// <param name="PlayerId">Player record ID (new or matched by email).</param>
/// <param name="PlayerExistedAlready">True when the Player record already existed (no new Player row inserted).</param>
/// <param name="ConfirmationMessage">Human-readable confirmation shown in the UI.</param>
public sealed record SelfRegistrationResult(
    int    TournamentPlayerId,
    int    PlayerId,
    bool   PlayerExistedAlready,
    string ConfirmationMessage);

/// <summary>Summary of a tournament available to join via self-registration.</summary>
/// <param name="Id">Tournament Registration ID.</param>
/// <param name="Name">Tournament display name.</param>
/// <param name="StartDateTime">Scheduled start date and time.</param>
/// <param name="BuyInAmount">Required buy-in amount.</param>
/// <param name="BuyInFees">Tournament fee included in the buy-in total.</param>
/// <param name="MaxPlayers">Maximum player field size.</param>
/// <param name="CurrentRegistrations">Number of players already registered.</param>
/// <param name="IsFull">True when the player field has reached the maximum.</param>
public sealed record OpenTournament(
    int    Id,
    string Name,
    DateTime StartDateTime,
    decimal BuyInAmount,
    decimal BuyInFees,
    int    MaxPlayers,
    int    CurrentRegistrations,
    bool   IsFull);
