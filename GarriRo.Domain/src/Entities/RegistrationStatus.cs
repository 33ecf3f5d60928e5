namespace GarriRo.Domain.Entities;

/// <summary>
/// Represents the registration status of a tournament participant.
/// </summary>
public enum RegistrationStatus
{
    /// <summary>
    /// Registration is confirmed and active.
    /// </summary>
    Confirmed = 0,

    /// <summary>
    /// Registration is pending confirmation.
    /// </summary>
    Pending = 1,

    /// <summary>
    /// Registration has been cancelled.
    /// </summary>
    Cancelled = 2
}
