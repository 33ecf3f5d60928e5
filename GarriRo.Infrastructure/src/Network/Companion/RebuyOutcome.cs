/*
 * Result of a rebuy action: status code, optional response and detail.
 */
using GarriRo.Infrastructure.Network.Contracts;

namespace GarriRo.Infrastructure.Network.Companion;

public sealed record RebuyOutcome(
    CroupierActionCode Code,
    RebuyResponse? Result = null,
    string? Detail = null);
