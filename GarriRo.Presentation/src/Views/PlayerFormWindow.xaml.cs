/*
 * Edits one Player in a modal dialog. The constructor copies the player's values into the form
 * controls. Save then runs its checks in order: name, email format, license format, and a
 * nickname/email uniqueness lookup through the player service. Only after all of them pass does it
 * write the trimmed values back onto the same Player instance and set DialogResult to true. Cancel
 * leaves that instance unchanged, but the Hendon Mob refresh writes its URL and stats straight
 * onto it and, for an already-saved player, persists it immediately. Tooltips are re-localized
 * whenever the shared localization proxy reports a language change, until the window closes.
 */
using System.Windows;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using System.Globalization;
using ComboBox = System.Windows.Controls.ComboBox;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using Button = System.Windows.Controls.Button;
using TextBox = System.Windows.Controls.TextBox;
using DatePicker = System.Windows.Controls.DatePicker;

namespace GarriRo.Presentation.Views;

public partial class PlayerFormWindow : Window
{
    private readonly ILocalizationService _loc;

    public PlayerFormWindow(Player player)
    {
        InitializeComponent();
        Presentation.Services.DarkTitleBar.Apply(this);
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        // Null is rejected up front because every later step reads members of Player.
        Player = player ?? throw new ArgumentNullException(nameof(player));
        DataContext = Player;
        PopulateFields();
        ApplyLocalization();
        // The handler is removed on Closed because the proxy is a shared static instance; without
        // this the closed window would stay referenced by it and keep reacting to language
        // changes.
        Closed += (_, _) => Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only indexer ("Item[]") or Language changes trigger a refresh, and the work is queued on
        // this window's dispatcher so it runs on the UI thread whatever thread raised the event.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(ApplyLocalization);
    }

    private void ApplyLocalization()
    {
        // Recompute email/FFP tooltips so they match the current validation state.
        EmailTextBox.ToolTip = IsValidEmail(EmailTextBox.Text) ? null : _loc.T("playerForm.email.invalid.tooltip");
        // Blank input counts as valid for both fields; the email tooltip is cleared when valid,
        // while the FFP box always shows one of two tooltips.
        FFPLicenseNumberTextBox.ToolTip = IsValidFfpFormat(FFPLicenseNumberTextBox.Text)
            ? _loc.T("playerForm.ffp.valid.tooltip")
            : _loc.T("playerForm.ffp.invalid.tooltip");
    }

    public Player Player { get; private set; }

    private void PopulateFields()
    {
        FirstNameTextBox.Text          = Player.FirstName;
        LastNameTextBox.Text           = Player.LastName;
        EmailTextBox.Text              = Player.Email ?? string.Empty;
        NicknameTextBox.Text           = Player.Nickname ?? string.Empty;
        FFPLicenseNumberTextBox.Text   = Player.FFPLicenseNumber ?? string.Empty;
        DateOfBirthPicker.SelectedDate = Player.DateOfBirth;
        // A missing nationality shows as "FR", the same default Save applies to a blank box.
        NationalityTextBox.Text        = Player.Nationality ?? "FR";
        NotesTextBox.Text              = Player.Notes ?? string.Empty;
        // Invariant culture here matches the invariant TryParse on save, so 1234.5 shows as
        // "1234.5" and parses back, where a French culture would write "1234,5".
        TotalBuyInsPaidTextBox.Text    = Player.TotalBuyInsPaid.ToString(System.Globalization.CultureInfo.InvariantCulture);
        TotalWinningsTextBox.Text      = Player.TotalWinnings.ToString(System.Globalization.CultureInfo.InvariantCulture);
        // Index 1 is Guest and index 0 everything else, while Save reads the item's Tag instead,
        // so the combo's item order and tags must stay in step.
        MembershipTypeComboBox.SelectedIndex = Player.MembershipType == MembershipType.Guest ? 1 : 0;

        PopulateHendonMobFields();
    }

