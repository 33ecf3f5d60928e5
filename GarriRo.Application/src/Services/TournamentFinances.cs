using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Where the money goes for a given number of entries. BuyInAmount splits into <c>rake + bounty +
/// prize pool</c>, and the fees are charged on top, so this is the one place that puts those parts
/// back together.
///
/// It's a record on purpose. It has value semantics, like <see cref="TournamentHeadcount"/>, and an
/// immutable instance is plain data that can be shared across threads without any locking.
/// </summary>
public sealed record TournamentFinances(
    int Entries, decimal BuyIn, decimal FeesPerEntry, decimal RakePerEntry, decimal BountyPerEntry)
{
    /// <summary>
    /// Clamped at zero so an oversized rake plus bounty never gives a negative prize share, e.g.
    /// buy-in 100, rake 10, bounty 50 gives 40 per entry.
    /// </summary>
    public decimal PrizePoolPerEntry => Math.Max(0m, BuyIn - RakePerEntry - BountyPerEntry);

    /// <summary>The total that goes into the prize pool across the whole tournament.</summary>
    public decimal PrizePool => Money(Entries, PrizePoolPerEntry);
    public decimal BountyPool => Money(Entries, BountyPerEntry);
    public decimal OrganizerTake => Money(Entries, FeesPerEntry + RakePerEntry);

    /// <summary>BuyIn + FeesPerEntry per entry. The two parts are kept separate and not added up in advance.</summary>
    public decimal Collected => Money(Entries, BuyIn + FeesPerEntry);

    public static readonly TournamentFinances None = new(0, 0m, 0m, 0m, 0m);

    /// <summary>
    /// The split for a tournament and an entry count. A free tournament, one without a buy-in or one
    /// without entries gives zeros. The bounty is never more than the buy-in, and the rake is never
    /// more than what is left after the bounty.
    /// </summary>
    public static TournamentFinances For(Tournament? t, int entries)
    {
        // Negative entry counts become 0 here, so callers always see a non-negative Entries even
        // when every amount is zero.
        if (t is null || entries <= 0 || t.BuyInType == BuyInType.Freeroll || t.BuyInAmount <= 0m)
            return None with { Entries = Math.Max(0, entries) };

        var buyIn = t.BuyInAmount;
        // Bounty is taken before rake, so the rake can only eat what the bounty leaves behind and
        // the parts never exceed the buy-in.
        var bounty = Math.Min(buyIn, BountyPerEntryOf(t));
        // Only the Rake buy-in type charges a rake. For buy-in 100, bounty 80 and a fixed rake of
        // 30, the rake is cut to 20.
        var rake = t.BuyInType == BuyInType.AllInclusive ? Math.Min(buyIn - bounty, RakeOf(t)) : 0m;
        // Fees sit on top of the buy-in and are not clamped against it, only against going
        // negative.
        var fees = Math.Max(0m, t.BuyInFees);

        return new(entries, buyIn, fees, rake, bounty);
    }

    /// <summary>The bounty per entry. Only the bounty formats pay anything here. A fixed bounty
    /// takes the <c>FixedBountyAmount</c> when it is set, and the bounty share of the buy-in when it is not.</summary>
    public static decimal BountyPerEntryOf(Tournament? t)
    {
        if (t is null || t.BuyInType == BuyInType.Freeroll || t.BuyInAmount <= 0m) return 0m;

        var f = t.Format;
        // PKO and progressive are checked before the plain Bounty flag, so a format carrying both
        // ignores FixedBountyAmount.
        if (f.HasFlag(TournamentFormat.PKO) || f.HasFlag(TournamentFormat.Progressive))
            return BountyShareOf(t);

        if (f.HasFlag(TournamentFormat.FixedKO))
            return t.FixedBountyAmount > 0 ? t.FixedBountyAmount : BountyShareOf(t);

        return 0m;
    }

    /// <summary>The bounty on a player's head before anybody has knocked them out. A progressive
    /// tournament starts at 0. Every other format starts at the bounty per entry.</summary>
    public static decimal InitialHeadBountyOf(Tournament? t)
    {
        // Only the progressive format starts a head at zero. Null falls through and yields 0 from
        // BountyPerEntryOf.
        if (t is null || !t.Format.HasFlag(TournamentFormat.Progressive)) return BountyPerEntryOf(t);

        return 0m;
    }

    private static decimal BountyShareOf(Tournament t)
        // More than the whole buy-in cannot be promised away, so the share is clamped to 0 - 100
        => Math.Round(t.BuyInAmount * (Math.Clamp(t.BountySharePercent, 0m, 100m) / 100m), 2);

    /// <summary>The rake per entry. A percentage rake is taken from the buy-in. Any other rake type is a fixed amount.</summary>
    private static decimal RakeOf(Tournament t)
    {
        if (t.RakeValue <= 0m) return 0m;

        // Any rake type string other than the percent one, including null, is treated as a fixed
        // amount per entry.
        if (!string.Equals(t.RakeType, "Percent", StringComparison.OrdinalIgnoreCase))
            return t.RakeValue;

        // Rounded to cents, e.g. buy-in 55 at 10 percent gives 5.50.
        return Math.Round(t.BuyInAmount * t.RakeValue / 100m, 2);
    }

    /// <summary>Multiplying by the entry count can go past <c>decimal.MaxValue</c> for very large
    /// amounts. When it does, the result is capped at that value.</summary>
    private static decimal Money(int n, decimal each)
    {
        try
        {
            // Decimal multiplication throws OverflowException rather than wrapping, which is why
            // the catch below can cap the result.
            return n * each;
        }
        catch (OverflowException)
        {
            return decimal.MaxValue;
        }
    }
}
