using System;
using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// Represents a poker tournament with its configuration and status.
/// </summary>
public class Tournament
{
    /// <summary>Unique identifier for the tournament.</summary>
    public int Id { get; set; }

    /// <summary>Name of the tournament.</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>Season or event grouping.</summary>
    public string? Season { get; set; } = string.Empty;

    /// <summary>Edition number for this tournament (e.g. 1, 2, 3).</summary>
    public int EditionNumber { get; set; } = 1;

    /// <summary>Date and time when the tournament is scheduled to start.</summary>
    public DateTime StartDateTime { get; set; } = DateTime.UtcNow;

    /// <summary>Current status of the tournament.</summary>
    public TournamentStatus Status { get; set; }

    /// <summary>Format of the tournament.</summary>
    public TournamentFormat Format { get; set; }

    /// <summary>Maximum number of players allowed in the tournament.</summary>
    public int MaxPlayers { get; set; }

    /// <summary>Number of players allowed per table.</summary>
    public int PlayersPerTable { get; set; } = 6;

    /// <summary>
    /// Chips each entry starts with; seat Stack values begin from this.
    /// </summary>
    public int StartingStack { get; set; }

    public BuyInType BuyInType { get; set; }

    /// <summary>
    /// Amount and fees are separate so the prize pool can exclude fees; both default to zero.
    /// </summary>
    public decimal BuyInAmount { get; set; } = 0;

    public decimal BuyInFees { get; set; } = 0;

    /// <summary>
    /// Rebuy and re-entry limits are counted separately.
    /// </summary>
    public int MaxRebuys { get; set; }

    public int MaxReEntries { get; set; }

    /// <summary>
    /// Null means no blind template is attached; the clock then has no level structure from it.
    /// </summary>
    public int? BlindTemplateId { get; set; }

    public BlindTemplate? BlindTemplate { get; set; }

    public int? ClockLayoutId { get; set; }

    public ClockLayout? ClockLayout { get; set; }

    /// <summary>
    /// Stored as text: "Percent" means RakeValue is a percentage, so 10 takes 10 of every 100.
    /// </summary>
    public string? RakeType { get; set; } = "Percent";

    public decimal RakeValue { get; set; } = 0;

    /// <summary>
    /// Share of the buy-in going to bounties; 50 on a buy-in of 100 puts 50 on each head.
    /// </summary>
    public decimal BountySharePercent { get; set; } = 50;

    public decimal FixedBountyAmount { get; set; } = 0;

    /// <summary>
    /// "Percent" means PaidPlacesValue is a share of entrants: 10 with 80 entrants pays 8 places.
    /// </summary>
    public string PaidPlacesType { get; set; } = "Percent";

    public decimal PaidPlacesValue { get; set; } = 10;

    public RewardType RewardType { get; set; }

    /// <summary>
    /// JSON array text; "[]" means no points structure is configured.
    /// </summary>
    public string? PointsStructureJson { get; set; } = "[]";

    public PayoutDistribution PayoutDistribution { get; set; }
    /// <summary>
    /// Total points shared out when rewards use points.
    /// </summary>
    public int PointsPool { get; set; } = 1000;

    /// <summary>
    /// JSON array text of payout shares; "[]" means none set.
    /// </summary>
    public string? PayoutPercentagesJson { get; set; } = "[]";

    public bool LateRegEnabled { get; set; } = true;

    /// <summary>
    /// Late registration stays open through this level, 4 by default, when LateRegEnabled is true.
    /// </summary>
    public int LateRegUntilLevel { get; set; } = 4;

    /// <summary>
    /// Allowed difference in player count between tables before balancing, 1 by default.
    /// </summary>
    public int BalancingThreshold { get; set; } = 1;

    public string DisplayMode { get; set; } = "Normal";

    /// <summary>
    /// When true, a player should not receive the same KO gift twice in this tournament.
    /// </summary>
    public bool SpaceKOUniquePerPlayer { get; set; } = true;

    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    /// <summary>Timestamp when the tournament record was last updated.</summary>
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// Initialized empty, so it is never null on a new object.
    /// </summary>
    public ICollection<TournamentPlayer> TournamentPlayers { get; set; } = new List<TournamentPlayer>();

    /// <summary>ID-ul turneului părinte în cazul unei structuri Multi-Flight.</summary>
    public int? ParentTournamentId { get; set; }
    
    /// <summary>Turneul părinte (master) în cazul unei structuri Multi-Flight.</summary>
    public Tournament? Parent { get; set; }

    /// <summary>Eticheta flight-ului (ex: "Flight A - 17:00") afișată în UI.</summary>
    public string? FlightLabel { get; set; }

    /// <summary>Determină dacă această înregistrare este turneul master container Multi-Flight.</summary>
    public bool IsMultiFlightParent { get; set; } = false;
}
