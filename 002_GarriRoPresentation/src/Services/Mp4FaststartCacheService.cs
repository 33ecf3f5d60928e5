using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.Services;

/// <summary>What the cache knows about one source file, as last seen by <see cref="Mp4FaststartCacheService"/>.</summary>
public enum Mp4CacheStatus
{
    /// <summary>Not processed yet in this session (or the file changed since).</summary>
    Unknown,
    /// <summary>A fast-start copy of the current file content is in the cache.</summary>
    Cached,
    /// <summary>The file already has its index in front; the original is played as it is.</summary>
    AlreadyFastStart,
    /// <summary>The rewrite failed (missing file, unreadable or unsupported MP4, ...); the original is played.</summary>
    Failed,
}

/// <summary>
/// Keeps fast-start copies of MP4 files (index box moved in front of the media data, see
/// <see cref="Mp4Faststart"/>) under the app data folder, so a player can start a video without
/// reading the whole file first.
/// </summary>
/// <remarks>
/// <para>A cached copy is named after the source's full path and its current length and
/// last-write time, so replacing a file under the same name makes the old copy unused; the next
/// <see cref="EnsureCachedAsync"/> for that path deletes it.</para>
/// <para>Nothing here throws to the caller: a failed rewrite only means <see cref="ResolvePath"/>
/// keeps returning the original path. In particular <see cref="Mp4Faststart"/> reads its box names
/// from a string table whose text is not in every build, in which case every rewrite fails.</para>
/// </remarks>
public class Mp4FaststartCacheService
{
    /// <summary>Default cache folder: <c>&lt;app data&gt;/Cache/Mp4Faststart</c>.</summary>
    public static string DefaultCacheDirectory => AppDataPaths.Combine("Cache", "Mp4Faststart");

    private readonly string _cacheDirectory;
    private readonly Func<string, string, bool> _optimize;
    private readonly ConcurrentDictionary<string, Lazy<Task>> _running = new(StringComparer.Ordinal);
    /// <summary>Outcome per cache key (path + length + write time) of the rewrites done in this session.</summary>
    private readonly ConcurrentDictionary<string, Mp4CacheStatus> _outcomes = new(StringComparer.Ordinal);

    public Mp4FaststartCacheService() : this(DefaultCacheDirectory)
    {
    }

    /// <summary>
    /// Cache kept in <paramref name="cacheDirectory"/> (created on the first write).
    /// <paramref name="optimize"/> writes the fast-start copy of its first argument to its second
    /// and returns false when the file needs no rewrite; it defaults to <see cref="Mp4Faststart.Optimize"/>.
    /// </summary>
    public Mp4FaststartCacheService(string cacheDirectory, Func<string, string, bool>? optimize = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(cacheDirectory);
        _cacheDirectory = Path.GetFullPath(cacheDirectory);
        _optimize = optimize ?? Mp4Faststart.Optimize;
    }

    public string CacheDirectory => _cacheDirectory;

    /// <summary>
    /// The cached fast-start copy of <paramref name="path"/> when one exists for the file's current
    /// content; otherwise <paramref name="path"/> itself. Never throws.
    /// </summary>
    public string ResolvePath(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return path;
        try
        {
            var key = KeyOf(path);
            if (key is null) return path;
            var cached = CachedFileFor(path, key);
            return File.Exists(cached) ? cached : path;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            return path;
        }
    }

    /// <summary>What is known about <paramref name="path"/> in its current content.</summary>
    public Mp4CacheStatus GetStatus(string path)
    {
        try
        {
            var key = KeyOf(path);
            if (key is null) return Mp4CacheStatus.Failed;
            if (File.Exists(CachedFileFor(path, key))) return Mp4CacheStatus.Cached;
            return _outcomes.TryGetValue(key, out var status) ? status : Mp4CacheStatus.Unknown;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            return Mp4CacheStatus.Failed;
        }
    }

    /// <summary>
    /// Makes sure a fast-start copy of the file's current content is cached, writing it on a
    /// background thread when missing. Concurrent calls for the same content share one rewrite; a
    /// content whose rewrite failed or was not needed is not retried in this session. The task
    /// never faults.
    /// </summary>
    public Task EnsureCachedAsync(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return Task.CompletedTask;

        string? key;
        try { key = KeyOf(path); }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            Trace($"cannot stat {path}: {ex.Message}");
            return Task.CompletedTask;
        }
        if (key is null) return Task.CompletedTask; // no such file
        if (_outcomes.TryGetValue(key, out var known)
            && (known != Mp4CacheStatus.Cached || File.Exists(CachedFileFor(path, key))))
            return Task.CompletedTask;

