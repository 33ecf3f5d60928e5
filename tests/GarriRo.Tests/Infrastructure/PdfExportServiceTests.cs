/*
 * Each test renders a document with PdfExportService and turns it back into per-page text with
 * ReadPages. Assertions then match newline-joined runs of that text, so the cells of one row
 * appear as, for example, "ID: 101\n999\n2\n3\n".
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using GarriRo.Domain.Entities;
using GarriRo.Infrastructure.Export;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// Builds PDFs from made-up data and reads them back with PDFsharp. Only the documents and paths
/// that do not format money are used: MoneyFormat reads hidden strings (ji.lc) in this build.
/// </summary>
public class PdfExportServiceTests
{
    [Fact]
    public void Leaderboard_flows_over_pages_with_every_row_once_and_the_header_on_each_page()
    {
        // Sixty rows force a page break. Points fall from 999 to 941, except in the last row,
        // whose 12.6 shows how a fractional value is printed.
        var entries = Enumerable.Range(1, 60).Select(i => new LeaderboardEntry
        {
            PlayerId = 100 + i, Rank = i, Points = i == 60 ? 12.6m : 1000 - i, Wins = 2, FinalTables = 3,
        });

        var pages = ReadPages(new PdfExportService().BuildLeaderboard("March 2026", entries));

        Assert.True(pages.Count > 1, $"60 rows should not fit one page, got {pages.Count}");
        // The header repeat is checked on every page, not only the first.
        Assert.All(pages, p => Assert.Contains("LEADERBOARD\nMarch 2026\n", p));
        Assert.All(pages, p => Assert.Contains("|   HARBOR GAMING GROUP\n", p));
        // Collecting IDs in page order and comparing them with 101..160 proves that no row is
        // lost, repeated or reordered across page breaks.
        var ids = pages.SelectMany(p => Regex.Matches(p, @"ID: (\d+)").Select(m => int.Parse(m.Groups[1].Value))).ToList();
        Assert.Equal(Enumerable.Range(101, 60), ids);
        // The first row has points 1000 - 1 = 999, then wins 2 and final tables 3, each in its own
        // text run.
        Assert.Contains("ID: 101\n999\n2\n3\n", pages[0]);
        // The last row's 12.6 points are printed rounded to 13.
        Assert.Contains("ID: 160\n13\n", pages[^1]);
    }

    [Fact]
    public void Results_without_payments_give_one_page_with_only_the_header_row()
    {
        // The logo path names a file that does not exist, so the document must still build without
        // a logo.
        var service = new PdfExportService { LogoPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png") };

        var pages = ReadPages(service.BuildTournamentResults("Sunday Deepstack", []));

        var page = Assert.Single(pages);
        Assert.Contains("TOURNAMENT RESULTS\nSunday Deepstack\n", page);
        Assert.Contains("RANK\nPLAYER ID\nCASH (€)\nBOUNTY (€)\nTOTAL (€)\n", page);
        // No "ID: " run means no data row was drawn under the header.
        Assert.DoesNotContain("ID: ", page);
    }

    /// <summary>
    /// Returns each page's text, one line per text-showing operator. PDFsharp writes glyph ids
    /// (Identity-H), so they are mapped back to characters through each font's ToUnicode CMap.
    /// </summary>
    private static List<string> ReadPages(byte[] pdf)
    {
        // The first four bytes must be the PDF file header before parsing is attempted.
        Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        using var doc = PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import);
        var pages = new List<string>();
        foreach (var page in doc.Pages)
        {
            var fonts = page.Resources.Elements.GetDictionary("/Font")!;
            // Maps are keyed by the resource name that a Tf operator refers to, so a later font
            // switch can pick the right one.
            var maps = fonts.Elements.Keys.ToDictionary(k => k, k => ToUnicode(fonts.Elements.GetDictionary(k)!));
            // A page may hold several content streams, which are joined in order. Latin-1 maps
            // each byte to one char, so the operators come through as text unchanged.
            var content = string.Concat(page.Contents.Elements
                .Select(e => ((PdfSharp.Pdf.Advanced.PdfReference)e).Value)
                .Cast<PdfDictionary>()
                .Select(d => Encoding.Latin1.GetString(d.Stream.UnfilteredValue)));
            var text = new StringBuilder();
            Dictionary<int, char>? font = null;
            // The alternation matches either a font selection (group 1) or a hex string shown with
            // Tj (group 2). Matches are handled in stream order, so each string is decoded with
            // the font selected last.
            foreach (Match m in Regex.Matches(content, @"(/\w+) [\d.]+ Tf|<([0-9A-F\s]*)> Tj"))
            {
                if (m.Groups[1].Success) { font = maps[m.Groups[1].Value]; continue; }
                var hex = Regex.Replace(m.Groups[2].Value, @"\s", "");
                // Identity-H strings use two bytes per glyph, so every four hex digits form one
                // glyph id; "00250026" decodes as glyphs 0x25 and 0x26.
                for (var i = 0; i < hex.Length; i += 4)
                    text.Append(font![int.Parse(hex.AsSpan(i, 4), NumberStyles.HexNumber)]);
                text.Append('\n');
            }
            pages.Add(text.ToString());
        }
        return pages;
    }

    private static Dictionary<int, char> ToUnicode(PdfDictionary font)
    {
        var cmap = Encoding.Latin1.GetString(font.Elements.GetDictionary("/ToUnicode")!.Stream.UnfilteredValue);
        var map = new Dictionary<int, char>();
        // Only range entries of three four-digit groups are read: start, end and first character.
        // For <0003><0005><0041>, glyphs 3, 4 and 5 map to 'A', 'B' and 'C'.
        foreach (Match m in Regex.Matches(cmap, @"<([0-9A-F]{4})><([0-9A-F]{4})><([0-9A-F]{4})>"))
        {
            int Hex(int g) => int.Parse(m.Groups[g].Value, NumberStyles.HexNumber);
            for (var gid = Hex(1); gid <= Hex(2); gid++)
                map[gid] = (char)(Hex(3) + gid - Hex(1));
        }
        return map;
    }
}
