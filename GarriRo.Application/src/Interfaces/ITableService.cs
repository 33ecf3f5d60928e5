using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Opens and closes tables, seats players and moves them between seats and tables.
/// </summary>
public interface ITableService
{
    Task<List<TournamentTable>> GetTablesAsync(int tournamentId, CancellationToken ct = default);

    /// <summary>Same as <see cref="GetTablesAsync"/> but reads fresh data from the repository.</summary>
    Task<List<TournamentTable>> GetTablesFreshAsync(int tournamentId, CancellationToken ct = default);

    /// <summary>
    /// MaxSeats caps how many players the new table can take.
    /// </summary>
    Task<TournamentTable> CreateTableAsync(int tournamentId, string name, int maxSeats, CancellationToken ct = default);

    Task CloseTableAsync(int tableId, CancellationToken ct = default);

    /// <summary>Moves a player from one table to another. Optionally places them at a specific seat.</summary>
    Task MovePlayerAsync(int playerId, int fromTableId, int toTableId, int? toSeatNumber = null, CancellationToken ct = default);

    /// <summary>
    /// Échange ou déplace un joueur entre deux sièges explicites (table + n° de siège).
    /// </summary>
    Task<bool> SwapOrMoveBySeatAsync(int fromTableId, int fromSeatNumber, int toTableId, int toSeatNumber, CancellationToken ct = default);

    /// <summary>Removes a player from their current table.</summary>
    Task<bool> RemovePlayerAsync(int tournamentId, int playerId, CancellationToken ct = default);

    /// <summary>Attribue des jetons à un joueur.</summary>
    Task<bool> AddChipsAsync(int tournamentId, int playerId, int chips, CancellationToken ct = default);

    /// <summary>
    /// Place les joueurs donnés aux tables du tournoi, en ouvrant de nouvelles tables si demandé.
    /// </summary>
    Task<NewPlayersSeatingResult> SeatNewPlayersAsync(int tournamentId, IReadOnlyList<int> playerIds,
        int startingStack, bool openNewTables, int newTableMaxSeats,
        int? randomSeed = null, CancellationToken ct = default);

    /// <summary>
    /// Writes a table after direct edits to it.
    /// </summary>
    Task SaveAsync(TournamentTable table, CancellationToken ct = default);
}
