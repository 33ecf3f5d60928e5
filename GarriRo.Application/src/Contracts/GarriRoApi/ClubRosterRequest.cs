namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// A club's roster, sent as a list of LocalPlayerRecord.
/// </summary>
public sealed record ClubRosterRequest(
    IReadOnlyList<LocalPlayerRecord> Members);

/// <summary>
/// Returned by the service after a roster save; Count is the number it reports.
/// </summary>
public sealed record ClubRosterResponse(int Count);
