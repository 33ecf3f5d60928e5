namespace GarriRo.Domain.Entities;

/// <summary>
/// Reprezintă un loc ocupat sau liber la o masă de turneu (TournamentTable).
/// </summary>
public class TableSeat
{
    /// <summary>Identificatorul unic (primary key) al locului.</summary>
    public int Id { get; set; }

    /// <summary>ID-ul mesei de turneu parent (FK către TournamentTable).</summary>
    public int TableId { get; set; }

    /// <summary>Obiectul de navigare către masa unde se află locul (TournamentTable).</summary>
    public TournamentTable? Table { get; set; }

    /// <summary>Numărul locului la masă.</summary>
    public int SeatNumber { get; set; }

    /// <summary>ID-ul jucătorului care ocupă locul (opțional; null dacă e liber).</summary>
    public int? PlayerId { get; set; }

    /// <summary>Obiectul de navigare către jucătorul care stă la loc (opțional).</summary>
    public Player? Player { get; set; }

    /// <summary>Stack-ul curent al jucătorului la acest loc (chips).</summary>
    public int Stack { get; set; }

    /// <summary>Dealer button / dealer la acest loc.</summary>
    public bool IsButton { get; set; }
    /// <summary>
    /// Kept separate from IsButton; the shown code never syncs the two flags, so callers must set
    /// both.
    /// </summary>
    public bool IsDealer { get; set; }

    /// <summary>Adevărat dacă locul este ocupat de un jucător.</summary>
    public bool IsOccupied => PlayerId.HasValue;
}
