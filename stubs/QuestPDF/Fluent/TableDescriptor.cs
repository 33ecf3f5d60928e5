// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Infrastructure;
using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>Describes a table: its columns, then its cells in reading order.</summary>
public sealed class TableDescriptor
{
    internal TableDescriptor(TableElement table) => Table = table;

    internal TableElement Table { get; }

    /// <summary>Defines the columns.</summary>
    public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler)
    {
        ArgumentNullException.ThrowIfNull(handler);
        handler(new TableColumnsDefinitionDescriptor(Table));
    }

    /// <summary>Adds the next cell (left to right, then a new row) and returns its container.</summary>
    public IContainer Cell()
    {
        var cell = new Container { Owner = Table };
        Table.Cells.Add(cell);
        return cell;
    }
}

/// <summary>Defines the columns of a table.</summary>
public sealed class TableColumnsDefinitionDescriptor
{
    private readonly TableElement _table;

    internal TableColumnsDefinitionDescriptor(TableElement table) => _table = table;

    /// <summary>Adds a column of a fixed width in points.</summary>
    public void ConstantColumn(float width) => _table.Columns.Add(new Track(width, 0));

    /// <summary>Adds a column that takes <paramref name="size"/> shares of the width left by the fixed columns.</summary>
    public void RelativeColumn(float size) => _table.Columns.Add(new Track(null, size));
}
