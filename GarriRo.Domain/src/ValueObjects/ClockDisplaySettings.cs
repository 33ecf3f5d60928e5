namespace GarriRo.Domain.ValueObjects;

/// <summary>
/// Options of the public clock display, kept as JSON in the settings.
/// </summary>
public sealed class ClockDisplaySettings
{
    public static ClockDisplaySettings Defaults() => new();
}
