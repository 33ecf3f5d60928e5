using GarriRo.Domain.Enums;

namespace GarriRo.Presentation.Views;

/// <summary>
/// Helpers séparés de TournamentService pour rendre le code testable sans
/// dépendre du repo Tournament concret et de l'update de Player.
/// </summary>
internal static class TournamentServiceHelpers
{
    /// <summary>
    /// Initial bounty for a brand-new tournament by format.
    /// Returns 1.00 for bounty and bubble formats, 0 otherwise.
    /// </summary>
    public static decimal ComputeInitialBountyForFormat(TournamentFormat f)
    {
        // Bounty formats
        if (f.HasFlag(TournamentFormat.PKO) ||
            f.HasFlag(TournamentFormat.Mystery))
        {
            // Flags are tested with HasFlag, so a combined value such as PKO together with Bubble
            // still gets 1.
            return 1m;
        }
        // Bubble on its own also starts at 1. Any format with none of these flags gets 0.
        if (f.HasFlag(TournamentFormat.Bubble))
        {
            return 1m;
        }
        return 0m;
    }
}
