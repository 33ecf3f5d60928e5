namespace GarriRo.Application.Contracts.GarriRoApi;

// Request and response shapes for issuing a licence token.

public sealed record IssueTokenRequest(
    string LicenseKey,
    string HardwareId,
    string WorkerToken);

/// <summary>
/// ExpiresAt is kept as a string, so parsing it into a date is left to the caller.
/// </summary>
public sealed record IssueTokenResponse(
    string Token,
    string Tier,
    string ExpiresAt);
