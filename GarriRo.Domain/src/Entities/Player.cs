using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// A club player: identity, contact, status, lifetime money and the Hendon Mob lookup cache.
/// </summary>
public class Player
{
    public int Id { get; set; }

    public string FirstName { get; set; } = string.Empty;

    public string LastName { get; set; } = string.Empty;

    public string? Nickname { get; set; }

    public string? Email { get; set; }

    public DateTime? DateOfBirth { get; set; }

    public string? Nationality { get; set; }

    public string? FFPLicenseNumber { get; set; }

    public MembershipType MembershipType { get; set; }

    public PlayerStatus Status { get; set; }

    public string? Notes { get; set; }

    public string? BlacklistReason { get; set; }

    /// <summary>Null while blacklisted means the ban has no end date.</summary>
    public DateTime? BlacklistEndDate { get; set; }

    public ICollection<PlayerBlacklistHistory> BlacklistHistory { get; set; } = new List<PlayerBlacklistHistory>();

    public decimal TotalBuyInsPaid { get; set; }

    public decimal TotalWinnings { get; set; }

    public string? HendonMobUrl { get; set; }

    public decimal? HendonMobLiveEarnings { get; set; }

    public decimal? HendonMobBestCash { get; set; }

    public int? HendonMobCashCount { get; set; }

    public DateTime? HendonMobLastUpdatedAt { get; set; }

    /// <summary>Set once a lookup was attempted, found or not, so it is not retried on every save.</summary>
    public bool HendonMobLookupTried { get; set; }

    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;

    /// <summary>
    /// A blank last name yields the first name alone, so no trailing space appears.
    /// </summary>
    public string FullName => string.IsNullOrWhiteSpace(LastName)
        ? FirstName
        : $"{FirstName} {LastName}";

    /// <summary>The nickname when there is one, else the full name.</summary>
    public string DisplayName => string.IsNullOrWhiteSpace(Nickname) ? FullName : Nickname!;

    /// <summary>True when at least one of first name, last name or nickname is not blank.</summary>
    public static bool HasAName(string? first, string? last, string? nick) =>
        !string.IsNullOrWhiteSpace(first) || !string.IsNullOrWhiteSpace(last) || !string.IsNullOrWhiteSpace(nick);
}
