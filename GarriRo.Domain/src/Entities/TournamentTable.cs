/*
 * Holds a tournament table; its occupied and free counts are recounted from Seats on every read.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// A table of a tournament with its numbered seats.
/// </summary>
public class TournamentTable
{
    public int Id { get; set; }

    public int TournamentId { get; set; }

    public string Name { get; set; } = string.Empty;

    public int Number { get; set; }

    public int MaxSeats { get; set; }

    public TableStatus Status { get; set; }

    public List<TableSeat> Seats { get; set; } = new();

    public int OccupiedCount => Seats.Count(s => s.IsOccupied);

    /// <summary>
    /// Counted from Seats, not MaxSeats: an empty Seats list gives zero free seats.
    /// </summary>
    public int FreeSeats => Seats.Count(s => !s.IsOccupied);
}
