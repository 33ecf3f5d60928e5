/*
 * Immutable records describe licenses and club members: a license entry can carry optional member
 * details, a member builds a display name, a member list holds paging values, and a create request
 * holds the fields a caller provides.
 */
using System;
using System.Collections.Generic;

namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record LicenseEntry(
    string Id,
    string ClubId,
    string LicenseKey,
    string HardwareId,
    string Role,
    string Status,
    DateTimeOffset? ExpiresAt,
    DateTimeOffset? LastSeenAt,
    DateTimeOffset CreatedAt,
    DateTimeOffset UpdatedAt,
    DateTimeOffset? RevokedAt,
    string? MemberId = null,
    string? MemberFirstName = null,
    string? MemberLastName = null);

public sealed record ClubMember(
    string Id,
    string ClubId,
    string FirstName,
    string? LastName,
    string? Email,
    string? Notes,
    string Status,
    DateTimeOffset CreatedAt,
    DateTimeOffset UpdatedAt)
{
    /// <summary>
    /// Uses FirstName alone when LastName is null, empty or whitespace; for example, "Jo" with " "
    /// gives "Jo", while "Jo" with "Lee" gives "Jo Lee".
    /// </summary>
    public string FullName => string.IsNullOrWhiteSpace(LastName)
        ? FirstName
        : $"{FirstName} {LastName}";
}

public sealed record ClubMemberListResponse(
    IReadOnlyList<ClubMember> Members,
    int Limit,
    int Offset);

/// <summary>
/// LastName must be passed but may be null, while Email and Notes can be left out entirely.
/// </summary>
public sealed record CreateClubMemberRequest(
    string FirstName,
    string? LastName,
    string? Email = null,
    string? Notes = null);
