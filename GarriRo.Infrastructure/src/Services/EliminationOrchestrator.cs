/*
 * Applies one player's elimination from a tournament under a process-wide lock and a database
 * transaction, then announces it outside both. ApplyAsync checks the eliminated player and the
 * optional eliminator against the tournament's players and the current seating. It asks the bounty
 * service for the award, stores an Elimination record, frees the player's seats and commits. Only
 * after the lock is released does it broadcast to PWA clients, record hand-history events, send
 * the final-table webhook and notify player-state listeners. Failures before the commit roll back
 * and rethrow, while failures in the later announcements are only logged, so the committed result
 * is still returned.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Infrastructure.Network;
using GarriRo.Infrastructure.Persistence;

namespace GarriRo.Infrastructure.Services;

/// <summary>
/// Wendet eine Elimination an: prüft Ziel und Eliminator, vergibt die Bounty,
/// speichert die Elimination, macht die Sitze des Ausgeschiedenen frei und
/// benachrichtigt anschließend die Clients. Die Schreibzugriffe laufen in
/// einer eigenen Transaktion.
/// </summary>
public sealed class EliminationOrchestrator : IEliminationOrchestrator
{
    // Eliminationen laufen prozessweit nacheinander.
    private static readonly SemaphoreSlim Gate = new(1, 1);

    /// <summary>
    /// Context whose change tracker and transaction this class drives directly; the repositories'
    /// writes are committed or rolled back through it.
    /// </summary>
    private readonly GarriRoDbContext db;
    private readonly ITournamentRepository tournaments;
    private readonly IBountyService bounty;
    private readonly IEliminationRepository eliminations;
    private readonly ITableService tableService;
    private readonly IPlayerStateNotifier notifier;
    private readonly PwaBroadcasters pwa;
    private readonly ILogger<EliminationOrchestrator> logger;
    /// <summary>
    /// Optional collaborators; each step that uses them is skipped when they are null.
    /// </summary>
    private readonly IHandHistoryRecorder? history;
    private readonly IWebhookNotifier? webhook;

    public EliminationOrchestrator(
        ITournamentRepository tournaments,
        IBountyService bounty,
        IEliminationRepository eliminations,
        ITableService tableService,
        IPlayerStateNotifier notifier,
        PwaBroadcasters pwa,
        GarriRoDbContext db,
        ILogger<EliminationOrchestrator>? logger = null,
        IHandHistoryRecorder? history = null,
        IWebhookNotifier? webhook = null)
    {
        this.history = history;
        this.webhook = webhook;
        this.tournaments = tournaments;
        this.bounty = bounty;
        this.eliminations = eliminations;
        this.tableService = tableService;
        this.notifier = notifier;
        this.pwa = pwa;
        this.db = db;
        // A missing logger falls back to the no-op logger, so the logging calls below never need a
        // null check.
        this.logger = logger ?? NullLogger<EliminationOrchestrator>.Instance;
    }

    public async Task<EliminationApplyResult> ApplyAsync(
        int tournamentId,
        int eliminatedPlayerId,
        int? eliminatorPlayerId,
        CancellationToken ct = default)
    {
        // Shared by every log entry of this call, so the warnings, the success line and the
        // announcement failures of one elimination can be matched.
        var correlationId = Guid.NewGuid();
        // If the token cancels while waiting, the exception leaves before the try, so Release is
        // not called for a slot that was never taken.
        await Gate.WaitAsync(ct);
        EliminationApplyResult result;
        Tournament? finalTable = null;
        try
        {
        // Drops any entities tracked from earlier use of this context, so the tournament and
        // tables below are loaded fresh inside the transaction.
        db.ChangeTracker.Clear();
        await using IDbContextTransaction transaction =
            await db.Database.BeginTransactionAsync(ct);
        try
        {
        Tournament tournament = await tournaments.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException(
                $"Tournament with key {tournamentId} not found.");
        TournamentPlayer eliminatedPlayer = tournament.TournamentPlayers
            .SingleOrDefault(p => p.PlayerId == eliminatedPlayerId)
            ?? throw new InvalidOperationException(
                $"Player {eliminatedPlayerId} is not in tournament {tournamentId}.");
        // Only Confirmed registrations can be eliminated; any other status aborts before anything
        // is written.
        if (eliminatedPlayer.RegistrationStatus != RegistrationStatus.Confirmed)
        {
            throw new InvalidOperationException(
                $"Player {eliminatedPlayerId} is not alive (0) and cannot be eliminated.");
        }
        if (eliminatorPlayerId.HasValue
            && eliminatorPlayerId.Value == eliminatedPlayerId)
        {
            throw new InvalidOperationException(
                $"Player {eliminatedPlayerId} cannot eliminate themselves.");
        }

        // Player IDs currently holding a seat on any table, used to test whether an IsEliminated
        // flag contradicts the seating.
        IReadOnlyList<TournamentTable> preflightTables =
            await tableService.GetTablesAsync(tournamentId, ct);
        HashSet<int> aliveOnTables = preflightTables
            .SelectMany(t => t.Seats)
            .Where(s => s.PlayerId is not null)
            .Select(s => s.PlayerId!.Value)
            .ToHashSet();
        // An already-flagged player who holds no seat is rejected; one who still sits at a table
        // has the flag reset to false and the elimination proceeds.
        if (eliminatedPlayer.IsEliminated)
        {
            if (!aliveOnTables.Contains(eliminatedPlayerId))
            {
                throw new InvalidOperationException(
                    $"Spieler {eliminatedPlayerId} ist bereits als nicht am "
                    + "Tisch befindlich registriert — Eliminierung übersprungen.");
            }
            logger.LogWarning(
                "DryCorrection {Correlation}: eliminated player {PlayerId} already flagged IsEliminated=true but seated on an alive table → logically corrected to false (tournament {TournamentId}).",
                correlationId, eliminatedPlayerId, tournamentId);
            eliminatedPlayer.IsEliminated = false;
        }
        if (eliminatorPlayerId.HasValue)
        {
            // The same seating check is applied to the eliminator, but only to clear a
            // contradicting flag, never to reject.
            TournamentPlayer? eliminator = tournament.TournamentPlayers
                .FirstOrDefault(p => p.PlayerId == eliminatorPlayerId.Value);
            if (eliminator is not null
                && eliminator.IsEliminated
                && aliveOnTables.Contains(eliminatorPlayerId.Value))
            {
                logger.LogWarning(
                    "DryCorrection {Correlation}: eliminator player {PlayerId} already flagged IsEliminated=true but seated on an alive table → logically corrected to false (tournament {TournamentId}).",
                    correlationId, eliminatorPlayerId.Value, tournamentId);
                eliminator.IsEliminated = false;
            }
            // After that correction the eliminator must be a Confirmed, non-eliminated player of
            // this tournament; an eliminator ID not found among the players also fails here.
            if (!tournament.TournamentPlayers.Any(p =>
                p.PlayerId == eliminatorPlayerId.Value
                && !p.IsEliminated
                && p.RegistrationStatus == RegistrationStatus.Confirmed))
            {
                throw new InvalidOperationException(
                    "Kreuzer ist im Klaren (0).");
            }
        }

        // Runs inside the open transaction, so its writes roll back together with everything else
        // if a later step throws.
        BountyAwardResult award = await bounty.AwardOnEliminationAsync(
            tournamentId, eliminatedPlayerId, eliminatorPlayerId, ct);

        List<TournamentPlayer> registeredPlayers = tournament.TournamentPlayers
            .Where(p => p.RegistrationStatus == RegistrationStatus.Confirmed)
            .ToList();
        // Counted after the award, from the tracked players; FinalRank below is this count plus
        // one, e.g. 5 remaining gives rank 6.
        int alivePlayersCount = registeredPlayers
            .Count(p => !p.IsEliminated);
        // Only an exact match with PlayersPerTable marks the final table; the tournament is kept
        // so the webhook can be sent after the commit.
        if (alivePlayersCount == tournament.PlayersPerTable)
            finalTable = tournament;

        // Reason is Standard when an eliminator is given and BlindOut when none is.
        var elimination = new Elimination
        {
            TournamentId = tournamentId,
            EliminatedPlayerId = eliminatedPlayerId,
            EliminatorPlayerId = eliminatorPlayerId,
            BountyAwarded = award.BountyAbsorbed,
            CashAwarded = award.CashAwarded,
            Reason = eliminatorPlayerId is not null
                ? EliminationReason.Standard
                : EliminationReason.BlindOut,
            Timestamp = DateTime.UtcNow,
            FinalRank = alivePlayersCount + 1
        };
        await eliminations.SaveAsync(elimination, ct);

        // Nach erfolgreicher Elimination den Sitz freimachen — sonst bliebe
        // er belegt.
        int seatsWritten = 0;
        // The tables are loaded again after the bounty and elimination writes rather than reusing
        // the preflight list.
        IReadOnlyList<TournamentTable> tables =
            await tableService.GetTablesAsync(tournamentId, ct);
        foreach (TournamentTable table in tables)
        {
            // Every seat the player holds is cleared, and seatsWritten counts each one.
            List<TableSeat> seats = table.Seats.Where(s => s.PlayerId == eliminatedPlayerId).ToList();
            if (seats.Count == 0)
            {
                continue;
            }
            foreach (TableSeat seat in seats)
            {
                seat.PlayerId = null;
                seat.Stack = 0;
                seatsWritten++;
            }
            // A table is marked Closed only when it was Open and its last occupied seat
            // has just been freed.
            if (table.Status == TableStatus.Open && table.OccupiedCount == 0)
            {
                table.Status = TableStatus.Closed;
            }
            // Each table that had one of the player's seats is saved, whether or not it was
            // closed.
            await tableService.SaveAsync(table, ct);
        }

        // The commit happens before the result is built; anything that throws up to here falls
        // into the rollback below.
        await transaction.CommitAsync(ct);

        result = new EliminationApplyResult(
            elimination.Id,
            elimination.FinalRank,
            award,
            seatsWritten,
            alivePlayersCount,
            registeredPlayers.Count);

        logger.LogInformation(
            "Elimination {Correlation}: tournament {Tournament}, eliminated player {Eliminated}",
            correlationId, tournamentId, eliminatedPlayerId);
        }
        catch (Exception exception)
        {
            // CancellationToken.None lets the rollback run even when the caller's token is what
            // caused the failure.
            await transaction.RollbackAsync(CancellationToken.None);
            // Clears edits still tracked after the rollback, such as reset IsEliminated flags, so
            // they cannot be saved by a later call on this context.
            db.ChangeTracker.Clear();
            logger.LogWarning(exception,
                "Elimination {Correlation} fehlgeschlagen — Tournament {Tournament} Player {Player}",
                correlationId, tournamentId, eliminatedPlayerId);
            throw;
        }
        }
        finally
        {
            // Released before the broadcasts, so slow clients or webhooks never hold up the next
            // elimination.
            Gate.Release();
        }

        try
        {
            // Runs after the commit; a failure here is logged and does not undo the elimination.
            await pwa.BroadcastEliminationAsync(
                tournamentId, eliminatedPlayerId, result.FinalRank);
            await pwa.BroadcastPlayersLeftAsync(
                tournamentId,
                result.AliveAfter,
                result.TotalPlayers);
        }
        catch (Exception exception)
        {
            logger.LogWarning(exception,
                "Eliminationsabschluss — Broadcast fehlgeschlagen {Correlation}",
                correlationId);
        }
        try
        {
            // Uses CancellationToken.None so that cancelling the caller's request does not skip
            // bookkeeping for an elimination that is already committed.
            if (history is not null)
                await history.RecordAsync(new HandHistoryEvent
                {
                    TournamentId = tournamentId,
                    Type = HandHistoryEventTypes.Elimination,
                    PlayerId = eliminatedPlayerId,
                    EliminatorPlayerId = eliminatorPlayerId,
                    FinalRank = result.FinalRank,
                    Amount = result.Award.CashAwarded,
                }, CancellationToken.None);
            // The field is down to one table's worth of players: the final table is reached.
            if (finalTable is not null)
            {
                if (history is not null)
                    await history.RecordAsync(new HandHistoryEvent
                    {
                        TournamentId = tournamentId,
                        Type = HandHistoryEventTypes.FinalTableReached,
                    }, CancellationToken.None);
                // Sends a snapshot of the tournament loaded inside the transaction.
                if (webhook is not null)
                    await webhook.NotifyFinalTableAsync(TournamentService.Snapshot(finalTable), CancellationToken.None);
            }
        }
        catch (Exception exception)
        {
            logger.LogWarning(exception,
                "Eliminationsabschluss — history or final-table announcement failed {Correlation}",
                correlationId);
        }
        try
        {
            // In its own try block, so this notification still goes out when the broadcasts or the
            // history recording failed.
            notifier.NotifyPlayersChanged(
                tournamentId, PlayerStateChangeKind.Elimination);
        }
        catch (Exception exception)
        {
            logger.LogWarning(exception,
                "Eliminationsabschluss — Player-Diagramm-Notification fehlgeschlagen {Correlation}",
                correlationId);
        }
        // Returned even if any of the announcements above failed.
        return result;
    }
}
