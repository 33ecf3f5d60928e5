using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Administra el US1 (crear satélite) y US2 (asignar tickets).
/// Depende de interfaces, no de EF Core.
/// </summary>
public class SatelliteService : ISatelliteService
{
    private readonly ISatelliteRepository _satellites;
    private readonly ITicketRepository _tickets;

    public SatelliteService(ISatelliteRepository satellites, ITicketRepository tickets)
    {
        _satellites = satellites;
        _tickets = tickets;
    }

    // ─── US1 — Crear satélite de clasificación ───────────────────
    public async Task<SatelliteSettings> CreateSatelliteAsync(
        SatelliteSettings settings,
        CancellationToken ct = default)
    {
        if (settings.TicketCount <= 0)
            throw new ArgumentException("TicketCount debe ser mayor que cero.", nameof(settings));

        if (settings.TicketValue <= 0)
            throw new ArgumentException("TicketValue debe ser mayor que cero.", nameof(settings));

        // Only Qualifier satellites must point to a main event. Other types may leave
        // ParentTournamentId null.
        if (settings.Type == SatelliteType.Internal && settings.ParentTournamentId is null)
            throw new ArgumentException(
                "Un satélite de tipo Qualifier requiere un torneo principal asociado.",
                nameof(settings));

        await _satellites.SaveAsync(settings, ct);
        return settings;
    }

    /// <summary>Obtiene todos los satélites.</summary>
    public Task<List<SatelliteSettings>> GetAllAsync(CancellationToken ct = default)
        => _satellites.GetAllAsync(ct);

    // ─── US2 — Asignar tickets ────────────────────────────────────
    /// <summary>
    /// Emite tickets a los jugadores indicados.
    /// Valida:
    ///   1. Capacidad del satélite (no se supera TicketCount)
    ///   2. Si AllowMultipleTickets = false, que el jugador no tenga ya uno
    /// </summary>
    public async Task<List<SatelliteTicket>> AssignTicketsAsync(
        int satelliteId,
        IEnumerable<int> winnerPlayerIds,
        CancellationToken ct = default)
    {
        var satellite = await _satellites.GetByIdAsync(satelliteId, ct)
            ?? throw new InvalidOperationException($"Satélite {satelliteId} no encontrado.");

        // A null or empty winner list returns an empty result before any capacity check, save or
        // transfer.
        var playerIds = winnerPlayerIds?.ToList() ?? [];
        if (playerIds.Count == 0)
            return new List<SatelliteTicket>();

        // Verificar capacidad actual
        var existing = await _tickets.GetBySatelliteAsync(satelliteId, ct);
        // Cancelled tickets give their seat back, but Used tickets still count. For example, with
        // TicketCount 10 and 7 non-cancelled tickets, a request for 4 is rejected and the message
        // says only 3 more can be issued.
        int issued = existing.Count(t => t.Status != TicketStatus.Cancelled);

        // The whole batch is rejected when it exceeds capacity, so no tickets are issued at all
        // rather than a partial set.
        if (issued + playerIds.Count > satellite.TicketCount)
            throw new InvalidOperationException(
                $"Solo se pueden asignar {satellite.TicketCount - issued} tickets más, " +
                $"pero se solicitaron {playerIds.Count}.");

        // Verificar jugadores duplicados si no se permiten múltiples tickets
        if (!satellite.AllowMultipleTicketsPerPlayer)
        {
            // A Used ticket still counts as holding one, so a player who has already redeemed a
            // ticket cannot get a second one here.
            var alreadyHasTicket = existing
                .Where(t => t.Status != TicketStatus.Cancelled)
                .Select(t => t.PlayerId)
                .ToHashSet();

            var duplicates = playerIds.Where(alreadyHasTicket.Contains).ToList();
            if (duplicates.Count > 0)
                throw new InvalidOperationException(
                    "Los siguientes jugadores ya tienen un ticket de este satélite: " + string.Join(", ", duplicates));
        }

        // Emitir tickets
        var newTickets = playerIds.Select(playerId => new SatelliteTicket
        {
            SatelliteId = satelliteId,
            PlayerId    = playerId,
            Value       = satellite.TicketValue,
            Status      = TicketStatus.Pending,
            IssuedAt    = DateTime.UtcNow,
        }).ToList();

        // Every new ticket takes the satellite's current TicketValue, so later changes to that
        // value do not affect tickets already issued.
        await _tickets.SaveRangeAsync(newTickets, ct);

        // Si es satélite PAC y AutoTransfer está activo → mover a inscripciones del principal
        if (satellite.AutoTransferQualifiers &&
            satellite.Type == SatelliteType.Internal &&
            satellite.ParentTournamentId.HasValue)
        {
            // This runs after the save so that the transfer's fresh read includes the new tickets.
            // It marks every Active ticket of the satellite as Used, including ones issued in
            // earlier calls.
            await TransferQualifiersAsync(satelliteId, ct);
        }

        return newTickets;
    }

