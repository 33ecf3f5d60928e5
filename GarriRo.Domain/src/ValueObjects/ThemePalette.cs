/*
 * Immutable record describing a clock theme: colour strings, font-family lists, a font size and
 * effect toggles, each with a default. Because it is a record with init-only properties, variants
 * are made with `with` expressions, and equality compares every property value.
 */
namespace GarriRo.Domain.ValueObjects;

/// <summary>
/// Represents a theme palette for the clock UI (with typography and effects).
/// </summary>
public sealed record ThemePalette
{
    public string Id { get; init; } = "default";
    public string Name { get; init; } = "Default";
    public bool IsBuiltIn { get; init; }
    /// <summary>
    /// Colours are stored as "#RRGGBB" text; nothing here parses or checks them, so any string is
    /// kept as given.
    /// </summary>
    public string Background { get; init; } = "#0F0F1E";
    public string Surface { get; init; } = "#2A2A44";
    public string SurfaceHover { get; init; } = "#3A3A54";
    public string Border { get; init; } = "#6060A0";
    public string TextPrimary { get; init; } = "#FFFFFF";
    public string TextMuted { get; init; } = "#B0B0C0";
    public string AccentPrimary { get; init; } = "#3B82F6";
    public string AccentBright { get; init; } = "#60A5FA";
    public string ButtonBackground { get; init; } = "#3B82F6";
    public string ButtonForeground { get; init; } = "#FFFFFF";
    public string Subtitle { get; init; } = "#60A5FA";
    /// <summary>
    /// Written in CSS font-family syntax: comma-separated, quoted names containing spaces, with the
    /// first available font used.
    /// </summary>
    public string FontFamily { get; init; } = "Inter, 'Segoe UI', system-ui, -apple-system, sans-serif";
    public string MonoFontFamily { get; init; } = "'JetBrains Mono', 'Cascadia Code', Consolas, monospace";
    public string TitleFontFamily { get; init; } = "Inter, 'Segoe UI', system-ui, -apple-system, sans-serif";
    public double FontSize { get; init; } = 12;
    public bool ShowGlow { get; init; } = true;
    public bool UsePulse { get; init; } = true;
    public bool ShowAnimations { get; init; } = true;
}
