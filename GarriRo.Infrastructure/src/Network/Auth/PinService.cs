using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace GarriRo.Infrastructure.Network.Auth;

/// <summary>
/// In-memory rotating PIN service. Holds the current PIN, validates
/// attempts with rate-limiting per source IP, and supports invalidation.
/// </summary>
public sealed class PinService
{
    private readonly object _gate = new();
    private readonly ConcurrentDictionary<string, AttemptLog> _attempts = new();
    private string? _current;
    private DateTimeOffset? _expiresAt;
    /// <summary>
    /// Zero or negative disables rate limiting entirely, because TryValidate checks for a positive
    /// value first.
    /// </summary>
    private int _maxAttemptsPerMinute = 5;

    /// <summary>Maximum attempts per minute per source IP. Default 5.</summary>
    public int MaxAttemptsPerMinute
    {
        get => _maxAttemptsPerMinute;
        set => _maxAttemptsPerMinute = value;
    }

    /// <summary>Optional time-to-live for the current PIN. Null = no expiration.</summary>
    public TimeSpan? Lifetime { get; set; }

    /// <summary>Time provider used for TTL + rate-limit decisions; test hook.</summary>
    internal Func<DateTimeOffset> NowProvider { get; set; } = static () => DateTimeOffset.UtcNow;

    public bool HasPin
    {
        get { lock (_gate) return _current is not null; }
    }

    public string? Current
    {
        get { lock (_gate) return _current; }
    }

    public DateTimeOffset? ExpiresAt
    {
        get { lock (_gate) return _expiresAt; }
    }

    /// <summary>
    /// Generates a new random 6-digit PIN, invalidating the previous one,
    /// and clears the rate-limit log.
    /// </summary>
    public string Rotate()
    {
        // Random 6-digit decimal, uniform across 000000..999999 (rejection sampling).
        Span<byte> bytes = stackalloc byte[4];
        string next;
        uint n;
        do
        {
            RandomNumberGenerator.Fill(bytes);
            n = BitConverter.ToUInt32(bytes);
        }
        while (n >= 4_294_000_000u);
        // D6 keeps leading zeros, so 42 becomes "000042" and the PIN is always six characters
        // long.
        next = (n % 1_000_000u).ToString("D6");

        lock (_gate)
        {
            _current = next;
            _expiresAt = Lifetime is { } life ? NowProvider() + life : null;
        }

        // Clearing after the swap gives every client a fresh allowance against the new PIN.
        _attempts.Clear();
        return next;
    }

    /// <summary>
    /// Validates an attempt. Uses constant-time comparison to avoid timing
    /// leaks. Records the attempt against the per-IP rate limit before
    /// computing the validation result.
    /// </summary>
    public PinAttemptResult TryValidate(string? attemptPin, string? clientIp)
    {
        // Callers without an address all share one "unknown" bucket and therefore one rate limit.
        if (string.IsNullOrEmpty(clientIp))
            clientIp = "unknown";

        var log = _attempts.GetOrAdd(clientIp, static _ => new AttemptLog());
        var now = NowProvider();

        // Checked before recording, so a limited attempt is not added to the window and cannot
        // extend the lockout.
        lock (log)
        {
            if (_maxAttemptsPerMinute > 0 && log.IsRateLimited(now, _maxAttemptsPerMinute))
                return PinAttemptResult.RateLimited;

            // Recorded before the PIN is compared, so correct and wrong guesses count alike against
            // the limit.
            log.Record(now);
        }

        string? stored;
        DateTimeOffset? expires;
        // PIN and expiry are read together under the lock so a concurrent Rotate cannot pair a new
        // PIN with an old expiry.
        lock (_gate)
        {
            stored = _current;
            expires = _expiresAt;
        }

        if (stored is null) return PinAttemptResult.NoPinConfigured;
        if (expires is { } exp && now > exp) return PinAttemptResult.Expired;
        // The length check comes before FixedTimeEquals, which returns false for arrays of
        // different lengths.
        if (attemptPin is null || attemptPin.Length != 6)
            return PinAttemptResult.InvalidPin;

        var a = Encoding.ASCII.GetBytes(stored);
        var b = Encoding.ASCII.GetBytes(attemptPin);
        if (!CryptographicOperations.FixedTimeEquals(a, b))
            return PinAttemptResult.InvalidPin;

        return PinAttemptResult.Success;
    }

    public void Invalidate()
    {
        lock (_gate)
        {
            _current = null;
            _expiresAt = null;
        }
        // Invalidating also resets rate limits, matching Rotate.
        _attempts.Clear();
    }

    private sealed class AttemptLog
    {
        private readonly object _gate = new();
        private readonly Queue<DateTimeOffset> _window = new();

        public bool IsRateLimited(DateTimeOffset now, int maxPerMinute)
        {
            lock (_gate)
            {
                Trim(now);
                return _window.Count >= maxPerMinute;
            }
        }

        public void Record(DateTimeOffset now)
        {
            lock (_gate)
            {
                Trim(now);
                _window.Enqueue(now);
            }
        }

        /// <summary>
        /// Drops entries older than one minute; an entry exactly one minute old is kept and still
        /// counts.
        /// </summary>
        private void Trim(DateTimeOffset now)
        {
            var cutoff = now - TimeSpan.FromMinutes(1);
            while (_window.Count > 0 && _window.Peek() < cutoff)
                _window.Dequeue();
        }
    }
}
