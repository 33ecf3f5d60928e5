using GarriRo.Domain.Entities;
using GarriRo.Domain.Helpers;

namespace GarriRo.Application.Services;

/// <summary>
/// Builds a blind structure whose big blind grows by a ratio each level, rounded to poker-friendly
/// values; the small blind and the ante keep their starting proportion to the big blind.
/// </summary>
public class BlindGeneratorService
{
    public BlindTemplate GenerateAutomaticTemplate(
        string name,
        int levelsCount,
        int smallBlind,
        int bigBlind,
        int? ante,
        int durationMinutes,
        double ratio)
    {
        if (levelsCount < 1) throw new ArgumentOutOfRangeException(nameof(levelsCount));
        if (smallBlind <= 0 || bigBlind <= smallBlind)
            throw new ArgumentException("The big blind must be greater than a positive small blind.", nameof(bigBlind));
        if (durationMinutes <= 0) throw new ArgumentOutOfRangeException(nameof(durationMinutes));
        if (ratio <= 1) throw new ArgumentOutOfRangeException(nameof(ratio), "The ratio must be greater than 1.");

        var smallShare = (double)smallBlind / bigBlind;
        var anteShare = ante is > 0 ? (double)ante.Value / bigBlind : 0d;
        var template = new BlindTemplate { Name = name };
        int sb = smallBlind, bb = bigBlind;
        int? levelAnte = ante;
        for (int n = 1; n <= levelsCount; n++)
        {
            if (n > 1)
            {
                var previous = bb;
                var target = (int)Math.Round(bb * ratio);
                bb = PokerFriendlyValues.RoundToPokerValue(target);
                // A small ratio can round back to the same value: aim higher until the next friendly value.
                while (bb <= previous && target < 300_000)
                {
                    target += Math.Max(1, target / 10);
                    bb = PokerFriendlyValues.RoundToPokerValue(target);
                }
                // Past the largest friendly value the table stops growing; round up to thousands instead.
                if (bb <= previous) bb = (int)Math.Ceiling(previous * ratio / 1000d) * 1000;
                sb = PokerFriendlyValues.RoundToPokerValue((int)Math.Round(bb * smallShare));
                if (sb >= bb) sb = bb / 2;
                levelAnte = ante is > 0 ? PokerFriendlyValues.RoundToPokerValue((int)Math.Round(bb * anteShare)) : ante;
            }

            template.Levels.Add(new BlindLevel
            {
                LevelNumber = n,
                SmallBlind = sb,
                BigBlind = bb,
                Ante = levelAnte,
                DurationMinutes = durationMinutes,
            });
        }
        return template;
    }
}
