using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Licensing;
using GarriRo.Application.Services;
using GarriRo.Presentation.Licensing;
using GarriRo.Infrastructure.Storage;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.ViewModels;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.Views;

public partial class TournamentListView : UserControl
{
    /// <summary>
    /// Code-behind for the tournament list. It resolves its view model and services from
    /// App.ServiceProvider, and every lifecycle action it runs ends in RefreshAsync. Without that
    /// call the grid would keep showing a stale snapshot.
    /// </summary>
    private readonly TournamentListViewModel _viewModel;
    private readonly ILocalizationService _loc;

    public TournamentListView()
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        // GetService followed by a throw makes a missing registration fail when the view is
        // constructed, not later on a null reference inside a click handler.
        _viewModel = sp.GetService<TournamentListViewModel>()
                     ?? throw new InvalidOperationException("TournamentListViewModel unavailable.");
        _loc = sp.GetRequiredService<ILocalizationService>();

        DataContext = _viewModel;
        Loaded += TournamentListView_Loaded;
        // The handler on the static LocalizationProxy singleton must be detached on Unloaded.
        // Otherwise the singleton keeps this view alive and calls ApplyLocalization on a dead
        // control after each language change.
        Unloaded += (_, _) => GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name raised for an indexer change, so both a key reload and a
        // language switch re-run the headers. BeginInvoke posts the work to the UI thread, because
        // the proxy may raise the event from another thread.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(new Action(ApplyLocalization));
    }

    /// <summary>
    /// Column headers are set in code, not bound in XAML, because DataGrid columns are not in the
    /// visual tree and do not inherit the Source binding. The headers must be refreshed by hand
    /// whenever the language changes.
    /// </summary>
    private void ApplyLocalization()
    {
        ColName.Header = _loc.T("tournaments.col.name");
        ColSeason.Header = _loc.T("tournaments.col.season");
        ColFormat.Header = _loc.T("tournaments.col.format");
        ColStatus.Header = _loc.T("tournaments.col.status");
        ColStart.Header = _loc.T("tournaments.col.start");
        ColRegistered.Header = _loc.T("tournaments.col.registered");
        ColMaxPlayers.Header = _loc.T("tournaments.col.maxPlayers");
        ColBuyIn.Header = _loc.T("tournaments.col.buyIn");
        ColFees.Header = _loc.T("tournaments.col.fees");
        ColMode.Header = _loc.T("tournaments.col.mode");
    }

    private async void TournamentListView_Loaded(object sender, RoutedEventArgs e)
    {
        // Headers are applied before the first await so the grid never shows untitled columns
        // while the load runs.
        ApplyLocalization();
        try
        {
            var auth = App.ServiceProvider?.GetService<IApiAuthState>();
            if (auth is not null) await auth.EnsureFreshAsync();
            // Only a confirmed club admin sees the publish and unpublish buttons. A null auth
            // state or an exception hides them both, so the default is always hidden.
            var vis = auth?.IsClubAdmin == true ? Visibility.Visible : Visibility.Collapsed;
            PublishOnlineButton.Visibility = vis;
            UnpublishOnlineButton.Visibility = vis;
        }
        catch
        {
            PublishOnlineButton.Visibility = Visibility.Collapsed;
            UnpublishOnlineButton.Visibility = Visibility.Collapsed;
        }
        // RefreshAsync is awaited inside async void. An exception from LoadAsync here is not
        // caught and goes to the dispatcher.
        await RefreshAsync();
    }

    private async System.Threading.Tasks.Task RefreshAsync()
    {
        await _viewModel.LoadAsync();
        // ItemsSource is reassigned after every load so the grid picks up the collection instance
        // the view model exposes after loading.
        TournamentDataGrid.ItemsSource = _viewModel.Tournaments;
    }

    private async void CreateButton_Click(object sender, RoutedEventArgs e)
    {
        // The list is refreshed whatever the dialog result is, since the create view may have
        // saved before closing.
        await ShowDialogAndRefreshAsync(new TournamentCreateView(), _loc.T("tournaments.create.windowTitle"), 1100, 760);
    }

    private Tournament? GetSelectedTournament() =>
        TournamentDataGrid.SelectedItem as Tournament;

    // ===========================================================
    // EDIT TOURNAMENT
    // ===========================================================
    private async void EditTournamentButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null)
        {
            GarriRoDialog.ShowWarning(_loc.T("tournaments.msg.selectToEdit"), _loc.T("tournaments.title.edit"));
            return;
        }

        // Recharger le tournoi avec ses relations (BlindTemplate, Table, TournamentPlayers, etc.)
        var sp = App.ServiceProvider;
        // The row object is not reused. GetByIdAsync reloads the tournament with its relations,
        // which TournamentCreateView needs.
        var ts = sp.GetRequiredService<ITournamentService>();
        var tournament = await ts.GetByIdAsync(selected.Id);
        if (tournament is null)
        {
            GarriRoDialog.ShowError(_loc.T("tournaments.msg.notFound"), _loc.T("common.error"));
            return;
        }

        var view = new TournamentCreateView(tournament);
        var win = new Window
        {
            Title = _loc.T("tournaments.edit.windowTitle", tournament.Name),
            Content = view,
            Width = 1100, Height = 760,
            Background = (System.Windows.Media.Brush)System.Windows.Application.Current.FindResource("BgBrush"),
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            Owner = Window.GetWindow(this)
        };
        DarkTitleBar.Apply(win);
        win.ShowDialog();

        // Saved is false for any close without saving. The edits made on the tracked entity are
        // then rolled back through DiscardChanges.
        if (!view.Saved)
        {
            // Revert les modifs non sauvegardées (les inscriptions live
            // ajoutées après l'ouverture du dialog doivent survivre).
            ts.DiscardChanges(tournament);

            // Si c'était lui le tournoi actif session, resync le contexte pour que
            // les autres pages voient les inscriptions live éventuelles.
            var ctx = sp.GetRequiredService<ActiveTournamentContext>();
            // The active context holds its own reference. It is re-pointed at the reverted entity
            // only when this tournament is the active one, so other pages do not show the
            // discarded edits.
            if (ctx.CurrentId == tournament.Id)
                ctx.SetActive(tournament);
        }

        await RefreshAsync();

        // Re-publication auto online si le tournoi est déjà publié.
        // Charge le tournoi frais pour refléter les modifs avant d'envoyer.
        var refreshed = await ts.GetByIdAsync(selected.Id);
        // Fire-and-forget by design. The publication sync must never delay or fail the local edit
        // flow. A warning appears only when the server answers with a failure.
        if (refreshed is not null)
            _ = TryAutoUpdatePublicationAsync(refreshed);
    }

    /// <summary>
    /// Si le tournoi a déjà une publication active en ligne, push une mise à jour
    /// silencieuse pour que le site public reflète les modifications.
    /// No-op silencieux si : pas de ClubAdmin, pas publié, erreur réseau.
    /// </summary>
    private async System.Threading.Tasks.Task TryAutoUpdatePublicationAsync(Tournament t)
    {
        // Every step returns silently when the services, admin rights or network are missing. Only
        // a publish answered with a failure shows a dialog. The outer catch swallows everything
        // else, including timeouts.
        try
        {
            var sp = App.ServiceProvider;
            if (sp is null) return;

            var auth = sp.GetService<IApiAuthState>();
            if (auth is not null) await auth.EnsureFreshAsync();
            if (auth?.IsClubAdmin != true) return;

            var api = sp.GetService<IGarriRoApiClient>();
            if (api is null) return;

            // 1) Le tournoi est-il publié ? Cherche dans la liste online du club.
            using var listCts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(5));
            // The publication is looked up by LocalTournamentId in at most 500 entries. A club
            // with more publications than that would not find a tournament past the first page,
            // and the update would be skipped.
            var list = await api.ListPublishedTournamentsAsync(limit: 500, offset: 0, ct: listCts.Token);
            if (!list.Success || list.Data is null) return; // pas de tt en ligne ou erreur, fallback silencieux

            // Cancelled publications are ignored, so a withdrawn tournament is never republished
            // by an edit. Only an explicit "Publier en ligne" reopens it.
            var existing = list.Data.Tournaments.FirstOrDefault(p =>
                p.LocalTournamentId == t.Id && p.Status != "cancelled");
            if (existing is null) return; // pas publié → on ne fait rien (l'admin publiera manuellement)

            // 2) Construit la requête avec les prefs actuelles de l'existing publication
            //    (preserve show_players + players_display_mode + audience + season).
            //    Inclut le summary blinds.
            var blindService  = sp.GetRequiredService<IBlindService>();
            var playerService = sp.GetRequiredService<IPlayerService>();
            // Reload frais pour avoir les inscriptions live ajoutées pendant que
            // le TournamentCreateView était ouvert.
            var freshTournament = await sp.GetRequiredService<ITournamentService>().GetByIdAsync(t.Id);
            // This reloads a second time even though the caller already passed a fresh copy, so
            // registrations made after the caller's load are also included. If the reload fails,
            // the passed instance is used.
            var fullTournament  = freshTournament ?? t;
            var localPlayers = await BuildLocalPlayersListAsync(fullTournament, playerService);
            // The visibility settings, audience and season are taken from the existing
            // publication, so an automatic update never changes choices the admin made in the
            // publish dialog.
            var req = await BuildPublishRequestAsync(
                fullTournament,
                blindService,
                publishSettings: (existing.ShowPlayers, existing.PlayersDisplayMode),
                localPlayers: localPlayers,
                audience: string.IsNullOrWhiteSpace(existing.Audience) ? "public" : existing.Audience,
                seasonId: existing.SeasonId);
            // The current builder never returns null. This check only guards against a future null
            // result.
            if (req is null) return;

            // A separate 10-second budget for the publish itself, longer than the 5 seconds
            // allowed for listing.
            using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10));
            var resp = await api.PublishTournamentAsync(req, cts.Token);
            if (!resp.Success)
            {
                GarriRoDialog.ShowWarning(
                    $"La modification locale est sauvegardée, mais la mise à jour de la publication en ligne a échoué : {resp.ErrorCode ?? "erreur"} {resp.ErrorDetail}\n\nRe-clique sur \"Publier en ligne\" pour réessayer.",
                    "Sync site public échouée");
            }
            // Sinon : silencieux — l'utilisateur a juste sauvegardé ses modifs localement,
            // on n'a pas besoin de l'embêter avec un toast à chaque save.
        }
        catch { /* No-op : auto-update best-effort, jamais bloquant */ }
    }

    // ===========================================================
    // PUBLISH ONLINE
    // ===========================================================

    /// <summary>
    /// Construit un PublishTournamentRequest à partir d'un tournoi local.
    /// publishSettings (show, mode) : null = champs omis.
    /// localPlayers : liste de joueurs à pré-remplir côté site (snapshot local).
    /// audience ('public'|'club') + seasonId optionnel.
    /// </summary>
    private static async Task<PublishTournamentRequest?> BuildPublishRequestAsync(
        Tournament t, IBlindService blindService,
        (bool Show, string Mode)? publishSettings = null,
        IReadOnlyList<LocalPlayerRecord>? localPlayers = null,
        string? audience = null,
        string? seasonId = null)
    {
        // Résout les blinds : si un BlindTemplate est rattaché, on prend ses niveaux.
        JsonElement? blindsSummary = null;
        // Blinds are sent only when a template is attached and has at least one level. Otherwise
        // BlindsSummary stays null and the field is sent empty.
        if (t.BlindTemplateId is int tplId)
        {
            var tpl = await blindService.GetTemplateByIdAsync(tplId);
            if (tpl is not null && tpl.Levels.Count > 0)
            {
                // Levels are ordered by LevelNumber, so the public site gets them in play order
                // whatever order the template stores them in. The snake_case names are the payload
                // keys.
                var levels = tpl.Levels
                    .OrderBy(l => l.LevelNumber)
                    .Select(l => new {
                        level       = l.LevelNumber,
                        small_blind = l.SmallBlind,
                        big_blind   = l.BigBlind,
                        ante        = l.Ante,
                        duration    = l.DurationMinutes,
                        is_break    = l.IsBreak
                    })
                    .ToList();
                // The anonymous list goes through serialize then parse because the request needs a
                // JsonElement. Clone is mandatory: the JsonDocument is disposed at the end of the
                // block, and a plain RootElement would then point to freed memory.
                var json = System.Text.Json.JsonSerializer.Serialize(levels);
                using var doc = System.Text.Json.JsonDocument.Parse(json);
                blindsSummary = doc.RootElement.Clone();
            }
        }

        // Structure des prix auto-dérivée (inscriptions actives uniquement).
        // Compute current player count et rebuys totaux depuis les TournamentPlayer.
        int currentPlayers = t.TournamentPlayers?.Count(tp => tp.RegistrationStatus == RegistrationStatus.Confirmed) ?? 0;
        // Only active registrations count. Negative rebuy counts are floored at 0 so they cannot
        // lower the total. Example: 3 active players with 0, 2 and -1 rebuys gives 2 rebuys and 5
        // entries.
        int totalRebuys    = t.TournamentPlayers?
                              .Where(tp => tp.RegistrationStatus == RegistrationStatus.Confirmed)
                              .Sum(tp => Math.Max(0, tp.RebuyCount)) ?? 0;
        // With no active player, no prize structure is built and the field is sent as null, not as
        // an empty structure.
        JsonElement? prizeStructure = currentPlayers <= 0
            ? null
            : GarriRo.Presentation.Services.PrizeStructureBuilder.Build(
                t, currentPlayers, totalEntries: currentPlayers + totalRebuys);

        // Amounts and dates use the invariant culture, so a French machine sends "12.5", not
        // "12,5". StartAt is converted to UTC with a Z suffix. LateRegUntilLevel is only sent when
        // late registration is enabled.
        return new PublishTournamentRequest(
            Name:             t.Name,
            Description:      null,
            StartAt:          t.StartDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture),
            BuyInAmount:      t.BuyInAmount.ToString(System.Globalization.CultureInfo.InvariantCulture),
            BuyInFees:        t.BuyInFees.ToString(System.Globalization.CultureInfo.InvariantCulture),
            StartingStack:    t.StartingStack,
            MaxPlayers:       t.MaxPlayers,
            Format:           t.Format.ToString(),
            LateRegEnabled:   t.LateRegEnabled,
            LateRegUntilLevel:t.LateRegEnabled ? t.LateRegUntilLevel : null,
            LocalTournamentId:t.Id,
            BlindsSummary:    blindsSummary,
            ShowPlayers:      publishSettings?.Show,
            PlayersDisplayMode: publishSettings?.Mode,
            LocalPlayers:     localPlayers,
            PrizeStructure:   prizeStructure,
            Audience:         audience,
            SeasonId:         seasonId
        );
    }

    /// <summary>
    /// Extrait la liste locale de joueurs d'un tournoi pour pré-remplir le site.
    /// Email jamais envoyé en clair, hash SHA-256 lowercase+trim.
    /// Casual players reçoivent EmailHash=null.
    /// </summary>
    private static async Task<IReadOnlyList<LocalPlayerRecord>> BuildLocalPlayersListAsync(
        Tournament t, IPlayerService playerService)
    {
        var result = new List<LocalPlayerRecord>();
        // A null navigation collection gives an empty list, never null, so callers can read Count
        // directly.
        if (t.TournamentPlayers is null) return result;

        foreach (var tp in t.TournamentPlayers)
        {
            // tp.Player peut être null si EF Include pas exécuté. On fetch en fallback.
            var player = tp.Player ?? await playerService.GetByIdAsync(tp.PlayerId);
            // Registrations whose player cannot be found are dropped silently. The list can
            // therefore be shorter than TournamentPlayers.
            if (player is null) continue;

            // Casual members never send an email hash, even when an email is stored.
            result.Add(new LocalPlayerRecord(
                FirstName: player.FirstName,
                LastName:  player.LastName,
                Nickname:  player.Nickname,
                EmailHash: player.MembershipType == MembershipType.Guest
                    ? null
                    : HashEmailOrNull(player.Email)
            ));
        }
        return result;
    }

    private static string? HashEmailOrNull(string? email)
    {
        if (string.IsNullOrWhiteSpace(email)) return null;
        var normalized = email.Trim().ToLowerInvariant();
        using var sha = System.Security.Cryptography.SHA256.Create();
        var hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(normalized));
        // The result is always 64 lowercase hex characters: 32 SHA-256 bytes, 2 characters per
        // byte.
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    private void HandHistoryButton_Click(object sender, RoutedEventArgs e)
    {
        var t = GetSelectedTournament();
        if (t is null)
        {
            GarriRoDialog.ShowInfo(_loc.T("tournaments.msg.selectOne"));
            return;
        }
        // The hand history page is served by the embedded web server. It is opened only when the
        // server is running, since otherwise the URL would not answer.
        var server = App.ServiceProvider.GetService<GarriRo.Infrastructure.Network.EmbeddedWebServer>();
        if (server is null || !server.IsRunning)
        {
            GarriRoDialog.ShowWarning(
                _loc.T("tournaments.handhistory.serverOff"),
                _loc.T("tournaments.handhistory.title"));
            return;
        }
        try
        {
            var url = $"{server.ClientUrl}/handhistory/?t={t.Id}";
            // UseShellExecute is required on .NET for a URL to open in the default browser and not
            // be treated as an executable.
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, _loc.T("common.error"));
        }
    }

    /// <summary>Ouvre le dialog multi-flight.</summary>
    private async void MultiFlightButton_Click(object sender, RoutedEventArgs e)
    {
        var entitlements = App.ServiceProvider?.GetService<IEntitlementService>();
        // The entitlement check runs only when the service is registered. Without the service, the
        // feature is allowed.
        if (entitlements is not null && !FeatureGuard.Require(entitlements, Feature.MultiFlight)) return;
        var dlg = new MultiFlightWindow { Owner = Window.GetWindow(this) };
        dlg.ShowDialog();
        await RefreshAsync();
    }

    /// <summary>
    /// Active un tournoi comme successeur d'une session multi-tournois : le place comme actif
    /// global et, s'il est en cours, l'enregistre dans le MultiTournamentService.
    /// </summary>
    private static bool ActivateAndRegister(IServiceProvider sp, Tournament t)
    {
        var multi = sp.GetRequiredService<MultiTournamentService>();
        // Only Running or Paused tournaments are registered with MultiTournamentService. Others
        // just become the active tournament.
        bool isLive = t.Status == TournamentStatus.Running || t.Status == TournamentStatus.Paused;

        // Si on tente de passer en multi-tournois (déjà un autre restant),
        // (re)vérifie l'entitlement.
        if (isLive && multi.Count >= 1 && !multi.IsRegistered(t.Id))
        {
            var entitlements = sp.GetService<IEntitlementService>();
            if (entitlements is not null && !entitlements.Has(Feature.MultiTournament))
            {
                FeatureGuard.ShowUpsell(Feature.MultiTournament);
                return false;
            }
        }

        // Activation comes before registration, and both happen only after the entitlement check
        // passes.
        sp.GetRequiredService<ActiveTournamentContext>().SetActive(t);
        if (isLive) { multi.Register(t); multi.Switch(t.Id); }
        return true;
    }

    private static void UnregisterFromMulti(IServiceProvider sp, int tournamentId)
        => sp.GetRequiredService<MultiTournamentService>().Unregister(tournamentId);

    // ===========================================================
    // REGISTRATIONS
    // ===========================================================
    private async void RegistrationsButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        // This handler uses MessageBox, while the other handlers use GarriRoDialog.
        if (selected is null)
        {
            MessageBox.Show(_loc.T("tournaments.msg.selectInList"), "GarriRo");
            return;
        }

        // The registration window is given the id, not the entity, so it works on its own loaded
        // copy.
        var view = new TournamentRegistrationView(selected.Id) { Owner = Window.GetWindow(this) };
        view.ShowDialog();
        await RefreshAsync();

        // Re-publier auto les seat counts au site public si publié.
        // Best-effort — silencieux si pas de ClubAdmin ou pas publié.
        try
        {
            // A fresh reload after the registration dialog makes the published seat counts match
            // the database.
            var ts = App.ServiceProvider.GetRequiredService<ITournamentService>();
            var refreshed = await ts.GetByIdAsync(selected.Id);
            if (refreshed is not null)
                _ = TryAutoUpdatePublicationAsync(refreshed);
        }
        catch { /* jamais bloquant */ }
    }

    private async void StartButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null)
        {
            GarriRoDialog.ShowWarning(_loc.T("tournaments.msg.selectOne"), _loc.T("tournaments.action.start"));
            return;
        }

        try
        {
            // The status is saved as Running first. Everything below works on a tournament that is
            // already running in the database.
            await _viewModel.StartAsync(selected.Id);

            // Force le tournoi en actif global pour que le clock et l'affichage publique
            // démarrent bien sur ce tournoi et pas sur l'éventuel tournoi actif existant.
            var sp = App.ServiceProvider;
            var tournament = await sp.GetRequiredService<ITournamentService>().GetByIdAsync(selected.Id);
            if (tournament is not null)
            {
                // The result of ActivateAndRegister is ignored. If the entitlement is refused, the
                // context stays on another tournament, and TryStartClockAsync then reports
                // "notActive" and pauses this one.
                ActivateAndRegister(sp, tournament);
            }

            var startResult = await TryStartClockAsync(selected.Id);

            // Failures without missing items cannot happen with the current results, because
            // Blocked always carries a message. The check still separates a refused start from an
            // already running clock.
            if (!startResult.Started && startResult.MissingItems.Count > 0)
            {
                // Le tournoi est Running en DB mais le clock pas démarré (config incomplète).
                // On pause pour rester cohérent (sinon clock pas lancé alors que DB dit Running).
                await _viewModel.PauseAsync(selected.Id);
                await RefreshAsync();

                var lines = string.Join("\n", startResult.MissingItems.Select(i => "  • " + i));
                GarriRoDialog.ShowWarning(
                    _loc.T("tournaments.start.blockedBody", selected.Name, lines),
                    _loc.T("tournaments.start.blockedTitle"));
                return;
            }

            await RefreshAsync();
            GarriRoDialog.ShowInfo(
                _loc.T("tournaments.start.successBody", selected.Name),
                _loc.T("tournaments.start.successTitle"));
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, _loc.T("tournaments.start.errorTitle"));
        }
    }

    private async void PauseButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null) return;
        try
        {
            await _viewModel.PauseAsync(selected.Id);
            // The clock is synced only after the status has been saved. If PauseAsync throws, the
            // clock is left alone.
            await SyncClockWithStatusAsync(selected.Id, TournamentStatus.Paused);
            await RefreshAsync();
        }
        catch (Exception ex) { GarriRoDialog.ShowError(ex.Message, _loc.T("tournaments.action.pause")); }
    }

    private async void ResumeButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null) return;
        try
        {
            var sp = App.ServiceProvider;

            // (Re)vérifie l'entitlement multi-tournois — couvre les tournois
            // restés en Waiting/Registering (reprise sans clock.Start()).
            var entitlements = sp.GetService<IEntitlementService>();
            // Resuming bypasses StartAsync and ActivateAndRegister's check only when another
            // tournament is live, so the same entitlement is checked here against the database. A
            // missing service skips the check.
            if (entitlements is not null && !entitlements.Has(Feature.MultiTournament))
            {
                var others = await sp.GetRequiredService<ITournamentService>().GetAllAsync();
                // The selected tournament is excluded, otherwise resuming itself would count as a
                // second live tournament.
                if (others.Any(t => t.Id != selected.Id
                                    && (t.Status == TournamentStatus.Running || t.Status == TournamentStatus.Paused)))
                {
                    FeatureGuard.ShowUpsell(Feature.MultiTournament);
                    return;
                }
            }

            await _viewModel.ResumeAsync(selected.Id);
            await SyncClockWithStatusAsync(selected.Id, TournamentStatus.Running);

            // Force le tournoi actif + nav auto vers le pavé de contrôle
            // (le joueur a probablement cliqué "Reprendre" depuis la liste, pas depuis l'horloge).
            await ActivateAndNavigateAsync("ClockControlPanel");
        }
        catch (Exception ex) { GarriRoDialog.ShowError(ex.Message, _loc.T("tournaments.action.resume")); }
    }

    /// <summary>
    /// Refuses to start unless this tournament is the active context, because the clock runs on the
    /// active tournament. A clock that is already running counts as a success and is not restarted.
    /// </summary>
    private async Task<ClockStartResult> TryStartClockAsync(int tournamentId)
    {
        var sp = App.ServiceProvider;
        var ctx = sp.GetRequiredService<ActiveTournamentContext>();

        if (ctx.Current?.Id != tournamentId)
            return ClockStartResult.Blocked(_loc.T("tournaments.start.issue.notActive"));

        var clock = sp.GetService<IClockService>();
        if (clock is null)
            return ClockStartResult.Blocked(_loc.T("tournaments.start.issue.clockUnavailable"));

        if (clock.IsRunning)
            return ClockStartResult.Ok();

        // The tournament's blind levels are loaded into the clock as the start-up resume does.
        if (ctx.Current is { } current)
            await LiveTournamentResume.LoadLevelsAsync(sp.GetRequiredService<IBlindService>(), clock, current);

        var issues = new List<string>();
        // All missing items are collected, not just the first, so the user sees the whole list at
        // once.
        if (ctx.Current is null || ctx.Current.TournamentPlayers.Count == 0)
            issues.Add(_loc.T("tournaments.start.issue.noPlayers"));

        var tableService = sp.GetService<ITableService>();
        // When the table service is not registered, the tables check is skipped, not reported.
        if (tableService is not null)
        {
            var tables = await tableService.GetTablesAsync(tournamentId);
            if (tables.Count == 0)
                issues.Add(_loc.T("tournaments.start.issue.noTables"));
        }

        // Blind levels are read from the clock, not from the template, so the check reflects what
        // the clock actually loaded for the active tournament.
        if (clock.Levels.Count == 0)
            issues.Add(_loc.T("tournaments.start.issue.noBlinds"));

        if (issues.Count > 0)
            return new ClockStartResult { Started = false, MissingItems = issues };

        try
        {
            await clock.StartAsync();
            return ClockStartResult.Ok();
        }
        catch (Exception ex)
        {
            // Exceptions from StartAsync become a blocked result with one message, which makes the
            // caller pause the tournament.
            return ClockStartResult.Blocked(ex.Message);
        }
    }

    /// <summary>
    /// Helper appelé quand un changement de statut tournoi doit refléter un changement clock :
    /// - Quand status passe à Paused ET que ce tournoi est celui du clock → PauseFor()
    /// - Quand status passe à Running ET que le clock est en pause pour ce tournoi → ResumeFor()
    /// - Multi-tournois : opère en no-op si le clock concerne un autre tournoi
    /// </summary>
    private async Task SyncClockWithStatusAsync(int tournamentId, TournamentStatus targetStatus)
    {
        var clock = App.ServiceProvider.GetService<IClockService>();
        if (clock is null) return;

        // Multi-tournois : lit l'état du tournoi via snapshot pour ne pas
        // pauser/resumer le clock d'un autre tournoi.
        var snap = clock.GetState(tournamentId);
        if (!snap.IsRunning) return;

        try
        {
            // The transitions are idempotent: a clock that is already paused is not paused again,
            // and a clock that is not paused is not resumed.
            if (targetStatus == TournamentStatus.Paused && !snap.IsPaused)
                await clock.PauseForAsync(tournamentId);
            else if (targetStatus == TournamentStatus.Running && snap.IsPaused)
                clock.ResumeFor(tournamentId);
        }
        catch { /* le clock peut ne pas être exactement dans l'état attendu, pas de crash */ }
    }

    private async void FinishButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null) return;
        try
        {
            await _viewModel.FinishAsync(selected.Id);
            // The clock is stopped and the context updated before the refresh, so the list and the
            // public display both show the final status.
            await StopClockAndRefreshContextIfActiveAsync(selected.Id);
            await RefreshAsync();

            // Backup auto si l'option est activée (Paramètres → Backup auto fin tt).
            await TryAutoBackupAsync(selected.Id);
        }
        catch (Application.Services.PointsFinalizationException exPts)
        {
            GarriRoDialog.ShowError(_loc.T(exPts.LocalizationKey, exPts.Arguments), _loc.T("tournaments.action.finish"));
        }
        catch (Exception ex) { GarriRoDialog.ShowError(ex.Message, _loc.T("tournaments.action.finish")); }
    }

    private async Task TryAutoBackupAsync(int tournamentId)
    {
        try
        {
            var sp = App.ServiceProvider;
            var settings = sp.GetRequiredService<BackupSettings>();
            if (!settings.AutoBackupOnTournamentEnd) return;

            // A new scope is created for the backup service, so its scoped dependencies are
            // released once the backup ends.
            using var scope = sp.CreateScope();
            var backupService = scope.ServiceProvider.GetRequiredService<TournamentBackupService>();
            var result = await backupService.BackupTournamentAsync(tournamentId);

            // Only a success is reported. A failed or disabled backup stays silent here, unlike
            // the manual backup.
            if (result.AnySucceeded)
            {
                GarriRoDialog.ShowInfo(
                    _loc.T("tournaments.autoBackup.successBody", BuildSuccess(result)),
                    _loc.T("tournaments.autoBackup.title"));
            }
        }
        catch (Exception)
        {
            // Silencieux : on ne bloque pas la fin de tournoi par un backup raté.
        }
    }

    private async void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null) return;
        try
        {
            await _viewModel.CancelAsync(selected.Id);
            await StopClockAndRefreshContextIfActiveAsync(selected.Id);
            await RefreshAsync();
        }
        catch (Exception ex) { GarriRoDialog.ShowError(ex.Message, _loc.T("tournaments.action.cancel")); }
    }

    /// <summary>
    /// Utilisé par Finish et Cancel : si le tournoi concerné est celui qui a le Clock.Run
    /// actuellement actif, on stoppe le clock pour libérer les ressources (sinon le Run
    /// continue à tourner sur un tournoi terminé). On recharge aussi le context pour que
    /// la présentation pub passe en mode "tournoi terminé/annulé".
    /// </summary>
    private async Task StopClockAndRefreshContextIfActiveAsync(int tournamentId)
    {
        var sp = App.ServiceProvider;
        UnregisterFromMulti(sp, tournamentId);

        var clock = sp.GetService<IClockService>();
        if (clock is not null)
        {
            try { await clock.StopForAsync(tournamentId); } catch { }
        }

        var ctx = sp.GetRequiredService<ActiveTournamentContext>();
        // The context is reloaded only when this tournament is the current one, so a finish or
        // cancel does not steal the active slot.
        if (ctx.Current?.Id != tournamentId) return;

        var ts = sp.GetRequiredService<ITournamentService>();
        var refreshed = await ts.GetByIdAsync(tournamentId);
        if (refreshed is not null) ctx.SetActive(refreshed);
    }

    private async void DeleteButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null) return;

        if (!GarriRoDialog.ShowConfirm(
                _loc.T("tournaments.delete.confirmBody", selected.Name),
                _loc.T("tournaments.delete.confirmAction"),
                _loc.T("tournaments.delete.confirmTitle"),
                true))
            return;

        // The tournament is removed from the multi-tournament service before deletion, so the
        // service never holds a deleted id.
        UnregisterFromMulti(App.ServiceProvider, selected.Id);
        // A deleted live tournament stops ticking and no longer stays the active one.
        var clock = App.ServiceProvider.GetService<IClockService>();
        if (clock is not null) await clock.StopForAsync(selected.Id);
        await _viewModel.DeleteAsync(selected.Id);
        var activeCtx = App.ServiceProvider.GetRequiredService<ActiveTournamentContext>();
        if (activeCtx.Current?.Id == selected.Id) activeCtx.Clear();
        await RefreshAsync();
        // The start guide is refreshed because deleting a tournament can change its steps.
        if (Window.GetWindow(this) is MainWindow mwd) mwd.RefreshStartGuide();
    }

    // Sélection unique simple : la ligne sous la souris devient le tournoi courant.
    private void DataGridRow_PreviewRightClick(object sender, MouseButtonEventArgs e)
    {
        // Right-click does not select a row in WPF by default. Selecting it here makes the context
        // menu act on the clicked row and not on the previous selection.
        if (sender is DataGridRow row) row.IsSelected = true;
    }

    // ===========================================================================
    // CONTEXT MENU - Gestion du cycle de vie d'un tournoi via clic droit
    // ===========================================================================
    // Construit dynamiquement le menu en fonction du statut + étape 0 wizard
    // (Start Guide) en premier pour les tournois Planned.
    // ===========================================================================

    private void RowContextMenu_Opened(object sender, RoutedEventArgs e)
    {
        var menu = RowContextMenu;
        // The menu is rebuilt on every opening from the current status, so it never offers actions
        // that are stale after a status change.
        menu.Items.Clear();

        var t = GetSelectedTournament();
        if (t is null)
        {
            menu.Items.Add(new MenuItem { Header = _loc.T("tournaments.menu.selectOne"), IsEnabled = false });
            return;
        }

        // === Si Planned, met l'étape 0 (Start Guide) en premier ===
        if (t.Status == TournamentStatus.Created)
        {
            menu.Items.Add(MakeItem(_loc.T("tournaments.menu.startGuide"), StartGuideForSelected_Click));
            menu.Items.Add(new Separator());
        }

        // === ÉTAPE 2 (joueurs) ===
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.registrations"), RegistrationsButton_Click));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.convocations"), SendConvocations_Click));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.edit"), EditTournamentButton_Click));
        menu.Items.Add(new Separator());

        // === RACCOURCIS notice clubs ===
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.openClock"),  OpenClockForSelected_Click));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.openTables"), OpenTablesForSelected_Click));
        menu.Items.Add(new Separator());

        var status = t.Status;

        // === ACTIONS DE CYCLE DE VIE (selon status) ===
        if (status == TournamentStatus.Created)
            menu.Items.Add(MakeItem(_loc.T("tournaments.menu.start"), StartButton_Click));

        if (status == TournamentStatus.Running)
            menu.Items.Add(MakeItem(_loc.T("tournaments.menu.pause"), PauseButton_Click));

        if (status == TournamentStatus.Paused)
            menu.Items.Add(MakeItem(_loc.T("tournaments.menu.resume"), ResumeButton_Click));

        // Finish is offered only for live tournaments, while Cancel stays available for every
        // status except Finished and Cancelled.
        if (status == TournamentStatus.Running || status == TournamentStatus.Paused)
            menu.Items.Add(MakeItem(_loc.T("tournaments.menu.finish"), FinishButton_Click));

        if (status != TournamentStatus.Finished && status != TournamentStatus.Cancelled)
            menu.Items.Add(MakeItem(_loc.T("tournaments.menu.cancel"), CancelButton_Click));

        // === OUTILS du tournoi (fenêtres) ===
        menu.Items.Add(new Separator());
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.chop"), (_, _) => ShowToolWindow(new ChopCalculatorView(), "tournaments.menu.chop", t)));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.payments"), (_, _) => ShowToolWindow(new PaymentView(t.Id), "tournaments.menu.payments", t)));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.export"), (_, _) => ShowToolWindow(new ExportView(t), "tournaments.menu.export", t)));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.satellites"), (_, _) => ShowToolWindow(new SatelliteManagementView(t.Id), "tournaments.menu.satellites", t)));

        menu.Items.Add(new Separator());
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.backupDrive"), BackupToDrive_Click));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.snapshots"), (_, _) => ShowToolWindow(new SnapshotManagerView(t.Id), "tournaments.menu.snapshots", t)));
        menu.Items.Add(new Separator());

        // === ADMIN ===
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.reset"),  ResetButton_Click));
        menu.Items.Add(MakeItem(_loc.T("tournaments.menu.delete"), DeleteButton_Click));
    }

    /// <summary>
    /// Opens a view about the given tournament in a modal window, the way the create and edit views
    /// are opened; the list is refreshed afterwards since the view may have changed the tournament.
    /// </summary>
    private async void ShowToolWindow(UserControl view, string titleKey, Tournament t)
        => await ShowDialogAndRefreshAsync(view, $"{_loc.T(titleKey)} — {t.Name}", 1000, 700);

    private async Task ShowDialogAndRefreshAsync(UserControl view, string title, double width, double height)
    {
        var win = new Window { Title = title, Content = view, Width = width, Height = height,
                               Background = (System.Windows.Media.Brush)System.Windows.Application.Current.FindResource("BgBrush"),
                               WindowStartupLocation = WindowStartupLocation.CenterOwner,
                               Owner = Window.GetWindow(this) };
        DarkTitleBar.Apply(win);
        win.ShowDialog();
        await RefreshAsync();
    }

    /// <summary>E-mails the convocation to every registered player of the selected tournament.</summary>
    private async void SendConvocations_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null) return;
        if (!GarriRoDialog.ShowQuestion(_loc.T("tournaments.convocations.confirmBody", selected.Name),
                _loc.T("tournaments.menu.convocations"))) return;

        try
        {
            using var scope = App.ServiceProvider.CreateScope();
            var report = await scope.ServiceProvider.GetRequiredService<IPreTournamentEmailService>()
                .SendInvitationsAsync(selected.Id);
            GarriRoDialog.ShowInfo(
                _loc.T("tournaments.convocations.result", report.Sent, report.SkippedNoEmail, report.Failed),
                _loc.T("tournaments.menu.convocations"));
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, _loc.T("tournaments.menu.convocations"));
        }
    }

    private async void BackupToDrive_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null) return;

        try
        {
            using var scope = App.ServiceProvider.CreateScope();
            var backupService = scope.ServiceProvider.GetRequiredService<TournamentBackupService>();
            var result = await backupService.BackupTournamentAsync(selected.Id);

            string message;
            // Four outcomes: total failure, partial success (one target saved, the other failed),
            // full success, and no target enabled (neither flag set).
            if (result.Failed && !result.AnySucceeded)
            {
                message = _loc.T("tournaments.backup.failed", result.Error ?? "");
            }
            else if (result.AnySucceeded && result.Failed)
            {
                message = _loc.T("tournaments.backup.partial", BuildSuccess(result), result.Error ?? "");
            }
            else if (result.AnySucceeded)
            {
                message = _loc.T("tournaments.backup.success", BuildSuccess(result));
            }
            else
            {
                message = _loc.T("tournaments.backup.noneActivated");
            }

            GarriRoDialog.ShowInfo(message, _loc.T("tournaments.backup.title"));
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(_loc.T("tournaments.backup.error", ex.Message), _loc.T("common.error"));
        }
    }

    private static string BuildSuccess(BackupResult r)
    {
        var parts = new List<string>();
        // Only the targets that succeeded are listed, joined with " + ". If none succeeded, the
        // result is an empty string.
        if (r.LocalSaved) parts.Add("local : " + r.LocalPath);
        if (r.DriveUploaded) parts.Add("Drive id : " + r.DriveFileId);
        return string.Join(" + ", parts);
    }

    /// <summary>Active le tournoi sélectionné puis lance le wizard Start Guide (étape 0).</summary>
    private void StartGuideForSelected_Click(object sender, RoutedEventArgs e)
    {
        var t = GetSelectedTournament();
        if (t is null)
        {
            GarriRoDialog.ShowInfo(_loc.T("tournaments.msg.selectOne"));
            return;
        }
        // Délègue à MainWindow qui est l'hôte du wizard.
        if (Window.GetWindow(this) is MainWindow mw)
            mw.SetStartGuideTournament(t.Id);
    }

    private async void OpenClockForSelected_Click(object sender, RoutedEventArgs e)
        => await ActivateAndNavigateAsync("ClockControlPanel");

    private async void OpenTablesForSelected_Click(object sender, RoutedEventArgs e)
        => await ActivateAndNavigateAsync("TableManagementView");

    /// <summary>
    /// Active le tournoi sélectionné (force en actif global) puis déclenche la navigation
    /// vers la vue donnée. Garantit que la vue cible verra le bon tournoi.
    /// </summary>
    private async System.Threading.Tasks.Task ActivateAndNavigateAsync(string viewName)
    {
        var t = GetSelectedTournament();
        if (t is null)
        {
            GarriRoDialog.ShowInfo(_loc.T("tournaments.msg.selectOne"));
            return;
        }

        var sp = App.ServiceProvider;
        // Reloads instead of activating the row object, so the target view gets a tournament with
        // its relations.
        var tournament = await sp.GetRequiredService<ITournamentService>().GetByIdAsync(t.Id);
        if (tournament is null)
        {
            GarriRoDialog.ShowInfo(_loc.T("tournaments.msg.notFound"));
            return;
        }

        // The refusal from ActivateAndRegister is ignored, so navigation still happens even when
        // the upsell was shown.
        ActivateAndRegister(sp, tournament);
        await RefreshAsync();  // pour rafraîchir la ligne "ACTIF" dans la liste

        if (Window.GetWindow(this) is not MainWindow mw) return;

        // NavigateToView is a non-public method reached by reflection. Renaming it or changing its
        // signature makes this a silent no-op, because the null-conditional Invoke skips it.
        var navigateMethod = typeof(MainWindow).GetMethod("NavigateToView",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        navigateMethod?.Invoke(mw, new object[] { viewName });
    }

    private MenuItem MakeItem(string header, RoutedEventHandler handler)
    {
        var item = new MenuItem { Header = header };
        // The lambda forwards the MenuItem as sender. The handlers ignore the sender and read the
        // grid selection.
        item.Click += (s, e) => handler(s, e);
        return item;
    }

    private async void ResetButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = GetSelectedTournament();
        if (selected is null)
        {
            GarriRoDialog.ShowWarning(_loc.T("tournaments.msg.selectOne"), _loc.T("tournaments.action.reset"));
            return;
        }

        if (!GarriRoDialog.ShowQuestion(_loc.T("tournaments.reset.confirmBody", selected.Name),
                _loc.T("tournaments.reset.confirmTitle"))) return;

        try
        {
            var sp = App.ServiceProvider;
            var ts = sp.GetRequiredService<ITournamentService>();
            // When the reset tournament is the active one, the context is reloaded afterwards so
            // it does not keep the game state that was just cleared.
            await ts.ResetGameStateAsync(selected.Id);
            // The tournament is back before its start: no longer live, its clock stopped.
            UnregisterFromMulti(sp, selected.Id);
            var clock = sp.GetService<IClockService>();
            if (clock is not null) await clock.StopForAsync(selected.Id);

            // Refresh context si c'est le tournoi actif
            var ctx = sp.GetRequiredService<ActiveTournamentContext>();
            if (ctx.Current?.Id == selected.Id)
            {
                // The active clock goes back to its first level at full time.
                clock?.Load(clock.Levels);
                var t = await ts.GetByIdAsync(selected.Id);
                if (t is not null) ctx.SetActive(t);
            }

            await RefreshAsync();
            GarriRoDialog.ShowInfo(_loc.T("tournaments.reset.successBody", selected.Name),
                _loc.T("tournaments.reset.successTitle"));
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, _loc.T("tournaments.action.reset"));
        }
    }

    private async void PublishOnlineButton_Click(object sender, RoutedEventArgs e)
    {
        // Reads SelectedItem directly, which is equivalent to GetSelectedTournament.
        var selected = TournamentDataGrid.SelectedItem as Tournament;
        if (selected is null)
        {
            GarriRoDialog.ShowWarning("Sélectionne d'abord un tournoi dans la liste.", "Publier en ligne");
            return;
        }

        var sp = App.ServiceProvider;
        var api = sp.GetRequiredService<IGarriRoApiClient>();
        var blindService = sp.GetRequiredService<IBlindService>();
        var playerService = sp.GetRequiredService<IPlayerService>();

        // Reload frais pour avoir tous les TournamentPlayers (cf. AutoSync plus haut).
        var freshTournament = await sp.GetRequiredService<ITournamentService>().GetByIdAsync(selected.Id);
        var fullTournament  = freshTournament ?? selected;

        // Préfill publish settings depuis la publication online existante
        // (toggle + mode + audience + saison). Sinon defaults + toggle OFF.
        bool currentShow = false;
        string currentMode = "pseudo";
        string currentAudience = "public";
        string? currentSeasonId = null;
        // The count of online confirmations is passed to the dialog next to the local count, so
        // the admin can compare the two before overwriting.
        int onlineConfirmed = 0;
        try
        {
            using var listCts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(5));
            var list = await api.ListPublishedTournamentsAsync(limit: 500, offset: 0, ct: listCts.Token);
            if (list.Success && list.Data is not null)
            {
                var existing = list.Data.Tournaments.FirstOrDefault(t =>
                    t.LocalTournamentId == selected.Id && t.Status != "cancelled");
                if (existing is not null)
                {
                    currentShow      = existing.ShowPlayers;
                    currentMode      = existing.PlayersDisplayMode;
                    currentAudience  = string.IsNullOrWhiteSpace(existing.Audience) ? "public" : existing.Audience;
                    currentSeasonId  = existing.SeasonId;
                    onlineConfirmed  = existing.ConfirmedCount;
                }
            }
        }
        catch { /* offline → defaults */ }

        // Récupère les saisons du club pour le picker.
        IReadOnlyList<GarriRo.Application.Contracts.GarriRoApi.Season>? seasons = null;
        try
        {
            using var seasonsCts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(5));
            var seasonsResp = await api.ListSeasonsAsync(seasonsCts.Token);
            if (seasonsResp.Success && seasonsResp.Data is not null)
                seasons = seasonsResp.Data.Seasons;
        }
        catch { /* picker désactivé silencieux */ }

        // Charge la liste locale = ce qui sera snapshot côté serveur en cas d'update publication.
        // Utilise fullTournament (frais depuis DB) pour voir aussi les joueurs ajoutés
        // pendant que la page était ouverte.
        var localPlayers = await BuildLocalPlayersListAsync(fullTournament, playerService);
        var dlg = new PublishSettingsDialog(currentShow, currentMode, localPlayers.Count,
                                            onlineConfirmed, currentAudience, seasons, currentSeasonId)
        { Owner = Window.GetWindow(this) };
        // Any result other than true, including closing the window, cancels the publish with no
        // call to the server.
        if (dlg.ShowDialog() != true) return;

        // The button is disabled during the network calls to prevent a double publish. The finally
        // block always re-enables it.
        PublishOnlineButton.IsEnabled = false;
        try
        {
            var req = await BuildPublishRequestAsync(
                fullTournament, blindService,
                publishSettings: (dlg.ShowPlayers, dlg.PlayersDisplayMode),
                localPlayers: localPlayers,
                audience: dlg.Audience,
                seasonId: dlg.SelectedSeasonId);

            // The builder never returns null, so this blinds message is never shown. A tournament
            // without blinds is published with an empty summary.
            if (req is null)
            {
                GarriRoDialog.ShowWarning(
                    "Ce tournoi n'a pas de blinds associés. Ajoute des blinds avant de publier.",
                    "Publication impossible");
                return;
            }

            using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10));
            var resp = await api.PublishTournamentAsync(req, cts.Token);

            if (!resp.Success)
            {
                var msg = resp.ErrorCode switch
                {
                    "online_registrations_disabled" => "Les inscriptions en ligne ne sont pas activées pour ton club. Va dans Mon club > INFO pour activer.",
                    "missing_name"                  => "Le tournoi n'a pas de nom.",
                    "invalid_start_at"              => "Date de début invalide.",
                    _ => $"{resp.ErrorCode ?? "erreur"} {resp.ErrorDetail}"
                };
                GarriRoDialog.ShowError(msg, "Publication échouée");
                return;
            }

            // The server answers 201 for a new publication and any other success for an update of
            // the existing one. Only the wording changes.
            var wasCreated = resp.HttpStatus == 201;
            var verb = wasCreated ? "publié" : "mis à jour";

            // Best-effort : récupère le slug du club pour pointer l'URL exacte.
            string? publicUrl = null;
            // A failure to get the club slug is not fatal. The success message is then shown
            // without a link.
            try
            {
                using var infoCts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(5));
                var info = await api.GetClubInfoAsync(infoCts.Token);
                if (info.Success && info.Data is not null && !string.IsNullOrWhiteSpace(info.Data.Slug))
                    publicUrl = $"https://garriro.example/fr/clubs/{info.Data.Slug}/tournois";
            }
            catch { /* on tombe sur le fallback sans URL */ }

            var title = wasCreated ? "Publié en ligne" : "Publication mise à jour";

            if (publicUrl is not null)
            {
                if (GarriRoDialog.ShowQuestion(
                        $"« {selected.Name} » est {verb} sur :\n\n{publicUrl}\n\n" +
                        "Les inscriptions arriveront dans Mon club > INSCRIPTIONS pour modération.\n\n" +
                        "Ouvrir dans ton navigateur ?",
                        title))
                {
                    try
                    {
                        Process.Start(new ProcessStartInfo { FileName = publicUrl, UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        GarriRoDialog.ShowWarning(
                            $"Impossible d'ouvrir le navigateur automatiquement : {ex.Message}\n\nCopie l'URL manuellement :\n{publicUrl}",
                            "Ouverture du navigateur");
                    }
                }
            }
            else
            {
                GarriRoDialog.ShowInfo(
                    $"« {selected.Name} » est {verb}.\n\nLes inscriptions arriveront dans Mon club > INSCRIPTIONS pour modération.",
                    title);
            }
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, "Publier en ligne");
        }
        finally
        {
            PublishOnlineButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Dépublie un tournoi du site public. Le bouton n'est visible que pour
    /// les admins du club.
    /// </summary>
    private async void UnpublishOnlineButton_Click(object sender, RoutedEventArgs e)
    {
        var selected = TournamentDataGrid.SelectedItem as Tournament;
        if (selected is null)
        {
            GarriRoDialog.ShowWarning("Sélectionne d'abord un tournoi dans la liste.", "Dépublier");
            return;
        }

        if (!GarriRoDialog.ShowQuestion(
                "Retirer « " + selected.Name + " » du site public ?\n\n" +
                "Les inscriptions existantes restent visibles côté Mon club > INSCRIPTIONS pour audit, mais plus de nouvelles inscriptions possibles. Tu peux republier plus tard pour rouvrir.",
                "Dépublier"))
            return;

        UnpublishOnlineButton.IsEnabled = false;
        try
        {
            var sp = App.ServiceProvider;
            var api = sp.GetRequiredService<IGarriRoApiClient>();

            // Listing gets 10 seconds here, not 5 as elsewhere, because this path reports errors
            // to the user instead of falling back.
            using var listCts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10));
            var list = await api.ListPublishedTournamentsAsync(limit: 500, offset: 0, ct: listCts.Token);
            if (!list.Success || list.Data is null)
            {
                GarriRoDialog.ShowError(
                    (list.ErrorCode ?? "erreur") + " " + list.ErrorDetail,
                    "Liste des publications");
                return;
            }

            // Cancelled publications are skipped so a tournament that was already withdrawn is
            // reported as not published and not cancelled twice.
            var match = list.Data.Tournaments.FirstOrDefault(t =>
                t.LocalTournamentId == selected.Id && t.Status != "cancelled");
            if (match is null)
            {
                GarriRoDialog.ShowInfo(
                    "« " + selected.Name + " » n'est pas publié en ligne (ou déjà dépublié).", "Dépublier");
                return;
            }

            using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10));
            // The server id of the publication is used, not the local tournament id.
            var resp = await api.CancelPublishedTournamentAsync(match.Id, cts.Token);
            if (!resp.Success)
            {
                GarriRoDialog.ShowError(
                    (resp.ErrorCode ?? "erreur") + " " + resp.ErrorDetail,
                    "Dépublication échouée");
                return;
            }

            GarriRoDialog.ShowInfo(
                "« " + selected.Name + " » a été retiré du site public.", "Dépublié");
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowError(ex.Message, "Dépublier");
        }
        finally
        {
            UnpublishOnlineButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Result of a start attempt. Ok has no items. Blocked always carries the messages passed to
    /// it, and can carry zero items if it is called with no messages.
    /// </summary>
    private sealed class ClockStartResult
    {
        public bool Started { get; init; }
        public List<string> MissingItems { get; init; } = new();

        public static ClockStartResult Ok() => new() { Started = true };

        public static ClockStartResult Blocked(params string[] issues) =>
            new() { Started = false, MissingItems = issues.ToList() };
    }
}
