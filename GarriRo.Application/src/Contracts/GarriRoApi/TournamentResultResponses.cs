namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// Request body to write a tournament's final results.
/// </summary>
public sealed record PublishResultsRequest(
    IReadOnlyList<TournamentResultEntry> Results,
    bool ApplyPointScheme = true,
    bool CloseTournament = true);

/// <summary>
/// Response to a results publish; Count and Applied are whatever the service reports back, not
/// recomputed here.
/// </summary>
public sealed record PublishResultsResponse(string Status, int Count, bool Applied);

/// <summary>
/// One row of the recorded result. PlayerId is optional so results can be recorded
/// against players who don't (yet) have an account.
/// </summary>
public sealed record TournamentResultEntry(
    int Position,
    string FirstName,
    string LastName,
    string? PlayerId = null,
    int? Points = null,
    string? PrizeAmount = null);
