/*
 * The tests call WebhookNotifier's static helpers through using static, and call BuildPayload on
 * an instance whose settings service is null, because building a payload needs only its arguments.
 * Json serializes each payload and parses it back, so assertions see the JSON that would be
 * posted. The last test sends through a real SettingsService that has no database behind it.
 */
using System.Text.Json;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Infrastructure.Notifications;
using GarriRo.Infrastructure.Persistence.Repositories;
using static GarriRo.Infrastructure.Notifications.WebhookNotifier;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// The notifier reads its URL and options only through ISettingsService, whose one implementation
/// (SettingsService over SettingsRepository) needs the database, so no test posts to a listener.
/// These tests cover the template, provider, colour and payload rules, and the swallowed failure.
/// </summary>
public class WebhookNotifierTests
{
    /// <summary>
    /// Four entries are one more than the top-three cap, so each format's cut can be seen.
    /// </summary>
    private static readonly WebhookPodiumEntry[] Podium =
    [
        new(1, "Ann", 5000m), new(2, "Bob", 3000m), new(3, "Cid", 1500m), new(4, "Dee", 500m),
    ];

    /// <summary>
    /// The positional arguments give 48 registered, 9 still alive, a 1500 buy-in, a 72000 prize
    /// pool and level 14; the podium defaults to null.
    /// </summary>
    private static WebhookTournamentSnapshot Snapshot(IReadOnlyList<WebhookPodiumEntry>? podium = null) =>
        new("Friday Turbo", 48, 9, 1500m, 72000m, 14, podium, 3, new DateTime(2026, 5, 8, 20, 30, 0), "NLHE");

    [Fact]
    public void Template_fills_known_tokens_in_french_format_and_leaves_unknown_ones()
    {
        var text = ApplyTemplate(
            "{name}|{buyin}|{prizepool}|{registered}/{alive}|L{level}|{startdate}|{winner}|{top}|{FORMAT}|{foo}",
            Snapshot(Podium));

        // French number formatting separates thousands with a narrow or an ordinary no-break
        // space, depending on the runtime's culture data, so both become plain spaces before
        // comparing.
        var parts = text.Replace('\u202F', ' ').Replace('\u00A0', ' ').Split('|');
        // Amounts come out in the "1 500 €" style and the start as day/month/year with 24-hour
        // time; {winner} is the first podium entry.
        Assert.Equal(["Friday Turbo", "1 500 €", "72 000 €", "48/9", "L14", "08/05/2026 20:30", "Ann"], parts[..7]);
        Assert.Equal("1 Ann — 5 000 € · 2 Bob — 3 000 € · 3 Cid — 1 500 €", parts[7]);
        // Tokens match regardless of case ({FORMAT} is filled), while an unknown token such as
        // {foo} is left in place.
        Assert.Equal(["NLHE", "{foo}"], parts[8..]);
        // With no podium, {winner} and {top} become empty, leaving only the separator.
        Assert.Equal("|", ApplyTemplate("{winner}|{top}", Snapshot()));
    }

    [Theory]
    [InlineData("https://discord.com/api/webhooks/1/abc", Provider.Discord)]
    [InlineData("https://DISCORDAPP.com/api/webhooks/1/abc", Provider.Discord)]
    [InlineData("https://hooks.slack.com/services/T/B/X", Provider.Slack)]
    [InlineData("http://127.0.0.1:8080/hook", Provider.Generic)]
    public void Provider_is_detected_from_the_url(string url, Provider expected) =>
        Assert.Equal(expected, DetectProvider(url));

    [Fact]
    public void Colour_accepts_hex_with_leading_hashes_and_falls_back_on_anything_else()
    {
        // Any number of leading '#' are stripped and hex digits are read in either case; a leading
        // space, a colour name or null gives the fallback argument.
        Assert.Equal(0xFFD700, ParseColor("#FFD700", 1));
        Assert.Equal(0x00FF00, ParseColor("##00ff00", 1));
        Assert.Equal(1, ParseColor(" #FFD700", 1));
        Assert.Equal(1, ParseColor("gold", 1));
        Assert.Equal(1, ParseColor(null, 1));
    }

