/*
 * Lists the outcomes of a croupier action; Success is first, so it is the enum's default value,
 * zero.
 */
namespace GarriRo.Infrastructure.Network.Companion;

public enum CroupierActionCode
{
    Success,
    NoActiveTournament,
    PlayerNotFound,
    AlreadyEliminated,
    SelfElimination,
    NotEligible,
    NoSeatAvailable,
    ValidationFailed,
    InternalError
}
