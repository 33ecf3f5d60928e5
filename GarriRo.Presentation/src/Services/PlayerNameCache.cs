using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using Microsoft.Extensions.DependencyInjection;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Player id to display name (nickname, else full name) for the seat and statistics views. The
/// map is loaded once and dropped whenever players change, so the next call reloads it.
/// </summary>
public sealed class PlayerNameCache
{
    private readonly IServiceScopeFactory _scopes;
    private IReadOnlyDictionary<int, string>? _names;

    public PlayerNameCache(IServiceScopeFactory scopes, IPlayerStateNotifier notifier)
    {
        _scopes = scopes;
        notifier.PlayersChanged += (_, _) => _names = null;
    }

    public async Task<IReadOnlyDictionary<int, string>> GetNamesAsync(CancellationToken ct = default)
    {
        if (_names is { } cached) return cached;
        using var scope = _scopes.CreateScope();
        var players = await scope.ServiceProvider.GetRequiredService<IPlayerService>().GetAllAsync(ct);
        return _names = players.ToDictionary(p => p.Id, p => p.DisplayName);
    }
}
