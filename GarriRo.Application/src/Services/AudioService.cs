/*
 * Plays announcements for clock and game events, along with spoken text and sound files.
 * AnnounceAsync checks the enable flags, picks a sound file or a fallback phrase, and works out a
 * volume. It then queues the request and drains the queue through the player, with one drainer at
 * a time. SpeakAsync and PlayWavAsync skip the queue and go straight to the player. The per-type
 * flags, volumes and custom sounds are held in concurrent dictionaries, and LoadSettingsAsync and
 * SaveSettingsAsync store them as one JSON string.
 */
using System.Collections.Concurrent;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

public class AudioService : IAudioService
{
    private readonly IAudioPlayer _player;
    /// <summary>
    /// Holds pending announcements until ProcessQueueAsync takes them off.
    /// </summary>
    private readonly AudioQueue _queue = new();
    private readonly ConcurrentDictionary<AnnouncementType, bool> _enabledTypes = new();
    private readonly ConcurrentDictionary<AnnouncementType, int> _volumes = new();
    private readonly ConcurrentDictionary<AnnouncementType, string> _customSounds = new();
    /// <summary>
    /// Has a count of one, so only one ProcessQueueAsync call drains the queue at a time.
    /// </summary>
    private readonly SemaphoreSlim _processingLock = new(1, 1);

    private bool _enabled;
    private int _masterVolume;
    private string? _voiceName;
    private readonly string _announcementsDir;

    public bool IsEnabled { get => _enabled; set => _enabled = value; }
    public int MasterVolume { get => _masterVolume; set => _masterVolume = value; }
    /// <summary>
    /// Each assignment is also passed to the player, including null and the value set by
    /// LoadSettingsAsync.
    /// </summary>
    public string? VoiceName { get => _voiceName; set { _voiceName = value; _player.SetVoice(value); } }

    private const string SettingsKey = "audio.settings";
    /// <summary>
    /// Volume multiplier used by ApplyVolume, with the result clamped to 100.
    /// </summary>
    private const double VolumeBoost = 1.3;

    public AudioService(IAudioPlayer player)
    {
        _player = player;
        // Bundled sounds are looked up under Assets/Announcements next to the application's base
        // directory.
        _announcementsDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "Announcements");

        // Every announcement type starts enabled at volume 80, so the GetValueOrDefault fallbacks
        // match these defaults.
        foreach (var type in Enum.GetValues<AnnouncementType>())
        {
            _enabledTypes[type] = true;
            _volumes[type] = 80;
        }

