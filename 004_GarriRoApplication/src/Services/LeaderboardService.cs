using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class LeaderboardService : ILeaderboardService
{
    private readonly ILeaderboardRepository _repo;

    public LeaderboardService(ILeaderboardRepository repo)
    {
        _repo = repo;
    }

    public Task<List<LeaderboardEntry>> GetByPeriodAsync(LeaderboardPeriod period, CancellationToken ct = default)
        => _repo.GetByPeriodAsync(period, ct);

    /// <summary>
    /// Returns at once without changing stored entries.
    /// </summary>
    public Task RecomputeAsync(LeaderboardPeriod period, CancellationToken ct = default)
    {
        return Task.CompletedTask;
    }

    public Task<LeaderboardFormula> GetActiveFormulaAsync(CancellationToken ct = default)
        => _repo.GetActiveFormulaAsync(ct);

    /// <summary>
    /// Saving through the repository is all it does; which formula counts as active is decided
    /// there.
    /// </summary>
    public Task SetActiveFormulaAsync(LeaderboardFormula formula, CancellationToken ct = default)
        => _repo.SaveFormulaAsync(formula, ct);
}
