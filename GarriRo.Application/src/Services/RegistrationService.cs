using System.Net;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

/// <summary>
/// Handles the public self-registration flow: a player signs up for a
/// tournament with only name + email and the registration lands in a
/// pending "waiting list" state until an admin validates it, which
/// completes the buy-in and confirms the entry.
/// </summary>
public sealed class RegistrationService : IRegistrationService
{
    private readonly ITournamentRepository _tournaments;
    private readonly IPlayerService _players;
    private readonly IEmailSender? _email;
    private readonly ISettingsService? _settings;

    /// <summary>
    /// SettingsService keys for the sender identity and club display name.
    /// </summary>
    public const string KeySenderName = "registration.email.senderName";
    public const string KeySenderAddress = "registration.email.senderAddress";
    public const string KeyClubName = "registration.club.name";

    // Canonical character limits for the self-registration identity fields.
    internal const int MaxNameLength = 100;
    internal const int MaxEmailLength = 200;
    internal const int MaxPhoneNumberLength = 32;

    /// <param name="email">
    /// Optional — when null the service simply skips the outbound confirmation
    /// email (no SMTP configured), so registration still works.
    /// </param>
    /// <param name="settings">
    /// Optional — when null the confirmation email falls back to the
    /// "GarriRo" club name.
    /// </param>
    public RegistrationService(
        ITournamentRepository tournaments,
        IPlayerService players,
        IEmailSender? email = null,
        ISettingsService? settings = null)
    {
        _tournaments = tournaments;
        _players = players;
        _email = email;
        _settings = settings;
    }

    public async Task<SelfRegistrationResult> CreateSelfRegistrationAsync(
        SelfRegistrationRequest request,
        CancellationToken ct = default)
    {
        // ----- Validation --------------------------------------------------
        ValidateRequest(request);

        // ----- Resolve the (flight-aware) tournament context ---------------
        // The tournament must exist, must not be running or settled (registration
        // is only open before the start), and must not be a multi-flight parent
        // (players register into a real flight).
        Tournament? tournament = await _tournaments.GetByIdAsync(request.TournamentId, ct);
        if (tournament == null)
            throw new InvalidOperationException($"Tournament {request.TournamentId} not found.");

        // Only Scheduled is accepted. The start time is not checked here, so a Scheduled
        // tournament that is past its start can still take sign-ups even after
        // GetOpenTournamentsAsync stops listing it.
        if (tournament.Status != TournamentStatus.Created)
        {
            throw new InvalidOperationException(
                "Self-registration is only open for tournaments that have not started yet.");
        }

        if (tournament.IsMultiFlightParent)
        {
            throw new InvalidOperationException(
                "This tournament is split into flights — please select the flight to register for.");
        }

        // ----- Find-or-create the player (email/name match) ----------------
        var allPlayers = await _players.GetAllAsync(ct);
        // Email match wins over name match. With no email, two different people sharing a first and
        // last name (case-insensitive) resolve to the same player; an unknown email only matches a
        // same-named player who has no email on file.
        Player? player = FindExistingPlayer(allPlayers, request);

        bool playerAlreadyExisted = player is not null;
        if (player is null)
        {
            player = new Player
            {
                FirstName = request.FirstName.Trim(),
                LastName = request.LastName.Trim(),
                Email = string.IsNullOrWhiteSpace(request.Email) ? null : request.Email.Trim(),
            };
            // The player is created before the duplicate and save checks below, so a failure after
            // this point still leaves the new player record in place.
            player = await _players.CreateAsync(player, ct);
        }

        // ----- Add the player in the pending waiting-list state -------------
        // Reject a duplicate: this player already holds an entry (pending,
        // active or eliminated) in the tournament.
        if (tournament.TournamentPlayers.Any(tp => tp.PlayerId == player.Id &&
            tp.RegistrationStatus != RegistrationStatus.Cancelled))
        {
            throw new InvalidOperationException(
                $"{player.FullName} is already registered for this tournament.");
        }

        // The entry starts Pending with no buy-in and unconfirmed. ValidateAsync is what sets the
        // paid amount, the confirmation and the bounty.
        tournament.TournamentPlayers.Add(new TournamentPlayer
        {
            TournamentId = tournament.Id,
            PlayerId = player.Id,
            RegistrationStatus = RegistrationStatus.Pending,
            PhoneNumber = string.IsNullOrWhiteSpace(request.PhoneNumber)
                ? null
                : request.PhoneNumber.Trim(),
            // No buy-in is paid yet — leave IsConfirmed false so the
            // validation step can charge it.
            BuyInPaid = 0m,
            IsConfirmed = false,
            IsEliminated = false,
            RegisteredAt = DateTime.UtcNow,
        });

        tournament.UpdatedAt = DateTime.UtcNow;
        await _tournaments.UpdateAsync(tournament, ct);

        // ----- Reload to find the newly-created TournamentPlayer id --------
        Tournament? reloaded = await _tournaments.GetByIdAsync(tournament.Id, ct);
        // The new entry's id is only known after the save, so the roster is read back and this
        // player's newest entry is taken. If the reload finds nothing, the result carries an id of
        // 0.
        TournamentPlayer? entry = reloaded?.TournamentPlayers
            .Where(tp => tp.PlayerId == player.Id)
            .OrderByDescending(tp => tp.RegisteredAt)
            .FirstOrDefault();

        // ----- Acknowledgement email (best-effort, only when configured) ---
        await SendRegistrationConfirmationAsync(player, tournament, ct);

        return new SelfRegistrationResult(
            TournamentPlayerId: entry?.Id ?? 0,
            PlayerId: player.Id,
            playerAlreadyExisted,
            ConfirmationMessage: BuildConfirmationMessage(player, tournament));
    }

