using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Services;

/// <summary>
/// Colors that are <em>derived</em> from a theme palette primarily because the
/// palette has no slot for them. Some are mixes of palette colors, others are
/// fixed tints chosen per light or dark background.
/// </summary>
public sealed record ThemeDerivedColors
{
    /// <summary>Relative-luminance threshold separating a perceptually light
    /// background from a dark one.</summary>
    public const double LightBackgroundThreshold = 0.4;

    /// <summary>
    /// The setters are init-only, so instances are normally built through From. A directly
    /// constructed instance has empty strings for every color and IsLight set to false.
    /// </summary>
    public ThemeDerivedColors() { }

    /// <summary>
    /// True when the palette background is perceptually a light color (W3C
    /// relative-luminance ≥ 0.4).
    /// </summary>
    public bool IsLight { get; init; }

    /// <summary>Secondary text color — a 50% mix of TextPrimary and TextMuted.</summary>
    public string SecondaryText { get; init; } = "";

    /// <summary>Strong (high-emphasis) border, mixed between Border and TextMuted
    /// at 50% to make buttons and inputs visible against the theme surface
    /// without going high-contrast.</summary>
    public string StrongBorder { get; init; } = "";

    /// <summary>Focus / keyboard-ring color — always equal to the palette's
    /// <c>AccentBright</c>.</summary>
    public string Focus { get; init; } = "";

    /// <summary>Selection backdrop — soft mix of Surface and ButtonBackground
    /// biased 18% toward the button color on light themes and 12% on dark
    /// themes.</summary>
    public string SelectionSurface { get; init; } = "";

    /// <summary>Selection border — mix of Surface and AccentPrimary, biased 60%
    /// toward the accent on light themes and 35% on dark themes.</summary>
    public string SelectionBorder { get; init; } = "";

    /// <summary>Danger backdrop — red-tinted surface for chip-level
    /// pending badges.</summary>
    public string DangerSurface { get; init; } = "";

    /// <summary>Danger border for chips/badges.</summary>
    public string DangerBorder { get; init; } = "";

    /// <summary>Danger text for chips/badges. Light tint on dark surfaces;
    /// dark red on light surfaces.</summary>
    public string DangerText { get; init; } = "";

    /// <summary>Stronger danger text for emphasized rows (e.g. retry buttons).</summary>
    public string DangerStrongText { get; init; } = "";

    /// <summary>Success backdrop — green-tinted surface for completion badges
    /// (table-complete indicator).</summary>
    public string SuccessSurface { get; init; } = "";

    /// <summary>Success border for completion badges.</summary>
    public string SuccessBorder { get; init; } = "";

    /// <summary>Success text for completion badges and ready confirmations.</summary>
    public string SuccessText { get; init; } = "";

    /// <summary>Warning text — light amber on dark backgrounds, dark amber on
    /// light backgrounds.</summary>
    public string WarningText { get; init; } = "";

    /// <summary>Upper button gradient stop. On light themes it mixes
    /// <c>ButtonBackground</c> 25% toward a dark-amber color;
    /// on dark themes it is the palette's <c>AccentBright</c>.</summary>
    public string GoldButtonGradientStart { get; init; } = "";

    /// <summary>Lower button gradient stop — the palette's
    /// <c>ButtonBackground</c> on light themes and <c>AccentPrimary</c>
    /// on dark themes.</summary>
    public string GoldButtonGradientEnd { get; init; } = "";

