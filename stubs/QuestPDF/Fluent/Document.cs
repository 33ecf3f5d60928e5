// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Pdf;
using QuestPDF.Infrastructure;
using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>A document to be composed and written as PDF.</summary>
public sealed class Document
{
    private readonly Action<IDocumentContainer> _handler;

    private Document(Action<IDocumentContainer> handler) => _handler = handler;

    /// <summary>
    /// Creates a document whose content <paramref name="handler"/> describes. The handler runs
    /// each time the document is generated.
    /// </summary>
    public static Document Create(Action<IDocumentContainer> handler) =>
        new(handler ?? throw new ArgumentNullException(nameof(handler)));

    /// <summary>Lays the document out and returns the bytes of the PDF file.</summary>
    public byte[] GeneratePdf()
    {
        SystemFontResolver.EnsureInstalled();

        var container = new DocumentContainer();
        _handler(container);

        using var pdf = new PdfDocument();
        foreach (var page in container.Pages)
            page.Render(pdf);
        if (pdf.PageCount == 0)
            pdf.AddPage(); // a PDF file needs at least one page

        using var stream = new MemoryStream();
        pdf.Save(stream, false);
        return stream.ToArray();
    }

    private sealed class DocumentContainer : IDocumentContainer
    {
        public List<PageDescriptor> Pages { get; } = [];

        public void Page(Action<PageDescriptor> handler)
        {
            ArgumentNullException.ThrowIfNull(handler);
            var page = new PageDescriptor();
            handler(page);
            Pages.Add(page);
        }
    }
}
