/*
 * Audio contract with a global enable switch and master volume. Each announcement type has its own
 * enable flag, volume and custom sound path, and callers can speak text or play a WAV with a
 * priority. Per-type settings are read and written through an ISettingsService passed to
 * LoadSettingsAsync and SaveSettingsAsync.
 */
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

public interface IAudioService
{
    bool IsEnabled { get; set; }
    int MasterVolume { get; set; }

    // Voz TTS seleccionada.
    string VoiceName { get; set; }

    Task AnnounceAsync(AnnouncementType type, CancellationToken ct = default);
    Task SpeakAsync(string text, AudioPriority priority = AudioPriority.Normal, CancellationToken ct = default);
    // Reproducción directa de un WAV con sistema de prioridades.
    Task PlayWavAsync(string filePath, AudioPriority priority = AudioPriority.Normal, CancellationToken ct = default);
    void StopAll();
    void SetTypeEnabled(AnnouncementType type, bool enabled);
    bool IsTypeEnabled(AnnouncementType type);
    void SetTypeVolume(AnnouncementType type, int volume);
    int GetTypeVolume(AnnouncementType type);
    void SetCustomSound(AnnouncementType type, string path);
    string GetCustomSound(AnnouncementType type);
    IReadOnlyDictionary<AnnouncementType, string> GetAllCustomSounds();
    Task LoadSettingsAsync(ISettingsService settings, CancellationToken ct = default);
    Task SaveSettingsAsync(ISettingsService settings, CancellationToken ct = default);
}
