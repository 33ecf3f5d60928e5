using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Asks for a whole number of chips in [min, max]. OK is enabled only while the typed value is
/// a whole number in that range; <see cref="Ask"/> returns null on cancel.
/// </summary>
public partial class ChipPromptDialog : Window
{
    private readonly int _min;
    private readonly int _max;
    private readonly ILocalizationService? _loc;

    /// <summary>The value typed, or null while it is not valid.</summary>
    public int? Value { get; private set; }

    public ChipPromptDialog(string title, string message, int min, int max, int initial)
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);
        _loc = App.ServiceProvider?.GetService<ILocalizationService>();
        // Bounds given the wrong way round are swapped rather than leaving no valid value.
        _min = Math.Min(min, max);
        _max = Math.Max(min, max);

        Title = title;
        MessageText.Text = message;
        CancelButton.Content = T("common.cancel");
        ValueBox.Text = Math.Clamp(initial, _min, _max).ToString(CultureInfo.CurrentCulture);
        Validate();
        Loaded += (_, _) => { ValueBox.Focus(); ValueBox.SelectAll(); };
    }

    /// <summary>Returns the number entered, or null when the dialog is cancelled or closed.</summary>
    public static int? Ask(Window? owner, string title, string message, int min, int max, int initial)
    {
        var dlg = new ChipPromptDialog(title, message, min, max, initial);
        if (owner is not null && owner.IsVisible) dlg.Owner = owner;
        else GarriRoDialog.ApplyOwner(dlg);
        if (dlg.Owner?.Topmost == true) dlg.Topmost = true;
        return dlg.ShowDialog() == true ? dlg.Value : null;
    }

    private void ValueBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // TextChanged can come before the buttons exist, while InitializeComponent runs.
        if (OkButton is null || HintText is null) return;
        Validate();
    }

    private void Validate()
    {
        // Spaces (also the narrow ones used as group separators) are ignored: "5 000" reads 5000.
        var text = new string(ValueBox.Text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        var range = $"{_min.ToString("N0", CultureInfo.CurrentCulture)} … {_max.ToString("N0", CultureInfo.CurrentCulture)}";
        Value = int.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var n)
                && n >= _min && n <= _max
            ? n
            : null;
        OkButton.IsEnabled = Value is not null;
        HintText.Text = Value is not null ? $"{T("chipPrompt.range")} {range}" : $"{T("chipPrompt.err.range")} {range}";
        HintText.SetResourceReference(TextBlock.ForegroundProperty, Value is not null ? "MutedBrush" : "DangerStrongTextBrush");
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        Validate();
        if (Value is null) return;
        DialogResult = true;
    }

    private string T(string key) => _loc?.T(key) ?? key;
}
