/*
 * Runs a multi-flight tournament: a parent record, flight tournaments that copy its settings and
 * link to it through ParentTournamentId, and a Day 2 tournament built from the players still alive
 * in chosen flights. CreateParentAsync has to run first, because AddFlightAsync and
 * CreateDay2Async reject any parent not marked IsMultiFlightParent. CreateDay2Async calls
 * GetSurvivorsAsync for each source flight, keeps one entry per player, shuffles them, creates
 * tables through the table service and seats each survivor with the stack carried over from the
 * flight. The class keeps no state of its own besides the random source.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public sealed class MultiFlightService(
    ITournamentRepository tournaments,
    ITableService tables,
    Random? rng = null) : IMultiFlightService
{
    private readonly ITournamentRepository _tournaments = tournaments;
    private readonly ITableService _tables = tables;
    /// <summary>
    /// With no Random injected, the shared instance is used; CreateDay2Async swaps in a seeded
    /// instance when the request carries a seed, so a seating can be reproduced.
    /// </summary>
    private readonly Random _rng = rng ?? Random.Shared;

    public async Task<Tournament> CreateParentAsync(
        MultiFlightParentRequest request,
        CancellationToken ct = default)
    {
        if (request is null) throw new ArgumentNullException(nameof(request));
        // IsNullOrWhiteSpace rejects a name made only of spaces, as well as null or empty.
        if (string.IsNullOrWhiteSpace(request.Name))
            throw new ArgumentException("Le nom du tournoi parent est requis.", nameof(request));

        // Season falls back to the current UTC year as text when the request leaves it null.
        var parent = new Tournament
        {
            Name = request.Name,
            Season = request.Season ?? DateTime.UtcNow.Year.ToString(),
            EditionNumber = request.EditionNumber,
            StartDateTime = DateTime.UtcNow,
            Status = TournamentStatus.Created,
            Format = request.Format,
            MaxPlayers = 0, // filled at Day 2 creation
            PlayersPerTable = request.PlayersPerTable,
            StartingStack = request.StartingStack,
            BuyInAmount = request.BuyInAmount,
            BuyInFees = request.BuyInFees,
            IsMultiFlightParent = true,
            FlightLabel = null,
            ParentTournamentId = null,
            CreatedAt = DateTime.UtcNow,
            UpdatedAt = DateTime.UtcNow
        };

        await _tournaments.AddAsync(parent, ct);
        return parent;
    }

    public async Task<Tournament> AddFlightAsync(
        int parentTournamentId,
        string flightLabel,
        CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(flightLabel))
            throw new ArgumentException("Le label de flight est requis.", nameof(flightLabel));

        // A missing id and a tournament that is not a parent both fail before anything is stored.
        var parent = await _tournaments.GetByIdAsync(parentTournamentId, ct)
            ?? throw new InvalidOperationException($"Tournoi parent {parentTournamentId} introuvable.");
        if (!parent.IsMultiFlightParent)
            throw new InvalidOperationException($"Le tournoi {parentTournamentId} n'est pas un parent multi-flight.");

        // The flight name joins the parent name and the label, so a parent "Main Event" with label
        // "1A" yields "Main Event - 1A"; format, stack, buy-in and bounty settings come from the
        // parent.
        var flight = new Tournament
        {
            Name = $"{parent.Name} - {flightLabel}",
            Season = parent.Season,
            EditionNumber = parent.EditionNumber,
            StartDateTime = DateTime.UtcNow,
            Status = TournamentStatus.Created,
            Format = parent.Format,
            MaxPlayers = 0,
            PlayersPerTable = parent.PlayersPerTable,
            StartingStack = parent.StartingStack,
            BuyInAmount = parent.BuyInAmount,
            BuyInFees = parent.BuyInFees,
            BountySharePercent = parent.BountySharePercent,
            FixedBountyAmount = parent.FixedBountyAmount,
            ParentTournamentId = parent.Id,
            FlightLabel = flightLabel,
            IsMultiFlightParent = false,
            CreatedAt = DateTime.UtcNow,
            UpdatedAt = DateTime.UtcNow
        };

        await _tournaments.AddAsync(flight, ct);
        return flight;
    }

    /// <summary>
    /// Filtering happens in memory over every tournament, and the Day 2 tournament also carries
    /// this ParentTournamentId, so once it exists it appears here next to the flights, ordered by
    /// CreatedAt.
    /// </summary>
    public async Task<IReadOnlyList<Tournament>> GetFlightsAsync(int parentTournamentId, CancellationToken ct = default)
    {
        var all = await _tournaments.GetAllAsync(ct);
        return all
            .Where(t => t.ParentTournamentId == parentTournamentId)
            .OrderBy(t => t.CreatedAt)
            .ToList();
    }

    /// <summary>
    /// A survivor is any TournamentPlayer not marked eliminated; the id is not checked to be a
    /// flight.
    /// </summary>
    public async Task<IReadOnlyList<FlightSurvivor>> GetSurvivorsAsync(int flightTournamentId, CancellationToken ct = default)
    {
        var tournament = await _tournaments.GetByIdAsync(flightTournamentId, ct)
            ?? throw new InvalidOperationException($"Flight {flightTournamentId} introuvable.");

        // The seats read here supply the stacks; a tournament with no tables yields an empty
        // lookup.
        var tables = await _tables.GetTablesFreshAsync(flightTournamentId, ct);

        // Build a lookup of playerId -> final stack across all tables of the flight.
        var stacks = tables
            .SelectMany(t => t.Seats)
            .Where(s => s.PlayerId.HasValue)
            .GroupBy(s => s.PlayerId!.Value)
            .ToDictionary(g => g.Key, g => g.Sum(s => s.Stack));

        // A survivor with no occupied seat gets a FinalStack of 0, an unloaded Player gives an
        // empty name, and a flight without a label falls back to the tournament name.
        return tournament.TournamentPlayers
            .Where(p => !p.IsEliminated)
            .Select(p => new FlightSurvivor(
                PlayerId: p.PlayerId,
                PlayerName: p.Player?.FullName ?? string.Empty,
                FinalStack: stacks.TryGetValue(p.PlayerId, out var s) ? s : 0,
                FromFlightId: tournament.Id,
                FromFlightLabel: tournament.FlightLabel ?? tournament.Name))
            .ToList();
    }

    public async Task<Day2CreationResult> CreateDay2Async(Day2CreationRequest request, CancellationToken ct = default)
    {
        if (request is null) throw new ArgumentNullException(nameof(request));
        if (request.SourceFlightIds is null || request.SourceFlightIds.Count == 0)
            throw new ArgumentException("Au moins un flight source est requis.", nameof(request));
        // Sizes outside 2 to 10 are rejected before any repository call.
        if (request.PlayersPerTable < 2 || request.PlayersPerTable > 10)
            throw new ArgumentException("PlayersPerTable doit etre entre 2 et 10.", nameof(request));

        var parent = await _tournaments.GetByIdAsync(request.ParentTournamentId, ct)
            ?? throw new InvalidOperationException($"Tournoi parent {request.ParentTournamentId} introuvable.");
        if (!parent.IsMultiFlightParent)
            throw new InvalidOperationException("Le tournoi parent n'est pas marque IsMultiFlightParent = true.");

        // Load survivors from every source flight.
        var allSurvivors = new List<FlightSurvivor>();
        // Survivors are appended flight by flight; a player who survived more than one flight
        // keeps only the entry with the largest stack, so gets one entry and one seat.
        foreach (var flightId in request.SourceFlightIds)
        {
            var survivors = await GetSurvivorsAsync(flightId, ct);
            allSurvivors.AddRange(survivors);
        }
        // OrderByDescending is stable, so on equal stacks the entry from the flight listed first
        // wins; a player with 12000 in one flight and 15000 in another keeps the 15000 entry.
        allSurvivors = allSurvivors
            .GroupBy(s => s.PlayerId)
            .Select(g => g.OrderByDescending(s => s.FinalStack).First())
            .ToList();

        // Checked after merging and before anything is saved, so an empty result leaves no Day 2
        // record behind.
        if (allSurvivors.Count == 0)
            throw new InvalidOperationException("Aucun survivant trouve dans les flights sources.");

        var rng = request.RandomSeed is int seed ? new Random(seed) : _rng;

        // Create the Day 2 tournament.
        var day2 = new Tournament
        {
            Name = $"{parent.Name} - Day 2",
            Season = parent.Season,
            EditionNumber = parent.EditionNumber,
            StartDateTime = DateTime.UtcNow,
            Status = TournamentStatus.Created,
            Format = parent.Format,
            MaxPlayers = allSurvivors.Count,
            PlayersPerTable = request.PlayersPerTable,
            StartingStack = parent.StartingStack,
            BuyInAmount = parent.BuyInAmount,
            BuyInFees = parent.BuyInFees,
            BountySharePercent = parent.BountySharePercent,
            FixedBountyAmount = parent.FixedBountyAmount,
            ParentTournamentId = parent.Id,
            FlightLabel = "Day 2",
            IsMultiFlightParent = false,
            CreatedAt = DateTime.UtcNow,
            UpdatedAt = DateTime.UtcNow
        };

        foreach (var survivor in allSurvivors)
        {
            // Players are attached before AddAsync so they are stored together with the Day 2
            // tournament.
            day2.TournamentPlayers.Add(new TournamentPlayer
            {
                PlayerId = survivor.PlayerId,
                IsEliminated = false
            });
        }

        // Must precede table creation, since CreateTableAsync receives day2.Id.
        await _tournaments.AddAsync(day2, ct);

        // Ordering by a fresh random key per player shuffles the list; with a fixed seed the same
        // input gives the same order.
        var shuffled = allSurvivors.OrderBy(_ => rng.Next()).ToList();

        // Distribute players into tables (balanced round-robin).
        var totalPlayers = shuffled.Count;
        // Ceiling division: 23 players at 9 per table gives 23 / 9 = 2.56, rounded up to 3 tables.
        var tablesNeeded = (int)Math.Ceiling((double)totalPlayers / request.PlayersPerTable);

        var seatMap = new List<Day2Seat>();
        var createdTables = new List<TournamentTable>();
        for (var i = 0; i < tablesNeeded; i++)
        {
            var tableName = $"Table {i + 1}";
            var table = await _tables.CreateTableAsync(day2.Id, tableName, request.PlayersPerTable, ct);
            createdTables.Add(table);
        }

        // Assign players round-robin across the new tables.
        for (var i = 0; i < shuffled.Count; i++)
        {
            var player = shuffled[i];
            // With 23 players and 3 tables, player i goes to table i % 3, so the tables receive 8,
            // 8 and 7 players and no two tables differ by more than one.
            var tableIndex = i % tablesNeeded;
            var table = createdTables[tableIndex];
            // Seats fill in rounds of one per table: players 0 to 2 take seat 1, players 3 to 5
            // seat 2, and player 22 lands at table 2, seat 8.
            var seatNumber = i / tablesNeeded + 1;
            // The seat is looked up by number among the seats the table service built for the new
            // table.
            var seat = table.Seats.FirstOrDefault(s => s.SeatNumber == seatNumber);
            // A player whose seat number has no matching seat on the created table is skipped and
            // left out of the seat map, so Seating can hold fewer entries than
            // TotalSurvivors.
            if (seat is null)
            {
                continue;
            }

            // The change is made on the in-memory table objects, which only reach storage in the
            // save loop below.
            seat.PlayerId = player.PlayerId;
            seat.Stack = player.FinalStack;
            seatMap.Add(new Day2Seat(
                player.PlayerId,
                player.PlayerName,
                player.FinalStack,
                tableIndex + 1,
                seatNumber,
                player.FromFlightLabel));
        }

        foreach (var t in createdTables)
        {
            // Tables are saved one at a time after every player has been placed.
            await _tables.SaveAsync(t, ct);
        }

        // TotalSurvivors counts all shuffled players, while Seating lists only the players who
        // found a seat.
        return new Day2CreationResult(
            TotalSurvivors: shuffled.Count,
            NumberOfTables: tablesNeeded,
            Seating: seatMap);
    }
}
