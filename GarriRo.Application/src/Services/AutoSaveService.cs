using System.Text.Json;
using System.Text.Json.Serialization;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using Microsoft.Extensions.DependencyInjection;

namespace GarriRo.Application.Services;

/// <summary>
/// Takes an <see cref="SnapshotType.AutoSave"/> snapshot of the active tournament at a fixed
/// interval once started. Snapshots go through <see cref="ISnapshotService"/>, which prunes old ones.
/// </summary>
public sealed class AutoSaveService : IDisposable
{
    private static readonly JsonSerializerOptions Json = new() { ReferenceHandler = ReferenceHandler.IgnoreCycles };

    private readonly IServiceScopeFactory _scopes;
    private readonly ActiveTournamentContext _active;
    private readonly IClockService _clock;
    private Timer? _timer;

    public AutoSaveService(IServiceScopeFactory scopes, ActiveTournamentContext active, IClockService clock)
    {
        _scopes = scopes;
        _active = active;
        _clock = clock;
    }

    public void Start(TimeSpan interval)
    {
        Stop();
        _timer = new Timer(_ => _ = SaveNowAsync(), null, interval, interval);
    }

    public void Stop()
    {
        _timer?.Dispose();
        _timer = null;
    }

    /// <summary>
    /// Snapshots the active tournament now; null when none is active or it no longer exists.
    /// </summary>
    public async Task<Snapshot?> SaveNowAsync(CancellationToken ct = default)
    {
        if (_active.CurrentId is not { } id) return null;

        using var scope = _scopes.CreateScope();
        var tournament = await scope.ServiceProvider.GetRequiredService<ITournamentRepository>().GetByIdAsync(id, ct);
        if (tournament is null) return null;

        var data = Serialize(tournament);
        return await scope.ServiceProvider.GetRequiredService<ISnapshotService>()
            .CreateAsync(id, SnapshotType.AutoSave, data, _clock.CurrentLevel?.LevelNumber ?? 0, ct: ct);
    }

    /// <summary>
    /// The snapshot data of a tournament: the tournament with its loaded relations as JSON, cycles
    /// left out. Manual snapshots use it too, so every snapshot holds the same shape.
    /// </summary>
    public static string Serialize(Tournament tournament) => JsonSerializer.Serialize(tournament, Json);

    public void Dispose() => Stop();
}
