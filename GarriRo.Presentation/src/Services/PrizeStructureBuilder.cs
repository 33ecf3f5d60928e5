using System.Text.Json;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Builds the <c>PrizeStructure</c> JSON of a tournament published on the club site from the
/// figures the app computes itself: the prize pool of <see cref="TournamentFinances"/> and the
/// place awards of <see cref="PrizeDistributionCalculator"/>.
/// </summary>
/// <remarks>
/// Shape (snake_case, like the blinds summary sent beside it):
/// <code>
/// { "unit": "money" | "points", "players": 10, "entries": 12, "prize_pool": 1080.00,
///   "bounty_pool": 0, "paid_places": 2,
///   "places": [ { "place": 1, "amount": 702.00, "percentage": 65.0 }, ... ] }
/// </code>
/// Paid places follow the number of players and the money pool the number of entries (players
/// plus rebuys), as on the tournament screen. Money amounts are euros with two decimals; points
/// are whole numbers.
/// </remarks>
public static class PrizeStructureBuilder
{
    private static readonly JsonSerializerOptions Json = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
    };

    /// <summary>
    /// The prize structure for <paramref name="currentPlayers"/> players and
    /// <paramref name="totalEntries"/> paid entries; null when nothing is paid yet (no player, or a
    /// money tournament without a prize pool).
    /// </summary>
    public static JsonElement? Build(Tournament t, int currentPlayers, int totalEntries)
    {
        ArgumentNullException.ThrowIfNull(t);
        var players = Math.Max(0, currentPlayers);
        var entries = Math.Max(players, totalEntries);
        if (players == 0) return null;

        var finances = TournamentFinances.For(t, entries);
        var distribution = PrizeDistributionCalculator.ForTournament(t, players, finances.PrizePool);
        if (distribution.Places.Count == 0) return null;

        var isPoints = distribution.Unit == RewardType.Points;
        var structure = new PrizeStructureDto(
            Unit: isPoints ? "points" : "money",
            Players: players,
            Entries: entries,
            PrizePool: distribution.Pool,
            BountyPool: isPoints ? 0m : finances.BountyPool,
            PaidPlaces: distribution.Places.Count,
            Places: distribution.Places
                .Select(p => new PlaceDto(p.Place, p.Amount, p.Percentage))
                .ToList());

        return JsonSerializer.SerializeToElement(structure, Json);
    }

    private sealed record PrizeStructureDto(
        string Unit, int Players, int Entries, decimal PrizePool, decimal BountyPool, int PaidPlaces,
        IReadOnlyList<PlaceDto> Places);

    private sealed record PlaceDto(int Place, decimal Amount, decimal Percentage);
}
