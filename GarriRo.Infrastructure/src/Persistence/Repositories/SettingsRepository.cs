/*
 * Stores application settings under string keys through the shared EF Core context. Reads return
 * the first row with a matching key, saves insert or update by key, and deletes remove the row
 * only if it exists. Each write commits right away with SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Infrastructure.Persistence.Repositories;

public class SettingsRepository : ISettingsRepository
{
    private readonly GarriRoDbContext _ctx;
    public SettingsRepository(GarriRoDbContext ctx) => _ctx = ctx;

    public Task<AppSetting?> GetAsync(string key, CancellationToken ct = default)
        => _ctx.AppSettings.FirstOrDefaultAsync(s => s.Key == key, ct);

    public async Task SaveAsync(AppSetting setting, CancellationToken ct = default)
    {
        var existing = await _ctx.AppSettings.FirstOrDefaultAsync(s => s.Key == setting.Key, ct);
        if (existing is null)
            _ctx.AppSettings.Add(setting);
        else
        {
            // Only Value, IsEncrypted and UpdatedAt are copied onto the tracked row, so any other
            // property on the incoming setting is ignored when the key already exists.
            existing.Value = setting.Value;
            existing.IsEncrypted = setting.IsEncrypted;
            existing.UpdatedAt = setting.UpdatedAt;
        }
        await _ctx.SaveChangesAsync(ct);
    }

    public async Task DeleteAsync(string key, CancellationToken ct = default)
    {
        var setting = await _ctx.AppSettings.FirstOrDefaultAsync(s => s.Key == key, ct);
        if (setting is not null)
        {
            _ctx.AppSettings.Remove(setting);
            await _ctx.SaveChangesAsync(ct);
        }
    }
}
