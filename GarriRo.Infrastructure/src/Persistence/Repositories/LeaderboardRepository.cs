/*
 * Reads and rewrites the leaderboard entries for one period, and stores the scoring formula, all
 * through one shared EF Core context. Replacing a period marks its old rows deleted and the new
 * ones added, then writes both in one SaveChangesAsync call.
 */
namespace GarriRo.Infrastructure.Persistence.Repositories;

using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

public class LeaderboardRepository : ILeaderboardRepository
{
    private readonly GarriRoDbContext _context;

    public LeaderboardRepository(GarriRoDbContext ctx)
    {
        _context = ctx;
    }

    public Task<List<LeaderboardEntry>> GetByPeriodAsync(
        LeaderboardPeriod period,
        CancellationToken ct = default)
    {
        // The enum is compared as its int value, and rows come back in ascending Rank order.
        return _context.LeaderboardEntries
            .Where(e => (int)e.Period == (int)period)
            .OrderBy(e => e.Rank)
            .ToListAsync(ct);
    }

    public async Task ReplacePeriodAsync(
        LeaderboardPeriod period,
        IEnumerable<LeaderboardEntry> entries,
        CancellationToken ct = default)
    {
        // The query is enumerated here, loading the period's rows and marking them deleted;
        // nothing is written until the save below.
        _context.LeaderboardEntries.RemoveRange(
            _context.LeaderboardEntries.Where(e => (int)e.Period == (int)period));

        await _context.LeaderboardEntries.AddRangeAsync(entries, ct);
        await _context.SaveChangesAsync(ct);
    }

    public Task<LeaderboardFormula?> GetActiveFormulaAsync(CancellationToken ct = default)
    {
        // No ordering is applied, so with several active formulas the row returned is whichever
        // comes first; it is null when none is active.
        return _context.LeaderboardFormulas.FirstOrDefaultAsync(f => f.IsActive, ct);
    }

    public async Task SaveFormulaAsync(LeaderboardFormula formula, CancellationToken ct = default)
    {
        // An Id of 0 means the formula has not been stored yet, so it is inserted; any other Id
        // updates the row with that key.
        if (formula.Id == 0)
            _context.LeaderboardFormulas.Add(formula);
        else
            _context.LeaderboardFormulas.Update(formula);

        await _context.SaveChangesAsync(ct);
    }
}
