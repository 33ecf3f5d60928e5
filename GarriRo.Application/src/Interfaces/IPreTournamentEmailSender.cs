/*
 * Records a per-tournament tally of pre-tournament email sends, listing failed players with their
 * address and error message.
 */
namespace GarriRo.Application.Interfaces;

public sealed record PreTournamentEmailFailure(
    int PlayerId,
    string PlayerName,
    string Email,
    string ErrorMessage);

public sealed record PreTournamentEmailReport(
    int TournamentId,
    int RecipientsTotal,
    int Sent,
    int SkippedNoEmail,
    int Failed,
    IReadOnlyList<PreTournamentEmailFailure> Failures);
