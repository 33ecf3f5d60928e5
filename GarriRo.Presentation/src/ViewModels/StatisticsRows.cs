using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.ViewModels;

/// <summary>Une ligne du tableau de classement de l'onglet Résultat.</summary>
/// <param name="Place">Rang de classement.</param>
/// <param name="PlayerName">Prénom Nom du joueur.</param>
/// <param name="Prize">Gain affiché.</param>
/// <param name="Bounties">Total des bounties encaissés par ce joueur.</param>
/// <param name="HeadBounty">Bounty portant sur sa tête.</param>
/// <param name="Won">Bounties gagnés par ce joueur.</param>
/// <param name="Net">Gains nets.</param>
/// <param name="Points">Points championnat gagnés.</param>
/// <param name="IsTop">Vrai pour une ligne mise en évidence dans le classement.</param>
public record ResultRow(string Place,
                        string PlayerName,
                        string Prize,
                        string Bounties,
                        string HeadBounty,
                        string Won,
                        string Net,
                        string Points,
                        bool IsTop);

/// <summary>
/// Une ligne [Indicateur | Valeur | Source] du tableau de documentation de la source des informations.
/// </summary>
/// <param name="Indicator">Libellé de l'indicateur.</param>
/// <param name="Value">Valeur affichée.</param>
/// <param name="Source">Source de l'information (table, calcul ou agrégation).</param>
public record DefinitionRow(string Indicator,
                            string Value,
                            string Source);

/// <summary>Statistiques détaillées d'un joueur pour sa carte de progression de saison.</summary>
/// <param name="PlayerId">Identifiant du joueur.</param>
/// <param name="PlayerName">Prénom Nom du joueur.</param>
/// <param name="Season">Libellé de la saison.</param>
/// <param name="Rank">Place du joueur dans la saison, ou null.</param>
/// <param name="Points">Points-classement accumulés sur la saison, ou null.</param>
/// <param name="TournamentsPlayed">Nombre de tournois joués, ou null.</param>
/// <param name="Wins">Nombre de victoires, ou null.</param>
/// <param name="BestFinish">Meilleur classement en fin de tournoi, ou null.</param>
/// <param name="BuyIns">Total des mises engagées, ou null.</param>
/// <param name="Winnings">Total des gains encaissés, ou null.</param>
/// <param name="NetProfit">Solde net, ou null.</param>
/// <param name="Roi">Retour sur investissement, ou null.</param>
public record PlayerDetail(
    int PlayerId,
    string PlayerName,
    string Season,
    int? Rank,
    int? Points,
    int? TournamentsPlayed,
    int? Wins,
    int? BestFinish,
    decimal? BuyIns,
    decimal? Winnings,
    decimal? NetProfit,
    double? Roi);

/// <summary>
/// Regroupement des services du tournoi en cours transmis au ViewModel des statistiques.
/// </summary>
# pragma warning disable IDE0055
public sealed record StatisticsLiveSources(ActiveTournamentContext Context,
                                   ITournamentService Tournaments,
                                   ITableService Tables,
                                   IEliminationRepository Eliminations,
                                   IClockService Clock,
                                   IPlayerStateNotifier Notifier,
                                   ITournamentRosterReader? Roster = null,
                                   ITournamentResultsService? Results = null);
#pragma warning restore IDE0055
