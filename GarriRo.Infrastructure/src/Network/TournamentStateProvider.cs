/*
 * Builds a display snapshot of a tournament by combining the stored tournament (player counts,
 * prize pool) with the live clock (level, blinds, remaining time). GetStateAsync loads the
 * tournament first and returns null if it is missing. It then reads the clock's current level,
 * next level and remaining time, and derives progress as the elapsed share of the current level's
 * duration.
 */
using System.Linq;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;

namespace GarriRo.Infrastructure.Network;

/// <summary>Знімок поточного стану турніру.</summary>
public record TournamentStateDto(
    int TournamentId,
    string TournamentName,
    int Level,
    string Timer,
    int Progress,
    string Blinds,
    string NextBlinds,
    int PlayersLeft,
    int TotalPlayers,
    decimal PrizePool);

/// <summary>
/// Збирає знімок поточного стану турніру: гравців і призовий фонд бере з турніру,
/// рівень, блайнди й таймер — з <see cref="IClockService"/>.
/// </summary>
public class TournamentStateProvider
{
    private readonly ITournamentRepository _tournaments;
    private readonly IClockService _clock;

    public TournamentStateProvider(ITournamentRepository tournaments, IClockService clock)
    {
        _tournaments = tournaments;
        _clock = clock;
    }

    public async Task<TournamentStateDto?> GetStateAsync(int tournamentId)
    {
        var t = await _tournaments.GetByIdAsync(tournamentId);
        if (t is null) return null;

        // Усього учасників, активні — ті, хто не вибув; призовий фонд
        // рахуємо через спільний шов учасників (TournamentHeadcount).
        var headcount = TournamentHeadcount.Of(t.TournamentPlayers);
        var total     = t.TournamentPlayers.Count;
        var active    = t.TournamentPlayers.Count(p => !p.IsEliminated);
        // A null prize pool becomes 0.
        var prizePool = headcount.PrizePool(t).GetValueOrDefault();

        var current = _clock.CurrentLevel;
        var next    = _clock.NextLevel;
        var remaining = _clock.Remaining;

        // With a 20-minute level and 5:00 remaining, this gives 1200 total seconds, 900 elapsed
        // and progress 100*900/1200 = 75. With no current level the total is 0, so progress is 0
        // and there is no division by zero.
        var total_seconds = (current?.DurationMinutes ?? 0) * 60;
        var elapsed_seconds = total_seconds - (int)remaining.TotalSeconds;
        // Clamp keeps progress in 0–100 when remaining time is greater than the level's duration.
        var progress = total_seconds > 0
            ? Math.Clamp(100 * elapsed_seconds / total_seconds, 0, 100)
            : 0;

        return new TournamentStateDto(
            TournamentId: t.Id,
            TournamentName: t.Name,
            Level: current?.LevelNumber ?? 0,
            Timer: Format(remaining),
            Progress: progress,
            Blinds: current is null ? "—" : $"{current.SmallBlind}/{current.BigBlind}",
            NextBlinds: next is null ? "—" : $"{next.SmallBlind}/{next.BigBlind}",
            PlayersLeft: active,
            TotalPlayers: total,
            PrizePool: prizePool);
    }

    /// <summary>
    /// Minutes come from TotalMinutes and do not wrap at an hour, so 75 minutes 5 seconds shows as
    /// "75:05".
    /// </summary>
    private static string Format(TimeSpan t) => $"{(int)t.TotalMinutes:00}:{t.Seconds:00}";
}