        // Lazy makes concurrent callers share one rewrite even when GetOrAdd runs its factory twice.
        var run = _running.GetOrAdd(key, k => new Lazy<Task>(() => Task.Run(() =>
        {
            try { Build(path, k); }
            finally { _running.TryRemove(k, out _); }
        })));
        return run.Value;
    }

    private void Build(string path, string key)
    {
        var target = CachedFileFor(path, key);
        if (File.Exists(target))
        {
            _outcomes[key] = Mp4CacheStatus.Cached;
            return;
        }

        var temp = target + ".tmp-" + Guid.NewGuid().ToString("N");
        try
        {
            Directory.CreateDirectory(_cacheDirectory);
            DeleteStaleCopies(path, key);

            if (_optimize(path, temp))
            {
                File.Move(temp, target, overwrite: true);
                _outcomes[key] = Mp4CacheStatus.Cached;
                Trace($"cached {Path.GetFileName(path)} -> {Path.GetFileName(target)}");
            }
            else
            {
                _outcomes[key] = Mp4CacheStatus.AlreadyFastStart;
            }
        }
        catch (Exception ex)
        {
            // Includes TypeInitializationException / MissingStringTableEntryException from the
            // string table Mp4Faststart reads, and InvalidDataException for files it cannot parse.
            _outcomes[key] = Mp4CacheStatus.Failed;
            Trace($"fast-start rewrite of {Path.GetFileName(path)} failed: {ex.GetType().Name}: {ex.Message}");
        }
        finally
        {
            TryDelete(temp);
        }
    }

    /// <summary>Removes copies of earlier contents of the same source path.</summary>
    private void DeleteStaleCopies(string path, string key)
    {
        var prefix = PathPrefix(path);
        var keep = Path.GetFileName(CachedFileFor(path, key));
        foreach (var file in Directory.EnumerateFiles(_cacheDirectory, prefix + "*"))
        {
            var name = Path.GetFileName(file);
            // Another content's rewrite may be writing its temporary file right now.
            if (name.Contains(".tmp-", StringComparison.Ordinal)) continue;
            if (!string.Equals(name, keep, StringComparison.OrdinalIgnoreCase))
                TryDelete(file);
        }
    }

    /// <summary>
    /// Identity of the file's current content: full path, length and last-write time; null when
    /// the file does not exist.
    /// </summary>
    private static string? KeyOf(string path)
    {
        var info = new FileInfo(Path.GetFullPath(path));
        if (!info.Exists) return null;
        return string.Create(CultureInfo.InvariantCulture,
            $"{NormalizedPath(info.FullName)}|{info.Length}|{info.LastWriteTimeUtc.Ticks}");
    }

    private string CachedFileFor(string path, string key)
        => Path.Combine(_cacheDirectory, PathPrefix(path) + Hash(key)[..16] + ".mp4");

    /// <summary>Readable, collision-safe file-name prefix for one source path.</summary>
    private static string PathPrefix(string path)
    {
        var full = Path.GetFullPath(path);
        var name = Path.GetFileNameWithoutExtension(full);
        var safe = new StringBuilder(name.Length);
        foreach (var c in name)
            safe.Append(char.IsLetterOrDigit(c) || c is '-' or '_' ? c : '_');
        if (safe.Length > 40) safe.Length = 40;
        return $"{safe}-{Hash(NormalizedPath(full))[..12]}-";
    }

    /// <summary>Windows paths compare without case; elsewhere they are taken as they are.</summary>
    private static string NormalizedPath(string fullPath)
        => OperatingSystem.IsWindows() ? fullPath.ToUpperInvariant() : fullPath;

    private static string Hash(string text)
        => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();

    private static void TryDelete(string file)
    {
        try { if (File.Exists(file)) File.Delete(file); }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException) { }
    }

    private static void Trace(string message)
        => Debug.WriteLine($"[Mp4FaststartCache @{DateTime.Now:HH:mm:ss.fff}] {message}");
}
