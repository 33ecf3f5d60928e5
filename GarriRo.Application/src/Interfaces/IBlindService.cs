/*
 * Service contract for blind templates and payout structures. Its save methods return the saved
 * entity. It adds automatic and manual template creation, plus prize-pool and payout calculations
 * that are synchronous and take no cancellation token.
 */
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

public interface IBlindService
{
    Task<List<BlindTemplate>> GetTemplatesAsync(CancellationToken cancellationToken = default);
    Task<BlindTemplate?> GetTemplateByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<BlindTemplate> SaveTemplateAsync(BlindTemplate template, CancellationToken cancellationToken = default);
    Task DeleteTemplateAsync(int id, CancellationToken cancellationToken = default);

    /// <summary>
    /// progressionRatio defaults to 1.75 and ante may be null; the generated template is returned.
    /// </summary>
    Task<BlindTemplate> GenerateAutomaticTemplateAsync(
        string name,
        int levelsCount,
        int startingSmallBlind,
        int startingBigBlind,
        int? ante,
        int durationMinutes,
        double progressionRatio = 1.75,
        CancellationToken cancellationToken = default);

    Task<BlindTemplate> CreateManualTemplateAsync(
        string name,
        IEnumerable<BlindLevel> levels,
        CancellationToken cancellationToken = default);

    Task<List<PayoutStructure>> GetPayoutStructuresAsync(CancellationToken cancellationToken = default);
    Task<PayoutStructure?> GetPayoutStructureByIdAsync(int id, CancellationToken cancellationToken = default);
    Task<PayoutStructure> SavePayoutStructureAsync(PayoutStructure payoutStructure, CancellationToken cancellationToken = default);

    /// <summary>
    /// rakePercentage defaults to 0, so callers using only a fixed rakeAmount can omit it.
    /// </summary>
    decimal CalculatePrizePool(
        decimal buyInAmount,
        int playerCount,
        decimal rakeAmount,
        decimal rakePercentage = 0m);

    /// <summary>
    /// How values is read depends on the PayoutMode passed.
    /// </summary>
    IReadOnlyList<decimal> CalculatePayouts(
        decimal prizePool,
        PayoutMode mode,
        IReadOnlyList<decimal> values);
}
