/*
 * Checks whether a tournament player may rebuy and, if so, reinstates and seats them. RebuyAsync
 * first runs CheckEligibilityAsync and then reloads the tournament. It updates the player's
 * counters and saves the tournament before it looks for a seat. The optional history recorder gets
 * an event only after the chosen table has been saved.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Rebuy handling. The buy-in amount plus fees is added to the player's BuyInPaid,
/// and the player is seated at the first open seat.
/// </summary>
public class RebuyService : IRebuyService
{
    private readonly ITournamentRepository _tournaments;
    private readonly ITableRepository _tableRepo;
    /// <summary>
    /// When null, no rebuy history events are written.
    /// </summary>
    private readonly IHandHistoryRecorder? _history;

    public RebuyService(ITournamentRepository tournaments, ITableRepository tableRepo, IHandHistoryRecorder? history = null)
    {
        _tournaments = tournaments;
        _tableRepo = tableRepo;
        _history = history;
    }

    /// <summary>
    /// Returns every separate check plus one reason, taken from the first failing check in this
    /// order: format, status, elimination, rebuy cap, seat. For example, an eliminated player in a
    /// running rebuy tournament with MaxRebuys 2 and RebuyCount 2 gets underMax false and "Rebuys
    /// exhausted (2/2).".
    /// </summary>
    public async Task<RebuyEligibility> CheckEligibilityAsync(int tournamentId, int playerId,
        CancellationToken ct = default)
    {
        var t = await _tournaments.GetByIdAsync(tournamentId, ct);
        if (t is null)
        {
            return new RebuyEligibility(false, false, false, false, false, 0, 0, false,
                "Tournament not found.");
        }

        // Rebuys are allowed only when the format has the Rebuy or ReEntry flag.
        var formatAllowsRebuy = t.Format.HasFlag(TournamentFormat.Rebuy) ||
                     t.Format.HasFlag(TournamentFormat.ReEntry);
        var inProgress = t.Status is TournamentStatus.Running or TournamentStatus.Paused;
        var player = t.TournamentPlayers.FirstOrDefault(p => p.PlayerId == playerId);
        if (player is null)
        {
            return new RebuyEligibility(false, formatAllowsRebuy, inProgress, false, false, 0,
                t.MaxRebuys, false, "Player is not in this tournament.");
        }

        var isOut = player.IsEliminated;
        // A MaxRebuys of zero means no cap. Otherwise the count must stay below it, so a cap of 3
        // allows rebuys at counts 0, 1 and 2.
        var underMax = t.MaxRebuys == 0 || player.RebuyCount < t.MaxRebuys;

        var tables = await _tableRepo.GetByTournamentAsync(tournamentId, ct);
        // A seat counts as free when its PlayerId is null on an Open table, which is the same test
        // RebuyAsync uses when it places the player.
        var seatAvailable = tables.Any(static c => c.Status == TableStatus.Open && c.Seats.Any(static s => s.PlayerId is null));

        var ok = formatAllowsRebuy && inProgress && isOut && underMax && seatAvailable;
        string? reason = null;
        if (!ok)
        {
            if (!formatAllowsRebuy)
            {
                reason = "Tournament format does not allow rebuys.";
            }
            else if (!inProgress)
            {
                reason = "Tournament is not in progress.";
            }
            else if (!isOut)
            {
                reason = "Player is not eliminated.";
            }
            else if (!underMax)
            {
                reason = $"Rebuys exhausted ({player.RebuyCount}/{t.MaxRebuys}).";
            }
            else if (!seatAvailable)
            {
                reason = "No available seats.";
            }
        }

        return new RebuyEligibility(ok, formatAllowsRebuy, inProgress, isOut, underMax,
            player.RebuyCount, t.MaxRebuys, seatAvailable, reason);
    }

    public async Task<RebuyResult> RebuyAsync(int tournamentId, int playerId,
        CancellationToken ct = default)
    {
        var eligibility = await CheckEligibilityAsync(tournamentId, playerId, ct);
        if (!eligibility.IsEligible)
        {
            throw new InvalidOperationException(eligibility.Reason ?? "Rebuy not allowed.");
        }

        var t = await _tournaments.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException("Tournament not found.");
        // First cannot come up empty here in the normal case, because eligibility has just found
        // this player in the tournament.
        var player = t.TournamentPlayers.First(p => p.PlayerId == playerId);

        player.IsEliminated = false;
        // The bounty is reset to the tournament's initial value rather than kept from before
        // elimination.
        player.CurrentBounty = TournamentService.ComputeInitialBounty(t);
        player.RebuyCount += 1;
        // Each rebuy charges the full buy-in plus fees, so an amount of 100 with fees of 10 adds
        // 110.
        player.BuyInPaid += t.BuyInAmount + t.BuyInFees;

        await _tournaments.UpdateAsync(t, ct);

        // Find an open seat across the tournament's open tables.
        var tables = (await _tableRepo.GetByTournamentAsync(tournamentId, ct)).Where(static c => c.Status == TableStatus.Open);
        // Tables are tried in case-insensitive name order and seats in seat-number order, so the
        // player always gets the lowest free seat at the first such table.
        foreach (var table in tables.OrderBy(static c => c.Name, StringComparer.OrdinalIgnoreCase).ToList())
        {
            var open = table.Seats.OrderBy(static s => s.SeatNumber)
                .FirstOrDefault(static s => s.PlayerId is null);
            if (open is null)
            {
                continue;
            }

            open.PlayerId = playerId;
            // A StartingStack of zero or less falls back to 10,000 chips.
            open.Stack = t.StartingStack > 0 ? t.StartingStack : 10_000;
            await _tableRepo.SaveAsync(table, ct);
            // The history is a record only: failing to write it must not undo the rebuy.
            try
            {
                // Cancellation is not swallowed, so a cancelled token here ends the call with no
                // result even though the seat is already saved.
                if (_history is not null)
                    await _history.RecordAsync(new HandHistoryEvent
                    {
                        TournamentId = tournamentId,
                        Type = HandHistoryEventTypes.Rebuy,
                        PlayerId = playerId,
                        Amount = t.BuyInAmount + t.BuyInFees,
                    }, ct);
            }
            catch (Exception ex) when (ex is not OperationCanceledException) { }
            return new RebuyResult(table.Id, open.SeatNumber, player.RebuyCount,
                player.BuyInPaid, player.CurrentBounty);
        }

        // Reached only when no open table has a free seat at the time of this second lookup.
        throw new InvalidOperationException("No available seat found.");
    }
}
