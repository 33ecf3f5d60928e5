using System.Collections.Frozen;
using System.Text.Json;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Services;

/// <summary>
/// Single source of truth for user themes, active theme, and the built-in palettes.
/// Stores user themes as a JSON document under a single settings key.
/// </summary>
public class ThemeService : IThemeService
{
    /// <summary>
    /// These keys name the persisted settings entries; renaming either orphans the values already
    /// saved under it.
    /// </summary>
    private const string ActiveThemeKey = "theme.activeId";
    private const string UserThemesKey = "theme.userThemes";

    // The built-in themes. Order is the order they appear in the UI.
    private static readonly IReadOnlyList<ThemePalette> BuiltInThemes = new[]
    {
        new ThemePalette
        {
            Id = "pipboy-green",
            Name = "Pip-Boy Green",
            IsBuiltIn = true,
            Background = "#0A0E0A", Surface = "#0E140E", SurfaceHover = "#1A241A",
            Border = "#2A3A2A", TextPrimary = "#C0C0B0", TextMuted = "#5A6A5A",
            AccentPrimary = "#7FBF3F", AccentBright = "#A6E050", ButtonBackground = "#7FBF3F",
            ButtonForeground = "#0A0E0A", Subtitle = "#A6E050",
            FontFamily = "'Share Tech Mono', monospace",
            MonoFontFamily = "'Share Tech Mono', 'Courier New', monospace",
            TitleFontFamily = "'Share Tech Mono', monospace",
            FontSize = 12, ShowGlow = true, UsePulse = true, ShowAnimations = true
        },
        new ThemePalette
        {
            Id = "amber-crt",
            Name = "Amber CRT",
            IsBuiltIn = true,
            Background = "#0D0A06", Surface = "#15110A", SurfaceHover = "#221A0E",
            Border = "#3A2E1A", TextPrimary = "#FFB000", TextMuted = "#7A5800",
            AccentPrimary = "#7FBF3F", AccentBright = "#A6E050", ButtonBackground = "#7FBF3F",
            ButtonForeground = "#0A0E0A", Subtitle = "#A6E050",
            FontFamily = "'Share Tech Mono', monospace",
            MonoFontFamily = "'Share Tech Mono', 'Courier New', monospace",
            TitleFontFamily = "'Share Tech Mono', monospace",
            FontSize = 12, ShowGlow = true, UsePulse = true, ShowAnimations = true
        },
        new ThemePalette
        {
            Id = "ivory-clean",
            Name = "Ivory Clean",
            IsBuiltIn = true,
            Background = "#FAF9F2", Surface = "#FAF9F2", SurfaceHover = "#F2EFE2",
            Border = "#D9D2BE", TextPrimary = "#3A3528", TextMuted = "#8A836F",
            AccentPrimary = "#5A7A2A", AccentBright = "#7FA040", ButtonBackground = "#7FBF3F",
            ButtonForeground = "#3A3528", Subtitle = "#5A7A2A",
            FontFamily = "'Share Tech Mono', monospace",
            MonoFontFamily = "'Share Tech Mono', 'Courier New', monospace",
            TitleFontFamily = "'Share Tech Mono', monospace",
            FontSize = 12, ShowGlow = false, UsePulse = true, ShowAnimations = true
        }
    };