    public async Task ValidateAsync(int tournamentPlayerId, CancellationToken ct = default)
    {
        (Tournament tournament, TournamentPlayer entry) =
            await GetTournamentPlayerOrThrowAsync(tournamentPlayerId, ct);

        // Idempotent: approving an already-active entry is a harmless no-op.
        if (entry.RegistrationStatus == RegistrationStatus.Confirmed)
        {
            return;
        }

        entry.RegistrationStatus = RegistrationStatus.Confirmed;
        entry.IsConfirmed = true;
        // The buy-in is copied from the tournament when staff approve, not when the player signs
        // up, so a price change in between applies to the pending entry.
        entry.BuyInPaid = tournament.BuyInAmount;
        // Self-registration has no admin-set head bounty, so the player starts
        // at the tournament's initial head bounty.
        entry.CurrentBounty = TournamentFinances.InitialHeadBountyOf(tournament);
        tournament.UpdatedAt = DateTime.UtcNow;

        await _tournaments.UpdateAsync(tournament, ct);
    }

    public async Task RejectAsync(int tournamentPlayerId, CancellationToken ct = default)
    {
        (Tournament tournament, TournamentPlayer entry) =
            await GetTournamentPlayerOrThrowAsync(tournamentPlayerId, ct);

        // This runs from any status, so an already active entry can be moved to Rejected. Its
        // BuyInPaid and CurrentBounty are left as they are.
        entry.RegistrationStatus = RegistrationStatus.Cancelled;
        entry.IsConfirmed = false;
        // Keep the Rejected marker but do NOT mark the entry eliminated.
        tournament.UpdatedAt = DateTime.UtcNow;

        await _tournaments.UpdateAsync(tournament, ct);
    }

    // =============================================================
    //   Helpers
    // =============================================================

    /// <summary>
    /// Open tournaments players can self-register for: Scheduled, not a
    /// multi-flight parent, started no more than an hour ago. Mapped to the lean
    /// <see cref="OpenTournament"/> so the controller never sees the ORM graph.
    /// </summary>
    public async Task<IReadOnlyList<OpenTournament>> GetOpenTournamentsAsync(CancellationToken ct = default)
    {
        var all = await _tournaments.GetAllAsync(ct);

        return all
            // Scheduled is the only registerable state, so it doubles as "open";
            // keep a one-hour grace after the start time (local wall time, as the wizard writes it).
            .Where(t => t.Status == TournamentStatus.Created &&
                        !t.IsMultiFlightParent &&
                        t.StartDateTime > DateTime.Now.AddHours(-1))
            .OrderBy(t => t.StartDateTime)
            .Select(t =>
            {
                // Pending entries count toward the total along with active and eliminated ones, so
                // waiting-list requests fill seats before staff approve them; only rejected
                // entries free a seat.
                int players = t.TournamentPlayers.Count(tp => tp.RegistrationStatus != RegistrationStatus.Cancelled);
                // A MaxPlayers of zero or less means no cap, so such a tournament is never
                // reported full. Example: MaxPlayers 40 with 40 non-rejected entries gives full;
                // MaxPlayers 0 with 500 entries does not.
                bool capReached = t.MaxPlayers > 0 && players >= t.MaxPlayers;
                return new OpenTournament(
                    Id: t.Id,
                    Name: t.Name,
                    StartDateTime: t.StartDateTime,
                    BuyInAmount: t.BuyInAmount,
                    BuyInFees: t.BuyInFees,
                    MaxPlayers: t.MaxPlayers,
                    CurrentRegistrations: players,
                    IsFull: capReached);
            })
            .ToList();
    }

