/*
 * A modal form that creates or edits a season through the API client. Create mode is chosen when
 * no existing season is passed: the dates default to today and three months ahead. Edit mode fills
 * the fields, locks the slug and enables the status choice. Save validates the input, normalizes
 * the slug, converts the dates to UTC text, then calls create or update. Success sets Result,
 * Saved and DialogResult and closes; an API failure shows its error code and detail and keeps the
 * dialog open, so callers read Saved and Result after ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Contracts.GarriRoApi;

namespace GarriRo.Presentation.Views;

public partial class SeasonDialog : Window
{
    private readonly IGarriRoApiClient _api;
    /// <summary>
    /// Null selects create mode; save uses it to pick create or update.
    /// </summary>
    private readonly Season? _existing;

    public bool Saved { get; private set; }
    public Season? Result { get; private set; }

    public SeasonDialog(IGarriRoApiClient api, Season? existing = null)
    {
        _api = api;
        _existing = existing;
        InitializeComponent();

        if (existing is null)
        {
            HeaderText.Text = "NOUVELLE SAISON";
            StartsAtPicker.SelectedDate = DateTime.Today;
            EndsAtPicker.SelectedDate = DateTime.Today.AddMonths(3);
        }
        else
        {
            HeaderText.Text = "ÉDITER LA SAISON";
            NameBox.Text = existing.Name;
            SlugBox.Text = existing.Slug;
            SlugBox.IsEnabled = false;
            DescriptionBox.Text = existing.Description ?? "";
            StartsAtPicker.SelectedDate = existing.StartsAt.LocalDateTime.Date;
            EndsAtPicker.SelectedDate = existing.EndsAt.LocalDateTime.Date;
            StatusCombo.IsEnabled = true;
            // Matches the status text case-insensitively; if no item matches, FirstOrDefault gives
            // null and nothing is selected.
            StatusCombo.SelectedItem = StatusCombo.Items.OfType<ComboBoxItem>()
                .FirstOrDefault(i => string.Equals(i.Content?.ToString(), existing.Status, StringComparison.OrdinalIgnoreCase));
        }
    }

    private async void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        ValidationText.Visibility = Visibility.Collapsed;
        var name = NameBox.Text?.Trim() ?? "";
        // The slug is normalized before validation, so input made only of punctuation becomes
        // empty and is rejected.
        var slug = Slugify(SlugBox.Text?.Trim() ?? "");
        var desc = DescriptionBox.Text?.Trim() ?? "";

        if (string.IsNullOrEmpty(name)) { ShowValidation("Nom obligatoire."); return; }
        if (string.IsNullOrEmpty(slug)) { ShowValidation("Slug invalide."); return; }
        if (StartsAtPicker.SelectedDate is null || EndsAtPicker.SelectedDate is null)
        {
            ShowValidation("Dates de début et fin obligatoires."); return;
        }
        // The end date must be strictly later, so a season starting and ending on the same day is
        // rejected.
        if (EndsAtPicker.SelectedDate.Value <= StartsAtPicker.SelectedDate.Value)
        {
            ShowValidation("La date de fin doit être après la date de début."); return;
        }

        // Picker dates carry midnight with an unspecified kind, which ToUniversalTime treats as
        // local time; the end is then moved to one second before the next midnight, so the
        // selected end day counts in full.
        var startsUtc = StartsAtPicker.SelectedDate.Value.ToUniversalTime();
        var endsUtc = EndsAtPicker.SelectedDate.Value.ToUniversalTime().AddDays(1).AddSeconds(-1);
        // The invariant culture and literal Z give ISO 8601 UTC text to the second, whatever the
        // user's culture.
        var startsAt = startsUtc.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
        var endsAt = endsUtc.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);

        // Disabling the window blocks a second submit while the call is awaited; the finally block
        // re-enables it after early returns too.
        IsEnabled = false;
        try
        {
            if (_existing is null)
            {
                // On create an empty description is sent as null; on update the trimmed text is
                // sent even when it is empty.
                var req = new CreateSeasonRequest(slug, name, string.IsNullOrEmpty(desc) ? null : desc, startsAt, endsAt);
                var result = await _api.CreateSeasonAsync(req);
                if (!result.Success || result.Data is null)
                {
                    ShowValidation("Échec : " + (result.ErrorCode ?? "erreur") + " " + result.ErrorDetail);
                    return;
                }
                Result = result.Data;
            }
            else
            {
                // Null when no status item is selected.
                var statusText = (StatusCombo.SelectedItem as ComboBoxItem)?.Content?.ToString();
                var req = new UpdateSeasonRequest(name, desc, startsAt, endsAt, statusText);
                var result = await _api.UpdateSeasonAsync(_existing.Id, req);
                if (!result.Success || result.Data is null)
                {
                    ShowValidation("Échec : " + (result.ErrorCode ?? "erreur") + " " + result.ErrorDetail);
                    return;
                }
                Result = result.Data;
            }
            Saved = true;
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
        DialogResult = false;
        Close();
    }

    /// <summary>
    /// Keeps only ASCII lowercase letters and digits, turns each run of dashes, spaces or
    /// underscores into one dash, and drops everything else: "été 2024" becomes "t-2024".
    /// </summary>
    private static string Slugify(string s)
    {
        s = s.ToLowerInvariant().Trim();
        var sb = new System.Text.StringBuilder();
        var prevDash = false;
        foreach (var ch in s)
        {
            if ((ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) { sb.Append(ch); prevDash = false; }
            else if (ch == '-' || ch == ' ' || ch == '_')
            {
                // A separator at the start is skipped because nothing has been appended yet.
                if (!prevDash && sb.Length > 0) { sb.Append('-'); prevDash = true; }
            }
        }
        // The loop that follows strips any trailing dash left by a final separator.
        var r = sb.ToString();
        while (r.EndsWith('-')) r = r[..^1];
        return r;
    }
}
