/*
 * Reconciles stored gift records with the video files found on disk under one subfolder per
 * rarity. SyncAsync loads every gift once and keys it by rarity and file name. It then scans each
 * rarity folder, inserting unknown files as active gifts and reactivating known inactive ones. A
 * second pass deactivates each active gift whose key was not seen on disk, and records are never
 * deleted.
 */
using GarriRo.Application.Interfaces;
using Resources = App.Text;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Infrastructure.Storage;

public class SpaceKOCatalogSyncer
{
    private readonly ISpaceKORepository _repo;

    public SpaceKOCatalogSyncer(ISpaceKORepository repo)
    {
        _repo = repo;
    }

    /// <summary>
    /// Resolves to two table-defined segments under the application's base directory.
    /// </summary>
    public static string DefaultAssetsRoot =>
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Resources.StringTable.@as(), Resources.StringTable.aT());

    public Task SyncAsync() => SyncAsync(DefaultAssetsRoot);

    public async Task SyncAsync(string assetsRoot)
    {
        // A missing root returns before any change, so no gift is deactivated.
        if (!Directory.Exists(assetsRoot))
            return;

        var dbGifts = await _repo.GetAllGiftsAsync();
        // ToDictionary throws if two stored gifts share the same rarity and file name.
        var dbMap = dbGifts.ToDictionary(g => (g.Rarity, g.VideoFileName));
        var processed = new HashSet<(SpaceKORarity, string)>();

        var rarities = new[] {
            SpaceKORarity.Common,
            SpaceKORarity.Rare,
            SpaceKORarity.Epic,
            SpaceKORarity.Legend
        };

        // Scan disk
        foreach (var rarity in rarities)
        {
            var dir = Path.Combine(assetsRoot, rarity.ToString());
            // A missing rarity folder is skipped, so its active gifts are absent from processed
            // and are deactivated in the second pass.
            if (!Directory.Exists(dir))
                continue;

            foreach (var file in Directory.EnumerateFiles(dir, Resources.StringTable.gi()))
            {
                var fileName = Path.GetFileName(file);
                var key = (rarity, fileName);
                processed.Add(key);

                if (!dbMap.TryGetValue(key, out var gift))
                {
                    // New file -> Insert
                    await _repo.SaveGiftAsync(new SpaceKOGift
                    {
                        Name = Path.GetFileNameWithoutExtension(fileName),
                        Rarity = rarity,
                        VideoFileName = fileName,
                        IsActive = true
                    });
                }
                else if (!gift.IsActive)
                {
                    // Exists but deactivated -> Reactivate
                    gift.IsActive = true;
                    await _repo.SaveGiftAsync(gift);
                }
            }
        }

        // Soft delete deleted files
        foreach (var gift in dbGifts)
        {
            // This loop walks the list loaded before the scan, so newly inserted gifts are never
            // visited, and reactivated gifts are in processed and stay active.
            if (!processed.Contains((gift.Rarity, gift.VideoFileName)) && gift.IsActive)
            {
                gift.IsActive = false;
                await _repo.SaveGiftAsync(gift);
            }
        }
    }
}