        IsEnabled = true;
        MasterVolume = 80;
    }

    public Task AnnounceAsync(AnnouncementType type, CancellationToken ct = default)
    {
        if (!IsEnabled || !IsTypeEnabled(type))
            return Task.CompletedTask;

        var priority = GetPriority(type);
        var wavPath = ResolveWavPath(type);
        // The default phrase is used only when no sound file was found.
        var text = wavPath == null ? GetDefaultText(type) : null;
        var typeVolume = _volumes.GetValueOrDefault(type, 80);
        // The master and type volumes are multiplied, then boosted. For example, 80 and 80 give
        // 64, and 64 × 1.3 rounds to 83. 100 and 100 give 130, which is clamped to 100.
        var effectiveVolume = ApplyVolume((int)Math.Round(MasterVolume * (typeVolume / 100.0)));

        // The request carries the priority from GetPriority alongside the source and volume.
        var request = new AudioQueue.AudioRequest(type, priority, wavPath, text, effectiveVolume);
        _queue.Enqueue(request);

        // If another call is already draining the queue, this returns at once and that drainer
        // plays the new request.
        return ProcessQueueAsync(ct);
    }

    public async Task SpeakAsync(string text, AudioPriority priority = AudioPriority.Low, CancellationToken ct = default)
    {
        if (!IsEnabled)
            return;

        // Goes straight to the player at the boosted master volume, with no per-type volume and no
        // queueing.
        await _player.SpeakAsync(text, ApplyVolume(MasterVolume), ct);
    }

    public async Task PlayWavAsync(string filePath, AudioPriority priority = AudioPriority.Low, CancellationToken ct = default)
    {
        if (!IsEnabled)
            return;
        // A missing file is skipped silently rather than raising an error.
        if (!File.Exists(filePath))
            return;

        await _player.PlayWavAsync(filePath, ApplyVolume(MasterVolume), ct);
    }

    public void StopAll()
    {
        // The queue is cleared before the player stops, so a running drainer finds no further
        // requests.
        _queue.Clear();
        _player.StopAll();
    }

    public void SetTypeEnabled(AnnouncementType type, bool enabled)
    {
        _enabledTypes[type] = enabled;
    }

    public bool IsTypeEnabled(AnnouncementType type)
    {
        return _enabledTypes.GetValueOrDefault(type, true);
    }

    public void SetTypeVolume(AnnouncementType type, int volume)
    {
        _volumes[type] = Math.Clamp(volume, 0, 100);
    }

    public int GetTypeVolume(AnnouncementType type)
    {
        return _volumes.GetValueOrDefault(type, 80);
    }

    public void SetCustomSound(AnnouncementType type, string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            // A blank or whitespace path removes the override, and the bundled sound is used
            // again.
            _customSounds.TryRemove(type, out _);
        }
        else
        {
            _customSounds[type] = path;
        }
    }

    public string? GetCustomSound(AnnouncementType type)
    {
        return _customSounds.TryGetValue(type, out var path) ? path : null;
    }

    public IReadOnlyDictionary<AnnouncementType, string> GetAllCustomSounds()
    {
        // Returns a copy, so callers never see later changes.
        return _customSounds.ToDictionary(kv => kv.Key, kv => kv.Value);
    }

    public async Task LoadSettingsAsync(ISettingsService settings, CancellationToken ct = default)
    {
        var json = await settings.GetAsync(SettingsKey, ct);
        // With missing or blank settings, the current values are kept.
        if (string.IsNullOrWhiteSpace(json))
            return;

        AudioSettings? settingsObj;
        try
        {
            // Uses the same options as SaveSettingsAsync, so saved JSON reads back with matching
            // property names.
            settingsObj = System.Text.Json.JsonSerializer.Deserialize<AudioSettings>(json, _jsonOptions);
        }
        catch
        {
            // ignore malformed settings
            return;
        }

        if (settingsObj == null) return;

        IsEnabled = settingsObj.IsEnabled;
        MasterVolume = Math.Clamp(settingsObj.MasterVolume, 0, 100);
        VoiceName = string.IsNullOrWhiteSpace(settingsObj.VoiceName) ? null : settingsObj.VoiceName;

        // Enabled flags and volumes are merged. Types missing from the JSON keep their current
        // values, and keys that do not parse as an AnnouncementType are skipped.
        foreach (var (key, value) in settingsObj.Enabled)
        {
            if (Enum.TryParse<AnnouncementType>(key, out var type))
                _enabledTypes[type] = value;
        }

        foreach (var (key, value) in settingsObj.Volumes)
        {
            if (Enum.TryParse<AnnouncementType>(key, out var type))
                _volumes[type] = Math.Clamp(value, 0, 100);
        }

        // Custom sounds are replaced outright rather than merged. Blank paths are dropped.
        _customSounds.Clear();
        foreach (var (key, value) in settingsObj.CustomSounds)
        {
            if (Enum.TryParse<AnnouncementType>(key, out var type) && !string.IsNullOrWhiteSpace(value))
                _customSounds[type] = value;
        }
    }

    public Task SaveSettingsAsync(ISettingsService settings, CancellationToken ct = default)
    {
        var obj = new AudioSettings
        {
            IsEnabled = IsEnabled,
            MasterVolume = MasterVolume,
            VoiceName = VoiceName,
            Enabled = _enabledTypes.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value),
            Volumes = _volumes.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value),
            CustomSounds = _customSounds.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value)
        };

        var json = System.Text.Json.JsonSerializer.Serialize(obj, _jsonOptions);
        return settings.SetAsync(SettingsKey, json, false, ct);
    }

    private async Task ProcessQueueAsync(CancellationToken ct)
    {
        // A zero timeout tries to take the lock without waiting. A token that is already cancelled
        // throws here instead.
        if (!await _processingLock.WaitAsync(0, ct))
            return;

        try
        {
            while (true)
            {
                // Loops until Dequeue returns null, so requests queued while another one is
                // playing are picked up.
                var request = _queue.Dequeue();
                if (request == null)
                    break;

                if (request.WavPath != null)
                {
                    await _player.PlayWavAsync(request.WavPath, request.Volume, ct);
                }
                else if (!string.IsNullOrEmpty(request.Text))
                {
                    await _player.SpeakAsync(request.Text, request.Volume, ct);
                }
            }
        }
        finally
        {
            // Released even when playback throws or is cancelled. Requests still queued wait for
            // the next AnnounceAsync.
            _processingLock.Release();
        }
    }

    private string? ResolveWavPath(AnnouncementType type)
    {
        // A custom path wins only if the file exists. Otherwise the bundled sound is used.
        if (_customSounds.TryGetValue(type, out var custom) && !string.IsNullOrWhiteSpace(custom) && File.Exists(custom))
            return custom;

        // The extensions are tried in this order. For LevelChange, LevelChange.wav is found before
        // LevelChange.mp3.
        var candidates = new[] { ".wav", ".mp3", ".flac" };
        foreach (var ext in candidates)
        {
            var path = Path.Combine(_announcementsDir, $"{type}{ext}");
            if (File.Exists(path))
                return path;
        }

        return null;
    }

    private static int ApplyVolume(int master) => Math.Clamp((int)Math.Round(master * VolumeBoost), 0, 100);

    private static AudioPriority GetPriority(AnnouncementType type)
    {
        // Types not listed here get Low.
        return type switch
        {
            AnnouncementType.TournamentWinner => AudioPriority.Urgent,
            AnnouncementType.ClockStopped or AnnouncementType.Resume => AudioPriority.High,
            AnnouncementType.Pause or AnnouncementType.BreakEnd or AnnouncementType.PauseBell => AudioPriority.Normal,
            _ => AudioPriority.Low
        };
    }

    private static string GetDefaultText(AnnouncementType type)
    {
        // Types not listed here get an empty string, so an announcement for them is silent unless
        // a sound file is present.
        return type switch
        {
            AnnouncementType.TournamentStart => "Clock started",
            AnnouncementType.ClockStopped => "Clock stopped",
            AnnouncementType.Pause => "Clock paused",
            AnnouncementType.Resume => "Clock resumed",
            AnnouncementType.LevelChange => "Round ended",
            AnnouncementType.TimeAdded => "Time added",
            AnnouncementType.TimeRemoved => "Time removed",
            AnnouncementType.BreakStart => "Halftime started",
            AnnouncementType.BreakEnd => "Halftime ended",
            AnnouncementType.PauseBell => "Pause bell",
            AnnouncementType.PeriodEnded => "Period ended",
            AnnouncementType.TournamentWinner => "Game ended",
            AnnouncementType.Buzzer => "Buzzer",
            AnnouncementType.GameOverTransition => "Game over! Now show scores.",
            _ => string.Empty
        };
    }

    private static readonly System.Text.Json.JsonSerializerOptions _jsonOptions = new()
    {
        WriteIndented = false
    };

    /// <summary>
    /// Shape of the stored JSON. The property defaults apply when the JSON leaves a value out.
    /// </summary>
    private sealed class AudioSettings
    {
        public bool IsEnabled { get; set; } = true;
        public int MasterVolume { get; set; } = 80;
        public string? VoiceName { get; set; }
        public Dictionary<string, bool> Enabled { get; set; } = [];
        public Dictionary<string, int> Volumes { get; set; } = [];
        public Dictionary<string, string> CustomSounds { get; set; } = [];
    }
}
