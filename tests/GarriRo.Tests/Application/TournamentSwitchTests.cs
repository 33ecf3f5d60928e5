/*
 * Checks how TournamentSwitchService moves the ActiveTournamentContext between tournaments
 * registered in a MultiTournamentService, and how ClockService follows that context. Every
 * successful switch raises DisplayChanged with the new id, and the constructor records it in
 * _shown. The tests can then check both the current tournament and the sequence of displays.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Tests.Application;

public class TournamentSwitchTests
{
    private readonly MultiTournamentService _multi = new();
    private readonly ActiveTournamentContext _context = new();
    private readonly TournamentSwitchService _switch;
    private readonly List<int> _shown = new();

    public TournamentSwitchTests()
    {
        _switch = new TournamentSwitchService(_multi, _context);
        _switch.DisplayChanged += (_, id) => _shown.Add(id);
    }

    private Tournament Register(int id, TournamentStatus status = TournamentStatus.Running)
    {
        var t = new Tournament { Id = id, Status = status };
        _multi.Register(t);
        return t;
    }

    [Fact]
    public void Next_cycles_by_id_past_finished_tournaments_and_wraps()
    {
        // Registration order is 3, 1, 2. Switching to 1 and then 3 shows that rotation goes by id
        // and skips finished tournament 2.
        Register(3);
        Register(1);
        Register(2, TournamentStatus.Finished);

        Assert.True(_switch.SwitchToNext());
        Assert.Equal(1, _context.CurrentId);
        Assert.True(_switch.SwitchToNext());
        Assert.Equal(3, _context.CurrentId);
        Assert.Equal([1, 3], _shown);
    }

    [Fact]
    public void When_every_tournament_is_over_all_of_them_stay_in_the_rotation()
    {
        Register(1, TournamentStatus.Finished);
        Register(2, TournamentStatus.Cancelled);

        // Both tournaments are over, yet the switch still lands on one of them instead of
        // refusing.
        _switch.SwitchToNext();
        Assert.Equal(2, _context.CurrentId);
    }

    [Fact]
    public void Nothing_registered_or_an_unknown_id_changes_nothing()
    {
        Assert.False(_switch.SwitchToNext());
        var shown = Register(4);
        _switch.SwitchTo(4);

        // An unknown id returns false and leaves both the current tournament and the display
        // record as they were.
        Assert.False(_switch.SwitchTo(9));
        Assert.Same(shown, _context.Current);
        Assert.Equal([4], _shown);
    }

    [Fact]
    public async Task The_clock_follows_the_switched_tournament_while_the_other_keeps_counting()
    {
        var time = new ManualTime();
        using var clock = new ClockService(_context, null, time);
        Register(1);
        Register(2);
        _switch.SwitchTo(1);
        clock.Load([ClockTests.Level(1, 10)]);
        await clock.StartAsync();

        _switch.SwitchTo(2);
        // Tournament 2 has nothing loaded, so the clock shows no level and is not running.
        Assert.False(clock.IsRunning);
        Assert.Null(clock.CurrentLevel);

        // Two minutes pass for tournament 1 while tournament 2 is shown. Switching back finds its
        // clock still running with 10 − 2 = 8 minutes left.
        time.Advance(TimeSpan.FromMinutes(2));
        time.Tick();
        _switch.SwitchToNext();

        Assert.True(clock.IsRunning);
        Assert.Equal(TimeSpan.FromMinutes(8), clock.Remaining);
    }
}
