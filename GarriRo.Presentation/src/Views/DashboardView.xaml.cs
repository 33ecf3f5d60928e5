/*
 * Builds the home dashboard and keeps it in step with the clock service, the active-tournament
 * context, the multi-tournament service and the localization proxy. On load it subscribes to their
 * events and then fills every section once. Clock ticks and state changes repaint the live panel
 * and the running-tournaments rows on the UI dispatcher. Active-tournament and language changes
 * rerun RefreshAsync, which fills the header, live panel, recent activity and the next-step
 * checklist. Handlers are kept in fields so that Unloaded can remove the same delegate instances
 * it added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GarriRo.Application.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;

#nullable enable
namespace GarriRo.Presentation.Views;

/// <summary>
/// Dashboard d'accueil affiché au démarrage.
///
/// Organisation des sections :
///   1. Tournois en cours : un tournoi par ligne (masqué s'il n'y en a aucun)
///   2. Header : nom du tournoi actif + métadonnées
///   3. Panel live : timer + niveau + joueurs + rebuys (masqué si pas de tournoi)
///   4. Actions rapides : 3 boutons qui naviguent vers les vues métier
///   5. Checklist next-step : 6 étapes simples pour un Host inexpérimenté
///   6. Activité récente : dernières éliminations
/// </summary>
public partial class DashboardView : UserControl
{
    /// <summary>
    /// Set by AttachClock. AttachMultiTournament and DetachMultiTournament also read it, so the
    /// clock must be attached before the multi-tournament hooks.
    /// </summary>
    private IClockService? _clock;
    /// <summary>
    /// Each handler is stored rather than written inline, because a lambda can only be unsubscribed
    /// with the same delegate instance that was added.
    /// </summary>
    private EventHandler? _tickHandler;
    private EventHandler<GarriRo.Domain.Entities.BlindLevel>? _levelHandler;
    private EventHandler? _stateHandler;
    private ActiveTournamentContext? _activeCtx;
    private EventHandler<GarriRo.Domain.Entities.Tournament?>? _activeChangedHandler;
    private readonly GarriRo.Application.Services.ILocalizationService _loc;
    /// <summary>
    /// Stays null when the service is not registered. Both the row list and its event hooks then do
    /// nothing.
    /// </summary>
    private GarriRo.Application.Services.MultiTournamentService? _multi;
    private EventHandler<int>? _multiTickHandler;
    private EventHandler<int>? _multiStateHandler;
    private EventHandler<int>? _multiRegisteredHandler;

    public DashboardView()
    {
        InitializeComponent();
        // This is the only required service: construction throws if localization is not
        // registered. Every other service is looked up with GetService and skipped when missing.
        _loc = App.ServiceProvider.GetRequiredService<GarriRo.Application.Services.ILocalizationService>();
        // The order matters. The clock is attached before the multi-tournament hooks, which need
        // _clock. The row list is drawn last, after the active context is known, so the active row
        // can be highlighted.
        Loaded += async (_, _) =>
        {
            ApplyLocalization();
            AttachClock();
            AttachActiveContext();
            AttachMultiTournament();
            await RefreshAsync();
            RefreshMultiTournamentsList();
        };
        // Unloaded undoes all subscriptions, including the localization proxy one, so that
        // long-lived services do not keep this view alive.
        Unloaded += (_, _) => { DetachClock(); DetachActiveContext(); DetachMultiTournament(); GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged; };
        // Subscribed in the constructor rather than in Loaded, so language changes are handled
        // from creation on.
        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void AttachMultiTournament()
    {
        var sp = App.ServiceProvider;
        if (sp == null) return;
        _multi = sp.GetService<GarriRo.Application.Services.MultiTournamentService>();
        // Without the clock service no per-tournament event can be followed, so no handler is
        // attached.
        if (_multi == null || _clock == null) return;

        // Tournament events only trigger a full rebuild of the list on the UI dispatcher. The
        // returned operation is discarded, so nothing awaits it.
        _multiTickHandler = (_, _) => _ = Dispatcher.InvokeAsync(RefreshMultiTournamentsList);
        _multiStateHandler = (_, _) => _ = Dispatcher.InvokeAsync(RefreshMultiTournamentsList);
        _clock.TickForTournament += _multiTickHandler;
        _clock.PausedForTournament += _multiStateHandler;
        _clock.ResumedForTournament += _multiStateHandler;
        _clock.StartedForTournament += _multiStateHandler;

        // Un tournoi peut être enregistré / désenregistré sans qu'aucun tick
        // ni changement d'état ne soit émis : on écoute donc aussi
        // TournamentRegistered / TournamentUnregistered pour rafraîchir la liste.
        _multiRegisteredHandler = (_, _) => _ = Dispatcher.InvokeAsync(RefreshMultiTournamentsList);
        _multi.TournamentRegistered += _multiRegisteredHandler;
        _multi.TournamentUnregistered += _multiRegisteredHandler;
    }

    /// <summary>
    /// Each handler is checked for null because AttachMultiTournament may have returned before
    /// creating some of them.
    /// </summary>
    private void DetachMultiTournament()
    {
        if (_clock != null)
        {
            if (_multiTickHandler != null) _clock.TickForTournament -= _multiTickHandler;
            if (_multiStateHandler != null)
            {
                _clock.PausedForTournament -= _multiStateHandler;
                _clock.ResumedForTournament -= _multiStateHandler;
                _clock.StartedForTournament -= _multiStateHandler;
            }
        }
        if (_multi != null && _multiRegisteredHandler != null)
        {
            _multi.TournamentRegistered -= _multiRegisteredHandler;
            _multi.TournamentUnregistered -= _multiRegisteredHandler;
        }
    }

    /// <summary>
    /// Repeint la grille des tournois en cours. Affiche le nom, le niveau
    /// actuel, le timer, l'état (running/paused/stopped), le nombre de joueurs.
    /// Le tournoi actif (ViewModel) est mis en évidence.
    /// </summary>
    private void RefreshMultiTournamentsList()
    {
        if (_multi == null || _clock == null) return;
        // Rows are sorted by name and rebuilt from scratch on every call, so each tick recreates
        // all rows.
        var tournaments = _multi.Active.OrderBy(t => t.Name).ToList();

        // With no tournament registered, the whole card is collapsed and stale rows are cleared.
        if (tournaments.Count == 0)
        {
            MultiTournamentsCard.Visibility = Visibility.Collapsed;
            MultiTournamentsList.Items.Clear();
            return;
        }
        MultiTournamentsCard.Visibility = Visibility.Visible;
        MultiTournamentsList.Items.Clear();
        // When there is no active context, -1 stands in as the id, and the active-row highlight is
        // compared against it.
        var active = _activeCtx?.CurrentId ?? -1;

        foreach (var t in tournaments)
        {
            // Each row reads its own clock snapshot by tournament id, which is independent of the
            // single-tournament clock properties used by the live panel.
            var snap = _clock.GetState(t.Id);
            MultiTournamentsList.Items.Add(BuildTournamentRow(t, snap, t.Id == active));
        }
    }

    /// <summary>
    /// Returns one clickable row with five columns: name, state badge, timer, blinds and player
    /// count. Clicking the row switches the active tournament to it.
    /// </summary>
    private FrameworkElement BuildTournamentRow(
        GarriRo.Domain.Entities.Tournament t,
        GarriRo.Application.Interfaces.IClockSnapshot snap,
        bool isActive)
    {
        // État du timer
        string stateKey; System.Windows.Media.Color stateColor;
        // Running takes precedence only when not paused. A paused snapshot shows as paused even if
        // IsRunning is false, and anything else shows as not started. Each state gets a fixed
        // badge color.
        if (snap.IsRunning && !snap.IsPaused) { stateKey = "dashboard.clock.running"; stateColor = System.Windows.Media.Color.FromRgb(0x2E, 0x7D, 0x32); }
        else if (snap.IsPaused)               { stateKey = "dashboard.clock.paused";  stateColor = System.Windows.Media.Color.FromRgb(0xE6, 0x51, 0x00); }
        else                                  { stateKey = "dashboard.clock.toStart"; stateColor = System.Windows.Media.Color.FromRgb(0x40, 0x40, 0x40); }

        // The active row uses the selection background and the gold border. The tournament id is
        // also stored in Tag.
        var border = new Border
        {
            Background = isActive
                ? GarriRo.Presentation.Services.ThemeBrushes.Selection
                : GarriRo.Presentation.Services.ThemeBrushes.Background,
            BorderBrush = isActive
                ? GarriRo.Presentation.Services.ThemeBrushes.BrightGold
                : GarriRo.Presentation.Services.ThemeBrushes.Border,
            BorderThickness = new Thickness(1),
            CornerRadius = new CornerRadius(6),
            Padding = new Thickness(12, 8, 12, 8),
            Margin = new Thickness(0, 0, 0, 6),
            Cursor = System.Windows.Input.Cursors.Hand,
            Tag = t.Id
        };
        // The handler captures the id of this row's tournament, so each row activates its own
        // tournament.
        border.MouseLeftButtonUp += (_, _) => ActivateTournamentFromRow(t.Id);

        var grid = new Grid();
        // The name column takes the remaining width (2 star). The other four columns have fixed
        // pixel widths of 120, 110, 140 and 110.
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(140) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });

        // The active tournament is prefixed with a play marker. Others get two spaces, so names
        // stay aligned.
        var name = new TextBlock
        {
            Text = (isActive ? "▶ " : "  ") + t.Name,
            FontSize = 14, FontWeight = FontWeights.SemiBold,
            Foreground = GarriRo.Presentation.Services.ThemeBrushes.Text,
            VerticalAlignment = VerticalAlignment.Center
        };
        Grid.SetColumn(name, 0); grid.Children.Add(name);

        // Badge état
        var stateBadge = new Border
        {
            Background = new SolidColorBrush(stateColor),
            CornerRadius = new CornerRadius(4), Padding = new Thickness(8, 4, 8, 4),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
            Child = new TextBlock { Text = _loc.T(stateKey), FontSize = 11, FontWeight = FontWeights.Bold, Foreground = Brushes.White }
        };
        Grid.SetColumn(stateBadge, 1); grid.Children.Add(stateBadge);

        // Chrono : si le tournoi n'est pas running, affiche "—:—" au lieu de "00:00".
        var timer = new TextBlock
        {
            Text = snap.IsRunning ? $"{(int)snap.Remaining.TotalMinutes:D2}:{snap.Remaining.Seconds:D2}" : "—:—",
            FontFamily = new System.Windows.Media.FontFamily("Consolas"),
            FontSize = 16, FontWeight = FontWeights.Bold,
            Foreground = GarriRo.Presentation.Services.ThemeBrushes.BrightGold,
            VerticalAlignment = VerticalAlignment.Center
        };
        // While running, the minutes are the whole TotalMinutes and can exceed 59. For example, 1
        // h 5 min 30 s remaining is shown as 65:30.
        Grid.SetColumn(timer, 2); grid.Children.Add(timer);

        // Niveau actuel
        var level = snap.CurrentLevel;
        // Blinds use N0 with group separators, so 1000/2000 shows as "1,000 / 2,000" or its local
        // equivalent. With no current level, a dash is shown.
        var blindsCell = new TextBlock
        {
            Text = level is not null ? $"{level.SmallBlind:N0} / {level.BigBlind:N0}" : "—",
            FontFamily = new System.Windows.Media.FontFamily("Consolas"),
            FontSize = 13,
            Foreground = GarriRo.Presentation.Services.ThemeBrushes.Gold,
            VerticalAlignment = VerticalAlignment.Center
        };
        Grid.SetColumn(blindsCell, 3); grid.Children.Add(blindsCell);

        // This counts every registration, eliminated players included, and not just those still in
        // play.
        var players = t.TournamentPlayers.Count;
        // The word is picked directly from the language code: exactly "en" gives "players", and
        // any other language gives "joueurs".
        var playersTxt = new TextBlock
        {
            Text = $"{players} {(_loc.Language == "en" ? "players" : "joueurs")}",
            FontSize = 12,
            Foreground = GarriRo.Presentation.Services.ThemeBrushes.SecondaryText,
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Right
        };
        Grid.SetColumn(playersTxt, 4); grid.Children.Add(playersTxt);

        border.Child = grid;
        return border;
    }

    /// <summary>
    /// Switching goes through the switch service when one is registered. With no provider or no
    /// service, the click does nothing.
    /// </summary>
    private void ActivateTournamentFromRow(int tournamentId)
    {
        var sp = App.ServiceProvider;
        var switcher = sp?.GetService<GarriRo.Application.Services.TournamentSwitchService>();
        switcher?.SwitchTo(tournamentId);
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the name used for indexer change notifications, which bindings to a string
        // table rely on. A Language change also triggers a relabel.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // Labels are reapplied first, then the data-driven text is rebuilt, because
            // RefreshAsync also produces localized strings.
            _ = Dispatcher.BeginInvoke(async () => { ApplyLocalization(); await RefreshAsync(); });
        }
    }

    private void AttachActiveContext()
    {
        var sp = App.ServiceProvider;
        if (sp == null) return;
        _activeCtx = sp.GetService<ActiveTournamentContext>();
        if (_activeCtx == null) return;
        // Any change of active tournament reruns the full refresh on the application dispatcher.
        _activeChangedHandler = (_, _) => _ = System.Windows.Application.Current?.Dispatcher.InvokeAsync(async () => await RefreshAsync());
        _activeCtx.ActiveChanged += _activeChangedHandler;
    }

    private void DetachActiveContext()
    {
        if (_activeCtx != null && _activeChangedHandler != null)
            _activeCtx.ActiveChanged -= _activeChangedHandler;
    }

    /// <summary>
    /// Sets only the fixed labels. Every other text is produced in RefreshAsync or UpdateLivePanel.
    /// </summary>
    private void ApplyLocalization()
    {
        TitleText.Text = _loc.T("title.dashboard");
        BtnNewTournament.Content = _loc.T("btn.newtournament");
        BtnOpenClock.Content = _loc.T("dash.openclock");
        BtnImportPlayers.Content = _loc.T("dash.importplayers");
        LblActivity.Text = _loc.T("dash.activity");
    }

    // === Live Panel : timer + niveau + joueurs + rebuys ===

    private void AttachClock()
    {
        var sp = App.ServiceProvider;
        if (sp == null) return;
        _clock = sp.GetService<IClockService>();
        if (_clock == null) return;

        _tickHandler = (_, _) => System.Windows.Application.Current?.Dispatcher.InvokeAsync(UpdateLivePanel);
        _levelHandler = (_, _) => System.Windows.Application.Current?.Dispatcher.InvokeAsync(UpdateLivePanel);
        _stateHandler = (_, _) => System.Windows.Application.Current?.Dispatcher.InvokeAsync(UpdateLivePanel);

        _clock.Tick += _tickHandler;
        _clock.LevelChanged += _levelHandler;
        _clock.Started += _stateHandler;
        _clock.Paused += _stateHandler;
        _clock.Resumed += _stateHandler;
    }

    /// <summary>
    /// Returns early when no clock was found at attach time. Otherwise only the handlers that were
    /// created are removed.
    /// </summary>
    private void DetachClock()
    {
        if (_clock == null) return;
        if (_tickHandler != null) _clock.Tick -= _tickHandler;
        if (_levelHandler != null) _clock.LevelChanged -= _levelHandler;
        if (_stateHandler != null)
        {
            _clock.Started -= _stateHandler;
            _clock.Paused -= _stateHandler;
            _clock.Resumed -= _stateHandler;
        }
    }

    /// <summary>
    /// Reads the single-tournament clock state directly and writes the current-level and next-level
    /// cards. It is called on every clock event and once from RefreshAsync for an immediate
    /// display.
    /// </summary>
    private void UpdateLivePanel()
    {
        if (_clock == null) return;

        var lvl = _clock.CurrentLevel;
        var next = _clock.NextLevel;

        if (lvl != null)
        {
            // One is added to the index, so an index of 0 is shown as level 1.
            LevelLabelText.Text = _loc.T("dashboard.level.with", _clock.CurrentLevelIndex + 1);
            var rem = _clock.Remaining;
            // A remaining time of zero or less is shown as 00:00 instead of a negative value.
            TimerText.Text = rem.TotalSeconds > 0
                ? $"{(int)rem.TotalMinutes:D2}:{rem.Seconds:D2}"
                : "00:00";
            CurrentBlindsText.Text = $"{lvl.SmallBlind:N0} / {lvl.BigBlind:N0}";
            // A positive effective ante is formatted with N0. Zero or less shows the "no ante"
            // text.
            CurrentAnteText.Text = lvl.EffectiveAnte > 0 ? _loc.T("dashboard.ante", lvl.EffectiveAnte.ToString("N0")) : _loc.T("dashboard.ante.none");
            // Distinguer pause, running, stopped
            ClockStateText.Text = !_clock.IsRunning ? _loc.T("dashboard.clock.stopped")
                                  : _clock.IsPaused ? _loc.T("dashboard.clock.paused")
                                  : _loc.T("dashboard.clock.running");
        }
        else
        {
            // With no current level, the panel shows placeholders and the stopped state.
            LevelLabelText.Text = _loc.T("dashboard.level.empty");
            TimerText.Text = "—:—";
            CurrentBlindsText.Text = "—";
            CurrentAnteText.Text = "";
            ClockStateText.Text = _loc.T("dashboard.clock.stopped");
        }

        // A missing next level is treated as the last level of the structure.
        if (next != null)
        {
            NextBlindsText.Text = $"{next.SmallBlind:N0} / {next.BigBlind:N0}";
            NextAnteText.Text = next.EffectiveAnte > 0 ? _loc.T("dashboard.ante", next.EffectiveAnte.ToString("N0")) : _loc.T("dashboard.ante.none");
        }
        else
        {
            NextBlindsText.Text = "—";
            NextAnteText.Text = _loc.T("dashboard.lastLevel");
        }
    }

    /// <summary>
    /// Fills the header, live panel, rebuy card, recent activity and checklist from the active
    /// tournament. Any exception is caught and shown as a single line in the activity list instead
    /// of being propagated.
    /// </summary>
    private async Task RefreshAsync()
    {
        var sp = App.ServiceProvider;
        if (sp == null) { return; }

        try
        {
            var activeCtx = sp.GetService<ActiveTournamentContext>();
            if (activeCtx?.Current != null)
            {
                var t = activeCtx.Current;
                // Currency is always formatted with the fr-FR culture, whatever the interface
                // language.
                var ci = System.Globalization.CultureInfo.GetCultureInfo("fr-FR");
                var registeredCount = t.TournamentPlayers.Count;
                // Alive counts registrations not marked eliminated. Registered counts them all.
                var alive = t.TournamentPlayers.Count(tp => !tp.IsEliminated);
                var isOver = t.Status == GarriRo.Domain.Enums.TournamentStatus.Finished
                           || t.Status == GarriRo.Domain.Enums.TournamentStatus.Cancelled;

                ActiveTournamentName.Text = t.Name;
                // A finished or cancelled tournament shows its status and player counts, and the
                // live panel is hidden.
                if (isOver)
                {
                    var statusText = t.Status == GarriRo.Domain.Enums.TournamentStatus.Finished
                        ? _loc.T("dashboard.status.finished")
                        : _loc.T("dashboard.status.cancelled");
                    ActiveTournamentMeta.Text = _loc.T("dashboard.meta.over", statusText, t.BuyInAmount.ToString("C", ci), alive, registeredCount);
                    LivePanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // When the name of the format comes out comma-separated, the separators become
                    // middle dots, so "Rebuy, ReEntry" becomes "Rebuy · ReEntry".
                    ActiveTournamentMeta.Text = _loc.T("dashboard.meta.running",
                        t.BuyInAmount.ToString("C", ci),
                        t.StartingStack.ToString("N0"),
                        t.PlayersPerTable,
                        t.Format.ToString().Replace(", ", " · "));

                    AlivePlayersText.Text = alive.ToString();
                    TotalPlayersText.Text = registeredCount.ToString();

                    // Live panel : activé pour tous les tournois en cours
                    LivePanel.Visibility = Visibility.Visible;
                    UpdateLivePanel(); // affichage immédiat, le tick prendra le relais

                    // The rebuy card appears if either the Rebuy or the ReEntry flag is set.
                    var hasRebuys = t.Format.HasFlag(GarriRo.Domain.Enums.TournamentFormat.Rebuy)
                                 || t.Format.HasFlag(GarriRo.Domain.Enums.TournamentFormat.ReEntry);
                    if (hasRebuys)
                    {
                        // For example, players with 2, 0 and 1 rebuys give a total of 3, and 2
                        // players with at least one rebuy.
                        var totalRebuy = t.TournamentPlayers.Sum(tp => tp.RebuyCount);
                        var withRebuy = t.TournamentPlayers.Count(tp => tp.RebuyCount > 0);
                        RebuysText.Text = totalRebuy.ToString();
                        // A MaxRebuys of zero or less is shown as unlimited. With 3 players having
                        // rebuys and a limit of 2, the limited text receives 3 and 2.
                        RebuysHint.Text = t.MaxRebuys > 0
                            ? _loc.T("dashboard.rebuys.limited", withRebuy, t.MaxRebuys)
                            : _loc.T("dashboard.rebuys.unlimited", withRebuy);
                        RebuyCard.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        RebuyCard.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                // With no active tournament, a hint replaces the metadata and the live panel is
                // hidden. The activity and checklist are still refreshed.
                ActiveTournamentName.Text = _loc.T("dash.noactive");
                ActiveTournamentMeta.Text = _loc.T("dashboard.activateHint");
                LivePanel.Visibility = Visibility.Collapsed;
            }

            // Activité récente : on remplit depuis les éliminations du tournoi actif
            var activities = new List<string>();
            // Activity is only loaded for an active tournament whose elimination repository and
            // player service are both available. Otherwise the list falls back to the empty
            // message.
            if (activeCtx?.Current != null)
            {
                var elimRepo = sp.GetService<IEliminationRepository>();
                var playerSvc = sp.GetService<GarriRo.Application.Interfaces.IPlayerService>();
                if (elimRepo != null && playerSvc != null)
                {
                    var elims = await elimRepo.GetByTournamentAsync(activeCtx.Current.Id);
                    var allPlayers = await playerSvc.GetAllAsync();
                    // The display name is the nickname unless it is blank, otherwise the trimmed
                    // first and last name. ToDictionary throws on duplicate ids, and that would
                    // end in the error line.
                    var byId = allPlayers.ToDictionary(p => p.Id, p => string.IsNullOrWhiteSpace(p.Nickname) ? (p.FirstName + " " + p.LastName).Trim() : p.Nickname);
                    var ci = System.Globalization.CultureInfo.GetCultureInfo("fr-FR");
                    var blindOut = _loc.T("dashboard.activity.blindOut");

                    // Only the 8 most recent eliminations are shown, newest first.
                    foreach (var e in elims.OrderByDescending(x => x.Timestamp).Take(8))
                    {
                        // An unknown eliminated player leaves the name null, which is shown as "?"
                        // below.
                        byId.TryGetValue(e.EliminatedPlayerId, out var eliminatedName);
                        string eliminatorName;
                        // With no eliminator id, or an id not found among players, the line uses
                        // the blind-out text.
                        if (e.EliminatorPlayerId.HasValue && byId.TryGetValue(e.EliminatorPlayerId.Value, out var elimName))
                            eliminatorName = elimName;
                        else
                            eliminatorName = blindOut;
                        // The cash suffix is added only when a positive amount was awarded,
                        // formatted in fr-FR currency.
                        var cash = e.CashAwarded > 0 ? _loc.T("dashboard.activity.cashSuffix", e.CashAwarded.ToString("C", ci)) : "";
                        activities.Add(_loc.T("dashboard.activity.line", e.FinalRank, eliminatedName ?? "?", eliminatorName, cash, e.Timestamp.ToString("HH:mm")));
                    }
                }
            }
            if (activities.Count == 0)
                activities.Add(_loc.T("dashboard.activity.empty"));

            // The list is replaced as a whole rather than edited in place.
            ActivityList.ItemsSource = activities;

            // === Checklist next step ===
            await UpdateChecklistAsync(sp);
        }
        catch (Exception ex)
        {
            // An error here replaces the activity list. The checklist is not updated, because it
            // runs at the end of the try block.
            ActivityList.ItemsSource = new[] { _loc.T("dashboard.error", ex.Message) };
        }
    }

    // === Next Step Checklist ===

    /// <summary>
    /// 6 étapes du flow Host : enregistrer joueurs → créer tournoi → tournoi actif
    /// → joueurs inscrits → tables → démarrer le chrono. L'étape suivante est
    /// mise en avant en haut du panel et le premier step non rempli est linkable.
    /// </summary>
    private async Task UpdateChecklistAsync(IServiceProvider sp)
    {
        // Each missing service counts as empty or not done, so the checklist still renders.
        var playerSvc = sp.GetService<IPlayerService>();
        var tournaments = sp.GetService<ITournamentService>();
        var ctx = sp.GetService<ActiveTournamentContext>();
        var tableSvc = sp.GetService<ITableService>();
        var clock = sp.GetService<IClockService>();

        var allPlayers = playerSvc != null ? await playerSvc.GetAllAsync() : new List<GarriRo.Domain.Entities.Player>();
        var allTournaments = tournaments != null ? await tournaments.GetAllAsync() : new List<GarriRo.Domain.Entities.Tournament>();
        var active = ctx?.Current;
        var activeRegistered = active?.TournamentPlayers.Count ?? 0;
        var tableCount = 0;
        if (active != null && tableSvc != null)
        {
            // Tables are only queried when there is an active tournament. Otherwise the count
            // stays 0.
            tableCount = (await tableSvc.GetTablesAsync(active.Id)).Count;
        }
        // The clock step depends only on the clock service, not on the active tournament.
        var clockRunning = clock?.IsRunning ?? false;

        // List order sets priority. The Done flags are computed independently, so a running clock
        // with no players still makes HasPlayer the next step.
        var items = new List<ChecklistItem>
        {
            new(ChecklistStep.HasPlayer,
                _loc.T("dashboard.check.hasPlayer", allPlayers.Count),
                allPlayers.Count > 0,
                "PlayersView"),
            new(ChecklistStep.HasTournament,
                _loc.T("dashboard.check.hasTournament", allTournaments.Count),
                allTournaments.Count > 0,
                "TournamentListView"),
            new(ChecklistStep.ActiveTournament,
                _loc.T("dashboard.check.activeTournament"),
                active != null,
                "TournamentListView"),
            new(ChecklistStep.RegisteredPlayers,
                _loc.T("dashboard.check.registered", activeRegistered),
                active != null && activeRegistered > 0,
                "TournamentListView"),
            new(ChecklistStep.TablesGenerated,
                _loc.T("dashboard.check.tables", tableCount),
                active != null && tableCount > 0,
                "TableManagementView"),
            new(ChecklistStep.ClockStarted,
                _loc.T("dashboard.check.clock"),
                clockRunning,
                "ClockControlPanel")
        };

        BuildChecklistUi(items);

        // The first unfinished item in list order becomes the highlighted next step. When all six
        // are done, the button is hidden.
        var nextPending = items.FirstOrDefault(i => !i.Done);
        if (nextPending == null)
        {
            NextStepText.Text = _loc.T("dashboard.next.allDone");
            NextStepHint.Text = _loc.T("dashboard.next.allDone.hint");
            NextStepButton.Visibility = Visibility.Collapsed;
        }
        else
        {
            // The button target is stored for NextStep_Click. The checklist NavTarget values are
            // not what the button uses.
            var (text, hint, btnLabel, target) = MapToNextStep(nextPending.Step);
            NextStepText.Text = text;
            NextStepHint.Text = hint;
            NextStepButton.Content = btnLabel;
            _nextStepTarget = target;
            NextStepButton.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Label is already localized. Done decides the check mark and colors in BuildChecklistUi.
    /// </summary>
    private record ChecklistItem(ChecklistStep Step, string Label, bool Done, string NavTarget);

    private void BuildChecklistUi(List<ChecklistItem> items)
    {
        // The panel is cleared first, so repeated refreshes do not add duplicate rows.
        ChecklistPanel.Children.Clear();
        foreach (var item in items)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 6) };
            row.Children.Add(new TextBlock
            {
                Text = item.Done ? "✓" : "○",
                FontSize = 14, FontWeight = FontWeights.Bold, Width = 20,
                Foreground = item.Done ? GarriRo.Presentation.Services.ThemeBrushes.SuccessText
                                       : GarriRo.Presentation.Services.ThemeBrushes.MutedText
            });
            row.Children.Add(new TextBlock
            {
                Text = item.Label,
                FontSize = 12,
                Foreground = item.Done ? GarriRo.Presentation.Services.ThemeBrushes.Text
                                       : GarriRo.Presentation.Services.ThemeBrushes.SecondaryText,
                VerticalAlignment = VerticalAlignment.Center
            });
            ChecklistPanel.Children.Add(row);
        }
    }

    /// <summary>
    /// Maps a step to its localized headline, hint, button label and target view name. The fallback
    /// arm returns placeholders that point to DashboardView.
    /// </summary>
    private (string text, string hint, string btn, string nav) MapToNextStep(ChecklistStep step) => step switch
    {
        ChecklistStep.HasPlayer => (
            _loc.T("dashboard.next.hasPlayer"),
            _loc.T("dashboard.next.hasPlayer.hint"),
            _loc.T("dashboard.next.hasPlayer.btn"),
            "PlayersView"),
        ChecklistStep.HasTournament => (
            _loc.T("dashboard.next.hasTournament"),
            _loc.T("dashboard.next.hasTournament.hint"),
            _loc.T("dashboard.next.hasTournament.btn"),
            "TournamentListView"),
        ChecklistStep.ActiveTournament => (
            _loc.T("dashboard.next.activeTournament"),
            _loc.T("dashboard.next.activeTournament.hint"),
            _loc.T("dashboard.next.activeTournament.btn"),
            "TournamentListView"),
        ChecklistStep.RegisteredPlayers => (
            _loc.T("dashboard.next.registered"),
            _loc.T("dashboard.next.registered.hint"),
            _loc.T("dashboard.next.registered.btn"),
            "TournamentListView"),
        ChecklistStep.TablesGenerated => (
            _loc.T("dashboard.next.tables"),
            _loc.T("dashboard.next.tables.hint"),
            _loc.T("dashboard.next.tables.btn"),
            "TableManagementView"),
        ChecklistStep.ClockStarted => (
            _loc.T("dashboard.next.clock"),
            _loc.T("dashboard.next.clock.hint"),
            _loc.T("dashboard.next.clock.btn"),
            "ClockControlPanel"),
        _ => ("—", "", "", "DashboardView")
    };

    private enum ChecklistStep { HasPlayer, HasTournament, ActiveTournament, RegisteredPlayers, TablesGenerated, ClockStarted }
    /// <summary>
    /// Set only when a pending step exists. It keeps its previous value when all steps are done,
    /// but the button is hidden then.
    /// </summary>
    private string? _nextStepTarget;

    private void NextStep_Click(object sender, RoutedEventArgs e)
    {
        // Does nothing before any checklist run has chosen a target.
        if (_nextStepTarget != null) NavigateTo(_nextStepTarget);
    }

    // === Actions rapides ===

    private void QuickNewTournament_Click(object sender, RoutedEventArgs e) => NavigateTo("TournamentListView");
    /// <summary>
    /// Each quick action navigates by view name through NavigateTo.
    /// </summary>
    private void QuickClock_Click(object sender, RoutedEventArgs e) => NavigateTo("ClockControlPanel");
    private void QuickImport_Click(object sender, RoutedEventArgs e) => NavigateTo("PlayersView");

    /// <summary>
    /// Calls the non-public instance method NavigateToView on the hosting MainWindow by reflection,
    /// passing the view name as its single argument.
    /// </summary>
    private void NavigateTo(string viewName)
    {
        // Returns silently when this control is not hosted in a MainWindow.
        if (Window.GetWindow(this) is not MainWindow mw) return;
        var method = typeof(MainWindow).GetMethod("NavigateToView",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        // When no such method is found, the null-conditional call skips the invoke and nothing
        // happens.
        method?.Invoke(mw, new object[] { viewName });
    }
}
