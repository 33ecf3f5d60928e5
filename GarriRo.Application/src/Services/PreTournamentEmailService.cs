/*
 * Sends the convocation email to every confirmed entry of a tournament and returns a report of how
 * the run went. SendInvitationsAsync loads the tournament, then handles each confirmed entry in
 * turn: it looks up the player, skips or counts the entry when it cannot send, and passes the
 * player's display name, the tournament and the entry to BuildInvitationHtml for the body. It
 * counts a throwing send as a failure and carries on, so one bad address leaves the rest
 * unaffected.
 */
using System.Globalization;
using System.Net;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Envoie la convocation d'un tournoi à tous ses joueurs inscrits. L'envoi est séquentiel (pas
/// de parallélisme agressif) et tolérant aux échecs SMTP : chaque envoi est encapsulé dans un
/// try/catch pour éviter qu'une adresse invalide ou un rejet ponctuel bloque les autres joueurs.
/// </summary>
public sealed class PreTournamentEmailService(
    ITournamentRepository tournaments,
    IPlayerRepository players,
    IEmailSender email,
    ILocalizationService loc) : IPreTournamentEmailService
{
    public async Task<PreTournamentEmailReport> SendInvitationsAsync(int tournamentId, CancellationToken ct = default)
    {
        var tournament = await tournaments.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException($"Tournoi {tournamentId} introuvable.");

        // Only confirmed entries are registered: pending waiting-list requests and cancelled
        // entries get no convocation and are not counted.
        var registered = tournament.TournamentPlayers.Where(tp => tp.RegistrationStatus == RegistrationStatus.Confirmed).ToList();
        // Includes entries whose player lookup returns null. Those are skipped without being
        // counted, so sent + noEmail + failed can be lower than total.
        int total = registered.Count;
        int sent = 0;
        int noEmail = 0;
        int failed = 0;
        List<PreTournamentEmailFailure> failures = [];

        foreach (var tp in registered)
        {
            // Checked once per player, so a cancelled run throws instead of returning a partial
            // report.
            ct.ThrowIfCancellationRequested();
            var player = await players.GetByIdAsync(tp.PlayerId, ct);
            if (player is null) continue;

            if (string.IsNullOrWhiteSpace(player.Email))
            {
                noEmail++;
                continue;
            }

            // Falls back to first and last name when there is no nickname. Trim removes the gap
            // when one part is empty: "Anne" + " " + "" becomes "Anne".
            string displayName = !string.IsNullOrWhiteSpace(player.Nickname)
                ? player.Nickname!
                : (player.FirstName + " " + player.LastName).Trim();

            // The date uses the fixed fr-FR culture, putting the day before the month whatever the
            // server culture is.
            string subject = "Convocation : " + tournament.Name + " le " + tournament.StartDateTime.ToString("dd/MM/yyyy", CultureInfo.GetCultureInfo("fr-FR"));
            string htmlBody = BuildInvitationHtml(displayName, tournament, tp);

            try
            {
                await email.SendAsync(player.Email, displayName, subject, htmlBody, ct);
                sent++;
            }
            catch (Exception ex)
            {
                failed++;
                failures.Add(new PreTournamentEmailFailure(player.Id, displayName, player.Email, ex.Message));
            }
        }

        return new PreTournamentEmailReport(tournament.Id, total, sent, noEmail, failed, failures);
    }

    /// <summary>
    /// Static and only reads its arguments, so the body can be built without any repository or
    /// sender.
    /// </summary>
    public static string BuildInvitationHtml(string displayName, Tournament tournament, TournamentPlayer tp)
    {
        var culture = CultureInfo.GetCultureInfo("fr-FR");
        var sb = new System.Text.StringBuilder();
        sb.AppendLine("<!DOCTYPE html><html><head><meta charset=\"utf-8\">");
        sb.AppendLine("<style>body{font-family:Arial,sans-serif;color:#222}.card{border:1px solid #ddd;border-radius:8px;padding:12px;margin:12px 0}</style></head>");
        sb.AppendLine("<body><div class=\"container\">");
        sb.AppendLine("  <h2>Convocation au tournoi</h2>");
        sb.AppendLine("  <div class=\"content\">");
        // Name and tournament name are HTML-encoded, so characters such as < or & show as text
        // instead of markup.
        sb.AppendLine($"    <p>Bonjour {WebUtility.HtmlEncode(displayName)},</p>");
        sb.AppendLine($"    <p>Vous êtes convoqué(e) au tournoi <strong>{WebUtility.HtmlEncode(tournament.Name)}</strong>.</p>");
        sb.AppendLine("    <div class=\"card\">");
        sb.AppendLine($"      Date : {tournament.StartDateTime.ToString("dd/MM/yyyy HH:mm", culture)}<br>");
        sb.AppendLine($"      Format : {tournament.Format}<br>");
        // F0 shows whole euros only. The fees line is added only when fees are above zero and
        // renders on the same visual line, since HTML treats the newline as a space.
        sb.AppendLine($"      Buy-in (€) : {tournament.BuyInAmount.ToString("F0", culture)}");
        if (tournament.BuyInFees > 0) sb.Append($" + {tournament.BuyInFees.ToString("F0", culture)} 🎁");
        sb.AppendLine("<br>");
        sb.AppendLine($"      Tapis de départ : {tournament.StartingStack:N0}<br>");
        // A seat is shown only once one is assigned.
        if (tp.SeatNumber.HasValue) sb.AppendLine($"      Siège : {tp.SeatNumber}<br>");
        sb.AppendLine("    </div>");
        sb.AppendLine("    <p>Merci de confirmer votre présence. À bientôt à la table !</p>");
        sb.AppendLine("  </div></div></body></html>");

        return sb.ToString();
    }
}
