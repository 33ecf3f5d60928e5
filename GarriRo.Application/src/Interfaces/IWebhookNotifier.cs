/*
 * Sends webhook notifications at four tournament milestones: preview, start, final table and
 * finish. Each call takes the same WebhookTournamentSnapshot payload and a cancellation token.
 */
namespace GarriRo.Application.Interfaces;

public interface IWebhookNotifier
{
    Task NotifyTournamentPreviewAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default);
    Task NotifyTournamentStartedAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default);
    Task NotifyFinalTableAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default);
    Task NotifyTournamentFinishedAsync(WebhookTournamentSnapshot snapshot, CancellationToken ct = default);
}
