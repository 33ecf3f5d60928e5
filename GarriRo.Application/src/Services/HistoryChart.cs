namespace GarriRo.Application.Services;

using System.Globalization;

/// <summary>
/// Conversão pura do output de <c>IReportService.GetMonthlyRevenueAsync</c> em pontos
/// de uma tabela-gráfico: cada mês vira uma barra com rótulo curto,
/// rótulo longo (tooltip) e altura proporcional ao pico da série. Sem UI, sem DI —
/// testável direto. A View só renderiza a lista já pronta.
/// </summary>
public static class HistoryChart
{
    /// <summary>Classifica a série em estado de exibição.</summary>
    public static HistoryChartState StateOf(int periods) => periods switch
    {
        <= 0 => HistoryChartState.NoData,
        1 => HistoryChartState.SingleMonth,
        _ => HistoryChartState.Series,
    };

    /// <summary>
    /// Pontos do gráfico a partir de uma série <c>(Year, Month, Value)</c>.
    /// Entradas com mês fora de 1–12 ou ano fora de 1–9999 são descartadas (lixo). Ordena
    /// cronologicamente. Altura relativa ao pico; série só de zero → todas 0
    /// (evita divisão por zero). <paramref name="culture"/> obrigatório (sem default).
    /// </summary>
    public static IReadOnlyList<HistoryPoint> Points(
        IEnumerable<(int Year, int Month, decimal Value)> values,
        CultureInfo culture)
    {
        ArgumentNullException.ThrowIfNull(culture);

        // A null sequence is treated as empty, giving an empty result rather than an exception.
        var ordered = (values ?? Enumerable.Empty<(int, int, decimal)>())
            .Where(v => v.Month is >= 1 and <= 12 && v.Year is >= 1 and <= 9999)
            .OrderBy(v => v.Year)
            .ThenBy(v => v.Month)
            .ToList();

        // Only positive values count toward the peak; with none, the peak is 0 and every bar gets
        // height 0, which avoids dividing by zero.
        decimal peak = ordered.Select(v => v.Value).Where(value => value > 0).DefaultIfEmpty(0m).Max();

        // Example: values 50, 200 and -10 give a peak of 200 and heights 25, 100 and 0; negative
        // values keep their Value but draw no bar.
        return ordered.Select(v => new HistoryPoint(
            Year: v.Year,
            Month: v.Month,
            ShortLabel: Label(v.Year, v.Month, culture, "MMM"),
            LongLabel: Label(v.Year, v.Month, culture, "MMMM yyyy"),
            Value: v.Value,
            HeightPercent: peak > 0 && v.Value > 0 ? (double)(v.Value / peak) * 100.0 : 0.0)).ToList();
    }

    /// <summary>
    /// Year and month were already filtered to valid ranges, so building the DateTime cannot throw;
    /// month names follow the given culture.
    /// </summary>
    private static string Label(int year, int month, CultureInfo culture, string format)
        => new DateTime(year, month, 1).ToString(format, culture);
}

/// <summary>
/// Valor puro (immutable, equality por valor) para uma barra do gráfico — ex.:
/// (2026, 1) = janeiro/2026. <see cref="HistoryChart.Points"/> calcula
/// <paramref name="HeightPercent"/> a partir da série.
/// </summary>
public sealed record HistoryPoint(
    int Year,
    int Month,
    string ShortLabel,
    string LongLabel,
    decimal Value,
    double HeightPercent);
