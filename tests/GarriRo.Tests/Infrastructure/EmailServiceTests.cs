/*
 * Runs EmailService end to end. Settings flow from an in-memory configuration through
 * AddInfrastructure into the service, which sends one results mail to a TcpListener on a free
 * loopback port. ReceiveOneMailAsync plays the server side and returns the commands and the DATA
 * text. DecodeBody strips the headers and undoes base64, so the HTML can be checked for escaping
 * and currency formatting.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using GarriRo.Infrastructure;
using GarriRo.Infrastructure.Email;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// Sends a results mail, with settings bound from a configuration, to a minimal SMTP listener on the
/// loopback address and checks what arrived.
/// </summary>
public class EmailServiceTests
{
    [Fact]
    public async Task SendResultsAsync_delivers_recipient_subject_and_encoded_name()
    {
        // Bounds the whole exchange, so a client that never connects or never finishes fails the
        // test instead of hanging.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
        // Port 0 lets the operating system pick a free port, which is read back from LocalEndpoint
        // below.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Started but not awaited yet, because the send below needs the server answering each
            // command at the same time.
            var received = ReceiveOneMailAsync(listener, cts.Token);

            // The settings reach the service through the Email section that AddInfrastructure binds.
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["Email:SmtpHost"]    = "127.0.0.1",
                ["Email:SmtpPort"]    = port.ToString(),
                ["Email:EnableSsl"]   = "false",
                ["Email:FromAddress"] = "club@example.com",
                ["Email:FromName"]    = "Poker Club",
            }).Build();
            using var provider = new ServiceCollection().AddInfrastructure(configuration).BuildServiceProvider();
            var service = provider.GetRequiredService<EmailService>();
            // The name contains <, > and &, which must arrive HTML-escaped, and 1500 is expected
            // to appear as 1,500.00 €.
            var html = service.BuildResultsHtml("Ann <Ace> & Co", 3, 1500, 200);
            await service.SendResultsAsync("winner@example.com", "Ann", "Your results", html);

            var (commands, data) = await received;
            Assert.Contains("RCPT TO:<winner@example.com>", commands);
            Assert.Contains("\r\nSubject: Your results\r\n", data);
            var body = DecodeBody(data);
            Assert.Contains("Ann &lt;Ace&gt; &amp; Co", body);
            Assert.Contains("1,500.00 €", body);
        }
        finally
        {
            // Stopping in finally releases the port even when an assertion fails.
            listener.Stop();
        }
    }

    /// <summary>
    /// Speaks just enough SMTP for one message: no STARTTLS or AUTH is advertised.
    /// </summary>
    private static async Task<(List<string> Commands, string Data)> ReceiveOneMailAsync(TcpListener listener, CancellationToken ct)
    {
        using var client = await listener.AcceptTcpClientAsync(ct);
        using var stream = client.GetStream();
        // Latin-1 maps every byte to one char, so reading cannot fail on non-ASCII bytes in the
        // message.
        using var reader = new StreamReader(stream, Encoding.Latin1);
        using var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };

        var commands = new List<string>();
        var data = new StringBuilder();
        await writer.WriteLineAsync("220 localhost ready");
        while (await reader.ReadLineAsync(ct) is { } line)
        {
            commands.Add(line);
            // Splitting on both space and colon takes the verb from forms such as EHLO host and
            // MAIL FROM:<address>.
            var verb = line.Split(' ', ':')[0].ToUpperInvariant();
            if (verb == "DATA")
            {
                await writer.WriteLineAsync("354 end with <CRLF>.<CRLF>");
                while (await reader.ReadLineAsync(ct) is { } dataLine && dataLine != ".")
                    data.Append(dataLine.StartsWith("..") ? dataLine[1..] : dataLine).Append("\r\n");
                await writer.WriteLineAsync("250 queued");
            }
            else if (verb == "QUIT")
            {
                await writer.WriteLineAsync("221 bye");
                break;
            }
            else
            {
                // EHLO, MAIL, RCPT and any other command get the same plain 250 reply.
                await writer.WriteLineAsync("250 ok");
            }
        }
        return (commands, data.ToString());
    }

    /// <summary>
    /// Returns the message body after the headers, decoding it when it was sent as base64.
    /// </summary>
    private static string DecodeBody(string message)
    {
        // A blank line (CRLF CRLF) separates headers from body, so the body starts four characters
        // after it.
        var split = message.IndexOf("\r\n\r\n", StringComparison.Ordinal);
        var headers = message[..split];
        var body = message[(split + 4)..];
        // Base64 bodies arrive wrapped across lines, so the line breaks are removed before
        // decoding; other bodies are returned as they are.
        return headers.Contains("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase)
            ? Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\r\n", "")))
            : body;
    }
}