    // Serializer options. WriteIndented is intentionally false — the storage row
    // doesn't need to be human-readable, and the smaller string is faster to round-trip.
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = false };
    private readonly ISettingsService _settings;

    public ThemeService(ISettingsService settings)
    {
        _settings = settings;
    }

    public IReadOnlyList<ThemePalette> GetBuiltInThemes() => BuiltInThemes;

    public async Task<IReadOnlyList<ThemePalette>> GetUserThemesAsync(CancellationToken ct = default)
    {
        var json = await _settings.GetAsync(UserThemesKey, ct);
        if (string.IsNullOrWhiteSpace(json))
            return Array.Empty<ThemePalette>();

        try
        {
            // A stored JSON "null" deserializes to null and becomes an empty list. Any parse
            // failure is swallowed here; saves and deletes read without this catch, so they fail
            // instead of overwriting the unreadable entry.
            return JsonSerializer.Deserialize<List<ThemePalette>>(json, JsonOptions) ?? [];
        }
        catch
        {
            // Corrupt JSON — surface as "no user themes" rather than crashing the UI.
            return Array.Empty<ThemePalette>();
        }
    }

    // Reads the stored user themes for a write; a parse failure propagates so the stored entry is kept.
    private async Task<List<ThemePalette>> ReadUserThemesForWriteAsync(CancellationToken ct)
    {
        var json = await _settings.GetAsync(UserThemesKey, ct);
        if (string.IsNullOrWhiteSpace(json))
            return [];
        return JsonSerializer.Deserialize<List<ThemePalette>>(json, JsonOptions) ?? [];
    }

    /// <summary>
    /// Inserts a new user theme or overwrites an existing one with the same Id. Built-in
    /// palette ids are rejected — they can only be activated, not modified, so the
    /// "Reset to default" path is always one button-press away.
    /// </summary>
    public async Task SaveUserThemeAsync(ThemePalette theme, CancellationToken ct = default)
    {
        if (theme is null) throw new ArgumentNullException(nameof(theme));
        if (string.IsNullOrWhiteSpace(theme.Id))
            throw new ArgumentException("Theme must have an Id.", nameof(theme));
        // This check uses the same exact comparison, so a user id that differs from a built-in id
        // only in case is accepted.
        if (BuiltInThemes.Any(d => d.Id == theme.Id))
            throw new InvalidOperationException($"Cannot overwrite built-in theme: {theme.Id}");

        // Force IsBuiltIn = false defensively — if a caller forgot to set it, we don't
        // want the menu to show the user's clone under the "Built-in" section.
        var toSave = theme with { IsBuiltIn = false };

        // Read-modify-write of the whole list with no lock: two saves running at once can each
        // read the old list, and the later write drops the other's theme.
        var existing = await ReadUserThemesForWriteAsync(ct);
        // Ids are compared ordinally and case-sensitively, so "My-Theme" and "my-theme" are stored
        // as two separate themes.
        var idx = existing.FindIndex(d => d.Id == toSave.Id);
        if (idx >= 0)
            existing[idx] = toSave;
        else
            existing.Add(toSave);

        var json = JsonSerializer.Serialize(existing, JsonOptions);
        await _settings.SetAsync(UserThemesKey, json, false, ct);
    }

    /// <summary>
    /// Removes a user theme by id. Silently no-ops if the id doesn't exist (idempotent
    /// for repeated clicks). If the user happens to be deleting their *currently active*
    /// theme, the active setting falls back to the default built-in — we never leave the
    /// active theme pointing at something that no longer exists.
    /// </summary>
    public async Task DeleteUserThemeAsync(string themeId, CancellationToken ct = default)
    {
        if (BuiltInThemes.Any(d => d.Id == themeId))
            throw new InvalidOperationException("Built-in themes cannot be deleted.");

        // Deleting an id that is not stored rewrites the same list unchanged. A null or blank id
        // matches no built-in, so it gets no exception and removes only entries with that id.
        var existing = (await ReadUserThemesForWriteAsync(ct)).Where(d => d.Id != themeId).ToList();
        var json = JsonSerializer.Serialize(existing, JsonOptions);
        // The list is written before the active id is checked, so if the second write fails the
        // theme is already gone; GetActiveThemeAsync still falls back to the default for an id it
        // cannot find.
        await _settings.SetAsync(UserThemesKey, json, false, ct);

        // If the deleted theme was active, fall back to the default so the app never
        // renders against a dangling theme id.
        var active = await _settings.GetAsync(ActiveThemeKey, ct);
        if (active == themeId)
            await _settings.SetAsync(ActiveThemeKey, BuiltInThemes[0].Id, false, ct);
    }

    /// <summary>
    /// Resolves the active theme. Looks up the stored Id against both built-ins and
    /// user themes; if not found (first launch, or the user theme was deleted), falls
    /// back to the default built-in. We never return null — the UI can always apply
    /// *something*.
    /// </summary>
    public async Task<ThemePalette> GetActiveThemeAsync(CancellationToken ct = default)
    {
        var id = await _settings.GetAsync(ActiveThemeKey, ct);
        if (string.IsNullOrWhiteSpace(id))
            id = BuiltInThemes[0].Id;

        // Built-ins are searched first, so they win over any stored user theme with the same id;
        // saving blocks that case, but a hand-edited entry could still hold one.
        var builtIn = BuiltInThemes.FirstOrDefault(d => d.Id == id);
        if (builtIn is not null) return builtIn;

        var user = await GetUserThemesAsync(ct);
        // An id that matches neither a built-in nor a stored user theme, including one left behind
        // by a corrupt user-theme entry, resolves to the first built-in.
        return user.FirstOrDefault(d => d.Id == id) ?? BuiltInThemes[0];
    }

    public Task SetActiveThemeAsync(string themeId, CancellationToken ct = default)
    {
        // Empty/null guard — fall back to the default rather than persisting an empty id.
        if (string.IsNullOrWhiteSpace(themeId)) themeId = BuiltInThemes[0].Id;
        // The id is stored without checking that it exists; GetActiveThemeAsync falls back to the
        // default at read time.
        return _settings.SetAsync(ActiveThemeKey, themeId, false, ct);
    }
}
