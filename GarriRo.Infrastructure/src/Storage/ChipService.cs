/*
 * Keeps a list of chip denominations, each stored as a database row through the EF Core context
 * and paired with an image file copied into a "Chips" folder under the app data path. Adding a
 * chip or replacing its image copies the source file under a new GUID-based name and saves the
 * full destination path on the entity. Deleting a chip removes both its file and its row.
 * DisplayOrder sets the list order: a new chip goes after the current maximum, and
 * ReorderByValueAsync renumbers every chip by value. Each method that changes data ends with
 * SaveChangesAsync on the injected context.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Infrastructure.Persistence;

namespace GarriRo.Infrastructure.Storage;

public class ChipService : IChipService
{
    private readonly GarriRoDbContext _db;
    public ChipService(GarriRoDbContext db) => _db = db;

    /// <summary>
    /// The folder is created on every access, so callers never check that it exists;
    /// CreateDirectory does nothing when it is already there.
    /// </summary>
    private static string ChipsRoot
    {
        get
        {
            var root = AppDataPaths.Combine("Chips");
            Directory.CreateDirectory(root);
            return root;
        }
    }

    /// <summary>
    /// AddAsync lowercases the extension before checking this list, so ".PNG" is accepted.
    /// </summary>
    private static readonly string[] Allowed = [".png", ".jpg", ".jpeg", ".gif", ".svg"];

    /// <summary>
    /// All rows are loaded and then sorted in memory. Ties in DisplayOrder fall back to Value, so
    /// two chips at order 0 with values 5 and 1 come out 1 then 5.
    /// </summary>
    public async Task<List<ChipDenomination>> GetAllAsync(CancellationToken ct = default)
        => (await _db.ChipDenominations.ToListAsync(ct))
            .OrderBy(c => c.DisplayOrder)
            .ThenBy(c => c.Value)
            .ToList();

    public async Task<ChipDenomination> AddAsync(string sourceImagePath, decimal value, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(sourceImagePath))
            throw new ArgumentException("Image path is required.", nameof(sourceImagePath));
        if (!File.Exists(sourceImagePath))
            throw new FileNotFoundException("Chip image file not found.", sourceImagePath);

        var ext = Path.GetExtension(sourceImagePath).ToLowerInvariant();
        if (!Allowed.Contains(ext))
            throw new InvalidOperationException($"Unsupported image extension '{ext}'.");

        // The "N" format gives 32 hex digits with no hyphens. Because overwrite is false, Copy
        // throws rather than replace an existing file with the same name.
        var fileName = $"chip-{Guid.NewGuid():N}{ext}";
        var destPath = Path.Combine(ChipsRoot, fileName);
        File.Copy(sourceImagePath, destPath, overwrite: false);

        // Default DisplayOrder to append at the end of the list
        var nextOrder = await _db.ChipDenominations.AnyAsync(ct)
            ? await _db.ChipDenominations.MaxAsync(c => c.DisplayOrder, ct) + 1
            : 0;

        // nextOrder is one past the current maximum, so orders 0, 1 and 4 give 5, and an empty
        // table gives 0. The AnyAsync check avoids calling MaxAsync over no rows.
        var chip = new ChipDenomination
        {
            Value = value,
            ImagePath = destPath,
            DisplayOrder = nextOrder,
            CreatedAt = DateTime.UtcNow,
            UpdatedAt = DateTime.UtcNow
        };
        _db.ChipDenominations.Add(chip);
        await _db.SaveChangesAsync(ct);
        return chip;
    }

    /// <summary>
    /// Only Value and DisplayOrder are taken from the argument. Its ImagePath and CreatedAt are
    /// ignored, and the image changes only through ReplaceImageAsync.
    /// </summary>
    public async Task UpdateAsync(ChipDenomination chip, CancellationToken ct = default)
    {
        var existing = await _db.ChipDenominations.FirstOrDefaultAsync(c => c.Id == chip.Id, ct)
            ?? throw new InvalidOperationException($"Chip {chip.Id} not found.");

        existing.Value = chip.Value;
        existing.DisplayOrder = chip.DisplayOrder;
        existing.UpdatedAt = DateTime.UtcNow;
        await _db.SaveChangesAsync(ct);
    }

    /// <summary>Replaces the chip's image with a new file.</summary>
    public async Task ReplaceImageAsync(int chipId, string newSourceImagePath, CancellationToken ct = default)
    {
        if (!File.Exists(newSourceImagePath))
            throw new FileNotFoundException("Chip image file not found.", newSourceImagePath);

        var existing = await _db.ChipDenominations.FirstOrDefaultAsync(c => c.Id == chipId, ct)
            ?? throw new InvalidOperationException($"Chip {chipId} not found.");

        // Delete the old file if present
        try
        {
            // Any failure while deleting the old file is swallowed, so the new image is still
            // copied and saved.
            if (File.Exists(existing.ImagePath)) File.Delete(existing.ImagePath);
        }
        catch { /* best-effort cleanup */ }

        // The stored name keeps the new file's own extension.
        var ext = Path.GetExtension(newSourceImagePath).ToLowerInvariant();
        var fileName = $"chip-{Guid.NewGuid():N}{ext}";
        var destPath = Path.Combine(ChipsRoot, fileName);
        File.Copy(newSourceImagePath, destPath, overwrite: false);

        existing.ImagePath = destPath;
        existing.UpdatedAt = DateTime.UtcNow;
        await _db.SaveChangesAsync(ct);
    }

    public async Task DeleteAsync(int chipId, CancellationToken ct = default)
    {
        // An unknown id does nothing here, unlike UpdateAsync and ReplaceImageAsync, which throw.
        var chip = await _db.ChipDenominations.FirstOrDefaultAsync(c => c.Id == chipId, ct);
        if (chip is not null)
        {
            try
            {
                if (File.Exists(chip.ImagePath)) File.Delete(chip.ImagePath);
            }
            catch { /* best-effort cleanup */ }

            _db.ChipDenominations.Remove(chip);
            await _db.SaveChangesAsync(ct);
        }
    }

    /// <summary>Reassigns DisplayOrder sequentially by ascending Value.</summary>
    public async Task ReorderByValueAsync(CancellationToken ct = default)
    {
        var ordered = (await _db.ChipDenominations.ToListAsync(ct))
            .OrderBy(c => c.Value)
            .ToList();

        // Values 25, 1 and 5 get orders 2, 0 and 1. Equal values keep their load order because
        // OrderBy is stable.
        for (int i = 0; i < ordered.Count; i++)
        {
            ordered[i].DisplayOrder = i;
            ordered[i].UpdatedAt = DateTime.UtcNow;
        }
        await _db.SaveChangesAsync(ct);
    }
}