    public static ThemeDerivedColors From(ThemePalette palette)
    {
        // A null palette fails here, before luminance or any mix reads a palette field.
        ArgumentNullException.ThrowIfNull(palette);

        // The light or dark decision is made once from Background, and every isLight branch below
        // depends on it. A background exactly at the 0.4 threshold counts as light.
        bool isLight = IsLightBackground(palette.Background);

        return new ThemeDerivedColors
        {
            IsLight = isLight,

            // Legibility cases:
            SecondaryText = Mix(palette.TextPrimary, palette.TextMuted, 0.5),
            StrongBorder = Mix(palette.Border, palette.TextMuted, 0.5),
            Focus = palette.AccentBright,

            // Visually distinct cases:
            SelectionSurface = Mix(palette.Surface, palette.ButtonBackground, isLight ? 0.18 : 0.12),
            SelectionBorder = Mix(palette.Surface, palette.AccentPrimary, isLight ? 0.6 : 0.35),
            DangerSurface = isLight ? "#FBE9E5" : "#3A1410",
            DangerBorder = isLight ? "#A02E22" : "#7A2014",
            DangerText = isLight ? "#6B1A0F" : "#FFD2CC",
            DangerStrongText = isLight ? "#A02E22" : "#FF6B5E",
            SuccessSurface = isLight ? "#E6F2EC" : "#0F2A1F",
            SuccessBorder = isLight ? "#3D8B5E" : "#3D7A55",
            SuccessText = isLight ? "#1A4429" : "#9DD9B0",
            WarningText = isLight ? "#8C5A00" : "#F0C878",

            GoldButtonGradientStart = isLight ? Mix(palette.ButtonBackground, "#5A4410", 0.25) : palette.AccentBright,
            GoldButtonGradientEnd = isLight ? palette.ButtonBackground : palette.AccentPrimary,
        };
    }

    /// <summary>
    /// True when the background is perceptually a light color (W3C
    /// relative-luminance ≥ 0.4).
    /// </summary>
    public static bool IsLightBackground(string backgroundHex) =>
        ContrastRatio.RelativeLuminance(backgroundHex) >= LightBackgroundThreshold;

    /// <summary>
    /// Linear interpolation between two hex colors; returns a #RRGGBB color
    /// for the given amount in [0, 1].
    /// </summary>
    public static string Mix(string fromHex, string toHex, double amount)
    {
        // The amount is checked before any parsing, so an out-of-range amount throws
        // ArgumentOutOfRangeException even when a hex input is also malformed. Zero returns the
        // first color and one returns the second, both normalised to #RRGGBB.
        if (amount < 0 || amount > 1)
            throw new ArgumentOutOfRangeException(nameof(amount));

        var (fromR, fromG, fromB) = ParseHexRgb(fromHex);
        var (toR, toG, toB) = ParseHexRgb(toHex);

        // Formatting uses the invariant culture so the hex output does not vary with the thread
        // culture. Each channel stays within 0 to 255 because the amount is limited to [0, 1], so
        // X2 always writes exactly two digits.
        return string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"#{Lerp(fromR, toR, amount):X2}{Lerp(fromG, toG, amount):X2}{Lerp(fromB, toB, amount):X2}");
    }

    /// <summary>
    /// Midpoint rounding is away from zero, so mixing 0x00 and 0xFF at 0.5 gives 127.5, which
    /// becomes 128 (0x80), not the banker's 127.
    /// </summary>
    internal static int Lerp(int from, int to, double amount) =>
        (int)Math.Round(from + (to - from) * amount, MidpointRounding.AwayFromZero);

    private static (int R, int G, int B) ParseHexRgb(string hex)
    {
        // Null, empty and whitespace-only input throw FormatException rather than
        // ArgumentNullException, so callers see one exception type for every bad color.
        if (string.IsNullOrWhiteSpace(hex))
            throw new FormatException("ThemeDerivedColors.Mix requires a non-empty hex color.");

        // Only surrounding whitespace and leading '#' characters are removed. Any other non-hex
        // character makes the int.Parse in ParseByte throw FormatException.
        var trimmed = hex.Trim().TrimStart('#');
        // Three-digit shorthand doubles each digit, so "#ABC" is read as "#AABBCC".
        if (trimmed.Length == 3)
            trimmed = $"{trimmed[0]}{trimmed[0]}{trimmed[1]}{trimmed[1]}{trimmed[2]}{trimmed[2]}";

        // An eight-digit value is read as AARRGGBB: the first two digits (alpha) are dropped, so
        // transparency never reaches the mix and the result is always opaque.
        if (trimmed.Length == 8)
            trimmed = trimmed.Substring(2);

        if (trimmed.Length != 6)
            throw new FormatException($"Invalid hex color '{hex}'. Expected #RGB, #RRGGBB, or #AARRGGBB.");

        return (
            ParseByte(0),
            ParseByte(2),
            ParseByte(4));

        int ParseByte(int offset) =>
            int.Parse(trimmed.AsSpan(offset, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture);
    }
}
