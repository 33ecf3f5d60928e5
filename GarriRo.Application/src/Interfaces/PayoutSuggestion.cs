namespace GarriRo.Application.Interfaces;

/// <summary>
/// Output of the payout coach use case: how many ITM places and how the pool is split.
/// </summary>
public sealed record PayoutSuggestion(
    int PaidPlaces,
    IReadOnlyList<decimal> Percentages,
    string Rationale);
