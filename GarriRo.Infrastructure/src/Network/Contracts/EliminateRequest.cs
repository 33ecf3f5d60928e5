namespace GarriRo.Infrastructure.Network.Contracts;

/// <summary>
/// Запит на виліт гравця: хто вибув і, за потреби, хто його вибив.
/// </summary>
public sealed class EliminateRequest
{
    public int EliminatedPlayerId { get; set; }
    /// <summary>
    /// Null means no eliminator is recorded.
    /// </summary>
    public int? EliminatorPlayerId { get; set; }
}

/// <summary>
/// Запит на ребай гравця.
/// </summary>
public sealed class RebuyRequest
{
    public int PlayerId { get; set; }
}
