/*
 * Remote license contract. Activation sends email, license key and hardware id. Verification sends
 * the key, hardware id and a stored token. Each returns its own result object.
 */
using System.Threading;
using System.Threading.Tasks;

using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

public interface IRemoteLicenseService
{
    Task<RemoteLicenseActivationResult> ActivateAsync(
        string email,
        string licenseKey,
        string hardwareId,
        CancellationToken ct = default);

    /// <summary>
    /// Verifies a previously stored JWT.
    /// </summary>
    Task<RemoteLicenseVerificationResult> VerifyAsync(
        string licenseKey,
        string hardwareId,
        string token,
        CancellationToken ct = default);
}
