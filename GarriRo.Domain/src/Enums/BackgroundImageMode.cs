namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines how a background image is fitted to its clock cell.
/// </summary>
public enum BackgroundImageMode
{
    /// <summary>No image.</summary>
    None = 0,

    /// <summary>Scales the image uniformly, keeping its aspect ratio.</summary>
    Uniform = 1,

    /// <summary>Stretches the image to fill the cell, regardless of aspect ratio.</summary>
    Stretch = 2,

    /// <summary>Scales the image uniformly so that it completely fills the cell.</summary>
    UniformToFill = 3
}
