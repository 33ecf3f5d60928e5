/*
 * Input for creating a club structure; unlike ClubStructure, its Settings is a typed
 * ClubStructureSettings.
 */
namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record CreateClubStructureRequest(
    string Slug,
    string Name,
    string Kind,
    ClubStructureSettings Settings);
