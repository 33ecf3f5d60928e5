using System.Threading;
using System.Threading.Tasks;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Envío de email. Lo usa, entre otros, la invitación pre-torneo
/// (<see cref="IPreTournamentEmailService"/>).
/// </summary>
public interface IEmailSender
{
    /// <summary>
    /// Body is HTML; the recipient name goes with the address.
    /// </summary>
    Task SendAsync(string toAddress, string toName, string subject, string htmlBody, CancellationToken ct = default);
}
