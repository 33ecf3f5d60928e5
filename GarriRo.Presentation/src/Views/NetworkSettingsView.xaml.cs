/*
 * Runs the network settings tab: it starts and stops the embedded web server on a chosen port,
 * shows the player and dealer addresses with their QR codes, and edits the webhook notification
 * settings. UpdateStatus redraws the status text, URLs and QR images from the server's running
 * state. Start, stop, refresh and language changes all end by calling it. The webhook fields are
 * read from settings on the first Loaded only, and the save button writes every field back.
 */
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Licensing;
using GarriRo.Application.Services;
using GarriRo.Infrastructure.Network;
using GarriRo.Infrastructure.Notifications;
using GarriRo.Presentation.Licensing;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class NetworkSettingsView : UserControl
{
    private readonly EmbeddedWebServer _server;
    private readonly ActiveTournamentContext? _ctx;
    private readonly ILocalizationService _loc;
    private readonly IEntitlementService? _entitlements;
    private readonly QRCodeGeneratorService _qr = new();
    private bool _webhookLoaded;

    public NetworkSettingsView()
    {
        InitializeComponent();
        _server = App.ServiceProvider.GetRequiredService<EmbeddedWebServer>();
        _ctx = App.ServiceProvider?.GetService<ActiveTournamentContext>();
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        // Optional service: when none is registered, Start_Click skips the licence check.
        _entitlements = App.ServiceProvider?.GetService<IEntitlementService>();

        // The address comes from the QR helper and the port from the server's current options, so
        // the boxes show the saved port before any start.
        IpTextBox.Text = QRCodeGeneratorService.GetLocalIp();
        PortTextBox.Text = _server.Options.Port.ToString(CultureInfo.InvariantCulture);
        UpdateStatus();

        // The language handler is attached on Loaded and detached on Unloaded, so the view
        // receives language changes only while it is in the visual tree.
        Loaded += (_, _) => LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        // The webhook fields are read once, when the tab is first shown, so edits survive a tab switch.
        Loaded += async (_, _) =>
        {
            if (_webhookLoaded) return;
            // Set before the await so that a Loaded raised again while the read is still pending
            // does not start a second read.
            _webhookLoaded = true;
            await LoadWebhookAsync();
        };
    }

    /// <summary>
    /// Shows the keys WebhookNotifier reads, with its own defaults: enabled, and every event but
    /// the preview.
    /// </summary>
    private async Task LoadWebhookAsync()
    {
        try
        {
            var settings = App.ServiceProvider.GetRequiredService<ISettingsService>();
            WebhookUrlBox.Text = await settings.GetAsync(WebhookNotifier.KeyUrl) ?? "";
            WebhookEnabledCheck.IsChecked = await settings.GetAsync(WebhookNotifier.KeyEnabled, true);
            // A stored empty string is not null, so it checks no boxes instead of falling back to
            // the defaults. Entries are trimmed and blanks dropped, so "a, ,b" gives two entries.
            var events = (await settings.GetAsync(WebhookNotifier.KeyEvents)
                          ?? string.Join(",", WebhookNotifier.EventStarted, WebhookNotifier.EventFinalTable, WebhookNotifier.EventFinished))
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            // Each checkbox's Tag holds its event key, and it is matched against the stored list
            // ignoring case.
            foreach (var box in WebhookEventsPanel.Children.OfType<CheckBox>())
                box.IsChecked = events.Contains((string)box.Tag, StringComparer.OrdinalIgnoreCase);
            WebhookUsernameBox.Text = await settings.GetAsync(WebhookNotifier.KeyUsername) ?? "";
            WebhookAvatarUrlBox.Text = await settings.GetAsync(WebhookNotifier.KeyAvatarUrl) ?? "";
        }
        catch (Exception ex)
        {
            WebhookStatusText.Text = "✗ " + ex.Message;
        }
    }

    private async void SaveWebhook_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var settings = App.ServiceProvider.GetRequiredService<ISettingsService>();
            await settings.SetAsync(WebhookNotifier.KeyUrl, WebhookUrlBox.Text.Trim());
            // IsChecked is nullable, so an indeterminate box is saved as false.
            await settings.SetAsync(WebhookNotifier.KeyEnabled, WebhookEnabledCheck.IsChecked == true);
            // Only the Tags of checked boxes are joined. With none checked an empty string is
            // stored, and on reload that checks nothing.
            await settings.SetAsync(WebhookNotifier.KeyEvents, string.Join(",",
                WebhookEventsPanel.Children.OfType<CheckBox>().Where(b => b.IsChecked == true).Select(b => (string)b.Tag)));
            await settings.SetAsync(WebhookNotifier.KeyUsername, WebhookUsernameBox.Text.Trim());
            await settings.SetAsync(WebhookNotifier.KeyAvatarUrl, WebhookAvatarUrlBox.Text.Trim());
            WebhookStatusText.Text = _loc.T("settings.general.saved");
        }
        catch (Exception ex)
        {
            WebhookStatusText.Text = "✗ " + ex.Message;
        }
    }

    /// <summary>Republica el estado del servidor (mensajes y URLs) al cambiar el idioma.</summary>
    private void LocalizationProxy_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // "Item[]" is the indexer change notification. BeginInvoke queues the redraw on the view's
        // dispatcher, whichever thread raised the event.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(UpdateStatus);
    }

    private async void Start_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The licence check runs before the running check, so a running server still shows the
            // upsell when the entitlement is missing.
            if (_entitlements is not null && !_entitlements.Current.CanStartLocalServer)
            {
                FeatureGuard.ShowUpsell(Feature.LocalNetworkSync);
                return;
            }

            // Ya en marcha: no reconfiguramos (sólo se cambia el puerto con el servidor parado).
            if (_server.IsRunning)
            {
                UpdateStatus();
                return;
            }

            // The port must parse as an invariant integer in 1024–65535. For example " 8080 " is
            // accepted after trimming, while "80" or "abc" shows the port error and leaves the
            // options unchanged.
            if (!int.TryParse(PortTextBox.Text?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var port) || port is < 1024 or > 65535)
            {
                StatusText.Text = _loc.T("network.error.port");
                return;
            }
            // The port goes into the server options before starting. It is also persisted when a
            // settings service is available, so a failed start still keeps the new port.
            _server.Options.Port = port;
            var settings = App.ServiceProvider?.GetService<ISettingsService>();
            if (settings is not null) await settings.SetAsync(NetworkSettingKeys.ServerPort, port);

            await _server.StartAsync();
            UpdateStatus();
        }
        catch (Exception ex)
        {
            // Failures from saving the port or from StartAsync both end up here. The status text
            // is then not refreshed by UpdateStatus.
            StatusText.Text = _loc.T("network.error.start", ex.Message);
        }
    }

    private async void Stop_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Stopping a server that is not running does nothing and leaves the status text as it
            // is.
            if (!_server.IsRunning) return;
            await _server.StopAsync();
            UpdateStatus();
        }
        catch (Exception ex)
        {
            StatusText.Text = _loc.T("network.error.stop", ex.Message);
        }
    }

    private void RefreshQr_Click(object sender, RoutedEventArgs e) => UpdateStatus();

    private void UpdateStatus()
    {
        if (_server.IsRunning)
        {
            StatusText.Text = _loc.T("settings.network.status.running");
            StatusText.Foreground = ThemeBrushes.SuccessText;

            var baseUrl = $"http://{QRCodeGeneratorService.GetLocalIp()}:{_server.Options.Port}";
            UrlText.Text = $"{baseUrl}/player/  •  {baseUrl}/dealer/";

            QrPanel.Visibility = Visibility.Visible;
            RenderQrCodes();
        }
        else
        {
            StatusText.Text = _loc.T("settings.network.status.stopped");
            StatusText.Foreground = ThemeBrushes.MutedText;
            UrlText.Text = "";

            QrPanel.Visibility = Visibility.Collapsed;
        }
    }

    private void RenderQrCodes()
    {
        var port = _server.Options.Port;
        var playerUrl = _qr.BuildPlayerUrl(port);
        // Only the player URL carries the active tournament. With tournament 7 it gets "?t=7", and
        // without an active tournament it stays bare.
        if (_ctx?.CurrentId is int id) playerUrl += $"?t={id}";
        var dealerUrl = _qr.BuildDealerUrl(port);

        PlayerUrlText.Text = playerUrl;
        DealerUrlText.Text = dealerUrl;

        PlayerQrImage.Source = ToImage(_qr.GeneratePngBytes(playerUrl, QRCodeGeneratorService.DefaultPixelsPerModule));
        DealerQrImage.Source = ToImage(_qr.GeneratePngBytes(dealerUrl, QRCodeGeneratorService.DefaultPixelsPerModule));
    }

    private static BitmapImage ToImage(byte[] png)
    {
        var image = new BitmapImage();
        using (var mem = new MemoryStream(png))
        {
            image.BeginInit();
            // OnLoad decodes the whole image during EndInit, so the stream can be disposed when
            // the using block ends. Freeze makes the bitmap read-only and usable from other
            // threads.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = mem;
            image.EndInit();
            image.Freeze();
            return image;
        }
    }
}
