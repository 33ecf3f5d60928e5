/*
 * Shows the player and dealer URLs of the embedded web server as text and as QR code images, along
 * with whether the server is running. The server and tournament context are optional services.
 * Without them, a fallback port is used and no tournament id is added. The codes are rebuilt on
 * load, on the refresh button, and when the localization proxy reports a language or indexer
 * change. That subscription is dropped on unload.
 */
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Infrastructure.Network;
using GarriRo.Presentation.Services;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.Views;

public partial class QRCodeDisplayView : UserControl
{
    private readonly QRCodeGeneratorService _qr = new();
    private readonly EmbeddedWebServer? _server;
    private readonly ActiveTournamentContext? _ctx;
    private readonly ILocalizationService _loc;

    public QRCodeDisplayView()
    {
        InitializeComponent();
        _server = App.ServiceProvider?.GetService<EmbeddedWebServer>();
        _ctx = App.ServiceProvider?.GetService<ActiveTournamentContext>();
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();

        Loaded += (_, _) => RefreshQrCodes();
        Unloaded += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name raised for an indexer change. The rebuild is queued on the
        // dispatcher rather than run inline.
        if (e.PropertyName == "Item[]" || e.PropertyName == "Language")
            Dispatcher.BeginInvoke(new Action(RefreshQrCodes));
    }

    private void Refresh_Click(object sender, System.Windows.RoutedEventArgs e) => RefreshQrCodes();

    private void RefreshQrCodes()
    {
        // Without a resolved server, port 5050 is used so that the URLs still render.
        int port = _server?.Options.Port ?? 5050;
        if (_server?.IsRunning == true)
        {
            ServerStatusText.Text = _loc.T("qr.server.running", port);
            ServerStatusText.Foreground = ThemeBrushes.SuccessText;
        }
        else
        {
            ServerStatusText.Text = _loc.T("qr.server.stopped");
            ServerStatusText.Foreground = ThemeBrushes.DangerText;
        }

        string playerUrl = _qr.BuildPlayerUrl(port);
        // Only the player link carries the active tournament id, as the t query parameter.
        if (_ctx?.CurrentId is { } tId)
        {
            playerUrl += $"?t={tId}";
        }

        string dealerUrl = _qr.BuildDealerUrl(port);

        PlayerUrlText.Text = playerUrl;
        DealerUrlText.Text = dealerUrl;
        PlayerQrImage.Source = ToImage(_qr.GeneratePngBytes(playerUrl));
        DealerQrImage.Source = ToImage(_qr.GeneratePngBytes(dealerUrl));
    }

    private static BitmapImage ToImage(byte[] png)
    {
        var bmpImage = new BitmapImage();
        using var mem = new MemoryStream(png);

        bmpImage.BeginInit();
        // OnLoad decodes the image during EndInit, so the stream can be disposed when the method
        // returns. Freeze makes the bitmap read-only.
        bmpImage.CacheOption = BitmapCacheOption.OnLoad;
        bmpImage.StreamSource = mem;
        bmpImage.EndInit();
        bmpImage.Freeze();

        return bmpImage;
    }
}
