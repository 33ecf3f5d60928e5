using System.Linq;
using System.Speech.Synthesis;
using System.Windows;
using System.Windows.Media;

using GarriRo.Application.Interfaces;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Audio playback implementation backed by WPF's <see cref="MediaPlayer"/> for sound files and
/// <see cref="SpeechSynthesizer"/> for text-to-speech.
/// </summary>
public class WpfAudioPlayer : IAudioPlayer, IDisposable
{
    private MediaPlayer? _player;
    private string? _selectedVoiceName;
    private readonly object _playerLock = new();
    private TaskCompletionSource? _playerTcs;
    private readonly SpeechSynthesizer _tts = new();
    private readonly object _ttsLock = new();

    public WpfAudioPlayer()
    {
        // Pick the first installed fr-* voice by default; don't throw if there's no TTS at all.
        try
        {
            // Only enabled voices whose culture starts with "fr" qualify; the first match in
            // install order wins.
            var frenchVoice = _tts.GetInstalledVoices().FirstOrDefault(v =>
                v.Enabled && v.VoiceInfo.Culture.Name.StartsWith("fr", StringComparison.OrdinalIgnoreCase));
            if (frenchVoice is not null)
                _tts.SelectVoice(frenchVoice.VoiceInfo.Name);
        }
        catch
        {
            // ignored
        }
    }

    public Task PlayWavAsync(string filePath, int volume, CancellationToken ct = default)
    {
        // MediaPlayer must run on the UI thread (it owns the COM apartment). Post and await
        // so the call behaves like a synchronous function from the caller's perspective.
        var tcs = new TaskCompletionSource();
        // The returned task completes on end, failure or open error, never with an exception.
        System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
        {
            lock (_playerLock)
            {
                _player?.Stop();
                _playerTcs?.TrySetResult();
                _playerTcs = tcs;
                // Starting a new sound stops the previous one and completes its task.
                _player = new MediaPlayer { Volume = Math.Clamp(volume, 0, 100) / 100.0 };
                _player.MediaEnded  += (_, _) => tcs.TrySetResult();
                _player.MediaFailed += (_, _) => tcs.TrySetResult();
                try
                {
                    // The path must be absolute; a relative path throws here and completes the
                    // task silently.
                    _player.Open(new Uri(filePath, UriKind.Absolute));
                    _player.Play();
                }
                catch (Exception)
                {
                    tcs.TrySetResult();
                }
            }
        });
        return tcs.Task;
    }

    public Task SpeakAsync(string text, int volume, CancellationToken ct = default)
    {
        if (string.IsNullOrWhiteSpace(text))
            return Task.CompletedTask;

        // Speech is blocking, so it runs on the thread pool; ct only prevents start, not an
        // utterance in progress.
        return Task.Run(() =>
        {
            try
            {
                lock (_ttsLock)
                {
                    // Volume is clamped to 0-100, the same scale callers pass to PlayWavAsync.
                    _tts.Volume = Math.Clamp(volume, 0, 100);
                    // Spoken asynchronously and waited for here, so StopAll can cancel it part-way.
                    var prompt = _tts.SpeakAsync(text);
                    while (!prompt.IsCompleted) Thread.Sleep(50);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }, ct);
    }

    public void StopAll()
    {
        // Posted without waiting, so playback may still be running briefly after this returns.
        System.Windows.Application.Current?.Dispatcher.InvokeAsync(() =>
        {
            lock (_playerLock)
            {
                _player?.Stop();
                _playerTcs?.TrySetResult();
            }
        });
        try
        {
            // Not taken under _ttsLock, which the speaking thread holds until its utterance ends:
            // this cancels the utterance in progress at once.
            _tts.SpeakAsyncCancelAll();
        }
        catch
        {
            // ignored
        }
    }

    public void SetVoice(string? voiceName)
    {
        _selectedVoiceName = voiceName;
        try
        {
            lock (_ttsLock)
            {
                // An empty name restores the default French voice; a non-French current voice
                // stays if none is installed.
                if (string.IsNullOrWhiteSpace(voiceName))
                {
                    var frenchVoice = _tts.GetInstalledVoices().FirstOrDefault(v =>
                        v.Enabled && v.VoiceInfo.Culture.Name.StartsWith("fr", StringComparison.OrdinalIgnoreCase));
                    if (frenchVoice is not null)
                        _tts.SelectVoice(frenchVoice.VoiceInfo.Name);
                }
                else
                {
                    _tts.SelectVoice(voiceName);
                }
            }
        }
        catch (Exception)
        {
            // ignored
        }
    }

    public IReadOnlyList<TtsVoiceInfo> GetInstalledVoices()
    {
        try
        {
            // Any synthesizer failure yields an empty list rather than an exception.
            return _tts.GetInstalledVoices()
                .Where(v => v.Enabled)
                .Select(v => new TtsVoiceInfo(
                    v.VoiceInfo.Name,
                    v.VoiceInfo.Name + " (" + v.VoiceInfo.Culture.Name + ")",
                    v.VoiceInfo.Gender.ToString(),
                    v.VoiceInfo.Culture.Name))
                .ToList();
        }
        catch
        {
            return Array.Empty<TtsVoiceInfo>();
        }
    }

    public void Dispose()
    {
        try
        {
            lock (_ttsLock)
            {
                _tts.SpeakAsyncCancelAll();
            }
        }
        catch
        {
            // ignored
        }

        try
        {
            _tts.Dispose();
        }
        catch
        {
            // ignored
        }

        try
        {
            // Synchronous Invoke so the player is closed before Dispose returns; calling from a
            // blocked UI thread would deadlock.
            System.Windows.Application.Current?.Dispatcher.Invoke(() =>
            {
                lock (_playerLock)
                {
                    _player?.Stop();
                    _player?.Close();
                    _player = null;
                }
            });
        }
        catch
        {
            // ignored
        }
    }
}
