/*
 * Immutable request and response records for club member, license and audit endpoints, each
 * property bound by System.Text.Json to an explicit camelCase JSON name so the C# names can differ
 * from the wire format.
 */
using System.Text.Json.Serialization;

namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// Every field is nullable and defaults to null, so a caller can construct this with only the
/// fields it sets.
/// </summary>
public sealed record UpdateClubMemberRequest(
    [property: JsonPropertyName("firstName")] string? FirstName = null,
    [property: JsonPropertyName("lastName")] string? LastName = null,
    [property: JsonPropertyName("email")] string? Email = null,
    [property: JsonPropertyName("notes")] string? Notes = null,
    [property: JsonPropertyName("status")] string? Status = null);

public sealed record AssignMemberRequest(
    [property: JsonPropertyName("memberId")] string MemberId);

/// <summary>
/// Limit and Offset travel alongside the license list rather than being inferred from its length.
/// </summary>
public sealed record LicenseListResponse(
    [property: JsonPropertyName("licenses")] IReadOnlyList<LicenseEntry> Licenses,
    [property: JsonPropertyName("limit")] int
    Limit, [property: JsonPropertyName("offset")] int Offset);

/// <summary>
/// ExpiresAt is a plain string, unlike the DateTimeOffset used in AuditEntry, so its format is not
/// checked during deserialization.
/// </summary>
public sealed record ClubCreateLicenseRequest(
    [property: JsonPropertyName("role")] string Role,
    [property: JsonPropertyName("expiresAt")] string ExpiresAt,
    [property: JsonPropertyName("memberId")] string? MemberId = null);

/// <summary>
/// WorkerToken and SyncError may be null, while SyncStatus is always a string.
/// </summary>
public sealed record ClubCreateLicenseResponse(
    [property: JsonPropertyName("license")] LicenseEntry License,
    [property: JsonPropertyName("licenseKey")] string LicenseKey,
    [property: JsonPropertyName("workerToken")] string? WorkerToken,
    [property: JsonPropertyName("syncStatus")] string SyncStatus,
    [property: JsonPropertyName("syncError")] string? SyncError);

/// <summary>
/// Changes is a JsonElement, so any JSON shape is kept without a fixed schema.
/// </summary>
public sealed record AuditEntry(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("structureId")] string? StructureId,
    [property: JsonPropertyName("action")] string Action,
    [property: JsonPropertyName("changes")] System.Text.Json.JsonElement Changes,
    [property: JsonPropertyName("actor")] string Actor,
    [property: JsonPropertyName("createdAt")] DateTimeOffset CreatedAt,
    [property: JsonPropertyName("structureSlug")] string? StructureSlug,
    [property: JsonPropertyName("structureName")] string? StructureName,
    [property: JsonPropertyName("clubId")] string ClubId);

public sealed record AuditListResponse(
    [property: JsonPropertyName("entries")] IReadOnlyList<AuditEntry> Entries,
    [property: JsonPropertyName("limit")] int Limit,
    [property: JsonPropertyName("offset")] int Offset);
