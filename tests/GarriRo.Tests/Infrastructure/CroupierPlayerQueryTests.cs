/*
 * Checks CroupierPlayerQuery.CanRebuy for a running rebuy tournament capped at two rebuys. An
 * eliminated player with one rebuy may rebuy, while a player still in play, or one already at the
 * cap, may not.
 */
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Infrastructure.Network;

namespace GarriRo.Tests.Infrastructure;

public class CroupierPlayerQueryTests
{
    [Fact]
    public void The_croupier_list_offers_a_rebuy_only_to_an_eliminated_player_under_the_cap()
    {
        var t = new Tournament { Format = TournamentFormat.Rebuy, Status = TournamentStatus.Running, MaxRebuys = 2 };

        Assert.True(CroupierPlayerQuery.CanRebuy(t, new TournamentPlayer { IsEliminated = true, RebuyCount = 1 }));
        Assert.False(CroupierPlayerQuery.CanRebuy(t, new TournamentPlayer { IsEliminated = false }));
        Assert.False(CroupierPlayerQuery.CanRebuy(t, new TournamentPlayer { IsEliminated = true, RebuyCount = 2 }));
    }
}
