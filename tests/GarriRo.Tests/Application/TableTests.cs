/*
 * Exercises initial and late seating through TableAssignmentService, and balancing and merging
 * plans through TableBalancingService. Tables are built directly as TournamentTable objects with
 * numbered TableSeat rows. Fixed random seeds make every plan repeatable. Results are read through
 * OccupiedCount, the seat player ids, and the Moves and ClosedTableIds of a plan.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Tests.Application;

public class TableTests
{
    /// <summary>
    /// Builds players with ids 1 to count; no other field is set.
    /// </summary>
    private static List<Player> Players(int count) => Enumerable.Range(1, count).Select(i => new Player { Id = i }).ToList();

    /// <summary>A table with the given seats, the first <paramref name="players"/> of them taken by ids from firstId.</summary>
    private static TournamentTable Table(int id, int number, int seats, int players, int firstId = 0) => new()
    {
        Id = id,
        Number = number,
        MaxSeats = seats,
        Seats = Enumerable.Range(1, seats)
            .Select(s => new TableSeat { SeatNumber = s, PlayerId = s <= players ? firstId + s : null, Stack = s <= players ? 1000 : 0 })
            .ToList()
    };

    [Fact]
    public void Initial_seating_spreads_every_player_evenly_and_a_seed_repeats_it()
    {
        var service = new TableAssignmentService();
        // Fourteen players at six-seat tables need three tables, and the test expects an even
        // spread of 5, 5, 4 rather than tables filled in turn (6, 6, 2).
        var tables = service.AssignInitial(Players(14), 3, 6, 5000, randomSeed: 42);

        Assert.Equal([5, 5, 4], tables.Select(t => t.OccupiedCount));
        Assert.Equal(Enumerable.Range(1, 14), tables.SelectMany(t => t.Seats).Where(s => s.IsOccupied).Select(s => s.PlayerId!.Value).Order());
        Assert.All(tables.SelectMany(t => t.Seats).Where(s => s.IsOccupied), s => Assert.Equal(5000, s.Stack));
        // The second argument becomes every table's TournamentId and the third its seat count,
        // empty seats included.
        Assert.All(tables, t => Assert.Equal((3, 6), (t.TournamentId, t.Seats.Count)));

        // The same seed with the same input must give exactly the same seat-by-seat layout.
        var again = service.AssignInitial(Players(14), 3, 6, 5000, randomSeed: 42);
        Assert.Equal(Seating(tables), Seating(again));
    }

    /// <summary>
    /// Flattens tables into (name, seat number, player id) triples so that two seatings can be
    /// compared in order.
    /// </summary>
    private static IEnumerable<(string, int, int?)> Seating(List<TournamentTable> tables) =>
        tables.SelectMany(t => t.Seats.Select(s => (t.Name, s.SeatNumber, s.PlayerId)));

    [Fact]
    public void Initial_seating_names_tables_by_number_and_always_opens_one()
    {
        var service = new TableAssignmentService();

        // Sixty players at six seats fill exactly ten tables, which shows names padded to two
        // digits once the count reaches ten.
        var ten = service.AssignInitial(Players(60), 1, 6, 100, randomSeed: 1);
        Assert.Equal(["Table 01", "Table 10"], new[] { ten[0].Name, ten[9].Name });
        Assert.Equal(Enumerable.Range(1, 10), ten.Select(t => t.Number));

        // With no players and zero seats the service still opens one table, named without padding
        // and given one seat.
        var empty = Assert.Single(service.AssignInitial([], 1, 0, 100));
        Assert.Equal(("Table 1", 1, 0), (empty.Name, empty.MaxSeats, empty.OccupiedCount));
    }

    [Fact]
    public void Late_players_fill_free_seats_only_and_the_rest_wait()
    {
        // Three seats: seat 1 is held by player 99 (firstId 98 plus seat 1), and seats 2 and 3 are
        // free.
        var table = Table(1, 1, 3, 1, firstId: 98);

        // The ids contain a duplicate 2, and only two seats are free. So two players are seated
        // and one distinct id waits, which shows the duplicate counts once.
        var result = TableAssignmentService.SeatIntoFreeSeats([table], [1, 2, 2, 3], 700, randomSeed: 5);

        Assert.Equal((2, 0), (result.SeatedCount, result.FreeSeatsRemaining));
        Assert.Single(result.UnseatedPlayerIds);
        Assert.Equal(99, table.Seats[0].PlayerId);
        // The two seated ids plus the one left waiting make exactly 1, 2, 3, whichever ones the
        // seed chose to seat.
        Assert.Equal(new[] { 1, 2, 3 }, table.Seats.Skip(1).Select(s => s.PlayerId!.Value).Append(result.UnseatedPlayerIds[0]).Order());
        Assert.All(table.Seats.Skip(1), s => Assert.Equal(700, s.Stack));
    }

    [Fact]
    public void Balancing_moves_players_until_tables_are_within_the_threshold_without_touching_them()
    {
        // Seven players against five with a threshold of 1: one move from table 1 to table 2 gives
        // 6 and 6. Table 3 is closed and empty, so it must not receive anyone.
        var tables = new[] { Table(1, 1, 9, 7), Table(2, 2, 9, 5, firstId: 100), Table(3, 3, 9, 0) };
        tables[2].Status = TableStatus.Closed;

        var plan = new TableBalancingService(new Random(3)).ComputePlan(tables, new TableBalancingRules(false, 1));

        var move = Assert.Single(plan.Moves);
        Assert.Equal((1, 2), (move.FromTableId, move.ToTableId));
        // Computing a plan moves nobody, so table 1 still holds seven players.
        Assert.Equal(7, tables[0].OccupiedCount);
        Assert.Empty(plan.ClosedTableIds);
    }

    [Fact]
    public void Merging_closes_the_last_table_while_the_others_can_seat_everyone()
    {
        var tables = new[] { Table(1, 1, 6, 3), Table(2, 2, 6, 3, firstId: 10), Table(3, 3, 6, 3, firstId: 20) };

        // Nine players fit on two six-seat tables, so the plan closes the highest-numbered table
        // and moves its three players (21 to 23) elsewhere.
        var plan = new TableBalancingService(new Random(7)).ComputePlan(tables);

        Assert.Equal([3], plan.ClosedTableIds);
        Assert.Equal(3, plan.Moves.Count);
        Assert.All(plan.Moves, m => Assert.Equal(3, m.FromTableId));
        Assert.Equal([21, 22, 23], plan.Moves.Select(m => m.PlayerId).Order());
    }

    [Fact]
    public void Full_tables_give_no_move_even_past_the_threshold()
    {
        // Nine of nine against six of six is a gap of three, above the threshold, yet with no free
        // seat no move is possible.
        var plan = new TableBalancingService(new Random(1)).ComputePlan(
            [Table(1, 1, 9, 9), Table(2, 2, 6, 6, firstId: 10)], new TableBalancingRules(false, 1));

        Assert.True(plan.IsEmpty);
    }

    [Fact]
    public void Merging_closes_the_highest_numbered_table_whatever_the_list_order()
    {
        // Ids and numbers are crossed here (id 20 has number 2), so the closed table is chosen by
        // Number, not by Id or list position.
        var plan = new TableBalancingService(new Random(7)).ComputePlan([Table(20, 2, 6, 2), Table(10, 1, 6, 2, firstId: 10)]);

        Assert.Equal([20], plan.ClosedTableIds);
    }

    [Fact]
    public void A_zero_threshold_stops_when_no_move_can_narrow_the_gap()
    {
        // Six against five with threshold 0: any move only turns the gap into five against six, so
        // the plan must end empty instead of looping. The five-second wait catches a loop.
        var tables = new[] { Table(1, 1, 9, 6), Table(2, 2, 9, 5, firstId: 100) };

        var planning = Task.Run(() => new TableBalancingService(new Random(1)).ComputePlan(tables, new TableBalancingRules(false, 0)));

        Assert.True(planning.Wait(TimeSpan.FromSeconds(5)));
        Assert.True(planning.Result.IsEmpty);
    }
}
