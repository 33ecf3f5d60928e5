/*
 * Edits a clock time as minutes and seconds, kept between zero and a level duration, through two
 * text boxes, a slider and step buttons. Buttons and slider funnel into Display, which writes the
 * boxes and slider under the _syncing flag and then calls Validate; typed text goes through
 * Validate first and then moves the slider. Current holds the last valid time or null and enables
 * the OK button, and Accept copies it into Result. Ask is the modal entry point and returns
 * Result, or null when the dialog is cancelled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class ClockTimeDialog : Window
{
    private readonly TimeSpan _max;
    private readonly ILocalizationService? _loc;
    /// <summary>
    /// Set while code writes the boxes or slider, so their change handlers do not loop back into
    /// Display or Validate.
    /// </summary>
    private bool _syncing;
    /// <summary>
    /// Set only by Ask; tells Accept whether to finish with DialogResult, which WPF allows only for
    /// a window opened with ShowDialog, or with Close.
    /// </summary>
    private bool _shownAsDialog;

    public TimeSpan? Result { get; private set; }
    internal TimeSpan? Current { get; private set; }

    public ClockTimeDialog(string levelText, TimeSpan current, TimeSpan levelDuration)
    {
        InitializeComponent();
        try { DarkTitleBar.Apply(this); } catch { }

        _loc = App.ServiceProvider?.GetService<ILocalizationService>();
        _max = levelDuration;

        LevelText.Text = levelText;
        MaxText.Text = ClockTime.Format(_max);
        FullButton.Content = ClockTime.Format(_max);
        // Whole seconds, floored; a negative level duration gives a maximum of 0.
        TimeSlider.Maximum = Math.Max(0, Math.Floor(_max.TotalSeconds));

        // Clamps the starting time, so with a 05:00 level, 07:30 shows as 05:00 and -00:10 as
        // 00:00.
        Display(current < TimeSpan.Zero ? TimeSpan.Zero
            : current > _max ? _max : current);

        Loaded += (_, _) => { MinutesBox.Focus(); MinutesBox.SelectAll(); };
    }

    public static TimeSpan? Ask(Window? owner, string levelText, TimeSpan current, TimeSpan levelDuration)
    {
        var dlg = new ClockTimeDialog(levelText, current, levelDuration);

        if (owner is not null && owner.IsVisible)
            dlg.Owner = owner;
        else
            GarriRoDialog.ApplyOwner(dlg);

        // Follows the owner's always-on-top state so the modal stays visible
        // above a topmost clock window.
        if (dlg.Owner?.Topmost == true) dlg.Topmost = true;

        dlg._shownAsDialog = true;
        return dlg.ShowDialog() == true ? dlg.Result : null;
    }

    /// <summary>
    /// Without a localization service the raw key is shown instead of a translated hint.
    /// </summary>
    private string T(string key, params object[] args)
        => _loc is null ? key : _loc.T(key, args);

    private void Display(TimeSpan time)
    {
        _syncing = true;
        try
        {
            // Floors to whole seconds, so 02:05.9 shows minutes "02", seconds "05" and a slider
            // value of 125.
            long total = (long)Math.Floor(time.TotalSeconds);
            MinutesBox.Text = (total / 60).ToString("00");
            SecondsBox.Text = (total % 60).ToString("00");
            TimeSlider.Value = total;
        }
        finally { _syncing = false; }
        Validate();
    }

    private void Validate()
    {
        var error = ClockTime.TryRead(MinutesBox.Text, SecondsBox.Text, _max, out var value);
        Current = error == ClockTimeError.None ? value : null;
        OkButton.IsEnabled = Current is not null;

        if (error == ClockTimeError.None)
        {
            HintText.Text = T("clock.adjust.range", ClockTime.Format(_max));
            // A resource reference rather than a fixed brush, so the hint colour follows theme
            // changes.
            HintText.SetResourceReference(TextBlock.ForegroundProperty, "SecondaryTextBrush");
        }
        else
        {
            HintText.Text = error switch
            {
                ClockTimeError.AboveLevel => T("clock.adjust.err.max", ClockTime.Format(_max)),
                ClockTimeError.Negative => T("clock.adjust.err.negative"),
                ClockTimeError.NoLevel => T("clock.adjust.err.noLevel"),
                _ => T("clock.adjust.err.format")
            };
            HintText.SetResourceReference(TextBlock.ForegroundProperty, "DangerStrongTextBrush");
        }
    }

    private void TimeBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The null check skips TextChanged events raised before all named controls are connected.
        if (_syncing || !IsInitialized || OkButton is null) return;
        Validate();
        if (Current is { } value)
        {
            _syncing = true;
            try { TimeSlider.Value = Math.Floor(value.TotalSeconds); }
            finally { _syncing = false; }
        }
    }

    private void TimeBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        => (sender as TextBox)?.SelectAll();

    private void TimeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        if (_syncing || OkButton is null) return;
        // Rounds the slider's fractional value, so 125.6 becomes 126 seconds, shown as 02:06.
        Display(TimeSpan.FromSeconds(Math.Round(e.NewValue)));
    }

    /// <summary>
    /// When the boxes hold invalid text, the step buttons start from the slider position instead.
    /// </summary>
    private TimeSpan Typed => Current ?? TimeSpan.FromSeconds(TimeSlider.Value);

    private void Zero_Click(object sender, RoutedEventArgs e) => Display(TimeSpan.Zero);
    private void Full_Click(object sender, RoutedEventArgs e) => Display(_max);

    private void Minus_Click(object sender, RoutedEventArgs e)
    {
        // With 00:40 typed, one minute less is clamped to 00:00.
        var next = Typed - TimeSpan.FromMinutes(1);
        Display(next < TimeSpan.Zero ? TimeSpan.Zero : next);
    }

    private void Plus_Click(object sender, RoutedEventArgs e)
    {
        var next = Typed + TimeSpan.FromMinutes(1);
        // With a 05:00 level, 04:30 plus one minute is clamped to 05:00.
        Display(next > _max ? _max : next);
    }

    private void Ok_Click(object sender, RoutedEventArgs e) => Accept();

    internal bool Accept()
    {
        // Re-validates so the result matches the box text at the moment of acceptance; invalid
        // text leaves the dialog open and returns false.
        Validate();
        if (Current is not { } value) return false;
        Result = value;
        if (_shownAsDialog) DialogResult = true;
        else Close();
        return true;
    }
}
