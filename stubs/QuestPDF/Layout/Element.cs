// A small stand-in for the QuestPDF library, covering only what PdfExportService calls, drawing through PDFsharp.

using PdfSharp.Drawing;
using QuestPDF.Infrastructure;

namespace QuestPDF.Layout;

/// <summary>How much of an element fits in the space offered to it.</summary>
internal enum SpacePlanKind
{
    /// <summary>All that is left of the element fits.</summary>
    Full,

    /// <summary>Part fits; the rest continues on the next page.</summary>
    Partial,

    /// <summary>Nothing fits; the element moves to the next page whole.</summary>
    Wrap,
}

/// <summary>The result of measuring an element: what fits and the size it takes.</summary>
internal readonly record struct SpacePlan(SpacePlanKind Kind, double Width, double Height)
{
    public static SpacePlan Full(double width, double height) => new(SpacePlanKind.Full, width, height);

    public static SpacePlan Partial(double width, double height) => new(SpacePlanKind.Partial, width, height);

    public static SpacePlan Wrap { get; } = new(SpacePlanKind.Wrap, 0, 0);

    public bool IsWrap => Kind == SpacePlanKind.Wrap;
}

/// <summary>
/// A node of the layout tree. Layout is measure-then-draw: <see cref="Measure"/> says what fits
/// in the offered space without changing anything, and <see cref="Draw"/> draws that part and
/// remembers where it stopped, so that the next page continues from there.
/// </summary>
internal abstract class Element
{
    /// <summary>Slack for rounding when comparing lengths in points.</summary>
    public const double Tolerance = 0.01;

    public abstract SpacePlan Measure(Canvas canvas, double width, double height);

    public abstract void Draw(Canvas canvas, XRect area);

    /// <summary>Forgets how much has been drawn, so the element can be drawn again from the start.</summary>
    public virtual void Reset()
    {
    }
}

/// <summary>The slot behind <see cref="IContainer"/>: holds at most one child element.</summary>
internal sealed class Container : Element, IContainer
{
    public Element? Child { get; private set; }

    /// <summary>The element whose content slot this is, if any.</summary>
    public Element? Owner { get; init; }

    public T Set<T>(T element) where T : Element
    {
        if (Child is not null)
            throw new InvalidOperationException("This container already has content; a container holds a single element.");
        Child = element;
        return element;
    }

    public static Container Of(IContainer container) =>
        container as Container ?? throw new ArgumentException("The container was not created by this library.", nameof(container));

    public override SpacePlan Measure(Canvas canvas, double width, double height) =>
        Child?.Measure(canvas, width, height) ?? SpacePlan.Full(0, 0);

    public override void Draw(Canvas canvas, XRect area) => Child?.Draw(canvas, area);

    public override void Reset() => Child?.Reset();
}

/// <summary>An element with one content slot; by default it passes layout through to it.</summary>
internal abstract class Wrapper : Element
{
    protected Wrapper() => Inner = new Container { Owner = this };

    public Container Inner { get; }

    public override SpacePlan Measure(Canvas canvas, double width, double height) => Inner.Measure(canvas, width, height);

    public override void Draw(Canvas canvas, XRect area) => Inner.Draw(canvas, area);

    public override void Reset() => Inner.Reset();
}

/// <summary>A track (row item or table column) that is either a fixed width or a share of what is left.</summary>
internal readonly record struct Track(double? Constant, double Relative)
{
    /// <summary>Splits <paramref name="width"/> among <paramref name="tracks"/>: fixed widths first, then the rest by share.</summary>
    public static double[] Widths(IReadOnlyList<Track> tracks, double width)
    {
        var fixedSum = tracks.Sum(t => t.Constant ?? 0);
        var shares = tracks.Sum(t => t.Constant is null ? t.Relative : 0);
        var rest = Math.Max(0, width - fixedSum);
        return tracks.Select(t => t.Constant ?? (shares > 0 ? rest * t.Relative / shares : 0)).ToArray();
    }

    /// <summary>The width the tracks take: all of <paramref name="width"/> when any track is relative.</summary>
    public static double Used(IReadOnlyList<Track> tracks, double width) =>
        tracks.Any(t => t.Constant is null) ? width : tracks.Sum(t => t.Constant ?? 0);
}
