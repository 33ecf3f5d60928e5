/*
 * Settings page for companion web access: shows the current PIN, a QR code for the embedded
 * server, the active session count, and auto-lock and throttle options. Saved options are read
 * once on Loaded and pushed into PinService, while _initializing keeps the toggle and text
 * handlers from writing the values back as they are filled in. Each later edit is saved through
 * ISettingsService, with save failures ignored, and then applied live: auto-lock sets the session
 * lifetime in SessionStore and throttle sets the PIN attempt limit. Rotating the PIN or the panic
 * action changes PinService and SessionStore, then refreshes the displays from them.
 */
using System.Globalization;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Licensing;
using GarriRo.Application.Services;
using GarriRo.Infrastructure.Network;
using GarriRo.Infrastructure.Network.Auth;
using GarriRo.Presentation.Licensing;
using GarriRo.Presentation.Services;
using System.Windows;
using System.Windows.Controls;

namespace GarriRo.Presentation.Views;

public partial class CompanionSettingsView : UserControl
{
    /// <summary>
    /// Keys under which the options are stored in ISettingsService; the passed defaults apply when
    /// a key has no stored value.
    /// </summary>
    private const string KeyAutoLockEnabled = "companion.autoLock.enabled";
    private const string KeyAutoLockMinutes = "companion.autoLock.minutes";
    private const string KeyThrottleEnabled = "companion.throttle.enabled";
    private const string KeyThrottlePerMin = "companion.throttle.perMin";
    private const int DefaultAutoLockMinutes = 5;
    private const int DefaultThrottlePerMin = 5;

    private readonly PinService _pin;
    private readonly SessionStore _sessions;
    private readonly ISettingsService _settings;
    private readonly ILocalizationService _loc;
    private readonly IDialogService _dialogs;
    private readonly EmbeddedWebServer _server;
    private readonly IEntitlementService? _entitlements;
    private readonly QRCodeGeneratorService _qr = new();
    /// <summary>
    /// True until OnLoaded finishes, including when loading throws; every change handler returns
    /// early while it is set.
    /// </summary>
    private bool _initializing = true;

    public CompanionSettingsView()
    {
        InitializeComponent();
        _pin = App.ServiceProvider.GetRequiredService<PinService>();
        _sessions = App.ServiceProvider.GetRequiredService<SessionStore>();
        _settings = App.ServiceProvider.GetRequiredService<ISettingsService>();
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        _dialogs = App.ServiceProvider.GetRequiredService<IDialogService>();
        _server = App.ServiceProvider.GetRequiredService<EmbeddedWebServer>();
        _entitlements = App.ServiceProvider?.GetService<IEntitlementService>();

        Loaded += OnLoaded;
    }

    private async void OnLoaded(object sender, RoutedEventArgs e)
    {
        try
        {
            var autoLockEnabled = await _settings.GetAsync<bool>(KeyAutoLockEnabled, false);
            var autoLockMin = await _settings.GetAsync<int>(KeyAutoLockMinutes, DefaultAutoLockMinutes);
            var throttleEnabled = await _settings.GetAsync<bool>(KeyThrottleEnabled, true);
            var throttlePerMin = await _settings.GetAsync<int>(KeyThrottlePerMin, DefaultThrottlePerMin);

            AutoLockToggle.IsChecked = autoLockEnabled;
            AutoLockMinutes.Text = autoLockMin.ToString(CultureInfo.InvariantCulture);
            ThrottleToggle.IsChecked = throttleEnabled;
            ThrottlePerMin.Text = throttlePerMin.ToString(CultureInfo.InvariantCulture);

            // A disabled throttle is written as zero attempts per minute; ApplyThrottleToService
            // uses the same rule.
            _pin.MaxAttemptsPerMinute = throttleEnabled ? throttlePerMin : 0;
        }
        catch
        {
        }
        finally
        {
            // Runs even when reading settings failed, so the page leaves initialization mode and
            // the PIN, session and QR displays are still filled.
            _initializing = false;
            RefreshPinDisplay();
            RefreshSessionsDisplay();
            RefreshQrCode();
        }
    }

    private void Rotate_Click(object sender, RoutedEventArgs e)
    {
        // The feature check applies only when an entitlement service is registered; a failed check
        // returns before the PIN changes.
        if (_entitlements != null && !FeatureGuard.Require(_entitlements, Feature.PwaDealer))
            return;
        _pin.Rotate();
        RefreshPinDisplay();
        RefreshQrCode();
        // A new PIN replaces any earlier panic message.
        PanicStatusText.Visibility = Visibility.Collapsed;
    }

    private void RefreshQrCode()
    {
        // The QR code is hidden while the server is stopped or no PIN exists, and also when
        // building the URL or image throws.
        if (!_server.IsRunning || !_pin.HasPin)
        {
            QrBorder.Visibility = Visibility.Collapsed;
            return;
        }

        try
        {
            var url = _qr.BuildCroupierUrl(_server.Options.Port);
            var png = _qr.GeneratePngBytes(url, 8);
            CompanionQrImage.Source = ToImage(png);
            QrBorder.Visibility = Visibility.Visible;
        }
        catch
        {
            QrBorder.Visibility = Visibility.Collapsed;
        }
    }

