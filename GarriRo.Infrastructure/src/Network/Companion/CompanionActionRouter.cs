/*
 * Routes companion eliminate and rebuy requests to delegates assigned from outside, and defines
 * FluentValidation rules for both request types. When a delegate is unset, the matching call
 * returns a NoActiveTournament outcome with a not-configured detail instead of throwing. The
 * validators require positive player ids and an eliminator different from the eliminated player.
 */
using FluentValidation;
using GarriRo.Infrastructure.Network.Contracts;

namespace GarriRo.Infrastructure.Network.Companion;

public sealed class CompanionActionRouter
{
    public Func<EliminateRequest, CancellationToken, Task<EliminateOutcome>>? EliminateExecutor { get; set; }
    public Func<RebuyRequest, CancellationToken, Task<RebuyOutcome>>? RebuyExecutor { get; set; }
    /// <summary>
    /// True only when both executors are set, so one executor alone still reports unconfigured.
    /// </summary>
    public bool IsConfigured => EliminateExecutor is not null && RebuyExecutor is not null;

    public Task<EliminateOutcome> ExecuteEliminateAsync(EliminateRequest req, CancellationToken ct = default)
        => EliminateExecutor is null
            ? Task.FromResult(new EliminateOutcome(CroupierActionCode.NoActiveTournament, Detail: SpanishStrings.RouterNotConfigured))
            : EliminateExecutor(req, ct);

    public Task<RebuyOutcome> ExecuteRebuyAsync(RebuyRequest req, CancellationToken ct = default)
        => RebuyExecutor is null
            ? Task.FromResult(new RebuyOutcome(CroupierActionCode.NoActiveTournament, Detail: SpanishStrings.RouterNotConfigured))
            : RebuyExecutor(req, ct);
}

public sealed class EliminateRequestValidator : AbstractValidator<EliminateRequest>
{
    public EliminateRequestValidator()
    {
        RuleFor(x => x.EliminatedPlayerId).GreaterThan(0).WithMessage(SpanishStrings.ValidationPlayerIdRequired);
        // The When clause skips this rule for a null eliminator, so omitting one is valid.
        RuleFor(x => x.EliminatorPlayerId).GreaterThan(0).When(x => x.EliminatorPlayerId.HasValue)
            .WithMessage(SpanishStrings.ValidationEliminatorIdInvalid);
        // Whole-request rule, since it compares two properties; for example eliminated 7 with
        // eliminator 7 fails.
        RuleFor(x => x).Must(b => !b.EliminatorPlayerId.HasValue || b.EliminatorPlayerId.Value != b.EliminatedPlayerId)
            .WithMessage(SpanishStrings.ValidationEliminatorMatchesEliminated);
    }
}

public sealed class RebuyRequestValidator : AbstractValidator<RebuyRequest>
{
    public RebuyRequestValidator()
    {
        RuleFor(x => x.PlayerId).GreaterThan(0).WithMessage(SpanishStrings.ValidationPlayerIdRequired);
    }
}
