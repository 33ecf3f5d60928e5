using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Theme brushes and a flat button for dialogs that are built in code.
/// </summary>
public static class DlgTheme
{
    /// <summary>
    /// Each getter reads ThemeBrushes on every access; a brush already given to a control is not
    /// updated through this class.
    /// </summary>
    public static Brush Bg => ThemeBrushes.Background;
    public static Brush Card => ThemeBrushes.Surface;
    public static Brush Muted => ThemeBrushes.MutedText;
    public static Brush White => ThemeBrushes.Text;
    public static Brush ButtonBg => ThemeBrushes.ButtonBackground;
    public static Brush ButtonFg => ThemeBrushes.ButtonForeground;

    public static Button MakeButton(string text, Brush bg, Brush fg) => new()
    {
        Content = text,
        Background = bg,
        Foreground = fg,
        BorderBrush = ThemeBrushes.Border,
        Padding = new Thickness(12, 6, 12, 6),
        Margin = new Thickness(6, 0, 0, 0),
        MinWidth = 90,
    };
}
