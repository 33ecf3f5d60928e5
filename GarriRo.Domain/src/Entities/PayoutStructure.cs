using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// A named payout table: one value per paid place, read as the mode says.
/// </summary>
public class PayoutStructure
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public PayoutMode Mode { get; set; } = PayoutMode.Percentage;

    public int PaidPlaces { get; set; }

    public List<decimal> Values { get; set; } = new();

    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
}
