using System;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// Persistent record of license / trial state on this machine: a local activation key with the
/// trial start date, and the fields of a remote login session.
/// </summary>
public class LicenseRegistryModel
{
    /// <summary>
    /// Every property is null in the empty model that LoadLicense returns when no store file
    /// exists.
    /// </summary>
    public string? LicenseKey { get; set; }

    public DateTime? TrialStarted { get; set; }

    // --- Remote login ---

    public string? RemoteEmail { get; set; }

    public string? RemoteLicenseKey { get; set; }

    /// <summary>Session token. Stored encrypted on disk when a protector is available.</summary>
    public string? RemoteToken { get; set; }

    public string? RemoteTier { get; set; }

    public DateTime? RemoteExpiresAt { get; set; }

    public DateTime? LastVerifiedAt { get; set; }

    public string? RemoteHardwareId { get; set; }
}
