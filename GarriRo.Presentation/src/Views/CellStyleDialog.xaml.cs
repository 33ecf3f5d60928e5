/*
 * Edits one layout cell in place while its preview redraws live. The constructor snapshots the
 * cell into a CellStyle record, then fills the controls while _ready is still false. After that,
 * each change handler validates its boxes, writes only accepted values to the cell and calls the
 * caller's callback; rejected text leaves the cell's field as it was and marks the box with the
 * danger brush. Closing without OK applies the snapshot back, so the snapshot must be taken before
 * any handler can write.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Edits the style of one clock layout cell — the properties ClockCellFactory reads: font,
/// sizes, colours, alignment, bold / italic, timer style, label and borders. Each change is
/// written to the cell at once and the caller's preview is redrawn; Cancel (or closing the
/// window) puts the original values back. ShowDialog() is true on OK.
/// </summary>
public partial class CellStyleDialog : Window
{
    /// <summary>
    /// The caller's own cell object, edited directly, which is how the preview sees each change
    /// without a separate apply step.
    /// </summary>
    private readonly ClockLayoutCell _cell;
    /// <summary>
    /// Never null: a missing callback is replaced by a no-op in the constructor, so Changed and
    /// OnClosing call it unchecked.
    /// </summary>
    private readonly Action _updatePreview;
    /// <summary>
    /// Snapshot of every style property at open time; OnClosing restores it on any close that is
    /// not OK.
    /// </summary>
    private readonly CellStyle _original;
    /// <summary>False while the controls are filled, so filling them writes nothing back.</summary>
    private bool _ready;
    /// <summary>
    /// Set only by Ok_Click; OnClosing reads it to tell OK from Cancel or the title-bar close.
    /// </summary>
    private bool _accepted;

    public CellStyleDialog(ClockLayoutCell cell, Action updatePreview)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);
        _cell = cell ?? throw new ArgumentNullException(nameof(cell));
        _updatePreview = updatePreview ?? (() => { });
        // Taken before Fill so the snapshot holds the cell's values untouched by the dialog.
        _original = CellStyle.Of(cell);

        // The blank first entry lets the user choose no font, which Optional turns into a null
        // FontFamily.
        FontCombo.Items.Add("");
        foreach (var family in Fonts.SystemFontFamilies.Select(f => f.Source).OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase))
            FontCombo.Items.Add(family);
        AlignmentCombo.ItemsSource = Enum.GetValues<CellTextAlignment>();
        VerticalCombo.ItemsSource = Enum.GetValues<CellVerticalAlignment>();
        TimerStyleCombo.ItemsSource = Enum.GetValues<ClockTimerStyle>();
        // Only timer cells show the row, but Combo_Changed still writes TimerStyle for any cell.
        TimerStyleRow.Visibility = cell.DataType == ClockDataType.Timer ? Visibility.Visible : Visibility.Collapsed;

        // Filling before _ready is set makes every change event raised by Fill return early, so
        // opening the dialog writes nothing and does not redraw.
        Fill(_original);
        _ready = true;
        // Closing fires for both OK/Cancel (setting DialogResult closes the window) and the
        // title-bar close.
        Closing += OnClosing;
    }

    private void Fill(CellStyle s)
    {
        FontCombo.Text = s.FontFamily ?? "";
        SizePointsBox.Text = s.FontSizePoints?.ToString(CultureInfo.CurrentCulture) ?? "";
        // A stored percentage outside 50–200 is only shown clamped: 250 displays as 200, but the
        // cell keeps 250 until the slider is moved.
        SizePercentSlider.Value = Math.Clamp(s.FontSizePercent, 50, 200);
        // Written here as well because setting Value to the value it already has raises no
        // ValueChanged.
        SizePercentText.Text = $"{(int)SizePercentSlider.Value} %";
        BoldCheck.IsChecked = s.Bold;
        ItalicCheck.IsChecked = s.Italic;
        ColorBox.Text = s.ForegroundHex;
        AlignmentCombo.SelectedItem = s.Alignment;
        VerticalCombo.SelectedItem = s.VerticalAlign;
        TimerStyleCombo.SelectedItem = s.TimerStyle;
        ShowLabelCheck.IsChecked = s.ShowLabel;
        LabelTextBox.Text = s.LabelOverride ?? "";
        LabelColorBox.Text = s.LabelForegroundHex ?? "";
        LabelSizeBox.Text = s.LabelFontSizePoints?.ToString(CultureInfo.CurrentCulture) ?? "";
        BorderColorBox.Text = s.BorderColorHex ?? "";
        BorderTopBox.Text = s.BorderTopPx.ToString(CultureInfo.CurrentCulture);
        BorderRightBox.Text = s.BorderRightPx.ToString(CultureInfo.CurrentCulture);
        BorderBottomBox.Text = s.BorderBottomPx.ToString(CultureInfo.CurrentCulture);
        BorderLeftBox.Text = s.BorderLeftPx.ToString(CultureInfo.CurrentCulture);
        ShowSwatch(ColorSwatch, ColorBox, required: true);
        ShowSwatch(LabelColorSwatch, LabelColorBox, required: false);
        ShowSwatch(BorderColorSwatch, BorderColorBox, required: false);
    }

    // ── Changes: written to the cell, then the preview is redrawn ───────────

    private void Font_Changed(object sender, RoutedEventArgs e)
    {
        if (!_ready) return;
        // On a selection the combo's text is not updated yet, so the picked item is read.
        var text = e is SelectionChangedEventArgs && FontCombo.SelectedItem is string picked ? picked : FontCombo.Text;
        // Blank or whitespace text becomes null; other text is trimmed.
        var font = Optional(text ?? "");
        // A selection and its text change can both arrive for one pick; the equality check avoids
        // writing and redrawing twice.
        if (font == _cell.FontFamily) return;
        _cell.FontFamily = font;
        Changed();
    }

    private void SizePoints_Changed(object sender, TextChangedEventArgs e)
    {
        if (!_ready) return;
        // Empty means automatic (the percentage applies); an invalid size is not written.
        if (TryReadOptional(SizePointsBox, 6, 400, out var points))
        {
            _cell.FontSizePoints = points;
            Changed();
        }
    }

    private void SizePercent_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        // The label is updated even before _ready, and the null check covers a call before the
        // element is connected.
        if (SizePercentText is not null) SizePercentText.Text = $"{(int)e.NewValue} %";
        if (!_ready) return;
        // The cast truncates, so 149.7 is stored as 149.
        _cell.FontSizePercent = (int)e.NewValue;
        Changed();
    }

    private void Check_Changed(object sender, RoutedEventArgs e)
    {
        if (!_ready) return;
        // One handler serves all three boxes, so all three flags are rewritten on any click.
        _cell.Bold = BoldCheck.IsChecked == true;
        _cell.Italic = ItalicCheck.IsChecked == true;
        _cell.ShowLabel = ShowLabelCheck.IsChecked == true;
        Changed();
    }

    private void Combo_Changed(object sender, SelectionChangedEventArgs e)
    {
        if (!_ready) return;
        // A null selection leaves that property unchanged.
        if (AlignmentCombo.SelectedItem is CellTextAlignment alignment) _cell.Alignment = alignment;
        if (VerticalCombo.SelectedItem is CellVerticalAlignment vertical) _cell.VerticalAlign = vertical;
        if (TimerStyleCombo.SelectedItem is ClockTimerStyle timer) _cell.TimerStyle = timer;
        Changed();
    }

    private void Color_Changed(object sender, TextChangedEventArgs e)
    {
        if (!_ready) return;
        // Each colour box is checked on its own, so a bad value in one does not block the others.
        // Foreground is required, so clearing it writes nothing; clearing a label or border colour
        // writes null.
        if (ShowSwatch(ColorSwatch, ColorBox, required: true)) _cell.ForegroundHex = ColorBox.Text.Trim();
        if (ShowSwatch(LabelColorSwatch, LabelColorBox, required: false)) _cell.LabelForegroundHex = Optional(LabelColorBox.Text);
        if (ShowSwatch(BorderColorSwatch, BorderColorBox, required: false)) _cell.BorderColorHex = Optional(BorderColorBox.Text);
        Changed();
    }

    private void Text_Changed(object sender, TextChangedEventArgs e)
    {
        if (!_ready) return;
        // Any change to one of these boxes re-reads them all; a box that fails validation keeps
        // its previous cell value.
        _cell.LabelOverride = Optional(LabelTextBox.Text);
        if (TryReadOptional(LabelSizeBox, 6, 200, out var labelSize)) _cell.LabelFontSizePoints = labelSize;
        // An empty border box is valid and writes 0.
        if (TryReadWidth(BorderTopBox, out var top)) _cell.BorderTopPx = top;
        if (TryReadWidth(BorderRightBox, out var right)) _cell.BorderRightPx = right;
        if (TryReadWidth(BorderBottomBox, out var bottom)) _cell.BorderBottomPx = bottom;
        if (TryReadWidth(BorderLeftBox, out var left)) _cell.BorderLeftPx = left;
        Changed();
    }

    private void Changed() => _updatePreview();

    // ── OK / Cancel ──────────────────────────────────────────────────────────

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        _accepted = true;
        DialogResult = true;
    }

    private void Cancel_Click(object sender, RoutedEventArgs e) => DialogResult = false;

    /// <summary>Any close but OK restores the cell as it was when the dialog opened.</summary>
    private void OnClosing(object? sender, CancelEventArgs e)
    {
        if (_accepted) return;
        // Restores all eighteen properties, including ones edited through controls that were later
        // reverted by hand.
        _original.ApplyTo(_cell);
        _updatePreview();
    }

    // ── Reading the boxes ────────────────────────────────────────────────────

    private static string? Optional(string text) => string.IsNullOrWhiteSpace(text) ? null : text.Trim();

    /// <summary>Empty reads as null; otherwise a whole number in [min, max]. Marks the box when invalid.</summary>
    private static bool TryReadOptional(TextBox box, int min, int max, out int? value)
    {
        value = null;
        // Blank counts as valid with a null value.
        var ok = string.IsNullOrWhiteSpace(box.Text);
        // Example: range 6–400 with "  12 " gives 12 and true; "abc" or "401" gives null and
        // false.
        if (!ok && int.TryParse(box.Text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out var n) && n >= min && n <= max)
        {
            value = n;
            ok = true;
        }
        MarkValid(box, ok);
        return ok;
    }

    /// <summary>A border width: empty reads as 0, otherwise 0 to 50.</summary>
    private static bool TryReadWidth(TextBox box, out int value)
    {
        var ok = TryReadOptional(box, 0, 50, out var width);
        // A rejected width still returns 0 here, but callers write only when the result is true.
        value = width ?? 0;
        return ok;
    }

    /// <summary>
    /// Shows the colour of the box in the swatch; returns whether the text is a colour (or, when
    /// not required, empty).
    /// </summary>
    private static bool ShowSwatch(Border swatch, TextBox box, bool required)
    {
        var text = box.Text.Trim();
        // Empty is valid only for the optional colours, and clears the swatch to transparent.
        if (text.Length == 0)
        {
            swatch.Background = Brushes.Transparent;
            MarkValid(box, !required);
            return !required;
        }

        try
        {
            // ColorConverter accepts named colours and # hex forms such as "#FF0000"; other text
            // throws.
            swatch.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString(text));
            MarkValid(box, true);
            return true;
        }
        catch (Exception ex) when (ex is FormatException or NotSupportedException)
        {
            swatch.Background = Brushes.Transparent;
            MarkValid(box, false);
            return false;
        }
    }

    private static void MarkValid(Control box, bool valid)
        => box.SetResourceReference(Control.BorderBrushProperty, valid ? "BorderBrush" : "DangerStrongTextBrush");

    /// <summary>The style properties of a cell, kept to restore them on Cancel.</summary>
    private sealed record CellStyle(
        string? FontFamily, int? FontSizePoints, int FontSizePercent, bool Bold, bool Italic,
        string ForegroundHex, CellTextAlignment Alignment, CellVerticalAlignment VerticalAlign,
        ClockTimerStyle TimerStyle, bool ShowLabel, string? LabelOverride, string? LabelForegroundHex,
        int? LabelFontSizePoints, string? BorderColorHex, int BorderTopPx, int BorderRightPx,
        int BorderBottomPx, int BorderLeftPx)
    {
        /// <summary>
        /// Copies all eighteen properties, the same set ApplyTo writes back.
        /// </summary>
        public static CellStyle Of(ClockLayoutCell c) => new(
            c.FontFamily, c.FontSizePoints, c.FontSizePercent, c.Bold, c.Italic,
            c.ForegroundHex, c.Alignment, c.VerticalAlign,
            c.TimerStyle, c.ShowLabel, c.LabelOverride, c.LabelForegroundHex,
            c.LabelFontSizePoints, c.BorderColorHex, c.BorderTopPx, c.BorderRightPx,
            c.BorderBottomPx, c.BorderLeftPx);

        public void ApplyTo(ClockLayoutCell c)
        {
            c.FontFamily = FontFamily;
            c.FontSizePoints = FontSizePoints;
            c.FontSizePercent = FontSizePercent;
            c.Bold = Bold;
            c.Italic = Italic;
            c.ForegroundHex = ForegroundHex;
            c.Alignment = Alignment;
            c.VerticalAlign = VerticalAlign;
            c.TimerStyle = TimerStyle;
            c.ShowLabel = ShowLabel;
            c.LabelOverride = LabelOverride;
            c.LabelForegroundHex = LabelForegroundHex;
            c.LabelFontSizePoints = LabelFontSizePoints;
            c.BorderColorHex = BorderColorHex;
            c.BorderTopPx = BorderTopPx;
            c.BorderRightPx = BorderRightPx;
            c.BorderBottomPx = BorderBottomPx;
            c.BorderLeftPx = BorderLeftPx;
        }
    }
}
