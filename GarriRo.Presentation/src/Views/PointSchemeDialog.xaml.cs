/*
 * Lets the user view, edit, save or delete the single public points scheme through the API client,
 * using one of four scheme types. On load it fetches any existing scheme and fills the matching
 * radio and parameter boxes through ApplyTypeAndParams, which also decides which parameter panel
 * is visible. On save, TryBuildPayload checks the inputs of whichever type is checked and turns
 * them into a JSON element, which is sent with the name in an upsert request. Saved and Result
 * report the outcome to the caller: Result holds the server's scheme after a save and null after a
 * delete.
 */
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Dialog de configuration du barème de points ITM public.
///
/// Offre 4 modes :
///   - Linéaire : points 1ère place (maxPoints) + cutoff (cutoffPosition)
///   - Fixe      : liste explicite "100, 90, 81, ..."
///   - Proportionnel : formule base + multiplier × players
///   - Custom    : expression NCalc
///
/// Le serveur reçoit le nom, le type et les paramètres sérialisés en JSON.
/// </summary>
public partial class PointSchemeDialog : Window
{
    private readonly IGarriRoApiClient _api;
    /// <summary>
    /// Set true after a successful save or delete, so the caller can tell that something changed
    /// even when Result is null.
    /// </summary>
    public bool Saved { get; private set; }
    public PointScheme? Result { get; private set; }

    public PointSchemeDialog(IGarriRoApiClient api)
    {
        _api = api;
        InitializeComponent();
        // This default name stays only when no scheme exists, because LoadExistingAsync overwrites
        // it with the stored name.
        NameTextBox.Text = "Barème principal";

        // The fetch starts only once the window is loaded, so every control exists when the result
        // is applied.
        Loaded += async (_, _) => await LoadExistingAsync();
    }

    private async Task LoadExistingAsync()
    {
        var res = await _api.GetPointSchemeAsync();
        // A failed call and an absent scheme are handled the same way: there is nothing to delete,
        // so the delete button is hidden.
        if (!res.Success || res.Data is null)
        {
            // Pas de barème existant : on reste en mode défaut (linear).
            DeleteButton.Visibility = Visibility.Collapsed;
            return;
        }

        DeleteButton.Visibility = Visibility.Visible;
        NameTextBox.Text = res.Data.Name;
        ApplyTypeAndParams(res.Data.Type, res.Data.Params);
    }

    private void ApplyTypeAndParams(string type, JsonElement parameters)
    {
        // An unrecognised type leaves every radio as it was and only refreshes the panels.
        switch (type)
        {
            case "linear":
                LinearRadio.IsChecked = true;
                // Missing or non-numeric parameters fall back to defaults, so {"maxPoints":80}
                // shows 80 with a cutoff of 20.
                LinearMaxPointsBox.Text = ReadIntOr(parameters, "maxPoints", 100).ToString(CultureInfo.InvariantCulture);
                LinearCutoffBox.Text = ReadIntOr(parameters, "cutoffPosition", 20).ToString(CultureInfo.InvariantCulture);
                break;
            case "fixed":
                FixedRadio.IsChecked = true;
                if (parameters.ValueKind == JsonValueKind.Object &&
                    parameters.TryGetProperty("points", out var pts) &&
                    pts.ValueKind == JsonValueKind.Array)
                {
                    // Non-numeric array entries are shown as 0, so [100, "x", 81] becomes "100, 0,
                    // 81".
                    FixedPointsBox.Text = string.Join(", ",
                        pts.EnumerateArray().Select(e => e.ValueKind == JsonValueKind.Number
                            ? e.GetInt32().ToString(CultureInfo.InvariantCulture)
                            : "0"));
                }
                break;
            case "proportional":
                ProportionalRadio.IsChecked = true;
                ProportionalBaseBox.Text = ReadIntOr(parameters, "basePoints", 50).ToString(CultureInfo.InvariantCulture);
                ProportionalMultiplierBox.Text = ReadIntOr(parameters, "multiplier", 2).ToString(CultureInfo.InvariantCulture);
                // Refreshes the example text because the boxes were just filled from code.
                UpdateProportionalPreview();
                break;
            case "custom":
                CustomRadio.IsChecked = true;
                if (parameters.ValueKind == JsonValueKind.Object &&
                    parameters.TryGetProperty("formula", out var f) &&
                    f.ValueKind == JsonValueKind.String)
                {
                    CustomFormulaBox.Text = f.GetString() ?? "";
                }
                break;
        }

        UpdatePanelVisibility();
    }

