// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>Empty space around the content.</summary>
internal sealed class PaddingElement(double left, double top, double right, double bottom) : Wrapper
{
    public override SpacePlan Measure(Canvas canvas, double width, double height)
    {
        var innerWidth = width - left - right;
        var innerHeight = height - top - bottom;
        if (innerWidth < -Tolerance || innerHeight < -Tolerance)
            return SpacePlan.Wrap;

        var plan = Inner.Measure(canvas, Math.Max(0, innerWidth), Math.Max(0, innerHeight));
        return plan.IsWrap ? plan : plan with { Width = plan.Width + left + right, Height = plan.Height + top + bottom };
    }

    public override void Draw(Canvas canvas, XRect area) =>
        Inner.Draw(canvas, new XRect(area.X + left, area.Y + top,
            Math.Max(0, area.Width - left - right), Math.Max(0, area.Height - top - bottom)));
}

/// <summary>Fills the area with a colour, then draws the content over it.</summary>
internal sealed class BackgroundElement(XColor color) : Wrapper
{
    public override void Draw(Canvas canvas, XRect area)
    {
        canvas.Graphics.DrawRectangle(new XSolidBrush(color), area);
        Inner.Draw(canvas, area);
    }
}

/// <summary>
/// Lines along the edges of the area, drawn over the content and inside the area; they take no
/// layout space. The colour can be changed after creation (BorderColor follows Border).
/// </summary>
internal sealed class BorderElement(double left, double top, double right, double bottom) : Wrapper
{
    public XColor Color { get; set; } = XColors.Black;

    public override void Draw(Canvas canvas, XRect area)
    {
        Inner.Draw(canvas, area);

        var brush = new XSolidBrush(Color);
        var g = canvas.Graphics;
        if (top > 0) g.DrawRectangle(brush, area.X, area.Y, area.Width, top);
        if (bottom > 0) g.DrawRectangle(brush, area.X, area.Bottom - bottom, area.Width, bottom);
        if (left > 0) g.DrawRectangle(brush, area.X, area.Y, left, area.Height);
        if (right > 0) g.DrawRectangle(brush, area.Right - right, area.Y, right, area.Height);
    }
}

/// <summary>Horizontal placement of content narrower than its area.</summary>
internal enum HorizontalAlignment
{
    Center,
    Right,
}

/// <summary>Gives the content only the width it needs and places it in the centre or at the right.</summary>
internal sealed class AlignmentElement(HorizontalAlignment alignment) : Wrapper
{
    public override void Draw(Canvas canvas, XRect area)
    {
        var plan = Inner.Measure(canvas, area.Width, area.Height);
        if (plan.IsWrap)
            return;

        var width = Math.Min(plan.Width, area.Width);
        var offset = alignment == HorizontalAlignment.Center ? (area.Width - width) / 2 : area.Width - width;
        Inner.Draw(canvas, new XRect(area.X + offset, area.Y, width, area.Height));
    }
}

/// <summary>Gives the content exactly the given height.</summary>
internal sealed class HeightElement(double height) : Wrapper
{
    public override SpacePlan Measure(Canvas canvas, double width, double available)
    {
        if (available + Tolerance < height)
            return SpacePlan.Wrap;

        var plan = Inner.Measure(canvas, width, height);
        return plan.IsWrap ? plan : plan with { Height = height };
    }

    public override void Draw(Canvas canvas, XRect area) =>
        Inner.Draw(canvas, new XRect(area.X, area.Y, area.Width, height));
}
