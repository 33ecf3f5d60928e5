/*
 * Tests point HTTP clients at this listener to control what a remote host answers and to inspect
 * what was sent. The constructor binds a probed port and starts a background loop. The loop queues
 * each request in Requests, asks the responder for a reply and writes it. Dispose closes the
 * listener, which ends the loop.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GarriRo.Tests.Infrastructure;

/// <summary>One request as the loopback stand-in host received it.</summary>
internal sealed record ReceivedRequest(string Method, string Path, string Body, string UserAgent);

/// <summary>
/// A plain stand-in host on 127.0.0.1 and a free port: answers every request with what the
/// test's responder returns and keeps the requests it received.
/// </summary>
internal sealed class LoopbackHttpServer : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly Func<ReceivedRequest, (int Status, string Body)> _respond;

    public ConcurrentQueue<ReceivedRequest> Requests { get; } = new();
    public string BaseUrl { get; }

    public LoopbackHttpServer(Func<ReceivedRequest, (int Status, string Body)> respond)
    {
        _respond = respond;
        // The probed port can be taken before Start binds it, so a failed start retries on a new
        // port. The exception filter lets the sixth failure escape.
        for (var attempt = 0; ; attempt++)
        {
            var url = $"http://127.0.0.1:{FreePort()}/";
            // Clearing first keeps one prefix per attempt, so a retry does not also listen on the
            // port that failed.
            _listener.Prefixes.Clear();
            _listener.Prefixes.Add(url);
            try { _listener.Start(); BaseUrl = url; break; }
            catch (HttpListenerException) when (attempt < 5) { }
        }
        // The loop runs unobserved in the background, and the constructor returns as soon as the
        // listener has started.
        _ = Task.Run(ServeAsync);
    }

    /// <summary>A port that was free on 127.0.0.1 a moment ago.</summary>
    public static int FreePort()
    {
        // Port 0 makes the OS choose a free port; stopping the probe releases it for the caller to
        // bind.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        try { return ((IPEndPoint)probe.LocalEndpoint).Port; }
        finally { probe.Stop(); }
    }

    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext ctx;
            // Closing the listener makes the pending wait throw, which is how the loop stops after
            // Dispose.
            try { ctx = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            using var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8);
            var request = new ReceivedRequest(ctx.Request.HttpMethod, ctx.Request.Url!.AbsolutePath,
                await reader.ReadToEndAsync(), ctx.Request.UserAgent ?? "");
            // The request is queued before the responder runs, so requests answered with 404 are
            // counted too.
            Requests.Enqueue(request);
            var (status, body) = _respond(request);
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            // A body beginning with '{' is served as JSON, and anything else as UTF-8 HTML.
            ctx.Response.ContentType = body.StartsWith('{') ? "application/json" : "text/html; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            await ctx.Response.OutputStream.WriteAsync(bytes);
            ctx.Response.Close();
        }
    }

    public void Dispose() => _listener.Close();
}
