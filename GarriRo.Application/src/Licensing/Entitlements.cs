/*
 * Holds one immutable snapshot of what a license allows: tier, trial flag, cloud plan, player cap
 * and a set of features. The constructor copies the features into a HashSet, which removes
 * duplicates. Every CanUse property and Has() read that set. CanStartLocalServer is true when any
 * of the three local-server features is present.
 */
using GarriRo.Application.Services;

namespace GarriRo.Application.Licensing;

public sealed class Entitlements
{
    public LicenseTier Tier { get; }
    public bool IsTrial { get; }
    public CloudPlan Cloud { get; }
    public int MaxPlayersPerTournament { get; }

    public Entitlements(
        LicenseTier tier,
        bool isTrial,
        CloudPlan cloud,
        int maxPlayersPerTournament,
        IEnumerable<Feature> features)
    {
        Tier = tier;
        IsTrial = isTrial;
        Cloud = cloud;
        MaxPlayersPerTournament = maxPlayersPerTournament;
        _features = new HashSet<Feature>(features);
    }

    private readonly HashSet<Feature> _features;

    public bool Has(Feature feature) => _features.Contains(feature);
    public IReadOnlyCollection<Feature> Features => _features;

    public bool CanUseMultiTournament => Has(Feature.MultiTournament);
    public bool CanUseMultiFlight => Has(Feature.MultiFlight);
    public bool CanUseAiCoach => Has(Feature.AiCoach);
    public bool CanUsePwaPlayer => Has(Feature.PwaPlayer);
    public bool CanUsePwaDealer => Has(Feature.PwaDealer);
    public bool CanUseLocalNetworkSync => Has(Feature.LocalNetworkSync);
    public bool CanUseIntegrations => Has(Feature.Integrations);

    /// Vrai si au moins une fonctionnalite servie par le serveur local est ouverte.
    public bool CanStartLocalServer =>
        CanUsePwaPlayer || CanUsePwaDealer || CanUseLocalNetworkSync;

    public bool CanUseCloudClubFeatures => Has(Feature.CloudClubPresence);
    public bool CanUseCloudBackup => Has(Feature.CloudBackup);
    public bool CanUseLiveAndMultichannel => Has(Feature.CloudLiveMultichannel);
    public bool CanUsePaidRegistrations => Has(Feature.CloudPaidRegistrations);

    /// <summary>
    /// A count equal to the cap passes. With the Particulier cap of 20, a count of 20 is allowed
    /// and 21 is refused. With the Casino cap of int.MaxValue, every count passes.
    /// </summary>
    public bool AllowsPlayerCount(int playerCount) => playerCount <= MaxPlayersPerTournament;
}
