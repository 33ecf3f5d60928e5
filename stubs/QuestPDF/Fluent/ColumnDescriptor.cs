// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Infrastructure;
using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>Describes a column: items stacked top to bottom.</summary>
public sealed class ColumnDescriptor
{
    internal ColumnDescriptor(ColumnElement column) => Column = column;

    internal ColumnElement Column { get; }

    /// <summary>Sets the vertical space between items, in points.</summary>
    public void Spacing(float value) => Column.Spacing = value;

    /// <summary>Adds an item below the previous ones and returns its container.</summary>
    public IContainer Item()
    {
        var item = new Container { Owner = Column };
        Column.Items.Add(item);
        return item;
    }
}
