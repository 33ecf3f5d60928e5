/*
 * Pushes a ThemePalette into the application's resource dictionary by key. Apply adds colours
 * derived by ThemeDerivedColors, then writes colours, brushes, gradients, fonts and glow effects,
 * and finally refreshes every open window's title bar. Colour, brush and gradient setters touch
 * only keys that already exist, while fonts, font size and glows are added when missing. Unfrozen
 * brushes and gradients are changed in place so holders of the existing object see the new
 * colours. Unparseable hex becomes black. ToHex and TryParse are public helpers for turning
 * colours into hex strings and back.
 */
using System.Windows;
using System.Windows.Media;

using GarriRo.Application.Services;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Presentation.Services;

public static class ThemeManager
{
    /// <summary>
    /// Set by Apply from the derived colours; it keeps its default of false until Apply runs with
    /// an application present.
    /// </summary>
    public static bool IsLight { get; private set; }

    public static void Apply(ThemePalette palette)
    {
        ArgumentNullException.ThrowIfNull(palette);

        var app = System.Windows.Application.Current;
        // Without a running application nothing is written and IsLight keeps its previous value.
        if (app is null) return;

        var derived = ThemeDerivedColors.From(palette);
        IsLight = derived.IsLight;

        // Keys absent from the resources are skipped silently, not added.
        SetColor("AppBg",            palette.Background);
        SetColor("AppCard",          palette.Surface);
        SetColor("AppCardHover",     palette.SurfaceHover);
        SetColor("AppBorder",        palette.Border);
        SetColor("AppWhite",         palette.TextPrimary);
        SetColor("AppMuted",         palette.TextMuted);
        SetColor("AppGold",          palette.AccentPrimary);
        SetColor("AppBrightGold",    palette.AccentBright);

        SetBrushColor("BgBrush",          palette.Background);
        SetBrushColor("CardBrush",        palette.Surface);
        SetBrushColor("CardHoverBrush",   palette.SurfaceHover);
        SetBrushColor("BorderBrush",      palette.Border);
        SetBrushColor("WhiteBrush",       palette.TextPrimary);
        SetBrushColor("MutedBrush",       palette.TextMuted);
        SetBrushColor("GoldBrush",        palette.AccentPrimary);
        SetBrushColor("BrightGoldBrush",  palette.AccentBright);
        SetBrushColor("ButtonBgBrush",    palette.ButtonBackground);
        SetBrushColor("ButtonFgBrush",    palette.ButtonForeground);
        SetBrushColor("SubtitleBrush",    palette.Subtitle);
        SetBrushColor("SecondaryTextBrush", derived.SecondaryText);
        SetBrushColor("StrongBorderBrush", derived.StrongBorder);
        SetBrushColor("FocusBrush", derived.Focus);
        SetBrushColor("SelectionBrush", derived.SelectionSurface);
        SetBrushColor("SelectionBorderBrush", derived.SelectionBorder);
        SetBrushColor("DangerSurfaceBrush", derived.DangerSurface);
        SetBrushColor("DangerBorderBrush", derived.DangerBorder);
        SetBrushColor("DangerTextBrush", derived.DangerText);
        SetBrushColor("DangerStrongTextBrush", derived.DangerStrongText);
        SetBrushColor("SuccessSurfaceBrush", derived.SuccessSurface);
        SetBrushColor("SuccessBorderBrush", derived.SuccessBorder);
        SetBrushColor("SuccessTextBrush", derived.SuccessText);
        SetBrushColor("WarningTextBrush", derived.WarningText);

        // These three keys get the same colours; each keeps its own direction from the existing
        // brush.
        SetGradientFromAccents("GoldGradient",           palette.AccentBright, palette.AccentPrimary);
        SetGradientFromAccents("GoldGradientHorizontal", palette.AccentBright, palette.AccentPrimary);
        SetGradientFromAccents("HeaderGoldGradient",     palette.AccentBright, palette.AccentPrimary);
        SetGradientFromAccents("GoldButtonGradient", derived.GoldButtonGradientStart, derived.GoldButtonGradientEnd);

        SetResource("AppFontFamily",     new FontFamily(palette.FontFamily));
        SetResource("MonoFontFamily",    new FontFamily(palette.MonoFontFamily));
        SetResource("TitleFontFamily",   new FontFamily(palette.TitleFontFamily));
        // FontSize is stored as given, with no conversion.
        SetResource("AppFontSize",       palette.FontSize);

        if (palette.ShowGlow)
        {
            SetResource("GoldGlowEffect", new System.Windows.Media.Effects.DropShadowEffect
            {
                Color       = ParseColor(palette.AccentBright),
                BlurRadius  = 15,
                ShadowDepth = 0,
                Opacity     = 0.3
            });
            SetResource("GoldGlowStrong", new System.Windows.Media.Effects.DropShadowEffect
            {
                Color       = ParseColor(palette.AccentBright),
                BlurRadius  = 24,
                ShadowDepth = 0,
                Opacity     = 0.55
            });
        }
        else
        {
            // A fully transparent shadow keeps both keys present, so styles that reference them
            // still find a value.
            SetResource("GoldGlowEffect", new System.Windows.Media.Effects.DropShadowEffect { Opacity = 0 });
            SetResource("GoldGlowStrong", new System.Windows.Media.Effects.DropShadowEffect { Opacity = 0 });
        }

        // The Windows title bar (caption + frame border) is painted by DWM,
        // not by WPF, so it has to be told about dark/light mode and about
        // the overall colour separately.
        foreach (Window window in app.Windows)
            DarkTitleBar.Refresh(window);
    }

