/*
 * Window that shows a French or English user guide read from a Markdown file in the Docs folder
 * beside the executable. The language starts from the current UI language, follows later changes
 * through the localization proxy, and can also be switched with two buttons. Each load creates a
 * fresh document, adds a first batch of parsed blocks at once and queues the rest in batches at
 * Background priority, so long guides do not freeze the window. A batch chain stops as soon as a
 * newer load replaces the document. Another button opens the file in the system's default program.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.IO;
using System.Windows.Documents;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views;

public partial class HelpWindow : Window
{
    private readonly ILocalizationService _loc;
    private readonly MarkdownFlowDocument _renderer;
    /// <summary>
    /// Number of blocks added per dispatcher pass; a larger value shows more at once but holds the
    /// UI thread longer.
    /// </summary>
    private const int RenderBatchSize = 40;
    private string _currentLang = "fr";

    public HelpWindow()
    {
        InitializeComponent();
        DarkTitleBar.Apply(this);
        _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();
        _renderer = new MarkdownFlowDocument(DocsRoot);
        // Any language starting with "en", such as "en-GB", maps to "en"; everything else,
        // including null, maps to "fr".
        var initial = (_loc.Language ?? "fr").StartsWith("en", StringComparison.OrdinalIgnoreCase) ? "en" : "fr";
        LoadLanguage(initial);
        // On s'abonne pour que la fenêtre se mette à jour quand la langue change
        // pendant qu'elle est ouverte.
        Closed += (_, _) => LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
        LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != "Language") return;
        // BeginInvoke runs the reload on the window's dispatcher, whatever thread raised the
        // event.
        Dispatcher.BeginInvoke(() =>
        {
            var lang = (_loc.Language ?? "fr").StartsWith("en", StringComparison.OrdinalIgnoreCase) ? "en" : "fr";
            LoadLanguage(lang);
        });
    }

    // Dossier Docs/ à côté de l'exe.
    private static string DocsRoot => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Docs");

    private void French_Click(object sender, RoutedEventArgs e) => LoadLanguage("fr");
    private void English_Click(object sender, RoutedEventArgs e) => LoadLanguage("en");

    private void LoadLanguage(string lang)
    {
        _currentLang = lang;
        // "Primary" sur la langue active, "Secondary" sur l'autre.
        var primary = (Style)FindResource("PrimaryButtonStyle");
        var secondary = (Style)FindResource("SecondaryButtonStyle");
        FrButton.Style = lang == "fr" ? primary : secondary;
        EnButton.Style = lang == "en" ? primary : secondary;

        // Example: lang "en" reads Docs/USER_GUIDE.en.md; if that file is missing, a single
        // paragraph with the localized not-found message is shown instead.
        var path = Path.Combine(DocsRoot, $"USER_GUIDE.{lang}.md");
        if (!File.Exists(path))
        {
            DocViewer.Document = MarkdownFlowDocument.SimpleParagraph(_loc.T("help.fileNotFound", path));
            return;
        }
        var doc = _renderer.NewDocument();
        DocViewer.Document = doc;
        // Premier batch synchrone, le reste est ajouté par paquets en priorité Background.
        var blocks = _renderer.ParseBlocks(File.ReadAllText(path)).GetEnumerator();
        // The first batch is added synchronously here; later batches reschedule themselves.
        AddNextBatch(doc, blocks);
    }

    // Ajoute un paquet de blocs puis replanifie la suite tant que le document est toujours affiché.
    private void AddNextBatch(FlowDocument doc, IEnumerator<Block> blocks)
    {
        // If the viewer now shows another document, this chain belongs to an older load, so it
        // disposes its enumerator and stops.
        if (!ReferenceEquals(DocViewer.Document, doc)) { blocks.Dispose(); return; }
        int added = 0;
        bool anyMore = true;
        // The assignment in the condition records whether MoveNext found a block. Example: 90
        // blocks give batches of 40, 40 and 10, and the last one ends with anyMore false. With
        // exactly 80 blocks, anyMore stays true after the second batch, so one extra pass adds
        // nothing and then ends.
        while (added < RenderBatchSize && (anyMore = blocks.MoveNext()))
        {
            doc.Blocks.Add(blocks.Current);
            added++;
        }
        // After each batch, the renderer gets a chance to resolve its pending anchor against the
        // blocks added so far.
        _renderer.TryResolvePendingAnchor();
        if (anyMore)
        {
            // Background priority lets input and layout run between batches.
            Dispatcher.BeginInvoke(() => AddNextBatch(doc, blocks), System.Windows.Threading.DispatcherPriority.Background);
            return;
        }
        // All blocks have been added, so the enumerator is released.
        blocks.Dispose();
    }

    private void OpenExternal_Click(object sender, RoutedEventArgs e)
    {
        // Opens the guide in the language last loaded in this window, which may differ from the UI
        // language.
        var path = Path.Combine(DocsRoot, $"USER_GUIDE.{_currentLang}.md");
        if (!File.Exists(path)) { GarriRoDialog.ShowInfo(_loc.T("help.fileNotFound", path)); return; }
        // UseShellExecute lets the shell open the .md file with its associated program.
        try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = path, UseShellExecute = true }); }
        catch (Exception ex) { GarriRoDialog.ShowInfo(_loc.T("help.openError", ex.Message)); }
    }
}
