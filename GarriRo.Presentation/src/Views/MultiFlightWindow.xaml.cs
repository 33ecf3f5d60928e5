/*
 * Drives a multi-flight tournament from one window. The user first creates a parent tournament
 * from the name, buy-in and stack fields; the result is stored in _parent and the window switches
 * into its dashboard mode. Each later handler depends on _parent being set and returns silently
 * while it is null. Flights are added by label under that parent, and the list is rebuilt from the
 * service with registered and survivor counts for each flight. Day 2 is generated from the
 * selected flights, or from every flight not labelled "Day 2" when nothing is selected, and the
 * seating result is then shown modally. Service errors are caught in each handler and shown in the
 * status line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Fenêtre de gestion d'un tournoi multi-flight : création du parent, ajout
/// de flights, et lancement de Day 2.
/// </summary>
public partial class MultiFlightWindow : Window
{
    private readonly IMultiFlightService _service;
    private readonly ITournamentService _tournamentService;
    /// <summary>
    /// Null until CreateParent_Click succeeds; the flight and Day 2 handlers do nothing while it is
    /// null.
    /// </summary>
    private Tournament? _parent;

    public MultiFlightWindow()
    {
        InitializeComponent();
        _service = App.ServiceProvider.GetRequiredService<IMultiFlightService>();
        _tournamentService = App.ServiceProvider.GetRequiredService<ITournamentService>();
    }

    private async void CreateParent_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var name = ParentNameBox.Text?.Trim();
            if (string.IsNullOrEmpty(name)) { Status("Nom requis."); return; }
            // Buy-in is parsed with the invariant culture and NumberStyles.Float, which has no
            // thousands separator, so "12.5" is accepted and "12,5" is rejected; negative amounts
            // are refused and zero is allowed.
            if (!decimal.TryParse(ParentBuyInBox.Text,
                System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out var buyIn) || buyIn < 0)
            { Status("Buy-in invalide."); return; }
            // The stack uses the current culture's integer parsing and must be at least 100.
            if (!int.TryParse(ParentStackBox.Text, out var stack) || stack < 100)
            { Status("Stack invalide."); return; }

            // Only name, buy-in and stack come from the form. The season is the current year as
            // text, and edition 1, freezeout format, zero fees and nine players per table are
            // fixed.
            _parent = await _service.CreateParentAsync(new MultiFlightParentRequest(
                Name: name,
                Season: System.DateTime.Now.Year.ToString(),
                EditionNumber: 1,
                Format: TournamentFormat.Freezeout,
                BuyInAmount: buyIn,
                BuyInFees: 0,
                StartingStack: stack,
                PlayersPerTable: 9));
            // Runs after _parent is assigned so the dashboard header can be filled from it.
            EnterParentMode();
            Status($"✓ Parent créé : {_parent.Name}");
        }
        catch (System.Exception ex) { Status($"✗ {ex.Message}"); }
    }

    private void EnterParentMode()
    {
        // Swaps the creation form for the dashboard and unlocks the flight and Day 2 buttons;
        // nothing in the window switches back.
        ParentCreatePanel.Visibility = Visibility.Collapsed;
        ParentDashboardPanel.Visibility = Visibility.Visible;
        AddFlightButton.IsEnabled = true;
        CreateDay2Button.IsEnabled = true;
        if (_parent != null)
        {
            ParentNameText.Text = _parent.Name;
            ParentMetaText.Text = $"Buy-in {_parent.BuyInAmount} €  •  Stack {_parent.StartingStack}  •  Format {_parent.Format}";
        }
    }

    private async void AddFlight_Click(object sender, RoutedEventArgs e)
    {
        if (_parent is null) return;
        var label = FlightLabelBox.Text?.Trim();
        if (string.IsNullOrEmpty(label)) { Status("Label requis."); return; }

        try
        {
            await _service.AddFlightAsync(_parent.Id, label);
            // Incrémente automatiquement le suffixe (A → B, B → C...) pour gagner un clic.
            FlightLabelBox.Text = NextLabel(label);
            Status($"✓ Flight ajouté : {label}");
            await ReloadFlightsAsync();
        }
        catch (System.Exception ex) { Status($"✗ {ex.Message}"); }
    }

    /// <summary>
    /// "Flight A" → "Flight B", "Flight B" → "Flight C", "Flight C" → "Flight D".
    /// Si le label ne finit pas par A, B ou C, retourne label + " (2)".
    /// </summary>
    private static string NextLabel(string current)
    {
        // Only the last character is checked, and the check is case-sensitive. "Flight D"
        // therefore becomes "Flight D (2)", and a lowercase "flight a" becomes "flight a (2)".
        if (current.EndsWith("A")) return current[..^1] + "B";
        if (current.EndsWith("B")) return current[..^1] + "C";
        if (current.EndsWith("C")) return current[..^1] + "D";
        return current + " (2)";
    }

    private async void RefreshFlights_Click(object sender, RoutedEventArgs e)
    {
        try { await ReloadFlightsAsync(); }
        catch (System.Exception ex) { Status($"✗ {ex.Message}"); }
    }

    private async System.Threading.Tasks.Task ReloadFlightsAsync()
    {
        if (_parent is null) return;
        // Survivors are fetched one flight at a time, so a reload calls the service once for the
        // flight list and once more for each flight.
        var flights = await _service.GetFlightsAsync(_parent.Id);
        var rows = new List<FlightRow>();
        foreach (var f in flights)
        {
            var survivors = await _service.GetSurvivorsAsync(f.Id);
            // The label falls back to the tournament name when the flight has no FlightLabel.
            rows.Add(new FlightRow
            {
                FlightId = f.Id,
                Label = f.FlightLabel ?? f.Name,
                Status = f.Status.ToString(),
                RegisteredText = $"{f.TournamentPlayers.Count} inscrits",
                SurvivorsText = $"{survivors.Count} survivants"
            });
        }
        // A new list replaces ItemsSource on every reload, so the rows mirror the latest fetch.
        FlightsList.ItemsSource = rows;
    }

    private async void CreateDay2_Click(object sender, RoutedEventArgs e)
    {
        if (_parent is null) return;
        // Selected rows define the Day 2 sources. With no selection, every flight of the parent
        // except one labelled exactly "Day 2" is used, so an earlier Day 2 is not fed back in as a
        // source.
        var selected = FlightsList.SelectedItems.OfType<FlightRow>().ToList();
        List<int> sources;
        try
        {
            sources = selected.Count > 0
                ? selected.Select(r => r.FlightId).ToList()
                : (await _service.GetFlightsAsync(_parent.Id))
                    .Where(f => f.FlightLabel != "Day 2")
                    .Select(f => f.Id)
                    .ToList();
        }
        catch (System.Exception ex) { Status($"✗ {ex.Message}"); return; }

        // Reached when the parent has no flights besides one labelled "Day 2", or when the fetch
        // returns none.
        if (sources.Count == 0) { Status("Aucun flight source."); return; }

        try
        {
            // Seating is always requested with nine players per table.
            var result = await _service.CreateDay2Async(new Day2CreationRequest(
                _parent.Id,
                sources,
                PlayersPerTable: 9));
            Status($"✓ Day 2 généré : {result.TotalSurvivors} survivants sur {result.NumberOfTables} table(s)");

            // ShowDialog blocks this handler until the seating window closes, and only then is the
            // flight list reloaded to show what Day 2 creation changed.
            var seatingWindow = new MultiFlightSeatingWindow(result) { Owner = this };
            seatingWindow.ShowDialog();
            await ReloadFlightsAsync();
        }
        catch (System.Exception ex) { Status($"✗ {ex.Message}"); }
    }

    private void Close_Click(object sender, RoutedEventArgs e) => Close();

    private void Status(string msg) { StatusText.Text = msg; }

    /// <summary>
    /// Display-only projection of a flight for FlightsList; FlightId is the value CreateDay2_Click
    /// reads back from the selected rows.
    /// </summary>
    private sealed class FlightRow
    {
        public int FlightId { get; set; }
        public string Label { get; set; } = "";
        public string Status { get; set; } = "";
        public string RegisteredText { get; set; } = "";
        public string SurvivorsText { get; set; } = "";
    }
}
