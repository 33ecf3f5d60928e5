/*
 * Describes external player profiles: candidates to choose between, and the earnings stats for one
 * profile, whose currency defaults to USD.
 */
namespace GarriRo.Application.Interfaces;

public sealed record PlayerStatsCandidate(
    string Name,
    string ProfileUrl,
    string Country,
    string CityOrState);

public sealed record PlayerExternalStats(
    string ProfileUrl,
    string Name,
    decimal LiveEarnings,
    decimal? BestCash,
    int? CashCount,
    string Country,
    string Currency = "USD");
