/*
 * Immutable row of display values for one schedule level, including a break flag.
 */
namespace GarriRo.Presentation.ViewModels;
public sealed record LevelScheduleRow(
    int Number,
    bool IsBreak,
    string Blinds,
    string Ante,
    int DurationMinutes,
    LevelScheduleState State);
