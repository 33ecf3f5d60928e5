/*
 * Checks the automatic blind generator only through what it returns: levels built from a name, a
 * level count, the first small and big blinds, an optional ante, a level length in minutes and a
 * growth ratio, plus the ArgumentException family it throws for bad input.
 */
using GarriRo.Application.Services;
using GarriRo.Domain.Enums;
using GarriRo.Domain.Helpers;

namespace GarriRo.Tests.Application;

public class BlindServiceTests
{
    private readonly BlindGeneratorService _generator = new();

    [Fact]
    public void Generated_levels_grow_by_the_ratio_in_poker_friendly_values()
    {
        var template = _generator.GenerateAutomaticTemplate("Turbo", 6, 25, 50, 50, 12, 1.5);

        Assert.Equal("Turbo", template.Name);
        // From a 50 big blind at ratio 1.5 the expected steps are 75, 100, 150, 200 and 300, and
        // the ante given as 50 stays equal to the big blind at every level.
        Assert.Equal([50, 75, 100, 150, 200, 300], template.Levels.Select(l => l.BigBlind));
        Assert.Equal([25, 50, 50, 75, 100, 150], template.Levels.Select(l => l.SmallBlind));
        Assert.Equal([50, 75, 100, 150, 200, 300], template.Levels.Select(l => l.Ante!.Value));
        // The first level is skipped because it holds the big blind exactly as passed in.
        Assert.All(template.Levels.Skip(1), l => Assert.Equal(l.BigBlind, PokerFriendlyValues.RoundToPokerValue(l.BigBlind)));
        Assert.Equal([(1, 12), (6, 12)], new[] { template.Levels[0], template.Levels[5] }.Select(l => (l.LevelNumber, l.DurationMinutes)));
    }

    [Fact]
    public void Past_the_largest_friendly_value_the_big_blind_rounds_up_to_thousands()
    {
        var template = _generator.GenerateAutomaticTemplate("Deep", 3, 100000, 200000, null, 30, 1.5);

        Assert.Equal([200000, 300000, 450000], template.Levels.Select(l => l.BigBlind));
        Assert.All(template.Levels, l => Assert.Null(l.Ante));
    }

    [Theory]
    [InlineData(0, 25, 50, 20, 1.5)]    // no level
    [InlineData(5, 50, 50, 20, 1.5)]    // big blind not above the small blind
    [InlineData(5, 25, 50, 0, 1.5)]     // no duration
    [InlineData(5, 25, 50, 20, 1.0)]    // no growth
    public void Invalid_generator_inputs_are_refused(int levels, int smallBlind, int bigBlind, int minutes, double ratio)
        => Assert.ThrowsAny<ArgumentException>(() => _generator.GenerateAutomaticTemplate("x", levels, smallBlind, bigBlind, null, minutes, ratio));

    [Fact]
    public void A_small_ratio_still_grows_to_the_next_friendly_value()
    {
        var template = _generator.GenerateAutomaticTemplate("Slow", 2, 50, 100, null, 20, 1.2);

        // 100 × 1.2 is 120; the range only demands a value above the previous 100 and no higher
        // than 150.
        Assert.InRange(template.Levels[1].BigBlind, 101, 150);
    }
}
