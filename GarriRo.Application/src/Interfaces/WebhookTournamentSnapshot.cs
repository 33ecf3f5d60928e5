namespace GarriRo.Application.Interfaces;

/// <summary>
/// Istantanea di stato del torneo inviata in coda di fondo come webhook. Solo in-memory: niente
/// riferimenti a EF/entità, così il mittente resta un servizio di classe singleton puro (come il coach).
/// </summary>
public sealed record WebhookTournamentSnapshot(
    string TournamentName,
    int RegisteredPlayers,
    int AlivePlayers,
    decimal BuyIn,
    decimal PrizePool,
    int? CurrentLevel,
    IReadOnlyList<WebhookPodiumEntry>? Podium = null,
    // evento/torneo corrente (per {{tournamentId}} + dashboard-senza-navigare): impostati sui marcatori
    // di inizio/pausa/cambio-giocatori; null altrove. Arricchisce il payload (stessi campi nel WLED).
    int? TournamentId = null,
    DateTime? StartDateTime = null,
    string? Format = null);
