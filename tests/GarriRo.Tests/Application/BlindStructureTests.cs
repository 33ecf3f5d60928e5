/*
 * Tests the blind structure analyzer and the coach built on it: growth and heat per level,
 * classification, stack depth, duration, payout and alerts. Levels come from two helpers, a
 * playing level with the small blind at half the big blind and a break with no blinds.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;

namespace GarriRo.Tests.Application;

public class BlindStructureTests
{
    private readonly TournamentCoach _coach = new(new BlindStructureAnalyzer());

    private static BlindLevel L(int n, int bigBlind, int minutes = 20, int? ante = null) =>
        new() { LevelNumber = n, SmallBlind = bigBlind / 2, BigBlind = bigBlind, Ante = ante, DurationMinutes = minutes };

    private static BlindLevel Break(int n, int minutes) => new() { LevelNumber = n, DurationMinutes = minutes, IsBreak = true };

    [Fact]
    public void The_analyzer_measures_growth_across_breaks_and_rates_each_jump()
    {
        var profile = new BlindStructureAnalyzer().Analyze([L(1, 100), Break(2, 15), L(3, 200), L(4, 260)]);

        // The break gets ratio 0 and level 3 is compared with level 1 across it: 200 / 100 = 2 is
        // Hot, then 260 / 200 = 1.3 is Mild.
        Assert.Equal(
            [(1d, HeatIntensity.None), (0d, HeatIntensity.None), (2d, HeatIntensity.Hot), (1.3d, HeatIntensity.Mild)],
            profile.LevelHeats.Select(h => (Math.Round(h.GrowthRatio, 6), h.Intensity)));
        // TotalLevels counts the break, while the average of 20 minutes comes from the three
        // playing levels only.
        Assert.Equal((4, 1, 20d), (profile.TotalLevels, profile.BreakCount, profile.AverageDurationMinutes));
        // Sqrt(2.6) is the geometric mean of the two real jumps, 2 × 1.3.
        Assert.Equal(Math.Sqrt(2.6), profile.AverageGrowthRatio, 9);
        Assert.Equal(BlindStructureKind.Standard, profile.Kind);
    }

    [Theory]
    [InlineData(5, 200, BlindStructureKind.Hyper)]
    [InlineData(8, 200, BlindStructureKind.Turbo)]      // short levels; Hyper needs under 8 minutes
    [InlineData(30, 180, BlindStructureKind.Turbo)]     // steep growth
    [InlineData(30, 140, BlindStructureKind.DeepStack)]
    public void A_structure_is_classified_by_level_length_and_growth(int minutes, int secondBigBlind, BlindStructureKind kind)
        => Assert.Equal(kind, new BlindStructureAnalyzer().Analyze([L(1, 100, minutes), L(2, secondBigBlind, minutes)]).Kind);

    [Fact]
    public void The_coach_follows_the_starting_stack_down_to_push_fold_and_times_the_tournament()
    {
        var levels = new[]
        {
            L(1, 100, ante: 100), L(2, 200), L(3, 300), Break(4, 15), L(5, 400),
            L(6, 600), L(7, 1000), L(8, 1200), L(9, 1600)
        };
        var insights = _coach.Analyze(new CoachAnalysisInput(10000, 60, levels, 3, 9));

        // The 10000 stack over the eight playing levels is 100, 50, 33, 25, about 17, 10, about 8
        // and about 6 big blinds, two levels per phase.
        Assert.Equal(
            [StackPhase.Early, StackPhase.Early, StackPhase.Middle, StackPhase.Middle,
             StackPhase.PushFold, StackPhase.PushFold, StackPhase.Critical, StackPhase.Critical],
            insights.StackEvolution.Select(p => p.Phase));
        // Up to level 8, the first under 10 BB: 7 x 20 + 15 break = 155 minutes, plus 60 for 50+ players.
        Assert.Equal(
            (TimeSpan.FromMinutes(172), TimeSpan.FromMinutes(215), TimeSpan.FromMinutes(279)),
            (insights.EstimatedDurationMin, insights.EstimatedDurationTypical, insights.EstimatedDurationMax));
        Assert.Equal([33m, 21m, 14m, 10m, 8m, 7m, 7m], insights.Payout.Percentages);
        Assert.Equal(BlindStructureKind.Standard, insights.Kind);
    }

    [Theory]
    [InlineData(9, 1)]
    [InlineData(555, 56)]
    public void The_suggested_payout_grows_with_the_field_and_sums_to_100(int players, int paid)
    {
        // 9 players pay one place and 555 pay 56, about a tenth of the field.
        var payout = _coach.Analyze(new CoachAnalysisInput(10000, players, [L(1, 100)], 1, 9)).Payout;

        Assert.Equal(paid, payout.PaidPlaces);
        Assert.Equal(paid, payout.Percentages.Count);
        Assert.Equal(100m, payout.Percentages.Sum());
    }

    [Fact]
    public void The_coach_flags_late_registration_missing_breaks_and_a_short_starting_stack()
    {
        int[] bigBlinds = [100, 150, 200, 300, 400, 500, 600, 800, 1000, 1200];
        // Ten 15-minute levels with no break; a 2000 starting stack is only 20 big blinds at the
        // first level.
        var levels = bigBlinds.Select((bb, i) => L(i + 1, bb, 15, ante: bb)).ToArray();

        var early = _coach.Analyze(new CoachAnalysisInput(2000, 30, levels, 1, 9));
        Assert.Equal(["Late reg très court", "Aucune pause map", "Stack de départ serré"], early.Alerts.Select(a => a.Code));

        // Only the late registration argument changes: 1 raises the very short alert, 6 the long
        // one.
        var late = _coach.Analyze(new CoachAnalysisInput(2000, 30, levels, 6, 9));
        Assert.Contains(late.Alerts, a => a.Code == "Late reg long");
    }

    [Fact]
    public void An_empty_structure_gives_a_single_error_and_no_estimate()
    {
        // Null levels give one Error alert instead of an exception, with an Unknown kind, zero
        // duration and no paid places.
        var insights = _coach.Analyze(new CoachAnalysisInput(10000, 0, null!, 2, 9));

        var alert = Assert.Single(insights.Alerts);
        Assert.Equal(AlertSeverity.Error, alert.Severity);
        Assert.Equal((BlindStructureKind.Unknown, TimeSpan.Zero, 0), (insights.Kind, insights.EstimatedDurationTypical, insights.Payout.PaidPlaces));
    }
}
