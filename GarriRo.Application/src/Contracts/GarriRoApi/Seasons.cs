/*
 * Season API contracts: a season record with its tournament count, a list wrapper, and create and
 * update requests. Both requests carry dates as strings, and every update member defaults to null.
 */
using System;
using System.Collections.Generic;

namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record Season(
    string Id,
    string ClubId,
    string Slug,
    string Name,
    string? Description,
    DateTimeOffset StartsAt,
    DateTimeOffset EndsAt,
    string Status,
    DateTimeOffset CreatedAt,
    DateTimeOffset UpdatedAt,
    int TournamentsCount);

public sealed record SeasonListResponse(IReadOnlyList<Season> Seasons);

public sealed record CreateSeasonRequest(
    string Slug,
    string Name,
    string? Description,
    string StartsAt,
    string EndsAt);

public sealed record UpdateSeasonRequest(
    string? Name = null,
    string? Description = null,
    string? StartsAt = null,
    string? EndsAt = null,
    string? Status = null);
