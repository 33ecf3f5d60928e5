/*
 * The lookup is driven two ways: FetchPlayerStatsAsync downloads a page from a LoopbackHttpServer
 * and parses it, while ParseStatsPage and ParseCandidates are called directly on HTML strings. The
 * fetch failures tested here (refused page, unreachable host, blank URL) come back as null.
 */
using GarriRo.Infrastructure.External;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// Player pages are served from a stand-in host on 127.0.0.1: FetchPlayerStatsAsync takes an
/// absolute profile URL. The search URL is fixed to the real site, so search results are parsed
/// through ParseCandidates directly.
/// </summary>
public class HendonMobLookupTests
{
    /// <summary>
    /// Both ids are 32 hex digits, the shape a player link must have to count; the "not-hex" link
    /// in the search test is the one that fails it.
    /// </summary>
    private const string Hex1 = "0123456789abcdef0123456789abcdef";
    private const string Hex2 = "fedcba9876543210fedcba9876543210";

    /// <summary>
    /// The three rows with a "results" class give CashCount 3, while the "head" row does not count.
    /// The HTML entity in the title must be decoded into the name.
    /// </summary>
    private const string PlayerPage = """
        <html><head><title>Jos&eacute; Smith</title></head><body>
        <div class="hero_banner_global_verified"></div>
        <p>Total Live Earnings: $12,345.67</p><p>Best cash: $5,000</p><p>Tournaments 42</p>
        <p>Years Active 2015-2023</p>
        <table><tr class="row results">a</tr><tr class="results odd">b</tr><tr class="results">c</tr><tr class="head">h</tr></table>
        </body></html>
        """;

    [Fact]
    public async Task Fetch_reads_a_player_page_from_the_host_and_sends_the_lookup_user_agent()
    {
        using var host = new LoopbackHttpServer(r => r.Path == "/player/jose" ? (200, PlayerPage) : (404, "missing"));
        var lookup = new HendonMobLookup(new HttpClient());

        // The profile URL passed in is kept unchanged on the result.
        var stats = await lookup.FetchPlayerStatsAsync(host.BaseUrl + "player/jose");

        Assert.NotNull(stats);
        Assert.Equal(host.BaseUrl + "player/jose", stats.ProfileUrl);
        Assert.Equal("José Smith", stats.Name);
        Assert.Equal(3, stats.CashCount);
        // Assert.Single also proves that the page was fetched with one request and no retry.
        Assert.Contains("GarriRo/1.0", Assert.Single(host.Requests).UserAgent);
    }

    [Fact]
    public async Task Fetch_returns_null_for_a_refused_page_an_unreachable_host_or_a_blank_url()
    {
        using var host = new LoopbackHttpServer(_ => (404, "missing"));
        var lookup = new HendonMobLookup(new HttpClient());

        Assert.Null(await lookup.FetchPlayerStatsAsync(host.BaseUrl + "player/nobody"));
        // A freshly probed free port has no listener, so the connection is refused rather than
        // answered.
        Assert.Null(await lookup.FetchPlayerStatsAsync($"http://127.0.0.1:{LoopbackHttpServer.FreePort()}/player/x"));
        Assert.Null(await lookup.FetchPlayerStatsAsync("  "));
        // Only the 404 request reached the host: the blank URL is turned away before any request
        // is made.
        Assert.Single(host.Requests);
    }

    [Fact]
    public void Stats_page_fills_earnings_in_dollars()
    {
        var stats = HendonMobLookup.ParseStatsPage("u", PlayerPage)!;

        Assert.Equal(12345.67m, stats.LiveEarnings);
    }

    [Fact]
    public void Search_results_give_one_candidate_per_distinct_player_link()
    {
        var html = $"""
            <a href="/player/{Hex1}/john-smith">John Smith</a> <a href="/player/{Hex1}/john-smith">again</a>
            <a href="/player/{Hex2}/ann-lee">Ann Lee</a> <a href="/player/not-hex/x">bad</a>
            """;

        var candidates = HendonMobLookup.ParseCandidates(html);

        // Relative hrefs become absolute on the public site, and repeated links collapse into one
        // candidate. The first link's text ("John Smith", not "again") names that candidate.
        Assert.Equal(
            [$"https://pokerdb.thehendonmob.com/player/{Hex1}/john-smith", $"https://pokerdb.thehendonmob.com/player/{Hex2}/ann-lee"],
            candidates.Select(c => c.ProfileUrl));
        Assert.Equal(["John Smith", "Ann Lee"], candidates.Select(c => c.Name));
        // Formatting i as 32 hex digits gives 25 distinct valid links, and the parser returns 20
        // of them.
        var many = string.Concat(Enumerable.Range(0, 25).Select(i => $"<a href=\"/player/{i:x32}/p\">p</a>"));
        Assert.Equal(20, HendonMobLookup.ParseCandidates(many).Count);
    }
}
