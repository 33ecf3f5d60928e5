/*
 * Records one elimination in the active tournament from a modal WPF window. Loading builds a cache
 * of players seated at open, occupied tables, sorted by table number then name, and it feeds the
 * Eliminated combo. Picking an eliminated player limits the Eliminator combo to that table plus a
 * Blind Out entry whose PlayerId is 0. Each selection change rebuilds a preview: a Mystery
 * message, a FixedKO transfer or a PKO split. Validate hands the pair to an elimination
 * orchestrator in a fresh DI scope, shows the result and any Mystery or Space KO reveal, offers a
 * rebuy or else a rebalancing plan, then resets the combos and reloads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.ValueObjects;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class EliminationDialogView : Window
{
    /// <summary>Entrée placeholder "Blind Out" — sortie claire sans bounty.</summary>
    private PlayerItem BlindOutItem => new() { PlayerId = 0, Name = _loc.T("elim.blindout") };

    /// <summary>
    /// Services are resolved once from the root App.ServiceProvider in the constructor and kept for
    /// the window's lifetime; only the elimination orchestrator is resolved per validation, inside
    /// its own scope.
    /// </summary>
    private readonly IPKOService _pko;
    private readonly IBountyService _bounty;
    private readonly ActiveTournamentContext _ctx;
    private readonly IEliminationRepository _eliminations;
    private readonly ITableService _tableService;
    private readonly IPlayerService _players;
    private readonly ITournamentRepository _tournamentRepo;
    private readonly IRebuyService _rebuy;
    private readonly Application.Services.TableBalancingService _balancing;
    private readonly ISpaceKOService _spaceKO;
    private readonly Infrastructure.Network.PwaBroadcasters _pwa;
    private readonly ILocalizationService _loc;

    /// <summary>
    /// Set to true only after ApplyAsync succeeds in Validate_Click, and never reset, so the owner
    /// can tell whether anything was recorded during the whole session.
    /// </summary>
    public bool HasChanges { get; private set; }
    /// <summary>
    /// Raised after a recorded elimination, after a successful rebuy and after an applied
    /// rebalancing plan, so a handler can run more than once for one validation.
    /// </summary>
    public event EventHandler? EliminationRegistered;

    // Toutes les entrées alive actuellement seatées, en ordre de table puis de nom,
    // pour permettre le filtrage du combo Eliminator par table du combo Eliminated.
    private List<PlayerItem> _aliveCache = [];

    public EliminationDialogView()
    {
        InitializeComponent();
        Presentation.Services.DarkTitleBar.Apply(this, false);
        var sp = App.ServiceProvider;
        _pko = sp.GetRequiredService<IPKOService>();
        _bounty = sp.GetRequiredService<IBountyService>();
        _ctx = sp.GetRequiredService<ActiveTournamentContext>();
        _eliminations = sp.GetRequiredService<IEliminationRepository>();
        _tableService = sp.GetRequiredService<ITableService>();
        _players = sp.GetRequiredService<IPlayerService>();
        _tournamentRepo = sp.GetRequiredService<ITournamentRepository>();
        _rebuy = sp.GetRequiredService<IRebuyService>();
        _balancing = sp.GetRequiredService<Application.Services.TableBalancingService>();
        _spaceKO = sp.GetRequiredService<ISpaceKOService>();
        _pwa = sp.GetRequiredService<Infrastructure.Network.PwaBroadcasters>();
        _loc = sp.GetRequiredService<ILocalizationService>();

        // Loading happens on Loaded rather than in the constructor, so the named controls exist
        // and the active tournament is read at the moment the window appears.
        Loaded += async (_, _) => { ApplyLocalization(); await LoadAsync(); };
        // La langue peut changer pendant que la modale est ouverte : on
        // réapplique les libellés et on recharge (les noms de PLACEHOLDER
        // brut côté DB doivent suivre sans devoir reconfirmer).
        Closed += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        // The proxy is a shared instance; the Closed handler above removes this subscription so
        // the proxy stops calling into a closed window.
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name that indexer bindings listen to; either name triggers the
        // same relabel and reload.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // BeginInvoke queues the work on this window's dispatcher, so the UI updates run on
            // the UI thread whatever thread raised the event.
            Dispatcher.BeginInvoke(new Action(async () => { ApplyLocalization(); await LoadAsync(); }));
        }
    }

    private void ApplyLocalization()
    {
        // Without an active tournament nothing is relabelled; LoadAsync then shows the error text
        // instead.
        var t = _ctx.Current;
        if (t is not null) FormatBadge.Text = BuildFormatBadge(t.Format);
    }

    /// <summary>
    /// Rebuilds the seated-player cache and resets both combos; runs on load, on language change
    /// and after each validation, and replacing ItemsSource drops any current selection.
    /// </summary>
    private async Task LoadAsync()
    {
        var t = _ctx.Current;
        // With no tournament the Validate button is disabled and the combos keep whatever they
        // held before.
        if (t is null)
        {
            ResultText.Text = "✗ " + _loc.T("elim.err.noTournament");
            ValidateButton.IsEnabled = false;
            return;
        }

        FormatBadge.Text = BuildFormatBadge(t.Format);

        // Tous les joueurs alive encore seatés dans les tables de jeu, en ordre
        // de table + siège.
        var allPlayers = await _players.GetAllAsync();
        // Display name is the nickname unless it is blank, otherwise first and last name joined
        // and trimmed; ToDictionary needs unique player Ids.
        var nameMap = allPlayers.ToDictionary(p => p.Id, p => string.IsNullOrWhiteSpace(p.Nickname) ? (p.FirstName + " " + p.LastName).Trim() : p.Nickname!);
        // Only open tables with at least one occupant are kept, so closed tables never contribute
        // players to either combo.
        var tables = (await _tableService.GetTablesAsync(t.Id))
            .Where(x => x.Status == Domain.Enums.TableStatus.Open && x.OccupiedCount > 0)
            .OrderBy(x => x.Number)
            .ToList();
        // Bounties come from the in-memory tournament held by the context, not from a fresh
        // repository read, so they are only as current as _ctx.Current.
        var bountyByPid = t.TournamentPlayers.ToDictionary(tp => tp.PlayerId, tp => tp.CurrentBounty);

        _aliveCache = [];
        foreach (var tab in tables)
        {
            int tNum = tab.Number;
            foreach (var seat in tab.Seats.OrderBy(s => s.SeatNumber))
            {
                // Empty seats are skipped; the pattern both tests for a player and binds the Id.
                if (seat.PlayerId is not { } pid) continue;
                // Missing names fall back to "P#" plus the Id, and players without a tournament
                // entry show a bounty of 0.
                _aliveCache.Add(new PlayerItem
                {
                    PlayerId = pid,
                    Name = nameMap.TryGetValue(pid, out var n) ? n : $"P#{pid}",
                    CurrentBounty = bountyByPid.TryGetValue(pid, out var b) ? b : 0m,
                    TableId = tab.Id,
                    TableNumber = tNum,
                    SeatNumber = seat.SeatNumber,
                });
            }
        }

        // Tri global par table puis par nom.
        _aliveCache = _aliveCache
            .OrderBy(pi => pi.TableNumber.GetValueOrDefault(int.MaxValue))
            .ThenBy(pi => pi.Name)
            .ToList();

        // Until an eliminated player is chosen, the Eliminator combo holds only Blind Out,
        // selected at index 0.
        EliminatedCombo.ItemsSource = _aliveCache;
        EliminatorCombo.ItemsSource = new List<PlayerItem> { BlindOutItem };
        EliminatorCombo.SelectedIndex = 0;
    }

    /// <summary>
    /// Format is a flags value, so several labels can combine: PKO plus SpaceKO gives the prefix
    /// followed by both labels joined with " · ", and no matching flag gives the no-bounty text.
    /// </summary>
    private string BuildFormatBadge(Domain.Enums.TournamentFormat f)
    {
        var parts = new List<string>();
        if (f.HasFlag(Domain.Enums.TournamentFormat.PKO)) parts.Add(_loc.T("elim.fmt.pko"));
        if (f.HasFlag(Domain.Enums.TournamentFormat.Mystery)) parts.Add(_loc.T("elim.fmt.mystery"));
        if (f.HasFlag(Domain.Enums.TournamentFormat.FixedKO)) parts.Add(_loc.T("elim.fmt.fixedKo"));
        if (f.HasFlag(Domain.Enums.TournamentFormat.SpaceKO)) parts.Add(_loc.T("elim.fmt.spaceKo"));
        return parts.Count == 0 ? _loc.T("elim.fmt.noBounty") : _loc.T("elim.fmt.prefix") + string.Join(" · ", parts);
    }

    /// <summary>
    /// Setting the Eliminator source and index inside the filter already fires that combo's
    /// handler; the final UpdatePreview here sees both selections in their settled state.
    /// </summary>
    private void EliminatedCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        FilterEliminatorByTable();
        ApplyEliminatedHighlight();
        UpdatePreview();
    }

    /// <summary>
    /// Filtre le combo Eliminator pour ne montrer que les joueurs de la même
    /// table que l'éliminé (+ entrée placeholder "Blind Out" toujours visible
    /// pour les sorties claires sans bounty). En PKO/bounty, comparer des stacks
    /// de tables différentes n'a pas de sens physique donc on simplifie l'UI.
    /// </summary>
    private void FilterEliminatorByTable()
    {
        // An eliminated player without a TableId leaves only Blind Out; every cached item built in
        // LoadAsync carries one.
        var eliminated = EliminatedCombo.SelectedItem as PlayerItem;
        var eliminatorItems = new List<PlayerItem> { BlindOutItem };
        if (eliminated is not null && eliminated.TableId.HasValue)
        {
            // Same-table players excluding the eliminated one, sorted by name, follow the Blind
            // Out entry.
            eliminatorItems.AddRange(_aliveCache
                .Where(p => p.TableId == eliminated.TableId && p.PlayerId != eliminated.PlayerId)
                .OrderBy(p => p.Name));
        }
        EliminatorCombo.ItemsSource = eliminatorItems;
        // Reset to Blind Out on every change, so an eliminator from the previous player's table
        // never stays selected.
        EliminatorCombo.SelectedIndex = 0;
    }

    private void ApplyEliminatedHighlight()
    {
        // ClearValue in the other branch restores the style or theme values rather than pinning a
        // fixed brush.
        if (EliminatedCombo.SelectedItem is PlayerItem)
        {
            // Sélectionné : fond rouge vif, texte blanc
            EliminatedCombo.Background = new SolidColorBrush(Color.FromRgb(0xC6, 0x28, 0x28));
            EliminatedCombo.Foreground = System.Windows.Media.Brushes.White;
            EliminatedCombo.BorderBrush = new SolidColorBrush(Color.FromRgb(0xFF, 0x4D, 0x4D));
        }
        else
        {
            EliminatedCombo.ClearValue(Control.BackgroundProperty);
            EliminatedCombo.ClearValue(Control.ForegroundProperty);
            EliminatedCombo.ClearValue(Control.BorderBrushProperty);
        }
    }

    private void EliminatorCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) => UpdatePreview();

    /// <summary>
    /// Hides the Mystery panel first, then each branch decides which single panel, if any, is
    /// visible.
    /// </summary>
    private void UpdatePreview()
    {
        var t = _ctx.Current;
        MysteryPreview.Visibility = Visibility.Collapsed;
        if (t is null) { BountyPreview.Visibility = Visibility.Collapsed; return; }
        var eliminated = EliminatedCombo.SelectedItem as PlayerItem;
        var eliminator = EliminatorCombo.SelectedItem as PlayerItem;
        if (eliminated is null) { BountyPreview.Visibility = Visibility.Collapsed; return; }

        if (t.Format.HasFlag(Domain.Enums.TournamentFormat.Mystery))
        {
            BountyPreview.Visibility = Visibility.Collapsed;
            // Uses the seated cache size as the alive count and falls back to confirmed,
            // non-eliminated registrations only when the cache is empty.
            int alive = _aliveCache.Count > 0
                ? _aliveCache.Count
                : t.TournamentPlayers.Count(tp => tp.RegistrationStatus == Domain.Entities.RegistrationStatus.Confirmed && !tp.IsEliminated);
            bool blindOut = eliminator is null || eliminator.PlayerId == 0;
            // Three messages: outside the mystery phase the intro text; in the phase with Blind
            // Out the blind-out text; otherwise the next-envelope text.
            MysteryPreviewText.Text = !MysteryBountyService.IsMysteryPhase(t, alive)
                ? _loc.T("elim.mystery.intro")
                : blindOut ? _loc.T("elim.mystery.blindOut") : _loc.T("elim.mystery.next");
            MysteryPreview.Visibility = Visibility.Visible;
            return;
        }

        // Amounts are always formatted in fr-FR currency regardless of UI language, so 495m shows
        // as "495,00 €".
        var culture = CultureInfo.GetCultureInfo("fr-FR");
        EliminatedBountyLabel.Text = eliminated.CurrentBounty.ToString("C", culture);

        // Mode "sortie claire" : Eliminator = Blind Out (PlayerId == 0).
        // Aucune redistribution de bounty → on bypass entièrement le calcul PKO.
        bool isBlindOut = eliminator is null || eliminator.PlayerId == 0;
        EliminatorBountyLabel.Text = isBlindOut ? "—" : eliminator!.CurrentBounty.ToString("C", culture);
        // Affichage du bounty preview seulement pour les formats bounty.
        // En tournoi non-bounty (TDA, tournois classiques), on masque le panneau.
        var bountyInit = TournamentServiceHelpers.ComputeInitialBountyForFormat(t.Format);
        if (bountyInit == 0m && !t.Format.HasFlag(Domain.Enums.TournamentFormat.FixedKO))
        {
            BountyPreview.Visibility = Visibility.Collapsed;
            return;
        }

        // Blind Out shows no cash and no addition, only the message that the bounty is lost.
        if (isBlindOut)
        {
            CashPreviewLabel.Text = "—";
            BountyAddedPreviewLabel.Text = "—";
            NewBountyPreviewLabel.Text = _loc.T("elim.preview.bountyLost");
            BountyPreview.Visibility = Visibility.Visible;
            return;
        }
        // FixedKO preview: the eliminated bounty is paid entirely as cash and the eliminator's
        // bounty is unchanged; 50 € against 50 € shows cash 50, added 0, new 50.
        if (t.Format.HasFlag(Domain.Enums.TournamentFormat.FixedKO))
        {
            CashPreviewLabel.Text = eliminated.CurrentBounty.ToString("C", culture);
            BountyAddedPreviewLabel.Text = 0m.ToString("C", culture);
            NewBountyPreviewLabel.Text = eliminator!.CurrentBounty.ToString("C", culture);
            BountyPreview.Visibility = Visibility.Visible;
            return;
        }

        // The PKO split comes from the PKO service; the dialog only displays its three amounts.
        var split = _pko.CalculateElimination(eliminated.CurrentBounty, eliminator!.CurrentBounty);
        CashPreviewLabel.Text = split.CashAwarded.ToString("C", culture);
        BountyAddedPreviewLabel.Text = split.BountyAdded.ToString("C", culture);
        NewBountyPreviewLabel.Text = split.EliminatorNewBounty.ToString("C", culture);
        BountyPreview.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Closing keeps HasChanges at whatever earlier validations set.
    /// </summary>
    private void Cancel_Click(object sender, RoutedEventArgs e) => Close();

    /// <summary>
    /// Post-élimination : vérifie l'éligibilité rebuy. Si éligible, propose le
    /// rebuy. Si aucun rebuy n'a eu lieu, calcule un plan de rebalancing et
    /// l'ouvre s'il n'est pas vide.
    /// </summary>
    private async Task OrchestratePostEliminationAsync(int tournamentId, int eliminatedPlayerId, string eliminatedName)
    {
        // The rebuy prompt appears only when the service reports the player eligible; otherwise
        // control goes straight to rebalancing.
        var eligibility = await _rebuy.CheckEligibilityAsync(tournamentId, eliminatedPlayerId);
        bool rebuyHappened = false;
        if (eligibility.IsEligible)
        {
            string formatLabel = eligibility.FormatAllowsRebuy
                ? _loc.T("elim.rebuy.formatAllowed")
                : "—";
            // A cap of 0 or less is shown as the unlimited variant with only the current count.
            string capLabel = eligibility.MaxRebuys > 0
                ? _loc.T("elim.rebuy.count", eligibility.CurrentRebuyCount, eligibility.MaxRebuys)
                : _loc.T("elim.rebuy.countUnlimited", eligibility.CurrentRebuyCount);
            bool proposed = GarriRoDialog.ShowQuestion(
                _loc.T("elim.rebuy.prompt", eliminatedName, formatLabel, capLabel),
                _loc.T("elim.rebuy.proposedTitle"));
            if (proposed)
            {
                try
                {
                    // On failure the error dialog is shown and rebuyHappened stays false, so the
                    // rebalancing plan is still computed.
                    var result = await _rebuy.RebuyAsync(tournamentId, eliminatedPlayerId);
                    rebuyHappened = true;
                    // The notifier is optional; when it is not registered the notification is
                    // skipped.
                    App.ServiceProvider.GetService<IPlayerStateNotifier>()?.NotifyPlayersChanged(tournamentId, PlayerStateChangeKind.Rebuy);
                    EliminationRegistered?.Invoke(this, EventArgs.Empty);
                    GarriRoDialog.ShowInfo(
                        _loc.T("elim.rebuy.appliedBody", eliminatedName, result.TableId, result.SeatNumber,
                            result.NewBounty.ToString("C0", System.Globalization.CultureInfo.GetCultureInfo("fr-FR")),
                            result.NewRebuyCount),
                        _loc.T("elim.rebuy.appliedTitle"));
                }
                catch (Exception ex)
                {
                    GarriRoDialog.ShowError(_loc.T("elim.rebuy.errorBody", ex.Message), _loc.T("common.error"));
                }
            }
        }

        // Plan de rebalancing.
        // SKIP si un rebuy vient d'avoir lieu.
        if (!rebuyHappened)
        {
            // Tables are read again here so the plan reflects the seat freed by this elimination.
            var tables = await _tableService.GetTablesAsync(tournamentId);
            var plan = _balancing.ComputePlan(tables);
            if (!plan.IsEmpty)
            {
                var nameMap = (await _players.GetAllAsync())
                    .ToDictionary(p => p.Id, p => string.IsNullOrWhiteSpace(p.Nickname) ? (p.FirstName + " " + p.LastName).Trim() : p.Nickname!);
                // The plan window is modal and owned by this window; the event is raised only if
                // the user applied the plan.
                var planWin = new RebalancingPlanWindow(plan, tournamentId, tables, nameMap)
                {
                    Owner = Window.GetWindow(this),
                };
                planWin.ShowDialog();
                if (planWin.Applied) EliminationRegistered?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Remet à Alive en base l'éliminé et l'éliminateur s'ils sont encore seatés
    /// mais marqués éliminés.
    /// </summary>
    private async Task EnsureAliveInDbAsync(int tournamentId, int eliminatedPlayerId, int? eliminatorPlayerId)
    {
        // The seated set comes from the cache built by the last LoadAsync, not from a fresh read.
        var seatedPlayerIds = _aliveCache.Select(p => p.PlayerId).ToHashSet();
        bool eliminatedSeated = seatedPlayerIds.Contains(eliminatedPlayerId);
        bool eliminatorSeated = eliminatorPlayerId is { } eid && seatedPlayerIds.Contains(eid);
        if (!eliminatedSeated && !eliminatorSeated) return;

        var tournament = await _tournamentRepo.GetByIdAsync(tournamentId);
        if (tournament is null) return;
        bool changed = false;
        // A null eliminator becomes -1 and Blind Out is 0; the pid <= 0 test skips both.
        foreach (var pid in new[] { eliminatedPlayerId, eliminatorPlayerId ?? -1 })
        {
            if (pid <= 0 || !seatedPlayerIds.Contains(pid)) continue;
            var tp = tournament.TournamentPlayers.FirstOrDefault(x => x.PlayerId == pid);
            if (tp is not null && tp.IsEliminated)
            {
                tp.IsEliminated = false;
                changed = true;
            }
        }
        // One update is written only when at least one flag was actually flipped.
        if (changed) await _tournamentRepo.UpdateAsync(tournament);
    }

    /// <summary>
    /// Format Space KO : tire le cadeau de l'élimination via ISpaceKOService et
    /// affiche la fenêtre spectaculaire de révélation.
    /// </summary>
    private async Task TryRevealSpaceKOAsync(int tournamentId, int eliminationId, int playerId, string playerName)
    {
        // Any error from the draw or the window is appended to the result text, so an elimination
        // already recorded is not replaced by Validate_Click's error message.
        try
        {
            var assignment = await _spaceKO.DrawGiftForEliminationAsync(tournamentId, eliminationId, playerId);
            // A null assignment or an assignment without a gift adds the no-gift line and shows no
            // window.
            if (assignment?.Gift is null)
            {
                ResultText.Text += "\n" + _loc.T("elim.spaceKo.noGift");
                return;
            }
            var win = new SpaceKORevealWindow(assignment.Gift, playerName)
            {
                Owner = Window.GetWindow(this),
            };
            win.ShowDialog();
        }
        catch (Exception ex)
        {
            ResultText.Text += "\n" + _loc.T("elim.spaceKo.revealFailed", ex.Message);
        }
    }

    /// <summary>
    /// Format Mystery Bounty : affiche l'enveloppe tirée dans le résultat et
    /// la déclenche à l'écran, puis les enveloppes laissées au vainqueur.
    /// </summary>
    private void RevealMystery(MysteryBountyDraw draw, string eliminatorName, string eliminatedName)
    {
        // Outside the mystery phase with no leftover envelopes, only the intro line is added.
        if (!draw.InMysteryPhase && draw.LeftToWinner.Count == 0)
        {
            ResultText.Text += "\n" + _loc.T("elim.mystery.intro");
            return;
        }

        // A drawn envelope adds a line with its amount, prefixed by the jackpot label when
        // flagged, and opens the reveal window.
        if (draw.Drawn is { } env)
        {
            ResultText.Text += "\n" + _loc.T("elim.mystery.opened", eliminatorName,
                (env.IsJackpot ? _loc.T("elim.mystery.jackpot") : string.Empty) + MoneyFormat.Euros(env.Amount));
            ShowEnvelope(env.Amount, env.IsJackpot, eliminatorName);
        }
        else if (draw.InMysteryPhase)
        {
            ResultText.Text += "\n" + _loc.T("elim.mystery.blindOut");
        }

        // Enveloppes restantes attribuées au vainqueur.
        if (draw.LeftToWinner.Count > 0)
        {
            // The winner's name is looked up in the cache, which still holds the pre-elimination
            // seating at this point, and falls back to the eliminator label.
            string winnerName = _aliveCache.FirstOrDefault(p => p.PlayerId == draw.WinnerPlayerId)?.Name
                                ?? eliminatorName;
            ResultText.Text += "\n" + _loc.T("elim.mystery.winner", winnerName, MoneyFormat.Euros(draw.WinnerAmount));
            // Shows the total WinnerAmount in one window, marked as a jackpot if any leftover
            // envelope is one.
            ShowEnvelope(draw.WinnerAmount, draw.LeftToWinner.Any(e => e.IsJackpot), winnerName);
        }
    }

    /// <summary>
    /// Reuses the Space KO reveal window through a transient gift object: Legend rarity for a
    /// jackpot, Rare otherwise; any error is swallowed so the display never interrupts validation.
    /// </summary>
    private void ShowEnvelope(decimal amount, bool jackpot, string winnerName)
    {
        try
        {
            var gift = new Domain.Entities.SpaceKOGift
            {
                Name = (jackpot ? _loc.T("elim.mystery.jackpot") : string.Empty) + MoneyFormat.WholeEuros(amount),
                Description = _loc.T("elim.mystery.revealTitle"),
                Rarity = jackpot ? Domain.Enums.SpaceKORarity.Legend : Domain.Enums.SpaceKORarity.Rare,
            };
            var win = new SpaceKORevealWindow(gift, winnerName) { Owner = Window.GetWindow(this) };
            win.ShowDialog();
        }
        catch { }
    }

    /// <summary>
    /// Async void event handler; the awaited work sits inside try so exceptions end in ResultText
    /// rather than escaping.
    /// </summary>
    private async void Validate_Click(object sender, RoutedEventArgs e)
    {
        var t = _ctx.Current;
        if (t is null) { ResultText.Text = "✗ " + _loc.T("elim.err.noTournament"); return; }
        var eliminated = EliminatedCombo.SelectedItem as PlayerItem;
        var eliminator = EliminatorCombo.SelectedItem as PlayerItem;
        if (eliminated is null) { ResultText.Text = "✗ " + _loc.T("elim.err.selectEliminated"); return; }
        // Placeholder "Blind Out" (PlayerId == 0) = sortie claire : null côté DB.
        int? eliminatorPid = eliminator is not null && eliminator.PlayerId != 0 ? eliminator.PlayerId : (int?)null;
        if (eliminatorPid == eliminated.PlayerId)
        { ResultText.Text = "✗ " + _loc.T("elim.err.selfEliminate"); return; }

        // The button stays disabled through the whole sequence, dialogs included, and finally
        // re-enables it on success or error.
        ValidateButton.IsEnabled = false;
        try
        {
            // The scope lives until the end of the try block and disposes scoped services, such as
            // repositories, after the post-elimination steps.
            using var eliminationScope = App.ServiceProvider.CreateScope();
            var r = await eliminationScope.ServiceProvider.GetRequiredService<IEliminationOrchestrator>()
                .ApplyAsync(t.Id, eliminated.PlayerId, eliminatorPid);
            var finalRank = r.FinalRank;
            var bounty = r.Award;
            int seatsCleared = r.SeatsCleared;

            var culture = CultureInfo.GetCultureInfo("fr-FR");
            string eliminatorLabel = eliminator is null || eliminator.PlayerId == 0 ? _loc.T("elim.result.blindOutLabel") : eliminator.Name;
            ResultText.Text = _loc.T("elim.result.body",
                finalRank, eliminated.Name, eliminatorLabel,
                bounty.CashAwarded.ToString("C", culture),
                bounty.BountyAbsorbed.ToString("C", culture),
                bounty.EliminatorNewBounty.ToString("C", culture),
                seatsCleared);
            HasChanges = true;
            EliminationRegistered?.Invoke(this, EventArgs.Empty);

            // Mystery is non-null only when the orchestrator produced a draw for this elimination.
            var mysteryDraw = bounty.Mystery;
            if (mysteryDraw is not null)
                RevealMystery(mysteryDraw, eliminatorLabel, eliminated.Name);
            // The Space KO draw uses the EliminationId returned by the orchestrator, after any
            // Mystery reveal.
            if (t.Format.HasFlag(Domain.Enums.TournamentFormat.SpaceKO))
                await TryRevealSpaceKOAsync(t.Id, r.EliminationId, eliminated.PlayerId, eliminated.Name);

            // Post-élimination : proposition de rebuy puis plan de rebalancing.
            await OrchestratePostEliminationAsync(t.Id, eliminated.PlayerId, eliminated.Name);

            // Reset combos puis rechargement.
            EliminatedCombo.SelectedIndex = -1;
            // Clearing the eliminated selection above already fires its handler; the Eliminator is
            // forced back to Blind Out and LoadAsync then replaces both item sources.
            EliminatorCombo.SelectedIndex = 0;
            ApplyEliminatedHighlight();
            BountyPreview.Visibility = Visibility.Collapsed;
            // Reloading after all dialogs makes a rebuy re-seat or applied table moves visible in
            // the combos.
            await LoadAsync();
        }
        catch (Exception ex)
        {
            // Errors from the orchestrator, the rebalancing step or the reload land here and
            // replace any result text already shown.
            ResultText.Text = "✗ " + ex.Message;
        }
        finally
        {
            ValidateButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Row model for both combos with init-only properties; PlayerId 0 is reserved for the Blind
    /// Out entry.
    /// </summary>
    public class PlayerItem
    {
        public string Name { get; init; } = "";
        public int PlayerId { get; init; }
        public decimal CurrentBounty { get; init; }
        public int? TableId { get; init; }
        public int? TableNumber { get; init; }
        public int? SeatNumber { get; init; }

        /// <summary>
        /// ToString returns Label so the combos display it without an item template.
        /// </summary>
        public override string ToString() => Label;

        // Label affiché dans les items du combo :
        // "Nom  ·  T3 · S5   —   495,00 €"
        public string Label
        {
            get
            {
                // Table and seat give "  ·  T3 · S5", table only gives "  ·  T3", and no table
                // gives an empty suffix.
                var seatSuffix =
                    (TableNumber.HasValue
                        ? SeatNumber.HasValue
                            ? $"  ·  T{TableNumber.Value} · S{SeatNumber.Value}"
                            : $"  ·  T{TableNumber.Value}"
                        : "");
                // The bounty is appended only when positive, so Blind Out and zero-bounty players
                // show name and seat only; a player at T3, S5 with 495 shows the name, the suffix,
                // then "   —   495,00 €".
                return CurrentBounty > 0
                    ? $"{Name}{seatSuffix}   —   " + CurrentBounty.ToString("C", CultureInfo.GetCultureInfo("fr-FR"))
                    : $"{Name}{seatSuffix}";
            }
        }
    }
}