    private static int ReadIntOr(JsonElement parameters, string name, int fallback)
    {
        // Returns the fallback when the params are not an object, when the property is missing, or
        // when its value is not a number.
        if (parameters.ValueKind != JsonValueKind.Object) return fallback;
        if (!parameters.TryGetProperty(name, out var el)) return fallback;
        return el.ValueKind == JsonValueKind.Number ? el.GetInt32() : fallback;
    }

    private void Type_Changed(object sender, RoutedEventArgs e)
    {
        // Checked events raised before the window is loaded are ignored.
        if (!IsLoaded) return;
        UpdatePanelVisibility();
    }

    private void UpdatePanelVisibility()
    {
        LinearPanel.Visibility = LinearRadio.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        FixedPanel.Visibility = FixedRadio.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        ProportionalPanel.Visibility = ProportionalRadio.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        CustomPanel.Visibility = CustomRadio.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
    }

    private void CustomPreview_Click(object sender, RoutedEventArgs e)
    {
        var formula = (CustomFormulaBox.Text ?? "").Trim();
        if (string.IsNullOrEmpty(formula))
        {
            CustomPreviewText.Text = "(formule vide)";
            return;
        }

        // The formula is wrapped in the same {"formula": ...} shape that is saved, so the preview
        // passes the calculator the same params a stored custom scheme would have.
        var payload = new { formula };
        var docBytes = JsonSerializer.SerializeToUtf8Bytes(payload, new JsonSerializerOptions(JsonSerializerDefaults.Web));
        using var doc = JsonDocument.Parse(docBytes);
        var elem = doc.RootElement.Clone();

        var sb = new StringBuilder();
        for (int position = 1; position <= 5; position++)
        {
            // Only the position changes between the five calls; every other argument stays fixed.
            var pts = Services.PointsCalculator.Calculate("custom", elem, position, 30, 50m, 1500m);
            // First place gets the suffix "ère" and the others "e", with entries separated by four
            // spaces.
            sb.Append(position).Append(position == 1 ? "ère" : "e").Append(" → ").Append(pts).Append(" pts");
            if (position < 5) sb.Append("    ");
        }
        CustomPreviewText.Text = sb.ToString();
    }

    private void UpdateProportionalPreview()
    {
        // Unparseable boxes count as 0 here, unlike TryBuildPayload, which rejects them. For
        // example, base 50 and multiplier 2 give 50 + 2×30 = 110 pts at 30 players and 150 pts at
        // 50.
        if (!int.TryParse(ProportionalBaseBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var b)) b = 0;
        if (!int.TryParse(ProportionalMultiplierBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var m)) m = 0;
        ProportionalPreviewText.Text =
            $"Exemple : avec 30 joueurs, 1ère place = {b + (m * 30)} pts ; avec 50 joueurs, 1ère place = {b + (m * 50)} pts.";
    }

    /// <summary>
    /// Construit l'élément JSON params à partir des radios + paramètres.
    /// Retourne false et remplit <paramref name="error"/> en cas d'erreur de saisie.
    /// </summary>
    private bool TryBuildPayload(out string type, out JsonElement payload, out string? error)
    {
        type = "";
        payload = default;
        error = null;

        // The radios are tested in a fixed order, and the first checked one decides the type; if
        // none is checked, the method fails at the end.
        if (LinearRadio.IsChecked == true)
        {
            type = "linear";
            if (!int.TryParse(LinearMaxPointsBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var maxPts) || maxPts < 1)
            {
                error = "Points 1ère place doit être un entier >= 1.";
                return false;
            }
            if (!int.TryParse(LinearCutoffBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var cutoff) || cutoff < 1)
            {
                error = "Cutoff doit être un entier >= 1.";
                return false;
            }
            // Both values must be integers of at least 1, and only the first failing check is
            // reported, so max 0 with cutoff "abc" reports only the max.
            payload = SerializeObject(new { maxPoints = maxPts, cutoffPosition = cutoff });
            return true;
        }

        if (FixedRadio.IsChecked == true)
        {
            type = "fixed";
            var raw = (FixedPointsBox.Text ?? "").Split(',');
            var pts = new List<string>();
            foreach (var s in raw)
            {
                var trimmed = s.Trim();
                // Blank entries are dropped, so "100, , 90" yields two points, and error positions
                // count only the non-empty entries.
                if (trimmed.Length > 0) pts.Add(trimmed);
            }
            if (pts.Count == 0) { error = "Liste de points vide."; return false; }
            var arr = new int[pts.Count];
            for (int i = 0; i < pts.Count; i++)
            {
                // Negative values are rejected, but zero is allowed.
                if (!int.TryParse(pts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) || v < 0)
                {
                    error = $"Valeur invalide à la position {i + 1} : « {pts[i]} ».";
                    return false;
                }
                arr[i] = v;
            }
            payload = SerializeObject(new { points = arr });
            return true;
        }

        if (ProportionalRadio.IsChecked == true)
        {
            type = "proportional";
            if (!int.TryParse(ProportionalBaseBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var b) || b < 0)
            {
                error = "Base doit être un entier >= 0.";
                return false;
            }
            if (!int.TryParse(ProportionalMultiplierBox.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var m) || m < 0)
            {
                error = "Multiplicateur doit être un entier >= 0.";
                return false;
            }
            // Either value may be 0, but not both, since the preview formula b + m × players would
            // then give 0 for any field size.
            if (b == 0 && m == 0) { error = "Au moins l'un des deux paramètres doit être > 0."; return false; }
            payload = SerializeObject(new { basePoints = b, multiplier = m });
            return true;
        }

        if (CustomRadio.IsChecked == true)
        {
            type = "custom";
            var formula = (CustomFormulaBox.Text ?? "").Trim();
            if (string.IsNullOrEmpty(formula)) { error = "Formule vide."; return false; }

            // Validation légère côté Presentation : on évalue avec des valeurs d'exemple pour vérifier la syntaxe.
            try
            {
                // The expression is run with sample values (position 1, players 10, buyIn and
                // prizePool 0); any exception thrown while parsing or evaluating becomes the shown
                // error.
                var preview = new NCalc.Expression(formula);
                preview.Parameters["position"] = 1;
                preview.Parameters["players"] = 10;
                preview.Parameters["buyIn"] = 0d;
                preview.Parameters["prizePool"] = 0d;
                // A formula that evaluates to null is refused.
                if (preview.Evaluate() is null) { error = "La formule ne retourne aucune valeur."; return false; }
            }
            catch (Exception ex)
            {
                error = "Erreur NCalc : " + ex.Message;
                return false;
            }

            payload = SerializeObject(new { formula });
            return true;
        }

        error = "Sélectionne un type de barème.";
        return false;
    }

