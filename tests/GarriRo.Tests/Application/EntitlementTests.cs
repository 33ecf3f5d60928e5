/*
 * Checks how EntitlementMatrix.For turns a licence tier, a trial flag, a cloud plan and add-ons
 * into a player cap and a feature set. It also checks how EntitlementResolver handles the debug
 * bypass and maps server labels onto tiers and add-ons. The matrix cases fix each tier's cap, what
 * a tier grants alone, and how a plan and add-ons widen it. The resolver cases cover trimming,
 * unknown labels and null.
 */
using GarriRo.Application.Licensing;

namespace GarriRo.Tests.Application;

public class EntitlementTests
{
    [Fact]
    public void Each_tier_has_its_player_cap_and_features()
    {
        // Particulier grants no features and caps a tournament at exactly 20 players: 20 passes
        // and 21 is refused.
        var particulier = EntitlementMatrix.For(LicenseTier.Particulier, false, CloudPlan.None);
        Assert.Empty(particulier.Features);
        Assert.True(particulier.AllowsPlayerCount(20));
        Assert.False(particulier.AllowsPlayerCount(21));
        Assert.False(particulier.CanStartLocalServer);

        var club = EntitlementMatrix.For(LicenseTier.Club, false, CloudPlan.None);
        Assert.Equal(500, club.MaxPlayersPerTournament);
        Assert.True(club.CanStartLocalServer);
        Assert.False(club.CanUseMultiTournament);

        var casino = EntitlementMatrix.For(LicenseTier.Casino, false, CloudPlan.None);
        // Casino accepts int.MaxValue, so no player count is too large for it.
        Assert.True(casino.AllowsPlayerCount(int.MaxValue));
        Assert.True(casino.CanUseMultiFlight);
    }

    [Fact]
    public void Cloud_plans_and_add_ons_add_features_to_the_tier()
    {
        // Pro and MultiEvents (passed twice) add multi-tournament, multi-flight, cloud backup and
        // paid registrations, while Club's 500-player cap is unchanged.
        var club = EntitlementMatrix.For(LicenseTier.Club, false, CloudPlan.Pro, [AddOn.MultiEvents, AddOn.MultiEvents]);

        Assert.True(club.CanUseMultiTournament && club.CanUseMultiFlight);
        Assert.True(club.CanUseCloudBackup && club.CanUsePaidRegistrations);
        Assert.Equal(500, club.MaxPlayersPerTournament);
        // This fixes the whole feature set for Club plus Pro plus MultiEvents, so any change to
        // these grants changes the number.
        Assert.Equal(11, club.Features.Count);
    }

    [Fact]
    public void A_trial_is_casino_without_cloud_whatever_was_bought()
    {
        // A trial overrides what was bought. The result is Casino with CloudPlan.None and IsTrial
        // set, so cloud club features are off while Casino features such as multi-tournament are
        // on.
        var trial = EntitlementMatrix.For(LicenseTier.Particulier, true, CloudPlan.Pro, [AddOn.MultiEvents]);

        Assert.Equal((LicenseTier.Casino, CloudPlan.None, true), (trial.Tier, trial.Cloud, trial.IsTrial));
        Assert.False(trial.CanUseCloudClubFeatures);
        Assert.True(trial.CanUseMultiTournament);
    }

    [Fact]
    public void The_debug_bypass_serves_full_casino_without_reading_the_licence()
    {
        // A null licence shows that the bypass returns before it reads the licence.
        var entitlements = EntitlementResolver.Resolve(license: null!, debugBypass: true);

        Assert.Equal((LicenseTier.Casino, false, CloudPlan.None), (entitlements.Tier, entitlements.IsTrial, entitlements.Cloud));
    }

    /// <summary>
    /// Labels are trimmed before they are matched. An unknown label or null falls back to
    /// Particulier instead of failing.
    /// </summary>
    [Theory]
    [InlineData(" PTNRTIER ", LicenseTier.Casino)]
    [InlineData("gold", LicenseTier.Particulier)]
    [InlineData(null, LicenseTier.Particulier)]
    public void Server_tier_labels_map_to_a_tier_and_unknown_ones_fall_back(string? label, LicenseTier tier)
        => Assert.Equal(tier, EntitlementResolver.ParseTier(label));

    /// <summary>
    /// Null and the unrecognised label are skipped, and the remaining labels give MultiEvents just
    /// once.
    /// </summary>
    [Fact]
    public void Server_add_on_labels_give_each_add_on_once_and_skip_unknown_ones()
        => Assert.Equal([AddOn.MultiEvents], EntitlementResolver.ParseAddOns(["EATIER", " multi-events", null!, "karaoke"]));
}
