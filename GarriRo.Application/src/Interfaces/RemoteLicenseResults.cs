namespace GarriRo.Application.Interfaces;

/// <summary>
/// Answer of the licence server to an activation. <see cref="Error"/> is the server's code
/// ("network" when it could not be reached); <see cref="Message"/> is readable text.
/// </summary>
public sealed record RemoteLicenseActivationResult(
    bool Success,
    string? Token,
    string? Tier,
    DateTime? ExpiresAt,
    string? Error,
    string? Message,
    int? MaxDevices = null)
{
    public static RemoteLicenseActivationResult Network(string message) =>
        new(false, null, null, null, "network", message);
}

/// <summary>
/// Answer of the licence server to a verification; <see cref="Reason"/> says why it is not valid.
/// </summary>
public sealed record RemoteLicenseVerificationResult(
    bool Valid,
    string? Tier,
    DateTime? ExpiresAt,
    string? Reason,
    DateTime? LastVerifiedAt)
{
    public static RemoteLicenseVerificationResult Network() => new(false, null, null, "network", null);
}
