/*
 * Shows the bounty standings of the active tournament in a grid with summary totals, and offers a
 * calculator for a single elimination. On load and on each language change, the column headers are
 * relabelled and LoadAsync rebuilds the rows. It counts knockouts per eliminator from the
 * elimination records, then builds rows from the tournament results when that service returns
 * them, or otherwise from the tournament's players still in play. Only the PKO and localization
 * services are required, so every other service may be null and is checked before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.Views;

public partial class PKOView : UserControl
{
    private readonly IPKOService _pko;
    /// <summary>
    /// Resolved with GetService and so possibly null: a null context reads as no active tournament,
    /// null eliminations or players stops loading with an unavailable status, and a null results
    /// service forces the fallback path.
    /// </summary>
    private readonly ActiveTournamentContext? _ctx;
    private readonly IEliminationRepository? _eliminations;
    private readonly IPlayerService? _players;
    private readonly ITournamentResultsService? _results;
    private readonly ILocalizationService _loc;

    /// <summary>
    /// Ligne du tableau récapitulatif des bounties courantes.
    /// </summary>
    public record BountyRow(
        int PlayerId,
        string PlayerName,
        int KOCount,
        decimal BountyAbsorbed,
        decimal CurrentBounty,
        decimal CashWon)
    {
        /// <summary>
        /// One shared French culture, so every amount in the grid uses the same currency format as
        /// the summary texts.
        /// </summary>
        private static readonly CultureInfo Fr = CultureInfo.GetCultureInfo("fr-FR");
        public string BountyAbsorbedText => BountyAbsorbed.ToString("C", Fr);
        public string CurrentBountyText => CurrentBounty.ToString("C", Fr);
        public string CashWonText => CashWon.ToString("C", Fr);
    }

    public PKOView()
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        _pko = sp.GetRequiredService<IPKOService>();
        _ctx = sp.GetService<ActiveTournamentContext>();
        _eliminations = sp.GetService<IEliminationRepository>();
        _players = sp.GetService<IPlayerService>();
        _results = sp.GetService<ITournamentResultsService>();
        _loc = sp.GetRequiredService<ILocalizationService>();

        // Headers are translated before loading so the grid is labelled when its rows arrive.
        Loaded += async (_, _) =>
        {
            ApplyLocalization();
            await LoadAsync();
        };

        // The proxy is a static instance, so the handler is detached here to stop it from holding
        // this view alive.
        Unloaded += (_, _) =>
        {
            GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        };

        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name raised for an indexer change. Both cases reload the rows
        // too, because the names of eliminated players carry translated text.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            // Queues the work on this view's dispatcher, so controls are touched on the UI thread
            // and after the change notification returns.
            Dispatcher.BeginInvoke(async () =>
            {
                ApplyLocalization();
                await LoadAsync();
            });
        }
    }

    private void ApplyLocalization()
    {
        ColPlayer.Header = _loc.T("pko.col.player");
        ColKO.Header = _loc.T("pko.col.ko");
        ColAbsorbed.Header = _loc.T("pko.col.absorbed");
        ColCurrent.Header = _loc.T("pko.col.current");
        ColCashWon.Header = _loc.T("pko.col.cashWon");
    }

    private void Mystery_Click(object sender, RoutedEventArgs e)
    {
        var t = _ctx?.Current;
        if (t is null) return;
        // Owning the dialog to the hosting window keeps it modal over that window.
        new MysteryBountiesWindow(t.Id) { Owner = Window.GetWindow(this) }.ShowDialog();
    }

    private async Task LoadAsync()
    {
        var t = _ctx?.Current;
        // With no active tournament, every summary is reset to a dash and the grid is emptied.
        if (t is null)
        {
            MysteryButton.Visibility = Visibility.Collapsed;
            TournamentLabel.Text = _loc.T("pko.noActive");
            BountiesGrid.ItemsSource = null;
            InitialBountyText.Text = "—";
            TotalBountiesText.Text = "—";
            EliminationCountText.Text = "—";
            return;
        }

        TournamentLabel.Text = _loc.T("pko.activeFmt", t.Name, t.TournamentPlayers.Count);

        // Le bouton Mystery Bounties n'est visible que pour les tournois au
        // format KO Mystery Bounty (flag dédié).
        var isMystery = t.Format.HasFlag(TournamentFormat.Mystery);
        MysteryButton.Visibility = isMystery ? Visibility.Visible : Visibility.Collapsed;

        // La calculatrice ne concerne que le KO classique : on
        // masque son panneau pour les tournois Mystery Bounties.
        CalculatorCard.Visibility = isMystery ? Visibility.Collapsed : Visibility.Visible;

        // === Bounty Initiale ===
        var initialBounty = GarriRo.Application.Services.TournamentService.ComputeInitialBounty(t);
        // This value is the baseline for each row's absorbed bounty below.
        InitialBountyText.Text = initialBounty.ToString("C", CultureInfo.GetCultureInfo("fr-FR"));

        // The initial bounty stays shown, but the grid and totals keep whatever they held before.
        if (_eliminations is null || _players is null)
        {
            StatusText.Text = _loc.T("pko.status.unavailable");
            return;
        }

        try
        {
            // === Eliminations et KO counts ===
            var elims = await _eliminations.GetByTournamentAsync(t.Id);
            var players = await _players.GetAllAsync();
            var playerMap = players.ToDictionary(p => p.Id);

            // Agrège par Eliminator : (koCount, cashWon)
            var agg = new Dictionary<int, (int KO, decimal Cash)>();
            // Eliminations with no eliminator do not count. A missing key leaves cur at (0, 0m),
            // so an eliminator with two records awarding 10 and 5 ends at (2, 15).
            foreach (var e in elims.Where(x => x.EliminatorPlayerId != null))
            {
                var key = e.EliminatorPlayerId!.Value;
                agg.TryGetValue(key, out var cur);
                agg[key] = (cur.KO + 1, cur.Cash + e.CashAwarded);
            }

            // === Compte de liquidation (mystère effectif) ===
            var results = _results is not null
                ? await _results.GetAsync(t.Id)
                : null;

            // The results path keeps players still in play and eliminated players who hold bounty
            // cash or an own bounty.
            if (results is not null)
            {
                // Priorité : utiliser le compte de liquidation si disponible
                var rows = results.Players
                    .Where(r => r.InPlay || r.BountyCash > 0m || r.OwnBounty > 0m)
                    .Select(r =>
                    {
                        // Only the KO count is taken from the aggregate. Cash won comes from the
                        // results instead.
                        var (koCount, _) = agg.TryGetValue(r.PlayerId, out var q)
                            ? q
                            : (0, 0m);
                        // A player in play shows the head bounty and an eliminated one shows their
                        // own bounty.
                        var current = r.InPlay ? r.HeadBounty : r.OwnBounty;
                        // With an initial bounty of 10, a current bounty of 25 gives 15 absorbed,
                        // and a current bounty of 8 is floored to 0.
                        var absorbed = Math.Max(0m, current - initialBounty);
                        return new BountyRow(
                            r.PlayerId,
                            r.InPlay
                                ? r.Name
                                : $"{r.Name} ({_loc.T("pko.row.out", r.Place?.ToString() ?? "—")})",
                            koCount,
                            absorbed,
                            current,
                            r.BountyCash + r.OwnBounty);
                    })
                    .OrderByDescending(r => r.CurrentBounty)
                    .ThenByDescending(r => r.CashWon)
                    .ToList();

                BountiesGrid.ItemsSource = rows;
                // The total comes from the results' own figure, not from a sum of the displayed
                // rows.
                TotalBountiesText.Text = results.BountiesInPlay.ToString("C", CultureInfo.GetCultureInfo("fr-FR"));
                EliminationCountText.Text = elims.Count.ToString();
                // The status counts only players in play, although the grid may also list
                // eliminated ones.
                StatusText.Text = _loc.T("pko.status.alive", results.Players.Count(r => r.InPlay));
                return;
            }

            // Fallback : ancien calcul directement depuis les éliminations
            var rowsFallback = new List<BountyRow>();
            // Eliminated players are left out here, so this path lists only remaining players and
            // their cash from the aggregate.
            foreach (var tp in t.TournamentPlayers.Where(x => !x.IsEliminated))
            {
                playerMap.TryGetValue(tp.PlayerId, out var p);
                var (koCount, cash) = agg.TryGetValue(tp.PlayerId, out var q)
                    ? q
                    : (0, 0m);
                var absorbed = Math.Max(0m, tp.CurrentBounty - initialBounty);
                // The name is the nickname if it is set, otherwise the trimmed first and last
                // names, or "P#" and the id when the player is missing from the map.
                var name = p is not null
                    ? (string.IsNullOrWhiteSpace(p.Nickname)
                        ? $"{p.FirstName} {p.LastName}".Trim()
                        : p.Nickname)
                    : $"P#{tp.PlayerId}";
                rowsFallback.Add(new BountyRow(
                    tp.PlayerId,
                    name,
                    koCount,
                    absorbed,
                    tp.CurrentBounty,
                    cash));
            }

            rowsFallback = rowsFallback
                .OrderByDescending(r => r.CurrentBounty)
                .ToList();

            BountiesGrid.ItemsSource = rowsFallback;

            // === Total des bounties en cours (somme des bounties répandues) ===
            var totalBounties = rowsFallback.Sum(r => r.CurrentBounty);
            TotalBountiesText.Text = totalBounties.ToString("C", CultureInfo.GetCultureInfo("fr-FR"));
            EliminationCountText.Text = elims.Count.ToString();
            StatusText.Text = _loc.T("pko.status.alive", rowsFallback.Count);
        }
        catch (Exception ex)
        {
            // Any failure while loading is shown in the status line with a cross mark, and the
            // grid keeps its previous rows.
            StatusText.Text = $"✗ {ex.Message}";
        }
    }

    private async void Refresh_Click(object sender, RoutedEventArgs e)
        => await LoadAsync();

    private void Calculate_Click(object sender, RoutedEventArgs e)
    {
        CalcError.Text = "";
        try
        {
            var fr = CultureInfo.GetCultureInfo("fr-FR");
            // French currency format is tried first. Text it rejects, such as an amount with a dot
            // for decimals, is retried with the invariant culture.
            if (!decimal.TryParse(EliminatedBountyTextBox.Text, NumberStyles.Currency, fr, out var eliminated)
                && !decimal.TryParse(EliminatedBountyTextBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out eliminated))
            {
                CalcError.Text = _loc.T("pko.calc.err.eliminated");
                return;
            }
            if (!decimal.TryParse(EliminatorBountyTextBox.Text, NumberStyles.Currency, fr, out var eliminator)
                && !decimal.TryParse(EliminatorBountyTextBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out eliminator))
            {
                CalcError.Text = _loc.T("pko.calc.err.eliminator");
                return;
            }

            // Zero is accepted, and only negative amounts are refused.
            if (eliminated < 0 || eliminator < 0)
            {
                CalcError.Text = _loc.T("pko.calc.err.negative");
                return;
            }

            // The service computes the cash paid, the bounty added and the eliminator's new
            // bounty, and each is shown in French currency format.
            var result = _pko.CalculateElimination(eliminated, eliminator);
            CashAwardedText.Text = result.CashAwarded.ToString("C", fr);
            BountyAddedText.Text = result.BountyAdded.ToString("C", fr);
            NewBountyText.Text = result.EliminatorNewBounty.ToString("C", fr);
        }
        catch (Exception ex)
        {
            // Exceptions from parsing or from the service go to the calculator's error text rather
            // than the view's status line.
            CalcError.Text = ex.Message;
        }
    }
}