    // -- Helpers --

    static void SetColor(string key, string hex)
    {
        var color = ParseColor(hex);
        var res = System.Windows.Application.Current.Resources;
        // A missing key is ignored here, unlike in SetResource.
        if (res.Contains(key))
            res[key] = color;
    }

    static void SetBrushColor(string key, string hex)
    {
        var app = System.Windows.Application.Current;
        if (!app.Resources.Contains(key)) return;

        // Mutate in place when possible so every consumer bound to the brush
        // sees the change live (triggered styles keep their reference).
        if (app.Resources[key] is SolidColorBrush brush && !brush.IsFrozen)
        {
            brush.Color = ParseColor(hex);
            return;
        }

        // A frozen or non-solid brush cannot be changed, so a new one replaces it; anything still
        // holding the old object keeps the old colour.
        app.Resources[key] = new SolidColorBrush(ParseColor(hex));
    }

    static void SetGradientFromAccents(string key, string brightHex, string primaryHex)
    {
        var app = System.Windows.Application.Current;
        if (!app.Resources.Contains(key)) return;

        var bright = ParseColor(brightHex);
        var primary = ParseColor(primaryHex);
        // Each channel is averaged with integer division: #FFD700 and #B8860B give R
        // (255+184)/2=219, G (215+134)/2=174, B (0+11)/2=5, so #DBAE05.
        var middle = Color.FromArgb(
            (byte)((bright.A + primary.A) / 2),
            (byte)((bright.R + primary.R) / 2),
            (byte)((bright.G + primary.G) / 2),
            (byte)((bright.B + primary.B) / 2));

        // In-place update needs at least three stops; stops past the third are left as they are.
        if (app.Resources[key] is LinearGradientBrush existing &&
            !existing.IsFrozen && existing.GradientStops.Count >= 3)
        {
            existing.GradientStops[0].Color = bright;
            existing.GradientStops[1].Color = middle;
            existing.GradientStops[2].Color = primary;
            return;
        }

        // If the resource was not a gradient, old is null and the brush falls back to a top-left
        // to bottom-right diagonal.
        var old = app.Resources[key] as LinearGradientBrush;
        var grad = new LinearGradientBrush
        {
            StartPoint = old?.StartPoint ?? new Point(0, 0),
            EndPoint   = old?.EndPoint   ?? new Point(1, 1)
        };
        grad.GradientStops.Add(new GradientStop(bright,  0.0));
        grad.GradientStops.Add(new GradientStop(middle,  0.5));
        grad.GradientStops.Add(new GradientStop(primary, 1.0));

        app.Resources[key] = grad;
    }

    static void SetResource(string key, object value)
    {
        var res = System.Windows.Application.Current.Resources;
        // Unlike the other setters, this adds the key when it is missing.
        if (res.Contains(key))
            res[key] = value;
        else
            res.Add(key, value);
    }

    static Color ParseColor(string hex)
    {
        // Blank input and parse failures all end as black, so a bad palette entry never throws out
        // of Apply.
        if (string.IsNullOrWhiteSpace(hex)) return Colors.Black;
        try
        {
            // WPF's ColorConverter also accepts named colours such as "Red", not only hex.
            if (ColorConverter.ConvertFromString(hex) is Color c)
                return c;
        }
        catch
        {
            // ignored
        }
        return Colors.Black;
    }

    /// <summary>Format "#RRGGBB" ou "#AARRGGBB" (WPF writes AARRGGBB).</summary>
    public static string ToHex(Color c) =>
        c.A == 255
            ? $"#{c.R:X2}{c.G:X2}{c.B:X2}"
            : $"#{c.A:X2}{c.R:X2}{c.G:X2}{c.B:X2}";

    /// <summary>Parses "#RRGGBB" or "#AARRGGBB" (the format WPF writes). Returns null if invalid.</summary>
    public static Color? TryParse(string hex)
    {
        // Same parsing as ParseColor, but it returns null instead of black so callers can tell
        // invalid input from a real black.
        if (string.IsNullOrWhiteSpace(hex)) return null;
        try
        {
            if (ColorConverter.ConvertFromString(hex) is Color c)
                return c;
        }
        catch
        {
            // ignored
        }
        return null;
    }
}