    private static System.Windows.Media.Imaging.BitmapImage ToImage(byte[] png)
    {
        var image = new System.Windows.Media.Imaging.BitmapImage();
        using var ms = new MemoryStream(png);
        image.BeginInit();
        // OnLoad decodes the whole stream during EndInit, so the MemoryStream can be disposed when
        // the method returns; Freeze makes the bitmap read-only and usable from other threads.
        image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
        image.StreamSource = ms;
        image.EndInit();
        image.Freeze();
        return image;
    }

    private void RefreshPinDisplay()
    {
        if (_pin.HasPin && _pin.Current is { } pin)
        {
            // A six-character PIN is split into two groups, so "123456" shows as "123 456"; other
            // lengths show unchanged.
            PinText.Text = pin.Length == 6
                ? pin[..3] + " " + pin[3..]
                : pin;
            PinHintText.Text = _loc.T("settings.companion.pin.hint");
            PinHintText.Foreground = ThemeBrushes.MutedText;
        }
        else
        {
            // Placeholder shown whenever HasPin is false or Current is null.
            PinText.Text = "— — — — — —";
            PinHintText.Text = _loc.T("settings.companion.pin.notGenerated");
            PinHintText.Foreground = ThemeBrushes.Gold;
        }
    }

    private void RefreshSessionsDisplay()
    {
        ActiveSessionsText.Text = _loc.T("settings.companion.activeSessions", _sessions.Count);
    }

    private async void AutoLockToggle_Changed(object sender, RoutedEventArgs e)
    {
        if (_initializing) return;
        try
        {
            await _settings.SetAsync(KeyAutoLockEnabled, AutoLockToggle.IsChecked ?? false);
        }
        catch
        {
        }
        // Applied even if saving failed, so the live session lifetime follows the toggle.
        ApplyAutoLockToSessions();
    }

    private async void AutoLockMinutes_LostFocus(object sender, RoutedEventArgs e)
    {
        if (_initializing) return;
        if (int.TryParse(AutoLockMinutes.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v))
        {
            // Kept between 0 and 30 minutes; typing 45 saves and shows 30.
            var clamped = Math.Clamp(v, 0, 30);
            AutoLockMinutes.Text = clamped.ToString(CultureInfo.InvariantCulture);
            try { await _settings.SetAsync(KeyAutoLockMinutes, clamped); } catch { }
            ApplyAutoLockToSessions();
        }
        else
        {
            // Unparsable text is reset to the default on screen but is neither saved nor applied.
            AutoLockMinutes.Text = DefaultAutoLockMinutes.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Auto-lock is the idle lifetime of a croupier session (the default when off); sessions
    /// already past it are dropped at once.
    /// </summary>
    private void ApplyAutoLockToSessions()
    {
        // Reads the text box rather than the stored setting; unparsable text falls back to 5
        // minutes.
        var minutes = DefaultAutoLockMinutes;
        if (int.TryParse(AutoLockMinutes.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v))
            minutes = Math.Clamp(v, 0, 30);
        _sessions.SessionTtl = AutoLockToggle.IsChecked == true ? TimeSpan.FromMinutes(minutes) : SessionStore.DefaultSessionTtl;
        _sessions.PurgeExpired();
        // Refreshed because purging may have lowered the session count.
        RefreshSessionsDisplay();
    }

    private async void ThrottleToggle_Changed(object sender, RoutedEventArgs e)
    {
        if (_initializing) return;
        var enabled = ThrottleToggle.IsChecked ?? false;
        try { await _settings.SetAsync(KeyThrottleEnabled, enabled); } catch { }
        ApplyThrottleToService();
    }

    private async void ThrottlePerMin_LostFocus(object sender, RoutedEventArgs e)
    {
        if (_initializing) return;
        if (int.TryParse(ThrottlePerMin.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v))
        {
            // Kept between 1 and 20 attempts per minute, so an enabled throttle never saves 0;
            // typing 50 becomes 20.
            var clamped = Math.Clamp(v, 1, 20);
            ThrottlePerMin.Text = clamped.ToString(CultureInfo.InvariantCulture);
            try { await _settings.SetAsync(KeyThrottlePerMin, clamped); } catch { }
            ApplyThrottleToService();
        }
        else
        {
            // As with auto-lock, unparsable text is reset to the default on screen without being
            // saved or applied.
            ThrottlePerMin.Text = DefaultThrottlePerMin.ToString(CultureInfo.InvariantCulture);
        }
    }

    private void ApplyThrottleToService()
    {
        // Reads both controls rather than the stored settings, falling back to 5 attempts on
        // unparsable text.
        var enabled = ThrottleToggle.IsChecked ?? false;
        var perMin = DefaultThrottlePerMin;
        if (int.TryParse(ThrottlePerMin.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v))
            perMin = Math.Clamp(v, 1, 20);
        _pin.MaxAttemptsPerMinute = enabled ? perMin : 0;
    }

    private void Panic_Click(object sender, RoutedEventArgs e)
    {
        var ok = _dialogs.ShowQuestion(_loc.T("settings.companion.panic.confirmTitle"), _loc.T("settings.companion.panic.confirm"));
        // Anything but an explicit yes, including a null result, cancels the panic action.
        if (ok != true) return;

        // RevokeAll's return value is the count reported in the status text; after the PIN is
        // invalidated, both displays are refreshed from the services' new state.
        var revoked = _sessions.RevokeAll();
        _pin.Invalidate();

        PanicStatusText.Text = _loc.T("settings.companion.panic.done", revoked);
        PanicStatusText.Visibility = Visibility.Visible;

        RefreshPinDisplay();
        RefreshSessionsDisplay();
    }
}
