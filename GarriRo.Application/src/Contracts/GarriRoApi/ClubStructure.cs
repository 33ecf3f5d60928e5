/*
 * Immutable club structure record; Settings stays raw JSON, so this type does not fix the shape of
 * the settings.
 */
using System.Text.Json;

namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record ClubStructure(
    string Id,
    string ClubId,
    string Slug,
    string Name,
    string Kind,
    JsonElement Settings,
    DateTimeOffset CreatedAt,
    DateTimeOffset UpdatedAt);
