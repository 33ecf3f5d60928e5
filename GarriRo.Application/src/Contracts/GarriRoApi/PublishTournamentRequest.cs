using System.Text.Json;

namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// Tournament payload used to publish a tournament or update a published one.
/// </summary>
public sealed record PublishTournamentRequest(
    string                   Name,
    string                   Description,
    string                   StartAt,
    string                   BuyInAmount,
    string                   BuyInFees,
    int                      StartingStack,
    int                      MaxPlayers,
    string                   Format,
    bool                     LateRegEnabled,
    int?                     LateRegUntilLevel,
    int?                     LocalTournamentId,
    JsonElement?             BlindsSummary    = null,
    bool?                    ShowPlayers      = null,
    string?                  PlayersDisplayMode = null,
    IReadOnlyList<LocalPlayerRecord>? LocalPlayers = null,
    JsonElement?             PrizeStructure   = null,
    string?                  Audience         = null,
    string?                  SeasonId         = null);
