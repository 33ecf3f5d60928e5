/*
 * Summarises a blind schedule. Analyze walks the levels in input order. It gives each one a
 * big-blind growth ratio against the last non-break level and a heat band from the one-argument
 * Classify. Ratios with a real band are combined into a geometric mean, and the mean duration of
 * non-break levels is taken. The two-argument Classify then turns that pair into a structure kind.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

public sealed class BlindStructureAnalyzer : IBlindStructureAnalyzer
{
    public BlindStructureProfile Analyze(IReadOnlyList<BlindLevel>? levels)
    {
        if (levels is null || levels.Count == 0)
            return new BlindStructureProfile(
                BlindStructureKind.Unknown, 0d, 0d, 0, 0, new List<BlindLevelHeat>());

        var blindLevels = levels.Where(l => !l.IsBreak).ToList();
        var breakCount = levels.Count - blindLevels.Count;

        // Holds one entry per input level, breaks included, in input order, so it lines up with
        // the caller's list.
        var perLevelHeat = new List <BlindLevelHeat> (levels.Count);

        BlindLevel? previous = null;
        foreach (var level in levels)
        {
            if (level.IsBreak)
            {
                perLevelHeat.Add(new BlindLevelHeat(level.LevelNumber, 0d, HeatIntensity.None));
                continue;
            }

            // The first blind level, or one following a zero big blind, gets ratio 1 with
            // intensity None. This keeps it out of the mean. Breaks do not reset previous, so
            // growth is measured across a break.
            if (previous is null || previous.BigBlind == 0)
            {
                perLevelHeat.Add(new BlindLevelHeat(level.LevelNumber, 1d, HeatIntensity.None));
            }
            else
            {
                var ratio = (double)level.BigBlind / previous.BigBlind;
                perLevelHeat.Add(new BlindLevelHeat(level.LevelNumber, ratio, Classify(ratio)));
            }
            previous = level;
        }

        // Breaks are left out, so their durations never lower the average; with only breaks it
        // stays 0, which the kind rules treat as having no timing data.
        var averageMinutes = blindLevels.Count > 0
            ? blindLevels.Average(l => l.DurationMinutes)
            : 0d;

        // A level whose big blind is 0 after a nonzero one gets ratio 0 and band Cool; the
        // GrowthRatio > 0 test keeps it out, since Math.Log of 0 is negative infinity.
        var growthRatios = perLevelHeat
            .Where(h => h.Intensity != HeatIntensity.None && h.GrowthRatio > 0)
            .Select(h => h.GrowthRatio)
            .ToList();

        // Mean of logs, then Exp: ratios 2 and 1.5 give exp((ln 2 + ln 1.5) / 2) = √3 ≈ 1.73, and
        // no ratios give 1.
        var geometricMeanRatio = growthRatios.Count == 0
            ? 1d
            : Math.Exp(growthRatios.Average(Math.Log));

        var kind = Classify(averageMinutes, geometricMeanRatio);

        return new BlindStructureProfile(
            kind, averageMinutes, geometricMeanRatio, levels.Count, breakCount, perLevelHeat);
    }

    internal static HeatIntensity Classify(double ratio)
    {
        if (ratio < 1.3) return HeatIntensity.Cool;
        if (ratio < 1.6) return HeatIntensity.Mild;
        if (ratio < 2.0) return HeatIntensity.Warm;
        return HeatIntensity.Hot;
    }

    /// <summary>
    /// Hyper is tested first because any Hyper input also meets the Turbo rule; an average of 0
    /// skips every time test, so ratio alone decides, e.g. 0 minutes with ratio 1.75 gives Turbo.
    /// </summary>
    internal static BlindStructureKind Classify(double averageMinutes, double ratio)
    {
        if (averageMinutes > 0 && averageMinutes < 8 && ratio >= 1.8)
            return BlindStructureKind.Hyper;
        if ((averageMinutes > 0 && averageMinutes < 15) || ratio >= 1.7)
            return BlindStructureKind.Turbo;
        if (averageMinutes >= 25 && ratio <= 1.4)
            return BlindStructureKind.DeepStack;
        return BlindStructureKind.Standard;
    }
}
