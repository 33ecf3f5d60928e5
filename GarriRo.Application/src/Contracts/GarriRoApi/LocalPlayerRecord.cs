namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// A locally known player, used in PublishTournamentRequest's LocalPlayers
/// list and in ClubRosterRequest.
/// </summary>
public sealed record LocalPlayerRecord(
    string  FirstName,
    string  LastName,
    string? Nickname  = null,
    string? EmailHash = null);
