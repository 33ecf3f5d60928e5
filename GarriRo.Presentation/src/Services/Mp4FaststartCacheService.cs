using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Keeps fast-start copies of MP4 files (index moved to the front by <see cref="Mp4Faststart"/>)
/// under the app data folder, so the videos start at once. A file that cannot be rewritten, or is
/// fast-start already, is played as it is.
/// </summary>
public class Mp4FaststartCacheService
{
    private readonly string _folder = AppDataPaths.Combine("Cache", "Mp4Faststart");
    private readonly ConcurrentDictionary<string, Task> _running = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>The cached copy when there is one, else the file itself.</summary>
    public string ResolvePath(string path)
    {
        try
        {
            var cached = CachedPathFor(path);
            return File.Exists(cached) ? cached : path;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            return path;
        }
    }

    /// <summary>
    /// Writes the copy in the background; calls for a file already being rewritten share that
    /// rewrite. The task never fails: a file that cannot be rewritten just gets no copy.
    /// </summary>
    public Task EnsureCachedAsync(string path) =>
        _running.GetOrAdd(path, p => Task.Run(() =>
        {
            try { Build(p); }
            catch (Exception) { /* no copy: the original is played */ }
            finally { _running.TryRemove(p, out _); }
        }));

    private void Build(string path)
    {
        if (!File.Exists(path)) return;
        var target = CachedPathFor(path);
        if (File.Exists(target)) return;
        Directory.CreateDirectory(_folder);
        var temp = target + ".tmp";
        try
        {
            if (Mp4Faststart.Optimize(path, temp))
                File.Move(temp, target, overwrite: true);
        }
        finally
        {
            File.Delete(temp);
        }
    }

    /// <summary>Named after the file's path, size and time, so a replaced file gets a copy of its own.</summary>
    private string CachedPathFor(string path)
    {
        var info = new FileInfo(path);
        var key = $"{info.FullName}|{info.Length}|{info.LastWriteTimeUtc.Ticks}";
        var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key)))[..32];
        return Path.Combine(_folder, hash + ".mp4");
    }
}