    private static JsonElement SerializeObject(object o)
    {
        // The web defaults produce camelCase property names, which match the anonymous property
        // names already used.
        var bytes = JsonSerializer.SerializeToUtf8Bytes(o, new JsonSerializerOptions(JsonSerializerDefaults.Web));
        using var doc = JsonDocument.Parse(bytes);
        // Clone copies the root so the returned element stays usable after the document is
        // disposed.
        return doc.RootElement.Clone();
    }

    private async void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        ValidationText.Visibility = Visibility.Collapsed;
        var name = (NameTextBox.Text ?? "").Trim();
        // The name is checked before the type parameters, so only the first problem is shown.
        if (string.IsNullOrWhiteSpace(name)) { ShowValidation("Nom obligatoire."); return; }

        if (!TryBuildPayload(out var type, out var payload, out var err))
        {
            ShowValidation(err ?? "Paramètres invalides.");
            return;
        }

        // Disabling the window during the await keeps a second click from sending a duplicate
        // request; finally re-enables it after a failure or an exception.
        IsEnabled = false;
        try
        {
            var req = new UpsertPointSchemeRequest(name, type, payload);
            var res = await _api.UpsertPointSchemeAsync(req);
            if (!res.Success || res.Data is null)
            {
                // On failure the dialog stays open and shows the error code and detail.
                ShowValidation("Échec : " + (res.ErrorCode ?? "erreur") + " " + res.ErrorDetail);
                return;
            }
            Saved = true;
            Result = res.Data;
            DialogResult = true;
            Close();
        }
        finally { IsEnabled = true; }
    }

    private async void DeleteButton_Click(object sender, RoutedEventArgs e)
    {
        // No is the default answer, so pressing Enter alone does not delete.
        if (MessageBox.Show(
                "Retirer le barème de points ?\n\nIl ne sera plus affiché sur les pages publiques des tournois. Tu pourras le reconfigurer plus tard.",
                "Retirer le barème",
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning,
                MessageBoxResult.No) != MessageBoxResult.Yes)
        {
            return;
        }

        IsEnabled = false;
        try
        {
            var res = await _api.DeletePointSchemeAsync();
            if (!res.Success)
            {
                ShowValidation("Échec suppression : " + (res.ErrorCode ?? "erreur") + " " + res.ErrorDetail);
                return;
            }
            Saved = true;
            // A null Result together with Saved set to true tells the caller that the scheme was
            // deleted.
            Result = null;
            DialogResult = true;
            Close();
        }
        finally { IsEnabled = true; }
    }

    private void ShowValidation(string message)
    {
        ValidationText.Text = message;
        ValidationText.Visibility = Visibility.Visible;
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        // Cancelling leaves Saved false and Result unchanged.
        DialogResult = false;
        Close();
    }
}
