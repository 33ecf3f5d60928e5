/*
 * One test generates a QR PNG and reads its size from the IHDR header bytes. The others compare
 * GetLocalIp and the URL builders with the machine's own network interfaces. Results depend on the
 * network of the machine running the tests, so the assertions accept any qualifying address.
 */
using System.Buffers.Binary;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using GarriRo.Infrastructure.Network;

namespace GarriRo.Tests.Infrastructure;

/// <summary>The companion URLs are checked against the machine's LAN address, and their QR PNG by its header.</summary>
public class QRCodeGeneratorServiceTests
{
    /// <summary>
    /// This is compared with the first eight bytes of the output.
    /// </summary>
    private static readonly byte[] PngSignature = [0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A];

    [Fact]
    public void The_player_url_becomes_a_square_png_of_whole_modules_at_the_size_the_settings_show()
    {
        var service = new QRCodeGeneratorService();
        // The last argument sets 10 pixels per module.
        var png = service.GeneratePngBytes(service.BuildPlayerUrl(5050), 10);

        Assert.Equal(PngSignature, png[..8]);
        // After the signature come the IHDR chunk's 4-byte length and its type. The type therefore
        // sits at offset 12, and the big-endian width and height sit at 16 and 20.
        Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
        var width = (int)BinaryPrimitives.ReadUInt32BigEndian(png.AsSpan(16, 4));
        var height = (int)BinaryPrimitives.ReadUInt32BigEndian(png.AsSpan(20, 4));
        Assert.Equal(width, height);
        // Ten pixels per module; every QR version is 17 + 4 × version modules wide, plus the 8-module quiet zone.
        Assert.Equal(0, width % 10);
        // A version 1 code is 21 modules plus 8 of quiet zone, which makes 29 modules or 290
        // pixels. Then 290 / 10 - 8 - 17 = 4, which is divisible by 4.
        Assert.Equal(0, (width / 10 - 8 - 17) % 4);
    }

    [Fact]
    public void GetLocalIp_is_an_ipv4_of_an_up_interface_and_the_fallback_only_when_there_is_none()
    {
        // This builds the set the result must come from: up interfaces other than loopback and
        // tunnel, and their non-loopback IPv4 addresses.
        var own = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType is not (NetworkInterfaceType.Loopback or NetworkInterfaceType.Tunnel))
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Select(u => u.Address)
            .Where(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))
            .Select(a => a.ToString())
            .ToList();

        var ip = QRCodeGeneratorService.GetLocalIp();

        // With no such address, only the fallback is accepted.
        if (own.Count == 0)
            Assert.Equal(QRCodeGeneratorService.LoopbackFallback, ip);
        else
            Assert.Contains(ip, own);
    }

    [Fact]
    public void Urls_carry_the_local_ip_the_port_and_the_page_path()
    {
        var service = new QRCodeGeneratorService();
        var ip = QRCodeGeneratorService.GetLocalIp();

        // Player and dealer pages get a path with a trailing slash, while the croupier URL is the
        // bare root.
        Assert.Equal($"http://{ip}:5050/player/", service.BuildPlayerUrl(5050));
        Assert.Equal($"http://{ip}:8081/dealer/", service.BuildDealerUrl(8081));
        Assert.Equal($"http://{ip}:5051/", service.BuildCroupierUrl(5051));
    }
}
