// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;

namespace QuestPDF.Layout;

/// <summary>A raster image keeping its aspect ratio, as large as fits both the width and the height.</summary>
internal sealed class ImageElement : Element
{
    private readonly XImage _image;

    public ImageElement(byte[] data)
    {
        ArgumentNullException.ThrowIfNull(data);
        // PDFsharp may read the stream when the image is first drawn, so it is kept open.
        _image = XImage.FromStream(new MemoryStream(data, writable: false));
        if (_image.PixelWidth <= 0 || _image.PixelHeight <= 0)
            throw new ArgumentException("The image has no pixels.", nameof(data));
    }

    public override SpacePlan Measure(Canvas canvas, double width, double height)
    {
        var (w, h) = Size(width, height);
        return SpacePlan.Full(w, h);
    }

    public override void Draw(Canvas canvas, XRect area)
    {
        var (w, h) = Size(area.Width, area.Height);
        canvas.Graphics.DrawImage(_image, area.X, area.Y, w, h);
    }

    private (double Width, double Height) Size(double width, double height)
    {
        var ratio = (double)_image.PixelHeight / _image.PixelWidth;
        var w = Math.Min(width, height / ratio);
        return (w, w * ratio);
    }
}
