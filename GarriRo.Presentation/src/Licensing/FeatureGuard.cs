using GarriRo.Application.Licensing;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Licensing;

/// <summary>
/// Gating de l'IHM : mapping <see cref="Feature"/> → palier minimal, libellés de verrou,
/// et interception des actions réservées.
/// </summary>
/// <remarks>
/// Le palier exigé est retourné par <see cref="RequiredTier"/> et affiché via
/// <see cref="TierDisplayName"/>.
/// </remarks>
public static class FeatureGuard
{
    /// <summary>Palier minimal exigé pour une fonction (miroir de lecture du catalogue).</summary>
    public static LicenseTier RequiredTier(Feature feature) => feature switch
    {
        Feature.MultiTournament or Feature.MultiFlight => LicenseTier.Casino,
        Feature.AiCoach or Feature.PwaPlayer or Feature.PwaDealer or
        Feature.LocalNetworkSync or Feature.Integrations =>
            LicenseTier.Club,
        _ => LicenseTier.Casino
    };

    /// <summary>Libellé public du palier (état [VERROUILLÉ]).</summary>
    public static string TierDisplayName(LicenseTier tier) => tier switch
    {
        LicenseTier.Club => LocalizationProxy.Instance.T("gating.tier.club"),
        LicenseTier.Casino => LocalizationProxy.Instance.T("gating.tier.casino"),
        _ => LocalizationProxy.Instance.T("gating.tier.particulier")
    };

    /// <summary>Libellé du badge de verrou : « [VERROUILLÉ] — palier X ».</summary>
    public static string LockBadge(Feature feature)
        => LocalizationProxy.Instance.T("gating.locked.badge", TierDisplayName(RequiredTier(feature)));

    /// <summary>Indique si la fonction est exploitable avec la licence courante.</summary>
    public static bool Require(IEntitlementService? entitlements, Feature feature)
    {
        // A null entitlement service counts as not entitled and always shows the upsell.
        if (entitlements is not null && entitlements.Has(feature))
            return true;

        ShowUpsell(feature);
        return false;
    }

    /// <summary>
    /// Page d'achat à ouvrir lorsque l'utilisateur déclenche une fonction verrouillée.
    /// Branchée par l'amorçage d'application ; null = pas de canal (on reste sur le message).
    /// </summary>
    public static Action? OpenPurchasePage { get; set; }

    /// <summary>Message explicatif ; propose l'achat si une page d'achat est câblée.</summary>
    public static void ShowUpsell(Feature feature)
    {
        var tierName = TierDisplayName(RequiredTier(feature));
        var locked = LocalizationProxy.Instance;
        // The multi-event features share a dedicated message without the tier name.
        var isMulti = feature is Feature.MultiTournament or Feature.MultiFlight;
        var title = isMulti
            ? locked.T("gating.upsell.multievents.title")
            : locked.T("gating.upsell.title", tierName);
        var body = isMulti
            ? locked.T("gating.upsell.multievents.body")
            : locked.T("gating.upsell.body", tierName);

        // With a purchase channel wired, the user is asked; the page opens only on a yes answer.
        if (OpenPurchasePage is not null)
        {
            if (Views.GarriRoDialog.ShowQuestion(body, title))
            {
                // A failure opening the page is swallowed; the dialog already informed the user.
                try { OpenPurchasePage(); } catch { /* info uniquement */ }
            }
            return;
        }

        Views.GarriRoDialog.ShowInfo(body, title);
    }
}
