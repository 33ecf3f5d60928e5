using GarriRo.Domain.Enums;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Low-level playback; volume is passed per call, unlike IAudioService, which applies its master
/// and per-type settings.
/// </summary>
public interface IAudioPlayer
{
    /// <summary>
    /// Plays a WAV file at the given volume; the token allows stopping a long playback.
    /// </summary>
    Task PlayWavAsync(string filePath, int volume, CancellationToken ct = default);
    Task SpeakAsync(string text, int volume, CancellationToken ct = default);
    void StopAll();

    // Asigna una voz TTS por nombre.
    void SetVoice(string voiceName);
    // Voces TTS instaladas.
    IReadOnlyList<TtsVoiceInfo> GetInstalledVoices();
}
