namespace GarriRo.Application.Services;

using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.ValueObjects;

/// <summary>
/// Calcola spostamenti di giocatori tra tavoli per bilanciare l'occupazione
/// rispettando soglia e modalità (merge / open table).
/// Algoritmo euristico, NON ottimo: l'obiettivo è "abbastanza vicini alla cap",
/// non una distribuzione perfettamente egualitaria. Random per interpretazione.
/// </summary>
public class TableBalancingService
{
    private readonly Random _rng;

    public TableBalancingService(Random? rng = null)
    {
        // A seeded Random can be passed in to get a repeatable plan.
        _rng = rng ?? Random.Shared;
    }

    /// <summary>
    /// Produce un piano di bilanciamento. Le mosse vanno applicate sequenzialmente
    /// perché aggiornano lo stato dei tavoli.
    /// </summary>
    public BalancingPlan ComputePlan(
        IReadOnlyList<TournamentTable> tables,
        TableBalancingRules? rules = null)
    {
        rules ??= TableBalancingRules.Default;

        var moves = new List<BalancingMove>();
        var closed = new List<int>();

        // Lavoriamo su una copia di stato per non toccare gli oggetti originali
        // fino a conferma: qui restituiamo solo il piano, applicazione esterna.
        var workingCopies = tables
            .Where(t => t.Status == TableStatus.Open)
            .Select(Clone)
            .OrderBy(t => t.Number)
            .ToList();

        // Closed tables are left out of the working copies, so the balancing loop below only
        // spreads players over tables still open.
        if (rules.AllowMerge)
        {
            // Chiude i tavoli con numero più alto finché gli altri possono ospitare tutti i giocatori.
            while (workingCopies.Count > 1)
            {
                var lastTable = workingCopies[^1];
                var totalOccupied = workingCopies.Sum(t => t.OccupiedCount);
                var remainingCapacity = workingCopies
                    .Where(t => t.Id != lastTable.Id)
                    .Sum(t => t.MaxSeats);

                // Merging stops at the first table that cannot be absorbed; lower-numbered tables
                // are never tried. Example: 9 players, three 6-seat tables, the last closes (9 ≤
                // 12), then the next closes only if 9 ≤ 6, so it stops.
                if (totalOccupied > remainingCapacity)
                    break; // non c'è spazio, niente più merge

                // Seats are snapshotted before moving, because MovePlayer clears each source seat
                // while the loop runs.
                foreach (var seat in lastTable.Seats.Where(s => s.IsOccupied).OrderBy(s => s.SeatNumber).ToList())
                {
                    var candidates = workingCopies.Where(t => t.Id != lastTable.Id && t.FreeSeats > 0).ToList();
                    // Cannot happen after the capacity check passed, but stops the loop instead of
                    // indexing an empty list.
                    if (candidates.Count == 0) break;

                    var target = PickByOccupancy(candidates);
                    var free = target.Seats.Where(s => !s.IsOccupied).ToList();
                    var newSeat = free[_rng.Next(free.Count)];

                    MovePlayer(seat, target, newSeat, lastTable.Id, moves);
                }

                // The emptied table goes into the plan even though its seats in the working copy
                // are now all free.
                closed.Add(lastTable.Id);
                workingCopies.Remove(lastTable);
            }
        }

        // Passa un giocatore dal tavolo più pieno a quello più vuoto
        // finché la differenza di occupazione è dentro la soglia (o non possiamo migliorare).
        while (workingCopies.Count > 1)
        {
            // Ties go to the first table in number order, because OrderBy is stable.
            var fullest = workingCopies.OrderByDescending(t => t.OccupiedCount).First();
            var emptiest = workingCopies.OrderBy(t => t.OccupiedCount).First();

            // With Threshold 1, counts 7 and 5 cause one move, reaching 6 and 6; counts 6 and 5
            // stop here.
            if (fullest.OccupiedCount - emptiest.OccupiedCount <= Math.Max(rules.Threshold, 1)) break;
            // Reaching this means emptiest is full, so every table is full and no move can help.
            if (emptiest.FreeSeats == 0) break;

            var occupiedSeats = fullest.Seats.Where(s => s.IsOccupied).ToList();
            var seatToMove = occupiedSeats[_rng.Next(occupiedSeats.Count)];
            var freeSeats = emptiest.Seats.Where(s => !s.IsOccupied).ToList();
            var toSeat = freeSeats[_rng.Next(freeSeats.Count)];

            MovePlayer(seatToMove, emptiest, toSeat, fullest.Id, moves);
        }

        return new BalancingPlan(moves, closed);
    }

    /// <summary>
    /// Sceglie un tavolo a caso tra quelli con minor occupazione (per l'indecisione tra più tavoli).
    /// </summary>
    private TournamentTable PickByOccupancy(List<TournamentTable> candidates)
    {
        // Candidates is never empty here, since the caller checks the count first; Min would throw
        // on an empty list.
        var minOccupancy = candidates.Min(t => t.OccupiedCount);
        var lowest = candidates.Where(t => t.OccupiedCount == minOccupancy).ToList();
        return lowest[_rng.Next(lowest.Count)];
    }

    private static void MovePlayer(
        TableSeat from,
        TournamentTable toTableWorkingCopy,
        TableSeat toSeat,
        int fromTableId,
        List<BalancingMove> moves)
    {
        // playerId.Value è safe: chiamiamo MovePlayer solo su seat IsOccupied.
        var playerId = from.PlayerId!.Value;

        // The working copy is updated right away so later choices see the new counts; the real
        // tables stay untouched.
        toSeat.PlayerId = playerId;
        toSeat.Stack = from.Stack;

        moves.Add(new BalancingMove(fromTableId, from.SeatNumber, toTableWorkingCopy.Id, toSeat.SeatNumber, playerId));

        from.PlayerId = null;
        from.Stack = 0;
    }

    private static TournamentTable Clone(TournamentTable source) => new()
    {
        Id = source.Id,
        TournamentId = source.TournamentId,
        Name = source.Name,
        Number = source.Number,
        MaxSeats = source.MaxSeats,
        Status = source.Status,
        Seats = [.. source.Seats.Select(s => new TableSeat
        {
            Id = s.Id,
            TableId = s.TableId,
            SeatNumber = s.SeatNumber,
            PlayerId = s.PlayerId,
            Stack = s.Stack,
            IsButton = s.IsButton,
            IsDealer = s.IsDealer
        })]
    };
}

/// <summary>
/// Piano di bilanciamento calcolato ma non ancora applicato.
/// Le mosse vanno applicate in sequenza.
/// </summary>
public record BalancingPlan(List<BalancingMove> Moves, List<int> ClosedTableIds)
{
    /// <summary>
    /// A plan with no moves but with closed tables, such as an empty table closed, still counts as
    /// work to do.
    /// </summary>
    public bool IsEmpty => Moves.Count == 0 && ClosedTableIds.Count == 0;
}

/// <summary>Singolo spostamento: il giocatore X lascia il tavolo A/seat Y e va sul tavolo B/seat Z.</summary>
public record BalancingMove(
    int FromTableId,
    int FromSeatNumber,
    int ToTableId,
    int ToSeatNumber,
    int PlayerId);
