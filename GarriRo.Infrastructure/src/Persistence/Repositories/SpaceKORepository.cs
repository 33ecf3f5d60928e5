/*
 * Reads and writes SpaceKO gifts and their per-tournament assignments through one injected EF Core
 * context. Both save methods choose insert or update by whether Id is 0, then commit at once with
 * SaveChangesAsync, so each call is its own unit of work. Assignment queries are all scoped to a
 * single tournament id.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class SpaceKORepository : ISpaceKORepository
{
    private readonly GarriRoDbContext _context;

    public SpaceKORepository(GarriRoDbContext ctx) { _context = ctx; }

    /// <summary>
    /// Sorted by rarity, then by name within each rarity.
    /// </summary>
    public Task<List<SpaceKOGift>> GetAllGiftsAsync(CancellationToken ct = default)
        => _context.SpaceKOGifts.OrderBy(g => g.Rarity).ThenBy(g => g.Name).ToListAsync(ct);

    public Task<List<SpaceKOGift>> GetActiveGiftsByRarityAsync(SpaceKORarity rarity, CancellationToken ct = default)
        => _context.SpaceKOGifts.Where(g => g.IsActive && (int)g.Rarity == (int)rarity).ToListAsync(ct);

    public Task<SpaceKOGift?> GetGiftByIdAsync(int id, CancellationToken ct = default)
        => _context.SpaceKOGifts.FirstOrDefaultAsync(g => g.Id == id, ct);

    public async Task SaveGiftAsync(SpaceKOGift gift, CancellationToken ct = default)
    {
        // An Id of 0 marks an unsaved gift, which is inserted; any other Id, such as 5, is
        // attached as modified, so all its columns are written.
        if (gift.Id == 0) _context.SpaceKOGifts.Add(gift);
        else _context.SpaceKOGifts.Update(gift);
        await _context.SaveChangesAsync(ct);
    }

    public async Task DeleteGiftAsync(int id, CancellationToken ct = default)
    {
        var gift = await _context.SpaceKOGifts.FirstOrDefaultAsync(g => g.Id == id, ct);
        // An unknown id is a no-op and skips saving.
        if (gift != null)
        {
            _context.SpaceKOGifts.Remove(gift);
            await _context.SaveChangesAsync(ct);
        }
    }

    /// <summary>
    /// Gift is loaded with each assignment so callers can read gift details without another query;
    /// results come in reveal order.
    /// </summary>
    public Task<List<SpaceKOAssignment>> GetAssignmentsAsync(int tournamentId, CancellationToken ct = default)
        => _context.SpaceKOAssignments
            .Include(a => a.Gift)
            .Where(a => a.TournamentId == tournamentId)
            .OrderBy(a => a.RevealedAt)
            .ToListAsync(ct);

    public async Task<HashSet<int>> GetAssignedGiftIdsAsync(int tournamentId, CancellationToken ct = default)
    {
        var ids = await _context.SpaceKOAssignments
            .Where(a => a.TournamentId == tournamentId)
            .Select(a => a.GiftId)
            .ToListAsync(ct);
        // The set drops duplicate gift ids and gives fast membership checks.
        return ids.ToHashSet();
    }

    public Task<bool> HasPlayerReceivedGiftAsync(int tournamentId, int playerId, CancellationToken ct = default)
        => _context.SpaceKOAssignments.AnyAsync(
            a => a.TournamentId == tournamentId && a.PlayerId == playerId, ct);

    public async Task SaveAssignmentAsync(SpaceKOAssignment assignment, CancellationToken ct = default)
    {
        // Same Id-0 insert-or-update rule as SaveGiftAsync.
        if (assignment.Id == 0) _context.SpaceKOAssignments.Add(assignment);
        else _context.SpaceKOAssignments.Update(assignment);
        await _context.SaveChangesAsync(ct);
    }
}
