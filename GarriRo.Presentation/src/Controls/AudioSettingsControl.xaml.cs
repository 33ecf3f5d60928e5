/*
 * A WPF control for audio announcement settings: a global on/off switch, a master volume, a
 * text-to-speech voice, and one row per announcement type with its own switch, volume, test button
 * and custom sound file. The constructor resolves the services from App.ServiceProvider, fills the
 * voice list and event rows, then clears _loading. Each change handler writes straight into
 * IAudioService as the user edits. Only Save_Click persists those values, through
 * ISettingsService. Rows are built in code, and each row control carries its AnnouncementType in
 * Tag, so one handler of each kind serves every row.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.Controls;

public partial class AudioSettingsControl : UserControl
{
    /// <summary>
    /// When this is null, the constructor stops after showing an error, and every handler returns
    /// early. So the control stays inert rather than throwing.
    /// </summary>
    private readonly IAudioService?      _audio;
    private readonly GarriRo.Application.Interfaces.IAudioPlayer? _player;
    private readonly ISettingsService?   _settings;
    private readonly ILocalizationService? _loc;
    /// <summary>
    /// Stays true while the constructor assigns initial values, so any change handlers those
    /// assignments raise do not write the same values back into the audio service. If the
    /// constructor exits early because the service is missing, it is never cleared.
    /// </summary>
    private bool _loading = true;

    // Display order of event rows (excluding Error + RegistrationAnnouncement). Labels
    // are looked up lazily in BuildEventRows so a runtime language switch refreshes them.
    private static readonly AnnouncementType[] DisplayOrder =
    {
        AnnouncementType.TournamentStart,
        AnnouncementType.LevelChange,
        AnnouncementType.LevelChangeSoon,
        AnnouncementType.Pause,
        AnnouncementType.Resume,
        AnnouncementType.BreakSoon,
        AnnouncementType.BreakStart,
        AnnouncementType.BreakEnd,
        AnnouncementType.Bubble,
        AnnouncementType.FinalTable,
        AnnouncementType.BountyElimination,
        AnnouncementType.SpaceKOReveal,
        AnnouncementType.ShuffleUpAndDeal,
        AnnouncementType.TournamentWinner,
    };

    /// <summary>
    /// Types missing from this map, such as Error and RegistrationAnnouncement, are labelled by
    /// LabelFor with the plain enum name.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<AnnouncementType, string> LabelKeys = new()
    {
        [AnnouncementType.TournamentStart]   = "audio.evt.tournamentStart",
        [AnnouncementType.LevelChange]       = "audio.evt.levelChange",
        [AnnouncementType.LevelChangeSoon]   = "audio.evt.levelChangeSoon",
        [AnnouncementType.Pause]             = "audio.evt.pause",
        [AnnouncementType.Resume]            = "audio.evt.resume",
        [AnnouncementType.BreakSoon]         = "audio.evt.breakSoon",
        [AnnouncementType.BreakStart]        = "audio.evt.breakStart",
        [AnnouncementType.BreakEnd]          = "audio.evt.breakEnd",
        [AnnouncementType.Bubble]            = "audio.evt.bubble",
        [AnnouncementType.FinalTable]        = "audio.evt.finalTable",
        [AnnouncementType.BountyElimination] = "audio.evt.bountyElim",
        [AnnouncementType.SpaceKOReveal]     = "audio.evt.spaceKoReveal",
        [AnnouncementType.ShuffleUpAndDeal]  = "audio.evt.shuffleUp",
        [AnnouncementType.TournamentWinner]  = "audio.evt.winner",
    };

    /// <summary>
    /// A mapped type becomes its localized text, or the raw key if there is no localization service
    /// or it returns null. An unmapped type falls back to t.ToString(), for example "Error".
    /// </summary>
    private string LabelFor(AnnouncementType t)
        => LabelKeys.TryGetValue(t, out var key) ? _loc?.T(key) ?? key : t.ToString();

    /// <summary>
    /// Order matters here: the services must be resolved before the controls are filled, and
    /// _loading is cleared only after every initial value has been assigned.
    /// </summary>
    public AudioSettingsControl()
    {
        InitializeComponent();

        // The provider can be null, for example when the control is hosted outside the running
        // app. Then all four services stay null and the early return below applies.
        var sp = App.ServiceProvider;
        _audio    = sp?.GetService<IAudioService>();
        _player   = sp?.GetService<IAudioPlayer>();
        _settings = sp?.GetService<ISettingsService>();
        _loc      = sp?.GetService<ILocalizationService>();

        // Without the audio service, nothing is populated and no language subscription is made, so
        // the control shows just the error text.
        if (_audio is null)
        {
            StatusText.Text = T("audio.err.serviceUnavailable");
            return;
        }

        // Any change handlers these assignments trigger return early because _loading is still
        // true, so only the on-screen state changes.
        EnabledCheckBox.IsChecked     = _audio.IsEnabled;
        MasterVolumeSlider.Value      = _audio.MasterVolume;
        MasterVolumeLabel.Text        = _audio.MasterVolume.ToString();

        PopulateVoices();
        BuildEventRows();

        // Refresh on language switch — localised labels (rows + voice list +
        // the "Windows default" pseudo-voice) need re-binding.
        Unloaded += (_, __) => GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        // LocalizationProxy.Instance is a shared singleton, so the handler is removed on Unloaded.
        // Otherwise the singleton would keep this control alive and keep rebuilding its rows.
        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;

        // Cleared last, so from here on user edits reach the audio service.
        _loading = false;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name WPF bindings use for indexer changes; together with
        // "Language" it signals that localized strings may differ now.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // The rebuild is queued on the control's dispatcher rather than run inline, so it
            // executes on the UI thread after the notification has finished.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                PopulateVoices();
                BuildEventRows();
            }));
        }
    }

    /// <summary>
    /// Resolves a UI string through the localization service. Falls back to the
    /// key itself if the service isn't registered (designer contexts).
    /// </summary>
    private string T(string key, params object[] args) => _loc?.T(key, args) ?? key;

    /// <summary>
    /// Rebuilds the voice list from scratch. After startup _loading is false, so restoring the
    /// selection raises Voice_Changed, which writes the matched voice name back into the audio
    /// service.
    /// </summary>
    private void PopulateVoices()
    {
        VoiceCombo.Items.Clear();
        // First entry = "let Windows pick" sentinel — its null voice name lets the
        // TTS engine fall through to its installed default.
        VoiceCombo.Items.Add(new VoiceItem(null, T("audio.voice.windowsDefault"), "—", "—"));

        // Without a player, the method returns before the selection loop, leaving only the
        // sentinel entry and no selected item.
        if (_player is null) return;
        // Voices are grouped by culture, then gender, then name; two "en-US" voices "Zira"
        // (Female) and "David" (Male) would list David's "Male" entry after "Female", because the
        // strings compare ordinally by culture rules, F before M.
        foreach (var v in _player.GetInstalledVoices()
                               .OrderBy(v => v.Culture)
                               .ThenBy(v => v.Gender)
                               .ThenBy(v => v.Name))
        {
            // The gender string is matched case-insensitively; any value other than Female or
            // Male, including an empty string, gets the neutral bullet.
            var icon = v.Gender.Equals("Female", StringComparison.OrdinalIgnoreCase) ? "♀"
                     : v.Gender.Equals("Male",   StringComparison.OrdinalIgnoreCase) ? "♂"
                     : "•";
            // The display text combines icon, name and culture, for example "♂ David  [en-US]",
            // while Name alone is what is stored as the voice setting.
            VoiceCombo.Items.Add(new VoiceItem(v.Name, $"{icon} {v.Name}  [{v.Culture}]", v.Gender, v.Culture));
        }

        // Restore selection from settings
        var current = _audio?.VoiceName;
        // Matching is by Name, so a null current voice selects the sentinel at index 0, whose Name
        // is also null.
        for (var i = 0; i < VoiceCombo.Items.Count; i++)
        {
            if (VoiceCombo.Items[i] is VoiceItem item && item.Name == current)
            {
                VoiceCombo.SelectedIndex = i;
                return;
            }
        }
        // Reached when the saved voice name is not among the installed voices, so the combo falls
        // back to the sentinel.
        VoiceCombo.SelectedIndex = 0; // "Let Windows choose"
    }

    /// <summary>
    /// Discards and recreates every row, one per DisplayOrder entry, reading each type's current
    /// enabled flag, volume and custom sound from the audio service so a rebuild reflects in-memory
    /// edits as well as saved ones.
    /// </summary>
    private void BuildEventRows()
    {
        EventsList.Items.Clear();
        if (_audio is null) return;

        foreach (var type in DisplayOrder)
        {
            var label     = LabelFor(type);   // lazy — refresh on language change
            var enabled   = _audio.IsTypeEnabled(type);
            var volume    = _audio.GetTypeVolume(type);
            var customRaw = _audio.GetCustomSound(type);
            // An empty custom sound is surfaced as "(default)" so the user knows
            // the next play falls back to the default sound.
            var custom    = string.IsNullOrEmpty(customRaw) ? null : customRaw;

            // Outer Border = the card frame.
            var card = new Border
            {
                BorderThickness = new Thickness(0, 0, 0, 1),
                BorderBrush     = ThemeBrushes.Border,
                Padding         = new Thickness(0, 8, 0, 8),
                Margin          = new Thickness(0),
            };

            // Five columns: a fixed 220-pixel label column, a star-sized slider column taking the
            // remaining width, then auto-sized volume text, test button and browse/reset buttons.
            // Two rows: controls on top, file path beneath.
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(220) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });  // row 2

            // Column 0: enable checkbox + label
            var labelPanel = new StackPanel { Orientation = Orientation.Horizontal };
            // IsChecked is set in the initializer before Checked/Unchecked are subscribed, so
            // building the row raises no write to the service even when _loading is false.
            var cb = new CheckBox
            {
                IsChecked = enabled,
                Tag = type,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 8, 0),
            };
            cb.Checked += TypeEnabled_Changed;
            cb.Unchecked += TypeEnabled_Changed;
            labelPanel.Children.Add(cb);
            labelPanel.Children.Add(new TextBlock
            {
                Text = label,
                Foreground = ThemeBrushes.Text,
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.SemiBold,
            });
            Grid.SetColumn(labelPanel, 0);
            Grid.SetRow(labelPanel, 0);
            grid.Children.Add(labelPanel);

            // Column 1: volume slider
            var slider = new Slider
            {
                Minimum = 0, Maximum = 100, Value = volume,
                Tag = type,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(8, 0, 8, 0),
            };
            // Subscribed after Value is set, so the initial volume does not trigger a
            // SetTypeVolume call.
            slider.ValueChanged += TypeVolume_Changed;
            Grid.SetColumn(slider, 1);
            Grid.SetRow(slider, 0);
            grid.Children.Add(slider);

            // Column 2: volume label
            var volLabel = new TextBlock
            {
                Text = ((int)slider.Value).ToString(),
                Foreground = ThemeBrushes.Gold,
                FontFamily = new System.Windows.Media.FontFamily("Consolas"),
                Width = 36,
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Tag = $"vol_{type}",
            };
            // This second handler updates the number next to the slider on every move, independent
            // of _loading, truncating for example 42.9 to "42".
            slider.ValueChanged += (_, e) => volLabel.Text = ((int)e.NewValue).ToString();
            Grid.SetColumn(volLabel, 2);
            Grid.SetRow(volLabel, 0);
            grid.Children.Add(volLabel);

            // Action buttons colours are semantic (TEST green, ✕ red) — keep literals,
            // they're identical in both themes by design.
            var btnTest = new Button
            {
                Content = "▶",
                Tag = type,
                Margin = new Thickness(8, 0, 4, 0),
                Padding = new Thickness(10, 4, 10, 4),
                ToolTip = T("audio.row.test.tooltip"),
                Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0x2E, 0x7D, 0x32)),
                Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xFF, 0xFF, 0xFF)),
                BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0x1B, 0x5E, 0x20)),
                BorderThickness = new Thickness(1),
                FontWeight = FontWeights.Bold,
                Cursor = System.Windows.Input.Cursors.Hand,
            };
            btnTest.Click += TestRow_Click;
            Grid.SetColumn(btnTest, 3);
            Grid.SetRow(btnTest, 0);
            grid.Children.Add(btnTest);

            var actionPanel = new StackPanel { Orientation = Orientation.Horizontal };

            var btnBrowse = new Button
            {
                Content = "📁",
                Tag = type,
                Padding = new Thickness(10, 4, 10, 4),
                ToolTip = T("audio.row.browse.tooltip"),
                Background  = ThemeBrushes.ButtonBackground,
                Foreground  = ThemeBrushes.ButtonForeground,
                BorderBrush = ThemeBrushes.Gold,
                BorderThickness = new Thickness(1),
                FontWeight = FontWeights.Bold,
                Cursor = System.Windows.Input.Cursors.Hand,
            };
            btnBrowse.Click += Browse_Click;
            actionPanel.Children.Add(btnBrowse);

            var btnReset = new Button
            {
                Content = "✕",
                Tag = type,
                Padding = new Thickness(10, 4, 10, 4),
                Margin = new Thickness(4, 0, 0, 0),
                ToolTip = T("audio.row.reset.tooltip"),
                Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xC6, 0x28, 0x28)),
                Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xFF, 0xFF, 0xFF)),
                BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0x8E, 0x1C, 0x1C)),
                BorderThickness = new Thickness(1),
                FontWeight = FontWeights.Bold,
                Cursor = System.Windows.Input.Cursors.Hand,
            };
            btnReset.Click += Reset_Click;
            actionPanel.Children.Add(btnReset);

            Grid.SetColumn(actionPanel, 4);
            Grid.SetRow(actionPanel, 0);
            grid.Children.Add(actionPanel);

            // Row 2: custom-file path
            var pathText = new TextBlock
            {
                Text = string.IsNullOrEmpty(custom) ? T("audio.row.defaultSound") : System.IO.Path.GetFileName(custom),
                Foreground = string.IsNullOrEmpty(custom) ? ThemeBrushes.MutedText : ThemeBrushes.Gold,
                FontSize = 11,
                FontStyle = string.IsNullOrEmpty(custom) ? FontStyles.Italic : FontStyles.Normal,
                Margin = new Thickness(28, 4, 0, 0),
                TextTrimming = TextTrimming.CharacterEllipsis,
                Tag = $"path_{type}",
            };
            // Only a custom file gets a tooltip, showing its full path while the row text shows
            // just the file name.
            if (!string.IsNullOrEmpty(custom))
            {
                pathText.ToolTip = custom;
            }
            Grid.SetColumn(pathText, 0);
            // Spans all five columns so a long file name can use the full card width before being
            // trimmed with an ellipsis.
            Grid.SetColumnSpan(pathText, 5);
            Grid.SetRow(pathText, 1);
            grid.Children.Add(pathText);

            card.Child = grid;
            EventsList.Items.Add(card);
        }
    }

    // ── Refresh helpers ───────────────────────────────────────────────────────

    private void RefreshPathLabel(AnnouncementType t)
    {
        // Updates just one row's path line instead of rebuilding every row. The row is found by
        // its path TextBlock's Tag, for example "path_Bubble", and the search stops at the first
        // match. If no row carries that tag, nothing changes.
        if (_audio is null) return;
        var custom = _audio.GetCustomSound(t);
        // Find the row's path TextBlock by Tag and update it in place.
        foreach (var item in EventsList.Items)
        {
            if (item is not Border card) continue;
            if (card.Child is not Grid grid) continue;
            foreach (UIElement child in grid.Children)
            {
                if (child is not TextBlock tb) continue;
                if (tb.Tag as string != $"path_{t}") continue;
                tb.Text = string.IsNullOrEmpty(custom) ? T("audio.row.defaultSound") : System.IO.Path.GetFileName(custom);
                tb.Foreground = string.IsNullOrEmpty(custom) ? ThemeBrushes.MutedText : ThemeBrushes.Gold;
                tb.FontStyle = string.IsNullOrEmpty(custom) ? FontStyles.Italic : FontStyles.Normal;
                // Clearing the tooltip matters after a reset, otherwise the old full path would
                // still appear on hover.
                tb.ToolTip = string.IsNullOrEmpty(custom) ? null : custom;
                return;
            }
        }
    }

    // ── Top-level handlers ────────────────────────────────────────────────────

    private void Enabled_Changed(object sender, RoutedEventArgs e)
    {
        if (_loading || _audio is null) return;
        // An indeterminate (null) checkbox state is treated as disabled.
        _audio.IsEnabled = EnabledCheckBox.IsChecked ?? false;
    }

    private void MasterVolume_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        // The label can still be unassigned if the slider raises this while the XAML is being
        // loaded, hence the null check. The label text is updated even while _loading is true.
        if (MasterVolumeLabel is not null)
        {
            MasterVolumeLabel.Text = ((int)e.NewValue).ToString();
        }
        if (_loading || _audio is null) return;
        // The slider's double is truncated, not rounded, so 57.8 becomes master volume 57.
        _audio.MasterVolume = (int)e.NewValue;
    }

    // ── Voice handlers ────────────────────────────────────────────────────────

    private void Voice_Changed(object sender, SelectionChangedEventArgs e)
    {
        if (_loading || _audio is null) return;
        // Items.Clear during a rebuild can raise this with no selection; the type check skips that
        // case.
        if (VoiceCombo.SelectedItem is VoiceItem v)
        {
            // Choosing the "Windows default" sentinel passes null, which the
            // AudioPlayer treats as "use installed default".
            _audio.VoiceName = v.Name;
        }
    }

    /// <summary>
    /// Being async void, any exception not caught here would escape to the dispatcher, so failures
    /// are shown in the status text instead.
    /// </summary>
    private async void VoiceTest_Click(object sender, RoutedEventArgs e)
    {
        if (_audio is null) return;
        try
        {
            // Speaks a localized test phrase at high priority using the currently selected voice.
            await _audio.SpeakAsync(T("audio.voice.testPhrase"), AudioPriority.High);
            StatusText.Text = T("audio.status.voiceTested");
        }
        catch (Exception ex) { StatusText.Text = "✗ " + ex.Message; }
    }

    private void TypeEnabled_Changed(object sender, RoutedEventArgs e)
    {
        if (_loading || _audio is null) return;
        // The row's AnnouncementType comes from the checkbox Tag set in BuildEventRows.
        if (sender is CheckBox cb && cb.Tag is AnnouncementType t)
        {
            _audio.SetTypeEnabled(t, cb.IsChecked ?? false);
        }
    }

    private void TypeVolume_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        if (_loading || _audio is null) return;
        if (sender is Slider s && s.Tag is AnnouncementType t)
        {
            // The same truncation as the master volume applies, so a value of 0 to 100 reaches the
            // service as an int.
            _audio.SetTypeVolume(t, (int)e.NewValue);
        }
    }

    /// <summary>
    /// Plays the announcement for this row's type. Unlike the edit handlers, it does not check
    /// _loading.
    /// </summary>
    private async void TestRow_Click(object sender, RoutedEventArgs e)
    {
        if (_audio is null) return;
        if (sender is Button b && b.Tag is AnnouncementType t)
        {
            try
            {
                await _audio.AnnounceAsync(t);
                StatusText.Text = T("audio.status.tested", LabelFor(t));
            }
            catch (Exception ex) { StatusText.Text = "✗ " + ex.Message; }
        }
    }

    /// <summary>
    /// Cancelling the dialog returns without touching the service or the row.
    /// </summary>
    private void Browse_Click(object sender, RoutedEventArgs e)
    {
        if (_audio is null) return;
        if (sender is not Button b || b.Tag is not AnnouncementType t) return;

        var dlg = new Microsoft.Win32.OpenFileDialog
        {
            Title  = T("audio.dlg.customSound.title", LabelFor(t)),
            Filter = T("audio.dlg.customSound.filter"),
        };
        if (dlg.ShowDialog() != true) return;

        // The path is stored only in the audio service; it is written to settings when Save_Click
        // runs.
        _audio.SetCustomSound(t, dlg.FileName);
        RefreshPathLabel(t);
        StatusText.Text = T("audio.status.customSet", LabelFor(t));
    }

    private void Reset_Click(object sender, RoutedEventArgs e)
    {
        if (_audio is null) return;
        if (sender is not Button b || b.Tag is not AnnouncementType t) return;

        // Passing null clears the custom sound, so RefreshPathLabel shows the localized
        // default-sound text again.
        _audio.SetCustomSound(t, null);
        RefreshPathLabel(t);
        StatusText.Text = T("audio.status.defaultRestored", LabelFor(t));
    }

    private async void Save_Click(object sender, RoutedEventArgs e)
    {
        // Saving needs both services, because the audio service writes itself through the settings
        // service.
        if (_audio is null || _settings is null)
        {
            StatusText.Text = T("audio.err.serviceUnavailableShort");
            return;
        }

        try
        {
            await _audio.SaveSettingsAsync(_settings);
            StatusText.Text = T("audio.status.saved");
        }
        catch (Exception ex)
        {
            StatusText.Text = "✗ " + ex.Message;
        }
    }

    /// <summary>
    /// Always previews the LevelChange announcement, whatever row is selected.
    /// </summary>
    private async void Test_Click(object sender, RoutedEventArgs e)
    {
        if (_audio is null)
        {
            StatusText.Text = T("audio.err.serviceUnavailable");
            return;
        }

        try
        {
            await _audio.AnnounceAsync(AnnouncementType.LevelChange);
            StatusText.Text = T("audio.status.testedLevelChange");
        }
        catch (Exception ex)
        {
            StatusText.Text = "✗ " + ex.Message;
        }
    }

    /// <summary>
    /// The sentinel entry has a null Name and "—" for gender and culture. Installed voices carry
    /// their own values, and only Name is written to the audio service.
    /// </summary>
    private sealed record VoiceItem(string? Name, string DisplayName, string Gender, string Culture);
}
