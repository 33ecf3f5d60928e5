using GarriRo.Application.Interfaces;

namespace GarriRo.Tests.Application;

/// <summary>
/// Time source moved by hand. The clock's one-second loop waits on timers created here; they fire
/// only when <see cref="Tick"/> is called.
/// </summary>
internal sealed class ManualTime : TimeProvider
{
    private long _ticks = TimeSpan.TicksPerHour;
    private readonly Queue<(TimerCallback Callback, object? State)> _timers = new();

    public override long TimestampFrequency => TimeSpan.TicksPerSecond;
    public override long GetTimestamp() => Interlocked.Read(ref _ticks);
    public void Advance(TimeSpan by) => Interlocked.Add(ref _ticks, by.Ticks);

    public override ITimer CreateTimer(TimerCallback callback, object? state, TimeSpan dueTime, TimeSpan period)
    {
        lock (_timers) _timers.Enqueue((callback, state));
        return new InertTimer();
    }

    /// <summary>Runs one pass of the loop: fires its pending delay and waits until it waits again.</summary>
    public void Tick()
    {
        Assert.True(SpinWait.SpinUntil(() => Pending > 0, 5000), "the clock loop never waited");
        (TimerCallback Callback, object? State) timer;
        lock (_timers) timer = _timers.Dequeue();
        timer.Callback(timer.State);
        Assert.True(SpinWait.SpinUntil(() => Pending > 0, 5000), "the clock loop did not come back");
    }

    private int Pending { get { lock (_timers) return _timers.Count; } }

    private sealed class InertTimer : ITimer
    {
        public bool Change(TimeSpan dueTime, TimeSpan period) => true;
        public void Dispose() { }
        public ValueTask DisposeAsync() => default;
    }
}

/// <summary>Audio device that records what it was asked to play or say.</summary>
internal sealed class RecordingAudioPlayer : IAudioPlayer
{
    private readonly List<string> _played = new();

    public IReadOnlyList<string> Played { get { lock (_played) return _played.ToList(); } }

    public Task PlayWavAsync(string filePath, int volume, CancellationToken ct = default) => Record(filePath);
    public Task SpeakAsync(string text, int volume, CancellationToken ct = default) => Record(text);
    public void StopAll() { }
    public void SetVoice(string voiceName) { }
    public IReadOnlyList<TtsVoiceInfo> GetInstalledVoices() => [];

    private Task Record(string what)
    {
        lock (_played) _played.Add(what);
        return Task.CompletedTask;
    }
}
