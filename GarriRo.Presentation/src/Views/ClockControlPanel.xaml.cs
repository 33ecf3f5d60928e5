using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.ViewModels;

namespace GarriRo.Presentation.Views;

/// <summary>
/// The clock operator screen (navigation target "ClockControlPanel"): shows the level, blinds
/// and remaining time of the active tournament's clock and drives IClockService — start, pause,
/// resume, previous / next level, set the remaining time (ClockTimeDialog). Opens the public
/// display as the OpenDisplay hotkey does and picks the clock layout of the tournament.
/// A clock with no levels gets the tournament's blind template loaded before it starts, as
/// LiveTournamentResume does at start-up.
/// </summary>
public partial class ClockControlPanel : UserControl
{
    private readonly IClockService _clock;
    private readonly ActiveTournamentContext _context;
    private readonly ILocalizationService _loc;
    private ClockDisplayViewModel? _vm;
    /// <summary>Set while the layout list is filled, so the selection it makes is not applied.</summary>
    private bool _loadingLayouts;

    public ClockControlPanel()
    {
        InitializeComponent();
        var sp = App.ServiceProvider!;
        _clock = sp.GetRequiredService<IClockService>();
        _context = sp.GetRequiredService<ActiveTournamentContext>();
        _loc = sp.GetRequiredService<ILocalizationService>();

        // Loaded and Unloaded come in pairs each time the frame shows or leaves the page.
        Loaded += async (_, _) =>
        {
            Attach();
            await EnsureLevelsAsync();
            _vm?.RefreshClock();
            await LoadLayoutsAsync();
        };
        Unloaded += (_, _) => Detach();
    }

    /// <summary>
    /// Called after a layout is saved in the editor: refreshes the layout list and reloads the
    /// layout shown by each open display.
    /// </summary>
    public async Task RefreshActiveLayoutAsync()
    {
        await LoadLayoutsAsync();
        foreach (var window in OpenDisplays())
        {
            if (window.LayoutId is int id) await window.ReloadLayoutAsync(id);
            else await window.ReloadActiveLayoutAsync();
        }
    }

    private void Attach()
    {
        if (_vm is not null) return;
        _vm = new ClockDisplayViewModel(_clock, _context, App.ServiceProvider, Dispatcher);
        _vm.PropertyChanged += Vm_PropertyChanged;
        DataContext = _vm;
        _context.ActiveChanged += OnActiveChanged;
        LocalizationProxy.Instance.PropertyChanged += OnLanguageChanged;
        ApplyTexts();
    }

    private void Detach()
    {
        _context.ActiveChanged -= OnActiveChanged;
        LocalizationProxy.Instance.PropertyChanged -= OnLanguageChanged;
        if (_vm is null) return;
        _vm.PropertyChanged -= Vm_PropertyChanged;
        _vm.Dispose();
        _vm = null;
        DataContext = null;
    }

    // ── Clock ────────────────────────────────────────────────────────────────

