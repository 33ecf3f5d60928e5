/*
 * Settings view for a Google Drive connection. It shows the current credentials path and folder
 * Id, saves edits and authenticates on Connect, and uploads a small text file on Test to check the
 * link. The settings and the Drive service are resolved from the application's root provider,
 * while the backup config service comes from a new scope for each save. Results and errors both go
 * to the status text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Infrastructure.Storage;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class GoogleDriveSetupView : UserControl
{
    private readonly GoogleDriveSettings _settings;
    private readonly GoogleDriveService _service;
    private readonly ILocalizationService _loc;

    public GoogleDriveSetupView()
    {
        InitializeComponent();
        var sp = App.ServiceProvider;
        _settings = sp.GetRequiredService<GoogleDriveSettings>();
        _service = sp.GetRequiredService<GoogleDriveService>();
        _loc = sp.GetRequiredService<ILocalizationService>();

        CredentialsPathTextBox.Text = _settings.CredentialsJsonPath;
        // A null folder Id shows as an empty box; Connect turns a blank box back into null.
        FolderIdTextBox.Text = _settings.FolderId ?? "";

        // Subscribing on Loaded and unsubscribing on Unloaded limits the static proxy's reference
        // to the time the view is in the visual tree.
        Loaded += (_, _) => LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // No dynamic strings in this view.
    }

    private async void Connect_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The edited values are copied into the settings object first, so the save that
            // follows stores them; authentication starts only after the save completes.
            _settings.CredentialsJsonPath = CredentialsPathTextBox.Text;
            _settings.FolderId = string.IsNullOrWhiteSpace(FolderIdTextBox.Text) ? null : FolderIdTextBox.Text;
            // The config service is resolved from a new scope that is disposed as soon as the save
            // finishes.
            using (var scope = App.ServiceProvider.CreateScope())
            {
                var cfg = scope.ServiceProvider.GetRequiredService<BackupConfigService>();
                await cfg.SaveAsync();
            }
            await _service.AuthenticateAsync();
            StatusText.Text = _loc.T("drive.status.connected");
        }
        catch (Exception ex)
        {
            StatusText.Text = $"✗ {ex.Message}";
        }
    }

    private async void Test_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The content carries a round-trip UTC timestamp and the file name a UTC stamp to the
            // second, so tests run in different seconds upload files with different names.
            var bytes = System.Text.Encoding.UTF8.GetBytes("GarriRo test upload — " + DateTime.UtcNow.ToString("o"));
            var link = await _service.UploadAsync(bytes, $"garriro-test-{DateTime.UtcNow:yyyyMMddHHmmss}.txt", "text/plain");
            // The returned link is passed as the argument of the localized success message.
            StatusText.Text = _loc.T("drive.status.uploadOk", link);
        }
        catch (Exception ex)
        {
            StatusText.Text = $"✗ {ex.Message}";
        }
    }
}
