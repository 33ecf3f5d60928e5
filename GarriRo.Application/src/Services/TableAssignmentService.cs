using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

public class TableAssignmentService
{
    /// <summary>
    /// Result of <see cref="TableAssignmentService.SeatIntoFreeSeats"/>.
    /// Returns how many players were seated and how many waited
    /// because the tournament's open tables were full, letting the
    /// caller show accurate UI feedback.
    /// </summary>
    public class SeatingResult
    {
        public int SeatedCount { get; set; }
        public List<int> UnseatedPlayerIds { get; set; } = new();
        public int FreeSeatsRemaining { get; set; }
    }
    /// <summary>
    /// Assigns players to tables using a randomized round-robin approach.
    /// Players are shuffled randomly, then distributed evenly across tables.
    /// This ensures random but balanced seating (équilibré et aléatoire).
    /// </summary>
    /// <param name="players">List of players to seat</param>
    /// <param name="tournamentId">Tournament ID</param>
    /// <param name="playersPerTable">Target players per table</param>
    /// <param name="startingStack">Initial chip count for each player</param>
    /// <param name="randomSeed">Optional random seed for reproducible results (for testing)</param>
    /// <returns>List of assigned tables with players</returns>
    public List<TournamentTable> AssignInitial(
        IEnumerable<Player> players,
        int tournamentId,
        int playersPerTable,
        int startingStack,
        int? randomSeed = null)
    {
        var playerList = players.ToList();
        // A non-positive table size is clamped to one so the ceiling division below never divides
        // by zero.
        if (playersPerTable <= 0) playersPerTable = 1;
        
        // Use provided seed for testing, or random one for production
        Random rng = randomSeed.HasValue 
            ? new Random(randomSeed.Value) 
            : new Random();

        // Step 1: Shuffle randomly (Fisher-Yates shuffle)
        for (int i = playerList.Count - 1; i > 0; i--)
        {
            int j = rng.Next(i + 1);
            (playerList[i], playerList[j]) = (playerList[j], playerList[i]);
        }

        // Step 2: Calculate how many tables needed
        int tableCount = (int)Math.Ceiling((double)playerList.Count / playersPerTable);
        // With no players there is still one empty table.
        if (tableCount == 0) tableCount = 1;

        // Step 3: Create empty tables
        int namePad = tableCount >= 10 ? 2 : 1;
        var assignedTables = new List<TournamentTable>();
        for (int t = 0; t < tableCount; t++)
        {
            var table = new TournamentTable
            {
                TournamentId = tournamentId,
                Name = $"{Services.Loc.T("Table.Default")}{(t + 1).ToString().PadLeft(namePad, '0')}",
                Number = t + 1,
                MaxSeats = playersPerTable
            };

            // Create seat records for every position up to
            // playersPerTable.
            for (int seat = 1; seat <= playersPerTable; seat++)
            {
                table.Seats.Add(new TableSeat
                {
                    SeatNumber = seat
                });
            }

            assignedTables.Add(table);
        }

        // Step 4: Distribute shuffled players round-robin across tables
        // This gives random but perfectly balanced distribution
        for (int i = 0; i < playerList.Count; i++)
        {
            int tableIndex = i % tableCount;
            var table = assignedTables[tableIndex];
            
            // Find next free seat at this table
            var freeSeat = table.Seats.First(s => !s.IsOccupied);
            freeSeat.PlayerId = playerList[i].Id;
            freeSeat.Player = playerList[i];
            freeSeat.Stack = startingStack;
        }

        return assignedTables;
    }

    /// <summary>
    /// Seats the given players into the free seats of the supplied
    /// tables only — never displaces an already-seated player.
    /// Players and free seats are both shuffled so the seating stays
    /// random.
    ///
    /// Returns a <see cref="SeatingResult"/> that records how many
    /// players were actually seated and how many stayed waiting
    /// because the open tables were full.
    /// </summary>
    public static SeatingResult SeatIntoFreeSeats(
        IReadOnlyList<TournamentTable> openTables,
        IEnumerable<int> playerIds,
        int startingStack,
        int? randomSeed = null)
    {
        // The same seed gives the same seating, because players and seats are shuffled from the
        // one generator in a fixed order.
        var rng = randomSeed.HasValue
            ? new Random(randomSeed.Value)
            : new Random();

        // Shuffle incoming players so the caller's ordering doesn't
        // produce predictable spots.
        var shuffledPlayerIds = playerIds.Distinct().ToList();
        Shuffle(shuffledPlayerIds, rng);

        // Pull every free seat across the supplied tables into a
        // single pool.
        var freeSeats = openTables
            .SelectMany(t => t.Seats)
            .Where(s => !s.IsOccupied)
            .ToList();
        // Shuffling the pooled seats spreads late entrants across tables instead of filling the
        // first table's seats first.
        Shuffle(freeSeats, rng);

        var result = new SeatingResult();
        // Seats only as many players as there are free seats. Any extra players are left in
        // shuffled order and reported as unseated.
        int toSeat = Math.Min(shuffledPlayerIds.Count, freeSeats.Count);
        for (int i = 0; i < toSeat; i++)
        {
            // Only the id and stack are set here, and the Player navigation is not set. Occupied
            // seats were filtered out above, so no seated player is moved.
            freeSeats[i].PlayerId = shuffledPlayerIds[i];
            freeSeats[i].Stack = startingStack;
            result.SeatedCount++;
        }

        result.UnseatedPlayerIds = shuffledPlayerIds.Skip(toSeat).ToList();
        result.FreeSeatsRemaining = freeSeats.Count - toSeat;
        return result;
    }

    /// <summary>Fisher-Yates shuffle.</summary>
    private static void Shuffle<T>(IList<T> list, Random rng)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = rng.Next(i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
    }
}
