/*
 * Sends tournament notifications as a JSON POST to a webhook URL read from settings, shaping the
 * body for Discord, Slack or a generic receiver. Each public Notify method passes its event name
 * to SendAsync, which reads the URL, the global and per-tournament switches and the enabled-event
 * list, and returns at the first check that rules the send out. It then loads the per-event
 * options, fills the template tokens from the snapshot, picks a payload builder from the URL text
 * and posts the result through the injected HttpClient. The class caches nothing: every send reads
 * its settings again from ISettingsService.
 */
using System.Globalization;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Notifications;

/// <summary>
/// Service HTTP de notification (<see cref="IWebhookNotifier"/>). Envoie un message POST
/// au format attendu par Discord, Slack ou une URL générique selon la plateforme détectée
/// à partir de l'URL configurée (<see cref="DetectProvider"/>).
///
/// Design — best-effort, fire-and-forget côté callers :
///   - Chaque méthode publique retourne une <see cref="Task"/> que les callers peuvent
///     `_ = notifier.NotifyAsync(...)` (pas d'await) pour ne pas bloquer le chemin principal.
///   - Toutes les erreurs sont avalées (pas de retry, pas de queue).
///     Si Discord est down au moment d'un démarrage de tournoi, le tournoi démarre quand même.
///   - Le webhook est désactivable globalement (`webhook.enabled`) ou par tournoi
///     (`webhook.tournament.{id}.enabled`) sans avoir à vider l'URL.
///
/// Templates : 4 templates distincts par clé de paramètre `webhook.template.{evt}` avec
/// fallback automatique sur les défauts FR si la clé est absente. Tokens disponibles :
///   {name} {format} {buyin} {prizepool} {registered} {alive} {level}
///   {startdate} {winner} {top} (top = top 3 séparés par " · ", vide sans podium).
/// </summary>
public sealed class WebhookNotifier : IWebhookNotifier
{
    // Helpers de key naming — exposés en public. Garde la logique de key en un seul endroit (DRY).
    public const string KeyUrl = "webhook.url";
    public const string KeyEnabled = "webhook.enabled";
    public const string KeyEvents = "webhook.events";
    public const string KeyUsername = "webhook.username";
    public const string KeyAvatarUrl = "webhook.avatarUrl";

    /// <summary>
    /// Per-event keys are built from the event constants below, so "finished" reads its template
    /// from webhook.template.finished.
    /// </summary>
    public static string KeyTemplate(string evt) => $"webhook.template.{evt}";
    public static string KeyImageUrl(string evt) => $"webhook.image.{evt}";
    public static string KeyColor(string evt) => $"webhook.color.{evt}";

    /// <summary>
    /// Per-tournament keys embed the tournament id, for example id 12 gives
    /// webhook.tournament.12.enabled.
    /// </summary>
    public static string KeyTournamentEnabled(int id) => $"webhook.tournament.{id}.enabled";
    public static string KeyTournamentEvents(int id) => $"webhook.tournament.{id}.events";

    /// <summary>
    /// Event names are matched against the comma-separated events setting ignoring case, and they
    /// also select the default template and the Discord title.
    /// </summary>
    public const string EventPreview = "preview";
    public const string EventStarted = "started";
    public const string EventFinalTable = "finalTable";
    public const string EventFinished = "finished";

    private const string BrandName = "Poker Clock";

    /// <summary>
    /// Lists the four event names in one array; SendAsync does not read it.
    /// </summary>
    public static readonly string[] AllEvents =
    {
        EventPreview,
        EventStarted,
        EventFinalTable,
        EventFinished,
    };

    /// <summary>
    /// The injected client is shared by every send; it is only used here and is never disposed by
    /// this class.
    /// </summary>
    private readonly HttpClient _http;
    private readonly ISettingsService _settings;

    public WebhookNotifier(HttpClient http, ISettingsService settings)
    {
        _http = http;
        _settings = settings;
    }

