namespace GarriRo.Application.Contracts.GarriRoApi;

/// <summary>
/// Club details as exchanged with the administration API.
/// </summary>
public sealed record ClubInfo(
    string                Id,
    string                Name,
    string                Slug,
    string                Plan,
    string?               Email,
    string                Status,
    string?               Notes,
    bool                  OnlineRegistrationsEnabled,
    DateTimeOffset        CreatedAt,
    DateTimeOffset        UpdatedAt);
