/*
 * Exposes the current license's entitlements by resolving them from the license service again on
 * every property read or check. Nothing is cached, so each answer reflects the license state at
 * that moment. Refresh changes no state; it only raises Changed so listeners read again.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Licensing;

namespace GarriRo.Infrastructure.Security;

/// <inheritdoc cref="IEntitlementService" />
public sealed class EntitlementService : IEntitlementService
{
    private readonly ILicenseService _license;

    public EntitlementService(ILicenseService license)
    {
        _license = license ?? throw new ArgumentNullException(nameof(license));
    }

    public event Action? Changed;

    private bool DebugBypass => false;

    public Entitlements Current => EntitlementResolver.Resolve(_license, DebugBypass);

    public LicenseTier CurrentTier => Current.Tier;

    public bool IsTrial => Current.IsTrial;

    public CloudPlan Cloud => Current.Cloud;

    public int MaxPlayersPerTournament => Current.MaxPlayersPerTournament;

    public bool Has(Feature feature) => Current.Has(feature);

    public bool AllowsPlayerCount(int playerCount) => Current.AllowsPlayerCount(playerCount);

    public void Refresh() => Changed?.Invoke();
}
