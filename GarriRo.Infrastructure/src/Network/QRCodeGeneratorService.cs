using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using QRCoder;

namespace GarriRo.Infrastructure.Network;

/// <summary>
/// Builds the LAN addresses of the companion web app served by <see cref="EmbeddedWebServer"/>
/// and renders them (or any text) as QR code PNG images.
/// </summary>
/// <remarks>
/// The embedded server serves one static web app (<c>wwwroot/croupier-web</c>) at the site root,
/// with <c>index.html</c> as the default document of every folder. The player PWA and the dealer
/// page are its <c>player/</c> and <c>dealer/</c> folders (the addresses NetworkSettingsView shows);
/// the croupier app is the root itself, where the PIN sign-in and the <c>/api/croupier/*</c> calls
/// live. The URLs are <c>http://&lt;LAN IP&gt;:&lt;port&gt;/&lt;path&gt;</c>, so a phone on the
/// same network can open them; callers may append a query such as <c>?t=12</c>.
/// </remarks>
public class QRCodeGeneratorService
{
    /// <summary>Path of the player PWA below the site root.</summary>
    public const string PlayerPath = "player/";

    /// <summary>Path of the dealer page below the site root.</summary>
    public const string DealerPath = "dealer/";

    /// <summary>Path of the croupier app: the site root.</summary>
    public const string CroupierPath = "";

    /// <summary>Pixels per QR module when the caller gives none.</summary>
    public const int DefaultPixelsPerModule = 10;

    /// <summary>Address used when the machine has no usable network interface.</summary>
    public const string LoopbackFallback = "127.0.0.1";

    /// <summary><c>http://&lt;LAN IP&gt;:&lt;port&gt;/player/</c>.</summary>
    public string BuildPlayerUrl(int port) => BuildUrl(port, PlayerPath);

    /// <summary><c>http://&lt;LAN IP&gt;:&lt;port&gt;/dealer/</c>.</summary>
    public string BuildDealerUrl(int port) => BuildUrl(port, DealerPath);

    /// <summary><c>http://&lt;LAN IP&gt;:&lt;port&gt;/</c>.</summary>
    public string BuildCroupierUrl(int port) => BuildUrl(port, CroupierPath);

    /// <summary>
    /// Encodes <paramref name="text"/> as a QR code (error correction level M, with the standard
    /// four-module quiet zone) and returns it as PNG file bytes. The image is square, with a side
    /// of <c>(modules + 8) × pixelsPerModule</c> pixels.
    /// </summary>
    public byte[] GeneratePngBytes(string text, int pixelsPerModule = DefaultPixelsPerModule)
    {
        using var generator = new QRCodeGenerator();
        using var data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.M);
        var png = new PngByteQRCode(data);
        return png.GetGraphic(pixelsPerModule);
    }

    /// <summary>
    /// The machine's LAN IPv4 address: the first IPv4 unicast address of an interface that is up
    /// and is not a loopback or tunnel interface. Returns <c>127.0.0.1</c> when none is found.
    /// </summary>
    public static string GetLocalIp()
    {
        try
        {
            var address = NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus == OperationalStatus.Up
                    && nic.NetworkInterfaceType is not (NetworkInterfaceType.Loopback or NetworkInterfaceType.Tunnel))
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .Select(u => u.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            return address?.ToString() ?? LoopbackFallback;
        }
        catch (NetworkInformationException)
        {
            return LoopbackFallback;
        }
        catch (PlatformNotSupportedException)
        {
            return LoopbackFallback;
        }
    }

    private static string BuildUrl(int port, string path) => $"http://{GetLocalIp()}:{port}/{path}";
}
