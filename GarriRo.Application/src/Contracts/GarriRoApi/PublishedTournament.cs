using System;
using System.Text.Json;

namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// One entry of the poker-clock-api GET /tournaments response.
/// </summary>
public sealed record PublishedTournament(
    string Id,
    string ClubId,
    string Name,
    string Description,
    DateTimeOffset StartAt,
    string BuyInAmount,
    string BuyInFees,
    int StartingStack,
    int MaxPlayers,
    string Format,
    bool LateRegEnabled,
    int? LateRegUntilLevel,
    int? LocalTournamentId,
    string Status,
    JsonElement? BlindsSummary,
    bool ShowPlayers,
    string PlayersDisplayMode,
    JsonElement? LocalPlayers,
    JsonElement? PrizeStructure,
    string Audience,
    string? SeasonId,
    string PublishedByLicense,
    DateTimeOffset PublishedAt,
    DateTimeOffset UpdatedAt,
    int PendingCount,
    int ConfirmedCount);
