using System.Threading;

namespace GarriRo.Application.Services;

/// <summary>
/// State machine that coordinates a media player whose
/// open/close calls are fully asynchronous and can be interrupted.
/// </summary>
public sealed class MediaPlaybackCoordinator
{
    public enum PreviewAction
    {
        Ignore,
        Replay,
        OpenNew,
    }

    // 0 = idle, 1 = a load/stop is in progress, not interruptible
    private int _busy;
    private string? _current;
    private string? _pending;

    /// <summary>
    /// The path that the most recently loaded media was opened with.
    /// </summary>
    public string? CurrentPath => _current;

    /// <summary>
    /// The path the element is in the middle of opening, or <c>null</c>
    /// when the last load has settled.
    /// </summary>
    public string? PendingPath => _pending;

    /// <summary>
    /// True while a load has been issued and has not reported back yet.
    /// Further requests are ignored until it clears.
    /// </summary>
    public bool IsBusy => _busy == 1;

    /// <summary>
    /// Decides what a request for the given file should do, and claims the
    /// player for it when it needs to.
    /// </summary>
    public PreviewAction RequestPreview(string? requestedPath)
    {
        if (string.IsNullOrEmpty(requestedPath))
        {
            return PreviewAction.Ignore;
        }

        // The compare-exchange claims the player atomically, so of two concurrent requests only
        // one gets past here; the loser is ignored rather than queued.
        if (Interlocked.CompareExchange(ref _busy, 1, 0) != 0)
        {
            return PreviewAction.Ignore;
        }

        // Equality is ordinal string comparison, so the same file reached by a differently spelled
        // path counts as new and is reopened.
        if (_current == requestedPath)
        {
            // Already loaded: just start it again from the beginning.
            Interlocked.Exchange(ref _busy, 0);
            return PreviewAction.Replay;
        }

        // Clearing the current path first means a failed or stopped open never leaves a stale path
        // that a later request would treat as already loaded.
        _current = null;
        _pending = requestedPath;
        return PreviewAction.OpenNew;
    }

    /// <summary>
    /// Call when <c>MediaOpened</c> fires. Returns the path the file was
    /// loaded from, or <c>null</c> when no load was pending.
    /// </summary>
    public string OnMediaOpened()
    {
        // The busy flag stays set from the open request until one of these callbacks clears it.
        var loaded = _pending;
        _pending = null;

        if (loaded != null)
        {
            _current = loaded;
        }

        // Releasing busy last lets a new request see the settled current path at once.
        Interlocked.Exchange(ref _busy, 0);
        return loaded!;
    }

    public void OnMediaFailed()
    {
        // Failure and stop both forget the current file, so the next request for that path opens
        // it again instead of replaying it.
        _pending = null;
        _current = null;
        Interlocked.Exchange(ref _busy, 0);
    }

    public void OnStop()
    {
        _pending = null;
        _current = null;
        Interlocked.Exchange(ref _busy, 0);
    }
}
