using System.Globalization;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>Occupancy state used to colour a table tile.</summary>
public enum TableOccupancyState
{
    /// <summary>Some seats free but not empty — the normal play state.</summary>
    InPlay = 1,
    /// <summary>All seats filled.</summary>
    Full = 0,
    /// <summary>No player seated.</summary>
    Empty = 2,
}

/// <summary>One table in the overview, with its live occupancy.</summary>
public sealed record TableSummary(
    int TableId,
    int Number,
    string Name,
    int Occupied,
    int MaxSeats,
    int FreeSeats,
    TableOccupancyState State,
    bool BalancingSuggested,
    IReadOnlyList<SeatSummary> Seats)
{
    /// <summary>Display/search form of the seat count: <c>x/max</c>.</summary>
    public string OccupancyText => $"{Occupied}/{MaxSeats}";
}

/// <summary>
/// Pure read-model + search logic for the table overview.
///
/// Search:
///   1. tables by their number or a part of their name,
///   2. players by a part of their name, preferring a name that starts with the query.
///
/// Everything here is stateless: callers pass in the tournament's current tables
/// and its player lookup. The projection never mutates a table.
/// </summary>
public static class TableOverview
{
    /// <summary>
    /// Invariant culture keeps matching the same on every machine; ignoring non-spacing marks lets
    /// a query without accents match an accented name.
    /// </summary>
    private static readonly CompareInfo Comparer = CultureInfo.InvariantCulture.CompareInfo;
    private const CompareOptions SearchOptions = CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace;

    /// <summary>Projects the given tables (ordered by table number) into display rows.</summary>
    /// <param name="playerNames">id → display name; a seat whose player is missing shows a placeholder, it never throws.</param>
    /// <param name="balancingTableIds">
    /// Tables that take part in a proposed balancing round; they get a marker.
    /// </param>
    public static IReadOnlyList<TableSummary> Build(
        IEnumerable<TournamentTable> tables,
        IReadOnlyDictionary<int, string> playerNames,
        IReadOnlySet<int>? balancingTableIds = null)
    {
        ArgumentNullException.ThrowIfNull(tables);
        ArgumentNullException.ThrowIfNull(playerNames);

        return tables
            .OrderBy(static t => t.Number)
            .Select(table =>
            {
                // Seats are sorted by seat number here so each tile lists them in order,
                // independent of the table's storage order.
                List<SeatSummary> seats = table.Seats
                    .OrderBy(static s => s.SeatNumber)
                    .Select(seat => new SeatSummary(
                        table.Id,
                        seat.SeatNumber,
                        seat.PlayerId,
                        seat.PlayerId is int playerId ? PlayerName(playerId, playerNames) : null,
                        seat.PlayerId is null ? 0 : seat.Stack))
                    .ToList();

                int occupied = table.OccupiedCount;
                // Full uses >= rather than ==, so a table seated beyond MaxSeats still shows as
                // full instead of in play.
                TableOccupancyState state = occupied == 0
                    ? TableOccupancyState.Empty
                    : occupied >= table.MaxSeats ? TableOccupancyState.Full : TableOccupancyState.InPlay;

                return new TableSummary(
                    table.Id,
                    table.Number,
                    table.Name,
                    occupied,
                    table.MaxSeats,
                    Math.Max(0, table.FreeSeats),
                    state,
                    balancingTableIds?.Contains(table.Id) ?? false,
                    seats);
            })
            .ToList();
    }

    /// <summary>
    /// Tables touched by a proposed balancing plan — the sources, targets and (for an
    /// equalisation) the tables that get taped off — for the overview marker.
    /// </summary>
    public static IReadOnlySet<int> TablesInvolvedIn(BalancingPlan? plan)
    {
        // A missing plan yields an empty set, so no table gets a marker.
        HashSet<int> ids = [];
        if (plan is null)
        {
            return ids;
        }

        foreach (BalancingMove move in plan.Moves)
        {
            // A table that is both a source and a target appears only once, because the set drops
            // duplicates.
            ids.Add(move.FromTableId);
            ids.Add(move.ToTableId);
        }

        foreach (int closed in plan.ClosedTableIds)
        {
            ids.Add(closed);
        }

        return ids;
    }

    /// <summary>
    /// True when a table matches the query: its number is given, the name contains it, or any seated player's name contains it.
    /// An empty/blank query matches everything.
    /// </summary>
    public static bool Matches(TableSummary table, string? query)
    {
        ArgumentNullException.ThrowIfNull(table);

        // A blank query matches every table, so the filter returns the full list.
        if (string.IsNullOrWhiteSpace(query))
        {
            return true;
        }

        string trimmed = query.Trim();
        // The number must equal the trimmed query exactly, so "1" finds table 1 but not table 12;
        // the name only needs to contain the query.
        if (Contains(table.Name, trimmed) || table.Number.ToString(CultureInfo.InvariantCulture) == trimmed)
        {
            return true;
        }

        // Empty seats have no name and are skipped, so they never match a query.
        return table.Seats.Any(seat => seat.PlayerName is not null && Contains(seat.PlayerName, trimmed));
    }

    /// <summary>Filters tables by <see cref="Matches"/>; an empty query returns everything unchanged.</summary>
    public static IReadOnlyList<TableSummary> Filter(IEnumerable<TableSummary> tables, string? query)
        => tables.Where(t => Matches(t, query)).ToList();

    /// <summary>
    /// Finds the first seat whose player matches the query — a name starting with the query first, then any
    /// name containing it, in table order. Returns <c>null</c> for a blank query or no match.
    /// </summary>
    public static SeatSummary? FindPlayer(IEnumerable<TableSummary> tables, string? query)
    {
        if (string.IsNullOrWhiteSpace(query))
        {
            return null;
        }

        string trimmed = query.Trim();
        // Tables are re-sorted by number so the search walks them in table order even when the
        // input is in another order.
        List<SeatSummary> seats = tables
            .OrderBy(static t => t.Number)
            .SelectMany(static t => t.Seats)
            .Where(seat => seat.PlayerName is not null && Contains(seat.PlayerName, trimmed))
            .ToList();

        // Prefix matches win over plain substring matches; within each group the first seat in
        // table and seat order is taken. For the query "an", "Anna" at table 3 beats "Jan" at
        // table 1.
        return seats.FirstOrDefault(seat => Comparer.IsPrefix(seat.PlayerName!, trimmed, SearchOptions))
               ?? seats.FirstOrDefault();
    }

    private static bool Contains(string haystack, string needle)
        => Comparer.IndexOf(haystack, needle, SearchOptions) >= 0;

    /// <summary>
    /// A missing, blank or whitespace name falls back to "#" plus the id, so player 42 shows as
    /// "#42" and stays searchable.
    /// </summary>
    private static string PlayerName(int playerId, IReadOnlyDictionary<int, string> playerNames)
        => playerNames.TryGetValue(playerId, out string? name) && !string.IsNullOrWhiteSpace(name)
            ? name
            : $"#{playerId}";
}
