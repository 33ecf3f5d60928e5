using System.Net;
using System.Net.Http.Headers;
using App.Text;
using GarriRo.Application.Interfaces;

namespace App.Tournaments;

/// <summary>
/// HTTP delegating handler that injects the current Bearer token into every outgoing request.
///
/// When the server answers 401, it asks <see cref="IApiAuthState"/> to reissue the token and,
/// if that succeeds, retries the original request once with the new token. If reissuing fails,
/// a 401 response is returned so the caller sees that the session has expired.
/// </summary>
internal sealed class AuthenticationHandler : DelegatingHandler
{
    private readonly IApiAuthState _auth;

    public AuthenticationHandler(IApiAuthState auth)
    {
        _auth = auth;
    }

    protected override async Task<HttpResponseMessage> SendAsync(
        HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // The token is read at send time, so a token reissued by another request is picked up
        // without rebuilding the handler.
        AttachToken(request);
        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

        if (response.StatusCode != HttpStatusCode.Unauthorized) return response;

        // 401 — try once to refresh, then retry.
        response.Dispose();
        // Only one reissue and one retry happen per call, so a second 401 from the retry is
        // returned to the caller as is.
        var refreshed = await _auth.ReissueAsync(cancellationToken).ConfigureAwait(false);
        // The synthetic 401 carries the request so callers can still see which call failed.
        if (!refreshed) return new HttpResponseMessage(HttpStatusCode.Unauthorized) { RequestMessage = request };

        // A request message can be sent only once, so the retry goes out as a fresh copy.
        var retry = await CloneRequestAsync(request, cancellationToken).ConfigureAwait(false);
        // The copied headers include the old Authorization value, which this call replaces with
        // the reissued token.
        AttachToken(retry);
        return await base.SendAsync(retry, cancellationToken).ConfigureAwait(false);
    }

    private void AttachToken(HttpRequestMessage request)
    {
        var token = _auth.CurrentToken;
        // With no token, the request is sent without setting or changing its Authorization header.
        if (string.IsNullOrWhiteSpace(token)) return;
        request.Headers.Authorization = new AuthenticationHeaderValue(StringTable.aw(), token);
    }

    private static async Task<HttpRequestMessage> CloneRequestAsync(
        HttpRequestMessage original, CancellationToken ct)
    {
        var clone = new HttpRequestMessage(original.Method, original.RequestUri) { Version = original.Version };
        foreach (var h in original.Headers)
            clone.Headers.TryAddWithoutValidation(h.Key, h.Value);

        if (original.Content is not null)
        {
            // The content is buffered into a byte array so it can be sent again.
            var bytes = await original.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
            clone.Content = new ByteArrayContent(bytes);
            foreach (var h in original.Content.Headers)
                clone.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
        }

        return clone;
    }
}
