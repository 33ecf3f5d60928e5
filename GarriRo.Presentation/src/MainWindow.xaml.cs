/*
 * Hosts the application's main shell window. On load it pulls services from App.ServiceProvider,
 * builds the navigation service over ContentFrame, and resumes live tournaments before showing the
 * dashboard. It then fills the sidebar, the banners and the next-step start guide. Clock and
 * active-tournament events are marshalled onto the dispatcher and all funnel into RefreshTicker,
 * which also redraws the tournament context bar. Keyboard input passes through a fixed chain: text
 * boxes, the recorder box, F12 tournament switching, then the configurable hotkeys. Subscriptions
 * made in the constructor and on load are undone in Window_Unloaded, which detaches the stored
 * handler delegates.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Serilog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Assigned in Window_Loaded; the null! only silences the compiler, so code that runs
        /// before Loaded sees null here.
        /// </summary>
        private NavigationService _navigationService = null!;
        /// <summary>
        /// Each of these services is resolved with GetService and stays null when not registered,
        /// so every consumer null-checks it before use.
        /// </summary>
        private IHotkeyService? _hotkeys;
        private IClockService? _clock;
        private ActiveTournamentContext? _ctx;
        private GarriRo.Application.Services.ILocalizationService? _loc;
        /// <summary>
        /// The handlers are kept in fields because unsubscribing needs the exact delegate instances
        /// that were added; a fresh lambda in DetachClock would not match and would remove nothing.
        /// </summary>
        private EventHandler? _clockTickHandler;
        private EventHandler<GarriRo.Domain.Entities.BlindLevel>? _clockLevelHandler;
        private EventHandler? _clockStateHandler;
        /// <summary>
        /// Kept for the same reason as the clock handlers: DetachActiveContext must remove this
        /// very instance from ActiveChanged.
        /// </summary>
        private EventHandler<GarriRo.Domain.Entities.Tournament?>? _ctxChangedHandler;

        /// <summary>Minimum seats to start a tournament (a tournament needs two players).</summary>
        private const int MinPlayersToStart = 2;

        /// <summary>Guide tournament the user focused, or null = follow the guide's own choice.</summary>
        private int? _pinnedGuideTournamentId;

        /// <summary>Tag of the currently shown view ("DashboardView" by default).</summary>
        private string? _currentViewName;

        /// <summary>
        /// Only XAML setup and event wiring happen here; every service lookup is deferred to
        /// Window_Loaded.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Both helpers receive the window itself and are called before it is shown.
            GarriRo.Presentation.Services.DarkTitleBar.Apply(this);
            GarriRo.Presentation.Services.MicaBackdrop.Apply(this);
            Loaded += Window_Loaded;
            Unloaded += Window_Unloaded;
            PreviewKeyDown += MainWindow_PreviewKeyDown;
            // LocalizationProxy.Instance is a shared object, so this subscription would keep the
            // window reachable; Window_Unloaded removes it.
            LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        }

        /// <summary>
        /// Reverses the constructor's localization subscription and the clock and context
        /// subscriptions made during load.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            DetachClock();
            DetachActiveContext();
        }

        /// <summary>
        /// "Item[]" is the property name WPF uses to signal that indexer bindings changed; together
        /// with "Language" it means the texts must be rebuilt.
        /// </summary>
        private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            {
                // Posted to the dispatcher so the rebuild runs on the UI thread, after the current
                // change notification has finished.
                Dispatcher.BeginInvoke(() =>
                {
                    ApplyLocalization();
                    RefreshTicker();
                    RefreshStatusReady();
                });
            }
        }

        /// <summary>
        /// Being async void, any exception escaping here could not be observed by a caller, so the
        /// whole body sits in a try and reports failures in the status bar instead.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var sp = App.ServiceProvider
                         ?? throw new InvalidOperationException("Service provider not initialized.");

                // The navigation service is built first because NavigateToView below depends on
                // it.
                _navigationService = new NavigationService(ContentFrame, sp);
                _loc = sp.GetService<GarriRo.Application.Services.ILocalizationService>();

                var version = Assembly.GetExecutingAssembly().GetName().Version;
                VersionTextBlock.Text = version is null ? "v?" : $"v{version.Major}.{version.Minor}.{version.Build}";

                // Resume tournaments that were live when the app last ran
                try
                {
                    // The resume is awaited before the dashboard is shown, so the first render
                    // happens after it completes. A failure here is only logged, and start-up
                    // continues.
                    await GarriRo.Presentation.Services.LiveTournamentResume.ResumeAsync(sp);
                }
                catch (Exception rex)
                {
                    Log.Warning(rex, "Live tournaments not resumed at start-up");
                }

                // The dashboard is the initial view, and its nav button is highlighted to match.
                NavigateToView("DashboardView");
                HighlightActiveNavButton("DashboardView");
                RefreshStatusReady();
                ApplyLocalization();
                ApplyMyClubVisibility();
                ApplyTrialBanner();
                RefreshStartGuide();
                // The context and the clock are attached before RefreshTicker so that its first
                // pass reads the live services rather than nulls.
                AttachActiveContext();
                AttachClock();
                RefreshTicker();
                await RefreshLogoAsync();
                AttachSpaceKoWarmUpIndicator();

                // Global dashboard shortcuts (configurable in Settings)
                _hotkeys = sp.GetService<IHotkeyService>();
                // The service is stored before ReloadAsync completes, so PreviewKeyDown may
                // already forward keys to it during the reload.
                if (_hotkeys != null) await _hotkeys.ReloadAsync();
            }
            catch (Exception ex)
            {
                // Any start-up failure ends up here; the remaining steps after the failing one are
                // skipped.
                StatusTextBlock.Text = T("status.error", ex.Message);
            }
        }

        /// <summary>Localized string from the app-wide ILocalizationService, falling back to the key.</summary>
        private string T(string key, params object[] args) => _loc?.T(key, args) ?? key;

        /// <summary>
        /// Shows progress of the SpaceKo video warm-up in the status area, if that service is
        /// registered. PropertyChanged is forwarded through the dispatcher so the TextBlock is only
        /// touched on the UI thread.
        /// </summary>
        private void AttachSpaceKoWarmUpIndicator()
        {
            var sp = App.ServiceProvider;
            var warmer = sp?.GetService<SpaceKoVideoWarmUpService>();
            if (warmer is null) return;

            warmer.PropertyChanged += (_, _) =>
            {
                Dispatcher.InvokeAsync(() => UpdateSpaceKoWarmUpStatus(warmer));
            };

            // The current state is applied once now, because the subscription only reports later
            // changes.
            UpdateSpaceKoWarmUpStatus(warmer);
        }

        /// <summary>
        /// Handles three cases. With nothing to warm, the indicator is hidden. While running, it
        /// shows gold progress, e.g. 3 of 10. Once complete with at least one video warmed, it
        /// turns green and hides after five seconds. In any other state the indicator keeps what it
        /// last showed.
        /// </summary>
        private void UpdateSpaceKoWarmUpStatus(SpaceKoVideoWarmUpService warmer)
        {
            if (warmer.TotalCount == 0)
            {
                SpaceKoWarmUpStatus.Visibility = Visibility.Collapsed;
                return;
            }

            if (warmer.IsRunning)
            {
                SpaceKoWarmUpStatus.Text = T("status.spaceKoWarmingUp", warmer.WarmedCount, warmer.TotalCount);
                SpaceKoWarmUpStatus.Foreground = GarriRo.Presentation.Services.ThemeBrushes.Gold;
                SpaceKoWarmUpStatus.Visibility = Visibility.Visible;
                return;
            }

            if (warmer.IsComplete && warmer.WarmedCount > 0)
            {
                SpaceKoWarmUpStatus.Text = T("status.spaceKoReady", warmer.WarmedCount);
                SpaceKoWarmUpStatus.Foreground = GarriRo.Presentation.Services.ThemeBrushes.SuccessText;
                SpaceKoWarmUpStatus.Visibility = Visibility.Visible;

                // The delay's continuation runs off the UI thread, so the hide is marshalled back
                // through the dispatcher. The task is discarded, and each completed notification
                // schedules its own hide.
                _ = Task.Delay(5000).ContinueWith(_ => Dispatcher.InvokeAsync(() => SpaceKoWarmUpStatus.Visibility = Visibility.Collapsed));
            }
        }

        /// <summary>
        /// Public, so callers outside this window can re-run it. The logo path is read from the
        /// "ui.logoPath" setting; the image is collapsed when there is no settings service, no
        /// usable path, or any load error.
        /// </summary>
        public async Task RefreshLogoAsync()
        {
            try
            {
                var settings = App.ServiceProvider?.GetService<ISettingsService>();
                if (settings is null)
                {
                    LogoImage.Visibility = Visibility.Collapsed;
                    return;
                }

                var path = await settings.GetAsync("ui.logoPath");
                // A blank path, or a path whose file no longer exists, clears any previous image
                // as well as hiding it.
                if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
                {
                    LogoImage.Source = null;
                    LogoImage.Visibility = Visibility.Collapsed;
                    return;
                }

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not kept open
                // afterwards. Freeze makes the bitmap immutable and usable from any thread.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                // A relative path makes this Uri constructor throw; the catch below then hides the
                // logo.
                bitmap.UriSource = new Uri(path, UriKind.Absolute);
                bitmap.EndInit();
                bitmap.Freeze();

                LogoImage.Source = bitmap;
                LogoImage.Visibility = Visibility.Visible;
            }
            catch
            {
                // Any failure in reading the setting or decoding the image leaves the logo hidden
                // with no source.
                LogoImage.Source = null;
                LogoImage.Visibility = Visibility.Collapsed;
            }
        }

        // The bottom status bar announces readiness.
        private void RefreshStatusReady()
        {
            StatusTextBlock.Text = T("status.ready");
        }

        /// <summary>
        /// The local T shadows the class-level T, so the sidebar labels come from UIStrings.Get
        /// rather than from the ILocalizationService.
        /// </summary>
        private void ApplyLocalization()
        {
            string T(string key) => UIStrings.Get(key);

            NavDashboard.Content   = T("nav.dashboard");
            NavLabelPrepare.Text  = T("nav.prepare");
            NavPlayers.Content     = T("nav.players");
            NavTournaments.Content = T("nav.tournaments");
            NavLabelPlay.Text     = T("nav.play");
            NavBounties.Content    = T("nav.bounties");
            NavLabelAnalyze.Text  = T("nav.analyze");
            NavStats.Content       = T("nav.stats");
            NavStandings.Content   = T("nav.standings");
            // This entry uses a fixed label rather than a key, so it does not change with the
            // language.
            NavMyClub.Content      = "♣ MON CLUB";
            NavLabelConfig.Text   = T("nav.config");
            NavSettings.Content    = T("nav.settings");
            NavHelp.Content        = T("nav.help");
        }

        /// <summary>
        /// The club entry is visible only when IsClubAdmin is exactly true. A missing service, a
        /// null or false flag, or an exception all collapse it.
        /// </summary>
        private void ApplyMyClubVisibility()
        {
            try
            {
                var apiAuth = App.ServiceProvider?.GetService<IApiAuthState>();
                NavMyClub.Visibility = apiAuth?.IsClubAdmin == true ? Visibility.Visible : Visibility.Collapsed;
            }
            catch { NavMyClub.Visibility = Visibility.Collapsed; }
        }

        /// <summary>
        /// Rebuilds the banner from scratch and replaces the host's child on every call. When the
        /// license service is missing, the trial is not active, or an exception is thrown, the host
        /// is emptied.
        /// </summary>
        public void ApplyTrialBanner()
        {
            try
            {
                var ls = App.ServiceProvider?.GetService<ILicenseService>();
                if (ls is null || !ls.IsTrialActive())
                {
                    TrialBannerHost.Child = null;
                    return;
                }
                // The remaining day count is passed as the format argument of the banner text.
                var d = ls.TrialDaysRemaining;
                var proxy = LocalizationProxy.Instance;
                var orange = new System.Windows.Media.SolidColorBrush(
                    System.Windows.Media.Color.FromRgb(0xE6, 0x51, 0x00));

                // Left text
                var textBlock = new System.Windows.Controls.TextBlock
                {
                    Text = proxy.T("trial.banner.text", d),
                    Foreground = System.Windows.Media.Brushes.White,
                    FontWeight = System.Windows.FontWeights.Bold,
                    FontSize = 14,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    TextWrapping = System.Windows.TextWrapping.Wrap
                };

                // Activate button (white on orange)
                var btnText = new System.Windows.Controls.TextBlock
                {
                    Text = proxy.T("trial.banner.activate"),
                    Foreground = orange,
                    FontWeight = System.Windows.FontWeights.Bold,
                    FontSize = 13,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                };
                // A Border styled as a button; its click comes from MouseLeftButtonUp, since
                // Border has no Click event.
                var btn = new System.Windows.Controls.Border
                {
                    Background = System.Windows.Media.Brushes.White,
                    CornerRadius = new System.Windows.CornerRadius(4),
                    Padding = new System.Windows.Thickness(18, 7, 18, 7),
                    Margin = new System.Windows.Thickness(16, 0, 0, 0),
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Child = btnText
                };
                btn.MouseLeftButtonUp += (_, _) =>
                {
                    // The static flag is set before navigating, so it is already in place when the
                    // navigation to SettingsView runs.
                    SettingsView.RequestLicenseTab = true;
                    NavigateToView("SettingsView");
                    HighlightActiveNavButton("SettingsView");
                };

                // Layout: text on left, button on right
                var dock = new System.Windows.Controls.DockPanel
                {
                    Margin = new System.Windows.Thickness(16, 8, 16, 8)
                };
                // In a DockPanel the last child fills the remaining space, so the button is docked
                // right and added first, and the text is added last to take the rest of the width.
                System.Windows.Controls.DockPanel.SetDock(btn, System.Windows.Controls.Dock.Right);
                dock.Children.Add(btn);
                dock.Children.Add(textBlock);

                TrialBannerHost.Child = new System.Windows.Controls.Border
                {
                    Background = orange,
                    Child = dock
                };
            }
            catch { TrialBannerHost.Child = null; }
        }

        /// <summary>
        /// The guide proposes a tournament; <see cref="GuideOpenRegistration"/> pins it
        /// instead, until no real tournament remains to start.
        /// </summary>
        public void SetStartGuideTournament(int tournamentId)
        {
            // Pins the tournament and redraws immediately. RefreshStartGuide drops the pin once
            // that tournament is no longer in Created state.
            _pinnedGuideTournamentId = tournamentId;
            RefreshStartGuide();
        }

        /// <summary>
        /// Next-step guide docked in the sidebar: checklist of the current flow with
        /// the real fill state. Tournament-free apps show only the create step.
        /// </summary>
        public async void RefreshStartGuide()
        {
            // A DI scope is created per refresh, and the repository and table service are resolved
            // from it. The using declaration disposes the scope when the method ends, after all
            // awaits.
            try
            {
                using var scope = App.ServiceProvider?.CreateScope();
                var repo = scope?.ServiceProvider.GetService<ITournamentRepository>();
                if (repo is null) { StartGuideHost.Child = null; return; }

                // Only the repository's active tournaments are considered. The loop below notes
                // whether any of them is running or paused.
                var tournaments = await repo.GetActiveAsync();
                var runningOrBreak = false;
                foreach (var tn in tournaments)
                    if (tn.Status is TournamentStatus.Running or TournamentStatus.Paused)
                        runningOrBreak = true;

                Domain.Entities.Tournament? target = null;
                // The pin holds only while its tournament is among the active ones and still in
                // Created state. Example: pin 7, then tournament 7 starts. No match is found, the
                // pin is cleared, and the first Created tournament is picked instead.
                if (_pinnedGuideTournamentId is { } pinned)
                {
                    foreach (var tn in tournaments)
                        if (tn.Id == pinned && tn.Status == TournamentStatus.Created)
                        {
                            target = tn;
                            break;
                        }
                    if (target is null) _pinnedGuideTournamentId = null; // focus done: back to auto
                }
                // Without a valid pin, the first Created tournament in the repository's order
                // becomes the target.
                if (target is null)
                    foreach (var tn in tournaments)
                        if (tn.Status == TournamentStatus.Created)
                        {
                            target = tn;
                            break;
                        }

                // The guide is hidden only when nothing is waiting to start and something is
                // running or paused. With no active tournaments at all, it still shows, with
                // "create" as the current step.
                if (target is null && runningOrBreak)
                {
                    StartGuideHost.Child = null; // nothing to fill: certainly nothing to start
                    return;
                }
                // Example: a target with 1 registered player gives registrationDone false, so the
                // register step stays open and carries the minimum-players hint.
                var registered = target?.TournamentPlayers.Count ?? 0;
                var created = target is not null;
                var registrationDone = registered >= MinPlayersToStart;
                // Tables count as done only when a target exists, the table service is registered,
                // and it returns at least one table for that tournament.
                var tablesDone = false;
                if (target is not null)
                {
                    var ts = scope?.ServiceProvider.GetService<ITableService>();
                    if (ts is not null)
                        tablesDone = (await ts.GetTablesAsync(target.Id)).Count > 0;
                }

                var loc = GarriRo.Presentation.Services.LocalizationProxy.Instance;
                var gold = GarriRo.Presentation.Services.ThemeBrushes.Gold;
                var muted = GarriRo.Presentation.Services.ThemeBrushes.MutedText;
                var text = GarriRo.Presentation.Services.ThemeBrushes.Text;

                var panel = new StackPanel { Margin = new Thickness(14, 10, 12, 12) };
                // The header's bottom margin is 2 when the tournament name follows it and 8 when
                // it stands alone.
                panel.Children.Add(new TextBlock
                {
                    Text = loc.T("guide.start.title"),
                    FontSize = 9,
                    FontWeight = FontWeights.Bold,
                    Foreground = gold,
                    Margin = new Thickness(2, 0, 0, target is not null ? 2 : 8)
                });
                if (target is not null)
                    panel.Children.Add(new TextBlock
                    {
                        Text = target.Name,
                        FontSize = 11,
                        FontWeight = FontWeights.SemiBold,
                        Foreground = text,
                        TextTrimming = TextTrimming.CharacterEllipsis,
                        Margin = new Thickness(2, 0, 0, 8)
                    });

                var targetId = target?.Id;
                // Checklist step keys are translated per row through the app-wide
                // i18n service so the guide translates with the rest of the UI.
                var reason = registrationDone ? "" : loc.T("guide.start.minPlayers", MinPlayersToStart);
                // Each tuple holds a step key, its done flag, an optional hint and a click action.
                // The clock step is hard-wired to not done, so it becomes the current step once
                // the first three are complete.
                var steps = new[]
                {
                    ("guide.start.step.create", created, "", (Action)GuideCreateTournament),
                    ("guide.start.step.register", registrationDone, reason, (Action)(() => GuideOpenRegistration(targetId))),
                    ("guide.start.step.tables", tablesDone, "", (Action)(() => GuideOpenTables(targetId))),
                    ("guide.start.step.clock", false, "", (Action)(() => GuideOpenClock(targetId)))
                };
                // The current step is the first one not done. Example: created true and
                // registration false give index 1. Because the clock step is never done, the index
                // is always between 0 and 3.
                var current = Array.FindIndex(steps, s => !s.Item2);
                for (var i = 0; i < steps.Length; i++)
                {
                    var (label, done, blockedReason, onClick) = steps[i];
                    var isCurrent = i == current;
                    var row = new Grid { Margin = new Thickness(0, 3, 0, 3), Cursor = Cursors.Hand };
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(18) });
                    row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                    // A done step shows a gold check mark and the current step a gold arrow; later
                    // steps show a muted circle.
                    var mark = new TextBlock
                    {
                        Text = done ? "✓" : isCurrent ? "▸" : "○",
                        FontSize = 12,
                        FontWeight = FontWeights.Bold,
                        Foreground = done || isCurrent ? gold : muted,
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    Grid.SetColumn(mark, 0);

                    // Example: the register label becomes the translated label, two spaces, then
                    // the minimum-players hint.
                    var shown = loc.T(label);
                    if (!string.IsNullOrEmpty(blockedReason)) shown += "  " + blockedReason;
                    var stepText = new TextBlock
                    {
                        Text = shown,
                        FontSize = 11.5,
                        TextWrapping = TextWrapping.Wrap,
                        Foreground = done ? muted : isCurrent ? gold : text,
                        FontWeight = isCurrent ? FontWeights.SemiBold : FontWeights.Normal,
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    Grid.SetColumn(stepText, 1);

                    row.Children.Add(mark);
                    row.Children.Add(stepText);
                    // Every row is clickable, including completed ones. Each lambda captures the
                    // onClick deconstructed in its own iteration.
                    row.MouseLeftButtonUp += (_, _) => onClick();
                    panel.Children.Add(row);
                }

                StartGuideHost.Child = panel;
            }
            catch
            {
                // Any failure in loading data or building the panel removes the guide rather than
                // showing a partial one.
                StartGuideHost.Child = null;
            }
        }

        /// <summary>
        /// The form window is modal, so the refresh runs only after it closes and picks up a newly
        /// created tournament.
        /// </summary>
        private void GuideCreateTournament()
        {
            try
            {
                var content = new TournamentCreateView();
                ShowTournamentFormWindow(content, GarriRo.Presentation.Services.LocalizationProxy.Instance.T("tournaments.create.windowTitle"));
                RefreshStartGuide();
            }
            catch { }
        }

        /// <summary>
        /// With no target id, the guide falls back to creating a tournament. Otherwise the
        /// registration dialog is modal, and the guide refreshes once it closes.
        /// </summary>
        private void GuideOpenRegistration(int? tournamentId)
        {
            if (tournamentId is not int id)
            {
                // No tournament yet: creating one is the first useful step.
                GuideCreateTournament();
                return;
            }
            try
            {
                var window = new TournamentRegistrationView(id) { Owner = this };
                window.ShowDialog();
                RefreshStartGuide();
            }
            catch { }
        }

        /// <summary>
        /// Loads the tournament, makes it active, then opens table management. If the tournament
        /// service is missing or the tournament is not found, nothing happens, and errors are
        /// swallowed.
        /// </summary>
        private async void GuideOpenTables(int? tournamentId)
        {
            if (tournamentId is not int id)
            {
                GuideCreateTournament();
                return;
            }
            try
            {
                var sp = App.ServiceProvider;
                var tournament = sp?.GetService<GarriRo.Application.Interfaces.ITournamentService>() is { } svc
                    ? await svc.GetByIdAsync(id)
                    : null;
                if (tournament is null) return;

                // sp is non-null here because svc was resolved from it. Setting the active
                // tournament first means the context already holds it when the view is navigated
                // to.
                sp!.GetRequiredService<ActiveTournamentContext>().SetActive(tournament);
                NavigateToView("TableManagementView");
            }
            catch { }
        }

        /// <summary>
        /// Same flow as GuideOpenTables, but it ends on the clock control panel.
        /// </summary>
        private async void GuideOpenClock(int? tournamentId)
        {
            if (tournamentId is not int id)
            {
                GuideCreateTournament();
                return;
            }
            try
            {
                var sp = App.ServiceProvider;
                var tournament = sp?.GetService<GarriRo.Application.Interfaces.ITournamentService>() is { } svc
                    ? await svc.GetByIdAsync(id)
                    : null;
                if (tournament is null) return;

                sp!.GetRequiredService<ActiveTournamentContext>().SetActive(tournament);
                NavigateToView("ClockControlPanel");
            }
            catch { }
        }

        /// <summary>
        /// Opens a modal 1100×760 window owned by this one and centered on it. FindResource throws
        /// if "BgBrush" is missing, and the calling guide action catches that.
        /// </summary>
        private void ShowTournamentFormWindow(UserControl content, string title)
        {
            var window = new System.Windows.Window
            {
                Title = title,
                Content = content,
                Width = 1100,
                Height = 760,
                Background = (System.Windows.Media.Brush)System.Windows.Application.Current.FindResource("BgBrush"),
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                Owner = this
            };
            GarriRo.Presentation.Services.DarkTitleBar.Apply(window);
            window.ShowDialog();
        }

        // ---------- Clock + active tournament integration ----------

        private void AttachClock()
        {
            // All three handlers only redraw the ticker. A single state handler is shared by
            // Started, Paused and Resumed, so one stored delegate removes all three subscriptions.
            var sp = App.ServiceProvider;
            _clock = sp?.GetService<IClockService>();
            if (_clock is null) return;

            _clockTickHandler = (_, _) => Dispatcher.InvokeAsync(RefreshTicker);
            _clockLevelHandler = (_, _) => Dispatcher.InvokeAsync(RefreshTicker);
            _clockStateHandler = (_, _) => Dispatcher.InvokeAsync(RefreshTicker);

            _clock.Tick += _clockTickHandler;
            _clock.LevelChanged += _clockLevelHandler;
            _clock.Started += _clockStateHandler;
            _clock.Paused += _clockStateHandler;
            _clock.Resumed += _clockStateHandler;
        }

        /// <summary>
        /// Mirrors AttachClock, removing only the handlers that were actually created.
        /// </summary>
        private void DetachClock()
        {
            if (_clock is null) return;
            if (_clockTickHandler != null) _clock.Tick -= _clockTickHandler;
            if (_clockLevelHandler != null) _clock.LevelChanged -= _clockLevelHandler;
            if (_clockStateHandler != null)
            {
                _clock.Started -= _clockStateHandler;
                _clock.Paused -= _clockStateHandler;
                _clock.Resumed -= _clockStateHandler;
            }
        }

        /// <summary>
        /// Any change of the active tournament redraws the ticker and the context bar.
        /// </summary>
        private void AttachActiveContext()
        {
            var sp = App.ServiceProvider;
            _ctx = sp?.GetService<ActiveTournamentContext>();
            if (_ctx is null) return;

            _ctxChangedHandler = (_, _) => Dispatcher.InvokeAsync(RefreshTicker);
            _ctx.ActiveChanged += _ctxChangedHandler;
        }

        private void DetachActiveContext()
        {
            if (_ctx is not null && _ctxChangedHandler is not null)
                _ctx.ActiveChanged -= _ctxChangedHandler;
        }

        /// <summary>
        /// Returns early if the named XAML element is not available.
        /// </summary>
        private void RefreshTicker()
        {
            if (TickerText is null) return;

            // The context bar is refreshed first, so it updates even when the ticker text takes
            // one of the early returns below.
            RefreshContextBar();

            // The ticker falls through these cases in order: no active tournament, clock missing
            // or stopped, no current level, paused, and finally running with time left.
            var t = _ctx?.Current;
            if (t is null)
            {
                TickerText.Text = T("ticker.noActive");
                return;
            }

            if (_clock is null || !_clock.IsRunning)
            {
                TickerText.Text = T("ticker.notRunning", t.Name);
                return;
            }

            var level = _clock.CurrentLevel;
            if (level is null)
            {
                TickerText.Text = T("ticker.notRunning", t.Name);
                return;
            }

            // The level index is zero-based and displayed one-based. N0 adds culture group
            // separators; for example, 1500 shows as "1,500" under en-US.
            int idx = _clock.CurrentLevelIndex + 1;
            string sb = level.SmallBlind.ToString("N0");
            string bb = level.BigBlind.ToString("N0");

            // This branch is reached only when IsRunning is still true, since a stopped clock
            // returned above.
            if (_clock.IsPaused)
            {
                TickerText.Text = T("ticker.paused", idx, sb, bb);
                return;
            }

            var rem = _clock.Remaining;
            // Minutes are not wrapped at 60. For example, 65 min 7 s shows "65:07", and 4 min 3 s
            // shows "04:03". Zero or negative remaining time shows "00:00".
            string mm = rem.TotalSeconds > 0 ? $"{(int)rem.TotalMinutes:D2}:{rem.Seconds:D2}" : "00:00";
            TickerText.Text = T("ticker.running", idx, sb, bb, mm);
        }

        /// <summary>
        /// Hides the bar when no tournament is active. Otherwise it shows the tournament's name and
        /// a status combined from the stored status and the clock flags.
        /// </summary>
        private void RefreshContextBar()
        {
            if (TournamentContextBar is null) return;

            var t = _ctx?.Current;
            if (t is null)
            {
                TournamentContextBar.Visibility = Visibility.Collapsed;
                return;
            }
            TournamentContextBar.Visibility = Visibility.Visible;

            ContextTournamentName.Text = t.Name;

            // Missing clock flags count as false, so without a clock the stored tournament status
            // decides on its own.
            var live = TournamentStatusLabels.Live(t.Status, _clock?.IsRunning ?? false, _clock?.IsPaused ?? false);
            var keyText = TournamentStatusLabels.Key(live);
            // Running uses the success colour and Paused the warning colour; any other status
            // falls back to gold.
            var brush = live switch
            {
                TournamentStatus.Running => GarriRo.Presentation.Services.ThemeBrushes.SuccessText,
                TournamentStatus.Paused  => GarriRo.Presentation.Services.ThemeBrushes.WarningText,
                _                       => GarriRo.Presentation.Services.ThemeBrushes.Gold
            };
            ContextStatusText.Text = T(keyText);
            ContextStatusText.Foreground = brush;
        }

        private void ContextOverview_Click(object sender, RoutedEventArgs e)
        {
            NavigateToView("DashboardView");
            HighlightActiveNavButton("DashboardView");
        }

        private void ContextClock_Click(object sender, RoutedEventArgs e)
        {
            NavigateToView("ClockControlPanel");
        }

        private void ContextTables_Click(object sender, RoutedEventArgs e)
        {
            NavigateToView("TableManagementView");
        }

        /// <summary>
        /// Keys pass through a fixed chain: text inputs and the hotkey recorder keep their keys,
        /// F12 tries a tournament switch, and focused controls may claim a key before the
        /// configurable hotkeys see it.
        /// </summary>
        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Let text entry keep its native typing (arrows, etc.); never hijack it with a shortcut
            if (e.OriginalSource is TextBox || e.OriginalSource is PasswordBox) return;
            // A hotkey recorder box records the chord itself (F5, F11, F12, Ctrl+arrows included)
            if (e.OriginalSource is GarriRo.Presentation.Controls.HotkeyRecorderBox) return;

            // F12: jump straight to the next tournament (works everywhere)
            if (e.Key == Key.F12)
            {
                var switcher = App.ServiceProvider?.GetService<TournamentSwitchService>();
                // The key is marked handled only when the switch succeeded; otherwise F12
                // continues down to the configurable hotkeys.
                if (switcher is not null && switcher.SwitchToNext()) { e.Handled = true; return; }
            }

            if (_hotkeys is null) return;

            // Let a focused control claim the key first instead of having the hotkeys steal it.
            if (GarriRo.Presentation.Services.HotkeyScope.ShouldYieldToFocusedControl(
                    e.Key, Keyboard.Modifiers, e.OriginalSource as DependencyObject))
                return;

            // Only keys the hotkey service reports as consumed are marked handled, so other keys
            // keep normal routing.
            if (_hotkeys.HandleKey(e)) e.Handled = true;
        }

        /// <summary>
        /// Being async void, it returns to its caller at the first await that does not complete at
        /// once, for example while the discard prompt is open. Errors are shown in the status bar.
        /// </summary>
        private async void NavigateToView(string viewName)
        {
            try
            {
                // Settings/other views may have unsaved edits: confirm before leaving
                if (ContentFrame.Content is GarriRo.Presentation.Services.IDirtyAwareView dv && dv.HasUnsavedChanges)
                {
                    // A refusal leaves the current view in place and skips the hotkey reload and
                    // the guide refresh.
                    if (!await dv.ConfirmDiscardChangesAsync()) return; // stay on the current view
                }

                // The null-conditional call skips navigation if this runs before Window_Loaded has
                // created the service.
                _navigationService?.Navigate(viewName);

                // Hotkeys may have been just changed in Settings
                if (viewName == "SettingsView" && _hotkeys != null) await _hotkeys.ReloadAsync();

                // The guide is redrawn after each navigation so it reflects data the previous view
                // may have changed.
                RefreshStartGuide(); // the guide reflects data the views may have just changed
            }
            catch (Exception ex)
            {
                StatusTextBlock.Text = T("status.error", ex.Message);
            }
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            // Shown modeless; with Owner set, the help window stays above the main window and
            // closes together with it.
            var helpWindow = new HelpWindow { Owner = this };
            helpWindow.Show();
        }

        private void NavigationButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag carries the view name; buttons without a string Tag are ignored.
            if (sender is Button btn && btn.Tag is string view)
            {
                NavigateToView(view);
                HighlightActiveNavButton(view);
            }
        }

        private void HighlightActiveNavButton(string viewName)
        {
            // The name is recorded even when no button carries it. Only direct Button children of
            // NavPanel are restyled, and FindResource throws if one of the three brushes is
            // missing.
            _currentViewName = viewName;
            // Iterate every button in the nav stack and toggle the active state by Tag.
            // Brushes come from theme resources so the styling stays consistent if colours change.
            foreach (var child in NavPanel.Children)
            {
                if (child is Button nav)
                {
                    bool isActive = (nav.Tag is string tag) && tag == viewName;
                    nav.Background = isActive
                        ? (Brush)FindResource("CardHoverBrush")   // raised slate to mark the current view
                        : Brushes.Transparent;
                    nav.Foreground = isActive
                        ? (Brush)FindResource("BrightGoldBrush")
                        : (Brush)FindResource("WhiteBrush");
                }
            }
        }
    }
}
