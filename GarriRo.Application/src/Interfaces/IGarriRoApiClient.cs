/*
 * Club administration contract. Every call is async, takes an optional cancellation token and
 * wraps its payload in ApiResult. It covers club info, licenses and audit, the member roster,
 * tournament structures, online registrations, published tournaments and their registration inbox,
 * the point scheme and results, and memberships and seasons. Most list calls page with limit and
 * offset, with defaults of 50, 100 or 200 depending on the call. Their optional string filters
 * stay null when unused. Calls with no useful response body return ApiResult<object>.
 */
using GarriRo.Application.Contracts.GarriRoApi;

namespace GarriRo.Application.Interfaces;

/// <summary>
///     Cliente HTTP de administración del clúb (JWT admin de clúb).
/// </summary>
public interface IGarriRoApiClient
{
    // ---------- Clúb (JWT admin de clúb) ----------
    Task<ApiResult<ClubInfo>> GetClubInfoAsync(CancellationToken ct = default);

    // Licencias
    Task<ApiResult<LicenseListResponse>> ListLicensesAsync(
        string? status = null, string? role = null,
        int limit = 50, int offset = 0,
        CancellationToken ct = default);
    /// <summary>
    /// Filters by actor, action and structure. fromIso and toIso pass time bounds as strings rather
    /// than DateTime, so the caller does the formatting.
    /// </summary>
    Task<ApiResult<AuditListResponse>> GetAuditAsync(
        string? actor = null, string? action = null, string? structureId = null,
        string? fromIso = null, string? toIso = null,
        int limit = 100, int offset = 0,
        CancellationToken ct = default);
    /// <summary>
    /// Only role is required; expiry and member binding are optional strings.
    /// </summary>
    Task<ApiResult<ClubCreateLicenseResponse>> CreateLicenseAsync(
        string role, string? expiresAtIso = null, string? memberId = null,
        CancellationToken ct = default);
    /// <summary>
    /// Returns the updated license entry rather than an empty body.
    /// </summary>
    Task<ApiResult<LicenseEntry>> RevokeLicenseAsync(
        string licenseId, CancellationToken ct = default);
    /// <summary>
    /// Links an existing license to a roster member, both named by string id.
    /// </summary>
    Task<ApiResult<object>> AssignMemberToLicenseAsync(
        string licenseId, string memberId, CancellationToken ct = default);

    // Roster de miembros
    Task<ApiResult<ClubMemberListResponse>> ListMembersAsync(
        int limit = 100, int offset = 0,
        CancellationToken ct = default);
    /// <summary>
    /// Only first and last name are required; the created member is returned.
    /// </summary>
    Task<ApiResult<ClubMember>> CreateMemberAsync(
        string firstName, string lastName,
        string? email = null, string? notes = null,
        CancellationToken ct = default);
    /// <summary>
    /// Changes go in an UpdateClubMemberRequest, and the member is named separately by memberId.
    /// </summary>
    Task<ApiResult<ClubMember>> UpdateMemberAsync(
        string memberId, UpdateClubMemberRequest update,
        CancellationToken ct = default);
    Task<ApiResult<object>> DeleteMemberAsync(
        string memberId, CancellationToken ct = default);

    // Estructuras de torneo
    Task<ApiResult<ClubStructureListResponse>> ListStructuresAsync(
        int limit = 100, int offset = 0,
        CancellationToken ct = default);
    /// <summary>
    /// Creation returns the stored structure.
    /// </summary>
    Task<ApiResult<ClubStructure>> CreateStructureAsync(
        CreateClubStructureRequest request, CancellationToken ct = default);
    /// <summary>
    /// Structures are deleted by slug, not by a numeric id.
    /// </summary>
    Task<ApiResult<object>> DeleteStructureAsync(
        string slug, CancellationToken ct = default);

    // Inscripciones online del clúb.
    Task<ApiResult<object>> SetOnlineRegistrationsAsync(
        bool enabled, CancellationToken ct = default);

