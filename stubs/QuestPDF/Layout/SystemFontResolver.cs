// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using System.Collections.Concurrent;
using System.Text;
using PdfSharp.Fonts;

namespace QuestPDF.Layout;

/// <summary>
/// Finds TrueType fonts installed on the machine for PDFsharp. Fonts are indexed by the family
/// name and bold/italic flags read from each file. A family that is not installed falls back to a
/// similar one: a monospace family (such as Consolas) to DejaVu Sans Mono, Liberation Mono or
/// Courier New; any other to Arial, Liberation Sans or DejaVu Sans; and, as a last resort, to any
/// installed family.
/// </summary>
internal sealed class SystemFontResolver : IFontResolver
{
    /// <summary>The family used for text with no family set.</summary>
    public const string DefaultFamily = "Arial";

    private static readonly string[] MonospaceFallbacks =
        ["Consolas", "DejaVu Sans Mono", "Liberation Mono", "Courier New", "Noto Sans Mono", "FreeMono"];

    private static readonly string[] SansFallbacks =
        [DefaultFamily, "Liberation Sans", "DejaVu Sans", "Noto Sans", "Segoe UI", "FreeSans"];

    private static readonly object Gate = new();
    private static SystemFontResolver? _instance;

    private readonly Lazy<Dictionary<string, List<Face>>> _families = new(Scan);
    private readonly ConcurrentDictionary<string, byte[]> _files = new();

    /// <summary>Installs this resolver in PDFsharp unless the application has already set one.</summary>
    public static void EnsureInstalled()
    {
        lock (Gate)
        {
            if (GlobalFontSettings.FontResolver is null)
                GlobalFontSettings.FontResolver = _instance ??= new SystemFontResolver();
        }
    }

    public FontResolverInfo? ResolveTypeface(string familyName, bool isBold, bool isItalic)
    {
        var faces = FindFamily(familyName)
            ?? throw new InvalidOperationException(
                "No TrueType font was found on this machine (searched: " + string.Join(", ", FontFolders()) + ").");

        var face = faces
            .OrderBy(f => (f.Bold != isBold ? 2 : 0) + (f.Italic != isItalic ? 1 : 0))
            .ThenBy(f => Path.GetFileName(f.Path).Length)
            .ThenBy(f => f.Path, StringComparer.Ordinal)
            .First();
        return new FontResolverInfo(face.Path, false, isItalic && !face.Italic);
    }

    public byte[]? GetFont(string faceName) => _files.GetOrAdd(faceName, File.ReadAllBytes);

    private List<Face>? FindFamily(string familyName)
    {
        var families = _families.Value;
        if (families.TryGetValue(familyName, out var exact))
            return exact;

        var monospace = familyName.Equals("Consolas", StringComparison.OrdinalIgnoreCase)
            || familyName.Contains("mono", StringComparison.OrdinalIgnoreCase)
            || familyName.Contains("courier", StringComparison.OrdinalIgnoreCase);
        foreach (var name in monospace ? MonospaceFallbacks.Concat(SansFallbacks) : SansFallbacks)
        {
            if (families.TryGetValue(name, out var faces))
                return faces;
        }
        return families.OrderBy(f => f.Key, StringComparer.OrdinalIgnoreCase).Select(f => f.Value).FirstOrDefault();
    }

    private static IEnumerable<string> FontFolders()
    {
        var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        if (OperatingSystem.IsWindows())
        {
            yield return Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            yield return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Microsoft", "Windows", "Fonts");
        }
        else
        {
            yield return "/usr/share/fonts";
            yield return "/usr/local/share/fonts";
            yield return Path.Combine(home, ".fonts");
            yield return Path.Combine(home, ".local", "share", "fonts");
        }
    }

    private static Dictionary<string, List<Face>> Scan()
    {
        var families = new Dictionary<string, List<Face>>(StringComparer.OrdinalIgnoreCase);
        var options = new EnumerationOptions
        {
            RecurseSubdirectories = true,
            MatchCasing = MatchCasing.CaseInsensitive,
            IgnoreInaccessible = true,
        };
        foreach (var folder in FontFolders().Where(Directory.Exists))
        {
            // Only .ttf files are scanned, and ReadFace keeps just those with glyf outlines, so
            // .otf and .ttc fonts are never found by this stub; the QuestPDF library itself also
            // loads OpenType (.otf) fonts.
            foreach (var path in Directory.EnumerateFiles(folder, "*.ttf", options))
            {
                if (ReadFace(path) is not { } face)
                    continue;
                if (!families.TryGetValue(face.Family, out var faces))
                    families[face.Family] = faces = [];
                faces.Add(face);
            }
        }
        return families;
    }

    /// <summary>Reads the family name (name ID 1) and the bold/italic bits (head.macStyle) of a TrueType file.</summary>
    private static Face? ReadFace(string path)
    {
        try
        {
            using var reader = new BinaryReader(File.OpenRead(path));
            var version = U32(reader);
            if (version != 0x00010000 && version != 0x74727565) // TrueType outlines only ('true' is the old Apple tag)
                return null;

            var tableCount = U16(reader);
            reader.BaseStream.Seek(6, SeekOrigin.Current);
            var tables = new Dictionary<string, uint>();
            for (var i = 0; i < tableCount; i++)
            {
                var tag = Encoding.ASCII.GetString(reader.ReadBytes(4));
                U32(reader); // checksum
                var offset = U32(reader);
                U32(reader); // length
                tables[tag] = offset;
            }
            if (!tables.ContainsKey("glyf") || !tables.TryGetValue("head", out var head) || !tables.TryGetValue("name", out var name))
                return null;

            reader.BaseStream.Seek(head + 44, SeekOrigin.Begin);
            var macStyle = U16(reader);

            var family = ReadFamilyName(reader, name);
            return string.IsNullOrWhiteSpace(family) ? null : new Face(family, path, (macStyle & 1) != 0, (macStyle & 2) != 0);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or EndOfStreamException)
        {
            return null;
        }
    }

    private static string? ReadFamilyName(BinaryReader reader, uint table)
    {
        reader.BaseStream.Seek(table + 2, SeekOrigin.Begin);
        var count = U16(reader);
        var strings = table + U16(reader);
        string? windows = null, english = null, mac = null;
        for (var i = 0; i < count; i++)
        {
            reader.BaseStream.Seek(table + 6 + i * 12, SeekOrigin.Begin);
            var platform = U16(reader);
            var encoding = U16(reader);
            var language = U16(reader);
            var nameId = U16(reader);
            var length = U16(reader);
            var offset = U16(reader);
            if (nameId != 1)
                continue;

            reader.BaseStream.Seek(strings + offset, SeekOrigin.Begin);
            var bytes = reader.ReadBytes(length);
            if (platform == 3 && (encoding == 1 || encoding == 0))
            {
                var text = Encoding.BigEndianUnicode.GetString(bytes);
                windows ??= text;
                if (language == 0x409)
                    english ??= text;
            }
            else if (platform == 1 && encoding == 0)
            {
                mac ??= Encoding.Latin1.GetString(bytes);
            }
        }
        return english ?? windows ?? mac;
    }

    private static ushort U16(BinaryReader reader)
    {
        var b = reader.ReadBytes(2);
        if (b.Length < 2) throw new EndOfStreamException();
        return (ushort)((b[0] << 8) | b[1]);
    }

    private static uint U32(BinaryReader reader)
    {
        var b = reader.ReadBytes(4);
        if (b.Length < 4) throw new EndOfStreamException();
        return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
    }

    private sealed record Face(string Family, string Path, bool Bold, bool Italic);
}
