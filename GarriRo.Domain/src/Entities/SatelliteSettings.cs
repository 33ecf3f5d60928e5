using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// A satellite: the tournament it runs in, the tickets it awards and where they lead.
/// </summary>
public class SatelliteSettings
{
    public int Id { get; set; }

    public SatelliteType Type { get; set; }

    public int SatelliteTournamentId { get; set; }

    /// <summary>The tournament the tickets are for, when it is one of ours.</summary>
    public int? ParentTournamentId { get; set; }

    /// <summary>The target event's name when it is run elsewhere.</summary>
    public string? ExternalParentName { get; set; }

    public int TicketCount { get; set; }

    public decimal TicketValue { get; set; }

    public bool AllowMultipleTicketsPerPlayer { get; set; }

    public bool AutoTransferQualifiers { get; set; }

    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
}