    /// <summary>
    /// Resolves a TournamentPlayer by id by walking every tournament's roster.
    /// </summary>
    private async Task<(Tournament tournament, TournamentPlayer entry)> GetTournamentPlayerOrThrowAsync(
        int tournamentPlayerId, CancellationToken ct)
    {
        // Every tournament is loaded and its roster scanned, so the cost grows with the total
        // number of entries. The first tournament that holds the id wins.
        var all = await _tournaments.GetAllAsync(ct);
        foreach (var tournament in all)
        {
            var entry = tournament.TournamentPlayers.FirstOrDefault(tp => tp.Id == tournamentPlayerId);
            if (entry != null)
                return (tournament, entry);
        }
        throw new InvalidOperationException($"Registration {tournamentPlayerId} not found.");
    }

    /// <summary>
    /// Matches an existing player by email first (when one was given), then by
    /// first + last name.
    /// </summary>
    private static Player? FindExistingPlayer(IEnumerable<Player> players, SelfRegistrationRequest request)
    {
        if (!string.IsNullOrWhiteSpace(request.Email))
        {
            Player? byEmail = players.FirstOrDefault(p =>
                !string.IsNullOrWhiteSpace(p.Email) &&
                string.Equals(p.Email, request.Email.Trim(), StringComparison.OrdinalIgnoreCase));
            if (byEmail != null)
                return byEmail;
        }

        return players.FirstOrDefault(p =>
            (string.IsNullOrWhiteSpace(request.Email) || string.IsNullOrWhiteSpace(p.Email)) &&
            string.Equals(p.FirstName, request.FirstName.Trim(), StringComparison.OrdinalIgnoreCase) &&
            string.Equals(p.LastName, request.LastName.Trim(), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Throws a user-facing <see cref="ArgumentException"/> on bad input.</summary>
    private static void ValidateRequest(SelfRegistrationRequest request)
    {
        if (request == null)
            throw new ArgumentNullException(nameof(request));

        if (request.TournamentId <= 0)
            throw new ArgumentException("Please choose a tournament to register for.", nameof(request));

        if (string.IsNullOrWhiteSpace(request.FirstName))
            throw new ArgumentException("First name is required.", nameof(request));

        if (string.IsNullOrWhiteSpace(request.LastName))
            throw new ArgumentException("Last name is required.", nameof(request));

        // Lengths are measured after trimming, matching what gets stored, so surrounding spaces
        // never push a name over the limit.
        if (request.FirstName.Trim().Length > MaxNameLength)
            throw new ArgumentException(
                $"First name must be {MaxNameLength} characters or fewer.", nameof(request));

        if (request.LastName.Trim().Length > MaxNameLength)
            throw new ArgumentException(
                $"Last name must be {MaxNameLength} characters or fewer.", nameof(request));

        if (!string.IsNullOrWhiteSpace(request.Email))
        {
            string email = request.Email.Trim();

            if (email.Length > MaxEmailLength)
                throw new ArgumentException(
                    $"Email must be {MaxEmailLength} characters or fewer.", nameof(request));

            if (!IsPlausibleEmail(email))
                throw new ArgumentException("Please enter a valid email address.", nameof(request));
        }

        // A phone number is optional. A blank value passes here and is stored as null.
        if (!string.IsNullOrWhiteSpace(request.PhoneNumber) &&
            request.PhoneNumber.Trim().Length > MaxPhoneNumberLength)
        {
            throw new ArgumentException(
                $"Phone number must be {MaxPhoneNumberLength} characters or fewer.", nameof(request));
        }
    }

    /// <summary>
    /// Lightweight, dependency-free sanity check on an email string. Intentionally
    /// loose (no RFC regex) — just enough to catch obvious typos / empty-domain
    /// input. Deliverability is never settled by this; only format is checked.
    /// </summary>
    internal static bool IsPlausibleEmail(string? email)
    {
        if (string.IsNullOrWhiteSpace(email))
            return false;

        email = email.Trim();

        // No embedded whitespace anywhere (rejects "a b@c.com" and tab/newline tricks).
        if (email.Any(char.IsWhiteSpace))
            return false;

        // No control chars or HTML-ish angle brackets (header/body injection guard),
        // then exactly one '@' with a non-empty local part and a dotted domain.
        if (email.Any(c => char.IsControl(c) || c == '<' || c == '>'))
            return false;

        int at = email.IndexOf('@');
        // Requiring the first and last '@' to be the same position means there is exactly one '@'.
        // An index of 0 means the local part is empty, and that is rejected too.
        if (at <= 0 || at != email.LastIndexOf('@'))
            return false;

        string domain = email[(at + 1)..];
        if (domain.Length == 0 || !domain.Contains('.'))
            return false;
        if (domain.StartsWith('.') || domain.EndsWith('.'))
            return false;

        return true;
    }

    private async Task SendRegistrationConfirmationAsync(Player player, Tournament tournament, CancellationToken ct)
    {
        if (_email is null || string.IsNullOrWhiteSpace(player.Email))
            return;

        try
        {
            // Resolve the configurable club brand name for the body, falling
            // back to "GarriRo" when SettingsService is absent or no club name
            // is stored.
            string club = _settings is null
                ? "GarriRo"
                : await _settings.GetAsync(KeyClubName, ct) ?? "GarriRo";

            string body = BuildRegistrationEmailBody(player, tournament, club);
            await _email.SendAsync(
                toAddress: player.Email!,
                toName: player.FullName,
                subject: "Your registration request — " + tournament.Name,
                htmlBody: body,
                ct: ct);
        }
        catch
        {
            // Email is strictly best-effort — never fail the registration because the
            // acknowledgement could not be delivered (e.g. transient SMTP issue).
        }
    }

    private static string BuildRegistrationEmailBody(Player player, Tournament tournament, string club)
    {
        // StartDateTime is stored as local wall time, so it is shown as is.
        string buyIn = $"{tournament.BuyInAmount:0.00}";
        // The day and month names follow the current culture, not the page's lang attribute.
        string startTime = tournament.StartDateTime.ToString("dddd d MMMM yyyy HH:mm");

        return @$"<!DOCTYPE html>
<html lang=""fr""><head><meta charset=""utf-8"" /><meta name=""viewport"" content=""width=device-width,initial-scale=1"" />
<style>body{{margin:0;padding:24px;background:#eef9ef;font-family:Verdana,Arial,Helvetica,sans-serif;color:#0f3415}}
.card{{max-width:480px;margin:0 auto;background:#fff;border-radius:14px;padding:26px;border:1px solid #e3dad2;text-align:center;box-shadow:0 2px 8px rgba(0,0,0,.06)}}
.logo{{display:block;margin:0 auto 18px}}.logo img{{display:block;border:0;max-width:200px;height:auto}}
.label{{font-size:.7rem;letter-spacing:.06em;text-transform:uppercase;color:#767676;margin-bottom:6px}}
h1{{font-family:Georgia,'Times New Roman',serif;color:#0f3415;margin:0 0 6px;font-size:1.5rem}}
.muted{{color:#003311;font-size:.92rem;margin-bottom:18px}}
.badge{{display:inline-block;background:#d47c14;color:#fff;font-weight:700;padding:8px 16px;border-radius:99px;margin-bottom:18px;font-size:.9rem}}
.details{{text-align:left;background:#f3e9e2;border-radius:10px;padding:14px 16px;border:1px solid #e8e0d7}}
.row{{padding:4px 0;font-size:.93rem}}.row strong{{color:#0f3415;margin-right:6px}}
.foot{{margin-top:18px;font-size:.78rem;color:#888;font-style:italic;text-align:center}}</style></head><body>
<div class=""card"">
<div class=""logo""><img src=""https://www.tourney-site.example/email-logo.png"" alt=""Logo"" width=""200"" /></div>
<div class=""label"">{System.Net.WebUtility.HtmlEncode(club.ToUpperInvariant())}</div>
<div class=""row"">Bonjour {System.Net.WebUtility.HtmlEncode(player.FirstName)},</div>
<h1>Votre demande est enregistrée</h1><div class=""muted""><strong>{System.Net.WebUtility.HtmlEncode(tournament.Name)}</strong></div><div class=""badge"">En liste d'attente</div>
<div class=""details"">
<div class=""row""><strong>Début</strong> {startTime}</div><div class=""row""><strong>Buy-in</strong> {buyIn} € · {tournament.Format}</div>
<div class=""row""><strong>Statut</strong> En attente de validation</div></div>
<p class=""muted"" style=""margin-top:18px;font-size:.85rem;margin-bottom:0"">Votre demande a bien été prise en compte. Vous recevrez une confirmation après validation de votre inscription.</p>
<div class=""foot"">{System.Net.WebUtility.HtmlEncode(club)} · Place Exemple, Villeneuve</div></div></body></html>";
    }

    private static string BuildConfirmationMessage(Player player, Tournament tournament)
    {
        // The start time is local wall time here as well, so it matches the email.
        return $"Thanks {player.FullName} — your registration request for {tournament.Name} " +
               $"(starting {tournament.StartDateTime:dd/MM/yyyy HH:mm}) is awaiting validation.";
    }
}
