/*
 * Settles the bounty side of a knockout. AwardOnEliminationAsync loads the tournament, marks the
 * eliminated player out and zeroes their bounty. It then branches on the format flags to a Mystery
 * draw, a fixed payout or a progressive split, and reports the amounts in a BountyAwardResult.
 * Mystery is checked before FixedKO, and FixedKO before PKO, so a format with several flags takes
 * the first matching path. Each path that returns saves the tournament with a single UpdateAsync
 * call, and a thrown exception leaves before any save.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Services;

/// <summary>
/// EliminatedBountyLost is the eliminated player's bounty before it was zeroed, and it is set on
/// every return path.
/// </summary>
public record BountyAwardResult(
    decimal CashAwarded,
    decimal BountyAbsorbed,
    decimal EliminatorNewBounty,
    decimal EliminatedBountyLost)
{
    /// <summary>
    /// Populated only for Mystery formats. Carries the post-draw state so
    /// hosts can show the table modal with the right jackpot / chip values.
    /// </summary>
    public MysteryBountyDraw? Mystery { get; init; }
}

public class BountyService : IBountyService
{
    private readonly ITournamentRepository _tournaments;
    private readonly IPKOService _pko;
    /// <summary>
    /// The Mystery and FixedKO handlers may be absent; the Mystery path then awards nothing and the
    /// FixedKO path pays the raw bounty.
    /// </summary>
    private readonly IMysteryBountyService? _mystery;
    private readonly IFixedKOService? _fixedKo;

    public BountyService(
        ITournamentRepository tournaments,
        IPKOService pko,
        IMysteryBountyService? mystery = null,
        IFixedKOService? fixedKo = null)
    {
        _tournaments = tournaments;
        _pko = pko;
        _mystery = mystery;
        _fixedKo = fixedKo;
    }

    public async Task<BountyAwardResult> AwardOnEliminationAsync(
        int tournamentId,
        int eliminatedPlayerId,
        int? eliminatorPlayerId,
        CancellationToken ct = default)
    {
        var tournament = await _tournaments.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException($"Tournament {tournamentId} not found.");

        // When a player id appears more than once, FirstOrDefault takes the first entry.
        var eliminated = tournament.TournamentPlayers.FirstOrDefault(tp => tp.PlayerId == eliminatedPlayerId)
            ?? throw new InvalidOperationException($"Player {eliminatedPlayerId} not found in tournament.");

        if (eliminated.IsEliminated)
            throw new InvalidOperationException($"Player {eliminatedPlayerId} is already eliminated.");

        // Captured before zeroing so every result can report what the eliminated player held.
        var committedBounty = eliminated.CurrentBounty;
        eliminated.IsEliminated = true;
        eliminated.CurrentBounty = 0m;

        if (!IsBountyFormat(tournament.Format))
        {
            await _tournaments.UpdateAsync(tournament, ct);
            return new BountyAwardResult(0m, 0m, 0m, committedBounty);
        }

        if (tournament.Format.HasFlag(TournamentFormat.Mystery))
        {
            // No mystery service wired (unit tests, headless paths) →
            // record the elimination but award nothing. Calling the
            // draw with a null mystery would throw at first prize.
            if (_mystery is null)
            {
                await _tournaments.UpdateAsync(tournament, ct);
                return new BountyAwardResult(0m, 0m, 0m, committedBounty);
            }
            // With no eliminator the draw is still made and receives a null eliminator id.
            if (eliminatorPlayerId.HasValue)
            {
                var eliminator = tournament.TournamentPlayers.FirstOrDefault(tp => tp.PlayerId == eliminatorPlayerId.Value);
                if (eliminator is null || eliminator.IsEliminated)
                    throw new InvalidOperationException($"Eliminator {eliminatorPlayerId} is not eligible to win a Mystery bounty.");
            }
            var draw = await _mystery.DrawForEliminationAsync(tournament, eliminatedPlayerId, eliminatorPlayerId, ct);
            await _tournaments.UpdateAsync(tournament, ct);
            return new BountyAwardResult(draw.DrawnAmount, 0m, 0m, committedBounty) { Mystery = draw };
        }

        // Without an eliminator in FixedKO or PKO formats, the bounty is zeroed and nobody
        // collects it.
        if (!eliminatorPlayerId.HasValue)
        {
            await _tournaments.UpdateAsync(tournament, ct);
            return new BountyAwardResult(0m, 0m, 0m, committedBounty);
        }

        var eliminator2 = tournament.TournamentPlayers.FirstOrDefault(tp => tp.PlayerId == eliminatorPlayerId.Value)
            ?? throw new InvalidOperationException($"Eliminator {eliminatorPlayerId} not found in tournament.");

        if (eliminator2.IsEliminated)
            throw new InvalidOperationException($"Eliminator {eliminatorPlayerId} has been eliminated and cannot receive a bounty.");

        // The eliminated player's whole bounty is paid out as cash; the
        // eliminator's own bounty stays unchanged.
        if (tournament.Format.HasFlag(TournamentFormat.FixedKO))
        {
            // With no FixedKO handler the cash equals the committed bounty, e.g. a bounty of 25
            // pays 25.
            var pot = _fixedKo?.AwardFixedBounty(committedBounty) ?? committedBounty;
            await _tournaments.UpdateAsync(tournament, ct);
            return new BountyAwardResult(pot, 0m, eliminator2.CurrentBounty, committedBounty);
        }

        // Only the eliminator's bounty is written back from the calculation; the eliminated
        // player's is already 0.
        var result = _pko.CalculateElimination(committedBounty, eliminator2.CurrentBounty);
        eliminator2.CurrentBounty = result.EliminatorNewBounty;
        await _tournaments.UpdateAsync(tournament, ct);
        return new BountyAwardResult(
            result.CashAwarded,
            result.BountyAdded,
            result.EliminatorNewBounty,
            committedBounty);
    }

    /// <summary>
    /// HasFlag is true when the flag bit is set in a combined value, so mixed formats count as
    /// bounty formats.
    /// </summary>
    private static bool IsBountyFormat(TournamentFormat format) =>
        format.HasFlag(TournamentFormat.FixedKO) ||
        format.HasFlag(TournamentFormat.PKO) ||
        format.HasFlag(TournamentFormat.Mystery);
}
