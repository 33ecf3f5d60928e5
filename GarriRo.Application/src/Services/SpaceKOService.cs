/*
 * Draws a random gift for a player's tournament elimination and stores the draw as an assignment.
 * DrawGiftForEliminationAsync first reuses any stored assignment for the elimination. It then
 * builds a pool of active gifts for each rarity, filtered against already assigned gifts when the
 * tournament's unique-per-player flag is set. PickRarity chooses a rarity by weight among the
 * non-empty pools, and a gift is then picked uniformly from that pool and saved. Both random steps
 * use the same injected generator, so a seeded Random makes the whole draw repeatable.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class SpaceKOService : ISpaceKOService
{
    private readonly ISpaceKORepository _repo;
    private readonly ITournamentRepository _tournaments;
    private readonly Random _rng;

    public SpaceKOService(ISpaceKORepository repo, ITournamentRepository tournaments, Random? rng = null)
    {
        _repo = repo;
        _tournaments = tournaments;
        _rng = rng ?? Random.Shared;
    }

    public SpaceKORarityWeights DefaultWeights => SpaceKORarityWeights.Default;

    public async Task<SpaceKOAssignment?> DrawGiftForEliminationAsync(
        int tournamentId,
        int eliminationId,
        int playerId,
        CancellationToken ct = default)
    {
        var assignments = await _repo.GetAssignmentsAsync(tournamentId, ct);
        // Returning the stored assignment means repeated calls for the same elimination never draw
        // a second gift.
        var existing = assignments.FirstOrDefault(a => a.EliminationId == eliminationId);
        if (existing is not null)
            return existing;

        var tournament = await _tournaments.GetByIdAsync(tournamentId, default);
        if (tournament is null)
            return null;

        var unique = tournament.SpaceKOUniquePerPlayer;
        // Under the unique rule, a player who already holds a gift in this tournament gets null.
        if (unique && await _repo.HasPlayerReceivedGiftAsync(tournamentId, playerId, ct))
            return null;

        var usedIds = unique
            ? await _repo.GetAssignedGiftIdsAsync(tournamentId, ct)
            : new HashSet<int>();

        // Every rarity value gets an entry, even an empty list, because PickRarity indexes
        // byRarity by each enum value.
        var byRarity = new Dictionary<SpaceKORarity, List<SpaceKOGift>>();
        foreach (SpaceKORarity r in Enum.GetValues(typeof(SpaceKORarity)))
        {
            var gifts = await _repo.GetActiveGiftsByRarityAsync(r, ct);
            if (unique)
                gifts = gifts.Where(g => !usedIds.Contains(g.Id)).ToList();
            byRarity[r] = gifts;
        }

        var rarity = PickRarity(DefaultWeights, byRarity);
        if (rarity is null)
            return null;

        var pool = byRarity[rarity.Value];
        // The pool cannot be empty here, because PickRarity skips rarities that have no gifts.
        var gift = pool[_rng.Next(pool.Count)];

        var assignment = new SpaceKOAssignment
        {
            TournamentId = tournamentId,
            EliminationId = eliminationId,
            GiftId = gift.Id,
            PlayerId = playerId,
            RevealedAt = DateTime.UtcNow,
            Gift = gift
        };

        await _repo.SaveAssignmentAsync(assignment, ct);
        return assignment;
    }

    /// <summary>
    /// Works as a weighted roulette over rarities that have a positive weight and at least one
    /// gift, and returns null when none qualify. For example, with weights 3 and 1 the total is 4:
    /// a roll of 2.5 picks the first rarity, and a roll of 3.5 picks the second.
    /// </summary>
    internal SpaceKORarity? PickRarity(
        SpaceKORarityWeights weights,
        IReadOnlyDictionary<SpaceKORarity, List<SpaceKOGift>> byRarity)
    {
        var candidates = new List<(SpaceKORarity Rarity, double Weight)>(4);
        double total = 0.0;
        foreach (SpaceKORarity r in Enum.GetValues(typeof(SpaceKORarity)))
        {
            var w = weights.For(r);
            if (w <= 0) continue;
            if (byRarity[r].Count == 0) continue;
            candidates.Add((r, w));
            total += w;
        }

        if (candidates.Count == 0)
            return null;

        var roll = _rng.NextDouble() * total;
        double running = 0.0;
        foreach (var (rarity, w) in candidates)
        {
            running += w;
            if (roll < running)
                return rarity;
        }

        // This is reached only if floating-point rounding leaves the roll at or above the final
        // running sum.
        return candidates[^1].Rarity;
    }
}
