/*
 * Checks StatisticsService.ToStats, which combines one player record with that player's entries,
 * found in a lookup keyed by player id.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Tests.Application;

public class PlayerStatsTests
{
    [Fact]
    public void Played_wins_and_itm_come_from_the_players_entries()
    {
        var entries = new[]
        {
            new TournamentPlayer { PlayerId = 7, FinishPosition = 1, WinningsCredited = 300m },
            new TournamentPlayer { PlayerId = 7, FinishPosition = 4, WinningsCredited = 50m },
            new TournamentPlayer { PlayerId = 7, FinishPosition = 9 },
            new TournamentPlayer { PlayerId = 7 },
            new TournamentPlayer { PlayerId = 8, FinishPosition = 1, WinningsCredited = 500m },
        }.ToLookup(tp => tp.PlayerId);

        // All four of player 7's entries count as played, including the one with no finish
        // position. Player 8's win is not counted.
        var stats = StatisticsService.ToStats(new Player { Id = 7, TotalBuyInsPaid = 400m, TotalWinnings = 350m }, entries);

        Assert.Equal(4, stats.TournamentsPlayed);
        Assert.Equal(1, stats.Wins);
        // 50 % is 2 of 4 entries in the money; the buy-in total below comes from the player
        // record.
        Assert.Equal(50d, stats.ItmPercent);
        Assert.Equal(400m, stats.TotalBuyIns);
        // Player 9 has no entries, and the in-the-money share is 0 instead of a division by zero.
        Assert.Equal(0d, StatisticsService.ToStats(new Player { Id = 9 }, entries).ItmPercent);
    }
}
