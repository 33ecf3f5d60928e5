using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using System.Collections.Generic;

namespace GarriRo.Application.Services;

/// <summary>
/// The Statistics panel's figures «как есть»: the saved data and the settled computed results.
/// Where a value the raw data does not settle is missing, the record holds <c>null</c> rather than
/// inventing a number.
/// </summary>
public sealed record TournamentFigures(
    int TournamentId,
    string TournamentName,
    TournamentStatus Status,
    TournamentHeadcount Headcount,
    int OpenTables,
    int SeatedPlayers,
    decimal? PrizePool,
    int? AverageStack,
    ClockReading Clock,
    ProgressionState ProgressionState,
    IReadOnlyList<ProgressionPoint> Progression)
{
    /// <summary>
    /// The average stack re-read in the current blinds: how deep the average stack plays
    /// right now. <c>null</c> when there is no average stack, no clock, or no big blind above zero.
    /// </summary>
    public int? AverageStackInBigBlinds =>
        AverageStack is { } avg && Clock is { BigBlind: > 0 } c
            ? avg / c.BigBlind
            : null;

    /// <summary>The clock's level number; <c>null</c> when there is no clock.</summary>
    public int? Level => Clock?.LevelNumber;

    /// <summary>The blind pair of the clock (with the ante when set); <c>null</c> when there is no clock.</summary>
    public string? Blinds => Clock is null ? null : TournamentStatisticsCalculator.FormatBlinds(Clock);
}
