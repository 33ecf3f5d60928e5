/*
 * Stores and reads blind templates with their levels, and payout structures, through one shared EF
 * Core context. Every write method ends in its own SaveChangesAsync, so each call commits alone.
 * Template reads always eager-load Levels. Updating a template replaces its whole level list
 * rather than merging it.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class BlindRepository : IBlindRepository
{
    private readonly GarriRoDbContext _context;

    public BlindRepository(GarriRoDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Templates are sorted by Name, but the query gives the included Levels no order.
    /// </summary>
    public async Task<List<BlindTemplate>> GetTemplatesAsync(CancellationToken cancellationToken = default)
    {
        return await _context.BlindTemplates
            .Include(t => t.Levels)
            .OrderBy(t => t.Name)
            .ToListAsync(cancellationToken);
    }

    public async Task<BlindTemplate?> GetTemplateByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        return await _context.BlindTemplates
            .Include(t => t.Levels)
            .FirstOrDefaultAsync(t => t.Id == id, cancellationToken);
    }

    public async Task AddTemplateAsync(BlindTemplate template, CancellationToken cancellationToken = default)
    {
        await _context.BlindTemplates.AddAsync(template, cancellationToken);
        await _context.SaveChangesAsync(cancellationToken);
    }

    public async Task UpdateTemplateAsync(BlindTemplate template, CancellationToken cancellationToken = default)
    {
        // Detach any already-tracked entity with the same PK to prevent tracking conflicts
        foreach (var entry in _context.ChangeTracker.Entries<BlindTemplate>()
            .Where(e => e.Entity.Id == template.Id).ToList())
            entry.State = EntityState.Detached;
        // Levels of this template are detached as well, so the query below builds fresh instances
        // from the database instead of reusing tracked ones that may hold unsaved values.
        foreach (var entry in _context.ChangeTracker.Entries<BlindLevel>()
            .Where(e => e.Entity.TemplateId == template.Id).ToList())
            entry.State = EntityState.Detached;

        var existing = await _context.BlindTemplates
            .Include(t => t.Levels)
            .FirstOrDefaultAsync(t => t.Id == template.Id, cancellationToken);

        // A missing template throws here, while DeleteTemplateAsync quietly ignores an unknown id.
        if (existing == null)
            throw new InvalidOperationException($"Blind template with ID {template.Id} not found");

        // Update template properties
        existing.Name = template.Name;
        existing.Description = template.Description;
        // Only Name, Description and UpdatedAt are copied. Any other template property keeps its
        // stored value.
        existing.UpdatedAt = template.UpdatedAt;

        // Remove old levels
        _context.BlindLevels.RemoveRange(existing.Levels);

        // Add new levels (clone to avoid tracking conflicts)
        existing.Levels = (template.Levels ?? new List<BlindLevel>()).Select(l => new BlindLevel
        {
            TemplateId = existing.Id,
            LevelNumber = l.LevelNumber,
            SmallBlind = l.SmallBlind,
            BigBlind = l.BigBlind,
            Ante = l.Ante,
            BBAnte = l.BBAnte,
            DurationMinutes = l.DurationMinutes,
            IsBreak = l.IsBreak
        }).ToList();

        // One save deletes the old level rows and inserts new copies. For example, with 3 stored
        // levels and 5 incoming, 3 rows are deleted and 5 are inserted with new keys. A null
        // incoming list leaves the template with no levels.
        await _context.SaveChangesAsync(cancellationToken);
    }

    public async Task DeleteTemplateAsync(int id, CancellationToken cancellationToken = default)
    {
        var template = await _context.BlindTemplates
            .Include(t => t.Levels)
            .FirstOrDefaultAsync(t => t.Id == id, cancellationToken);

        // An unknown id does nothing and saves nothing.
        if (template != null)
        {
            // The levels are removed explicitly, in the same save as their template.
            _context.BlindLevels.RemoveRange(template.Levels);
            _context.BlindTemplates.Remove(template);
            await _context.SaveChangesAsync(cancellationToken);
        }
    }

    // Payout structures
    public async Task<List<PayoutStructure>> GetPayoutStructuresAsync(CancellationToken cancellationToken = default)
    {
        // Payout structures load without includes and are sorted by Name.
        return await _context.PayoutStructures
            .OrderBy(p => p.Name)
            .ToListAsync(cancellationToken);
    }

    public async Task<PayoutStructure?> GetPayoutStructureByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        return await _context.PayoutStructures
            .FirstOrDefaultAsync(p => p.Id == id, cancellationToken);
    }

    public async Task AddPayoutStructureAsync(PayoutStructure payoutStructure, CancellationToken cancellationToken = default)
    {
        await _context.PayoutStructures.AddAsync(payoutStructure, cancellationToken);
        await _context.SaveChangesAsync(cancellationToken);
    }

    public async Task UpdatePayoutStructureAsync(PayoutStructure payoutStructure, CancellationToken cancellationToken = default)
    {
        // Update attaches the given object and marks it modified, so all of its mapped properties
        // are written, not only the ones that changed.
        _context.PayoutStructures.Update(payoutStructure);
        await _context.SaveChangesAsync(cancellationToken);
    }
}
