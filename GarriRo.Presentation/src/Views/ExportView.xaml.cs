/*
 * Builds leaderboard, tournament-result and payment exports as byte arrays through the PDF and
 * Excel services, then writes them to a file the user picks. Every build stores its bytes in
 * _lastBytes. SaveAs records the path in _lastFile only after a successful write. The Drive backup
 * needs both fields, so it works only after a save. The PDF logo path is read from settings on
 * load, and the localization subscription is dropped on unload.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Infrastructure.Export;
using GarriRo.Infrastructure.Email;
using GarriRo.Infrastructure.Storage;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class ExportView : UserControl
{
    private readonly PdfExportService _pdf;
    private readonly ExcelExportService _xlsx;
    private readonly GoogleDriveService _drive;
    private readonly EmailService _email;
    private readonly ISettingsService _settings;
    private readonly ILocalizationService _loc;
    private readonly IPaymentService _payments;
    private readonly ILeaderboardService _leaderboard;
    /// <summary>The tournament that opened the view; results and payments are its own.</summary>
    private readonly Tournament _tournament;
    /// <summary>
    /// Replaced by every build just before SaveAs writes it.
    /// </summary>
    private byte[]? _lastBytes;
    /// <summary>
    /// Path of the last successful write; its extension picks the upload content type.
    /// </summary>
    private string? _lastFile;

    public ExportView(Tournament tournament)
    {
        InitializeComponent();
        _tournament = tournament;
        var sp = App.ServiceProvider;
        _pdf = sp.GetRequiredService<PdfExportService>();
        _xlsx = sp.GetRequiredService<ExcelExportService>();
        _drive = sp.GetRequiredService<GoogleDriveService>();
        _email = sp.GetRequiredService<EmailService>();
        _settings = sp.GetRequiredService<ISettingsService>();
        _loc = sp.GetRequiredService<ILocalizationService>();
        _payments = sp.GetRequiredService<IPaymentService>();
        _leaderboard = sp.GetRequiredService<ILeaderboardService>();
        // Read again on every Loaded, so a logo changed in settings reaches the PDF service when
        // the view is shown again.
        Loaded += async (_, _) => await ApplyLogoPathAsync();
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private async Task ApplyLogoPathAsync()
    {
        _pdf.LogoPath = await _settings.GetAsync("ui.logoPath");
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
        {
            Dispatcher.BeginInvoke(new Action(ApplyLocalization));
        }
    }

    private void ApplyLocalization()
    {
    }

    private async void ExportLeaderboardPdf_Click(object sender, RoutedEventArgs e)
    {
        // The quick buttons always export the all-time leaderboard under a fixed English title,
        // whatever the current language.
        var entries = await _leaderboard.GetByPeriodAsync(LeaderboardPeriod.AllTime);
        _lastBytes = _pdf.BuildLeaderboard("All Time", entries);
        SaveAs("leaderboard.pdf", "PDF (*.pdf)|*.pdf");
    }

    private async void ExportLeaderboardXlsx_Click(object sender, RoutedEventArgs e)
    {
        var entries = await _leaderboard.GetByPeriodAsync(LeaderboardPeriod.AllTime);
        _lastBytes = _xlsx.BuildLeaderboard("All Time", entries);
        SaveAs("leaderboard.xlsx", "Excel (*.xlsx)|*.xlsx");
    }

    private async void ExportResultsPdf_Click(object sender, RoutedEventArgs e)
    {
        // Results and payments both come from the payment report of the tournament passed to the
        // constructor.
        var payments = await PaymentsAsync();
        _lastBytes = _pdf.BuildTournamentResults(_tournament.Name, payments);
        SaveAs("results.pdf", "PDF (*.pdf)|*.pdf");
    }

    private async void ExportPaymentsXlsx_Click(object sender, RoutedEventArgs e)
    {
        var payments = await PaymentsAsync();
        _lastBytes = _xlsx.BuildPayments(payments);
        SaveAs("payments.xlsx", "Excel (*.xlsx)|*.xlsx");
    }

    private async void BackupDrive_Click(object sender, RoutedEventArgs e)
    {
        // The upload needs the bytes and also a file name, whose extension selects the content
        // type.
        if (_lastBytes is null || _lastFile is null)
        {
            ResultText.Text = _loc.T("export.msg.generateFirst");
            return;
        }
        try
        {
            // For example, a saved export.pdf is uploaded as export.pdf with application/pdf. Any
            // other extension, .xlsx included, gets the spreadsheet type. The returned id appears
            // in the success message.
            var id = await _drive.UploadAsync(_lastBytes, Path.GetFileName(_lastFile),
                Path.GetExtension(_lastFile) == ".pdf" ? "application/pdf" : "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            ResultText.Text = _loc.T("export.msg.driveOk", id);
        }
        catch (Exception ex)
        {
            // Failures are shown in the status text rather than escaping this async void handler.
            ResultText.Text = _loc.T("export.msg.driveError", ex.Message);
        }
    }

    private async void EmailTest_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Sends a sample results message built with fixed numbers for the localized demo
            // player name.
            var html = _email.BuildResultsHtml(_loc.T("export.demoPlayerName"), 3, 1500, 200);
            await _email.SendResultsAsync("test@example.com", _loc.T("export.demoPlayerName"),
                _loc.T("export.email.subject"), html);
            ResultText.Text = _loc.T("export.msg.emailSent");
        }
        catch (Exception ex)
        {
            ResultText.Text = _loc.T("export.msg.emailError", ex.Message);
        }
    }

    /// <summary>
    /// Export through <see cref="ExportOptionsDialog"/>: the current-tournament period exports the
    /// tournament's results (PDF) or payments (Excel), the other periods the leaderboard of that
    /// period; the Drive destination uploads the saved file. E-mail has no file sending: the file is
    /// only saved.
    /// </summary>
    private async void ExportOptions_Click(object sender, RoutedEventArgs e)
    {
        var dlg = new ExportOptionsDialog { Owner = Window.GetWindow(this) };
        // Nothing is built when the dialog is cancelled or closed.
        if (dlg.ShowDialog() != true) return;
        // Only the exact item text PDF selects PDF; any other text gives Excel.
        bool pdf = dlg.Format == "PDF";
        // The dialog returns the texts shown, so they are compared with the same keys.
        LeaderboardPeriod? period = dlg.Period == _loc.T("export.options.period.season") ? LeaderboardPeriod.CurrentSeason
            : dlg.Period == _loc.T("export.options.period.rolling12") ? LeaderboardPeriod.Rolling12Months
            : dlg.Period == _loc.T("export.options.period.allTime") ? LeaderboardPeriod.AllTime
            : null;
        // For example, the rolling-12 text gives Rolling12Months and a leaderboard titled with
        // that shown text. The current-tournament text, or a text matching no key, leaves period
        // null and exports this tournament.
        if (period is { } p)
        {
            var entries = await _leaderboard.GetByPeriodAsync(p);
            _lastBytes = pdf ? _pdf.BuildLeaderboard(dlg.Period, entries) : _xlsx.BuildLeaderboard(dlg.Period, entries);
        }
        else
        {
            var payments = await PaymentsAsync();
            _lastBytes = pdf ? _pdf.BuildTournamentResults(_tournament.Name, payments) : _xlsx.BuildPayments(payments);
        }
        bool saved = pdf ? SaveAs("export.pdf", "PDF (*.pdf)|*.pdf") : SaveAs("export.xlsx", "Excel (*.xlsx)|*.xlsx");
        // The backup handler uploads the file just saved through _lastFile. A cancelled or failed
        // save skips the upload.
        if (saved && dlg.Destination == _loc.T("export.options.dest.drive"))
            BackupDrive_Click(sender, e);
    }

    /// <summary>
    /// Copies the report's payments into a list for the builders.
    /// </summary>
    private async Task<List<PlayerPayment>> PaymentsAsync()
        => (await _payments.ComputeReportAsync(_tournament.Id)).Payments.ToList();

    private bool SaveAs(string suggested, string filter)
    {
        var dlg = new SaveFileDialog { FileName = suggested, Filter = filter };
        // A cancelled dialog returns false without writing.
        if (dlg.ShowDialog() == true && _lastBytes is not null)
        {
            try
            {
                File.WriteAllBytes(dlg.FileName, _lastBytes);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Only I/O and access errors are caught. Returning false skips the Drive step, and
                // _lastFile keeps its previous value.
                ResultText.Text = ex.Message;
                return false;
            }
            _lastFile = dlg.FileName;
            // N0 adds group separators; for example, 15234 bytes show as 15,234 in an English
            // culture.
            ResultText.Text = _loc.T("export.msg.saved", dlg.FileName, _lastBytes.Length.ToString("N0"));
            return true;
        }
        return false;
    }
}
