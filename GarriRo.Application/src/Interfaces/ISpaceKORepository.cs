/*
 * Storage contract for SpaceKO gifts and their per-tournament assignments. Gift methods list all
 * gifts or the active gifts of one rarity, and fetch, save or delete a gift by id. Assignment
 * methods list a tournament's assignments, return its assigned gift ids as a set, check whether a
 * player already received a gift, and save an assignment.
 */
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

public interface ISpaceKORepository
{
    Task<List<SpaceKOGift>> GetAllGiftsAsync(CancellationToken ct = default);
    Task<List<SpaceKOGift>> GetActiveGiftsByRarityAsync(SpaceKORarity rarity, CancellationToken ct = default);
    Task<SpaceKOGift?> GetGiftByIdAsync(int id, CancellationToken ct = default);
    Task SaveGiftAsync(SpaceKOGift gift, CancellationToken ct = default);
    Task DeleteGiftAsync(int id, CancellationToken ct = default);

    Task<List<SpaceKOAssignment>> GetAssignmentsAsync(int tournamentId, CancellationToken ct = default);
    Task<HashSet<int>> GetAssignedGiftIdsAsync(int tournamentId, CancellationToken ct = default);
    Task<bool> HasPlayerReceivedGiftAsync(int tournamentId, int playerId, CancellationToken ct = default);
    Task SaveAssignmentAsync(SpaceKOAssignment assignment, CancellationToken ct = default);
}
