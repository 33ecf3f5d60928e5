/*
 * Records one chip value as a decimal, together with an image path and a display position, and
 * both timestamps default to creation time in UTC.
 */
namespace GarriRo.Domain.Entities;

/// <summary>Chip denomination masterdata — shared across all blind templates.</summary>
public class ChipDenomination
{
    public int Id { get; set; }
    public decimal Value { get; set; }
    public string ImagePath { get; set; } = string.Empty;
    public int DisplayOrder { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
}
