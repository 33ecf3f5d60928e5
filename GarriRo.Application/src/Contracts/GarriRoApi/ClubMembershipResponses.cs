/*
 * Records for a player's club membership and its moderation outcome, a paged list of memberships,
 * and the optional reason sent when moderating one.
 */
namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record ClubMembership(
    string Id,
    string PlayerId,
    string PlayerEmail,
    string PlayerFirstName,
    string? PlayerLastName,
    string Status,
    DateTimeOffset RequestedAt,
    DateTimeOffset? ModeratedAt,
    string? ModeratedByLicense,
    string? ModerationReason)
{
    /// <summary>
    /// A whitespace-only last name counts as missing, so ("Ana", " ") gives "Ana" while ("Ana",
    /// "Pop") gives "Ana Pop".
    /// </summary>
    public string FullName =>
        string.IsNullOrWhiteSpace(PlayerLastName) ? PlayerFirstName : $"{PlayerFirstName} {PlayerLastName}";
}

public sealed record ClubMembershipListResponse(
    IReadOnlyList<ClubMembership> Memberships,
    int Limit,
    int Offset);

public sealed record MembershipModerationRequest(string? Reason);
