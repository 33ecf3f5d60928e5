using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// Catalog entry of Space KO gifts.
/// </summary>
public class SpaceKOGift
{
    /// <summary>
    /// Catalog key; assignments refer to it, so deactivate with IsActive instead of deleting
    /// referenced gifts.
    /// </summary>
    public int Id { get; set; }

    /// <summary>Gift name.</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>The rarity this gift belongs to.</summary>
    public SpaceKORarity Rarity { get; set; }

    /// <summary>Local video filename.</summary>
    public string VideoFileName { get; set; } = string.Empty;

    /// <summary>Short optional description.</summary>
    public string? Description { get; set; }

    /// <summary>Whether this gift is active and available in drawings.</summary>
    public bool IsActive { get; set; } = true;

    /// <summary>Creation timestamp.</summary>
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
}
