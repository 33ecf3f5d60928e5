/*
 * Drives CloudflareLicenseClient's activate and verify calls against canned LoopbackHttpServer
 * answers. Refusals, non-JSON bodies and an unreachable port must each become a result object, not
 * an exception. The activation case also asserts the request the client sent: method, path, user
 * agent and JSON field names.
 */
using System.Text.Json;
using GarriRo.Infrastructure.Security;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// The remote licence client against a plain licence-server stand-in on 127.0.0.1 that never
/// grants anything. LicenseService itself is not built: its constructor opens the Windows registry
/// (LicenseRegistry, TrialRegistryStore) and reads hidden strings.
/// </summary>
public class CloudflareLicenseClientTests
{
    /// <summary>
    /// The JSON error body both refusal tests return; its error and message fields are expected to
    /// surface unchanged in the activation result.
    /// </summary>
    private const string Refusal = """{"error":"invalid_key","message":"Unknown licence key"}""";

    /// <summary>
    /// Each client gets its own HttpClient and a ten-second timeout through the options.
    /// </summary>
    private static CloudflareLicenseClient Client(string baseUrl) =>
        new(new HttpClient(), new RemoteLicenseOptions { BaseUrl = baseUrl, Timeout = TimeSpan.FromSeconds(10) });

    [Fact]
    public async Task Activation_refused_by_the_server_grants_no_token()
    {
        using var server = new LoopbackHttpServer(_ => (403, Refusal));

        var result = await Client(server.BaseUrl).ActivateAsync("ann@example.com", "NOT-A-KEY", "HW-1");

        Assert.False(result.Success);
        Assert.Null(result.Token);
        Assert.Null(result.Tier);
        Assert.Equal("invalid_key", result.Error);
        Assert.Equal("Unknown licence key", result.Message);
        var request = Assert.Single(server.Requests);
        Assert.Equal(("POST", "/licenses/activate"), (request.Method, request.Path));
        Assert.Equal("GarriRo-Desktop", request.UserAgent);
        var body = JsonDocument.Parse(request.Body).RootElement;
        Assert.Equal("ann@example.com", body.GetProperty("email").GetString());
        Assert.Equal("NOT-A-KEY", body.GetProperty("licenseKey").GetString());
        Assert.Equal("HW-1", body.GetProperty("hardwareId").GetString());
    }

    [Fact]
    public async Task Verification_refused_by_the_server_is_not_valid_and_reports_the_status()
    {
        using var server = new LoopbackHttpServer(_ => (403, Refusal));

        // Trimming the trailing slash shows that the request path still comes out as
        // /licenses/verify.
        var result = await Client(server.BaseUrl.TrimEnd('/')).VerifyAsync("NOT-A-KEY", "HW-1", "made.up.token");

        Assert.False(result.Valid);
        Assert.Null(result.Tier);
        Assert.Null(result.LastVerifiedAt);
        // A refused verification reports only the HTTP status as its reason, not the server's
        // message.
        Assert.Equal("HTTP 403", result.Reason);
        Assert.Equal("/licenses/verify", Assert.Single(server.Requests).Path);
    }

    [Fact]
    public async Task An_answer_that_is_not_json_is_an_invalid_response_and_grants_nothing()
    {
        using var server = new LoopbackHttpServer(_ => (503, "<html>maintenance</html>"));

        var result = await Client(server.BaseUrl).ActivateAsync("ann@example.com", "NOT-A-KEY", "HW-1");

        // When the body is not JSON, the error becomes Invalid response and the message carries
        // the HTTP status instead.
        Assert.Equal((false, null, "Invalid response", "HTTP 503"), (result.Success, result.Token, result.Error, result.Message));
    }

    [Fact]
    public async Task An_unreachable_server_is_a_network_failure_for_both_calls()
    {
        // No server is started on the port taken from FreePort, so the connection fails and both
        // calls report network.
        var client = Client($"http://127.0.0.1:{LoopbackHttpServer.FreePort()}");

        var activation = await client.ActivateAsync("ann@example.com", "KEY", "HW-1");
        var verification = await client.VerifyAsync("KEY", "HW-1", "token");

        Assert.Equal((false, "network"), (activation.Success, activation.Error));
        Assert.Equal((false, "network"), (verification.Valid, verification.Reason));
    }
}
