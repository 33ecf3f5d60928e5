using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

/// <summary>
/// Ticket-ul de Admitere (Ticket de Satelit), primit de jucător dintr-o Satelit.
/// Reprezintă dreptul de a se înscrie gratuit în turneul final.
/// </summary>
public class SatelliteTicket
{
    /// <summary>
    /// Primary key; every other field here can be edited after issue, so this is the stable handle
    /// for the ticket.
    /// </summary>
    public int Id { get; set; }

    /// <summary>ID-ul Satelit-ei sursă.</summary>
    public int SatelliteId { get; set; }
    /// <summary>
    /// Optional navigation; it is null unless loaded, so read SatelliteId when only the source is
    /// needed.
    /// </summary>
    public SatelliteSettings? Satellite { get; set; }

    /// <summary>ID-ul jucătorului câștigător.</summary>
    public int PlayerId { get; set; }
    /// <summary>
    /// Null unless loaded; PlayerId alone identifies the winner.
    /// </summary>
    public Player? Player { get; set; }

    /// <summary>Valoarea ticketului.</summary>
    public decimal Value { get; set; }

    /// <summary>Starea ticketului.</summary>
    public TicketStatus Status { get; set; }

    /// <summary>Data la care a fost emis ticketul.</summary>
    public DateTime IssuedAt { get; set; } = DateTime.UtcNow;

    /// <summary>Data la care a fost consumat.</summary>
    public DateTime? UsedAt { get; set; }

    /// <summary>ID-ul turneului unde a fost consumat (opțional, pentru audit).</summary>
    public int? UsedOnTournamentId { get; set; }

    /// <summary>Note interne.</summary>
    public string? Notes { get; set; }
}
