/*
 * Shows a confirmation window for restoring one snapshot. The constructor resolves the snapshot,
 * resume and localization services from the application's service provider and shows the id and
 * the short hash it was given. Once the window has loaded, the integrity check fetches the
 * snapshot, shows its stored hash and a preview, and disables the restore button when the snapshot
 * is missing or fails verification. Confirming asks the resume service to restore it and writes
 * the outcome, or the exception message, to the result text.
 */
using System.Windows;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class RestoreDialog : Window
{
    private readonly int _snapshotId;
    private readonly ISnapshotService _snapshots;
    private readonly TournamentResumeService _resume;
    private readonly ILocalizationService _loc;

    public RestoreDialog(int snapshotId, string hashShort)
    {
        InitializeComponent();
        GarriRo.Presentation.Services.DarkTitleBar.Apply(this, false);
        _snapshotId = snapshotId;
        var sp = App.ServiceProvider;
        _snapshots = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<ISnapshotService>(sp);
        _resume    = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<TournamentResumeService>(sp);
        _loc       = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<ILocalizationService>(sp);

        IdText.Text = $"#{snapshotId}";
        ExpectedHashText.Text = hashShort;

        // Deferred to Loaded so the window is shown first and the lookup and verification run
        // afterwards instead of inside the constructor.
        Loaded += async (_, _) => await CheckIntegrityAsync();
    }

    private async Task CheckIntegrityAsync()
    {
        var snap = await _snapshots.GetByIdAsync(_snapshotId);
        if (snap is null)
        {
            IntegrityText.Text = _loc.T("restore.notFound");
            IntegrityText.Foreground = System.Windows.Media.Brushes.OrangeRed;
            RestoreButton.IsEnabled = false;
            return;
        }
        // Replaces the short hash passed to the constructor with the full value stored on the
        // snapshot.
        ExpectedHashText.Text = snap.SHA256Hash;
        // The preview is capped at 600 characters: 1000 characters of data show the first 600
        // followed by "...", while exactly 600 show unchanged.
        PreviewText.Text = snap.Data.Length > 600 ? snap.Data[..600] + "..." : snap.Data;

        // Verification runs only once the snapshot is known to exist; a false result leaves the
        // button disabled.
        var ok = await _snapshots.VerifyIntegrityAsync(_snapshotId);
        if (ok)
        {
            IntegrityText.Text = _loc.T("restore.integrity.ok");
            IntegrityText.Foreground = System.Windows.Media.Brushes.LightGreen;
        }
        else
        {
            IntegrityText.Text = _loc.T("restore.integrity.compromised");
            IntegrityText.Foreground = System.Windows.Media.Brushes.OrangeRed;
            RestoreButton.IsEnabled = false;
        }
    }

    private void Cancel_Click(object sender, RoutedEventArgs e) => Close();

    /// <summary>
    /// An async void handler, so every failure is caught here and shown with a "✗ " prefix rather
    /// than leaving the handler; a null result reuses the not-found text, and the success text
    /// receives the restored data length as its argument.
    /// </summary>
    private async void Confirm_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var restored = await _resume.RestoreSnapshotAsync(_snapshotId);
            if (restored is null)
                ResultText.Text = _loc.T("restore.notFound");
            else
                ResultText.Text = _loc.T("restore.success", restored.Data.Length);
        }
        catch (Exception ex) { ResultText.Text = "✗ " + ex.Message; }
    }
}
