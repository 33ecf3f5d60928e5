/*
 * Reads a tournament's players and its mystery bounty envelopes from the injected database
 * context, filtering each by tournament id and returning read-only lists.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using Microsoft.EntityFrameworkCore;

namespace GarriRo.Infrastructure.Persistence.Repositories;

/// <summary>
/// Tournament roster + mystery envelopes 표준 query helper. roster·MB 조회
/// 를 이 1 곳으로 박아서 .ToListAsync query shape 중복을 제거한다.
/// </summary>
public sealed class TournamentRosterReader : ITournamentRosterReader
{
    private readonly GarriRoDbContext _db;

    public TournamentRosterReader(GarriRoDbContext ctx) => _db = ctx;

    public async Task<IReadOnlyList<TournamentPlayer>> GetRosterAsync(
        int tournamentId, CancellationToken ct = default)
    {
        // AsNoTracking returns detached entities, so edits to them are not saved through this
        // context; no ordering is applied.
        return await _db.TournamentPlayers.AsNoTracking()
            .Where(p => p.TournamentId == tournamentId)
            .ToListAsync(ct);
    }

    public async Task<IReadOnlyList<MysteryBounty>> GetMysteryEnvelopesAsync(
        int tournamentId, CancellationToken ct = default)
    {
        // Envelopes come back sorted by ascending Position; an unknown tournament id gives an
        // empty list.
        return await _db.MysteryBounties.AsNoTracking()
            .Where(m => m.TournamentId == tournamentId)
            .OrderBy(m => m.Position)
            .ToListAsync(ct);
    }
}
