using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Who is still at the table in a tournament. It is never stored in a column. It is always
/// recomputed from the tournament's <see cref="TournamentPlayer"/>s, so every screen shows the
/// same headcount.
/// </summary>
public sealed record TournamentHeadcount(
    int Registered, int InPlay, int Rebuys, int Pending, int Cancelled, int EliminationEvents)
{
    /// <summary>Registrations plus rebuys. This is the entry count the finances are based on.</summary>
    public int Entries => Registered + Rebuys;

    /// <summary>All zeros, for no tournament or no players.</summary>
    public static readonly TournamentHeadcount Empty = new(0, 0, 0, 0, 0, 0);

    /// <summary>
    /// Counts only registered players, so pending and cancelled entries never show up as
    /// eliminated.
    /// </summary>
    public int Eliminated => Registered - InPlay;

    /// <summary>
    /// Built from the roster. The registration status is checked first. A cancelled player is
    /// neither in play nor eliminated, so such a player must not count as in play just because
    /// 'IsEliminated' is false.
    /// </summary>
    public static TournamentHeadcount Of(IEnumerable<TournamentPlayer>? roster, int eliminationEvents = 0)
    {
        if (roster is null) return Empty with { EliminationEvents = Math.Max(0, eliminationEvents) };

        int registered = 0, inPlay = 0, rebuys = 0, pending = 0, cancelled = 0;

        foreach (var p in roster)
            switch (p.RegistrationStatus)
            {
                case RegistrationStatus.Confirmed:
                    registered++;
                    // Rebuys are counted only for registered players, which keeps the entry count
                    // tied to paid-up seats.
                    if (!p.IsEliminated) inPlay++;
                    // Negative rebuy counts are ignored so they cannot lower the entry total.
                    rebuys += Math.Max(0, p.RebuyCount);
                    break;
                // Statuses not listed here are skipped and count toward nothing.
                case RegistrationStatus.Pending: pending++; break;
                case RegistrationStatus.Cancelled: cancelled++; break;
            }

        return new(registered, inPlay, rebuys, pending, cancelled, Math.Max(0, eliminationEvents));
    }

    /// <summary>Null when the tournament has no starting stack, because then there is no sensible number to show.</summary>
    public long? ChipsInPlay(int startingStack)
        => startingStack > 0 ? (long)startingStack * Entries : null;

    /// <summary>The finances for this headcount's entries.</summary>
    public TournamentFinances Finances(Tournament? tournament)
        => TournamentFinances.For(tournament, Entries);

    /// <summary>Null when there is no prize pool to show.</summary>
    public decimal? PrizePool(Tournament? tournament)
    {
        var pool = Finances(tournament).PrizePool;
        // A zero pool, from a free event or rake and bounty taking everything, is shown as nothing
        // rather than 0.
        return pool > 0m ? pool : null;
    }

    /// <summary>Null when nobody is in play or there are no chips to divide.</summary>
    public int? AverageStack(int startingStack)
    {
        if (InPlay == 0) return null;
        var chips = ChipsInPlay(startingStack);
        // Integer division rounds down, e.g. 100,000 chips over 3 players gives 33,333.
        return chips is { } total ? (int)(total / InPlay) : null;
    }
}
