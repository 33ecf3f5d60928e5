using System.Threading;
using System.Threading.Tasks;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Envío de la invitación pre-torneo a los jugadores inscritos.
/// </summary>
public interface IPreTournamentEmailService
{
    /// <summary>
    /// Sends to every registered player; the report gives the outcome of the send.
    /// </summary>
    Task<PreTournamentEmailReport> SendInvitationsAsync(int tournamentId, CancellationToken ct = default);
}
