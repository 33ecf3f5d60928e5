/*
 * Manages tournament tables and their seats through ITableRepository. It creates numbered tables
 * with empty seats, closes them, moves, swaps and removes seated players, adjusts stacks and seats
 * new entrants. Each changing method loads tables, edits seat PlayerId and Stack values in memory,
 * then writes the changed tables back with SaveAsync. Lookups by tournament scan the tables from
 * GetByTournamentAsync in order, so a player is found at the first table holding that id.
 */
using System.Linq;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class TableService : ITableService
{
    private readonly ITableRepository _repo;

    public TableService(ITableRepository repo) => _repo = repo;

    public Task<List<TournamentTable>> GetTablesAsync(int tournamentId, CancellationToken ct = default) =>
        _repo.GetByTournamentAsync(tournamentId, ct);

    /// <summary>All tournament tables with seats; bypasses repository cache.</summary>
    public Task<List<TournamentTable>> GetTablesFreshAsync(int tournamentId, CancellationToken ct = default) =>
        _repo.GetByTournamentFreshAsync(tournamentId, ct);

    public async Task<TournamentTable> CreateTableAsync(int tournamentId, string name, int maxSeats, CancellationToken ct = default)
    {
        // Numbered after the highest existing table of the tournament, closed tables included.
        var existing = await _repo.GetByTournamentAsync(tournamentId, ct);
        // Example: existing numbers 1, 2 and 4 give the new table number 5, and a tournament with
        // no tables starts at 1.
        var table = new TournamentTable
        {
            TournamentId = tournamentId,
            Name = name,
            Number = existing.Count > 0 ? existing.Max(t => t.Number) + 1 : 1,
            MaxSeats = maxSeats,
            Status = TableStatus.Open
        };
        // Seats are numbered from 1 up to maxSeats, so a maxSeats of zero or less yields a table
        // with no seats.
        for (int i = 1; i <= maxSeats; i++)
            table.Seats.Add(new TableSeat { SeatNumber = i });

        await _repo.SaveAsync(table, ct);
        return table;
    }

    /// <summary>
    /// An unknown table id is ignored without an error.
    /// </summary>
    public async Task CloseTableAsync(int tableId, CancellationToken ct = default)
    {
        var table = await _repo.GetByIdAsync(tableId, ct);
        if (table != null)
        {
            table.Status = TableStatus.Closed;
            await _repo.SaveAsync(table, ct);
        }
    }

    public async Task MovePlayerAsync(int playerId, int fromTableId, int toTableId,
        int? toSeatNumber = null, CancellationToken ct = default)
    {
        var fromTable = await _repo.GetByIdAsync(fromTableId, ct);
        // When both ids match, the same instance is reused so the seat edits land on one object
        // and the reference check before the second save writes it only once.
        var toTable = fromTableId == toTableId ? fromTable : await _repo.GetByIdAsync(toTableId, ct);
        if (fromTable == null || toTable == null) return;

        // The source seat is found by player id, not by seat number; if the player is not at the
        // source table, nothing changes.
        var fromSeat = fromTable.Seats.FirstOrDefault(s => s.PlayerId == playerId);
        if (fromSeat == null) return;

        // Determine target seat
        var targetSeat = toSeatNumber.HasValue
            ? toTable.Seats.FirstOrDefault(s => s.SeatNumber == toSeatNumber.Value && !s.IsOccupied)
            : toTable.Seats.FirstOrDefault(s => !s.IsOccupied);

        if (targetSeat == null) return; // no free seat

        // Values are copied before the source is cleared, since clearing first would lose them.
        // IsDealer is not carried over.
        targetSeat.PlayerId = fromSeat.PlayerId;
        targetSeat.Stack    = fromSeat.Stack;
        fromSeat.PlayerId   = null;
        fromSeat.Stack      = 0;

        // Source table is saved before the target; moving within one table uses one instance and
        // saves it once.
        await _repo.SaveAsync(fromTable, ct);
        if (fromTable != toTable)
            await _repo.SaveAsync(toTable, ct);
    }

    /// <summary>
    /// Swaps occupants between two seats (possibly different tables).
    /// If the target seat is empty, the occupant simply moves into it.
    /// Returns false when no occupant at source, or no valid move was made.
    /// </summary>
    public async Task<bool> SwapOrMoveBySeatAsync(
        int fromTableId, int fromSeatNumber, int toTableId, int toSeatNumber,
        CancellationToken ct = default)
    {
        // Moving a seat onto itself counts as no move and reports false.
        if (fromTableId == toTableId && fromSeatNumber == toSeatNumber)
            return false;

        var fromTable = await _repo.GetByIdAsync(fromTableId, ct);
        if (fromTable == null)
            return false;

        var toTable = fromTableId == toTableId
            ? fromTable
            : await _repo.GetByIdAsync(toTableId, ct);
        if (toTable == null)
            return false;

        var fromSeat = fromTable.Seats.FirstOrDefault(s => s.SeatNumber == fromSeatNumber);
        var toSeat = toTable.Seats.FirstOrDefault(s => s.SeatNumber == toSeatNumber);
        // Only the source must be occupied; if the target is empty, the swap leaves the source
        // holding the target's empty values.
        if (fromSeat == null || toSeat == null || !fromSeat.IsOccupied)
            return false;

        (toSeat.PlayerId, fromSeat.PlayerId) = (fromSeat.PlayerId, toSeat.PlayerId);
        (toSeat.Stack, fromSeat.Stack) = (fromSeat.Stack, toSeat.Stack);

        // Both seats were changed, so both tables are saved, or the single shared table once.
        await _repo.SaveAsync(fromTable, ct);
        if (fromTable != toTable)
            await _repo.SaveAsync(toTable, ct);

        return true;
    }

    public async Task<bool> RemovePlayerAsync(int tournamentId, int playerId, CancellationToken ct = default)
    {
        // Search within this specific tournament only
        var tables = await _repo.GetByTournamentAsync(tournamentId, ct);
        // If a player id sits at more than one table, only the first matching seat of the first
        // such table is cleared.
        var fromTable = tables.FirstOrDefault(t => t.Seats.Any(s => s.PlayerId == playerId));
        if (fromTable == null) return false;

        var seat = fromTable.Seats.First(s => s.PlayerId == playerId);
        seat.PlayerId   = null;
        seat.Stack      = 0;
        // The dealer flag is reset here, unlike in the move and swap methods.
        seat.IsDealer   = false;

        await _repo.SaveAsync(fromTable, ct);
        return true;
    }

    public async Task<bool> AddChipsAsync(int tournamentId, int playerId, int chips, CancellationToken ct = default)
    {
        var tables = await _repo.GetByTournamentAsync(tournamentId, ct);
        var table = tables.FirstOrDefault(t => t.Seats.Any(s => s.PlayerId == playerId));
        if (table == null) return false;

        var seat = table.Seats.First(s => s.PlayerId == playerId);
        // A negative amount removes chips, and the result is clamped at zero: a stack of 500 with
        // chips of -800 becomes 0.
        seat.Stack = Math.Max(0, seat.Stack + chips);
        await _repo.SaveAsync(table, ct);
        return true;
    }

    public Task SaveAsync(TournamentTable table, CancellationToken ct = default) =>
        _repo.SaveAsync(table, ct);

    public async Task<NewPlayersSeatingResult> SeatNewPlayersAsync(
        int tournamentId,
        IReadOnlyList<int> playerIds,
        int startingStack,
        bool openNewTables,
        int newTableMaxSeats,
        int? randomSeed = null,
        CancellationToken ct = default)
    {
        // An empty list returns all-zero counts without reading or saving anything.
        if (playerIds.Count == 0)
            return new NewPlayersSeatingResult(0, 0, 0, 0);

        var tables = await _repo.GetByTournamentAsync(tournamentId, ct);
        // Closed tables take no new players but are still counted when numbering new tables below.
        var openTables = tables.Where(t => t.Status == TableStatus.Open).ToList();

        var result = TableAssignmentService.SeatIntoFreeSeats(
            openTables, playerIds, startingStack, randomSeed);

        // Every open table is saved, whether or not SeatIntoFreeSeats changed it.
        foreach (var t in openTables)
            await _repo.SaveAsync(t, ct);

        int createdTables = 0;
        int seatedInNewTables = 0;
        var unseated = result.UnseatedPlayerIds.ToList();

        if (openNewTables && unseated.Count > 0)
        {
            // A non-positive size falls back to 9 seats per new table.
            int maxSeats = newTableMaxSeats > 0 ? newTableMaxSeats : 9;
            // Example: with tables 1 to 3 loaded, new tables are numbered 4, 5 and so on.
            int nextNumber = tables.Count > 0 ? tables.Max(t => t.Number) + 1 : 1;
            int index = 0;

            while (index < unseated.Count)
            {
                var newTable = new TournamentTable
                {
                    TournamentId = tournamentId,
                    Name = $"Table {nextNumber}",
                    Number = nextNumber,
                    MaxSeats = maxSeats,
                    Status = TableStatus.Open
                };
                for (int s = 1; s <= maxSeats; s++)
                    newTable.Seats.Add(new TableSeat { SeatNumber = s });

                // Players fill seats from seat 1 upward. With 11 leftovers and 9 seats, the first
                // new table is full and the second gets seats 1 and 2.
                for (int s = 0; s < maxSeats && index < unseated.Count; s++)
                {
                    newTable.Seats[s].PlayerId = unseated[index];
                    newTable.Seats[s].Stack = startingStack;
                    seatedInNewTables++;
                    index++;
                }

                await _repo.SaveAsync(newTable, ct);
                createdTables++;
                nextNumber++;
            }

            // Every leftover now has a seat, so the returned unseated count is zero.
            unseated.Clear();
        }

        // The unseated count is nonzero only when new tables were not allowed.
        return new NewPlayersSeatingResult(
            result.SeatedCount,
            createdTables,
            seatedInNewTables,
            unseated.Count);
    }
}
