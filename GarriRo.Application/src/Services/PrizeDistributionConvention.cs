using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>Un rang de la grille : gain à un certain emplacement, montant absolu ET ratio.</summary>
public sealed record PlaceAward(int Place, decimal Amount, decimal Percentage);

/// <summary>
/// Grille de gains résolue d'un tournoi.
/// </summary>
/// <param name="Unit">Unité commune des montants.</param>
/// <param name="Pool">
/// Montant total redistribué. <c>0</c> pour la forme vide.
/// </param>
/// <param name="Places">Lignes ordonnées du 1er au dernier rang.</param>
public sealed record PrizeDistribution(
    RewardType Unit,
    decimal Pool,
    IReadOnlyList<PlaceAward> Places)
{
    /// <summary>Forme vide (aucun rang).</summary>
    public static PrizeDistribution Empty(RewardType unit) =>
        new(unit, decimal.Zero, Array.Empty<PlaceAward>());

    /// <summary>
    /// Montant du rang donné (1-based).
    /// </summary>
    /// <returns>Le montant, ou <c>null</c> au-delà du dernier rang distribué (aucun gain à cet emplacement).</returns>
    public decimal? AmountFor(int place) =>
        place < 1 || place > Places.Count ? null : Places[place - 1].Amount;
}
