/*
 * Builds a tournament's results by loading the tournament, its eliminations, its mystery-bounty
 * envelopes when they apply, and every player, then handing all of it to
 * TournamentResultsCalculator.Compute. Returns null when the tournament does not exist. Player ids
 * become display names through a dictionary built once per call.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Erstellt die Ergebnis- und Preisgeldübersicht eines Turniers aus den
/// vorhandenen Daten (Turnier, Ausscheidungen, Mystery-Bounty-Umschläge, Spielernamen).
/// Die Berechnung steckt in <see cref="TournamentResultsCalculator" />.
/// </summary>
public sealed class TournamentResultsService : ITournamentResultsService
{
    private readonly ITournamentRepository _tournaments;
    private readonly IEliminationRepository _eliminations;
    private readonly IPlayerRepository _players;
    /// <summary>
    /// Optional: when it is null, envelopes are never loaded and the calculator gets an empty list.
    /// </summary>
    private readonly IMysteryBountyRepository? _envelopes;

    public TournamentResultsService(
        ITournamentRepository tournaments,
        IEliminationRepository eliminations,
        IPlayerRepository players,
        IMysteryBountyRepository? envelopes = null)
    {
        _tournaments = tournaments;
        _eliminations = eliminations;
        _players = players;
        _envelopes = envelopes;
    }

    public async Task<TournamentResults?> GetAsync(int tournamentId, CancellationToken ct = default)
    {
        var tournament = await _tournaments.GetByIdAsync(tournamentId, ct);
        if (tournament is null) return null;

        var eliminations = await _eliminations.GetByTournamentAsync(tournamentId, ct);
        // Envelopes are fetched only when the format has the Mystery flag set. Without that flag
        // the result is an empty array, even if a repository is present.
        IReadOnlyList<MysteryBounty> envelopes = _envelopes is not null && tournament.Format.HasFlag(TournamentFormat.Mystery)
            ? await _envelopes.GetByTournamentAsync(tournamentId, ct)
            : Array.Empty<MysteryBounty>();

        var players = await _players.GetAllAsync(ct);
        // ToDictionary throws if two players share an Id.
        var names = players.ToDictionary(p => p.Id, PlayerName);

        // Ids that are missing from the player list fall back to a generated name, for example
        // "Player 7".
        return TournamentResultsCalculator.Compute(
            tournament,
            eliminations.ToList(),
            envelopes,
            id => names.TryGetValue(id, out var n) ? n : $"Player {id}");
    }

    /// <summary>Anzeigename eines Spielers (Nickname bevorzugt, dann Vor-/Nachname).</summary>
    public static string PlayerName(Player p) =>
        string.IsNullOrWhiteSpace(p.Nickname) ? $"{p.FirstName} {p.LastName}".Trim() : p.Nickname;
}
