/*
 * Maps a license tier, trial flag, cloud plan and optional add-ons to an Entitlements object by
 * joining feature arrays from three static lookup tables. For() first works out the effective tier
 * and cloud, then adds any add-on features. The player cap comes from MaxPlayersFor, using the
 * same effective tier.
 */
namespace GarriRo.Application.Licensing;

/// Table de vérité de l'étagement des fonctionnalités : la cascade Offre de base ->
/// extension Cloud -> add-ons, pure et sans I/O.
/// Bases : Particulier (<= 20 joueurs), Club (<= 500, +AiCoach/PwaPlayer/PwaDealer/
/// LocalNetworkSync/Integrations), Casino (illimité, idem +MultiTournament/MultiFlight).
/// Extensions Cloud : aucune (None), Club (présence), Pro (présence, sauvegarde cloud,
/// live/multichannel, inscriptions payantes). En essai : Casino, sans cloud ni add-on.
public static class EntitlementMatrix
{
    public const int ParticulierMaxPlayers = 20;
    public const int ClubMaxPlayers = 500;
    // Illimité pour le Casino.
    public const int CasinoMaxPlayers = int.MaxValue;

    /// <summary>
    /// Any tier other than Club or Casino falls back to the 20-player Particulier cap.
    /// </summary>
    public static int MaxPlayersFor(LicenseTier tier) => tier switch
    {
        LicenseTier.Club => ClubMaxPlayers,
        LicenseTier.Casino => CasinoMaxPlayers,
        _ => ParticulierMaxPlayers
    };

    private static readonly IReadOnlyDictionary<LicenseTier, Feature[]> TierBase =
        new Dictionary<LicenseTier, Feature[]>
        {
            [LicenseTier.Particulier] = Array.Empty<Feature>(),
            [LicenseTier.Club] =
            [
                Feature.AiCoach,
                Feature.PwaPlayer, Feature.PwaDealer, Feature.LocalNetworkSync,
                Feature.Integrations
            ],
            [LicenseTier.Casino] =
            [
                Feature.MultiTournament, Feature.MultiFlight, Feature.AiCoach,
                Feature.PwaPlayer, Feature.PwaDealer, Feature.LocalNetworkSync,
                Feature.Integrations
            ]
        };

    /// <summary>
    /// Only MultiEvents has an effect here. For() looks add-ons up with TryGetValue, so an add-on
    /// with no entry adds nothing.
    /// </summary>
    private static readonly IReadOnlyDictionary<AddOn, Feature[]> AddOnEffects =
        new Dictionary<AddOn, Feature[]>
        {
            [AddOn.MultiEvents] = [Feature.MultiTournament, Feature.MultiFlight]
        };

    private static readonly IReadOnlyDictionary<CloudPlan, Feature[]> CloudByPlan =
        new Dictionary<CloudPlan, Feature[]>
        {
            [CloudPlan.None] = Array.Empty<Feature>(),
            [CloudPlan.Club] = [Feature.CloudClubPresence],
            [CloudPlan.Pro] =
            [
                Feature.CloudClubPresence, Feature.CloudBackup,
                Feature.CloudLiveMultichannel, Feature.CloudPaidRegistrations
            ]
        };

    public static Entitlements For(
        LicenseTier tier,
        bool isTrial,
        CloudPlan cloud,
        IEnumerable<AddOn>? addOns = null)
    {
        // A trial overrides the requested tier and cloud. For example, (Club, trial, Pro) yields
        // the Casino features with CloudPlan.None and no cloud features, and the loop below skips
        // add-ons.
        var effectiveTier = isTrial ? LicenseTier.Casino : tier;
        var effectiveCloud = isTrial ? CloudPlan.None : cloud;

        // Concat can produce duplicates, such as MultiTournament from both the Casino base and the
        // MultiEvents add-on; the HashSet inside Entitlements merges them. These indexers need an
        // entry for every effective tier and plan, or they throw KeyNotFoundException.
        var features = TierBase[effectiveTier].Concat(CloudByPlan[effectiveCloud]);
        if (!isTrial && addOns != null)
        {
            foreach (var addOn in addOns)
            {
                if (AddOnEffects.TryGetValue(addOn, out var added))
                    features = features.Concat(added);
            }
        }

        // IsTrial is passed on as given, so callers can tell a trial Casino from a paid one.
        return new Entitlements(
            effectiveTier,
            isTrial,
            effectiveCloud,
            MaxPlayersFor(effectiveTier),
            features);
    }
}
