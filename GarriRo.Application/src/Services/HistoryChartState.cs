namespace GarriRo.Application.Services;

/// <summary>
/// Chart data states of none, one month or a series; NoData is the default.
/// </summary>
public enum HistoryChartState
{
    NoData,
    SingleMonth,
    Series,
}
