// Small stand-in for the MaterialDesignThemes PackIcon, covering only what OnboardingWindow uses,
// drawing Material.Icons geometry.
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Material.Icons;

namespace MaterialDesignThemes.Wpf;

/// <summary>
/// Draws one Material Design icon, chosen by <see cref="Kind"/>, filled with the control's
/// <see cref="Control.Foreground"/>. The icon's 24×24 design box is scaled uniformly to fit the
/// control and centred; without an explicit Width/Height the control asks for 24×24.
/// </summary>
public class PackIcon : Control
{
    /// <summary>Side of the square box the Material.Icons path data is drawn in.</summary>
    private const double DesignSize = 24.0;

    public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
        nameof(Kind),
        typeof(PackIconKind),
        typeof(PackIcon),
        new FrameworkPropertyMetadata(default(PackIconKind), FrameworkPropertyMetadataOptions.AffectsRender));

    static PackIcon()
    {
        // Repaint when the (inherited) foreground changes; an icon is not a tab stop.
        ForegroundProperty.OverrideMetadata(typeof(PackIcon),
            new FrameworkPropertyMetadata(SystemColors.ControlTextBrush,
                FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsRender));
        FocusableProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(false));
    }

    public PackIconKind Kind
    {
        get => (PackIconKind)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }

    protected override Size MeasureOverride(Size constraint)
    {
        // Explicit Width/Height (and Min/Max) override this through FrameworkElement's measuring.
        return new Size(Math.Min(DesignSize, constraint.Width), Math.Min(DesignSize, constraint.Height));
    }

    protected override Size ArrangeOverride(Size arrangeBounds) => arrangeBounds;

    protected override void OnRender(DrawingContext drawingContext)
    {
        var size = RenderSize;
        var brush = Foreground;
        if (brush is null || size.Width <= 0 || size.Height <= 0)
            return;

        var scale = Math.Min(size.Width, size.Height) / DesignSize;
        var offsetX = (size.Width - DesignSize * scale) / 2;
        var offsetY = (size.Height - DesignSize * scale) / 2;

        var geometry = GetGeometry(Kind);
        if (geometry is null)
            return;

        drawingContext.PushTransform(new MatrixTransform(scale, 0, 0, scale, offsetX, offsetY));
        drawingContext.DrawGeometry(brush, null, geometry);
        drawingContext.Pop();
    }

    private static readonly ConcurrentDictionary<PackIconKind, Geometry> Geometries = new();

    /// <summary>
    /// Parses the kind's SVG path data once and keeps it frozen (so any UI thread may share it);
    /// a value outside <see cref="PackIconKind"/> draws nothing. The "F1" prefix selects the
    /// nonzero fill rule, SVG's default, which the path data is drawn for (Geometry.Parse would
    /// otherwise use even-odd).
    /// </summary>
    private static Geometry? GetGeometry(PackIconKind kind)
    {
        if (ToMaterialIconKind(kind) is not { } materialKind)
            return null;
        return Geometries.GetOrAdd(kind, _ =>
        {
            var geometry = Geometry.Parse("F1 " + MaterialIconDataProvider.GetData(materialKind));
            geometry.Freeze();
            return geometry;
        });
    }

    private static MaterialIconKind? ToMaterialIconKind(PackIconKind kind) => kind switch
    {
        PackIconKind.Cards => MaterialIconKind.Cards,
        PackIconKind.AccountMultiplePlus => MaterialIconKind.AccountMultiplePlus,
        PackIconKind.Timer => MaterialIconKind.Timer,
        PackIconKind.Gift => MaterialIconKind.Gift,
        PackIconKind.CellphoneLink => MaterialIconKind.CellphoneLink,
        PackIconKind.RocketLaunch => MaterialIconKind.RocketLaunch,
        _ => null,
    };
}
