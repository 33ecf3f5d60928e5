/*
 * Wraps the blind repository for templates and payout structures, and hands generation and money
 * calculations to injected helpers. The generate path and the manual creation path both end in
 * SaveTemplateAsync, so each new template is stamped, stored and then announced in that order.
 * Payout structures follow the same add-or-update rule but raise no notification, and deleting a
 * template raises none either. The prize pool and payout methods pass their arguments straight to
 * the calculators and keep no state of their own.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Blind templates and payout structures over <see cref="IBlindRepository"/>, with the prize pool and
/// payout calculators. Every saved template is announced through <see cref="BlindStructureChanges"/>,
/// so a running clock picks up the new levels.
/// </summary>
public class BlindService : IBlindService
{
    private readonly IBlindRepository _repository;
    private readonly BlindGeneratorService _generator;
    private readonly PrizePoolCalculator _prizePool;
    private readonly PayoutCalculator _payouts;
    private readonly BlindStructureChanges _changes;

    public BlindService(
        IBlindRepository repository,
        BlindGeneratorService generator,
        PrizePoolCalculator prizePool,
        PayoutCalculator payouts,
        BlindStructureChanges changes)
    {
        _repository = repository;
        _generator = generator;
        _prizePool = prizePool;
        _payouts = payouts;
        _changes = changes;
    }

    public Task<List<BlindTemplate>> GetTemplatesAsync(CancellationToken cancellationToken = default) =>
        _repository.GetTemplatesAsync(cancellationToken);

    public Task<BlindTemplate?> GetTemplateByIdAsync(int id, CancellationToken cancellationToken = default) =>
        _repository.GetTemplateByIdAsync(id, cancellationToken);

    /// <summary>
    /// A template with no id is added, any other is updated.
    /// </summary>
    public async Task<BlindTemplate> SaveTemplateAsync(BlindTemplate template, CancellationToken cancellationToken = default)
    {
        // The UTC stamp comes before either branch, so a template that is added also gets a fresh
        // UpdatedAt and not only one that is updated.
        template.UpdatedAt = DateTime.UtcNow;
        if (template.Id == 0)
            await _repository.AddTemplateAsync(template, cancellationToken);
        else
            await _repository.UpdateTemplateAsync(template, cancellationToken);
        // The notification is raised only after the repository call completes; if the add or the
        // update throws, listeners are not told and the exception reaches the caller.
        _changes.RaiseSaved(template);
        return template;
    }

    /// <summary>
    /// Unlike saving, deletion raises no change notification, so a clock that is using these levels
    /// is not told.
    /// </summary>
    public Task DeleteTemplateAsync(int id, CancellationToken cancellationToken = default) =>
        _repository.DeleteTemplateAsync(id, cancellationToken);

    /// <summary>
    /// The generator validates its arguments and throws before anything is saved, so a rejected
    /// request stores nothing. The progression ratio defaults to 1.75 when the caller gives none.
    /// </summary>
    public Task<BlindTemplate> GenerateAutomaticTemplateAsync(
        string name,
        int levelsCount,
        int startingSmallBlind,
        int startingBigBlind,
        int? ante,
        int durationMinutes,
        double progressionRatio = 1.75,
        CancellationToken cancellationToken = default) =>
        SaveTemplateAsync(
            _generator.GenerateAutomaticTemplate(name, levelsCount, startingSmallBlind, startingBigBlind, ante, durationMinutes, progressionRatio),
            cancellationToken);

    /// <summary>
    /// The levels are copied with ToList, so later changes to the caller's sequence do not reach
    /// the stored template.
    /// </summary>
    public Task<BlindTemplate> CreateManualTemplateAsync(
        string name,
        IEnumerable<BlindLevel> levels,
        CancellationToken cancellationToken = default) =>
        SaveTemplateAsync(new BlindTemplate { Name = name, Levels = levels.ToList() }, cancellationToken);

    public Task<List<PayoutStructure>> GetPayoutStructuresAsync(CancellationToken cancellationToken = default) =>
        _repository.GetPayoutStructuresAsync(cancellationToken);

    public Task<PayoutStructure?> GetPayoutStructureByIdAsync(int id, CancellationToken cancellationToken = default) =>
        _repository.GetPayoutStructureByIdAsync(id, cancellationToken);

    public async Task<PayoutStructure> SavePayoutStructureAsync(PayoutStructure payoutStructure, CancellationToken cancellationToken = default)
    {
        // Same add-or-update rule as templates, keyed on an Id of 0, but no change event is
        // raised.
        payoutStructure.UpdatedAt = DateTime.UtcNow;
        if (payoutStructure.Id == 0)
            await _repository.AddPayoutStructureAsync(payoutStructure, cancellationToken);
        else
            await _repository.UpdatePayoutStructureAsync(payoutStructure, cancellationToken);
        return payoutStructure;
    }

    /// <summary>
    /// A pass-through; the rake percentage defaults to 0m when the caller gives only a flat rake
    /// amount.
    /// </summary>
    public decimal CalculatePrizePool(decimal buyInAmount, int playerCount, decimal rakeAmount, decimal rakePercentage = 0m) =>
        _prizePool.Calculate(buyInAmount, playerCount, rakeAmount, rakePercentage);

    public IReadOnlyList<decimal> CalculatePayouts(decimal prizePool, PayoutMode mode, IReadOnlyList<decimal> values) =>
        _payouts.Calculate(prizePool, mode, values);
}