    private async void StartPause_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The tournament's status moves with its clock, as the tournament list's buttons do.
            var tournaments = App.ServiceProvider!.GetRequiredService<ITournamentService>();
            var current = _context.Current;
            if (!_clock.IsRunning)
            {
                if (!_context.HasActive)
                {
                    Show(T("clockPanel.msg.noTournament"));
                    return;
                }
                if (!await EnsureLevelsAsync())
                {
                    Show(T("clockPanel.msg.noLevels"));
                    return;
                }
                if (current!.Status == TournamentStatus.Paused) await tournaments.ResumeAsync(current.Id);
                else if (current.Status != TournamentStatus.Running) await tournaments.StartAsync(current.Id);
                await _clock.StartAsync();
            }
            else if (_clock.IsPaused)
            {
                if (current?.Status == TournamentStatus.Paused) await tournaments.ResumeAsync(current.Id);
                _clock.Resume();
            }
            else
            {
                if (current?.Status == TournamentStatus.Running) await tournaments.PauseAsync(current.Id);
                await _clock.PauseAsync();
            }
            Show("");
        }
        catch (Exception ex)
        {
            Show(ex.Message);
        }
        _vm?.RefreshClock();
    }

    private void Previous_Click(object sender, RoutedEventArgs e)
    {
        Show(_clock.GoToPreviousLevel() ? "" : T("clockPanel.msg.firstLevel"));
        _vm?.RefreshClock();
    }

    private void Next_Click(object sender, RoutedEventArgs e)
    {
        Show(_clock.GoToNextLevel() ? "" : T("clockPanel.msg.lastLevel"));
        _vm?.RefreshClock();
    }

    private void SetTime_Click(object sender, RoutedEventArgs e)
    {
        var level = _clock.CurrentLevel;
        if (level is null)
        {
            Show(T("clockPanel.msg.noLevels"));
            return;
        }

        var time = ClockTimeDialog.Ask(Window.GetWindow(this), _vm?.LevelLabel ?? "",
            _clock.Remaining, TimeSpan.FromMinutes(Math.Max(0, level.DurationMinutes)));
        if (time is not { } remaining) return;
        _clock.SetRemaining(remaining);
        _vm?.RefreshClock();
    }

    /// <summary>
    /// Loads the active tournament's blind template into a clock that has no levels, in the order
    /// of the level numbers. Returns whether the clock has levels.
    /// </summary>
    private async Task<bool> EnsureLevelsAsync()
    {
        if (_clock.Levels.Count > 0) return true;
        if (_context.Current is not { } tournament || App.ServiceProvider is not { } sp)
            return false;

        try
        {
            using var scope = sp.CreateScope();
            if (!await LiveTournamentResume.LoadLevelsAsync(scope.ServiceProvider.GetRequiredService<IBlindService>(), _clock, tournament))
                return false;
        }
        catch (Exception ex)
        {
            Show(ex.Message);
            return false;
        }

        // Loading raises no clock event, so the open displays are told.
        foreach (var window in OpenDisplays())
            window.ViewModel.RefreshClock();
        return _clock.Levels.Count > 0;
    }

    // ── Display ──────────────────────────────────────────────────────────────

    /// <summary>Same path as the OpenDisplay hotkey: activates the open display or opens one.</summary>
    private void OpenDisplay_Click(object sender, RoutedEventArgs e)
    {
        var sp = App.ServiceProvider;
        if (sp?.GetService<IHotkeyService>() is IHotkeyDisplayTarget target)
        {
            target.OpenDisplay();
            return;
        }

        var registry = sp?.GetService<IClockDisplayWindowRegistry>();
        var open = registry?.Get(_context.CurrentId ?? 0) ?? registry?.Current;
        if (open is not null) open.Activate();
        else new ClockDisplayWindow().Show();
    }

    private void FullScreen_Click(object sender, RoutedEventArgs e)
    {
        var sp = App.ServiceProvider;
        if (sp?.GetService<IHotkeyService>() is IHotkeyDisplayTarget target)
        {
            if (!target.IsDisplayOpen) Show(T("clockPanel.msg.noDisplay"));
            else target.ToggleFullScreen();
            return;
        }

        var window = sp?.GetService<IClockDisplayWindowRegistry>()?.Current;
        if (window is null || !window.IsLoaded)
        {
            Show(T("clockPanel.msg.noDisplay"));
            return;
        }
        window.WindowState = window.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
    }

    private static List<ClockDisplayWindow> OpenDisplays()
        => App.ServiceProvider?.GetService<IClockDisplayWindowRegistry>()?.All.Where(w => w.IsLoaded).ToList() ?? [];

    // ── Layout ───────────────────────────────────────────────────────────────

    /// <summary>Fills the layout list and selects the active one (the rule of ClockDisplayWindow).</summary>
    private async Task LoadLayoutsAsync()
    {
        List<ClockLayout> layouts = [];
        if (App.ServiceProvider is { } sp)
        {
            try
            {
                using var scope = sp.CreateScope();
                layouts = await scope.ServiceProvider.GetRequiredService<IClockLayoutRepository>().GetAllAsync();
            }
            catch (Exception ex)
            {
                Show(ex.Message);
            }
        }

        _loadingLayouts = true;
        try
        {
            LayoutCombo.ItemsSource = layouts;
            LayoutCombo.SelectedItem = ClockDisplayWindow.ChooseActive(layouts, _context.Current?.ClockLayoutId);
        }
        finally
        {
            _loadingLayouts = false;
        }
    }

    /// <summary>
    /// The chosen layout becomes the active tournament's clock layout and the open displays show
    /// it. Without an active tournament only the displays change.
    /// </summary>
    private async void LayoutCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_loadingLayouts || LayoutCombo.SelectedItem is not ClockLayout layout) return;
        try
        {
            var tournament = _context.Current;
            if (tournament is not null && tournament.ClockLayoutId != layout.Id)
            {
                // Only the ClockLayoutId column is written, so the tournament's other edits and its
                // concurrency token are left alone.
                var repo = App.ServiceProvider?.GetService<ITournamentRepository>();
                if (repo is not null) await repo.SetClockLayoutAsync(tournament.Id, layout.Id);
                tournament.ClockLayoutId = layout.Id;
            }

            foreach (var window in OpenDisplays())
                await window.ReloadLayoutAsync(layout.Id);
            Show(T("clockPanel.msg.layoutApplied"));
        }
        catch (Exception ex)
        {
            Show(ex.Message);
        }
    }

    // ── Texts ────────────────────────────────────────────────────────────────

    private void Vm_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(ClockDisplayViewModel.IsRunning) or nameof(ClockDisplayViewModel.IsPaused))
            UpdateState();
    }

    private void OnActiveChanged(object? sender, Tournament? tournament)
    {
        Dispatcher.InvokeAsync(async () =>
        {
            UpdateState();
            await EnsureLevelsAsync();
            _vm?.RefreshClock();
            await LoadLayoutsAsync();
        });
    }

    private void OnLanguageChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Language") Dispatcher.InvokeAsync(ApplyTexts);
    }

    private void ApplyTexts()
    {
        TitleText.Text = T("clockPanel.title");
        NextLabel.Text = T("clockPanel.nextBlinds");
        NextBreakLabel.Text = T("clockPanel.nextBreak");
        PlayersLabel.Text = T("clockPanel.players");
        PreviousButton.Content = T("clockPanel.previousLevel");
        NextButton.Content = T("clockPanel.nextLevel");
        SetTimeButton.Content = T("clockPanel.setTime");
        OpenDisplayButton.Content = T("clockPanel.openDisplay");
        FullScreenButton.Content = T("clockPanel.fullScreen");
        LayoutLabel.Text = T("clockPanel.layout");
        UpdateState();
    }

    private void UpdateState()
    {
        TournamentText.Text = _context.Current?.Name ?? T("clockPanel.noTournament");
        var running = _clock.IsRunning;
        var paused = _clock.IsPaused;
        StartPauseButton.Content = !running ? T("clockPanel.start") : paused ? T("clockPanel.resume") : T("clockPanel.pause");
        StatusText.Text = !running ? T("clockPanel.status.stopped") : paused ? T("clockPanel.status.paused") : T("clockPanel.status.running");
    }

    private void Show(string message) => MessageText.Text = message;

    private string T(string key) => _loc.T(key);
}
