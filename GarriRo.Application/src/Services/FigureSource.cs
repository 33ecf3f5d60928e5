namespace GarriRo.Application.Services;

/// <summary>
/// Tags where a figure comes from; Live is the zero value.
/// </summary>
public enum FigureSource
{
    Live,
    Recorded,
    Derived,
}
