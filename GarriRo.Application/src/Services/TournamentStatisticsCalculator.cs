using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarriRo.Application.Services;

/// <summary>
/// Computes figures settled from saved data — the statistics panel and its player
/// progression. Pure: everything it reads comes in as a parameter, nothing touches the
/// database or the running clock.
/// </summary>
public static class TournamentStatisticsCalculator
{
    /// <summary>
    /// The statistics figures «как есть». Everything <c>TournamentFigures</c> carries that
    /// the raw data settles is resolved here.
    /// </summary>
    public static TournamentFigures Compute(
        Tournament tournament,
        IReadOnlyList<TournamentPlayer>? roster,
        IReadOnlyList<TournamentTable>? tables,
        IReadOnlyList<Elimination>? eliminations,
        ClockReading clock)
    {
        ArgumentNullException.ThrowIfNull(tournament);
        // A null roster falls back to the tournament's own players; an empty list passed in is
        // used as given and does not fall back.
        var players = roster ?? tournament.TournamentPlayers.ToList();
        tables ??= Array.Empty<TournamentTable>();
        eliminations ??= Array.Empty<Elimination>();

        var headcount = TournamentHeadcount.Of(players, eliminations.Count);
        // A table counts only when open and holding at least one player, so open empty tables add
        // nothing to either figure.
        var openTables = tables.Where(t => t.Status == TableStatus.Open && t.OccupiedCount > 0).ToList();
        var avgStack = headcount.AverageStack(tournament.StartingStack);

        // Progression is built from every elimination passed in; headcount receives only their
        // count.
        var (progressionState, progression) = BuildProgression(eliminations);
        return new TournamentFigures(
            tournament.Id,
            tournament.Name,
            tournament.Status,
            headcount,
            OpenTables: openTables.Count,
            SeatedPlayers: openTables.Sum(t => t.OccupiedCount),
            PrizePool: headcount.PrizePool(tournament),
            AverageStack: avgStack,
            Clock: clock,
            ProgressionState: progressionState,
            Progression: progression);
    }

    /// <summary>The clock's blind pair for display; an ante is shown when set.</summary>
    public static string FormatBlinds(ClockReading clock) =>
        clock.Ante > 0
            ? $"{clock.SmallBlind}/{clock.BigBlind} ({clock.Ante})"
            : $"{clock.SmallBlind}/{clock.BigBlind}";

    private static (ProgressionState State, IReadOnlyList<ProgressionPoint> Points) BuildProgression(
        IReadOnlyList<Elimination> eliminations)
    {
        // No eliminations yields an empty list with its own state, so the graph can tell "nothing
        // yet" from "ranks missing".
        if (eliminations.Count == 0)
        {
            return (ProgressionState.NoEliminations, Array.Empty<ProgressionPoint>());
        }

        // One elimination with a rank of zero or below withholds the whole progression rather than
        // plotting a partial line.
        if (eliminations.Any(e => e.FinalRank <= 0))
        {
            return (ProgressionState.RankNotRecorded, Array.Empty<ProgressionPoint>());
        }

        var points = new List<ProgressionPoint>(eliminations.Count);
        var eliminationNumber = 0;
        // Ordering by timestamp then Id makes numbering stable when two eliminations share a
        // timestamp.
        foreach (var elimination in eliminations
                     .OrderBy(e => e.Timestamp)
                     .ThenBy(e => e.Id))
        {
            eliminationNumber++;
            points.Add(new ProgressionPoint(
                eliminationNumber,
                elimination.Timestamp,
                // FinalRank is the eliminated player's finish position, so exactly
                // FinalRank - 1 players are still in contention after it.
                elimination.FinalRank - 1));
        }

        return (ProgressionState.Available, points);
    }
}
