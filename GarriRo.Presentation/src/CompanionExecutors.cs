/*
 * Connects the companion router's eliminate and rebuy hooks to handlers that check a phone request
 * against the active tournament and then apply it through application services. Both handlers
 * share one static semaphore, so only one modifying action runs at a time across both kinds. Each
 * handler reads the active tournament from the root provider and opens a fresh DI scope for
 * database and service work. Caught exceptions, like every other outcome, come back as a
 * CroupierActionCode result rather than being thrown. Only a successful rebuy raises a
 * player-state notification.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Infrastructure.Network.Companion;
using GarriRo.Infrastructure.Network.Contracts;
using GarriRo.Infrastructure.Persistence;

namespace GarriRo.Presentation;

/// <summary>
/// Exécuteurs modifiants branchés sur le <see cref="CompanionActionRouter"/> du listener
/// (flux téléphone -> PC). Chaque exécuteur s'appuie sur le service applicatif partagé ;
/// le rebuy notifie le changement d'état via <see cref="IPlayerStateNotifier"/>.
/// Un sémaphore sérialise les actions : file unique.
/// </summary>
internal static class CompanionExecutors
{
    // File unique d'actions : sérialisation des exécuteurs modifiants venus des
    // téléphones, indépendamment des scopes de requête.
    private static readonly SemaphoreSlim _gate = new(1, 1);

    /// <summary>Branche les exécuteurs Eliminate et Rebuy sur le router du listener.</summary>
    public static void Wire(IServiceProvider services, CompanionActionRouter router)
    {
        // The lambdas capture the root provider, and each call opens its own scope, so no scoped
        // service outlives a single request.
        router.EliminateExecutor = (req, ct) => ExecuteEliminateAsync(services, req, ct);
        router.RebuyExecutor = (req, ct) => ExecuteRebuyAsync(services, req, ct);
    }

    /// <summary>POST /api/eliminate depuis un croupier : vérifie l'éliminé et l'éliminateur
    /// optionnel puis applique l'élimination.</summary>
    private static async Task<EliminateOutcome> ExecuteEliminateAsync(
        IServiceProvider services, EliminateRequest req, CancellationToken ct)
    {
        // The wait sits before the try because a cancelled wait throws without taking the slot.
        // The finally then never releases a slot it does not hold, and that cancellation reaches
        // the caller instead of becoming an outcome.
        await _gate.WaitAsync(ct);
        try
        {
            var ctx = services.GetRequiredService<ActiveTournamentContext>();
            if (!ctx.HasActive || ctx.Current is null)
                return new EliminateOutcome(CroupierActionCode.NoActiveTournament);
            var tournament = ctx.Current;

            // One scope per call ties the DbContext and the orchestrator to this action; they are
            // disposed when the method exits.
            using var scope = services.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<GarriRoDbContext>();

            // The registration is found by tournament id and player id; a player not in this
            // tournament gives PlayerNotFound rather than an exception.
            var eliminated = db.TournamentPlayers
                .FirstOrDefault(p => p.TournamentId == tournament.Id
                                  && p.PlayerId == req.EliminatedPlayerId);
            if (eliminated is null)
                return new EliminateOutcome(CroupierActionCode.PlayerNotFound, Detail: "eliminated_not_registered");
            if (eliminated.IsEliminated)
                return new EliminateOutcome(CroupierActionCode.AlreadyEliminated);

            // The eliminator is optional. When one is given, it must be registered and not yet
            // eliminated; otherwise the action stops with PlayerNotFound or NotEligible before
            // anything is changed.
            if (req.EliminatorPlayerId is int eliminatorId)
            {
                var eliminator = db.TournamentPlayers
                    .FirstOrDefault(p => p.TournamentId == tournament.Id
                                      && p.PlayerId == eliminatorId);
                if (eliminator is null)
                    return new EliminateOutcome(CroupierActionCode.PlayerNotFound, Detail: "eliminator_not_registered");
                if (eliminator.IsEliminated)
                    return new EliminateOutcome(CroupierActionCode.NotEligible, Detail: "eliminator_already_eliminated");
            }

            var orchestrator = scope.ServiceProvider.GetRequiredService<IEliminationOrchestrator>();
            // Changes are applied only here, after every check above has passed; the result is
            // then flattened into the response fields.
            var result = await orchestrator.ApplyAsync(
                tournament.Id, req.EliminatedPlayerId, req.EliminatorPlayerId, ct);

            var response = new EliminateResponse(
                Ok: true,
                EliminationId: result.EliminationId,
                FinalRank: result.FinalRank,
                CashAwarded: result.Award.CashAwarded,
                BountyAbsorbed: result.Award.BountyAbsorbed,
                EliminatorNewBounty: result.Award.EliminatorNewBounty,
                SeatsCleared: result.SeatsCleared);
            return new EliminateOutcome(CroupierActionCode.Success, Result: response);
        }
        catch (Exception ex)
        {
            // Any other failure is logged and reported as InternalError, with the exception
            // message as detail. This includes a cancellation raised inside ApplyAsync.
            Serilog.Log.Error(ex, "Croupier eliminate executor : exception");
            return new EliminateOutcome(CroupierActionCode.InternalError, Detail: ex.Message);
        }
        finally
        {
            // This runs on every path after a successful wait, including the early returns, so the
            // single slot is always given back.
            _gate.Release();
        }
    }

    /// <summary>POST /api/rebuy depuis un croupier : vérifie l'éligibilité puis applique.</summary>
    private static async Task<RebuyOutcome> ExecuteRebuyAsync(
        IServiceProvider services, RebuyRequest req, CancellationToken ct)
    {
        await _gate.WaitAsync(ct);
        try
        {
            var ctx = services.GetRequiredService<ActiveTournamentContext>();
            if (!ctx.HasActive || ctx.Current is null)
                return new RebuyOutcome(CroupierActionCode.NoActiveTournament);
            int tournamentId = ctx.Current.Id;

            using var scope = services.CreateScope();
            var rebuyService = scope.ServiceProvider.GetRequiredService<IRebuyService>();

            // Eligibility is checked first so that a refused rebuy returns a precise code and
            // never reaches RebuyAsync.
            var eligibility = await rebuyService.CheckEligibilityAsync(tournamentId, req.PlayerId, ct);
            if (!eligibility.IsEligible)
            {
                // SeatAvailable separates the two refusal causes. A refusal with a free seat gives
                // NotEligible, and a refusal with no free seat gives NoSeatAvailable; Reason is
                // passed as detail in both cases.
                var code = eligibility.SeatAvailable
                    ? CroupierActionCode.NotEligible
                    : CroupierActionCode.NoSeatAvailable;
                return new RebuyOutcome(code, Detail: eligibility.Reason);
            }

            var result = await rebuyService.RebuyAsync(tournamentId, req.PlayerId, ct);
            var response = new RebuyResponse(
                Ok: true,
                TableId: result.TableId,
                SeatNumber: result.SeatNumber,
                NewRebuyCount: result.NewRebuyCount,
                NewBuyInPaid: result.NewBuyInPaid,
                NewBounty: result.NewBounty);

            // Transition d'état joueur -> notification des abonnés.
            var notifier = services.GetRequiredService<IPlayerStateNotifier>();
            // Subscribers are told only after RebuyAsync has returned, so a refused or failed
            // rebuy sends no notification.
            notifier.NotifyPlayersChanged(tournamentId, PlayerStateChangeKind.Rebuy);

            return new RebuyOutcome(CroupierActionCode.Success, Result: response);
        }
        catch (InvalidOperationException ex)
        {
            // This catch must stay ahead of the general one. An InvalidOperationException from the
            // rebuy services is reported as NotEligible with a warning, not as InternalError.
            Serilog.Log.Warning(ex, "Rebuy executor : non éligible");
            return new RebuyOutcome(CroupierActionCode.NotEligible, Detail: ex.Message);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Croupier rebuy executor : exception");
            return new RebuyOutcome(CroupierActionCode.InternalError, Detail: ex.Message);
        }
        finally
        {
            _gate.Release();
        }
    }
}
