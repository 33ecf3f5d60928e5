/*
 * Admin dialog that builds a license request from the chosen role, an optional expiry date and an
 * optional member, sends it through the API client, then swaps the form for a result panel. The
 * constructor fills the member list with an unassigned entry first. The generate handler clears
 * earlier errors, disables both buttons while the call runs and shows any failure inline, so the
 * form stays usable for another try. On success it sets LicenseCreated and passes the returned key
 * and sync status to ShowResult, which shows the key next to the club email and colours a status
 * box by status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Modal "Créer une licence" pour le panel admin. Envoie le payload via
/// <see cref="IGarriRoApiClient.CreateLicenseAsync"/>.
/// Si la sync échoue, le dialog le signale mais reste exploitable.
/// </summary>
public partial class GenerateLicenseDialog : Window
{
    private readonly IGarriRoApiClient _api;
    private readonly string _clubEmail;

    /// <summary>
    /// Set to true only after the API returns a successful result that carries data; it stays false
    /// on failure, on an exception or on cancel.
    /// </summary>
    public bool LicenseCreated { get; private set; }

    public GenerateLicenseDialog(IGarriRoApiClient api,
        string clubEmail,
        IReadOnlyList<(string Id, string DisplayName)> members)
    {
        InitializeComponent();
        _api = api;
        _clubEmail = clubEmail;

        // The first entry has a null Id, so choosing it sends no member Id and the license stays
        // unassigned; SelectedIndex 0 makes it the default.
        var options = new List<MemberOption>
        {
            new() { Id = null, DisplayName = "— Non assigné (à assigner plus tard) —" }
        };
        options.AddRange(members.Select(m => new MemberOption { Id = m.Id, DisplayName = m.DisplayName }));
        MemberCombo.ItemsSource = options;
        MemberCombo.SelectedIndex = 0;
    }

    private async void GenerateButton_Click(object sender, RoutedEventArgs e)
    {
        FormErrorBox.Visibility = Visibility.Collapsed;
        FormErrorText.Text = string.Empty;

        // Reads the Tag of the selected role item; if nothing is selected or the tag is not a
        // string, the role falls back to "member".
        var role = (RoleCombo.SelectedItem as System.Windows.Controls.ComboBoxItem)?.Tag as string ?? "member";
        string? expiresAtIso = null;
        if (ExpiresPicker.SelectedDate is { } picked)
        {
            // DatePicker retourne minuit local ; on prend la fin de la journée (23:59:59 UTC)
            // pour que la licence reste valable tout le jour choisi.
            var endOfDay = new DateTime(picked.Year, picked.Month, picked.Day, 23, 59, 59, DateTimeKind.Utc);
            // Example: picking the 5th of a month gives 23:59:59 with Kind Utc, formatted as
            // "...-05T23:59:59Z"; with no date picked, expiresAtIso stays null and is sent that
            // way.
            expiresAtIso = endOfDay.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        var memberOption = MemberCombo.SelectedItem as MemberOption;

        // Disabling both buttons stops a second request, or a Cancel, while the call is awaited;
        // the finally block turns them back on for every path, including the early return.
        GenerateButton.IsEnabled = false;
        CancelButton.IsEnabled = false;

        try
        {
            // The token limits the call to 10 seconds; any exception from the call, including one
            // raised on cancellation, is shown by the catch below.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
            var result = await _api.CreateLicenseAsync(role, expiresAtIso, memberOption?.Id, cts.Token);

            if (!result.Success || result.Data is null)
            {
                FormErrorBox.Visibility = Visibility.Visible;
                // The error text uses the detail first, then the code, then a generic fallback
                // when both are null.
                FormErrorText.Text = result.ErrorDetail ?? result.ErrorCode ?? "Échec inconnu";
                return;
            }

            LicenseCreated = true;
            ShowResult(result.Data.LicenseKey, result.Data.SyncStatus, result.Data.SyncError);
        }
        catch (Exception ex)
        {
            FormErrorBox.Visibility = Visibility.Visible;
            FormErrorText.Text = ex.Message;
        }
        finally
        {
            GenerateButton.IsEnabled = true;
            CancelButton.IsEnabled = true;
        }
    }

    private void ShowResult(string licenseKey, string syncStatus, string? syncError)
    {
        FormPanel.Visibility = Visibility.Collapsed;
        ResultPanel.Visibility = Visibility.Visible;

        LicenseKeyText.Text = licenseKey;
        EmailText.Text = _clubEmail;

        // "ok" gets success colours and "failed" gets danger colours with the sync error on a new
        // line. Any other value, including an unexpected one, gets the neutral style and the
        // message that sync is disabled.
        switch (syncStatus)
        {
            case "ok":
                SyncStatusBox.Background = ThemeBrushes.SuccessSurface;
                SyncStatusBox.BorderBrush = ThemeBrushes.SuccessBorder;
                SyncStatusText.Foreground = ThemeBrushes.SuccessText;
                SyncStatusText.Text = "✓ License propagée vers le Worker D1. Le destinataire peut activer l'app avec son email + cette license key.";
                break;
            case "failed":
                SyncStatusBox.Background = ThemeBrushes.DangerSurface;
                SyncStatusBox.BorderBrush = ThemeBrushes.DangerBorder;
                SyncStatusText.Foreground = ThemeBrushes.DangerText;
                SyncStatusText.Text = "⚠ Sync vers le Worker D1 échouée. La license existe en base mais l'app cliente ne pourra pas l'activer tant que la propagation n'est pas refaite.\n" + syncError;
                break;
            default:
                SyncStatusBox.Background = ThemeBrushes.Selection;
                SyncStatusBox.BorderBrush = ThemeBrushes.Gold;
                SyncStatusText.Foreground = ThemeBrushes.Text;
                SyncStatusText.Text = "Sync Worker désactivée — l'app cliente ne pourra pas s'activer en l'état.";
                break;
        }
    }

    private void CopyKeyButton_Click(object sender, RoutedEventArgs e)
    {
        // Clipboard errors are ignored, so a failed copy leaves the dialog open and unchanged.
        try { Clipboard.SetText(LicenseKeyText.Text); } catch { }
    }

    private void CopyEmailButton_Click(object sender, RoutedEventArgs e)
    {
        try { Clipboard.SetText(EmailText.Text); } catch { }
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        // Cancel is only reachable from the form, so it closes with a false result.
        DialogResult = false;
        Close();
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        // Close is reached from the result panel after a license was created, so the dialog closes
        // with a true result.
        DialogResult = true;
        Close();
    }

    /// <summary>
    /// Item type for the member list; a null Id stands for the unassigned choice.
    /// </summary>
    public sealed class MemberOption
    {
        public string? Id { get; init; }
        public string DisplayName { get; init; } = string.Empty;
    }
}
