/*
 * Holds a list of published tournaments together with its Limit and Offset paging values.
 */
using System.Collections.Generic;

namespace GarriRo.Application.Contracts.GarriRoApi;

public sealed record PublishedTournamentListResponse(
    IReadOnlyList<PublishedTournament> Tournaments,
    int Limit,
    int Offset);
