/*
 * Stores clock layouts and their grid cells through the EF Core context. Reads always load the
 * cells with each layout. SaveAsync inserts a layout whose Id is 0 and otherwise updates it,
 * deleting any stored cells the incoming layout no longer holds. DiscardChanges detaches tracked
 * layouts and cells so that unsaved edits are not written. Deletion refuses template layouts, and
 * DuplicateAsync saves a non-template deep copy.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class ClockLayoutRepository : IClockLayoutRepository
{
    private readonly GarriRoDbContext _db;

    public ClockLayoutRepository(GarriRoDbContext db) => _db = db;

    /// <summary>
    /// Returns an empty list when no layouts exist.
    /// </summary>
    public async Task<List<ClockLayout>> GetAllAsync(CancellationToken ct = default) =>
        await _db.ClockLayouts.Include(c => c.Cells).OrderBy(c => c.Name).ToListAsync(ct);

    /// <summary>
    /// Returns null when no layout has this id.
    /// </summary>
    public async Task<ClockLayout?> GetByIdAsync(int id, CancellationToken ct = default) =>
        await _db.ClockLayouts.Include(c => c.Cells).FirstOrDefaultAsync(c => c.Id == id, ct);

    /// <summary>
    /// UpdatedAt is stamped on every save, and the same object is returned with its generated key
    /// filled in after SaveChangesAsync.
    /// </summary>
    public async Task<ClockLayout> SaveAsync(ClockLayout layout, CancellationToken ct = default)
    {
        layout.UpdatedAt = DateTime.UtcNow;
        if (layout.Id == 0)
        {
            layout.CreatedAt = DateTime.UtcNow;
            _db.ClockLayouts.Add(layout);
        }
        else
        {
            // Replace cells: remove existing and add new
            var existing = await _db.ClockLayoutCells.Where(c => c.ClockLayoutId == layout.Id).ToListAsync(ct);
            // Only stored cells left off the incoming layout are deleted. A tracked layout's cells
            // are the very objects the query returns, so removing them all would delete the cells
            // it keeps; a detached copy of a stored cell is written over its row.
            _db.ClockLayoutCells.RemoveRange(existing.Except(layout.Cells));
            // Cells here with an unset generated key are inserted rather than updated, so new
            // cells join the layout in the same save.
            _db.ClockLayouts.Update(layout);
        }
        await _db.SaveChangesAsync(ct);
        return layout;
    }

    /// Discards EF tracking state without disposing.
    public void DiscardChanges()
    {
        // The ToList snapshot lets states change without altering the sequence being enumerated.
        // Other entity types keep their tracking state.
        foreach (var entry in _db.ChangeTracker.Entries()
            .Where(e => e.Entity is ClockLayout or ClockLayoutCell)
            .ToList())
            entry.State = Microsoft.EntityFrameworkCore.EntityState.Detached;
    }

    public async Task DeleteAsync(int id, CancellationToken ct = default)
    {
        // An unknown id returns quietly, so deleting twice is not an error.
        var layout = await _db.ClockLayouts.FindAsync([id], ct);
        if (layout is null) return;
        // The exception is raised before Remove, so nothing is deleted or saved.
        if (layout.IsTemplate) throw new InvalidOperationException(ErrorMessages.CannotDeleteBuiltInTemplate);
        _db.ClockLayouts.Remove(layout);
        await _db.SaveChangesAsync(ct);
    }

    public async Task<ClockLayout> DuplicateAsync(int id, string newName, CancellationToken ct = default)
    {
        // Throws when the source is missing. The copy has no key and is added new, so the source
        // rows stay untouched. IsTemplate is cleared so the copy can be deleted later.
        var source = await GetByIdAsync(id, ct) ?? throw new InvalidOperationException(ErrorMessages.LayoutNotFound);
        var copy = new ClockLayout
        {
            Name = newName,
            IsTemplate = false,
            BackgroundImagePath = source.BackgroundImagePath,
            BackgroundMode = source.BackgroundMode,
            BackgroundOpacity = source.BackgroundOpacity,
            CreatedAt = DateTime.UtcNow,
            UpdatedAt = DateTime.UtcNow,
        };

        // Each new cell leaves its own id and layout key unset; EF fills them from the copy on
        // save.
        copy.Cells = source.Cells.Select(e => new ClockLayoutCell
        {
            ColStart = e.ColStart,
            ColEnd = e.ColEnd,
            RowStart = e.RowStart,
            RowEnd = e.RowEnd,
            DataType = e.DataType,
            CustomText = e.CustomText,
            FontSizePercent = e.FontSizePercent,
            FontSizePoints = e.FontSizePoints,
            FontFamily = e.FontFamily,
            Bold = e.Bold,
            Italic = e.Italic,
            ForegroundHex = e.ForegroundHex,
            Alignment = e.Alignment,
            VerticalAlign = e.VerticalAlign,
            ShowLabel = e.ShowLabel,
            LabelOverride = e.LabelOverride,
            LabelForegroundHex = e.LabelForegroundHex,
            LabelFontSizePoints = e.LabelFontSizePoints,
            CellStylePresetId = e.CellStylePresetId,
            TopBountiesCount = e.TopBountiesCount,
            BorderColorHex = e.BorderColorHex,
            BorderTopPx = e.BorderTopPx,
            BorderRightPx = e.BorderRightPx,
            BorderBottomPx = e.BorderBottomPx,
            BorderLeftPx = e.BorderLeftPx,
            ScrollText = e.ScrollText,
            TimerStyle = e.TimerStyle,
        }).ToList();

        _db.ClockLayouts.Add(copy);
        await _db.SaveChangesAsync(ct);
        return copy;
    }
}
