/*
 * Describes a clock screen layout, with a name, a flag marking it as a template, an optional
 * background image with its mode and opacity (fully opaque by default), and its grid cells.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

public class ClockLayout
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public bool IsTemplate { get; set; } = false;
    public string? BackgroundImagePath { get; set; }
    public BackgroundImageMode BackgroundMode { get; set; }
    public double BackgroundOpacity { get; set; } = 1.0;
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
    public List<ClockLayoutCell> Cells { get; set; } = new();
}
