using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// One sealed mystery-bounty envelope. <see cref="Position"/> is the 1-based draw order
/// (the first drawn envelope is position 1); <see cref="IsJackpot"/> flags the final
/// (largest) envelope, the one carrying the JackpotMultiplier bonus.
/// </summary>
public sealed record MysteryEnvelope(int Position, decimal Amount, bool IsJackpot);

/// <summary>
/// Result of drawing one mystery-bounty envelope (M5).
///
/// <para><b>Introduction phase fairness.</b> While
/// <c>ClockState.IsMysteryIntroductionPhase</c> is true, no envelope is drawn — the bounty
/// is printed on the chip instead. <see cref="InMysteryPhase"/> is false and the other
/// members carry the empty defaults.</para>
///
/// <para><b>"Left to win" must reconcile (M5 done-when):</b> the multiset
/// <c>{ Drawn envelopes ∪ LeftToWinner envelopes }</c> must exactly equal the tournament's
/// configured envelope set, so <see cref="DrawnAmount"/> + <see cref="WinnerAmount"/> always
/// equals the sum of every configured envelope. <see cref="WinnerAmount"/> is therefore the
/// amount of the chip the winner currently holds — i.e. the not-yet-drawn envelopes (which
/// include the ungaranged jackpot) worth of bounty.</para>
/// </summary>
public sealed record MysteryBountyDraw(
    bool InMysteryPhase,
    MysteryEnvelope? Drawn,
    IReadOnlyList<MysteryEnvelope> LeftToWinner,
    int? WinnerPlayerId)
{
    /// <summary>Bounty amount actually awarded for the drawn envelope (0 when not in a mystery draw phase).</summary>
    public decimal DrawnAmount => Drawn?.Amount ?? 0m;

    /// <summary>Upside that has not been awarded yet and is still accumulating on the winner's chip.</summary>
    public decimal WinnerAmount => LeftToWinner.Sum(e => e.Amount);

    /// <summary>The empty draw returned during the mystery-bounty variable-cash introduction phase.</summary>
    public static readonly MysteryBountyDraw IntroductionPhase =
        new(InMysteryPhase: false, Drawn: null, LeftToWinner: Array.Empty<MysteryEnvelope>(), WinnerPlayerId: null);
}

/// <summary>
/// Generate-once list of mystery-bounty envelopes (M5).
///
/// The list is created when the mystery event starts and persisted to
/// <see cref="MysteryBounty"/> rows, so generation is one-shot — the operator can never
/// accidentally reroll the spread. <see cref="BountyPool"/> is the pool the envelopes are
/// spread over and <see cref="ExpectedEnvelopes"/> the number of envelopes planned.
/// </summary>
public sealed record MysteryBountyList(
    decimal BountyPool,
    int ExpectedEnvelopes,
    IReadOnlyList<MysteryBounty> Envelopes)
{
    /// <summary>Sum of every configured envelope (the bounty pool the spread must reconcile to).</summary>
    public decimal Total => Envelopes.Sum(e => e.Amount);

    /// <summary>True once at least one envelope has been drawn (the started-tournament tell).</summary>
    public bool HasDraws => Envelopes.Any(e => e.DrawnAt.HasValue);

    /// <summary>Envelopes still in the bounty pool (not yet awarded), in stored order.</summary>
    public IEnumerable<MysteryBounty> Remaining => Envelopes.Where(e => !e.DrawnAt.HasValue);
}
