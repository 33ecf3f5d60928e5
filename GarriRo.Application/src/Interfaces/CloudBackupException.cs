using System;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Thrown when a cloud backup call fails. Wraps
/// provider-specific exceptions in one type so callers can catch a
/// single shape regardless of which cloud is in use.
/// </summary>
public sealed class CloudBackupException : Exception
{
    /// <summary>
    /// Use this overload when the failure is detected locally and no provider exception exists to
    /// wrap.
    /// </summary>
    public CloudBackupException(string message) : base(message) { }

    /// <summary>
    /// Keeps the provider exception as InnerException so its details survive while callers catch a
    /// single type.
    /// </summary>
    public CloudBackupException(string message, Exception inner) : base(message, inner) { }

    /// <summary>HTTP status code, when the failure was an HTTP response.</summary>
    public int? HttpStatusCode { get; init; }

    /// <summary>Provider that produced the error (e.g., <c>gdrive</c>).</summary>
    public string? ProviderId { get; init; }
}
