// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>Sets how an image placed with <c>Image(byte[])</c> is scaled.</summary>
public sealed class ImageDescriptor
{
    private readonly ImageElement _image;

    internal ImageDescriptor(ImageElement image) => _image = image;

    /// <summary>Scales the image, keeping its aspect ratio, to the largest size that fits both the width and the height.</summary>
    public ImageDescriptor FitArea()
    {
        _image.FitArea = true;
        return this;
    }
}
