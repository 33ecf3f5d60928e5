/*
 * Builds a tournament payment report asynchronously; exporting it to CSV is synchronous.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

public interface IPaymentService
{
    Task<PaymentReport> ComputeReportAsync(int tournamentId, CancellationToken ct = default);
    string ExportCsv(PaymentReport report);
}
