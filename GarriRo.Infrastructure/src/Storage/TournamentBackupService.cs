using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Enums;

namespace GarriRo.Infrastructure.Storage;

/// <summary>
/// Бэкап конкретного турнира: последний снапшот (Finalize/Export/прочие)
/// кладётся через общий BackupService.
/// Если снапшотов нет, бэкапится краткая текстовая сводка по турниру.
/// </summary>
public class TournamentBackupService
{
    private readonly ITournamentRepository _tournaments;
    private readonly ISnapshotService _snapshots;
    private readonly BackupService _backup;

    public TournamentBackupService(ITournamentRepository tournaments, ISnapshotService snapshots, BackupService backup)
    {
        _tournaments = tournaments;
        _snapshots = snapshots;
        _backup = backup;
    }

    /// <summary>
    /// Бэкапит последний снапшот турнира, а при их отсутствии — сводку по турниру.
    /// </summary>
    public async Task<BackupResult> BackupTournamentAsync(int tournamentId, CancellationToken ct = default)
    {
        // An unknown id returns a failure result before anything is uploaded.
        var tournament = await _tournaments.GetByIdAsync(tournamentId, ct);
        if (tournament is null)
            return BackupResult.Fail($"Турнир id={tournamentId} не найден");

        // An empty snapshot list makes latest null, which leads to the summary branch. Otherwise
        // Finalize ranks 2, Export 1 and every other type 0. Within one rank the newest Timestamp
        // wins, so an old Finalize still beats a newer Export.
        var snapshots = await _snapshots.GetByTournamentAsync(tournamentId, ct);
        // приоритет тому типу, что описывает конечное состояние турнира;
        // среди одного типа берём самый свежий.
        var latest = snapshots
            .OrderByDescending(s => s.Type switch
            {
                SnapshotType.Finalize => 2,
                SnapshotType.Export => 1,
                _ => 0
            })
            .ThenByDescending(s => s.Timestamp)
            .FirstOrDefault();

        byte[] contentBytes;
        string backupFileName;
        string mimeType;

        if (latest is not null)
        {
            // The snapshot Data string is uploaded as its UTF-8 bytes with no further
            // transformation here.
            contentBytes = Encoding.UTF8.GetBytes(latest.Data);
            // The file is named after the enum value of the chosen type, for example Finalize.enc.
            backupFileName = $"tournaments/{Sanitize(tournament.Name)}/{latest.Type}.enc";
            mimeType = "application/octet-stream";
        }
        else
        {
            // The players counted here and in the total come from the loaded TournamentPlayers
            // collection.
            var eliminated = tournament.TournamentPlayers.Count(p => p.IsEliminated);
            var summary =
                $"Турнир: {tournament.Name}\n" +
                $"Статус: {tournament.Status}\n" +
                $"Игроков: {tournament.TournamentPlayers.Count}\n" +
                $"Выбыло: {eliminated}\n" +
                $"Бай-ин: {tournament.BuyInAmount}\n";
            contentBytes = Encoding.UTF8.GetBytes(summary);
            backupFileName = "tournaments/" + Sanitize(tournament.Name) + "/summary.txt";
            mimeType = "text/plain";
        }

        return await _backup.BackupAsync(
            contentBytes,
            backupFileName,
            mimeType,
            ct);
    }
    /// <summary>
    /// Убираем символы, недопустимые в имени файла (например, из имени турнира).
    /// </summary>
    private static string Sanitize(string value)
    {
        // Each character that is invalid in a file name becomes an underscore, then spaces become
        // hyphens, so "Friday Cup/2" gives "Friday-Cup_2". This keeps the tournament name to a
        // single path segment.
        foreach (var c in Path.GetInvalidFileNameChars())
            value = value.Replace(c, '_');
        return value.Replace(' ', '-');
    }
}