    // Ciclo de vida del torneo publicado
    Task<ApiResult<PublishedTournamentListResponse>> ListPublishedTournamentsAsync(
        string? status = null, int limit = 100, int offset = 0,
        CancellationToken ct = default);
    /// <summary>
    /// Close, cancel, results and registration calls below all name a published tournament by a
    /// string tournamentId.
    /// </summary>
    Task<ApiResult<PublishedTournament>> PublishTournamentAsync(
        PublishTournamentRequest request, CancellationToken ct = default);
    /// <summary>
    /// Upsert: one call both creates and updates the club roster from the request.
    /// </summary>
    Task<ApiResult<ClubRosterResponse>> UpsertClubRosterAsync(
        ClubRosterRequest request, CancellationToken ct = default);
    /// <summary>
    /// Close and cancel return no useful body, only success or failure in the wrapper.
    /// </summary>
    Task<ApiResult<object>> ClosePublishedTournamentAsync(
        string tournamentId, CancellationToken ct = default);
    Task<ApiResult<object>> CancelPublishedTournamentAsync(
        string tournamentId, CancellationToken ct = default);

    // Bandeja de inscripciones del clúb.
    Task<ApiResult<TournamentRegistrationListResponse>> ListRegistrationsAsync(
        string tournamentId, string? status = null,
        int limit = 200, int offset = 0,
        CancellationToken ct = default);
    /// <summary>
    /// Confirm and reject act on one registration id and return the updated registration; a
    /// rejection reason is optional.
    /// </summary>
    Task<ApiResult<TournamentRegistration>> ConfirmRegistrationAsync(
        string registrationId, CancellationToken ct = default);
    Task<ApiResult<TournamentRegistration>> RejectRegistrationAsync(
        string registrationId, string? reason = null,
        CancellationToken ct = default);

    // Esquema de puntos y resultados del club.
    Task<ApiResult<PointScheme>> GetPointSchemeAsync(CancellationToken ct = default);
    /// <summary>
    /// Get, upsert and delete take no id, so the point scheme is addressed per club rather than per
    /// record.
    /// </summary>
    Task<ApiResult<PointScheme>> UpsertPointSchemeAsync(
        UpsertPointSchemeRequest request, CancellationToken ct = default);
    Task<ApiResult<object>> DeletePointSchemeAsync(CancellationToken ct = default);
    /// <summary>
    /// Results are published per tournament and answered with a PublishResultsResponse.
    /// </summary>
    Task<ApiResult<PublishResultsResponse>> PublishTournamentResultsAsync(
        string tournamentId, PublishResultsRequest request,
        CancellationToken ct = default);

    // Membresías y temporadas del club
    Task<ApiResult<ClubMembershipListResponse>> ListClubMembershipsAsync(
        string? status = null, int limit = 200, int offset = 0,
        CancellationToken ct = default);
    /// <summary>
    /// Approve, reject and revoke act on a membership id; reject and revoke also accept an optional
    /// reason.
    /// </summary>
    Task<ApiResult<object>> ApproveMembershipAsync(
        string membershipId, CancellationToken ct = default);
    Task<ApiResult<object>> RejectMembershipAsync(
        string membershipId, string? reason = null,
        CancellationToken ct = default);
    Task<ApiResult<object>> RevokeMembershipAsync(
        string membershipId, string? reason = null,
        CancellationToken ct = default);
    /// <summary>
    /// Unlike the other list calls, this one takes no paging or filter parameters.
    /// </summary>
    Task<ApiResult<SeasonListResponse>> ListSeasonsAsync(
        CancellationToken ct = default);
    Task<ApiResult<Season>> CreateSeasonAsync(
        CreateSeasonRequest request, CancellationToken ct = default);
    /// <summary>
    /// The season id is passed separately from the UpdateSeasonRequest body.
    /// </summary>
    Task<ApiResult<Season>> UpdateSeasonAsync(
        string seasonId, UpdateSeasonRequest request, CancellationToken ct = default);
    Task<ApiResult<object>> DeleteSeasonAsync(
        string seasonId, CancellationToken ct = default);
    
}
