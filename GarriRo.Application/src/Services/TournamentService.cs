/*
 * Runs a tournament's life cycle: creation and edits checked by TournamentValidation, status
 * changes (start, pause, resume, finish, cancel), registration of players, and a reset back to the
 * Created state. Each change loads the tournament from the repository, changes it in memory and
 * saves it with one UpdateAsync call. On finish, results from TournamentResultsCalculator are
 * added to each player's running totals as deltas. Those deltas are remembered on the entry, so
 * ResetGameStateAsync can take them back out. Webhook, history and leaderboard work is optional,
 * and its failures are swallowed so they never block the change of state.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class TournamentService : ITournamentService
{
    private readonly ITournamentRepository _repository;
    private readonly TournamentValidation _validation;
    private readonly IPlayerRepository _players;
    private readonly IEliminationRepository _eliminations;
    private readonly ITableRepository _tableRepo;
    /// <summary>
    /// These four dependencies may be null; every use below checks for null first, so the service
    /// works without them.
    /// </summary>
    private readonly IWebhookNotifier? _webhook;
    private readonly IMysteryBountyRepository? _mysteryBounties;
    private readonly IHandHistoryRecorder? _history;
    private readonly ILeaderboardService? _leaderboard;

    public TournamentService(
        ITournamentRepository repository,
        TournamentValidation validation,
        IPlayerRepository players,
        IEliminationRepository eliminations,
        ITableRepository tableRepo,
        IWebhookNotifier? webhook = null,
        IMysteryBountyRepository? mysteryBounties = null,
        IHandHistoryRecorder? history = null,
        ILeaderboardService? leaderboard = null)
    {
        _leaderboard = leaderboard;
        _mysteryBounties = mysteryBounties;
        _history = history;
        _repository = repository;
        _validation = validation;
        _players = players;
        _eliminations = eliminations;
        _tableRepo = tableRepo;
        _webhook = webhook;
    }

    /// <summary>Snapshot dos dados do torneio anunciados pelo webhook de ciclo de vida.</summary>
    public static WebhookTournamentSnapshot Snapshot(Tournament m)
    {
        // Registered and in-play counts come from the tournament's entries.
        TournamentHeadcount h = TournamentHeadcount.Of(m.TournamentPlayers, 0);
        // When the headcount gives no prize pool, the snapshot reports 0 instead of null.
        return new WebhookTournamentSnapshot(
            m.Name,
            h.Registered,
            h.InPlay,
            m.BuyInAmount,
            h.PrizePool(m) ?? 0m,
            null,
            null,
            m.Id,
            null,
            null);
    }

    public Task<List<Tournament>> GetAllAsync(CancellationToken cancellationToken = default)
        => _repository.GetAllAsync(cancellationToken);

    public async Task<Tournament> GetByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        var tournament = await _repository.GetByIdAsync(id, cancellationToken);
        // No not-found check here: the repository result is returned as is, so callers can receive
        // null despite the declared type.
        return tournament!;
    }

    /// <summary>
    /// Shared loader for the status-changing methods and the reset, so each of them fails with the
    /// localized not-found message before doing any work.
    /// </summary>
    private async Task<Tournament> GetRequiredAsync(int id, CancellationToken cancellationToken)
    {
        return await _repository.GetByIdAsync(id, cancellationToken)
            ?? throw new InvalidOperationException(Loc.TournamentNotFound);
    }

    public async Task<Tournament> CreateAsync(Tournament tournament, CancellationToken cancellationToken = default)
    {
        // All validation errors are joined into one exception message, one error per line.
        var validationResult = _validation.ValidateForCreate(tournament);
        if (!validationResult.IsSuccess)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, validationResult.Errors));
        }

        // The status and timestamps are forced whatever the caller set, so a new tournament always
        // starts in Created.
        tournament.Status = TournamentStatus.Created;
        tournament.CreatedAt = DateTime.UtcNow;
        tournament.UpdatedAt = DateTime.UtcNow;

        await _repository.AddAsync(tournament, cancellationToken);
        return tournament;
    }

    /// <summary>
    /// The announcement of a newly scheduled tournament, sent once its per-tournament webhook
    /// settings (keyed by the id CreateAsync gives it) are stored; a failure must not fail the
    /// creation.
    /// </summary>
    public async Task NotifyPreviewAsync(Tournament tournament, CancellationToken cancellationToken = default)
    {
        // The whole send is inside try/catch and every exception is dropped, so a failed
        // announcement never reaches the caller.
        if (_webhook is not null)
        {
            try { await _webhook.NotifyTournamentPreviewAsync(Snapshot(tournament), cancellationToken); }
            catch { }
        }
    }

    public async Task<Tournament> UpdateAsync(Tournament tournament, CancellationToken cancellationToken = default)
    {
        // Edits reuse the creation rules; there is no separate rule set for updates.
        var validationResult = _validation.ValidateForCreate(tournament);
        if (!validationResult.IsSuccess)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, validationResult.Errors));
        }

        // A tournament that has not been saved (Id 0 or below) skips the elimination lookup and
        // keeps its bounties unchanged.
        bool noEliminationsYet = tournament.Id > 0
            && (await _eliminations.GetByTournamentAsync(tournament.Id, cancellationToken)).Count == 0;

        if (noEliminationsYet)
        {
            // Bounties are only recomputed while nobody has been knocked out, so a change to the
            // buy-in or bounty settings reaches every head. After the first elimination, bounties
            // that have already moved are kept.
            decimal initialBounty = TournamentFinances.InitialHeadBountyOf(tournament);
            foreach (TournamentPlayer tp in tournament.TournamentPlayers)
            {
                // Pending and eliminated entries keep their current bounty.
                if (tp.RegistrationStatus == RegistrationStatus.Confirmed && !tp.IsEliminated)
                {
                    tp.CurrentBounty = initialBounty;
                }
            }
        }

        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, cancellationToken);
        return tournament;
    }

    public void DiscardChanges(Tournament tournament)
    {
        _repository.DiscardChanges(tournament);
    }

    public async Task<Tournament> StartAsync(int id, CancellationToken cancellationToken = default)
    {
        var tournament = await GetRequiredAsync(id, cancellationToken);
        // The same Running target is used by ResumeAsync, so the validator decides whether the
        // move comes from Created or from Paused.
        ValidationResult validation = _validation.ValidateTransition(tournament, TournamentStatus.Running);
        if (!validation.IsSuccess)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, validation.Errors));
        }

        // The old status has to be captured before it is overwritten; it is the only thing that
        // tells a first start apart from a resume.
        TournamentStatus previousStatus = tournament.Status;
        tournament.Status = TournamentStatus.Running;
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, cancellationToken);

        // Webhook de "torneio iniciado": só na transição real NotStarted → Running
        // (retorno de Paused preserva a identidade do torneio e não gera anúncio).
        if (_webhook is not null && previousStatus == TournamentStatus.Created)
        {
            try
            {
                await _webhook.NotifyTournamentStartedAsync(Snapshot(tournament), cancellationToken);
            }
            catch
            {
            }
        }
        // The history event has the same first-start-only condition as the webhook, so resuming
        // never records a second start.
        if (previousStatus == TournamentStatus.Created)
            await RecordAsync(tournament, HandHistoryEventTypes.TournamentStarted, cancellationToken);

        return tournament;
    }

    public async Task<Tournament> PauseAsync(int id, CancellationToken cancellationToken = default)
    {
        var tournament = await GetRequiredAsync(id, cancellationToken);
        ValidationResult validation = _validation.ValidateTransition(tournament, TournamentStatus.Paused);
        if (!validation.IsSuccess)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, validation.Errors));
        }

        tournament.Status = TournamentStatus.Paused;
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, cancellationToken);
        return tournament;
    }

    public async Task<Tournament> ResumeAsync(int id, CancellationToken cancellationToken = default)
    {
        var tournament = await GetRequiredAsync(id, cancellationToken);
        ValidationResult validation = _validation.ValidateTransition(tournament, TournamentStatus.Running);
        if (!validation.IsSuccess)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, validation.Errors));
        }

        // Unlike StartAsync, this sends no webhook and records no history event.
        tournament.Status = TournamentStatus.Running;
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, cancellationToken);
        return tournament;
    }

    public async Task<Tournament> FinishAsync(int id, CancellationToken cancellationToken = default)
    {
        var tournament = await GetRequiredAsync(id, cancellationToken);
        ValidationResult validation = _validation.ValidateTransition(tournament, TournamentStatus.Finished);
        if (!validation.IsSuccess)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, validation.Errors));
        }

        // Points are awarded, and results applied, before the status changes to Finished, so all
        // of it is saved by the single UpdateAsync below.
        var eliminations = await _eliminations.GetByTournamentAsync(id, cancellationToken);
        if (tournament.RewardType == RewardType.Points)
        {
            // In Points mode the awarded points come from PointsAwardService; money totals are
            // still applied in the next step for every reward type.
            PointsAwardService.Award(tournament, eliminations);
        }

        // Can run again after a reset without double counting, because credits are stored as
        // deltas on each entry.
        await ApplyResultsToPlayersAsync(tournament, eliminations, cancellationToken);

        // The Finished status is saved before the webhook, history and leaderboard steps, so those
        // steps see the final state.
        tournament.Status = TournamentStatus.Finished;
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, cancellationToken);

        if (_webhook is not null)
        {
            try { await _webhook.NotifyTournamentFinishedAsync(Snapshot(tournament), cancellationToken); }
            catch { }
        }
        await RecordAsync(tournament, HandHistoryEventTypes.TournamentFinished, cancellationToken);
        // Every period's leaderboard takes the finished tournament in; a failed recompute keeps
        // the previous ranking and does not fail the finish.
        if (_leaderboard is not null)
        {
            try
            {
                // Every value of LeaderboardPeriod is recomputed in turn. One failure stops the
                // remaining periods, but cancellation is still passed on to the caller.
                foreach (var period in Enum.GetValues<LeaderboardPeriod>())
                    await _leaderboard.RecomputeAsync(period, cancellationToken);
            }
            catch (Exception ex) when (ex is not OperationCanceledException) { }
        }
        return tournament;
    }

    /// <summary>The history is a record only: failing to write it must not fail the change of state.</summary>
    private async Task RecordAsync(Tournament tournament, string type, CancellationToken ct)
    {
        // With no recorder configured, nothing happens.
        if (_history is null) return;
        // Each event carries only the tournament id and type; cancellation is passed on, while any
        // other error is ignored.
        try { await _history.RecordAsync(new HandHistoryEvent { TournamentId = tournament.Id, Type = type }, ct); }
        catch (Exception ex) when (ex is not OperationCanceledException) { }
    }

    /// <summary>
    /// Aplica os resultados de um torneio finalizado aos agregados de saldo do jogador
    /// (<see cref="Player.TotalWinnings"/> / <see cref="Player.TotalBuyInsPaid"/>), usando
    /// deltas idempotentes (<see cref="TournamentPlayer.WinningsCredited"/>) para que
    /// chamar este método múltiplas vezes não dupe os totais. Também preenche o
    /// <see cref="TournamentPlayer.FinishPosition"/> final no modo saldo.
    /// </summary>
    private async Task ApplyResultsToPlayersAsync(
        Tournament tournament, IReadOnlyList<Elimination> eliminations, CancellationToken ct)
    {
        // The calculator's nameOf maps a player id to a name. Names are not needed here, because
        // only PlayerId, Won, Paid and Place are read from the results, so every name is empty.
        Func<int, string> nameOf = playerId => string.Empty;
        // Envelopes are only fetched for Mystery-format tournaments and when a mystery bounty
        // repository exists; otherwise the calculator gets an empty list.
        bool hasMystery = _mysteryBounties is not null
            && tournament.Format.HasFlag(TournamentFormat.Mystery);
        IReadOnlyList<MysteryBounty> envelopes = hasMystery
            ? await _mysteryBounties!.GetByTournamentAsync(tournament.Id, ct)
            : Array.Empty<MysteryBounty>();
        // The calculator returns one result per player, with Won, Paid and Place.
        var results = TournamentResultsCalculator.Compute(tournament, eliminations, envelopes, nameOf);

        foreach (PlayerResult pr in results.Players)
        {
            // Only a confirmed registration receives credit; results for other entries, or for
            // players no longer stored, are skipped.
            TournamentPlayer? tp = tournament.TournamentPlayers
                .FirstOrDefault(x => x.PlayerId == pr.PlayerId && x.RegistrationStatus == RegistrationStatus.Confirmed);
            Player? player = tp is null ? null : await _players.GetByIdAsync(pr.PlayerId, ct);
            if (tp is null || player is null)
            {
                continue;
            }

            // Only the difference from the last credited amount is added. Example: Won 300 with
            // WinningsCredited 0 adds 300. A second finish with Won 300 adds 0. A recomputed Won
            // of 350 adds 50.
            player.TotalWinnings += pr.Won - tp.WinningsCredited;
            player.TotalBuyInsPaid += pr.Paid - tp.BuyInsCredited;
            // The credited markers must be updated together with the totals, or the next finish
            // would add the same amount again.
            tp.WinningsCredited = pr.Won;
            tp.BuyInsCredited = pr.Paid;

            // In Points mode the finish position is left to the points award step.
            if (tournament.RewardType == RewardType.Money)
            {
                tp.FinishPosition = pr.Place;
            }
        }
    }

    public async Task<Tournament> CancelAsync(int id, CancellationToken cancellationToken = default)
    {
        var tournament = await GetRequiredAsync(id, cancellationToken);
        ValidationResult validation = _validation.ValidateTransition(tournament, TournamentStatus.Cancelled);
        if (!validation.IsSuccess)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, validation.Errors));
        }

        tournament.Status = TournamentStatus.Cancelled;
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, cancellationToken);
        return tournament;
    }

    /// <summary>
    /// Deletion goes straight to the repository, with no status check.
    /// </summary>
    public Task DeleteAsync(int id, CancellationToken cancellationToken = default)
        => _repository.DeleteAsync(id, cancellationToken);

    public async Task ResetGameStateAsync(int id, CancellationToken cancellationToken = default)
    {
        var tournament = await GetRequiredAsync(id, cancellationToken);

        // Every entry is reset, whether or not it is confirmed.
        foreach (TournamentPlayer tp in tournament.TournamentPlayers)
        {
            tp.IsEliminated = false;
            tp.FinishPosition = null;
            tp.PointsEarned = 0;
            // Each head's bounty goes back to the tournament's configured starting value.
            tp.CurrentBounty = TournamentFinances.InitialHeadBountyOf(tournament);

            // Desfaz o balanço creditado pelo último Finish para evitar duplicidade
            // caso o torneio seja finalizado novamente (FinishAsync é idempotente por delta).
            if (tp.WinningsCredited != 0m || tp.BuyInsCredited != 0m)
            {
                Player? player = await _players.GetByIdAsync(tp.PlayerId, cancellationToken);
                if (player is not null)
                {
                    player.TotalWinnings -= tp.WinningsCredited;
                    player.TotalBuyInsPaid -= tp.BuyInsCredited;
                }

                // The markers are cleared even when the player record is missing, so a later
                // finish credits the full amounts again.
                tp.WinningsCredited = 0m;
                tp.BuyInsCredited = 0m;
            }
        }

        // The reset entries and the Created status are saved before the related data is deleted.
        tournament.Status = TournamentStatus.Created;
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, cancellationToken);

        // Eliminations, mystery draws and tables are removed after the save, one repository call
        // after another. StartAsync will then treat the next start as a first start and announce
        // it.
        await _eliminations.DeleteByTournamentAsync(id, cancellationToken);

        if (_mysteryBounties is not null)
        {
            // Only the draws are reset; the envelopes themselves are kept.
            await _mysteryBounties.ResetDrawsAsync(id, cancellationToken);
        }

        var tables = await _tableRepo.GetByTournamentAsync(id, cancellationToken);
        foreach (Domain.Entities.TournamentTable t in tables)
        {
            // Tables are deleted one by one by id.
            await _tableRepo.DeleteAsync(t.Id, cancellationToken);
        }
    }

    public async Task<List<TournamentPlayer>> GetRegisteredAsync(int tournamentId, CancellationToken ct = default)
    {
        var tournament = await _repository.GetByIdAsync(tournamentId, ct);
        // A missing tournament, or one with a null entry list, gives an empty list instead of an
        // error.
        return tournament?.TournamentPlayers?.ToList() ?? new List<TournamentPlayer>();
    }

    public async Task<TournamentPlayer> RegisterPlayerAsync(
        int tournamentId, int playerId, bool acceptBlacklisted = false, CancellationToken ct = default)
    {
        var tournament = await _repository.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException(Loc.TournamentNotFound);

        var player = await _players.GetByIdAsync(playerId, ct)
            ?? throw new InvalidOperationException($"Jogador {playerId} não encontrado.");

        // A player can have only one entry per tournament, whatever its registration state.
        if (tournament.TournamentPlayers.Any(tp => tp.PlayerId == playerId))
        {
            throw new InvalidOperationException("Jogador já está inscrito neste torneio.");
        }

        // Every entry counts toward MaxPlayers, including ones not yet confirmed. A MaxPlayers of
        // zero means no cap, as for self-registration (a flight is created with none).
        if (tournament.MaxPlayers > 0 && tournament.TournamentPlayers.Count >= tournament.MaxPlayers)
        {
            throw new InvalidOperationException($"Torneio atingiu o limite de {tournament.MaxPlayers} jogadores.");
        }

        // Blacklisted players can only be entered when the caller passes acceptBlacklisted; the
        // stored reason, or a default text, goes into the message.
        if (player.Status == PlayerStatus.Blacklisted && !acceptBlacklisted)
        {
            throw new InvalidOperationException(
                $"Jogador está na lista negra: {player.BlacklistReason ?? "sem motivo informado"}.");
        }

        // While the tournament is running, new entries need late registration to be enabled;
        // paused or created tournaments accept them.
        if (tournament.Status == TournamentStatus.Running && !tournament.LateRegEnabled)
        {
            throw new InvalidOperationException("Reentrada desabilitada.");
        }

        // New entries start unpaid and unconfirmed; MarkBuyInPaidAsync confirms them and records
        // the amount paid.
        var newEntry = new TournamentPlayer
        {
            TournamentId = tournamentId,
            PlayerId = playerId,
            RegisteredAt = DateTime.UtcNow,
            BuyInPaid = 0,
            IsConfirmed = false,
            CurrentBounty = ComputeInitialBounty(tournament),
            IsEliminated = false
        };

        // The entry is added to the tournament's collection and saved through the tournament
        // update, not on its own.
        tournament.TournamentPlayers.Add(newEntry);
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, ct);
        return newEntry;
    }

    /// <summary>
    /// Registra <paramref name="playerIds"/> de uma só vez e retorna quantos foram
    /// efetivamente adicionados. Ignora silenciosamente quem já está inscrito,
    /// estourou o limite do torneio, está na lista negra ou é inelegível por
    /// outro motivo. Operação em lote, com um único UpdateAsync ao final.
    /// </summary>
    public async Task<int> RegisterManyAsync(
        int tournamentId, IEnumerable<int> playerIds, bool acceptBlacklisted = false,
        CancellationToken ct = default)
    {
        var tournament = await _repository.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException(Loc.TournamentNotFound);

        int added = 0;
        // Duplicate ids are handled only once; for example, [5, 5, 7] tries 5 and then 7.
        foreach (int playerId in playerIds.Distinct())
        {
            if (tournament.TournamentPlayers.Any(tp => tp.PlayerId == playerId))
            {
                continue;
            }

            // Reaching the cap ends the loop, since no later id could fit, while the other checks
            // only skip the current id.
            if (tournament.MaxPlayers > 0 && tournament.TournamentPlayers.Count >= tournament.MaxPlayers)
            {
                break;
            }

            var player = await _players.GetByIdAsync(playerId, ct);
            if (player is null)
            {
                continue;
            }

            if (player.Status == PlayerStatus.Blacklisted && !acceptBlacklisted)
            {
                continue;
            }

            // This check depends only on the tournament, so when it fails every remaining id is
            // skipped as well.
            if (tournament.Status == TournamentStatus.Running && !tournament.LateRegEnabled)
            {
                continue;
            }

            tournament.TournamentPlayers.Add(new TournamentPlayer
            {
                TournamentId = tournamentId,
                PlayerId = playerId,
                RegisteredAt = DateTime.UtcNow,
                BuyInPaid = 0,
                IsConfirmed = false,
                CurrentBounty = ComputeInitialBounty(tournament),
                IsEliminated = false
            });
            added++;
        }

        // The save runs even when nothing was added; the method returns the number of new entries.
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, ct);
        return added;
    }

    public async Task UnregisterPlayerAsync(int tournamentId, int playerId, CancellationToken ct = default)
    {
        var tournament = await _repository.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException(Loc.TournamentNotFound);

        // Removing a player who is not registered does nothing and does not throw.
        var entry = tournament.TournamentPlayers.FirstOrDefault(tp => tp.PlayerId == playerId);
        if (entry is null)
        {
            return;
        }

        tournament.TournamentPlayers.Remove(entry);
        tournament.UpdatedAt = DateTime.UtcNow;
        await _repository.UpdateAsync(tournament, ct);
    }

    public async Task MarkBuyInPaidAsync(int tournamentId, int playerId, CancellationToken ct = default)
    {
        var tournament = await _repository.GetByIdAsync(tournamentId, ct)
            ?? throw new InvalidOperationException(Loc.TournamentNotFound);

        // Unlike unregistering, marking payment for a player without an entry is an error.
        var entry = tournament.TournamentPlayers.FirstOrDefault(tp => tp.PlayerId == playerId)
            ?? throw new InvalidOperationException("Jogador não está inscrito no torneio.");

        entry.IsConfirmed = true;
        // The amount paid is the buy-in plus fees, for example 100 + 10 = 110; calling this again
        // overwrites the amount rather than adding to it.
        entry.BuyInPaid = tournament.BuyInAmount + tournament.BuyInFees;
        await _repository.UpdateAsync(tournament, ct);
    }

    /// <summary>Bounty inicial atribuído a cada inscrição. Delega ao
    /// <see cref="TournamentFinances"/>.</summary>
    public static decimal ComputeInitialBounty(Tournament t) => TournamentFinances.InitialHeadBountyOf(t);
}
