/*
 * The tests wire real ClockService, ActiveTournamentContext, HandHistoryRecorder and
 * EmbeddedWebServer instances together through PwaClockBridge and PwaBroadcasters, then drive the
 * clock or the notifier and watch the outcome. History goes to JSON files in a temporary folder,
 * one per tournament id, and pushes go out over SignalR hubs to a HubConnection client on
 * 127.0.0.1. Results can arrive after the triggering call returns, so they are awaited with a
 * timeout or polled.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Infrastructure.Network;
using Microsoft.AspNetCore.SignalR.Client;

namespace GarriRo.Tests.Infrastructure;

/// <summary>
/// The events the clock and the player notifier raise reach the hand history and the phones.
/// </summary>
public class PwaJoinsTests
{
    [Fact]
    public void A_level_change_and_a_break_are_written_to_the_active_tournaments_history()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // The active tournament's id (7) selects which history the bridge writes to.
            var ctx = new ActiveTournamentContext();
            ctx.SetActive(new Tournament { Id = 7 });
            var clock = new ClockService(ctx);
            // Level 3 is a break, so moving onto it must record BreakStarted instead of
            // LevelChanged.
            clock.Load([new BlindLevel { LevelNumber = 1, SmallBlind = 50, BigBlind = 100, DurationMinutes = 20 },
                        new BlindLevel { LevelNumber = 2, SmallBlind = 100, BigBlind = 200, DurationMinutes = 20 },
                        new BlindLevel { LevelNumber = 3, DurationMinutes = 10, IsBreak = true }]);
            var history = new HandHistoryRecorder(folder);
            // The web server is never started here, because only the history path is under test.
            using var bridge = new PwaClockBridge(clock, ctx, new PwaBroadcasters(new EmbeddedWebServer()), history);
            bridge.Start();

            // These are two steps: 1 to 2 gives LevelChanged with level 2, then 2 to 3 gives
            // BreakStarted with level 3.
            clock.GoToNextLevel();
            clock.GoToNextLevel();

            IReadOnlyList<HandHistoryEvent> timeline = [];
            // Events may be written after GoToNextLevel returns, so the timeline is polled for up
            // to five seconds until both appear.
            Assert.True(SpinWait.SpinUntil(() => (timeline = history.GetTimelineAsync(7).Result).Count == 2, 5000));
            Assert.Equal([(HandHistoryEventTypes.LevelChanged, (int?)2), (HandHistoryEventTypes.BreakStarted, 3)],
                timeline.Select(e => (e.Type, e.Level)));
        }
        finally { Directory.Delete(folder, true); }
    }

    [Fact]
    public async Task A_change_of_players_is_pushed_to_the_dealer_phones()
    {
        var port = LoopbackHttpServer.FreePort();
        await using var server = new EmbeddedWebServer(new EmbeddedWebServerOptions { Port = port });
        var notifier = new PlayerStateNotifier();
        // Building the broadcasters with the notifier is what connects player-state changes to the
        // dealer hub; the instance itself is not used again.
        _ = new PwaBroadcasters(server, notifier);
        await server.StartAsync();
        await using var phone = new HubConnectionBuilder().WithUrl($"http://127.0.0.1:{port}/hubs/dealer").Build();
        var received = new TaskCompletionSource<(int, string)>();
        // The handler is registered before StartAsync, so the message cannot arrive with no
        // handler in place.
        phone.On<int, string>("playersChanged", (id, kind) => received.TrySetResult((id, kind)));
        await phone.StartAsync();

        // The change kind travels as its enum name, so Rebuy arrives as the string "Rebuy".
        notifier.NotifyPlayersChanged(4, PlayerStateChangeKind.Rebuy);

        // The ten-second limit turns a missing push into a test failure instead of a hang.
        Assert.Equal((4, "Rebuy"), await received.Task.WaitAsync(TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public async Task A_level_change_notice_gives_the_blinds_of_the_level_before()
    {
        var port = LoopbackHttpServer.FreePort();
        await using var server = new EmbeddedWebServer(new EmbeddedWebServerOptions { Port = port });
        await server.StartAsync();
        var ctx = new ActiveTournamentContext();
        ctx.SetActive(new Tournament { Id = 7 });
        using var clock = new ClockService(ctx);
        clock.Load([new BlindLevel { LevelNumber = 1, SmallBlind = 50, BigBlind = 100, DurationMinutes = 20 },
                    new BlindLevel { LevelNumber = 2, SmallBlind = 100, BigBlind = 200, DurationMinutes = 20 },
                    new BlindLevel { LevelNumber = 3, SmallBlind = 200, BigBlind = 400, DurationMinutes = 20 }]);
        // This bridge is built without a history recorder.
        using var bridge = new PwaClockBridge(clock, ctx, new PwaBroadcasters(server));
        bridge.Start();
        await using var phone = new HubConnectionBuilder().WithUrl($"http://127.0.0.1:{port}/hubs/tournament").Build();
        var received = new TaskCompletionSource<string>();
        // The Notification message carries three strings, and only the middle one, the body, is
        // checked.
        phone.On<string, string, string>("Notification", (_, body, _) => received.TrySetResult(body));
        await phone.StartAsync();
        // Joining tournament 7, the active one, is what makes this client receive its notices.
        await phone.InvokeAsync("JoinTournament", 7);

        // Moving from level 1 to level 2 gives new blinds "100/200" and previous blinds 50 and
        // 100.
        clock.GoToNextLevel();

        Assert.Equal(Strings.TournamentNewBlindsFormat("100/200") + Strings.TournamentPreviousBlindsFormat(50, 100),
            await received.Task.WaitAsync(TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public async Task An_unreadable_history_file_is_kept_when_an_event_comes_in()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var file = Path.Combine(folder, "7.json");
            // The file is cut off mid-object, so it cannot be parsed as JSON.
            File.WriteAllText(file, "[{\"TournamentId\": 7,");

            // RecordAsync must complete without throwing even though the existing history is
            // unreadable.
            await new HandHistoryRecorder(folder).RecordAsync(new HandHistoryEvent { TournamentId = 7, Type = HandHistoryEventTypes.LevelChanged });

            // The broken file is left exactly as it was, not replaced by a new history holding
            // only this event.
            Assert.Equal("[{\"TournamentId\": 7,", File.ReadAllText(file));
        }
        finally { Directory.Delete(folder, true); }
    }
}
