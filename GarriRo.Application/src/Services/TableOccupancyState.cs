namespace GarriRo.Application.Services;

/// <summary>État d'occupation d'une table.</summary>
public enum TableOccupancyState
{
    /// <summary>Tous les sièges occupés.</summary>
    Full,

    /// <summary>Au moins un siège libre.</summary>
    Open,

    /// <summary>Aucun joueur rattaché à la table.</summary>
    Empty,
}
