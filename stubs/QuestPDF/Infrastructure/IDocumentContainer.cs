// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Fluent;

namespace QuestPDF.Infrastructure;

/// <summary>The document being composed; it collects page sets.</summary>
public interface IDocumentContainer
{
    /// <summary>Adds a page set, described by <paramref name="handler"/>, to the document.</summary>
    void Page(Action<PageDescriptor> handler);
}
