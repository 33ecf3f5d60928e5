using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Licensing;

/// Pont licence -> Entitlements.
/// En mode debug le tier Casino complet est servi tel quel, sans cloud.
/// En essai (local ou tier serveur "trial") : Casino en essai.
/// Sinon la base vient de ILicenseService.RemoteTier et les add-ons de
/// ILicenseService.RemoteAddOns ; le cloud reste toujours CloudPlan.None.
public static class EntitlementResolver
{
    public static Entitlements Resolve(ILicenseService license, bool debugBypass)
    {
        // The debug bypass is checked first, so it wins over an active trial and yields a
        // non-trial Casino.
        if (debugBypass)
            return EntitlementMatrix.For(
                LicenseTier.Casino, isTrial: false, cloud: CloudPlan.None);

        // The server label "trial" is matched case-insensitively, exactly as given.
        if (license.IsTrialActive() || string.Equals(license.RemoteTier, "trial",
                StringComparison.OrdinalIgnoreCase))
        {
            return EntitlementMatrix.For(
                LicenseTier.Casino, isTrial: true, cloud: CloudPlan.None);
        }

        var tier = ParseTier(license.RemoteTier);
        // Le cloud n'est pas encore servi : toujours CloudPlan.None.
        var cloud = CloudPlan.None;
        var addOns = ParseAddOns(license.RemoteAddOns);
        return EntitlementMatrix.For(tier, isTrial: false, cloud: cloud, addOns: addOns);
    }

    /// <summary>
    /// Null, empty or unknown labels all fall back to Particulier, never to an error.
    /// </summary>
    public static LicenseTier ParseTier(string? remoteTier) => remoteTier?.Trim().ToLowerInvariant() switch
    {
        "ptnrtier" or "casino" => LicenseTier.Casino,
        "club" => LicenseTier.Club,
        "eatier" or "particulier" => LicenseTier.Particulier,
        _ => LicenseTier.Particulier
    };

    /// Pont des libelles serveur (ILicenseService.RemoteAddOns) vers l'enum AddOn.
    /// Un libelle non reconnu est ignore ; chaque add-on n'est ajoute qu'une fois.
    public static IReadOnlyList<AddOn> ParseAddOns(IEnumerable<string>? rawAddOns)
    {
        var addOns = new List<AddOn>();
        if (rawAddOns == null) return addOns;

        foreach (var raw in rawAddOns)
        {
            // A null entry becomes null here and matches no label, so it is skipped.
            var normalized = raw?.Trim().ToLowerInvariant();
            // Several labels map to the same add-on; the Contains check keeps the list free of
            // duplicates.
            if (normalized is "multievents" or "multi-events" or "ptnr" or "eatier" &&
                !addOns.Contains(AddOn.MultiEvents))
            {
                addOns.Add(AddOn.MultiEvents);
            }
        }

        return addOns;
    }
}
