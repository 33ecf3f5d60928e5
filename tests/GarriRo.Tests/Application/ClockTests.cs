/*
 * Drives the tournament clock on a manually moved time source and checks remaining time, level
 * position and the announcements logged by the recording player. Pausing settles elapsed time by
 * itself, while level changes and warnings are checked after a Tick. Each test builds its own
 * clock over the shared time and player; an optional structure-change source lets a test push a
 * saved template into a running clock.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Tests.Application;

public class ClockTests
{
    private readonly ManualTime _time = new();
    private readonly RecordingAudioPlayer _player = new();
    private readonly AudioService _audio;

    public ClockTests() => _audio = new AudioService(_player);

    internal static BlindLevel Level(int number, int minutes, int bigBlind = 100) =>
        new() { LevelNumber = number, SmallBlind = bigBlind / 2, BigBlind = bigBlind, DurationMinutes = minutes };

    private ClockService NewClock(BlindStructureChanges? structures = null) => new(null, _audio, _time, structures);

    private static TimeSpan Min(double m) => TimeSpan.FromMinutes(m);

    [Fact]
    public async Task Pause_settles_the_running_time_and_the_paused_time_is_not_counted()
    {
        using var clock = NewClock();
        clock.Load([Level(1, 10), Level(2, 15)]);
        await clock.StartAsync();

        // 3 of the 10 minutes run, leaving 7; the 5 paused minutes are not counted, so one more
        // running minute leaves 6.
        _time.Advance(Min(3));
        await clock.PauseAsync();
        Assert.Equal(Min(7), clock.Remaining);

        _time.Advance(Min(5));
        clock.Resume();
        _time.Advance(Min(1));
        await clock.PauseAsync();

        Assert.Equal(Min(6), clock.Remaining);
        Assert.True(clock.IsPaused);
        Assert.Equal(["Clock paused", "Clock resumed", "Clock paused"], _player.Played);
    }

    [Fact]
    public async Task The_loop_counts_down_and_carries_the_overshoot_into_the_next_level()
    {
        using var clock = NewClock();
        clock.Load([Level(1, 1), Level(2, 10, 200)]);
        await clock.StartAsync();

        // 90 seconds on a 1-minute level overshoot by 30, taken from the 10-minute level 2: 600 −
        // 30 = 570 seconds.
        _time.Advance(TimeSpan.FromSeconds(90));
        _time.Tick();

        Assert.Equal(200, clock.CurrentLevel!.BigBlind);
        Assert.Equal(TimeSpan.FromSeconds(570), clock.Remaining);
        Assert.Equal(["Round ended"], _player.Played);
    }

    [Fact]
    public async Task A_long_gap_crosses_several_levels_and_the_clock_stops_after_the_last()
    {
        using var clock = NewClock();
        clock.Load([Level(1, 1), Level(2, 10), Level(3, 15), Level(4, 5)]);
        await clock.StartAsync();
        _time.Advance(TimeSpan.FromSeconds(30));
        _time.Tick();

        // The 20 minutes finish the last 30 seconds of level 1 and all 10 of level 2, leaving 5.5
        // of level 3's 15 minutes.
        _time.Advance(Min(20));
        _time.Tick();
        Assert.Equal(2, clock.CurrentLevelIndex);
        Assert.Equal(Min(5.5), clock.Remaining);

        // 30 minutes exceed the 5.5 + 5 left, so the clock stops on the last level with nothing
        // remaining.
        _time.Advance(Min(30));
        _time.Tick();
        var state = clock.GetState(0);
        Assert.Equal((3, TimeSpan.Zero, false, true), (state.CurrentLevelIndex, state.Remaining, state.IsRunning, state.HasStarted));
    }

    [Fact]
    public async Task Manual_level_moves_restart_the_level_and_stop_at_either_end()
    {
        using var clock = NewClock();
        clock.Load([Level(1, 10), Level(2, 15)]);
        Assert.False(clock.GoToPreviousLevel());
        await clock.StartAsync();
        _time.Advance(Min(4));

        // The 4 minutes already run are dropped: level 2 starts at its full 15 minutes and, going
        // back, level 1 at its full 10.
        Assert.True(clock.GoToNextLevel());
        Assert.Equal(Min(15), clock.Remaining);
        Assert.False(clock.GoToNextLevel());
        Assert.True(clock.GoToPreviousLevel());

        // The move resets the baseline: only the minute after it is counted.
        _time.Advance(Min(1));
        await clock.PauseAsync();
        Assert.Equal(Min(9), clock.Remaining);
        Assert.Equal(["Round ended", "Clock paused"], _player.Played);
    }

    [Fact]
    public async Task Start_needs_levels_and_does_not_lift_a_pause()
    {
        using var clock = NewClock();
        await clock.StartAsync();
        Assert.False(clock.IsRunning);

        clock.Load([Level(1, 10)]);
        await clock.StartAsync();
        await clock.PauseAsync();
        // Starting a paused clock changes nothing; in the first test Resume is what lets it run
        // again.
        await clock.StartAsync();
        Assert.True(clock.IsPaused);
    }

    [Fact]
    public async Task The_one_minute_warning_sounds_once_when_the_time_crosses_one_minute()
    {
        var sound = Path.GetTempFileName();
        try
        {
            _audio.SetCustomSound(AnnouncementType.LevelChangeSoon, sound);
            using var clock = NewClock();
            clock.Load([Level(1, 2), Level(2, 10)]);
            await clock.StartAsync();

            // Level 1 lasts 2 minutes: 30 seconds leave 90, above the warning; 40 more leave 50,
            // crossing one minute, so the custom sound, logged by its path, plays; 10 more leave
            // 40 without a repeat.
            _time.Advance(TimeSpan.FromSeconds(30));
            _time.Tick();
            Assert.Empty(_player.Played);

            _time.Advance(TimeSpan.FromSeconds(40));
            _time.Tick();
            _time.Advance(TimeSpan.FromSeconds(10));
            _time.Tick();
            Assert.Equal([sound], _player.Played);
        }
        finally { File.Delete(sound); }
    }

    [Fact]
    public void Set_remaining_is_kept_between_zero_and_the_level_length()
    {
        using var clock = NewClock();
        // With no levels the value is capped at 99 minutes 59 seconds; with a 20-minute level the
        // cap is 20 minutes and negative values become zero.
        Assert.Equal(Min(99) + TimeSpan.FromSeconds(59), clock.SetRemainingFor(0, TimeSpan.FromHours(3)));

        clock.Load([Level(1, 20)]);
        clock.SetRemaining(TimeSpan.FromHours(2));
        Assert.Equal(Min(20), clock.Remaining);
        clock.SetRemaining(TimeSpan.FromSeconds(-5));
        Assert.Equal(TimeSpan.Zero, clock.Remaining);
    }

    [Fact]
    public async Task A_saved_structure_replaces_the_levels_of_its_template_keeping_the_elapsed_time()
    {
        var structures = new BlindStructureChanges();
        using var clock = NewClock(structures);
        // LoadIfChanged ties the clock to template 7, so the save of template 8 leaves its two
        // levels alone.
        clock.LoadIfChanged(7, [Level(1, 20), Level(2, 20)]);
        await clock.StartAsync();
        _time.Advance(Min(8));

        structures.RaiseSaved(new BlindTemplate { Id = 8, Levels = [Level(1, 30)] });
        Assert.Equal(2, clock.Levels.Count);

        // The current level, number 1, is listed second and now lasts 15 minutes; the 8 elapsed
        // minutes are kept, so 7 remain.
        structures.RaiseSaved(new BlindTemplate { Id = 7, Levels = [Level(2, 20), Level(1, 15)] });
        Assert.Equal(15, clock.CurrentLevel!.DurationMinutes);
        Assert.Equal(Min(7), clock.Remaining);
    }

    [Fact]
    public async Task Stopping_the_clock_tells_the_screens_it_no_longer_runs()
    {
        using var clock = NewClock();
        clock.Load([Level(1, 10)]);
        await clock.StartAsync();
        var paused = 0;
        clock.Paused += (_, _) => paused++;

        // Stopping is observed through the Paused event, raised once.
        await clock.StopAsync();

        Assert.Equal(1, paused);
        Assert.False(clock.IsRunning);
    }
}
