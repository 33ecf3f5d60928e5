using System;

namespace GarriRo.Application.Services;

/// <summary>
/// One point of the player progression for the statistics graph: a player going out, in
/// order of elimination. <see cref="Remaining"/> is the number of players still in contention
/// <em>after</em> that elimination.
/// Meaningful only when the progression is <see cref="ProgressionState.Available"/>.
/// </summary>
public sealed record ProgressionPoint(
    int EliminationNumber,
    DateTime TimestampUtc,
    int Remaining);