    [Fact]
    public void Discord_payload_caps_the_podium_at_three_and_adds_image_and_avatar_only_when_set()
    {
        var notifier = new WebhookNotifier(new HttpClient(), null!);

        var plain = Json(notifier.BuildPayload(Provider.Discord, EventFinalTable, Snapshot(Podium), "msg"));
        var embed = plain.GetProperty("embeds")[0];
        // The title joins an event marker with the tournament name, and without options the
        // default colour and username apply.
        Assert.Equal("⭐ Final Table — Friday Turbo", embed.GetProperty("title").GetString());
        Assert.Equal(DefaultColor, embed.GetProperty("color").GetInt32());
        Assert.Equal("Poker Clock", plain.GetProperty("username").GetString());
        // The fourth field holds the podium, cut at three entries, so the fourth finisher does not
        // appear.
        var podium = embed.GetProperty("fields")[3].GetProperty("value").GetString()!;
        Assert.StartsWith("**#1** Ann", podium);
        Assert.DoesNotContain("Dee", podium);
        // Avatar and image keys are omitted entirely when they are not set, rather than sent
        // empty.
        Assert.False(plain.TryGetProperty("avatar_url", out _));
        Assert.False(embed.TryGetProperty("image", out _));

        // Options override the colour, username and both images. With no podium the embed has
        // three fields, because the podium field is dropped.
        var styled = Json(notifier.BuildPayload(Provider.Discord, EventFinished, Snapshot(), "msg", new WebhookOptions
        {
            Template = "msg", Color = 0x123456, Username = "Club", ImageUrl = "http://127.0.0.1/i.png", AvatarUrl = "http://127.0.0.1/a.png",
        }));
        var styledEmbed = styled.GetProperty("embeds")[0];
        Assert.Equal(0x123456, styledEmbed.GetProperty("color").GetInt32());
        Assert.Equal("http://127.0.0.1/i.png", styledEmbed.GetProperty("image").GetProperty("url").GetString());
        Assert.Equal("http://127.0.0.1/a.png", styled.GetProperty("avatar_url").GetString());
        Assert.Equal(3, styledEmbed.GetProperty("fields").GetArrayLength());
    }

    [Fact]
    public void Generic_payload_keeps_raw_amounts_and_the_whole_podium_while_slack_gets_text()
    {
        var notifier = new WebhookNotifier(new HttpClient(), null!);

        var generic = Json(notifier.BuildPayload(Provider.Generic, EventFinished, Snapshot(Podium), "done"));
        var tournament = generic.GetProperty("tournament");
        // The generic format keeps amounts as numbers and all four podium entries, plus the
        // rendered message.
        Assert.Equal("finished", generic.GetProperty("eventName").GetString());
        Assert.Equal(1500m, tournament.GetProperty("buyIn").GetDecimal());
        Assert.Equal(4, tournament.GetProperty("podium").GetArrayLength());
        Assert.Equal("done", generic.GetProperty("rendered").GetString());

        var slack = Json(notifier.BuildPayload(Provider.Slack, EventFinished, Snapshot(Podium), "done"))
            .GetProperty("text").GetString()!;
        // Slack gets a single text: the rendered message, then alive over registered players (9 /
        // 48), then the podium capped at three.
        Assert.StartsWith("done" + Environment.NewLine + "Joueurs : 9 / 48", slack);
        Assert.Contains("#3 Cid", slack);
        Assert.DoesNotContain("Dee", slack);
        // The text must end without trailing whitespace or a newline.
        Assert.False(char.IsWhiteSpace(slack[^1]));
    }

    [Fact]
    public async Task A_settings_failure_is_swallowed_so_the_caller_never_sees_it()
    {
        // The real settings chain with no database behind it: the first read throws, before any
        // secret would need unprotecting.
        var settings = new SettingsService(new SettingsRepository(null!), null!);
        var notifier = new WebhookNotifier(new HttpClient(), settings);

        var send = notifier.NotifyTournamentStartedAsync(Snapshot());
        // An exception escaping the notifier would fail this await before the assertion is
        // reached.
        await send;

        Assert.True(send.IsCompletedSuccessfully);
    }

    /// <summary>
    /// Serializing and reparsing gives the property names exactly as they would be posted.
    /// </summary>
    private static JsonElement Json(object payload) =>
        JsonDocument.Parse(JsonSerializer.Serialize(payload)).RootElement;
}
