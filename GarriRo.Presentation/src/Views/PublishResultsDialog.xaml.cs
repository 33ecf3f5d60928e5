/*
 * Gathers ranked result rows in an editable grid, checks them and posts them to the backend as one
 * publish request for a single tournament. The constructor binds the grid to Rows and seeds
 * positions 1 to 3. The add, remove and sort handlers all change that same collection, and the
 * grid follows it. On save, rows with no name are dropped, names are trimmed, points and prize are
 * parsed, and duplicate positions are rejected. When the box is checked and the scheme is
 * "custom", points are recomputed locally. Published and DialogResult become true only after the
 * backend reports success.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Dialog that lets the organizer publish official tournament results
/// (ranked players) to the backend. The grid rows are editable models.
/// All entries are sent in one request.
/// </summary>
public partial class PublishResultsDialog : Window
{
    /// <summary>
    /// Used for both the point-scheme lookup and the publish call.
    /// </summary>
    private readonly IGarriRoApiClient _api;
    private readonly string _tournamentId;

    /// <summary>
    /// The add, remove and sort handlers edit this collection in place, and save reads from it.
    /// </summary>
    public ObservableCollection<ResultRow> Rows { get; } = new();
    /// <summary>
    /// Stays false on cancel or failure, so callers can tell a completed publish apart.
    /// </summary>
    public bool Published { get; private set; }

    public PublishResultsDialog(IGarriRoApiClient api, string tournamentId, string tournamentName)
    {
        _api = api;
        _tournamentId = tournamentId;
        InitializeComponent();

        TournamentNameText.Text = tournamentName;
        ResultsGrid.ItemsSource = Rows;

        // Seed with three empty rows so the dialog is immediately usable.
        for (int i = 1; i <= 3; i++)
            Rows.Add(new ResultRow { Position = i });
    }

    private void AddRow_Click(object sender, RoutedEventArgs e)
    {
        // One past the highest position rather than Count + 1, so gaps left by removals are
        // skipped: positions 1, 2 and 5 give 6. An empty grid restarts at 1.
        int next = Rows.Count == 0 ? 1 : Rows.Max(r => r.Position) + 1;
        Rows.Add(new ResultRow { Position = next });
    }

    private void RemoveRow_Click(object sender, RoutedEventArgs e)
    {
        // ToList takes a snapshot first, because removing from Rows changes SelectedItems while it
        // is being enumerated.
        foreach (var row in ResultsGrid.SelectedItems.OfType<ResultRow>().ToList())
            Rows.Remove(row);
    }

    private void Sort_Click(object sender, RoutedEventArgs e)
    {
        // The collection is refilled in place rather than replaced, so the grid stays bound to it.
        // OrderBy is stable, so rows with equal positions keep their current order.
        var sorted = Rows.OrderBy(r => r.Position).ToList();
        Rows.Clear();
        foreach (var row in sorted) Rows.Add(row);
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }

    private async void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        StatusText.Text = "";

        // Drop fully-empty rows so the operator can click Add then leave spares.
        var entries = Rows
            .Where(r => !string.IsNullOrWhiteSpace(r.FirstName) || !string.IsNullOrWhiteSpace(r.LastName))
            .Select(g => new TournamentResultEntry(
                g.Position,
                (g.FirstName ?? "").Trim(),
                (g.LastName ?? "").Trim(),
                null, // PlayerId
                g.ParsePoints(),
                NormalizeAmount(g.PrizeAmount)))
            .ToList();

        if (entries.Count == 0)
        {
            StatusText.Text = "Ajoute au moins une ligne avec un prénom ou un nom.";
            return;
        }

        // Only kept entries are checked, so a blank spare row that shares a position with a filled
        // row does not block publishing.
        var positions = entries.Select(g => g.Position).ToList();
        if (positions.Distinct().Count() != positions.Count)
        {
            StatusText.Text = "Deux entrées ont la même position. Corrige avant de publier.";
            return;
        }

        // Blocks edits and a second click while the awaits run. The finally block re-enables the
        // window on every exit path.
        IsEnabled = false;
        try
        {
            // "custom" (admin-defined) has no matching calculator tag — recompute
            // its points client-side from the admin's published config instead.
            bool applyScheme = ApplyPointSchemeCheckBox.IsChecked == true;
            if (applyScheme)
            {
                // If this call fails or the type is not custom, applyScheme stays true and the
                // request leaves it to the backend to apply its scheme.
                var schemeResult = await _api.GetPointSchemeAsync();
                if (schemeResult.Success && schemeResult.Data is not null &&
                    string.Equals(schemeResult.Data.Type, "custom", StringComparison.OrdinalIgnoreCase))
                {
                    // Total counts kept entries, not grid rows, so blank spare rows do not change
                    // the computed points.
                    int total = entries.Count;
                    var recomputed = new List<TournamentResultEntry>(entries.Count);
                    foreach (var g in entries)
                    {
                        int pts = PointsCalculator.Calculate(
                            "custom", schemeResult.Data.Params, g.Position, total, 0m, 0m);
                        // The with-expression copies the record with only Points replaced, so any
                        // points typed in the grid are overwritten.
                        recomputed.Add(g with { Points = pts });
                    }
                    entries = recomputed;
                    applyScheme = false; // points are already baked into the payload.
                }
            }

            var req = new PublishResultsRequest(
                entries,
                ApplyPointScheme: applyScheme,
                CloseTournament: CloseTournamentCheckBox.IsChecked == true);

            // On failure the dialog stays open and shows the error code and detail, so the user
            // can retry.
            var r = await _api.PublishTournamentResultsAsync(_tournamentId, req);
            if (!r.Success || r.Data is null)
            {
                StatusText.Text = "Échec : " + (r.ErrorCode ?? "erreur") + " " + r.ErrorDetail;
                return;
            }
            Published = true;
            DialogResult = true;
            Close();
        }
        finally
        {
            IsEnabled = true;
        }
    }

    /// <summary>Parse "1234,5" / "1234.5" / "1234 €" into a canonical decimal
    /// string. Returns null for empty or unparsable input. Stays culture-agnostic on the wire.</summary>
    private static string? NormalizeAmount(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw)) return null;
        // Example: "12,5 €" becomes "12.5" and then "12.50". Input holding both a comma and a dot,
        // such as "1,234.5", becomes "1.234.5", which fails to parse and gives null.
        var clean = raw.Trim().Replace(",", ".").Replace("€", "").Trim();
        if (decimal.TryParse(clean, NumberStyles.Number, CultureInfo.InvariantCulture, out var v))
            return v.ToString("0.00", CultureInfo.InvariantCulture);
        return null;
    }

    /// <summary>One editable grid row. Plain class with INotifyPropertyChanged so the
    /// DataGrid two-way binding refreshes cleanly.</summary>
    public sealed class ResultRow : INotifyPropertyChanged
    {
        /// <summary>
        /// Each setter raises PropertyChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        private int _position;
        private string? _firstName;
        private string? _lastName;
        /// <summary>
        /// Kept as raw text so that partial or invalid input can stay in the grid. It is parsed
        /// only at save, through ParsePoints, where invalid text becomes null.
        /// </summary>
        private string? _pointsText;
        private string? _prizeAmount;

        public int Position { get => _position; set { _position = value; OnChanged(); } }
        public string? FirstName { get => _firstName; set { _firstName = value; OnChanged(); } }
        public string? LastName { get => _lastName; set { _lastName = value; OnChanged(); } }
        public string? PointsText { get => _pointsText; set { _pointsText = value; OnChanged(); } }
        public string? PrizeAmount { get => _prizeAmount; set { _prizeAmount = value; OnChanged(); } }

        /// <summary>Tolerant parser: blank → null, otherwise Int32 or null on parse error.</summary>
        public int? ParsePoints() =>
            string.IsNullOrWhiteSpace(_pointsText)
                ? null
                : (int.TryParse(_pointsText!.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : null);

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so each setter raises the
        /// change for itself without a string literal.
        /// </summary>
        private void OnChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
