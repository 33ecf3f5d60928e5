/*
 * Lets the user edit the shared BackupSettings object resolved from the service provider. The
 * constructor copies its values into the controls, and Save copies the controls back into that
 * same object before a scoped BackupConfigService is asked to persist. The Google Drive option is
 * forced off and disabled when an entitlement service is registered and reports that cloud backup
 * is not licensed. Because Save writes into the object before persisting, a failed save still
 * leaves the new values in memory.
 */
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Licensing;
using GarriRo.Application.Services;
using GarriRo.Infrastructure.Storage;
using GarriRo.Presentation.Licensing;
using GarriRo.Presentation.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarriRo.Presentation.Views
{
    public partial class BackupSettingsView : UserControl
    {
        private readonly BackupSettings _settings;
        private readonly ILocalizationService _loc;

        public BackupSettingsView()
        {
            InitializeComponent();
            _settings = App.ServiceProvider.GetRequiredService<BackupSettings>();
            _loc      = App.ServiceProvider.GetRequiredService<ILocalizationService>();

            LocalEnabled.IsChecked     = _settings.EnableLocalBackup;
            LocalFolderTextBox.Text    = _settings.LocalBackupFolder;
            DriveEnabled.IsChecked     = _settings.EnableDriveBackup;
            AutoOnEnd.IsChecked        = _settings.AutoBackupOnTournamentEnd;
            IntervalTextBox.Text       = _settings.IntervalMinutes.ToString();

            // Sauvegarde Cloud (Google Drive) soumise à licence.
            var ent = App.ServiceProvider?.GetService<IEntitlementService>();
            // With no entitlement service registered, the drive option stays as loaded and
            // editable. When locked, the unchecked box makes Save store EnableDriveBackup as
            // false.
            if (ent is not null && !ent.Has(Feature.CloudBackup))
            {
                DriveEnabled.IsChecked = false;
                DriveEnabled.IsEnabled = false;
                DriveLockHint.Text = FeatureGuard.LockBadge(Feature.CloudBackup);
                DriveLockHint.Visibility = Visibility.Visible;
            }
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new Microsoft.Win32.OpenFolderDialog();
            if (dlg.ShowDialog() == true)
                LocalFolderTextBox.Text = dlg.FolderName;
        }

        private async void Save_Click(object sender, RoutedEventArgs e)
        {
            _settings.EnableLocalBackup          = LocalEnabled.IsChecked == true;
            _settings.LocalBackupFolder          = LocalFolderTextBox.Text;
            _settings.EnableDriveBackup          = DriveEnabled.IsChecked == true;
            _settings.AutoBackupOnTournamentEnd  = AutoOnEnd.IsChecked == true;
            // Text that does not parse as an int, such as "abc" or "", keeps the previous
            // interval. Any parsable value, including "0" or "-5", is stored as is.
            if (int.TryParse(IntervalTextBox.Text, out int min))
                _settings.IntervalMinutes = min;

            try
            {
                // The scope, and any scoped services resolved from it, are disposed when the try
                // block ends.
                using var scope = App.ServiceProvider.CreateScope(); // require access to config service
                var cfgService = scope.ServiceProvider.GetRequiredService<BackupConfigService>();
                await cfgService.SaveAsync();
                StatusText.Text = _loc.T("backup.saved");
            }
            catch (Exception ex)
            {
                // A failed save only shows the exception message in the status text; the settings
                // keep the values just copied in.
                StatusText.Text = _loc.T("backup.saveFailed", ex.Message);
            }
        }
    }
}
