/*
 * A self-registration is created from a request. Its tournament-player entry is then validated or
 * rejected by id, and open tournaments can be listed.
 */
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

public interface IRegistrationService
{
    Task<SelfRegistrationResult> CreateSelfRegistrationAsync(SelfRegistrationRequest request, CancellationToken ct = default);
    Task ValidateAsync(int tournamentPlayerId, CancellationToken ct = default);
    Task RejectAsync(int tournamentPlayerId, CancellationToken ct = default);
    Task<IReadOnlyList<OpenTournament>> GetOpenTournamentsAsync(CancellationToken ct = default);
}
