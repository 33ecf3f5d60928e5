namespace GarriRo.Infrastructure.Network.Auth;

/// <summary>
/// Represents an authenticated croupier session, tracked in memory. Identified
/// by an opaque random id. Expiration is
/// sliding: each authenticated request refreshes <see cref="LastActivityAt"/>,
/// and sessions idle longer than the configured TTL are dropped.
/// </summary>
public sealed class CroupierSession
{
    public required string SessionId { get; init; }
    public required DateTimeOffset CreatedAt { get; init; }
    /// <summary>
    /// Mutable and written by SessionStore.Touch without a lock; the other members are fixed at
    /// creation.
    /// </summary>
    public DateTimeOffset LastActivityAt { get; set; }
    public string? CroupierId { get; init; }
    /// <summary>
    /// Null when the session is not tied to a table.
    /// </summary>
    public int? AssignedTableId { get; init; }
}
