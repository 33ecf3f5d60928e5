/*
 * Keeps per-player turn clocks in memory and counts them down from a background loop. Start resets
 * a player's action time and sets the clock running; RunLoopAsync takes a second off each pass,
 * draws on the time bank once action time runs out, and raises Expired when both are spent. Start
 * never resets the bank, so time spent from it carries over between turns until RefillBank adds
 * more.
 */
using System.Collections.Concurrent;

namespace GarriRo.Application.Services;

public class ShotClockService
{
    // playerId → clock state in memory only (no persistence)
    private readonly ConcurrentDictionary<int, PlayerClock> _clocks = new();

    private readonly TimeSpan _defaultActionTime;
    private readonly TimeSpan _defaultTimeBank;

    public event EventHandler<int>? Expired;
    public event EventHandler<int>? Tick; // fires every second for each running clock

    public ShotClockService(TimeSpan? defaultActionTime = null, TimeSpan? defaultTimeBank = null)
    {
        _defaultActionTime = defaultActionTime ?? TimeSpan.FromSeconds(30);
        _defaultTimeBank   = defaultTimeBank   ?? TimeSpan.FromSeconds(60);
    }

    public PlayerClock GetOrCreate(int playerId) =>
        _clocks.GetOrAdd(playerId, _ => new PlayerClock
        {
            PlayerId   = playerId,
            ActionTime = _defaultActionTime,
            TimeBank   = _defaultTimeBank,
        });

    public void Start(int playerId)
    {
        var clock = GetOrCreate(playerId);
        clock.ActionTime  = _defaultActionTime;
        clock.UsingTimeBank = false;
        clock.IsRunning   = true;
    }

    public void Stop(int playerId)
    {
        // Unlike Start and RefillBank, Stop never creates a clock; an unknown player is ignored.
        if (_clocks.TryGetValue(playerId, out var clock))
            clock.IsRunning = false;
    }

    // Counts down all running clocks once per second until cancelled
    public async Task RunLoopAsync(CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            // Task.Delay throws when the token is cancelled, so the loop normally ends with an
            // OperationCanceledException rather than through the while check.
            await Task.Delay(1000, ct);

            foreach (var clock in _clocks.Values)
            {
                if (!clock.IsRunning) continue;

                if (!clock.UsingTimeBank)
                {
                    clock.ActionTime = clock.ActionTime.Subtract(TimeSpan.FromSeconds(1));

                    if (clock.ActionTime <= TimeSpan.Zero)
                    {
                        // With the defaults, action time reaches zero on the 30th pass and the
                        // bank lasts 60 more, so Expired fires 90 seconds after Start; with an
                        // empty bank it fires on the 30th pass.
                        clock.UsingTimeBank = clock.TimeBank > TimeSpan.Zero;

                        if (!clock.UsingTimeBank)
                        {
                            clock.IsRunning = false;
                            Expired?.Invoke(this, clock.PlayerId);
                        }
                    }
                }
                else
                {
                    clock.TimeBank = clock.TimeBank.Subtract(TimeSpan.FromSeconds(1));

                    if (clock.TimeBank <= TimeSpan.Zero)
                    {
                        clock.TimeBank  = TimeSpan.Zero;
                        clock.IsRunning = false;
                        Expired?.Invoke(this, clock.PlayerId);
                    }
                }

                // Also raised on the pass that stops a clock, right after Expired.
                Tick?.Invoke(this, clock.PlayerId);
            }
        }
    }

    // Adds time to a player's bank
    public void RefillBank(int playerId, TimeSpan amount)
    {
        var clock = GetOrCreate(playerId);
        clock.TimeBank = clock.TimeBank.Add(amount);
    }

    public class PlayerClock
    {
        public int PlayerId { get; init; }
        public TimeSpan ActionTime { get; set; }
        public TimeSpan TimeBank { get; set; }
        public bool IsRunning { get; set; }
        public bool UsingTimeBank { get; set; }
    }
}
