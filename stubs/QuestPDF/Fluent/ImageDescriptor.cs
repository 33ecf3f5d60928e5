// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using QuestPDF.Layout;

namespace QuestPDF.Fluent;

/// <summary>Sets how an image placed with <c>Image(byte[])</c> is scaled.</summary>
public sealed class ImageDescriptor
{
    internal ImageDescriptor(ImageElement image) { }

    /// <summary>Scales the image, keeping its aspect ratio, to the largest size that fits both the width and the height (the only way this stand-in places images).</summary>
    public ImageDescriptor FitArea() => this;
}
