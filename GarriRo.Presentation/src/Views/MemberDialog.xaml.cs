/*
 * Lets the user create a club member or edit an existing one through the API client. The
 * constructor fills in the fields and the status choice when it is given a member. Save validates
 * the names, cleans the email and sends either a create request or a partial update, each with a
 * ten-second timeout. On success, the returned member is exposed through SavedMember and the
 * window closes with DialogResult true. Validation failures, API failures and exceptions are shown
 * in the error box, and the dialog stays open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class MemberDialog : Window
{
    private readonly IGarriRoApiClient _api;
    /// <summary>
    /// Null means create mode; a non-null value switches both the constructor and the save handler
    /// to edit mode.
    /// </summary>
    private readonly ClubMember? _existing;

    /// <summary>
    /// Set only after the API returns a successful result with data, just before DialogResult
    /// becomes true; callers should read it only when the dialog result is true.
    /// </summary>
    public ClubMember? SavedMember { get; private set; }

    public MemberDialog(IGarriRoApiClient api, ClubMember? existingMember)
    {
        InitializeComponent();
        _api = api;
        _existing = existingMember;

        if (existingMember != null)
        {
            HeaderText.Text = "MODIFIER UN MEMBRE";
            FirstNameBox.Text = existingMember.FirstName;
            LastNameBox.Text = existingMember.LastName;
            EmailBox.Text = existingMember.Email ?? string.Empty;
            NotesBox.Text = existingMember.Notes ?? string.Empty;
            StatusPanel.Visibility = Visibility.Visible;

            // Picks the combo item whose Tag string equals the member's stored status.
            foreach (var item in StatusCombo.Items)
            {
                if (item is ComboBoxItem cbi && cbi.Tag as string == existingMember.Status)
                {
                    StatusCombo.SelectedItem = cbi;
                    break;
                }
            }

            // If no item's Tag matched the stored status, the first item is shown instead; saving
            // without changing it then sends that item's status as a change.
            if (StatusCombo.SelectedItem == null) StatusCombo.SelectedIndex = 0;
        }
    }

    private async void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        ErrorBox.Visibility = Visibility.Collapsed;
        ErrorText.Text = string.Empty;

        // Names are trimmed, so input made only of whitespace counts as empty and is rejected.
        var firstName = FirstNameBox.Text?.Trim() ?? string.Empty;
        var lastName = LastNameBox.Text?.Trim() ?? string.Empty;
        if (firstName.Length == 0 || lastName.Length == 0)
        {
            ErrorBox.Visibility = Visibility.Visible;
            ErrorText.Text = "Le prénom et le nom sont requis.";
            return;
        }

        // Blank email or notes become null instead of an empty string.
        var email = string.IsNullOrWhiteSpace(EmailBox.Text)
            ? null
            : NormalizeEmail(EmailBox.Text!);
        var notes = string.IsNullOrWhiteSpace(NotesBox.Text) ? null : NotesBox.Text.Trim();

        // Blocks a second click while the request is awaited; the finally block turns the button
        // back on for every outcome, including early returns.
        SaveButton.IsEnabled = false;
        try
        {
            using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10));
            ApiResult<ClubMember> result;
            if (_existing == null)
            {
                result = await _api.CreateMemberAsync(firstName, lastName, email, notes, cts.Token);
            }
            else
            {
                var status = (StatusCombo.SelectedItem as ComboBoxItem)?.Tag as string;
                // Names and status are sent only when they differ from the loaded member,
                // otherwise null. Email and notes are always sent with their current values. For
                // example, changing only the last name from "Roy" to "Leroy" sends FirstName null
                // and LastName "Leroy".
                var request = new UpdateClubMemberRequest(
                    FirstName: firstName != _existing.FirstName ? firstName : null,
                    LastName: lastName != _existing.LastName ? lastName : null,
                    Email: email,
                    Notes: notes,
                    Status: status != _existing.Status ? status : null);
                result = await _api.UpdateMemberAsync(_existing.Id, request, cts.Token);
            }

            if (!result.Success || result.Data == null)
            {
                ErrorBox.Visibility = Visibility.Visible;
                // Prefers the detailed message, then the error code, then a generic text.
                ErrorText.Text = result.ErrorDetail ?? result.ErrorCode ?? "Échec inconnu";
                return;
            }

            SavedMember = result.Data;
            DialogResult = true;
            Close();
        }
        catch (Exception ex)
        {
            ErrorBox.Visibility = Visibility.Visible;
            ErrorText.Text = ex.Message;
        }
        finally
        {
            SaveButton.IsEnabled = true;
        }
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }

    private static string NormalizeEmail(string raw)
    {
        var value = raw.Trim();
        if (value.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
        {
            value = value.Substring("mailto:".Length).Trim();
        }
        return value;
    }
}