    private void PopulateHendonMobFields()
    {
        HendonMobUrlTextBox.Text = Player.HendonMobUrl ?? string.Empty;

        // Amounts are always shown in en-US grouping with a "$" prefix and no decimals, e.g.
        // 1234567.8 becomes "$1,234,568"; a missing value shows as "—".
        var enUs = System.Globalization.CultureInfo.GetCultureInfo("en-US");
        HendonMobEarningsText.Text = Player.HendonMobLiveEarnings.HasValue
            ? "$" + Player.HendonMobLiveEarnings.Value.ToString("N0", enUs) : "—";
        HendonMobBestCashText.Text = Player.HendonMobBestCash.HasValue
            ? "$" + Player.HendonMobBestCash.Value.ToString("N0", enUs) : "—";
        HendonMobCashCountText.Text = Player.HendonMobCashCount?.ToString() ?? "—";

        // The stamp is converted to local time and printed as day/month/year hour:minute.
        if (Player.HendonMobLastUpdatedAt is { } ts)
            HendonMobStatusText.Text = $"Dernière mise à jour : {ts.ToLocalTime():dd/MM/yyyy HH:mm}";
        else
            HendonMobStatusText.Text = "Pas encore interrogé.";
    }

    private async void HendonMobRefreshButton_Click(object sender, RoutedEventArgs e)
    {
        // The button stays disabled for the whole lookup so refreshes cannot overlap, and the
        // finally block re-enables it on every path.
        HendonMobRefreshButton.IsEnabled = false;
        HendonMobStatusText.Text = "⏳ Recherche en cours sur Hendon Mob…";
        try
        {
            // Apply the URL field value first if the user pasted one
            var urlText = HendonMobUrlTextBox.Text?.Trim();
            // A non-empty URL that differs from the stored one replaces it, but clearing the box
            // never clears the stored URL.
            if (!string.IsNullOrEmpty(urlText) && urlText != Player.HendonMobUrl)
                Player.HendonMobUrl = urlText;

            var ps = App.ServiceProvider.GetRequiredService<IPlayerService>();
            // An Id of 0 or less is treated as not yet saved, so there is no record for the
            // service to refresh.
            if (Player.Id > 0)
            {
                // Persist the URL change first so the refresh can find it
                await ps.UpdateAsync(Player);
                // The record is reloaded after the refresh, and only its Hendon Mob fields are
                // copied onto this window's Player, which is the instance the caller gets back.
                var found = await ps.TryRefreshHendonMobAsync(Player.Id);
                var updated = await ps.GetByIdAsync(Player.Id);
                if (updated != null)
                {
                    Player.HendonMobUrl          = updated.HendonMobUrl;
                    Player.HendonMobLiveEarnings = updated.HendonMobLiveEarnings;
                    Player.HendonMobBestCash     = updated.HendonMobBestCash;
                    Player.HendonMobCashCount    = updated.HendonMobCashCount;
                    Player.HendonMobLastUpdatedAt = updated.HendonMobLastUpdatedAt;
                }
                PopulateHendonMobFields();
                // The warning replaces the status line only when nothing was found and no URL is
                // known; otherwise the line set by PopulateHendonMobFields stays.
                if (!found && string.IsNullOrEmpty(Player.HendonMobUrl))
                    HendonMobStatusText.Text = "⚠ Aucun match unique trouvé. Colle l'URL manuellement si tu connais le profil.";
            }
            else
            {
                HendonMobStatusText.Text = "⚠ Enregistre d'abord le joueur, puis relance la recherche.";
            }
        }
        catch (Exception ex)
        {
            // Because the handler is async void, any failure is shown in the status line instead
            // of escaping the handler.
            HendonMobStatusText.Text = "✗ " + ex.Message;
        }
        finally
        {
            HendonMobRefreshButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// FFP (Fédération Française de Poker) license — empty is allowed (new signup),
    /// otherwise must be 6–8 digits.
    /// </summary>
    private static readonly Regex FfpRegex   = new(@"^\d{6,8}$",                 RegexOptions.Compiled);

    /// <summary>
    /// RFC-5322-light email pattern: rejects a missing TLD. <see cref="IsValidEmail"/>
    /// also uses .NET's MailAddress as a final sanity check.
    /// </summary>
    private static readonly Regex EmailRegex = new(
        @"^[a-zA-Z0-9._%+\-]+@[a-zA-Z0-9.\-]+\.[a-zA-Z]{2,}$",
        RegexOptions.Compiled);

    public static bool IsValidFfpFormat(string? license)
    {
        // Blank input passes, and surrounding spaces are trimmed first, so " 123456 " passes while
        // "12345" (5 digits) and "123456789" (9 digits) fail.
        if (string.IsNullOrWhiteSpace(license)) return true;
        return FfpRegex.IsMatch(license.Trim());
    }

    public static bool IsValidEmail(string? email)
    {
        if (string.IsNullOrWhiteSpace(email)) return true;          // optional field
        email = email.Trim();
        // Anything over 254 characters fails before any pattern matching.
        if (email.Length > 254) return false;
        if (!EmailRegex.IsMatch(email)) return false;
        try
        {
            var addr = new System.Net.Mail.MailAddress(email);
            // MailAddress.Address normalises (case, etc.) — make sure it round-trips.
            return addr.Address == email;
        }
        catch { return false; }
    }

    private async void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        // Checks are ordered name, email, FFP, uniqueness; the first failure shows a warning,
        // focuses the offending box and returns without touching Player.
        if (!Player.HasAName(FirstNameTextBox.Text, LastNameTextBox.Text, NicknameTextBox.Text))
        {
            GarriRoDialog.ShowWarning(_loc.T("playerForm.err.nameRequired"), _loc.T("playerForm.validationTitle"));
            FirstNameTextBox.Focus();
            return;
        }

        if (!IsValidEmail(EmailTextBox.Text?.Trim()))
        {
            GarriRoDialog.ShowWarning(_loc.T("playerForm.err.emailInvalid"), _loc.T("playerForm.validationTitle"));
            EmailTextBox.Focus();
            EmailTextBox.SelectAll();
            return;
        }

        if (!IsValidFfpFormat(FFPLicenseNumberTextBox.Text))
        {
            GarriRoDialog.ShowWarning(_loc.T("playerForm.err.ffpInvalid"), _loc.T("playerForm.validationTitle"));
            FFPLicenseNumberTextBox.Focus();
            FFPLicenseNumberTextBox.SelectAll();
            return;
        }

        // Friendly uniqueness check (Nickname & Email) before letting EF.SaveChanges
        // explode with an obscure UNIQUE constraint error.
        var playerSvc = App.ServiceProvider?.GetService<GarriRo.Application.Interfaces.IPlayerService>();
        // The service is resolved with GetService, so if it is not registered the uniqueness check
        // is skipped and the save goes ahead.
        if (playerSvc is not null)
        {
            // The clicked button is disabled during the lookup and re-enabled in finally,
            // including when the lookup throws and the save is abandoned.
            if (sender is UIElement pushDisabled) pushDisabled.IsEnabled = false;
            GarriRo.Application.Interfaces.PlayerConflict conflict;
            try
            {
                // The probe uses the same blank-to-null and trim rules as the assignments below,
                // so the values checked equal the values that would be stored.
                conflict = await playerSvc.FindConflictAsync(new Player
                {
                    Id       = Player.Id,
                    Nickname = string.IsNullOrWhiteSpace(NicknameTextBox.Text) ? null : NicknameTextBox.Text.Trim(),
                    Email    = string.IsNullOrWhiteSpace(EmailTextBox.Text)    ? null : EmailTextBox.Text.Trim()
                });
            }
            catch (Exception ex)
            {
                GarriRoDialog.ShowWarning(ex.Message, _loc.T("playerForm.validationTitle"));
                return;
            }
            finally
            {
                if (sender is UIElement pushEnabled) pushEnabled.IsEnabled = true;
            }
            if (conflict is not null)
            {
                GarriRoDialog.ShowWarning(ConflictMessage(_loc, conflict), _loc.T("playerForm.validationTitle"));
                // An Email conflict focuses the email box; any other conflict field focuses the
                // nickname box.
                var field = conflict.Field == GarriRo.Application.Interfaces.PlayerConflictField.Email ? EmailTextBox : NicknameTextBox;
                field.Focus();
                field.SelectAll();
                return;
            }
        }

        // Player is modified only from here on, after every check has passed; first and last names
        // are trimmed but never turned into null.
        Player.FirstName          = FirstNameTextBox.Text.Trim();
        Player.LastName           = LastNameTextBox.Text.Trim();
        Player.Email              = string.IsNullOrWhiteSpace(EmailTextBox.Text)           ? null : EmailTextBox.Text.Trim();
        Player.Nickname           = string.IsNullOrWhiteSpace(NicknameTextBox.Text)        ? null : NicknameTextBox.Text.Trim();
        Player.FFPLicenseNumber   = string.IsNullOrWhiteSpace(FFPLicenseNumberTextBox.Text) ? null : FFPLicenseNumberTextBox.Text.Trim();
        Player.DateOfBirth        = DateOfBirthPicker.SelectedDate;
        // A blank nationality becomes "FR", and other input is trimmed and upper-cased, e.g. " be
        // " becomes "BE".
        Player.Nationality        = string.IsNullOrWhiteSpace(NationalityTextBox.Text)     ? "FR" : NationalityTextBox.Text.Trim().ToUpperInvariant();
        Player.Notes              = string.IsNullOrWhiteSpace(NotesTextBox.Text)           ? null : NotesTextBox.Text.Trim();
        // Text that does not parse, including an empty box, sets the total to 0 instead of
        // blocking the save.
        if (decimal.TryParse(TotalBuyInsPaidTextBox.Text.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var tbi))
            Player.TotalBuyInsPaid = tbi;
        else
            Player.TotalBuyInsPaid = 0m;
        if (decimal.TryParse(TotalWinningsTextBox.Text.Trim(),    System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var tw))
            Player.TotalWinnings = tw;
        else
            Player.TotalWinnings = 0m;
        // Any selection other than the Guest tag, including no selection, maps to Member.
        Player.MembershipType     = (MembershipTypeComboBox.SelectedItem as ComboBoxItem)?.Tag as string == "Guest"
                                    ? MembershipType.Guest
                                    : MembershipType.Member;

        // DialogResult true tells the caller that Player now holds the accepted edits.
        DialogResult = true;
        Close();
    }

    /// <summary>
    /// Tooltip + persistent red border once the email loses focus
    /// and the address fails the same RFC-5322-light check used on save. Lets
    /// the user know about the typo without waiting to hit "Save".
    /// </summary>
    private void EmailTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // The border turns to the danger brush and the tooltip appears while the address is
        // invalid, and both reset once it passes.
        var valid = IsValidEmail(EmailTextBox.Text);
        EmailTextBox.BorderBrush = valid
            ? Presentation.Services.ThemeBrushes.Border
            : Presentation.Services.ThemeBrushes.DangerStrongText;
        EmailTextBox.ToolTip = valid
            ? null
            : _loc.T("playerForm.email.invalid.tooltip");
    }