    /// <inheritdoc/>
    public Task NotifyTournamentPreviewAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default)
        => SendAsync(EventPreview, snapshot, ct);

    /// <inheritdoc/>
    public Task NotifyTournamentStartedAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default)
        => SendAsync(EventStarted, snapshot, ct);

    /// <inheritdoc/>
    public Task NotifyFinalTableAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default)
        => SendAsync(EventFinalTable, snapshot, ct);

    /// <inheritdoc/>
    public Task NotifyTournamentFinishedAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default)
        => SendAsync(EventFinished, snapshot, ct);

    /// <summary>
    /// Cœur du dispatch. Ordre des checks : globaux d'abord pour court-circuiter le plus
    /// tôt possible. Ces checks sont asynchrones — donc l'appel est entièrement
    /// dans le Task lui-même (jamais bloquant pour le caller).
    /// </summary>
    private async Task SendAsync(string eventName, WebhookTournamentSnapshot snapshot, CancellationToken ct)
    {
        // The whole dispatch sits inside one try so that any settings, serialization or HTTP
        // failure ends the task quietly. A cancelled ct also ends up in the empty catch, so
        // fire-and-forget callers never see a faulted task.
        try
        {
            string? url = await _settings.GetAsync(KeyUrl);
            // A missing or blank URL is the cheapest way to turn notifications off, so it is
            // checked before any other setting.
            if (string.IsNullOrWhiteSpace(url)) return;

            // The second argument is passed as the default, so these switches are read as on
            // unless a setting turns them off.
            bool globalEnabled = await _settings.GetAsync(KeyEnabled, true);
            if (!globalEnabled) return;

            // Snapshots without a tournament id skip both per-tournament checks and fall through
            // to the global event list.
            if (snapshot.TournamentId is { } id)
            {
                bool perTournamentEnabled = await _settings
                    .GetAsync(KeyTournamentEnabled(id), true);
                if (!perTournamentEnabled) return;
            }

            // The event list resolves in three steps: the tournament's own list, then
            // webhook.events, then started, finalTable and finished. With none configured,
            // "preview" is therefore not sent.
            string? eventsCsv = snapshot.TournamentId is { } id2
                ? await _settings.GetAsync(KeyTournamentEvents(id2))
                : null;
            if (string.IsNullOrWhiteSpace(eventsCsv))
            {
                // A blank per-tournament list is treated like a missing one. A global value that
                // is present but blank is kept as is, and then no event matches.
                eventsCsv = await _settings.GetAsync(KeyEvents)
                    ?? string.Join(",", EventStarted, EventFinalTable, EventFinished);
            }

            // Entries are trimmed and empty ones dropped, so " started, ,FINISHED" gives
            // ["started", "FINISHED"], and "finished" then matches through the case-insensitive
            // comparer.
            string[] enabledEvents = eventsCsv
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (!enabledEvents.Contains(eventName, StringComparer.OrdinalIgnoreCase)) return;

            // Options and the rendered text are loaded only after the event has passed every
            // check, so skipped events cost no extra settings reads.
            var cfg = await LoadOptionsAsync(eventName);
            var rendered = ApplyTemplate(cfg.Template, snapshot);

            // Provider choice depends only on substrings of the URL; see DetectProvider.
            object payload = BuildPayload(DetectProvider(url), eventName, snapshot, rendered, cfg);

            using var req = new HttpRequestMessage(HttpMethod.Post, url)
            { Content = JsonContent.Create(payload) };
            // The response body is never read. Disposing resp releases the connection, and a
            // non-success status is not treated as an error, so nothing is retried.
            using var resp = await _http.SendAsync(req, ct);
            _ = resp.IsSuccessStatusCode;
        }
        catch (Exception)
        {
        }
    }

    private async Task<WebhookOptions> LoadOptionsAsync(string eventName)
    {
        // A missing template key falls back to the event's default text. An empty string stored
        // under the key is kept, and ApplyTemplate then renders it as empty.
        string template = await _settings.GetAsync(KeyTemplate(eventName))
                          ?? DefaultTemplateFor(eventName);
        string? imageUrl = await _settings.GetAsync(KeyImageUrl(eventName));
        string? colorHex = await _settings.GetAsync(KeyColor(eventName));
        // Colour text that cannot be parsed quietly becomes DefaultColor.
        int color = ParseColor(colorHex, DefaultColor);
        string username = await _settings.GetAsync(KeyUsername)
                          ?? BrandName;
        string? avatarUrl = await _settings.GetAsync(KeyAvatarUrl);

        // Blank image or avatar URLs are normalised to null, which lets the builders leave those
        // JSON properties out. A blank username falls back to BrandName.
        return new WebhookOptions
        {
            Template = template,
            ImageUrl = string.IsNullOrWhiteSpace(imageUrl) ? null : imageUrl,
            Color = color,
            Username = string.IsNullOrWhiteSpace(username) ? BrandName : username,
            AvatarUrl = string.IsNullOrWhiteSpace(avatarUrl) ? null : avatarUrl,
        };
    }

    /// <summary>
    /// Carries the per-event settings from LoadOptionsAsync to the payload builders. Its
    /// initializers match the fallbacks used when a setting is missing.
    /// </summary>
    internal sealed class WebhookOptions
    {
        public string Template { get; init; } = string.Empty;

        public string? ImageUrl { get; init; }

        public int Color { get; init; } = DefaultColor;

        public string Username { get; init; } = BrandName;

        public string? AvatarUrl { get; init; }
    }

    /// <summary>Template par défaut par événement (FR).</summary>
    public static string DefaultTemplateFor(string eventName) => eventName switch
    {
        EventPreview => DefaultTemplatePreview,
        EventStarted => DefaultTemplateStarted,
        EventFinalTable => DefaultTemplateFinalTable,
        EventFinished => DefaultTemplateFinished,
        _ => "{name}",
    };

    /// <summary>
    /// Defaults use Discord-style ** bold markers, which go through to Slack and generic payloads
    /// unchanged.
    /// </summary>
    public const string DefaultTemplatePreview =
        "📅 **{name}** — {format} prévu le **{startdate}**. Buy-in {buyin}, places limitées. Soyez là !";
    public const string DefaultTemplateStarted =
        "Le tournoi **{name}** vient de démarrer avec {registered} joueurs. Bonne chance à tous !";
    public const string DefaultTemplateFinalTable =
        "⭐ Final Table atteinte pour **{name}** — il reste {alive} joueurs en lice.";
    public const string DefaultTemplateFinished =
        "🏆 **{winner}** remporte **{name}** ({registered} entrants, prize pool {prizepool}).";

    public const int DefaultColor = 0xFFD700; // or (gold)

    /// <summary>
    /// Accepts an optional leading '#'. For example "#FF0000" is trimmed to "FF0000" and parsed as
    /// 16711680. Blank or non-hex input returns fallback.
    /// </summary>
    public static int ParseColor(string? hex, int fallback)
    {
        if (string.IsNullOrWhiteSpace(hex)) return fallback;
        var trimmed = hex.TrimStart('#').Trim();
        return int.TryParse(trimmed, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v) ? v : fallback;
    }

    /// <summary>Substitue les tokens <c>{xxx}</c> dans le template avec les valeurs du snapshot.</summary>
    public static string ApplyTemplate(string template, WebhookTournamentSnapshot s)
    {
        // Both null and empty templates produce an empty string rather than throwing.
        if (string.IsNullOrEmpty(template)) return string.Empty;
        // Money values use the fr-FR culture with "C0", i.e. euro currency format with no
        // decimals. Dates use day/month/year and 24-hour time.
        var fr = CultureInfo.GetCultureInfo("fr-FR");

        // The winner is the first podium entry as given, not the entry with the lowest Rank. Top
        // lists at most three entries joined by " · ".
        var winner = s.Podium?.Count > 0 ? s.Podium[0].PlayerName : string.Empty;
        var top = s.Podium?.Count > 0
            ? string.Join(" · ", s.Podium.Take(3).Select(p => $"{p.Rank} {p.PlayerName} — {p.Prize.ToString("C0", fr)}"))
            : string.Empty;

        // Token lookup ignores case, so {Name} and {NAME} both resolve. Nullable level, start date
        // and format become empty strings.
        var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["name"] = s.TournamentName,
            ["registered"] = s.RegisteredPlayers.ToString(CultureInfo.InvariantCulture),
            ["alive"] = s.AlivePlayers.ToString(CultureInfo.InvariantCulture),
            ["buyin"] = s.BuyIn.ToString("C0", fr),
            ["prizepool"] = s.PrizePool.ToString("C0", fr),
            ["level"] = s.CurrentLevel?.ToString(CultureInfo.InvariantCulture) ?? string.Empty,
            ["winner"] = winner,
            ["top"] = top,
            ["startdate"] = s.StartDateTime?.ToString("dd/MM/yyyy HH:mm", fr) ?? string.Empty,
            ["format"] = s.Format ?? string.Empty,
        };

        // Each {word} token is replaced in one pass. Unknown tokens stay literal, so "{name}
        // {foo}" with name "Main Event" gives "Main Event {foo}". Substituted values are not
        // scanned again.
        return Regex.Replace(template, @"\{(\w+)\}", m =>
        {
            var key = m.Groups[1].Value;
            return values.TryGetValue(key, out var v) ? v : m.Value;
        });
    }

    /// <summary>
    /// Format JSON attendu par l'URL de destination. Discord détecté sur l'URL
    /// (<c>discord.com/api/webhooks/</c> ou <c>discordapp.com/api/webhooks/</c>) ;
    /// Slack sur <c>hooks.slack.com</c> ; sinon URL générique (Pipedream, N8N, custom).
    /// </summary>
    public enum Provider
    {
        Discord,
        Slack,
        Generic,
    }

    /// <summary>
    /// Matching is a case-insensitive substring test anywhere in the URL string. Discord is tested
    /// before Slack, and anything else, including null or empty, counts as Generic.
    /// </summary>
    public static Provider DetectProvider(string url)
    {
        if (string.IsNullOrEmpty(url)) return Provider.Generic;
        if (url.Contains("discord.com/api/webhooks", StringComparison.OrdinalIgnoreCase) ||
            url.Contains("discordapp.com/api/webhooks", StringComparison.OrdinalIgnoreCase))
            return Provider.Discord;
        if (url.Contains("hooks.slack.com", StringComparison.OrdinalIgnoreCase))
            return Provider.Slack;
        return Provider.Generic;
    }

    /// <summary>
    /// Convenience overload that builds default options: colour DefaultColor, username BrandName,
    /// and no image or avatar.
    /// </summary>
    internal object BuildPayload(Provider provider, string eventName, WebhookTournamentSnapshot snapshot, string renderedMessage)
        => BuildPayload(provider, eventName, snapshot, renderedMessage, new WebhookOptions { Template = renderedMessage });

    /// <summary>
    /// Slack receives no options, so colour, image, username and avatar only affect the Discord and
    /// generic bodies.
    /// </summary>
    internal object BuildPayload(Provider provider, string eventName, WebhookTournamentSnapshot snapshot, string renderedMessage, WebhookOptions cfg)
        => provider switch
        {
            Provider.Discord => BuildDiscordPayload(eventName, snapshot, renderedMessage, cfg),
            Provider.Slack => BuildSlackPayload(eventName, snapshot, renderedMessage),
            _ => BuildGenericPayload(eventName, snapshot, renderedMessage, cfg),
        };

    /// <summary>
    /// Builds one Discord embed. It has fixed player, buy-in and prize-pool fields, plus a podium
    /// field only when a podium exists. Players are shown as alive / registered, for example "7 /
    /// 40".
    /// </summary>
    private static object BuildDiscordPayload(string eventName, WebhookTournamentSnapshot snapshot, string renderedMessage, WebhookOptions cfg)
    {
        var fr = CultureInfo.GetCultureInfo("fr-FR");
        var fields = new List<object>
        {
            new { name = "Joueurs", value = $"{snapshot.AlivePlayers} / {snapshot.RegisteredPlayers}", inline = true },
            new { name = "Buy-in", value = snapshot.BuyIn.ToString("C0", fr), inline = true },
            new { name = "Prize pool", value = snapshot.PrizePool.ToString("C0", fr), inline = true },
        };
        if (snapshot.Podium is { Count: > 0 })
        {
            var lines = snapshot.Podium.Take(3).Select(p => $"**#{p.Rank}** {p.PlayerName} — {p.Prize.ToString("C0", fr)}");
            fields.Add(new { name = "Podium", value = string.Join(" · ", lines), inline = false });
        }

        // A dictionary is used so that image can be added only when set. Its keys are written as
        // is, so the names here are the exact JSON names.
        var embed = new Dictionary<string, object>
        {
            ["title"] = BuildTitle(eventName, snapshot),
            ["description"] = renderedMessage,
            ["color"] = cfg.Color,
            ["fields"] = fields,
            ["footer"] = new { text = BrandName },
        };
        if (!string.IsNullOrWhiteSpace(cfg.ImageUrl))
        {
            embed["image"] = new { url = cfg.ImageUrl! };
        }

        // avatar_url is added after creation and only when non-blank, so a blank value leaves the
        // property out of the JSON.
        var payload = new Dictionary<string, object>
        {
            ["username"] = cfg.Username,
            ["embeds"] = new[] { embed },
        };

        if (!string.IsNullOrWhiteSpace(cfg.AvatarUrl))
        {
            payload["avatar_url"] = cfg.AvatarUrl!;
        }

        return payload;
    }

    /// <summary>
    /// Slack gets plain text only: the rendered message, the same figures as the Discord fields,
    /// then up to three podium lines. The event name plays no part in the output.
    /// </summary>
    private static object BuildSlackPayload(string eventName, WebhookTournamentSnapshot snapshot, string renderedMessage)
    {
        var fr = CultureInfo.GetCultureInfo("fr-FR");
        var sb = new StringBuilder(renderedMessage);
        sb.AppendLine();
        sb.AppendLine($"Joueurs : {snapshot.AlivePlayers} / {snapshot.RegisteredPlayers}");
        sb.AppendLine($"Buy-in : {snapshot.BuyIn.ToString("C0", fr)}");
        sb.AppendLine($"Prize pool : {snapshot.PrizePool.ToString("C0", fr)}");
        if (snapshot.Podium is { Count: > 0 })
        {
            sb.AppendLine("Podium :");
            foreach (var p in snapshot.Podium.Take(3))
                sb.AppendLine($"#{p.Rank} {p.PlayerName} — {p.Prize.ToString("C0", fr)}");
        }

        // TrimEnd removes the newline left by the last AppendLine.
        return new { text = sb.ToString().TrimEnd() };
    }

    /// <summary>
    /// Sends raw numbers instead of formatted currency, the full podium list rather than the top
    /// three, and an ISO 8601 UTC send time. A missing image is sent as null instead of being left
    /// out.
    /// </summary>
    private static object BuildGenericPayload(string eventName, WebhookTournamentSnapshot s, string rendered, WebhookOptions cfg)
    {
        return new
        {
            generator = BrandName,
            eventName,
            tournament = new
            {
                name = s.TournamentName,
                registeredPlayers = s.RegisteredPlayers,
                alivePlayers = s.AlivePlayers,
                buyIn = s.BuyIn,
                prizePool = s.PrizePool,
                currentLevel = s.CurrentLevel,
                podium = s.Podium,
            },
            rendered,
            imageUrl = cfg.ImageUrl,
            sentAtUtc = DateTimeOffset.UtcNow.ToString("o"),
        };
    }

    /// <summary>
    /// Unknown event names fall back to the bare tournament name, with no emoji prefix.
    /// </summary>
    private static string BuildTitle(string eventName, WebhookTournamentSnapshot s) => eventName switch
    {
        EventPreview => $"🃏 Annonce — {s.TournamentName}",
        EventStarted => $"▶️ Démarrage — {s.TournamentName}",
        EventFinalTable => $"⭐ Final Table — {s.TournamentName}",
        EventFinished => $"🏆 Terminé — {s.TournamentName}",
        _ => s.TournamentName,
    };
}
