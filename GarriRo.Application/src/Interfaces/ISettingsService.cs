/*
 * Declares a key-based settings store with raw string reads and writes, typed generic overloads
 * and per-key deletion. It also has dedicated accessors for hotkey bindings and clock display
 * settings. Both SetAsync overloads take an encrypted flag that defaults to false.
 */
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

public interface ISettingsService
{
    Task<string> GetAsync(string key, CancellationToken ct = default);
    /// <summary>
    /// When the caller omits defaultValue, it is default(T).
    /// </summary>
    Task<T> GetAsync<T>(string key, T defaultValue = default, CancellationToken ct = default);
    Task SetAsync(string key, string value, bool encrypted = false, CancellationToken ct = default);
    Task SetAsync<T>(string key, T value, bool encrypted = false, CancellationToken ct = default);
    Task DeleteAsync(string key, CancellationToken ct = default);

    // Hotkeys
    Task<Dictionary<HotkeyAction, HotkeyBinding>> GetHotkeysAsync(CancellationToken ct = default);
    Task SaveHotkeysAsync(IReadOnlyDictionary<HotkeyAction, HotkeyBinding> hotkeys, CancellationToken ct = default);

    // Clock display
    Task<ClockDisplaySettings> GetClockDisplaySettingsAsync(CancellationToken ct = default);
    Task SaveClockDisplaySettingsAsync(ClockDisplaySettings settings, CancellationToken ct = default);
}
