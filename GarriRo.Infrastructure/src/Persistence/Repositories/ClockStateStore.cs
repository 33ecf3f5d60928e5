/*
 * Stores and reloads a tournament's clock state, one row per tournament id. Each call opens its
 * own DI scope and resolves a fresh GarriRoDbContext, so no entity stays tracked between calls and
 * the context is disposed when the call ends. SaveAsync inserts or updates the row, and LoadAsync
 * returns a detached copy or null.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public sealed class ClockStateStore : IClockStateStore
{
    private readonly IServiceScopeFactory _scopes;

    public ClockStateStore(IServiceScopeFactory scopes) => _scopes = scopes;

    public async Task SaveAsync(TournamentClockState state, CancellationToken ct = default)
    {
        using var scope = _scopes.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<GarriRoDbContext>();
        // A state whose tournament id has no tournament row is dropped silently, with no error and
        // no write.
        var exists = await db.Tournaments.AsNoTracking().AnyAsync(t => t.Id == state.TournamentId, ct);
        if (!exists) return;
        var existing = await db.TournamentClockStates
            .FirstOrDefaultAsync(s => s.TournamentId == state.TournamentId, ct);
        if (existing is null)
        {
            existing = new TournamentClockState { TournamentId = state.TournamentId };
            db.TournamentClockStates.Add(existing);
        }
        // Values are copied onto the tracked or newly added entity rather than attaching the
        // caller's object, so the caller's instance never becomes tracked by this context.
        existing.LevelIndex = state.LevelIndex;
        existing.RemainingMilliseconds = state.RemainingMilliseconds;
        existing.HasStarted = state.HasStarted;
        existing.IsPaused = state.IsPaused;
        existing.SavedAtUtc = state.SavedAtUtc;
        await db.SaveChangesAsync(ct);
    }

    public async Task<TournamentClockState?> LoadAsync(int tournamentId, CancellationToken ct = default)
    {
        using var scope = _scopes.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<GarriRoDbContext>();
        // Without tracking, changes to the returned object are not saved unless it is passed back
        // through SaveAsync.
        return await db.TournamentClockStates
            .AsNoTracking()
            .FirstOrDefaultAsync(s => s.TournamentId == tournamentId, ct);
    }
}
