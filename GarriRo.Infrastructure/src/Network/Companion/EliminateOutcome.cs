using GarriRo.Infrastructure.Network.Contracts;

namespace GarriRo.Infrastructure.Network.Companion;

/// <summary>
/// Outcome of an elimination request: the result code, the response payload when there is
/// one, and an optional detail message.
/// </summary>
public sealed record EliminateOutcome(
    CroupierActionCode Code,
    EliminateResponse? Result = null,
    string? Detail = null);
