/*
 * Theme contract in which built-in palettes come back synchronously, while user palettes and the
 * active palette come back asynchronously. The active theme is chosen by string id, and user
 * themes can be saved or deleted. BuiltInIds holds the three built-in theme id constants.
 */
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

public interface IThemeService
{
    IReadOnlyList<ThemePalette> GetBuiltInThemes();
    Task<IReadOnlyList<ThemePalette>> GetUserThemesAsync(CancellationToken ct = default);
    Task<ThemePalette> GetActiveThemeAsync(CancellationToken ct = default);
    Task SetActiveThemeAsync(string themeId, CancellationToken ct = default);
    Task SaveUserThemeAsync(ThemePalette theme, CancellationToken ct = default);
    Task DeleteUserThemeAsync(string themeId, CancellationToken ct = default);

    static class BuiltInIds
    {
        public const string PokerDarkGold = "PokerDarkGold";
        public const string EmeraldFelt = "EmeraldFelt";
        public const string StudioLight = "StudioLight";
    }
}
