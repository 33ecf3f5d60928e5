/*
 * Checks how TournamentResultsCalculator.Compute ranks players from their eliminations and pays
 * prizes and bounties. It also checks how PointsAwardService.Award writes finishing positions and
 * points onto a points tournament's players. The helpers build entries and timed eliminations from
 * one start time, with a shared counter giving each elimination its own id. Award changes the
 * entries in place, so the results case runs it first and then passes the same eliminations to
 * Compute. Refusals are checked through the exception's localization key and arguments.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Tests.Application;

public class ResultsTests
{
    private static readonly DateTime T0 = new(2025, 3, 1, 20, 0, 0);
    /// <summary>
    /// Static and only ever incremented, so elimination ids stay distinct across tests; no
    /// assertion uses their values.
    /// </summary>
    private static int _eliminationId;

    private static TournamentPlayer Entry(int playerId, bool eliminated = false, int rebuys = 0, decimal bounty = 0m,
        RegistrationStatus status = RegistrationStatus.Confirmed) =>
        new() { PlayerId = playerId, IsEliminated = eliminated, RebuyCount = rebuys, CurrentBounty = bounty, RegistrationStatus = status };

    /// <summary>
    /// minute is an offset from T0, so the order of eliminations in time follows the minute
    /// argument.
    /// </summary>
    private static Elimination Out(int playerId, int minute, int? by = null, decimal cash = 0m) =>
        new() { Id = ++_eliminationId, EliminatedPlayerId = playerId, EliminatorPlayerId = by, CashAwarded = cash, Timestamp = T0.AddMinutes(minute) };

    /// <summary>
    /// Passes an empty third collection and names each player P followed by the id.
    /// </summary>
    private static TournamentResults Compute(Tournament t, params Elimination[] eliminations) =>
        TournamentResultsCalculator.Compute(t, eliminations, [], id => $"P{id}");

    /// <summary>
    /// A 1000-point pool paid to three absolute places; the tests below expect 500, 300 and 200.
    /// </summary>
    private static Tournament PointsTournament(params TournamentPlayer[] players) => new()
    {
        RewardType = RewardType.Points, PointsPool = 1000, PaidPlacesType = PaidPlaceTypes.Absolute, PaidPlacesValue = 3,
        TournamentPlayers = players
    };

    [Fact]
    public void Places_follow_each_players_last_elimination_and_the_pool_is_paid_to_the_top_places()
    {
        var t = new Tournament
        {
            BuyInAmount = 100m, BuyInFees = 10m, PaidPlacesType = PaidPlaceTypes.Absolute, PaidPlacesValue = 2,
            TournamentPlayers = [Entry(1), Entry(2, true), Entry(3, true, rebuys: 1), Entry(4, true), Entry(5, status: RegistrationStatus.Pending)]
        };

        // Player 3 busted first, rebought, and went out again after player 4.
        var results = Compute(t, Out(3, 0), Out(4, 10), Out(3, 20), Out(2, 30));

        // One confirmed player is left standing, so the tournament is over. Pending entry 5 does
        // not appear in the results.
        Assert.True(results.IsOver);
        // The pool is 5 × 100 (four entries and one rebuy) = 500, paid 325 and 175. Paid is buy-in
        // plus fee per entry, so player 3 paid 220. Player 3 is third because their last
        // elimination came after player 4's.
        Assert.Equal(
            [(1, 1, 325m, 110m), (2, 2, 175m, 110m), (3, 3, 0m, 220m), (4, 4, 0m, 110m)],
            results.Players.Select(p => (p.PlayerId, p.Place!.Value, p.Prize, p.Paid)));
    }

    [Fact]
    public void A_lone_registered_player_is_never_crowned()
    {
        // A single confirmed player has no one left to beat.
        var results = Compute(new Tournament { BuyInAmount = 10m, TournamentPlayers = [Entry(1)] });

        Assert.False(results.IsOver);
        Assert.Null(Assert.Single(results.Players).Place);
    }

    [Fact]
    public void In_a_knockout_the_eliminator_gets_the_heads_and_the_winner_keeps_his_own()
    {
        var t = new Tournament
        {
            Format = TournamentFormat.PKO, BuyInAmount = 100m, BountySharePercent = 50m,
            PaidPlacesType = PaidPlaceTypes.Absolute, PaidPlacesValue = 1,
            TournamentPlayers = [Entry(1, bounty: 100m), Entry(2, true, bounty: 50m), Entry(3, true, bounty: 50m)]
        };

        // Player 1 knocks out both others, earning 25 in cash each time.
        var results = Compute(t, Out(3, 5, by: 1, cash: 25m), Out(2, 9, by: 1, cash: 25m));

        var winner = results.Players[0];
        // The prize of 150 is the 300 in buy-ins less the 50 % bounty share. The 50 in bounty cash
        // is the two payouts, the winner keeps their own 100 bounty, and Won adds up to 300.
        Assert.Equal((150m, 50m, 100m, 300m), (winner.Prize, winner.BountyCash, winner.OwnBounty, winner.Won));
        // Knocked-out players end with no bounty of their own and none on their heads.
        Assert.All(results.Players.Skip(1), p => Assert.Equal(0m, p.OwnBounty + p.HeadBounty));
        // All 150 of bounty money is paid, 50 in cash plus the winner's 100, so nothing is left in
        // play or unclaimed.
        Assert.Equal((0m, 0m, 150m), (results.BountiesInPlay, results.BountiesUnclaimed, results.BountiesPaid));
    }

    [Fact]
    public void A_finished_points_tournament_shows_the_points_each_player_earned()
    {
        var t = PointsTournament(Entry(1), Entry(2, true), Entry(3, true));
        Elimination[] eliminations = [Out(3, 1), Out(2, 2)];
        // Award writes positions and points onto the entries; the tournament is then marked
        // finished before Compute reads it.
        PointsAwardService.Award(t, eliminations);
        t.Status = TournamentStatus.Finished;

        var results = Compute(t, eliminations);

        // Player 3 went out first, so players 1, 2 and 3 get 500, 300 and 200, and player 1 is the
        // top scorer.
        Assert.Equal([500, 300, 200], results.Players.Select(p => p.Points));
        Assert.Equal(1, results.TopScorer?.PlayerId);
    }

    [Fact]
    public void Points_are_awarded_by_final_position_and_unpaid_places_get_zero()
    {
        var t = PointsTournament(Entry(1), Entry(2, true), Entry(3, true), Entry(4, true));

        // Eliminations in the order 4, 3, 2 leave player 1 as the one survivor.
        var awarded = PointsAwardService.Award(t, [Out(4, 1), Out(3, 2), Out(2, 3)]);

        // Three matches the three paid places. Player 4 is fourth, outside them, and still gets a
        // position but 0 points.
        Assert.Equal(3, awarded);
        Assert.Equal(
            [(1, 500), (2, 300), (3, 200), (4, 0)],
            t.TournamentPlayers.Select(p => (p.FinishPosition!.Value, p.PointsEarned)));
    }

    [Fact]
    public void Money_and_unranked_formats_award_no_points()
    {
        var money = new Tournament { TournamentPlayers = [Entry(1), Entry(2, true)] };
        // A money tournament returns 0 and leaves finish positions unset.
        Assert.Equal(0, PointsAwardService.Award(money, [Out(2, 1)]));
        Assert.Null(money.TournamentPlayers.First().FinishPosition);

        var unranked = PointsTournament(Entry(1), Entry(2, true));
        unranked.Format = TournamentFormat.RankedWithoutFinalTable;
        // The RankedWithoutFinalTable format awards nothing, even with a points pool.
        Assert.Equal(0, PointsAwardService.Award(unranked, [Out(2, 1)]));
    }

    [Fact]
    public void Points_are_refused_until_the_standings_are_final_and_consistent()
    {
        // Runs Award, expects the refusal, and returns the exception's LocalizationKey.
        string Refusal(Tournament t, params Elimination[] e) =>
            Assert.Throws<PointsFinalizationException>(() => PointsAwardService.Award(t, e)).LocalizationKey;

        // A tournament with no entries at all.
        Assert.Equal(Localization.PointsFinalization_NoPlayers, Refusal(PointsTournament()));
        // Two players are still in with no eliminations; the exception carries the survivor count,
        // 2, as its first argument.
        var twoAlive = Assert.Throws<PointsFinalizationException>(() => PointsAwardService.Award(PointsTournament(Entry(1), Entry(2)), []));
        Assert.Equal((Localization.PointsFinalization_NotSingleSurvivor, 2), (twoAlive.LocalizationKey, (int)twoAlive.Arguments[0]));
        // An eliminated entry with no matching elimination is refused with the missing-identity
        // key, and so are two entries sharing player id 2.
        Assert.Equal(Localization.PointsFinalization_MissingPlayerIdentity, Refusal(PointsTournament(Entry(1), Entry(2, true))));
        Assert.Equal(Localization.PointsFinalization_MissingPlayerIdentity, Refusal(PointsTournament(Entry(1), Entry(2, true), Entry(2, true)), Out(2, 1)));
    }
}
