/*
 * Keeps the mystery bounty envelopes of a tournament, read back in Position order. ReplaceAsync
 * swaps the whole set, and ResetDrawsAsync clears only the draw results. Because every method
 * shares one context, envelopes loaded by GetByTournamentAsync stay tracked, and SaveChangesAsync
 * persists edits made to them.
 */
namespace GarriRo.Infrastructure.Persistence.Repositories;

using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

public class MysteryBountyRepository : IMysteryBountyRepository
{
    private readonly GarriRoDbContext _context;

    public MysteryBountyRepository(GarriRoDbContext context)
    {
        _context = context;
    }

    public Task<List<MysteryBounty>> GetByTournamentAsync(
        int tournamentId,
        CancellationToken ct = default)
    {
        return _context.MysteryBounties
            .Where(b => b.TournamentId == tournamentId)
            .OrderBy(b => b.Position)
            .ToListAsync(ct);
    }

    public async Task ReplaceAsync(
        int tournamentId,
        IReadOnlyList<MysteryBounty> envelopes,
        CancellationToken ct = default)
    {
        // The old rows are loaded first so the context tracks them and can mark them deleted.
        var existing = await _context.MysteryBounties
            .Where(b => b.TournamentId == tournamentId)
            .ToListAsync(ct);
        _context.MysteryBounties.RemoveRange(existing);
        foreach (var env in envelopes)
        {
            // Each envelope's TournamentId is overwritten in place, so whatever value the caller
            // set is ignored.
            env.TournamentId = tournamentId;
            _context.MysteryBounties.Add(env);
        }
        await _context.SaveChangesAsync(ct);
    }

    /// <summary>
    /// Writes pending edits on tracked envelopes, for example ones changed after
    /// GetByTournamentAsync.
    /// </summary>
    public Task SaveChangesAsync(CancellationToken ct = default)
        => _context.SaveChangesAsync(ct);

    public async Task ResetDrawsAsync(int tournamentId, CancellationToken ct = default)
    {
        // Clearing these three fields returns each envelope to the undrawn state while Position is
        // kept. With no envelopes, the save has nothing to write.
        var existing = await GetByTournamentAsync(tournamentId, ct);
        foreach (var env in existing)
        {
            env.DrawnAt = null;
            env.WonByPlayerId = null;
            env.EliminatedPlayerId = null;
        }
        await _context.SaveChangesAsync(ct);
    }
}
