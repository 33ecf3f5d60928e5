/*
 * Builds a deterministic coaching report for a poker tournament from its blind levels, starting
 * stack, expected players and late registration level. Analyze gets the structure profile from the
 * injected analyzer and turns the starting stack into a big-blind curve. That curve feeds both the
 * duration estimate and the alerts. Payouts depend only on the expected player count. The final
 * insights combine the profile, the expected duration and the payout suggestion. The helpers are
 * static and share no state; the instance holds only the analyzer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarriRo.Application.Interfaces;
using GarriRo.Domain.Entities;

namespace GarriRo.Application.Services;

/// <summary>
/// Conseil déterministe à partir du blind studio (structure + métriques) — pas d’IA externe.
/// </summary>
public sealed class TournamentCoach : ITournamentCoach
{
    /// <summary>
    /// Supplies the structure kind, per-level heat, break count and the average duration and growth
    /// figures read by the alerts and insights.
    /// </summary>
    private readonly IBlindStructureAnalyzer _blindAnalyzer;

    public TournamentCoach(IBlindStructureAnalyzer blindAnalyzer)
    {
        _blindAnalyzer = blindAnalyzer;
    }

    public TournamentCoachInsights Analyze(CoachAnalysisInput input)
    {
        // A null input throws, but null Levels becomes an empty list, so every later step still
        // runs and the empty-structure cases take over.
        if (input is null) throw new ArgumentNullException(nameof(input));

        var levels = input.Levels ?? Array.Empty<BlindLevel>();
        var profile = _blindAnalyzer.Analyze(levels);
        // Built before the duration and alerts because both read this curve.
        var stackCurve = BuildStackEvolution(input, levels);
        var (aggressiveDuration, suggestedDuration, conservativeDuration) = EstimateTournamentDuration(input, levels, stackCurve);
        var payouts = SuggestPayouts(input.ExpectedPlayers);
        var alerts = BuildAlerts(input, levels, profile, stackCurve);
        var insights = BuildInsights(input, profile, suggestedDuration, payouts);

        return new TournamentCoachInsights(
            profile.Kind,
            aggressiveDuration,
            suggestedDuration,
            conservativeDuration,
            payouts,
            stackCurve,
            alerts,
            insights);
    }

    /// <summary>
    /// Measures the unchanged starting stack against each level's big blind, as if no chips were
    /// won or lost.
    /// </summary>
    private static IReadOnlyList<StackEvolutionPoint> BuildStackEvolution(
        CoachAnalysisInput input,
        IReadOnlyList<BlindLevel> levels)
    {
        var list = new List<StackEvolutionPoint>();
        foreach (var lvl in levels)
        {
            // Breaks and levels with a big blind of zero or less are skipped, which avoids
            // dividing by zero, so the curve can have fewer points than levels.
            if (lvl.IsBreak || lvl.BigBlind <= 0)
                continue;
            // Example: a 20000 stack with a 400 big blind gives 50 BB, which is Early; with a 2500
            // big blind it gives 8 BB, which is Critical.
            var stackInBigBlinds = (double)input.StartingStack / lvl.BigBlind;
            list.Add(new StackEvolutionPoint(lvl.LevelNumber, lvl.BigBlind, stackInBigBlinds, ClassifyStackPhase(stackInBigBlinds)));
        }

        return list;
    }

    /// <summary>
    /// Stacks profonds (&gt; ~50 BB) : phase early / fort de stack.
    /// Milieu : ~20–50 BB. Push-fold : ~10–20 BB. Critique : &lt; ~10 BB.
    /// </summary>
    internal static StackPhase ClassifyStackPhase(double stackInBigBlinds) => stackInBigBlinds switch
    {
        >= 50 => StackPhase.Early,
        >= 20 => StackPhase.Middle,
        >= 10 => StackPhase.PushFold,
        _ => StackPhase.Critical
    };

    /// <summary>
    /// Returns the aggressive, expected and conservative estimates in that order, all zero for an
    /// empty structure.
    /// </summary>
    private static (TimeSpan Aggressive, TimeSpan Expected, TimeSpan Conservative) EstimateTournamentDuration(
        CoachAnalysisInput input,
        IReadOnlyList<BlindLevel> levels,
        IReadOnlyList<StackEvolutionPoint> stackCurve)
    {
        if (levels.Count == 0)
            return (TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero);

        // Picks the first level where the stack falls below 10 BB, or the last level's number
        // (break or not) when the stack never gets that short.
        var criticalLevel = stackCurve
            .Where(s => s.Phase == StackPhase.Critical)
            .Select(s => s.LevelNumber)
            .DefaultIfEmpty(levels.Last().LevelNumber)
            .First();

        // Break durations count too, as long as their level number is at or below the critical
        // level.
        var structuredMinutes = levels.Where(l => l.LevelNumber <= criticalLevel).Sum(l => l.DurationMinutes);
        var finalTableBuffer = input.ExpectedPlayers >= 50 ? 60 : 30; // marge « ladder + final table »
        var total = TimeSpan.FromMinutes(structuredMinutes + finalTableBuffer);
        // The casts truncate to whole minutes: 237 minutes gives 189 (from 189.6) aggressive and
        // 308 (from 308.1) conservative.
        var aggressiveTotal = TimeSpan.FromMinutes((int)((structuredMinutes + finalTableBuffer) * 0.8));
        var conservativeTotal = TimeSpan.FromMinutes((int)((structuredMinutes + finalTableBuffer) * 1.3));
        return (aggressiveTotal, total, conservativeTotal);
    }

    internal static PayoutSuggestion SuggestPayouts(int expectedPlayers)
    {
        // Zero or negative attendance yields no paid places and an empty percentage list.
        if (expectedPlayers <= 0)
        {
            return new PayoutSuggestion(0, Array.Empty<decimal>(), "Aucun joueur attendu.");
        }

        int paid;
        string rationale;
        if (expectedPlayers <= 9)
        {
            paid = 1;
            rationale = "Petit field : première place seule (standard orienté pour 2–9 joueurs).";
        }
        else if (expectedPlayers <= 18)
        {
            paid = 2;
            rationale = "Field moyen : preuve simple sur 2 places (heads-up final).";
        }
        else if (expectedPlayers <= 27)
        {
            paid = 3;
            rationale = "Petit tournoi : top 3 (pattern WPT/PokerStars classique en zone 20–30).";
        }
        else if (expectedPlayers <= 49)
        {
            paid = 5;
            rationale = "Tournée locale : top 5 — repères PokerStars (20 joueurs) et R=30 WPT (finales).";
        }
        else if (expectedPlayers <= 99)
        {
            // Rounded half away from zero: 50 players pay 6, 99 players pay 12 (11.88).
            paid = (int)Math.Round(expectedPlayers * 0.12, MidpointRounding.AwayFromZero);
            rationale = "Implicite 12% du field (recette back-test €10k KO) : entre Run It Once 11% et EPT 10%.";
        }
        else if (expectedPlayers <= 199)
        {
            // 150 players give 16.5, which rounds to 17 paid.
            paid = (int)Math.Round(expectedPlayers * 0.11, MidpointRounding.AwayFromZero);
            rationale = "Field intermédiaire : 11% repère Run It Once (15,4% pour 175).";
        }
        else
        {
            // 200 players pay 20; above that it stays 10% of the field.
            paid = (int)Math.Round(expectedPlayers * 0.10, MidpointRounding.AwayFromZero);
            rationale = "Grand field EPT : 10% repère (EPT Barcelona : 555/5300 ≈ 10,4%).";
        }

        return new PayoutSuggestion(paid, SuggestPayoutPercents(paid), rationale);
    }

    /// <summary>
    /// Returns percentages of the prize pool, first place first, that sum to 100 for any positive
    /// count.
    /// </summary>
    private static IReadOnlyList<decimal> SuggestPayoutPercents(int paidPlaces)
    {
        if (paidPlaces <= 0) return Array.Empty<decimal>();
        if (paidPlaces == 1) return new[] { 100m };

        // Each fixed table for 2 to 9 places already sums to exactly 100.
        if (paidPlaces == 2) return new[] { 65m, 35m };
        if (paidPlaces == 3) return new[] { 50m, 30m, 20m };
        if (paidPlaces == 4) return new[] { 42m, 26m, 18m, 14m };
        if (paidPlaces == 5) return new[] { 38m, 24m, 17m, 12m, 9m };
        if (paidPlaces == 6) return new[] { 35m, 22m, 15m, 11m, 9m, 8m };
        if (paidPlaces == 7) return new[] { 33m, 21m, 14m, 10m, 8m, 7m, 7m };
        if (paidPlaces == 8) return new[] { 31m, 20m, 14m, 10m, 8m, 7m, 6m, 4m };
        if (paidPlaces == 9) return new[] { 30m, 19m, 13m, 10m, 8m, 7m, 5m, 4m, 4m };

        // 10+ places : 30/18/12/9 en tête, puis le reste réparti de façon linéairement décroissante.
        var champion = 30m;
        var top2 = 18m;
        // The first four places take 69, leaving 31 for the tail. With 10 places the 6 tail places
        // get weights 6 down to 1 over a triangle of 21, so place 5 gets about 8.86 and place 10
        // about 1.48.
        var tailPlaces = paidPlaces - 4;
        var tailTotal = 100m - champion - top2 - 12m - 9m;
        // Integer division is exact here, since n(n+1) is always even.
        var triangle = tailPlaces * (tailPlaces + 1) / 2;

        var pcts = new System.Collections.Generic.List<decimal> { champion, top2, 12m, 9m };
        for (int i = 1; i <= tailPlaces; i++)
        {
            var factor = tailPlaces - i + 1;
            var value = tailTotal * factor / triangle;
            pcts.Add(Math.Round(value, 2));
        }

        // Ajuste la dernière place pour garantir la somme exactement à 100
        var sum = pcts.Sum();
        // Rounding each share to two decimals can leave the sum a few hundredths off 100, so the
        // last place absorbs the difference.
        pcts[^1] += 100m - sum;
        return pcts;
    }

    private static IReadOnlyList<CoachAlert> BuildAlerts(
        CoachAnalysisInput input,
        IReadOnlyList<BlindLevel> levels,
        BlindStructureProfile profile,
        IReadOnlyList<StackEvolutionPoint> stackCurve)
    {
        var alerts = new List<CoachAlert>();
        // An empty structure returns only this error and skips every other check.
        if (levels.Count == 0)
        {
            alerts.Add(new CoachAlert(AlertSeverity.Error, "Structure vide", "Ajoutez des niveaux avant de valider la structure."));
            return alerts;
        }

        var hotLevels = profile.LevelHeats.Where(h => h.Intensity == HeatIntensity.Hot).ToList();
        if (hotLevels.Count > 0)
        {
            // At most five hot levels are named, each with its growth ratio to one decimal.
            var labels = string.Join(", ", hotLevels.Take(5).Select(h => $"N{h.LevelNumber} ({h.GrowthRatio:0.#}×)"));
            alerts.Add(new CoachAlert(
                AlertSeverity.Warning,
                "Paliers « chauds »",
                $"Saut de blinde important aux niveaux : {labels} (voir carte de chaleur ci-dessous)."));
        }

        var activeLevels = levels.Count(l => !l.IsBreak);
        if (activeLevels > 0)
        {
            // The ratio uses only non-break levels: late reg ending at level 2 of 20 gives 0.10
            // (too short), and level 12 of 20 gives 0.60 (too long).
            var lateRatio = (double)input.LateRegUntilLevel / activeLevels;
            if (lateRatio < 0.15)
            {
                alerts.Add(new CoachAlert(
                    AlertSeverity.Warning,
                    "Late reg très court",
                    $"Fin de late at niveau {input.LateRegUntilLevel} ({lateRatio:P0} du tournoi) : peu de temps pour réentrer après skips du premier palier."));
            }
            else if (lateRatio > 0.5)
            {
                alerts.Add(new CoachAlert(
                    AlertSeverity.Warning,
                    "Late reg long",
                    $"Fin de late at niveau {input.LateRegUntilLevel} ({lateRatio:P0}) : temps de jeu réel plus faible ou prévoir plusieurs rounds."));
            }
        }

        // This is null only when every level is a break.
        var firstActiveLevel = levels.FirstOrDefault(l => !l.IsBreak);
        if (firstActiveLevel is null)
        {
            alerts.Add(new CoachAlert(AlertSeverity.Info, "Pas de blind actif", "Ajoutez un premier niveau qui n’est pas une pause."));
        }
        else if (firstActiveLevel.LevelNumber > activeLevels * 0.4 && activeLevels >= 10)
        {
            alerts.Add(new CoachAlert(
                AlertSeverity.Info,
                "Starting blinds très hauts",
                $"Premier palier actif au niveau {firstActiveLevel.LevelNumber} : beaucoup de temps en early ; vérifier que c’est voulu (bounty, deep ladder)."));
        }

        // Break durations are included in this total; the alert relies on the profile's break
        // count rather than the IsBreak flags.
        var totalMinutes = levels.Sum(l => l.DurationMinutes);
        if (profile.BreakCount == 0 && totalMinutes > 120)
        {
            alerts.Add(new CoachAlert(
                AlertSeverity.Warning,
                "Aucune pause map",
                $"Durée ligne hors pauses : ~{totalMinutes} min — ajoutez des breaks synchronisés pour réduire la fatigue jurisprudence TDA/WSOP (min toutes 1–2 h)."));
        }

        // The first curve point is the first non-break level with a positive big blind, which is
        // not necessarily level 1.
        var start = stackCurve.FirstOrDefault();
        if (start is not null && start.StartingStackInBB < 30)
        {
            alerts.Add(new CoachAlert(
                AlertSeverity.Warning,
                "Stack de départ serré",
                $"Stack de départ {start.StartingStackInBB:0.#} BB avec les blinds ouvertes du niveau 1 : beaucoup de spots push-fold en early."));
        }

        return alerts;
    }

    private static IReadOnlyList<CoachInsight> BuildInsights(
        CoachAnalysisInput input,
        BlindStructureProfile profile,
        TimeSpan suggestedDuration,
        PayoutSuggestion payouts)
    {
        var insights = new List<CoachInsight>();

        // Any kind not listed is labelled as unqualified.
        var structureLabel = profile.Kind switch
        {
            BlindStructureKind.Hyper => "hyper-turbo",
            BlindStructureKind.Turbo => "turbo",
            BlindStructureKind.Standard => "standard",
            BlindStructureKind.DeepStack => "deep-stack long",
            _ => "non qualifiée"
        };
        insights.Add(new CoachInsight(
            "Classification de la structure",
            $"{structureLabel} — moyenne {profile.AverageDurationMinutes:0.#} min par palier, facteur de croissance moyen {profile.AverageGrowthRatio:0.##}×."));

        // The text uses only the Hours and Minutes components: 4h10 prints as "~4h10" with a range
        // of 3h–6h.
        insights.Add(new CoachInsight(
            "Durée estimée du tournoi",
            $"~{suggestedDuration.Hours}h{suggestedDuration.Minutes:D2} pour {input.ExpectedPlayers} joueurs jusqu’au push-fold (marge finale table + late). Intervalle : {suggestedDuration.Hours - 1}h–{suggestedDuration.Hours + 2}h selon blockages et altercations."));

        // Only the paid-place count and rationale are shown here; the percentages travel in the
        // payout suggestion itself.
        insights.Add(new CoachInsight(
            "Paiements suggérés",
            $"{payouts.PaidPlaces} places — {payouts.Rationale}"));

        return insights;
    }
}
