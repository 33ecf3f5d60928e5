/*
 * Three leaderboard time spans, valued 0 to 2 by declaration order.
 */
namespace GarriRo.Domain.Enums;
public enum LeaderboardPeriod { CurrentSeason, Rolling12Months, AllTime }
