/*
 * Key-based settings store: a nullable fetch by key, save of an AppSetting, and delete by key.
 */
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

public interface ISettingsRepository
{
    Task<AppSetting?> GetAsync(string key, CancellationToken ct = default);
    Task SaveAsync(AppSetting setting, CancellationToken ct = default);
    Task DeleteAsync(string key, CancellationToken ct = default);
}
