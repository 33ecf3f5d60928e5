// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Infrastructure;
using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>Describes a row: items placed left to right.</summary>
public sealed class RowDescriptor
{
    internal RowDescriptor(RowElement row) => Row = row;

    internal RowElement Row { get; }

    /// <summary>Adds an item of a fixed width in points.</summary>
    public IContainer ConstantItem(float width) => Add(new Track(width, 0));

    /// <summary>Adds an item that takes an equal share of the width left by the fixed items.</summary>
    public IContainer RelativeItem() => Add(new Track(null, 1));

    private Container Add(Track track)
    {
        var slot = new Container { Owner = Row };
        Row.Items.Add((track, slot));
        return slot;
    }
}
