/*
 * A settings record with no behaviour of its own; the two timestamps start at the UTC time the
 * object is constructed.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// A saved set of tournament settings that a new tournament copies.
/// </summary>
public class TournamentPreset
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public string? Description { get; set; }

    /// <summary>
    /// Nullable, so a preset may have no blind template; BlindTemplate is the matching navigation.
    /// </summary>
    public int? BlindTemplateId { get; set; }

    public BlindTemplate? BlindTemplate { get; set; }

    public TournamentFormat Format { get; set; }

    public BuyInType BuyInType { get; set; }

    public decimal BuyInAmount { get; set; }

    public decimal BuyInFees { get; set; }

    public int StartingStack { get; set; }

    public int MaxPlayers { get; set; }

    public int PlayersPerTable { get; set; }

    public int MaxRebuys { get; set; }

    public int MaxReEntries { get; set; }

    public bool LateRegEnabled { get; set; }

    public int LateRegUntilLevel { get; set; }

    /// <summary>
    /// Nothing in this class refreshes UpdatedAt when a property changes.
    /// </summary>
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
}
