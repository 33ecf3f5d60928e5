using Microsoft.EntityFrameworkCore;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Infrastructure.Network.Contracts;
using GarriRo.Infrastructure.Persistence;

namespace GarriRo.Infrastructure.Network;

/// <summary>
/// Listado de jugadores para el app del Croupier (APK Android).
///
/// Incluye: jugadores vivos del torneo SIN mesa asignada (para sentar) + jugadores vivos
/// con mesa (para confirmar eliminaciones) + eliminados que pueden hacer rebuy. Excluye a los
/// demás eliminados. Con la mesa y el stack de cada uno, para saber dónde está sentado y
/// cuántas fichas tiene.
///
/// REBUY: el campo <c>CanRebuy</c> se calcula aquí según el formato del torneo:
/// <list type="bullet">
///   <item><description>Formatos <b>con</b> rebuy / add-on (Normal, PAHU, PACHO, Saiyan,
///   Turtle Gang, Pyros99): <c>CanRebuy = true</c>, como en <c>RebuyService</c>, cuando el
///   torneo está en curso, el jugador está eliminado y, si el torneo define un tope, no ha
///   alcanzado <c>MaxRebuys</c>.</description></item>
///   <item><description>Formatos <b>sin</b> rebuy: <c>CanRebuy = false</c>.</description></item>
/// </list>
/// El contador es <c>TournamentPlayer.RebuyCount</c>. Esto solo indica si la acción
/// de rebuy debe ofrecerse en el display del Croupier.
/// </summary>
public static class CroupierPlayerQuery
{
    /// <summary>Formatos que permiten rebuy / add-on.</summary>
    private static readonly HashSet<TournamentFormat> FormatosConRebuy = new()
    {
        TournamentFormat.Rebuy,
        TournamentFormat.ReEntry,
    };

    /// <summary>
    /// Re-reads the tournament so status and rebuy cap are current; if the row is gone, the passed
    /// copy is used.
    /// </summary>
    public static async Task<CroupierPlayersResponse> BuildAsync(GarriRoDbContext db, Tournament tournament, CancellationToken ct = default)
    {
        // La copia del torneo activo puede ser anterior a la base (estado, tope de rebuys).
        tournament = await db.Tournaments.AsNoTracking().FirstOrDefaultAsync(t => t.Id == tournament.Id, ct) ?? tournament;

        // Jugadores del torneo. Si no tienen asiento, el jugador está VIVO PERO SIN MESA (o
        // eliminado) y se devuelve igual con TableId null.
        var players = await db.TournamentPlayers
            .AsNoTracking()
            .Where(tp => tp.TournamentId == tournament.Id)
            .Include(tp => tp.Player)
            .ToListAsync(ct);

        // Mesas activas del torneo, con sus asientos para localizar cada jugador.
        var tables = await db.TournamentTables
            .AsNoTracking()
            .Where(t => t.TournamentId == tournament.Id && t.Status == TableStatus.Open)
            .Include(t => t.Seats)
            .ToListAsync(ct);

        // Only seats at open tables count, so players at closed tables come back unseated. A
        // player seated twice makes ToDictionary throw.
        var seatByPlayer = tables
            .SelectMany(t => t.Seats
                .Where(s => s.PlayerId.HasValue)
                .Select(s => new { PlayerId = s.PlayerId, TableId = t.Id, TableName = t.Name, SeatNumber = s.SeatNumber, Stack = s.Stack }))
            .ToDictionary(x => x.PlayerId!.Value);

        var items = new List<CroupierPlayerDto>(players.Count);
        foreach (var tp in players)
        {
            var player = tp.Player;
            // Rows whose Player is not loaded are dropped from the list.
            if (player is null) continue;
            // MaxRebuys 0 means no cap; with a cap of 2, a player at RebuyCount 2 gets false.
            var canRebuy = CanRebuy(tournament, tp);
            // Live players are always listed; eliminated ones only while they can rebuy.
            if (tp.IsEliminated && !canRebuy) continue;
            // On a miss seat stays null, so table and seat fields are null and Stack is 0.
            seatByPlayer.TryGetValue(tp.PlayerId, out var seat);
            // Nombre con el alias entre paréntesis: FirstName (Nickname) LastName. Ayuda al
            // croupier a localizar al jugador.
            var fullName = $"{player.FirstName} {player.LastName}".Trim();
            // Example: Ana, Ruiz, alias Flaca gives "Ana (Flaca) Ruiz". With no first or last
            // name, the alias is ignored and FullName is used.
            var displayName = !string.IsNullOrWhiteSpace(player.Nickname) && fullName.Length > 0
                ? $"{player.FirstName} ({player.Nickname}) {player.LastName}".Trim()
                : player.FullName;
            items.Add(new CroupierPlayerDto(
                PlayerId: tp.PlayerId,
                FullName: displayName.Trim(),
                TableId: seat?.TableId,
                TableName: seat?.TableName,
                SeatNumber: seat?.SeatNumber,
                Stack: seat?.Stack ?? 0,
                Bounty: tp.CurrentBounty,
                CanRebuy: canRebuy));
        }

        // Unseated players sort last because null becomes int.MaxValue; within a table by seat,
        // then by name.
        items = items
            .OrderBy(p => p.TableId ?? int.MaxValue)
            .ThenBy(p => p.SeatNumber ?? int.MaxValue)
            .ThenBy(p => p.FullName)
            .ToList();

        return new CroupierPlayersResponse(tournament.Id, tournament.Name, items);
    }

    /// <summary>
    /// Un jugador puede rebuy si, como exige RebuyService: el torneo lo permite por formato, está
    /// en curso (o en pausa), el jugador está eliminado y, o no hay tope, o no ha llegado al
    /// máximo de rebuys.
    /// </summary>
    internal static bool CanRebuy(Tournament tournament, TournamentPlayer tp) =>
        FormatosConRebuy.Any(f => tournament.Format.HasFlag(f))
        && (tournament.Status is TournamentStatus.Running or TournamentStatus.Paused)
        && tp.IsEliminated
        && (tournament.MaxRebuys == 0 || tp.RebuyCount < tournament.MaxRebuys);
}
