/*
 * PinService and SessionStore both take their clock from NowProvider. The tests pass a lambda over
 * a local variable, so assigning that variable moves time without waiting. Each test steps the
 * clock across one boundary at a time and checks the result on each side.
 */
using GarriRo.Infrastructure.Network.Auth;

namespace GarriRo.Tests.Infrastructure;

/// <summary>Time rules of the PIN throttle, the PIN lifetime and the sliding session expiry.</summary>
public class PinAndSessionTests
{
    /// <summary>
    /// A fixed UTC instant keeps every boundary exact and independent of the machine's clock.
    /// </summary>
    private static readonly DateTimeOffset T0 = new(2026, 3, 1, 20, 0, 0, TimeSpan.Zero);

    [Fact]
    public void Throttle_counts_per_address_over_a_sliding_minute()
    {
        var now = T0;
        var pins = new PinService { NowProvider = () => now };
        var pin = pins.Rotate();
        // This guarantees that the wrong PIN differs from the generated one.
        var wrong = pin == "000000" ? "111111" : "000000";
        // Five failures from one address fill its allowance for the minute.
        for (var i = 0; i < 5; i++)
            Assert.Equal(PinAttemptResult.InvalidPin, pins.TryValidate(wrong, "10.0.0.5"));

        now = T0.AddSeconds(30);
        // Thirty seconds later even the correct PIN is refused for that address, while a different
        // address is unaffected.
        Assert.Equal(PinAttemptResult.RateLimited, pins.TryValidate(pin, "10.0.0.5"));
        Assert.Equal(PinAttemptResult.Success, pins.TryValidate(pin, "10.0.0.6"));

        // An attempt exactly one minute old still counts; one a moment older no longer does.
        now = T0.AddMinutes(1);
        Assert.Equal(PinAttemptResult.RateLimited, pins.TryValidate(pin, "10.0.0.5"));
        now = T0.AddMinutes(1).AddTicks(1);
        Assert.Equal(PinAttemptResult.Success, pins.TryValidate(pin, "10.0.0.5"));
    }

    [Fact]
    public void Pin_is_refused_as_expired_after_its_lifetime_and_as_unset_after_invalidate()
    {
        var now = T0;
        // Lifetime is set before Rotate, and ExpiresAt is the rotation time plus that lifetime.
        var pins = new PinService { NowProvider = () => now, Lifetime = TimeSpan.FromMinutes(10) };
        var pin = pins.Rotate();
        Assert.Equal(T0.AddMinutes(10), pins.ExpiresAt);

        now = T0.AddMinutes(9);
        Assert.Equal(PinAttemptResult.Success, pins.TryValidate(pin, "ip"));
        now = T0.AddMinutes(11);
        Assert.Equal(PinAttemptResult.Expired, pins.TryValidate(pin, "ip"));

        // After Invalidate the answer is NoPinConfigured, not Expired, so callers can tell the two
        // apart.
        pins.Invalidate();
        Assert.Equal(PinAttemptResult.NoPinConfigured, pins.TryValidate(pin, "ip"));
    }

    [Fact]
    public void Session_expiry_slides_with_each_touch_and_an_expired_session_stays_gone()
    {
        var now = T0;
        // With a one-hour TTL, the idle session ends at 60 minutes, and touching the kept one at
        // 50 minutes moves its end to 110.
        var store = new SessionStore { NowProvider = () => now, SessionTtl = TimeSpan.FromHours(1) };
        var kept = store.Create();
        var idle = store.Create();
        Assert.Matches("^[0-9A-F]{32}$", kept.SessionId);

        now = T0.AddMinutes(50);
        Assert.True(store.Touch(kept.SessionId));

        now = T0.AddMinutes(100);
        Assert.NotNull(store.TryGet(kept.SessionId));
        // At 100 minutes only the idle session is past its end, so exactly one is purged.
        Assert.Equal(1, store.PurgeExpired());
        Assert.Null(store.TryGet(idle.SessionId));
        // Session ids are matched case-sensitively, so the lowercased form is not found.
        Assert.Null(store.TryGet(kept.SessionId.ToLowerInvariant()));

        now = T0.AddMinutes(111);
        // At 111 minutes the kept session has lapsed: Touch fails and the store holds nothing.
        Assert.False(store.Touch(kept.SessionId));
        Assert.Equal(0, store.Count);
    }
}
