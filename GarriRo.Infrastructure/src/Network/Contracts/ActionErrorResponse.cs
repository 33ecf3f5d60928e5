namespace GarriRo.Infrastructure.Network.Contracts;

/// <summary>
/// Generic success/error envelope for the companion player-action endpoints.
/// <c>Reason</c> is a short machine-readable tag; <c>Detail</c> is optional free-form text.
/// </summary>
public sealed record ActionErrorResponse(
    bool Ok,
    string Reason,
    string? Detail = null);
