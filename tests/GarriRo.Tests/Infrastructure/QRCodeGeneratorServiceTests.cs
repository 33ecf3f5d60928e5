using System.Buffers.Binary;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GarriRo.Infrastructure.Network;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// The QR PNG is read back with a small PNG reader (chunks, IHDR, zlib-compressed scanlines,
/// palette), and the companion URLs are checked against the machine's LAN address.
/// </summary>
public class QRCodeGeneratorServiceTests
{
    private static readonly byte[] PngSignature = [0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A];

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(10)]
    public void GeneratePngBytes_short_text_is_a_png_of_version_1_size(int pixelsPerModule)
    {
        var png = new QRCodeGeneratorService().GeneratePngBytes("hello", pixelsPerModule);

        var image = PngImage.Decode(png);

        // "hello" fits a version 1 symbol (21 × 21 modules) at level M; the quiet zone adds four
        // modules on each side.
        const int modules = 21 + 2 * 4;
        Assert.Equal(modules * pixelsPerModule, image.Width);
        Assert.Equal(modules * pixelsPerModule, image.Height);
    }

    [Fact]
    public void GeneratePngBytes_default_is_ten_pixels_per_module_with_light_quiet_zone_and_dark_finder()
    {
        var png = new QRCodeGeneratorService().GeneratePngBytes("hello");

        var image = PngImage.Decode(png);

        Assert.Equal(290, image.Width);
        // The corner is quiet zone (light); module (4, 4) is the top-left corner of the finder
        // pattern (dark); module (5, 5) is inside the finder's light ring.
        Assert.True(image.IsLight(0, 0));
        Assert.False(image.IsLight(4 * 10 + 5, 4 * 10 + 5));
        Assert.True(image.IsLight(5 * 10 + 5, 5 * 10 + 5));
        Assert.False(image.IsLight(6 * 10 + 5, 6 * 10 + 5));
    }

    [Fact]
    public void GeneratePngBytes_longer_text_gives_a_larger_symbol()
    {
        var service = new QRCodeGeneratorService();
        var small = PngImage.Decode(service.GeneratePngBytes("hello", 1));
        var large = PngImage.Decode(service.GeneratePngBytes(new string('x', 200), 1));

        Assert.True(large.Width > small.Width);
        // Every QR version is 17 + 4 × version modules wide, plus the 8-module quiet zone.
        Assert.Equal(0, (large.Width - 8 - 17) % 4);
    }

    [Fact]
    public void GeneratePngBytes_rejects_null_text_and_non_positive_module_size()
    {
        var service = new QRCodeGeneratorService();
        Assert.Throws<ArgumentNullException>(() => service.GeneratePngBytes(null!));
        Assert.Throws<ArgumentOutOfRangeException>(() => service.GeneratePngBytes("x", 0));
    }

    [Fact]
    public void GetLocalIp_is_a_non_loopback_ipv4_of_this_machine_or_the_loopback_fallback()
    {
        var ip = QRCodeGeneratorService.GetLocalIp();

        Assert.True(IPAddress.TryParse(ip, out var address));
        Assert.Equal(AddressFamily.InterNetwork, address!.AddressFamily);
        if (ip == QRCodeGeneratorService.LoopbackFallback) return;

        Assert.False(IPAddress.IsLoopback(address));
        var own = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Select(u => u.Address);
        Assert.Contains(address, own);
    }

    [Fact]
    public void Urls_carry_the_local_ip_the_port_and_the_page_path()
    {
        var service = new QRCodeGeneratorService();
        var ip = QRCodeGeneratorService.GetLocalIp();

        Assert.Equal($"http://{ip}:5050/player/", service.BuildPlayerUrl(5050));
        Assert.Equal($"http://{ip}:8081/dealer/", service.BuildDealerUrl(8081));
        Assert.Equal($"http://{ip}:5051/", service.BuildCroupierUrl(5051));

        var player = new Uri(service.BuildPlayerUrl(6000) + "?t=12");
        Assert.Equal(ip, player.Host);
        Assert.Equal(6000, player.Port);
        Assert.Equal("/player/", player.AbsolutePath);
        Assert.Equal("?t=12", player.Query);
    }

    [Fact]
    public void A_url_round_trips_into_a_png()
    {
        var service = new QRCodeGeneratorService();
        var image = PngImage.Decode(service.GeneratePngBytes(service.BuildCroupierUrl(5050), 2));
        Assert.Equal(image.Width, image.Height);
        Assert.True(image.Width >= 29 * 2);
    }

    /// <summary>Minimal reader for non-interlaced greyscale, RGB(A) or palette PNGs.</summary>
    private sealed class PngImage
    {
        public int Width { get; private init; }
        public int Height { get; private init; }
        private int BitDepth { get; init; }
        private int ColorType { get; init; }
        private byte[][] Rows { get; init; } = [];
        private byte[]? Palette { get; init; }

        public static PngImage Decode(byte[] png)
        {
            Assert.True(png.Length > PngSignature.Length + 25, "PNG too short");
            Assert.Equal(PngSignature, png[..8]);

            int pos = 8;
            int width = 0, height = 0, bitDepth = 0, colorType = 0;
            byte[]? palette = null;
            using var idat = new MemoryStream();
            var chunkTypes = new List<string>();
            while (pos < png.Length)
            {
                var length = (int)BinaryPrimitives.ReadUInt32BigEndian(png.AsSpan(pos, 4));
                var type = Encoding.ASCII.GetString(png, pos + 4, 4);
                var data = png.AsSpan(pos + 8, length);
                chunkTypes.Add(type);
                switch (type)
                {
                    case "IHDR":
                        Assert.Equal(13, length);
                        width = (int)BinaryPrimitives.ReadUInt32BigEndian(data[..4]);
                        height = (int)BinaryPrimitives.ReadUInt32BigEndian(data.Slice(4, 4));
                        bitDepth = data[8];
                        colorType = data[9];
                        Assert.Equal(0, data[10]); // compression: deflate
                        Assert.Equal(0, data[11]); // filter method 0
                        Assert.Equal(0, data[12]); // not interlaced
                        break;
                    case "PLTE":
                        palette = data.ToArray();
                        break;
                    case "IDAT":
                        idat.Write(data);
                        break;
                }
                pos += 12 + length; // length + type + data + CRC
            }

            Assert.Equal("IHDR", chunkTypes[0]);
            Assert.Equal("IEND", chunkTypes[^1]);
            Assert.Contains("IDAT", chunkTypes);

            var channels = colorType switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => throw new InvalidDataException("color type") };
            var bitsPerPixel = bitDepth * channels;
            var rowBytes = (width * bitsPerPixel + 7) / 8;
            var bpp = Math.Max(1, bitsPerPixel / 8);

            idat.Position = 0;
            using var z = new ZLibStream(idat, CompressionMode.Decompress);
            using var raw = new MemoryStream();
            z.CopyTo(raw);
            var bytes = raw.ToArray();
            Assert.Equal(height * (1 + rowBytes), bytes.Length);

            var rows = new byte[height][];
            var previous = new byte[rowBytes];
            for (int y = 0; y < height; y++)
            {
                var filter = bytes[y * (1 + rowBytes)];
                var row = bytes.AsSpan(y * (1 + rowBytes) + 1, rowBytes).ToArray();
                for (int i = 0; i < rowBytes; i++)
                {
                    int left = i >= bpp ? row[i - bpp] : 0;
                    int up = previous[i];
                    int upLeft = i >= bpp ? previous[i - bpp] : 0;
                    row[i] = filter switch
                    {
                        0 => row[i],
                        1 => (byte)(row[i] + left),
                        2 => (byte)(row[i] + up),
                        3 => (byte)(row[i] + (left + up) / 2),
                        4 => (byte)(row[i] + Paeth(left, up, upLeft)),
                        _ => throw new InvalidDataException($"filter {filter}"),
                    };
                }
                rows[y] = row;
                previous = row;
            }

            return new PngImage
            {
                Width = width, Height = height, BitDepth = bitDepth, ColorType = colorType,
                Rows = rows, Palette = palette,
            };
        }

        /// <summary>True when the pixel's first sample (grey, red or palette red) is above mid-level.</summary>
        public bool IsLight(int x, int y)
        {
            var row = Rows[y];
            int sample;
            if (BitDepth < 8)
            {
                var bitIndex = x * BitDepth;
                var value = (row[bitIndex / 8] >> (8 - BitDepth - bitIndex % 8)) & ((1 << BitDepth) - 1);
                sample = ColorType == 3 ? Palette![value * 3] : value * 255 / ((1 << BitDepth) - 1);
            }
            else
            {
                var channels = ColorType switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, _ => 4 };
                var first = row[x * channels * (BitDepth / 8)];
                sample = ColorType == 3 ? Palette![first * 3] : first;
            }
            return sample > 127;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }
}
