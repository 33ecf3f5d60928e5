/*
 * Persistence for blind templates and payout structures. Templates get full create, read, update
 * and delete by integer id. Payout structures can be listed, fetched, added and updated, but this
 * contract has no delete for them. By-id lookups have nullable results, so callers must handle a
 * missing record.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface IBlindRepository
{
    Task<List<BlindTemplate>> GetTemplatesAsync(CancellationToken cancellationToken = default);
    Task<BlindTemplate?> GetTemplateByIdAsync(int id, CancellationToken cancellationToken = default);
    Task AddTemplateAsync(BlindTemplate template, CancellationToken cancellationToken = default);
    Task UpdateTemplateAsync(BlindTemplate template, CancellationToken cancellationToken = default);
    Task DeleteTemplateAsync(int id, CancellationToken cancellationToken = default);

    Task<List<PayoutStructure>> GetPayoutStructuresAsync(CancellationToken cancellationToken = default);
    Task<PayoutStructure?> GetPayoutStructureByIdAsync(int id, CancellationToken cancellationToken = default);
    Task AddPayoutStructureAsync(PayoutStructure payoutStructure, CancellationToken cancellationToken = default);
    Task UpdatePayoutStructureAsync(PayoutStructure payoutStructure, CancellationToken cancellationToken = default);
}
