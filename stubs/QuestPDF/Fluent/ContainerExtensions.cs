// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Infrastructure;
using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>
/// Places content in a container. Decorations (padding, background, border, alignment, height)
/// return the container inside them, so calls chain from the outside in.
/// </summary>
public static class ContainerExtensions
{
    /// <summary>Hands the container to <paramref name="handler"/> to fill.</summary>
    public static void Element(this IContainer container, Action<IContainer> handler)
    {
        ArgumentNullException.ThrowIfNull(handler);
        handler(container);
    }

    /// <summary>Places a column (items top to bottom) described by <paramref name="handler"/>.</summary>
    public static void Column(this IContainer container, Action<ColumnDescriptor> handler)
    {
        ArgumentNullException.ThrowIfNull(handler);
        handler(new ColumnDescriptor(Container.Of(container).Set(new ColumnElement())));
    }

    /// <summary>Places a row (items left to right) described by <paramref name="handler"/>.</summary>
    public static void Row(this IContainer container, Action<RowDescriptor> handler)
    {
        ArgumentNullException.ThrowIfNull(handler);
        handler(new RowDescriptor(Container.Of(container).Set(new RowElement())));
    }

    /// <summary>Places a table described by <paramref name="handler"/>.</summary>
    public static void Table(this IContainer container, Action<TableDescriptor> handler)
    {
        ArgumentNullException.ThrowIfNull(handler);
        handler(new TableDescriptor(Container.Of(container).Set(new TableElement())));
    }

    /// <summary>Fills the area behind the content with a colour, a hex string such as <c>#141414</c>.</summary>
    public static IContainer Background(this IContainer container, string color) =>
        Wrap(container, new BackgroundElement(HexColor.Parse(color)));

    /// <summary>Draws a border of the given thickness on all four sides.</summary>
    public static IContainer Border(this IContainer container, float width) =>
        Wrap(container, new BorderElement(width, width, width, width));

    /// <summary>Draws a border of the given thickness along the top edge.</summary>
    public static IContainer BorderTop(this IContainer container, float width) =>
        Wrap(container, new BorderElement(0, width, 0, 0));

    /// <summary>Sets the colour of the border placed just before.</summary>
    public static IContainer BorderColor(this IContainer container, string color)
    {
        ((BorderElement)Container.Of(container).Owner!).Color = HexColor.Parse(color);
        return container;
    }

    /// <summary>Adds empty space on all four sides.</summary>
    public static IContainer Padding(this IContainer container, float value) =>
        Wrap(container, new PaddingElement(value, value, value, value));

    /// <summary>Adds empty space above the content.</summary>
    public static IContainer PaddingTop(this IContainer container, float value) =>
        Wrap(container, new PaddingElement(0, value, 0, 0));

    /// <summary>Centres the content horizontally.</summary>
    public static IContainer AlignCenter(this IContainer container) =>
        Wrap(container, new AlignmentElement(HorizontalAlignment.Center));

    /// <summary>Places the content at the right edge.</summary>
    public static IContainer AlignRight(this IContainer container) =>
        Wrap(container, new AlignmentElement(HorizontalAlignment.Right));

    /// <summary>Gives the content exactly this height, in points.</summary>
    public static IContainer Height(this IContainer container, float value) =>
        Wrap(container, new HeightElement(value));

    /// <summary>Places an image (PNG, JPEG or BMP bytes), as large as fits the area.</summary>
    public static ImageDescriptor Image(this IContainer container, byte[] imageData) =>
        new(Container.Of(container).Set(new ImageElement(imageData)));

    /// <summary>Places a block of text in the page's default style; the result sets its own style.</summary>
    public static TextSpanDescriptor Text(this IContainer container, string text) =>
        new(Container.Of(container).Set(new TextElement(text ?? string.Empty)));

    private static Container Wrap(IContainer container, Wrapper wrapper) => Container.Of(container).Set(wrapper).Inner;
}