    /// <summary>
    /// Obtiene los tickets de un jugador (para seleccionar en inscripción al principal).
    /// </summary>
    public Task<List<SatelliteTicket>> GetTicketsByPlayerAsync(
        int playerId,
        CancellationToken ct = default)
        => _tickets.GetByPlayerAsync(playerId, ct);

    /// <summary>
    /// Obtiene todos los tickets de un satélite específico.
    /// </summary>
    public Task<List<SatelliteTicket>> GetTicketsBySatelliteAsync(
        int satelliteId,
        CancellationToken ct = default)
        => _tickets.GetBySatelliteAsync(satelliteId, ct);

    /// <summary>
    /// Marca un ticket como Used al inscribirse en el principal.
    /// </summary>
    public async Task UseTicketAsync(
        int ticketId,
        int targetTournamentId,
        CancellationToken ct = default)
    {
        var ticket = await _tickets.GetByIdAsync(ticketId, ct)
            ?? throw new InvalidOperationException($"Ticket {ticketId} no encontrado.");

        // Only Active tickets can be redeemed, which stops a ticket from being used twice or a
        // cancelled one from being used.
        if (ticket.Status != TicketStatus.Pending)
            throw new InvalidOperationException(
                $"Ticket {ticketId} tiene estado '{ticket.Status}' y no puede ser usado.");

        ticket.Status           = TicketStatus.Used;
        ticket.UsedAt           = DateTime.UtcNow;
        ticket.UsedOnTournamentId = targetTournamentId;

        await _tickets.SaveAsync(ticket, ct);
    }

    /// <summary>
    /// Transfiere todos los ganadores de un satélite PAC a inscripciones
    /// del torneo principal. Se llama automáticamente al asignar tickets si la transferencia automática está activa.
    /// </summary>
    public async Task TransferQualifiersAsync(
        int satelliteId,
        CancellationToken ct = default)
    {
        var satellite = await _satellites.GetByIdAsync(satelliteId, ct);
        // If the satellite is missing or has no parent tournament, this returns silently instead
        // of throwing.
        if (satellite?.ParentTournamentId is null) return;

        var tickets = await _tickets.GetBySatelliteAsync(satelliteId, ct);
        // Only Active tickets move, so Used or Cancelled ones are left alone and a repeated call
        // does nothing.
        var toTransfer = tickets.Where(t => t.Status == TicketStatus.Pending).ToList();

        foreach (var ticket in toTransfer)
        {
            ticket.Status             = TicketStatus.Used;
            ticket.UsedAt             = DateTime.UtcNow;
            ticket.UsedOnTournamentId = satellite.ParentTournamentId;
            ticket.Notes              = "Transferido automáticamente al torneo principal (PAC).";
        }

        // With nothing to transfer, no write is made to the repository.
        if (toTransfer.Count > 0)
            await _tickets.SaveRangeAsync(toTransfer, ct);
    }
}
