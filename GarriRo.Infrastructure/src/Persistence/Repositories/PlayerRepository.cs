/*
 * Stores and loads Player entities through an EF Core context, and every add, update and delete is
 * saved at once. Reads eager-load each player's blacklist history. Duplicate detection tries the
 * email first, then first plus last name, then the nickname for players with no name.
 * Case-insensitive matches are found in memory, after the database narrows the rows by code-point
 * length through CodePointLength. DiscardChanges undoes unsaved tracked edits, and DeleteAsync
 * refuses to remove a player that any elimination refers to.
 */
using System.Linq;
using App.Text;
using DataAccessErrors;
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class PlayerRepository : IPlayerRepository
{
    private readonly GarriRoDbContext _context;

    public PlayerRepository(GarriRoDbContext context)
    {
        _context = context;
    }

    public async Task<List<Player>> GetAllAsync(CancellationToken cancellationToken = default)
    {
        // Sorted by last name, then by first name.
        return await _context.Players
            .Include(p => p.BlacklistHistory)
            .OrderBy(p => p.LastName)
            .ThenBy(p => p.FirstName)
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Returns null when no player has this id.
    /// </summary>
    public async Task<Player> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        return await _context.Players
            .Include(p => p.BlacklistHistory)
            .FirstOrDefaultAsync(p => p.Id == id, cancellationToken);
    }

    public async Task<Player> GetByEmailAsync(string email, CancellationToken cancellationToken = default)
    {
        // Note: `StringComparison.OrdinalIgnoreCase` on a SQL `.Where(p => p.Email == value)` predicate is
        // client-evaluated (EF Core 3+ throws), so case-insensitive lookup is done in memory.
        var emailLength = CodePointLength(email);

        // SQLite's length() counts code points, as CodePointLength does, so this pre-filter keeps
        // every case variant of the address. A null email throws in CodePointLength.
        var players = await _context.Players
            .Where(p => p.Email != null && p.Email.Length == emailLength) // cheap pre-filter; ignores nulls
            .ToListAsync(cancellationToken);

        return players.FirstOrDefault(p => string.Equals(p.Email, email, StringComparison.OrdinalIgnoreCase));
    }

    public async Task<Player> GetDuplicateAsync(Player player, CancellationToken cancellationToken = default)
    {
        // Email duplicate takes priority.
        if (!string.IsNullOrWhiteSpace(player.Email))
        {
            var byEmail = await GetByEmailAsync(player.Email, cancellationToken);
            if (byEmail is not null) return byEmail;
        }

        // Fallback: match by name.
        var first = player.FirstName ?? string.Empty;
        // Null names become empty strings, so they count as blank and CodePointLength does not
        // throw on them.
        var last = player.LastName ?? string.Empty;

        // Nickname matching is used only when both names are blank. A single blank name still goes
        // through name matching as a zero-length string.
        if (string.IsNullOrWhiteSpace(first) && string.IsNullOrWhiteSpace(last))
        {
            // The trimmed nickname is compared inside the query rather than in memory.
            var nickname = player.Nickname?.Trim();
            if (string.IsNullOrEmpty(nickname)) return null;

            // Only players without a name count as a nickname duplicate.
            var nicknameMatches = await _context.Players
                .Where(p => p.Nickname == nickname)
                .ToListAsync(cancellationToken);

            return nicknameMatches.FirstOrDefault(p =>
                string.IsNullOrWhiteSpace(p.FirstName) && string.IsNullOrWhiteSpace(p.LastName));
        }

        // Example: "Jo" and "Li" give lengths 2 and 2, so only rows with names of those lengths
        // are loaded for the in-memory comparison.
        var firstLength = CodePointLength(first);
        var lastLength = CodePointLength(last);

        var matches = await _context.Players
            .Where(p => p.FirstName.Length == firstLength && p.LastName.Length == lastLength)
            .ToListAsync(cancellationToken);

        return matches.FirstOrDefault(p =>
            string.Equals(p.FirstName, first, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(p.LastName, last, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Counts Unicode scalar values, so an emoji made of a surrogate pair counts as 1 here but has
    /// a string Length of 2.
    /// </summary>
    private static int CodePointLength(string value) =>
        value.EnumerateRunes().Count();

    public async Task AddAsync(Player player, CancellationToken cancellationToken = default)
    {
        await _context.Players.AddAsync(player, cancellationToken);
        // Each add is its own SaveChanges, so the new Id is set when this returns.
        await _context.SaveChangesAsync(cancellationToken);
    }

    public async Task UpdateAsync(Player player, CancellationToken cancellationToken = default)
    {
        // Update starts tracking the player as Modified even if this context did not load it.
        _context.Players.Update(player);
        await _context.SaveChangesAsync(cancellationToken);
    }

    /// <summary>Drop unsaved changes: a newly added player stops being tracked, any other tracked player reverts to its original values.</summary>
    public void DiscardChanges(Player player)
    {
        var entry = _context.Entry(player);
        // An untracked player has nothing to undo.
        if (entry.State == EntityState.Detached)
        {
            return;
        }

        if (entry.State == EntityState.Added)
        {
            // Detaching an Added player means the next SaveChanges will not insert it.
            entry.State = EntityState.Detached;
            return;
        }

        // Unchanged/Modified/Deleted: revert property values to their original values
        entry.CurrentValues.SetValues(entry.OriginalValues);
        // Only scalar property values are restored. Setting the state to Unchanged also cancels a
        // pending delete.
        entry.State = EntityState.Unchanged;
    }

    public async Task DeleteAsync(int id, CancellationToken cancellationToken = default)
    {
        // FindAsync checks tracked entities before it queries. An unknown id makes the whole
        // delete a no-op.
        var player = await _context.Players.FindAsync(new object[] { id }, cancellationToken);
        if (player is not null)
        {
            var hasEliminations = await _context.Eliminations.AnyAsync(
                e => e.EliminatedPlayerId == id || e.EliminatorPlayerId == id,
                cancellationToken);

            // The player is blocked from deletion whether they were the eliminated player or the
            // eliminator. Nothing is removed or saved.
            if (hasEliminations)
                throw DataStoreErrorFactory.CreateDataStoreError(StringTable.HQ(), id, StringTable.CI());

            _context.Players.Remove(player);
            await _context.SaveChangesAsync(cancellationToken);
        }
    }
}
