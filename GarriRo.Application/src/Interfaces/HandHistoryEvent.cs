using System;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Application-side DTO for recording hand-history events.
/// Mirrors the persisted <c>TournamentEvent</c> row shape but without
/// navigation properties — services build instances and forget them.
/// </summary>
public sealed class HandHistoryEvent
{
    /// <summary>
    /// Required in practice: zero means no tournament was assigned.
    /// </summary>
    public int TournamentId { get; set; }

    /// <summary>
    /// Event type literal. Validated at the entity boundary, no need to enforce here.
    /// </summary>
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// Defaults to the moment the instance is constructed, not when the event is persisted; set it
    /// explicitly when recording an event after the fact.
    /// </summary>
    public DateTime TimestampUtc { get; set; } = DateTime.UtcNow;

    public int? Level { get; set; }
    public int? PlayerId { get; set; }
    public string? PlayerName { get; set; }
    public int? EliminatorPlayerId { get; set; }
    public string? EliminatorName { get; set; }
    public int? FinalRank { get; set; }
    public decimal? Amount { get; set; }
    public string? Notes { get; set; }
}
