using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Manages the local trial, the stored license key and remote activation
/// against the licensing gateway.
/// </summary>
public interface ILicenseService
{
    /// <summary>
    /// The currently stored license key, if any.
    /// </summary>
    string? LicenseKey { get; }

    /// <summary>
    /// True when either the local trial or the locally-stored license
    /// key is currently valid.
    /// </summary>
    bool IsLicenseValid();

    /// <summary>
    /// True when no license key is set yet AND the trial block hasn't expired.
    /// </summary>
    bool IsTrialActive();

    /// <summary>
    /// Computed days left in the trial. Zero / negative means expired.
    /// </summary>
    int TrialDaysRemaining => 0;

    /// <summary>
    /// True when both the local trial AND any stored license key have expired.
    /// </summary>
    bool IsExpired();

    /// <summary>
    /// True when the trial block read at startup did not pass verification.
    /// </summary>
    bool IsTampered { get; }

    /// <summary>
    /// Stores the provided license key locally. Does
    /// not validate against any server.
    /// </summary>
    bool ActivateLicense(string licenseKey);

    /// <summary>
    /// Resets the local trial clock to now.
    /// </summary>
    void RenewTrial();

    /// <summary>
    /// Email supplied at remote activation time. Null until the
    /// worker has been contacted at least once. Audit trail only — not auth.
    /// </summary>
    string? RemoteEmail { get; }

    /// <summary>
    /// Last tier reported by the gateway, or <c>null</c> if unknown
    /// (pre-activation or a failed verify).
    /// </summary>
    string? RemoteTier { get; }

    /// <summary>
    /// UTC date the gateway is willing to honor in-app updates through.
    /// </summary>
    System.DateTime? RemoteExpiresAt { get; }

    /// <summary>
    /// Activates the license key with the licensing gateway and stores the
    /// returned credentials locally.
    /// </summary>
    Task<RemoteLicenseActivationResult> ActivateRemoteAsync(
        string email, string licenseKey, CancellationToken ct = default);

    /// <summary>
    /// Re-checks the local license against the worker. Cheap healthcheck
    /// — used by background reconciliation and after long-running sessions.
    /// </summary>
    Task<RemoteLicenseVerificationResult> VerifyRemoteAsync(CancellationToken ct = default);

    /// <summary>
    /// Returns the (LicenseKey, HardwareId, WorkerToken) triple the desktop
    /// app needs to authenticate optional API-host operations — cloud
    /// backup, restore, listing. Returns <c>null</c> when remote activation
    /// hasn't completed yet.
    /// </summary>
    RemoteLicenseCredentials? GetRemoteCredentials();

    /// <summary>
    /// Add-ons tied to this license. Empty by default.
    /// </summary>
    IReadOnlyCollection<string> RemoteAddOns => Array.Empty<string>();
}

/// <summary>
/// Snapshot of the locally-stored remote-license credentials.
/// </summary>
public sealed record RemoteLicenseCredentials(string LicenseKey, string HardwareId, string WorkerToken);
