namespace GarriRo.Application.Services;

/// <summary>
/// Fetches one tournament's results asynchronously by its id.
/// </summary>
public interface ITournamentResultsService
{
    Task<TournamentResults> GetAsync(int tournamentId, CancellationToken ct = default);
}
