/*
 * Reads whole video files into byte arrays kept in a concurrent dictionary keyed by path, ignoring
 * case, and raises Loaded after each file is stored. Folder preload starts one read per matching
 * file and waits for all of them.
 */
using System.Collections.Concurrent;
using System.IO;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Keeps video files fully in RAM so the playback component can stream from a hot cache
/// instead of waiting for disk I/O. Useful on slow USB sticks or external HDDs.
/// </summary>
public class VideoPreloader
{
    private readonly ConcurrentDictionary<string, byte[]> _cache
        = new(StringComparer.OrdinalIgnoreCase);

    public event EventHandler<string>? Loaded;

    public bool IsLoaded(string path) => _cache.ContainsKey(path);
    public int LoadedCount => _cache.Count;
    public long TotalBytes
    {
        get
        {
            // Sums the cached array lengths at the moment of the call.
            long total = 0;
            foreach (var b in _cache.Values)
                total += b.Length;
            return total;
        }
    }

    public async Task PreloadAsync(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
        // Only a path already stored skips the read.
        if (_cache.ContainsKey(path)) return;

        using var fs = new FileStream(path, FileMode.Open, FileAccess.Read,
            FileShare.Read, 0x14000, useAsync: true);
        using var ms = new MemoryStream((int)fs.Length);
        await fs.CopyToAsync(ms).ConfigureAwait(false);
        _cache[path] = ms.ToArray();
        // Because of ConfigureAwait(false), Loaded may be raised on a thread-pool thread rather
        // than the UI thread.
        Loaded?.Invoke(this, path);
    }

    public async Task PreloadFolderAsync(string folder, string searchPattern = "*.mp4")
    {
        if (!Directory.Exists(folder)) return;
        var tasks = new List<Task>();
        // The search recurses into subfolders; by default it matches *.mp4 only.
        foreach (var f in Directory.EnumerateFiles(folder, searchPattern, SearchOption.AllDirectories))
            tasks.Add(PreloadAsync(f));
        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    public void Evict(string path)
    {
        // Evicting a path that is not cached does nothing.
        _cache.TryRemove(path, out _);
    }

    public void Clear() => _cache.Clear();
}
