/*
 * Stores application settings as text through a repository, running values through a secret
 * protector before saving and after loading when asked. Every other read and write goes through
 * the string GetAsync/SetAsync pair, so protection is handled in one place. The typed overloads
 * turn simple values into invariant text and everything else into JSON. The hotkey and
 * clock-display helpers keep JSON under fixed keys and fall back to defaults when the stored text
 * is missing or can't be parsed.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Services;

public class SettingsService : ISettingsService
{
    private readonly ISettingsRepository _repo;
    private readonly ISecretProtector _protector;

    /// <summary>
    /// Shared by every serialize and deserialize call here so stored JSON is compact and
    /// round-trips the same way; named literals let NaN and Infinity be written and read as JSON
    /// strings.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new()
    {
        WriteIndented = false,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
    };

    public SettingsService(ISettingsRepository repo, ISecretProtector protector)
    {
        _repo = repo;
        _protector = protector;
    }

    public async Task<string?> GetAsync(string key, CancellationToken ct = default)
    {
        var setting = await _repo.GetAsync(key, ct);
        if (setting is null) return null;
        // The IsEncrypted flag saved with each row decides whether to unprotect, so a key can
        // switch between plain and protected storage and still read back correctly.
        return setting.IsEncrypted ? _protector.Unprotect(setting.Value) : setting.Value;
    }

    public Task SetAsync(string key, string value, bool encrypted = false, CancellationToken ct = default)
    {
        // Only the stored text is protected; the flag records that so GetAsync can reverse it, and
        // UpdatedAt is set in UTC on every write.
        var stored = encrypted ? _protector.Protect(value) : value;
        return _repo.SaveAsync(new AppSetting
        {
            Key = key,
            Value = stored,
            IsEncrypted = encrypted,
            UpdatedAt = DateTime.UtcNow,
        }, ct);
    }

    /// <summary>
    /// Reads a value written by <see cref="SetAsync{T}"/>; a missing or unreadable value gives the default.
    /// </summary>
    public async Task<T> GetAsync<T>(string key, T defaultValue = default!, CancellationToken ct = default)
    {
        var raw = await GetAsync(key, ct);
        if (string.IsNullOrWhiteSpace(raw)) return defaultValue;
        // Nullable targets parse into their underlying type, so int? reads "42" the same way int
        // does.
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        try
        {
            // Enums are tested before IConvertible because enums also implement IConvertible;
            // names match ignoring case.
            if (type.IsEnum) return (T)Enum.Parse(type, raw, ignoreCase: true);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return (T)Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
            // A literal JSON null yields the default rather than null.
            return JsonSerializer.Deserialize<T>(raw, _jsonOptions) ?? defaultValue;
        }
        catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException or ArgumentException or JsonException)
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Simple values (numbers, booleans, enums by name, text) are stored as invariant text, others as JSON.
    /// </summary>
    public Task SetAsync<T>(string key, T value, bool encrypted = false, CancellationToken ct = default)
    {
        // Mirrors GetAsync<T>: a bool writes "True", a double 1.5 writes "1.5" whatever the
        // current culture, and an enum writes its member name, which Enum.Parse reads back.
        var text = value is IConvertible simple
            ? simple.ToString(CultureInfo.InvariantCulture)
            : JsonSerializer.Serialize(value, _jsonOptions);
        return SetAsync(key, text, encrypted, ct);
    }

    public Task DeleteAsync(string key, CancellationToken ct = default)
        => _repo.DeleteAsync(key, ct);

    public async Task<Dictionary<HotkeyAction, HotkeyBinding>> GetHotkeysAsync(CancellationToken ct = default)
    {
        const string key = "hotkeys";
        // The read sits outside the try, so repository errors and cancellation still propagate;
        // only unparsable text falls back to defaults.
        var raw = await GetAsync(key, ct);

        if (string.IsNullOrWhiteSpace(raw))
            return HotkeyDefaults.Create();

        try
        {
            var stored = JsonSerializer.Deserialize<List<StoredHotkey>>(raw, _jsonOptions);
            if (stored is null || stored.Count == 0)
                return HotkeyDefaults.Create();

            // Starting from the full default set means actions absent from the stored list keep
            // their default binding; stored entries only overwrite.
            var result = HotkeyDefaults.Create();
            foreach (var h in stored)
            {
                // Actions are stored as integers, so an entry whose number is not a defined
                // HotkeyAction is dropped instead of adding an unknown key.
                if (Enum.IsDefined(typeof(HotkeyAction), h.Action))
                    result[(HotkeyAction)h.Action] = new HotkeyBinding(h.Key ?? string.Empty, h.Ctrl, h.Shift, h.Alt);
            }
            return result;
        }
        catch
        {
            return HotkeyDefaults.Create();
        }
    }

    public Task SaveHotkeysAsync(IReadOnlyDictionary<HotkeyAction, HotkeyBinding> hotkeys, CancellationToken ct = default)
    {
        if (hotkeys is null) throw new ArgumentNullException(nameof(hotkeys));
        const string key = "hotkeys";

        var stored = new List<StoredHotkey>(hotkeys.Count);
        // A null binding is saved as an empty key with no modifiers and reads back that way.
        foreach (var kvp in hotkeys)
            stored.Add(new StoredHotkey
            {
                Action = (int)kvp.Key,
                Key   = kvp.Value?.Key  ?? string.Empty,
                Ctrl  = kvp.Value?.Ctrl  ?? false,
                Shift = kvp.Value?.Shift ?? false,
                Alt   = kvp.Value?.Alt   ?? false,
            });

        var json = JsonSerializer.Serialize(stored, _jsonOptions);
        return SetAsync(key, json, ct: ct);
    }

    public async Task<ClockDisplaySettings> GetClockDisplaySettingsAsync(CancellationToken ct = default)
    {
        const string key = "clockDisplay.settings";
        var raw = await GetAsync(key, ct);
        if (string.IsNullOrWhiteSpace(raw))
            return ClockDisplaySettings.Defaults();
        try
        {
            // A stored JSON null deserializes to null and is replaced by defaults, like missing or
            // malformed text.
            return JsonSerializer.Deserialize<ClockDisplaySettings>(raw, _jsonOptions)
                ?? ClockDisplaySettings.Defaults();
        }
        catch
        {
            return ClockDisplaySettings.Defaults();
        }
    }

    public Task SaveClockDisplaySettingsAsync(ClockDisplaySettings settings, CancellationToken ct = default)
    {
        if (settings is null) throw new ArgumentNullException(nameof(settings));
        const string key = "clockDisplay.settings";
        var json = JsonSerializer.Serialize(settings, _jsonOptions);
        return SetAsync(key, json, ct: ct);
    }

    /// <summary>
    /// Flat, integer-keyed shape for the hotkey JSON, so the stored format is fixed by these five
    /// properties rather than by HotkeyBinding.
    /// </summary>
    private sealed class StoredHotkey
    {
        public int Action { get; set; }
        public string? Key { get; set; }
        public bool Ctrl { get; set; }
        public bool Shift { get; set; }
        public bool Alt { get; set; }
    }
}
