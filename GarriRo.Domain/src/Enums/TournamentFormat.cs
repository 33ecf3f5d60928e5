/*
 * Each member after None holds one distinct bit, so formats combine with bitwise OR: Rebuy | Turbo
 * is 2 | 64 = 66.
 */
using System;

namespace GarriRo.Domain.Enums;

/// <summary>
/// Bit flags of the tournament format definitions.
/// </summary>
[Flags]
public enum TournamentFormat
{
    /// <summary>
    /// Zero, meaning no format bit is set.
    /// </summary>
    None = 0,
    Freezeout = 1 << 0,
    Rebuy = 1 << 1,
    ReEntry = 1 << 2,
    PKO = 1 << 3,
    SpaceKO = 1 << 4,
    FixedKO = 1 << 5,
    Turbo = 1 << 6,
    Hyper = 1 << 7,
    DeepStack = 1 << 8,
    Satellite = 1 << 9,
    SitAndGo = 1 << 10,
    Mystery = 1 << 11,
    Progressive = 1 << 12,
    RankedWithoutFinalTable = 1 << 13,
    Bubble = 1 << 14
}
