// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

namespace QuestPDF.Infrastructure;

/// <summary>
/// A slot in the layout tree that holds one element. Content is placed in it through the
/// extension methods in <c>QuestPDF.Fluent</c>.
/// </summary>
public interface IContainer
{
}
