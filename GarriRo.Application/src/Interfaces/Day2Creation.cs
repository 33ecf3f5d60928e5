namespace GarriRo.Application.Interfaces;

/// <summary>
/// A player still in after a flight, with the chips carried to Day 2.
/// </summary>
public sealed record FlightSurvivor(int PlayerId, string PlayerName, int FinalStack, int FromFlightId, string FromFlightLabel);

/// <summary>
/// A Day 2 seat drawn for a survivor.
/// </summary>
public sealed record Day2Seat(int PlayerId, string PlayerName, int Stack, int TableNumber, int SeatNumber, string FromFlightLabel);

/// <summary>
/// Builds Day 2 from the survivors of the given flights; a seed makes the draw repeatable.
/// </summary>
public sealed record Day2CreationRequest(
    int ParentTournamentId,
    IReadOnlyCollection<int> SourceFlightIds,
    int PlayersPerTable,
    int? RandomSeed = null);

/// <summary>
/// The Day 2 seating: survivors seated, tables opened, and each seat.
/// </summary>
public sealed record Day2CreationResult(
    int TotalSurvivors,
    int NumberOfTables,
    IReadOnlyList<Day2Seat> Seating);
