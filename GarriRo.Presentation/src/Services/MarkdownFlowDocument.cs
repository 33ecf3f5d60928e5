/*
 * Turns a small Markdown subset into WPF FlowDocument blocks: fenced code, whole-line images, dash
 * rules, four heading levels, quotes, bullet lists, pipe tables shown as monospaced rows, blank
 * spacers and plain paragraphs. ParseBlocks walks the lines with one shared index, and each branch
 * consumes one or more lines before continuing. InlineFromText then styles bold, italic, code,
 * links and emoji inside a block's text. Headings register slugged anchors in instance state.
 * In-document links ("#...") scroll to them through ScrollToAnchor, and a target not yet parsed is
 * kept pending until TryResolvePendingAnchor finds it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace GarriRo.Presentation.Services;

public sealed class MarkdownFlowDocument(string docsRoot)
{
    /// <summary>
    /// Base folder that relative image paths are combined with; rooted paths ignore it.
    /// </summary>
    private readonly string _docsRoot = docsRoot;
    /// <summary>
    /// Maps a slug to its heading block, ignoring case; the first heading with a given slug keeps
    /// it, and every parse starts from an empty map.
    /// </summary>
    private readonly Dictionary<string, Block> _anchors = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Slug asked for by a link before its heading was registered; only one is kept, so a later
    /// miss replaces it.
    /// </summary>
    private string? _pendingAnchor;

    /// <summary>
    /// The huge flexible column width keeps the page in a single column that fills the viewer
    /// instead of splitting into columns.
    /// </summary>
    public FlowDocument NewDocument() => new()
    {
        FontFamily = new FontFamily("Segoe UI"),
        FontSize = 16,
        Foreground = ThemeBrushes.Text,
        PagePadding = new Thickness(0),
        Background = Brushes.Transparent,
        ColumnWidth = double.MaxValue / 2,
        IsColumnWidthFlexible = true,
        ColumnGap = 0,
        ColumnRuleWidth = 0,
        TextAlignment = TextAlignment.Justify,
        IsOptimalParagraphEnabled = true,
        IsHyphenationEnabled = false
    };

    public FlowDocument Build(string md)
    {
        // Enumerating every block here also fills the anchor map, so "#" links resolve once Build
        // returns.
        var doc = NewDocument();
        foreach (var b in ParseBlocks(md)) doc.Blocks.Add(b);
        return doc;
    }

    public IEnumerable<Block> ParseBlocks(string md)
    {
        // Because this is an iterator, the reset runs only when enumeration starts, and anchors
        // appear one by one as heading blocks are yielded.
        _anchors.Clear();
        _pendingAnchor = null;
        // Null input parses as empty text; CRLF is normalised so a stray '\r' never ends up in a
        // line.
        var lines = (md ?? string.Empty).Replace("\r\n", "\n").Split('\n');
        int i = 0;
        while (i < lines.Length)
        {
            var line = lines[i];

            if (line.TrimStart().StartsWith("```"))
            {
                // An unclosed fence swallows every remaining line as code; the closing fence is
                // skipped only if it exists.
                i++;
                var code = new StringBuilder();
                while (i < lines.Length && !lines[i].TrimStart().StartsWith("```"))
                {
                    if (code.Length > 0) code.Append('\n');
                    code.Append(lines[i]);
                    i++;
                }
                if (i < lines.Length) i++;
                yield return MakeCodeBlock(code.ToString());
                continue;
            }

            // Only a line holding nothing but "![alt](path)" (trailing spaces allowed) becomes an
            // image; the same syntax inside text stays literal.
            var imageMatch = Regex.Match(line, @"^!\[([^\]]*)\]\(([^\)]+)\)\s*$");
            if (imageMatch.Success)
            {
                var alt = imageMatch.Groups[1].Value;
                var rel = imageMatch.Groups[2].Value;
                var path = System.IO.Path.IsPathRooted(rel) ? rel : System.IO.Path.Combine(_docsRoot, rel);
                Block block;
                if (File.Exists(path))
                {
                    try
                    {
                        var bmp = new BitmapImage();
                        bmp.BeginInit();
                        // OnLoad reads the whole file during EndInit so the file is not kept open,
                        // and Freeze makes the bitmap immutable.
                        bmp.CacheOption = BitmapCacheOption.OnLoad;
                        bmp.UriSource = new Uri(path, UriKind.Absolute);
                        bmp.EndInit();
                        bmp.Freeze();
                        var img = new System.Windows.Controls.Image
                        {
                            Source = bmp,
                            Stretch = Stretch.Uniform,
                            MaxWidth = 800,
                            HorizontalAlignment = HorizontalAlignment.Left,
                            Margin = new Thickness(0, 8, 0, 8)
                        };
                        if (!string.IsNullOrWhiteSpace(alt)) img.ToolTip = alt;
                        block = new BlockUIContainer(img);
                    }
                    catch
                    {
                        // A file that exists but cannot be decoded becomes an italic placeholder
                        // naming the path, so parsing continues.
                        block = new Paragraph(new Run("[image illisible : " + rel + "]")
                        {
                            FontStyle = FontStyles.Italic
                        });
                    }
                }
                else
                {
                    // A missing file gets the same italic placeholder treatment.
                    block = new Paragraph(new Run("[image manquante : " + rel + "]")
                    {
                        FontStyle = FontStyles.Italic
                    });
                }
                yield return block;
                i++;
                continue;
            }

            // Three or more dashes alone on a line become a one-pixel separator.
            if (Regex.IsMatch(line, @"^---+\s*$"))
            {
                var sep = new Rectangle { Height = 1 };
                sep.Fill = ThemeBrushes.Border;
                sep.Margin = new Thickness(0, 16, 0, 16);
                yield return new BlockUIContainer(sep);
                i++;
                continue;
            }

            if (line.StartsWith("#### "))
            {
                var text = line.Substring(5);
                var p = new Paragraph(InlineFromText(text))
                {
                    FontSize = 14.5,
                    FontWeight = FontWeights.SemiBold,
                    Foreground = ThemeBrushes.Gold,
                    TextAlignment = TextAlignment.Left,
                    Margin = new Thickness(0, 14, 0, 4)
                };
                // The raw title, markup characters included, is slugged: "## **Blinds** setup"
                // registers "blinds-setup" because '*' is dropped.
                RegisterAnchor(text, p);
                yield return p;
                i++;
                continue;
            }
            if (line.StartsWith("### "))
            {
                var text = line.Substring(4);
                var p = new Paragraph(InlineFromText(text))
                {
                    FontSize = 16.5,
                    FontWeight = FontWeights.Bold,
                    Foreground = ThemeBrushes.Text,
                    TextAlignment = TextAlignment.Left,
                    Margin = new Thickness(0, 18, 0, 6)
                };
                RegisterAnchor(text, p);
                yield return p;
                i++;
                continue;
            }
            if (line.StartsWith("## "))
            {
                var text = line.Substring(3);
                var p = new Paragraph(InlineFromText(text))
                {
                    FontSize = 21,
                    FontWeight = FontWeights.Bold,
                    Foreground = ThemeBrushes.Gold,
                    BorderBrush = ThemeBrushes.Gold,
                    BorderThickness = new Thickness(3, 0, 0, 0),
                    Padding = new Thickness(12, 2, 0, 2),
                    TextAlignment = TextAlignment.Left,
                    Margin = new Thickness(0, 28, 0, 10)
                };
                RegisterAnchor(text, p);
                yield return p;
                i++;
                continue;
            }
            if (line.StartsWith("# "))
            {
                var text = line.Substring(2);
                var p = new Paragraph(InlineFromText(text))
                {
                    FontSize = 28,
                    FontWeight = FontWeights.Bold,
                    Foreground = ThemeBrushes.BrightGold,
                    BorderBrush = ThemeBrushes.Gold,
                    BorderThickness = new Thickness(0, 0, 0, 1),
                    Padding = new Thickness(0, 0, 0, 8),
                    TextAlignment = TextAlignment.Left,
                    Margin = new Thickness(0, 8, 0, 16)
                };
                RegisterAnchor(text, p);
                yield return p;
                i++;
                continue;
            }

            // Consecutive "> " lines are joined with spaces into one paragraph; a line without the
            // space after '>' ends the quote.
            if (line.StartsWith("> "))
            {
                var quote = new StringBuilder();
                while (i < lines.Length && lines[i].StartsWith("> "))
                {
                    if (quote.Length > 0) quote.Append(' ');
                    quote.Append(lines[i].Substring(2).TrimEnd());
                    i++;
                }
                var p = new Paragraph(InlineFromText(quote.ToString()))
                {
                    Padding = new Thickness(14, 8, 12, 8),
                    Margin = new Thickness(0, 8, 0, 12),
                    Background = ThemeBrushes.Surface,
                    BorderBrush = ThemeBrushes.Gold,
                    BorderThickness = new Thickness(3, 0, 0, 0),
                    Foreground = ThemeBrushes.Text,
                    LineHeight = 22
                };
                yield return p;
                continue;
            }

            // Each consecutive "-" or "*" line becomes one item of the same list; Substring(2)
            // drops the marker and the next character only.
            if (Regex.IsMatch(line, @"^[\-\*]\s+"))
            {
                var list = new List
                {
                    MarkerStyle = TextMarkerStyle.Disc,
                    Margin = new Thickness(22, 6, 0, 12)
                };
                while (i < lines.Length && Regex.IsMatch(lines[i], @"^[\-\*]\s+"))
                {
                    list.ListItems.Add(new ListItem(new Paragraph(InlineFromText(lines[i].Substring(2)))
                    {
                        LineHeight = 22,
                        Margin = new Thickness(0, 2, 0, 2)
                    }));
                    i++;
                }
                yield return list;
                continue;
            }

            // A table needs a '|' line followed by a line containing "---"; every following line
            // with '|' is consumed, rows containing "---" are dropped, and "| a | b |" renders as
            // " a   ·   b ".
            if (line.Contains("|") && i + 1 < lines.Length && lines[i + 1].Contains("---"))
            {
                while (i < lines.Length && lines[i].Contains("|"))
                {
                    if (!lines[i].Contains("---"))
                    {
                        var cells = lines[i].Trim('|').Replace("|", "  ·  ");
                        yield return new Paragraph(InlineFromText(cells))
                        {
                            FontFamily = new FontFamily("Consolas"),
                            FontSize = 12,
                            Margin = new Thickness(0, 2, 0, 2)
                        };
                    }
                    i++;
                }
                continue;
            }

            if (string.IsNullOrWhiteSpace(line))
            {
                // Each blank line yields its own empty spacer, so several blank lines add
                // cumulative spacing.
                yield return new Paragraph { Margin = new Thickness(0, 4, 0, 4) };
                i++;
                continue;
            }

            yield return new Paragraph(InlineFromText(line))
            {
                Margin = new Thickness(0, 0, 0, 11),
                LineHeight = 22
            };
            i++;
        }
    }

    private static Paragraph MakeCodeBlock(string code)
    {
        var p = new Paragraph
        {
            FontFamily = new FontFamily("Consolas"),
            FontSize = 12.5,
            Foreground = ThemeBrushes.Text,
            Background = ThemeBrushes.Background,
            BorderBrush = ThemeBrushes.Border,
            BorderThickness = new Thickness(1, 1, 1, 1),
            Padding = new Thickness(14, 10, 14, 10),
            Margin = new Thickness(0, 8, 0, 14),
            TextAlignment = TextAlignment.Left,
            LineHeight = 18
        };
        // Each source line becomes a Run separated by LineBreak so line structure survives; no
        // inline markup is parsed inside code.
        var lines = code.Split('\n');
        for (int k = 0; k < lines.Length; k++)
        {
            if (k > 0) p.Inlines.Add(new LineBreak());
            p.Inlines.Add(new Run(lines[k]));
        }
        return p;
    }

    public Inline InlineFromText(string text)
    {
        var span = new Span();
        // Alternatives are tried in order at the leftmost match, so "**x**" is bold, not italic.
        // Italic needs non-space after the opening and before the closing '*', leaving "a * b *"
        // plain. The last group catches surrogate pairs and BMP symbol ranges, each with an
        // optional variation selector.
        var regex = new Regex(@"(\*\*[^\*]+\*\*)|(\*(?=\S)[^\*]+(?<=\S)\*)|(`[^`]+`)|(\[[^\]]+\]\([^\)]+\))|((?:[\uD800-\uDBFF][\uDC00-\uDFFF]|[⌀-⏿☀-➿⬀-⯿])\uFE0F?)");
        int last = 0;
        // For "See **x** and `y`" this adds Run "See ", bold "x", Run " and ", then a code run
        // "y".
        foreach (Match m in regex.Matches(text))
        {
            // Text between two matches is added unstyled.
            if (m.Index > last)
                span.Inlines.Add(new Run(text.Substring(last, m.Index - last)));
            var token = m.Value;
            if (token.StartsWith("**") && token.EndsWith("**"))
            {
                span.Inlines.Add(new Run(token.Substring(2, token.Length - 4)) { FontWeight = FontWeights.Bold });
            }
            else if (token.StartsWith("*") && token.EndsWith("*") && token.Length > 2)
            {
                span.Inlines.Add(new Run(token.Substring(1, token.Length - 2)) { FontStyle = FontStyles.Italic });
            }
            else if (token.StartsWith("`") && token.EndsWith("`"))
            {
                span.Inlines.Add(new Run(token.Substring(1, token.Length - 2))
                {
                    FontFamily = new FontFamily("Consolas"),
                    Background = ThemeBrushes.SurfaceHover,
                    Foreground = ThemeBrushes.BrightGold
                });
            }
            else if (token.StartsWith("["))
            {
                var parts = Regex.Match(token, @"\[([^\]]+)\]\(([^\)]+)\)");
                if (parts.Success)
                {
                    var label = parts.Groups[1].Value;
                    var url = parts.Groups[2].Value;
                    var link = new Hyperlink(new Run(label))
                    {
                        Foreground = ThemeBrushes.BrightGold,
                        Cursor = Cursors.Hand,
                        TextDecorations = TextDecorations.Underline
                    };
                    // Links starting with '#' scroll inside this document; anything else is handed
                    // to the shell, and a failed launch is ignored.
                    link.Click += (_, _) =>
                    {
                        if (url.StartsWith("#")) ScrollToAnchor(url);
                        else
                        {
                            try { Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true }); }
                            catch { /* lien externe invalide ou navigateur absent : on ignore */ }
                        }
                    };
                    span.Inlines.Add(link);
                }
            }
            else
            {
                // emoji / pictogrammes : rendus avec Segoe UI Emoji
                span.Inlines.Add(new Run(token) { FontFamily = new FontFamily("Segoe UI Emoji") });
            }
            last = m.Index + m.Length;
        }
        if (last < text.Length) span.Inlines.Add(new Run(text.Substring(last)));
        return span;
    }

    public void ScrollToAnchor(string slug)
    {
        // The target is slugged the same way as headings, so "#Règles" finds a heading titled
        // "Règles" via "regles".
        slug = Slugify(slug.TrimStart('#'));
        if (_anchors.TryGetValue(slug, out var target))
        {
            target.BringIntoView();
            _pendingAnchor = null;
        }
        else
        {
            // No match yet: remember it so TryResolvePendingAnchor can scroll once more content
            // has been parsed.
            _pendingAnchor = slug;
        }
    }

    public void TryResolvePendingAnchor()
    {
        // Intended to be called after parsing adds blocks; it clears the pending slug only when it
        // resolves.
        if (_pendingAnchor is not null && _anchors.TryGetValue(_pendingAnchor, out var target))
        {
            target.BringIntoView();
            _pendingAnchor = null;
        }
    }

    private void RegisterAnchor(string title, Block target)
    {
        var slug = Slugify(title);
        // Duplicate titles keep the first heading, so later ones are unreachable by link.
        if (!_anchors.ContainsKey(slug))
            _anchors[slug] = target;
    }

    public static string Slugify(string title)
    {
        var sb = new StringBuilder();
        // Letters and digits are kept lowercased, space, '-' and '_' become '-', and all else is
        // dropped: "Équipe & Tables" gives "équipe--tables".
        foreach (var c in (title ?? string.Empty).ToLowerInvariant())
        {
            if (char.IsLetterOrDigit(c)) sb.Append(c);
            else if (c == ' ' || c == '-' || c == '_') sb.Append('-');
        }
        // Dash runs collapse and edge dashes go ("équipe-tables"), then FormD decomposition
        // removes combining marks, giving "equipe-tables".
        var slug = Regex.Replace(sb.ToString(), "-+", "-").Trim('-');
        var withoutDiacritics = new StringBuilder();
        var normalized = slug.Normalize(NormalizationForm.FormD);
        foreach (var c in normalized)
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                withoutDiacritics.Append(c);
        }
        return withoutDiacritics.ToString();
    }

    public static FlowDocument SimpleParagraph(string text, Brush? foreground = null)
    {
        // Standalone one-paragraph document, with the danger text brush when no foreground is
        // given.
        return new FlowDocument(new Paragraph(new Run(text)) { Foreground = foreground ?? ThemeBrushes.DangerText })
        {
            Background = Brushes.Transparent,
            PagePadding = new Thickness(0)
        };
    }
}
