using System.Globalization;
using System.Text.Json;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Points a finishing position earns under the club point scheme (<c>PointScheme.Type</c> and
/// <c>PointScheme.Params</c> of the club API), as edited in PointSchemeDialog.
/// </summary>
/// <remarks>
/// Schemes and their parameters (camelCase JSON, as PointSchemeDialog writes them):
/// <list type="bullet">
/// <item><c>linear</c> <c>{ maxPoints, cutoffPosition }</c>: first place gets maxPoints, each place
/// after it one equal step less, and the cutoff place is the last one paid:
/// <c>round(maxPoints × (cutoff − position + 1) / cutoff)</c>; 0 past the cutoff.</item>
/// <item><c>fixed</c> <c>{ points: [p1, p2, …] }</c>: the list entry of the position; 0 past the list.</item>
/// <item><c>proportional</c> <c>{ basePoints, multiplier }</c>: <c>basePoints + multiplier × (players − position + 1)</c>,
/// so first place gets <c>basePoints + multiplier × players</c> (the dialog's preview) and last
/// place <c>basePoints + multiplier</c>.</item>
/// <item><c>custom</c> <c>{ formula }</c>: an NCalc expression over <c>position</c>, <c>players</c>
/// (also <c>totalPlayers</c>), <c>buyIn</c> and <c>prizePool</c>, rounded half away from zero.</item>
/// </list>
/// Positions outside 1…players, unknown schemes, missing or invalid parameters and formulas that
/// fail give 0; results are never negative.
/// </remarks>
public static class PointsCalculator
{
    public const string Linear = "linear";
    public const string Fixed = "fixed";
    public const string Proportional = "proportional";
    public const string Custom = "custom";

    public static int Calculate(string scheme, JsonElement parameters, int position, int total, decimal buyIn, decimal prizePool)
    {
        if (position < 1 || total < 1 || position > total) return 0;

        var points = (scheme ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            Linear => LinearPoints(parameters, position),
            Fixed => FixedPoints(parameters, position),
            Proportional => ProportionalPoints(parameters, position, total),
            Custom => CustomPoints(parameters, position, total, buyIn, prizePool),
            _ => 0d,
        };

        if (double.IsNaN(points) || points <= 0) return 0;
        if (points >= int.MaxValue) return int.MaxValue;
        return (int)Math.Round(points, MidpointRounding.AwayFromZero);
    }

    private static double LinearPoints(JsonElement p, int position)
    {
        var max = ReadNumber(p, "maxPoints");
        var cutoff = ReadNumber(p, "cutoffPosition");
        if (max is not > 0 || cutoff is not >= 1) return 0;
        var lastPaid = Math.Floor(cutoff.Value);
        if (position > lastPaid) return 0;
        return max.Value * (lastPaid - position + 1) / lastPaid;
    }

    private static double FixedPoints(JsonElement p, int position)
    {
        if (p.ValueKind != JsonValueKind.Object || !p.TryGetProperty("points", out var list)
            || list.ValueKind != JsonValueKind.Array || position > list.GetArrayLength())
            return 0;
        var entry = list[position - 1];
        return entry.ValueKind == JsonValueKind.Number && entry.TryGetDouble(out var v) ? v : 0;
    }

    private static double ProportionalPoints(JsonElement p, int position, int total)
    {
        var basePoints = ReadNumber(p, "basePoints") ?? 0;
        var multiplier = ReadNumber(p, "multiplier") ?? 0;
        return basePoints + multiplier * (total - position + 1);
    }

    private static double CustomPoints(JsonElement p, int position, int total, decimal buyIn, decimal prizePool)
    {
        if (p.ValueKind != JsonValueKind.Object || !p.TryGetProperty("formula", out var f)
            || f.ValueKind != JsonValueKind.String)
            return 0;
        var formula = f.GetString();
        if (string.IsNullOrWhiteSpace(formula)) return 0;

        try
        {
            var expression = new NCalc.Expression(formula);
            expression.Parameters["position"] = (double)position;
            expression.Parameters["players"] = (double)total;
            expression.Parameters["totalPlayers"] = (double)total;
            expression.Parameters["buyIn"] = (double)buyIn;
            expression.Parameters["prizePool"] = (double)prizePool;
            var result = expression.Evaluate();
            return result switch
            {
                null => 0,
                bool b => b ? 1 : 0,
                IConvertible c => c.ToDouble(CultureInfo.InvariantCulture),
                _ => 0,
            };
        }
        catch (Exception)
        {
            // A broken formula scores nothing rather than stopping the publication.
            return 0;
        }
    }

    /// <summary>A number property of the params object; strings holding a number are accepted too.</summary>
    private static double? ReadNumber(JsonElement p, string name)
    {
        if (p.ValueKind != JsonValueKind.Object || !p.TryGetProperty(name, out var el)) return null;
        return el.ValueKind switch
        {
            JsonValueKind.Number when el.TryGetDouble(out var d) => d,
            JsonValueKind.String when double.TryParse(el.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var s) => s,
            _ => null,
        };
    }
}
