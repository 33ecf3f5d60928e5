/*
 * Turns a finished points tournament into finishing positions and point totals.
 * ComputeFinalPositions ranks confirmed players from the elimination log. Award then writes each
 * ranked player's FinishPosition and PointsEarned from the tournament's prize distribution.
 * ParsePointsStructure reads a place-to-points table from JSON. Inconsistent tournament state
 * surfaces as PointsFinalizationException, which Award lets through.
 */
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using System.Text.Json;
namespace GarriRo.Application.Services;

public static class PointsAwardService
{
    /// <summary>
    /// Expects a JSON array like [{"Place":1,"Points":50},{"Place":2,"Points":30}], which gives
    /// {1:50, 2:30}; places below 1 are dropped, a repeated place keeps its last value, and null,
    /// blank or malformed JSON yields an empty map.
    /// </summary>
    public static Dictionary<int, int> ParsePointsStructure(string? json)
    {
        Dictionary<int, int> result = new();

        if (string.IsNullOrWhiteSpace(json))
        {
            return result;
        }

        try
        {
            List<PointsEntry>? entries = JsonSerializer.Deserialize<List<PointsEntry>>(json);
            if (entries is not null)
            {
                foreach (PointsEntry entry in entries)
                {
                    if (entry.Place >= 1)
                    {
                        result[entry.Place] = entry.Points;
                    }
                }
            }
        }
        catch
        {
            // Structure JSON invalide : pas de points.
        }

        return result;
    }

    /// <summary>
    /// Maps each confirmed player's id to a 1-based finish position; it throws
    /// PointsFinalizationException unless there is at least one entrant, exactly one survivor,
    /// distinct player ids and an elimination record for every eliminated entrant.
    /// </summary>
    public static Dictionary<int, int> ComputeFinalPositions(IEnumerable<TournamentPlayer> players, IReadOnlyList<Elimination> eliminations)
    {
        List<TournamentPlayer> entrants = players.Where(player => player.RegistrationStatus == RegistrationStatus.Confirmed).ToList();
        Dictionary<int, int> positions = new();
        int count = entrants.Count;

        if (count == 0)
        {
            throw new PointsFinalizationException(Localization.PointsFinalization_NoPlayers);
        }

        int survivorCount = entrants.Count(player => !player.IsEliminated);
        if (survivorCount != 1)
        {
            throw new PointsFinalizationException(Localization.PointsFinalization_NotSingleSurvivor, survivorCount);
        }

        int uniquePlayerCount = entrants.Select(player => player.PlayerId).Distinct().Count();
        if (uniquePlayerCount != count)
        {
            throw new PointsFinalizationException(Localization.PointsFinalization_MissingPlayerIdentity);
        }

        // A player eliminated more than once keeps only the latest record; the tuples compare by
        // timestamp first, then by elimination id as a tie-break.
        Dictionary<int, (DateTime Time, int Id)> eliminationByPlayer = eliminations
            .GroupBy(elimination => elimination.EliminatedPlayerId)
            .ToDictionary(group => group.Key, group => group.Select(elimination => (elimination.Timestamp, elimination.Id)).Max());

        if (entrants.Any(player => player.IsEliminated && !eliminationByPlayer.ContainsKey(player.PlayerId)))
        {
            throw new PointsFinalizationException(Localization.PointsFinalization_MissingPlayerIdentity);
        }

        List<TournamentPlayer> ranking = entrants
            .Where(player => player.IsEliminated && eliminationByPlayer.ContainsKey(player.PlayerId))
            .OrderBy(player => eliminationByPlayer[player.PlayerId])
            .ToList();

        // The earliest elimination gets the last place: with 4 entrants eliminated at 10:00, 10:05
        // and 10:10, the positions are 4, 3 and 2.
        for (int i = 0; i < ranking.Count; i++)
        {
            positions[ranking[i].PlayerId] = count - i;
        }

        // The survivor check above means this loop runs once and gives position 1.
        foreach (TournamentPlayer survivor in entrants.Where(player => !player.IsEliminated))
        {
            positions[survivor.PlayerId] = 1;
        }

        return positions;
    }

    /// <summary>
    /// Returns how many players got more than zero points; non-points tournaments and
    /// RankedWithoutFinalTable formats are left unchanged and return 0.
    /// </summary>
    public static int Award(Tournament tournament, IReadOnlyList<Elimination> eliminations)
    {
        if (tournament.RewardType is not RewardType.Points)
        {
            return 0;
        }

        if (tournament.Format.HasFlag(TournamentFormat.RankedWithoutFinalTable))
        {
            return 0;
        }

        Dictionary<int, int> positions = ComputeFinalPositions(tournament.TournamentPlayers, eliminations);
        PrizeDistribution distribution = PrizeDistributionCalculator.ForTournament(tournament, positions.Count, 0m);
        int awarded = 0;

        // Players with no position, such as unconfirmed registrations, keep their current
        // FinishPosition and PointsEarned.
        foreach (TournamentPlayer player in tournament.TournamentPlayers)
        {
            if (positions.TryGetValue(player.PlayerId, out int position))
            {
                player.FinishPosition = position;
                // A null amount becomes 0 points, and the int cast truncates a fractional amount,
                // so 12.7 becomes 12.
                player.PointsEarned = (int)distribution.AmountFor(position).GetValueOrDefault();
                if (player.PointsEarned > 0)
                {
                    awarded++;
                }
            }
        }

        return awarded;
    }

    private sealed record PointsEntry(int Place, int Points);
}
