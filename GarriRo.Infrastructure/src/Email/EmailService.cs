using System.Globalization;
using System.Net;
using System.Net.Mail;
using System.Text;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Email;

/// <summary>
/// Sends HTML mail through the SMTP server in EmailSettings; the settings are read on each send, so
/// a change takes effect on the next mail.
/// </summary>
public sealed class EmailService : IEmailSender
{
    private readonly EmailSettings _settings;

    public EmailService(EmailSettings settings)
    {
        _settings = settings;
    }

    /// <summary>
    /// Opens one SMTP connection per mail. Credentials are sent only when a user name is set; the
    /// sender falls back to the user name when no from address is set.
    /// </summary>
    public async Task SendAsync(string toAddress, string toName, string subject, string htmlBody, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(_settings.SmtpHost))
            throw new InvalidOperationException("E-mail is not configured: no SMTP host is set.");
        if (string.IsNullOrWhiteSpace(toAddress))
            throw new ArgumentException("A recipient address is required.", nameof(toAddress));

        var fromAddress = !string.IsNullOrWhiteSpace(_settings.FromAddress) ? _settings.FromAddress : _settings.UserName;
        if (string.IsNullOrWhiteSpace(fromAddress))
            throw new InvalidOperationException("E-mail is not configured: no sender address is set.");

        using var message = new MailMessage
        {
            From            = new MailAddress(fromAddress, _settings.FromName ?? string.Empty, Encoding.UTF8),
            Subject         = subject,
            SubjectEncoding = Encoding.UTF8,
            Body            = htmlBody,
            BodyEncoding    = Encoding.UTF8,
            IsBodyHtml      = true,
        };
        message.To.Add(string.IsNullOrWhiteSpace(toName)
            ? new MailAddress(toAddress)
            : new MailAddress(toAddress, toName, Encoding.UTF8));

        using var client = new SmtpClient(_settings.SmtpHost, _settings.SmtpPort)
        {
            EnableSsl      = _settings.EnableSsl,
            DeliveryMethod = SmtpDeliveryMethod.Network,
        };
        if (!string.IsNullOrWhiteSpace(_settings.UserName))
        {
            client.UseDefaultCredentials = false;
            client.Credentials = new NetworkCredential(_settings.UserName, _settings.Password ?? string.Empty);
        }

        await client.SendMailAsync(message, ct);
    }

    /// <summary>
    /// Builds a short results mail for one player; the name is HTML-encoded and amounts are shown
    /// with two decimals and a euro sign, independent of the current culture.
    /// </summary>
    public string BuildResultsHtml(string playerName, int position, decimal prize, decimal bounty)
    {
        var name = WebUtility.HtmlEncode(playerName ?? string.Empty);
        var sb = new StringBuilder();
        sb.Append("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"><title>Tournament results</title></head>\n");
        sb.Append("<body style=\"font-family:Arial,Helvetica,sans-serif;color:#222\">\n");
        sb.Append("<h2>Tournament results</h2>\n");
        sb.Append("<p>Hello ").Append(name).Append(",</p>\n");
        sb.Append("<p>You finished in position ").Append(position.ToString(CultureInfo.InvariantCulture)).Append(".</p>\n");
        sb.Append("<table cellpadding=\"4\" style=\"border-collapse:collapse\">\n");
        AppendRow(sb, "Prize", prize);
        AppendRow(sb, "Bounty", bounty);
        AppendRow(sb, "Total", prize + bounty);
        sb.Append("</table>\n");
        sb.Append("<p>Thank you for playing.</p>\n");
        sb.Append("</body>\n</html>\n");
        return sb.ToString();
    }

    /// <summary>
    /// Sends an already built results mail; the name is the recipient's display name.
    /// </summary>
    public Task SendResultsAsync(string to, string name, string subject, string html, CancellationToken ct = default)
        => SendAsync(to, name, subject, html, ct);

    private static void AppendRow(StringBuilder sb, string label, decimal amount)
        => sb.Append("<tr><td>").Append(label).Append("</td><td style=\"text-align:right\">")
             .Append(FormatEuro(amount)).Append("</td></tr>\n");

    private static string FormatEuro(decimal amount)
        => amount.ToString("N2", CultureInfo.InvariantCulture) + " €";
}
