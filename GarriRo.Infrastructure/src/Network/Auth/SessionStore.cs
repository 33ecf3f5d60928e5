using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace GarriRo.Infrastructure.Network.Auth;

/// <summary>
/// Thread-safe in-memory store for croupier sessions. Sessions do not survive
/// app restart. Sliding TTL: a session is considered valid until
/// <c>LastActivityAt + SessionTtl</c>.
/// </summary>
public sealed class SessionStore
{
    /// <summary>
    /// Ordinal comparison makes ids case-sensitive, so only the exact uppercase hex from
    /// Convert.ToHexString matches.
    /// </summary>
    private readonly ConcurrentDictionary<string, CroupierSession> _sessions = new(StringComparer.Ordinal);

    /// <summary>
    /// Idle limit, not total lifetime: a session used every hour stays valid indefinitely.
    /// </summary>
    public TimeSpan SessionTtl { get; set; } = DefaultSessionTtl;

    /// <summary>Idle limit when the companion auto-lock is off.</summary>
    public static readonly TimeSpan DefaultSessionTtl = TimeSpan.FromHours(12);

    internal Func<DateTimeOffset> NowProvider { get; set; } = static () => DateTimeOffset.UtcNow;

    public int Count => _sessions.Count;

    /// <summary>
    /// Creates and registers a new session with a 128-bit hex session id. Id
    /// is generated via <see cref="RandomNumberGenerator"/> so that session
    /// ids cannot be predicted.
    /// </summary>
    public CroupierSession Create(string? croupierId = null, int? tableId = null)
    {
        var now = NowProvider();
        Span<byte> bytes = stackalloc byte[16];
        RandomNumberGenerator.Fill(bytes);
        // 16 random bytes give a 32-character uppercase hex id.
        var id = Convert.ToHexString(bytes);

        var session = new CroupierSession
        {
            SessionId = id,
            CreatedAt = now,
            LastActivityAt = now,
            CroupierId = croupierId,
            AssignedTableId = tableId
        };
        _sessions[id] = session;
        return session;
    }

    public CroupierSession? TryGet(string? sessionId)
    {
        if (string.IsNullOrEmpty(sessionId)) return null;
        if (!_sessions.TryGetValue(sessionId, out var session)) return null;
        // Expired sessions are removed lazily on lookup; PurgeExpired handles those never looked
        // up again.
        if (IsExpired(session, NowProvider()))
        {
            _sessions.TryRemove(sessionId, out _);
            return null;
        }
        return session;
    }

    /// <summary>
    /// Refreshes <see cref="CroupierSession.LastActivityAt"/> to the current time.
    /// Returns false if the session is unknown or expired.
    /// </summary>
    public bool Touch(string? sessionId)
    {
        // Goes through TryGet so an already expired session is removed and never revived by a
        // touch.
        var session = TryGet(sessionId);
        if (session is null) return false;
        session.LastActivityAt = NowProvider();
        return true;
    }

    public bool Revoke(string? sessionId)
    {
        if (string.IsNullOrEmpty(sessionId)) return false;
        return _sessions.TryRemove(sessionId, out _);
    }

    public int RevokeAll()
    {
        // The count is read before clearing, so sessions added concurrently may be cleared without
        // being counted.
        var removed = _sessions.Count;
        _sessions.Clear();
        return removed;
    }

    public int PurgeExpired()
    {
        var now = NowProvider();
        var removed = 0;
        foreach (var (id, session) in _sessions)
        {
            // TryRemove can fail if another thread removed the id first; only this thread's
            // removals are counted.
            if (IsExpired(session, now) && _sessions.TryRemove(id, out _))
                removed++;
        }
        return removed;
    }

    public IReadOnlyList<CroupierSession> ListActive()
    {
        var now = NowProvider();
        var snapshot = new List<CroupierSession>(_sessions.Count);
        // Returns the live session objects, not copies, so later Touch calls show through the
        // list.
        foreach (var s in _sessions.Values)
            if (!IsExpired(s, now)) snapshot.Add(s);
        return snapshot;
    }

    /// <summary>
    /// Strictly greater than: a session is still valid at exactly LastActivityAt plus SessionTtl.
    /// </summary>
    private bool IsExpired(CroupierSession session, DateTimeOffset now)
        => now > session.LastActivityAt + SessionTtl;
}
