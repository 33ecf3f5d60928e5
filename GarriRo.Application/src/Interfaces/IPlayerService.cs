/*
 * Player management contract covering CRUD by integer id, conflict lookup for a candidate player
 * and blacklisting with a reason. It also imports players from a CSV file path and refreshes a
 * Hendon Mob identifier. Create, update, blacklist and unblacklist return the resulting player.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface IPlayerService
{
    Task<List<Player>> GetAllAsync(CancellationToken cancellationToken = default);
    Task<Player?> GetByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<Player> CreateAsync(Player player, CancellationToken cancellationToken = default);
    Task<Player> UpdateAsync(Player player, CancellationToken cancellationToken = default);
    Task DeleteAsync(int id, CancellationToken cancellationToken = default);
    Task<PlayerConflict?> FindConflictAsync(Player candidate, CancellationToken cancellationToken = default);
    /// <summary>
    /// endDate may be null, while the reason string is non-nullable.
    /// </summary>
    Task<Player> BlacklistAsync(int id, string reason, DateTime? endDate, CancellationToken cancellationToken = default);
    Task<Player> UnblacklistAsync(int id, CancellationToken cancellationToken = default);
    Task<CsvImportResult> ImportCsvAsync(string filePath, CancellationToken cancellationToken = default);

    // Refresca el identificador Hendon Mob del jugador. Devuelve true si lo
    // encontró y persistió el cambio.
    Task<bool> TryRefreshHendonMobAsync(int playerId, CancellationToken cancellationToken = default);
}
