/*
 * Declares the display records for statistics: ranking rows, top-player bars with a width
 * percentage and label, and monthly totals.
 */
using GarriRo.Application.Interfaces;

namespace GarriRo.Presentation.ViewModels;

public record RankingRow(int Rank, int PlayerId, string PlayerName, int Points, int TournamentsPlayed, int Wins, int BestFinish);
public record TopPlayerBar(int PlayerId, string PlayerName, double Value, double WidthPercent, string Label);
public record MonthlyRow(string Month, int Tournaments, int Registrations, decimal PrizePool);
