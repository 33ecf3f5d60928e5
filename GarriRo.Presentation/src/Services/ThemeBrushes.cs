using System.Windows;
using System.Windows.Media;

namespace GarriRo.Presentation.Services;

/// <summary>
/// The application theme brushes for code that builds its visuals itself. Each property returns
/// the brush under the matching resource key, so it follows the theme ThemeManager applied.
/// </summary>
public static class ThemeBrushes
{
    public static Brush Background => Get("BgBrush");
    public static Brush Surface => Get("CardBrush");
    public static Brush SurfaceHover => Get("CardHoverBrush");
    public static Brush Border => Get("BorderBrush");
    public static Brush Text => Get("WhiteBrush");
    public static Brush MutedText => Get("MutedBrush");
    public static Brush Gold => Get("GoldBrush");
    public static Brush BrightGold => Get("BrightGoldBrush");
    public static Brush ButtonBackground => Get("ButtonBgBrush");
    public static Brush ButtonForeground => Get("ButtonFgBrush");
    public static Brush SecondaryText => Get("SecondaryTextBrush");
    public static Brush StrongBorder => Get("StrongBorderBrush");
    public static Brush Selection => Get("SelectionBrush");
    public static Brush DangerSurface => Get("DangerSurfaceBrush");
    public static Brush DangerBorder => Get("DangerBorderBrush");
    public static Brush DangerText => Get("DangerTextBrush");
    public static Brush DangerStrongText => Get("DangerStrongTextBrush");
    public static Brush SuccessSurface => Get("SuccessSurfaceBrush");
    public static Brush SuccessBorder => Get("SuccessBorderBrush");
    public static Brush SuccessText => Get("SuccessTextBrush");
    public static Brush WarningText => Get("WarningTextBrush");

    /// <summary>Transparent when there is no application or no such key (design time).</summary>
    private static Brush Get(string key) =>
        System.Windows.Application.Current?.TryFindResource(key) as Brush ?? Brushes.Transparent;
}
