/*
 * Holds claims read from a JSON token payload by mapping short keys such as sub, hwid and exp to
 * named properties, then derives expiry times and admin UI access from them.
 */
using System.Text.Json.Serialization;

namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record ApiClaims(
    [property: JsonPropertyName("sub")]      string Subject,
    [property: JsonPropertyName("hwid")]     string HardwareId,
    [property: JsonPropertyName("tier")]     string Tier,
    [property: JsonPropertyName("role")]     string Role,
    [property: JsonPropertyName("club_id")]  string ClubId,
    [property: JsonPropertyName("exp")]      long ExpiresAtUnix,
    [property: JsonPropertyName("iat")]      long IssuedAtUnix)
{
    /// <summary>
    /// The exp and iat values are Unix seconds, so an ExpiresAtUnix of 60 gives one minute past the
    /// epoch, in UTC.
    /// </summary>
    public DateTimeOffset ExpiresAt => DateTimeOffset.FromUnixTimeSeconds(ExpiresAtUnix);
    public DateTimeOffset IssuedAt  => DateTimeOffset.FromUnixTimeSeconds(IssuedAtUnix);

    /// <summary>
    /// True only when Role matches the Owner or Manager value, ignoring case.
    /// </summary>
    public bool CanAccessClubAdminUi =>
        string.Equals(Role, ApiRole.Owner,   StringComparison.OrdinalIgnoreCase) ||
        string.Equals(Role, ApiRole.Manager, StringComparison.OrdinalIgnoreCase);
}
