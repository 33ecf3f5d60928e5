using GarriRo.Domain.Entities;

namespace GarriRo.Application.Interfaces;

/// <summary>
/// Read-only view of a tournament's players and envelope bounties, kept apart from the write-side
/// service.
/// </summary>
public interface ITournamentRosterReader
{
    /// <summary>
    /// Returns a read-only list, so callers cannot add or remove roster entries through it.
    /// </summary>
    Task<IReadOnlyList<TournamentPlayer>> GetRosterAsync(int tournamentId, CancellationToken ct = default);

    // Sealed/envelope bounty in palio nel torneo (colonna `Bounty` tavolo DB). La UI le dà un nome
    // cosmetico "#N" per torneo e riconcilia il riscatto; reinserite solo se riscattate (e non annullate).
    // Default Empty per i mock di test e le implementazioni che non leggono la colonna.
    Task<IReadOnlyList<MysteryBounty>> GetMysteryEnvelopesAsync(int tournamentId, CancellationToken ct = default)
        => Task.FromResult<IReadOnlyList<MysteryBounty>>(Array.Empty<MysteryBounty>());
}
