/*
 * Checks for and applies updates; IsTournamentRunning is a nullable, settable predicate.
 */
namespace GarriRo.Application.Interfaces;

public interface IUpdateService
{
    Task<UpdateInfo?> CheckAsync(CancellationToken ct = default);
    Task<bool> DownloadAndApplyAsync(CancellationToken ct = default);
    Func<bool>? IsTournamentRunning { get; set; }
}
