/*
 * Finds players on an external poker results site by fetching its public HTML pages and pulling
 * values out with regular expressions. SearchByNameAsync turns a name into a keyword search URL
 * and passes the response to ParseCandidates, which collects profile links. FetchPlayerStatsAsync
 * resolves a profile path to an absolute URL and passes the page to ParseStatsPage, which reads a
 * title, the largest dollar amount and a count of result rows. Both network methods turn any
 * failure, including non-success status, timeout and cancellation, into an empty list or null. The
 * constructor configures the shared HttpClient before any request.
 */
using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.External;

/// <summary>
/// Public-page scraper for thehendonmob.com. Uses HendonMob's public search page
/// (<c>/ranking/search?keyword=...</c>) to find matches, and the public player
/// page to fetch stats.
/// </summary>
public sealed class HendonMobLookup : IPlayerStatsLookup
{
    /// <summary>
    /// Profile paths from search results and relative paths given to FetchPlayerStatsAsync are both
    /// appended to this base.
    /// </summary>
    private const string BaseUrl = "https://pokerdb.thehendonmob.com";
    private const string UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64) GarriRo/1.0 (poker tournament manager; +https://tournament-clock.example)";

    private readonly HttpClient _http;

    public HendonMobLookup(HttpClient http)
    {
        _http = http;
        // This changes the injected client itself, so the timeout applies to every request made
        // through that instance.
        _http.Timeout = TimeSpan.FromSeconds(8);
        // An existing user agent is kept; if ParseAdd fails, the client is left without one.
        if (!_http.DefaultRequestHeaders.UserAgent.Any())
        {
            try { _http.DefaultRequestHeaders.UserAgent.ParseAdd(UserAgent); }
            catch { }
        }
    }

    public async Task<IReadOnlyList<PlayerStatsCandidate>> SearchByNameAsync(
        string? firstName, string? lastName, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(firstName) && string.IsNullOrWhiteSpace(lastName))
            return Array.Empty<PlayerStatsCandidate>();

        // E.g. first "Ann", last null gives "Ann " trimmed to "Ann"; "Ann Lee" becomes
        // "Ann%20Lee".
        var query = Uri.EscapeDataString($"{firstName} {lastName}".Trim());
        var url = $"{BaseUrl}/ranking/search?keyword={query}";

        try
        {
            using var resp = await _http.GetAsync(url, ct);
            // The catch also swallows cancellation via ct, so a cancelled search returns an empty
            // list instead of throwing.
            if (!resp.IsSuccessStatusCode) return Array.Empty<PlayerStatsCandidate>();
            var html = await resp.Content.ReadAsStringAsync(ct);
            return ParseCandidates(html);
        }
        catch { return Array.Empty<PlayerStatsCandidate>(); }
    }

    public async Task<PlayerExternalStats?> FetchPlayerStatsAsync(string playerProfileUrl, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(playerProfileUrl)) return null;

        // E.g. "player/abc" becomes BaseUrl + "/player/abc"; any value starting with "http" is
        // used unchanged.
        var url = playerProfileUrl.StartsWith("http")
            ? playerProfileUrl
            : $"{BaseUrl}{(playerProfileUrl.StartsWith("/") ? playerProfileUrl : "/" + playerProfileUrl)}";

        try
        {
            using var resp = await _http.GetAsync(url, ct);
            if (!resp.IsSuccessStatusCode) return null;
            var html = await resp.Content.ReadAsStringAsync(ct);
            return ParseStatsPage(url, html);
        }
        catch { return null; }
    }

    // ── Parsers ───────────────────────────────────────────────────────────────

    /// <summary>
    /// Parses HendonMob's <c>/ranking/search</c> response into at most 20 distinct candidates.
    /// </summary>
    internal static IReadOnlyList<PlayerStatsCandidate> ParseCandidates(string html)
    {
        if (string.IsNullOrEmpty(html)) return Array.Empty<PlayerStatsCandidate>();

        // Matches an href of "/player/", 32 hex characters and the rest of the path, capturing
        // that path and the text up to the next '<'; links whose text starts with a nested tag
        // don't match.
        var anchorRe = new Regex(
            @"href=""(/player/[0-9a-f]{32}/[^""]*)""[^>]*>([^<]+)<",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);
        var seen = new HashSet<string>();
        var results = new List<PlayerStatsCandidate>();
        foreach (Match m in anchorRe.Matches(html))
        {
            var profilePath = m.Groups[1].Value;
            // Deduplication happens before the name check, so if a path's first link has blank
            // text, later links to it are skipped as well.
            if (!seen.Add(profilePath)) continue;
            var displayName = WebUtility.HtmlDecode(m.Groups[2].Value).Trim();
            if (string.IsNullOrWhiteSpace(displayName)) continue;
            results.Add(new PlayerStatsCandidate(displayName, BaseUrl + profilePath, null, null));
            // Stops after 20 candidates even if more links remain.
            if (results.Count >= 20) break;
        }
        return results;
    }

    /// <summary>
    /// Parses key counters from the player page so the app can present a small summary panel.
    /// </summary>
    internal static PlayerExternalStats? ParseStatsPage(string url, string html)
    {
        // An empty page gives no result. A page with none of the markers gives a record with zero
        // earnings and null counters.
        if (string.IsNullOrEmpty(html)) return null;

        // The whole page title becomes the name, or "" when there is no title.
        var name = MatchOne(html, @"<title>([^<]+?)</title>") ?? "";
        name = WebUtility.HtmlDecode(name).Trim();

        // Match all money candidates and take the maximum.
        decimal? total = null;
        // Captures comma-grouped dollar amounts, e.g. "$1,234,567.89" yields "1,234,567.89"; the
        // largest one becomes LiveEarnings, whatever it labels on the page.
        var moneyRe = new Regex(@"\$([0-9]{1,3}(?:,[0-9]{3})*(?:\.[0-9]{1,2})?)", RegexOptions.Compiled);
        var moneyCandidates = new List<decimal>();
        foreach (Match moneyMatch in moneyRe.Matches(html))
        {
            var n = ParseDecimal(moneyMatch.Groups[1].Value);
            // Zero and unparsable amounts are dropped, so a page with only "$0" gives a total of 0
            // through the fallback below.
            if (n is > 0m) moneyCandidates.Add(n.Value);
        }
        if (moneyCandidates.Count > 0) total = moneyCandidates.Max();

        int? resultsCount = null;
        // Counts tr tags whose class contains "results" as a substring; counts of 0 or 5000 and
        // above are left null.
        var rowCount = Regex.Matches(html, @"<tr[^>]*class=""[^""]*results[^""]*""", RegexOptions.IgnoreCase | RegexOptions.Singleline).Count;
        if (rowCount > 0 && rowCount < 5000) resultsCount = rowCount;

        return new PlayerExternalStats(
            url,
            name,
            LiveEarnings: total ?? 0m,
            BestCash: null,
            CashCount: resultsCount,
            Country: string.Empty);
    }

    private static string? MatchOne(string html, string pattern)
    {
        var m = Regex.Match(html, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        return m.Success ? m.Groups[1].Value : null;
    }

    /// <summary>
    /// Commas are always stripped as grouping marks, so "1,234.5" gives 1234.5 and "1,5" gives 15;
    /// parsing uses the invariant culture with NumberStyles.Number, and unparsable text returns
    /// null.
    /// </summary>
    internal static decimal? ParseDecimal(string? text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;
        var candidate = text.Trim();
        if (candidate.Contains(',') && candidate.Contains('.'))
            candidate = candidate.Replace(",", "");
        else if (candidate.Contains(','))
            candidate = candidate.Replace(",", "");

        return decimal.TryParse(candidate, NumberStyles.Number, CultureInfo.InvariantCulture, out var d)
            ? d
            : null;
    }
}
