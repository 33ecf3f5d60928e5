namespace GarriRo.Application.Licensing;

/// <summary>Niveaux de licence locale.</summary>
public enum LicenseTier
{
    /// <summary>
    /// Numbered values, ranked from individual up to casino.
    /// </summary>
    Particulier = 0,
    Club = 1,
    Casino = 2,
}

/// <summary>Abonnement cloud, indépendant de la licence locale.</summary>
public enum CloudPlan
{
    /// <summary>
    /// Cloud plan, held apart from the local tier; None means no subscription.
    /// </summary>
    None = 0,
    Club = 1,
    Pro = 2,
}

/// <summary>Add-on vendu séparément de la licence de base.</summary>
public enum AddOn
{
    MultiEvents = 0,
}

/// <summary>Fonctionnalité soumise à autorisation.</summary>
public enum Feature
{
    MultiTournament,
    MultiFlight,
    AiCoach,
    PwaPlayer,
    PwaDealer,
    LocalNetworkSync,
    Integrations,
    CloudClubPresence,
    CloudBackup,
    CloudLiveMultichannel,
    CloudPaidRegistrations,
}

/// <summary>Fait d'autorisation courant de l'application.</summary>
public interface IEntitlementService
{
    /// <summary>
    /// Changed is raised when the entitlements change; Refresh reloads them.
    /// </summary>
    Entitlements Current { get; }

    LicenseTier CurrentTier { get; }

    bool IsTrial { get; }

    CloudPlan Cloud { get; }

    int MaxPlayersPerTournament { get; }

    bool Has(Feature feature);

    /// <summary>
    /// Checks a player count against MaxPlayersPerTournament.
    /// </summary>
    bool AllowsPlayerCount(int playerCount);

    event Action Changed;

    void Refresh();
}
