/*
 * One page of club structures together with the Limit and Offset paging values.
 */
namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record ClubStructureListResponse(
    IReadOnlyList<ClubStructure> Structures,
    int Limit,
    int Offset);