    private void FFPLicenseNumberTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // The same check Save uses; unlike the email box, a valid license still gets its own
        // tooltip.
        var valid = IsValidFfpFormat(FFPLicenseNumberTextBox.Text);
        FFPLicenseNumberTextBox.BorderBrush = valid
            ? Presentation.Services.ThemeBrushes.Border
            : Presentation.Services.ThemeBrushes.DangerStrongText;
        FFPLicenseNumberTextBox.ToolTip = valid
            ? _loc.T("playerForm.ffp.valid.tooltip")
            : _loc.T("playerForm.ffp.invalid.tooltip");
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        // Edits in the boxes are discarded, since Player is only written in SaveButton_Click.
        DialogResult = false;
        Close();
    }

    public static string ConflictMessage(ILocalizationService loc, GarriRo.Application.Interfaces.PlayerConflict conflict)
    {
        // Chooses the email or nickname message key and passes the conflicting value and the
        // existing player's name as its two arguments.
        return conflict.Field == GarriRo.Application.Interfaces.PlayerConflictField.Email
            ? loc.T("playerForm.err.emailTaken", conflict.Value, conflict.ExistingPlayerName)
            : loc.T("playerForm.err.nicknameTaken", conflict.Value, conflict.ExistingPlayerName);
    }
}
