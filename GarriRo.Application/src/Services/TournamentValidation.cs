/*
 * Validates a Tournament before it is created and checks whether a requested status change is
 * allowed from its current status. Both public methods gather French error messages into a list
 * and return ValidationResult.Failure with the whole list, or Success when the list is empty.
 * ValidateForCreate checks each scalar field on its own, then hands the same list to
 * ValidatePrizePools for the reward and payout rules. ValidateTransition reads only the current
 * and target statuses and never changes the tournament.
 */
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;

namespace GarriRo.Application.Services;

/// <summary>
/// Collects every failure in one pass instead of stopping at the first error.
/// </summary>
public class TournamentValidation
{
    /// <summary>
    /// Upper bounds are inclusive: exactly 1,000,000 players or a stack of 1,000,000,000 passes,
    /// one more fails.
    /// </summary>
    private const int MaxReasonablePlayers = 1_000_000;
    private const int MaxReasonableStack = 1_000_000_000;

    /// <summary>
    /// Each rule below appends at most one message and never stops the others, so a tournament with
    /// an empty name and a zero stack gets both errors in one result.
    /// </summary>
    public ValidationResult ValidateForCreate(Tournament tournament)
    {
        var errors = new List<string>();

        if (string.IsNullOrWhiteSpace(tournament.Name))
        {
            errors.Add("Le nom du tournoi est obligatoire.");
        }

        if (tournament.StartDateTime == default)
        {
            errors.Add("La date de debut est obligatoire.");
        }

        if (tournament.MaxPlayers <= 0)
        {
            errors.Add("MaxPlayers doit etre strictement positif.");
        }
        else if (tournament.MaxPlayers > MaxReasonablePlayers)
        {
            errors.Add($"MaxPlayers doit etre raisonnable (<= {MaxReasonablePlayers}).");
        }

        if (tournament.PlayersPerTable <= 0)
        {
            errors.Add("PlayersPerTable doit etre strictement positif.");
        }
        else if (tournament.MaxPlayers > 0 && tournament.PlayersPerTable > tournament.MaxPlayers)
        {
            errors.Add("PlayersPerTable ne peut pas depasser MaxPlayers.");
        }

        if (tournament.StartingStack <= 0)
        {
            errors.Add("StartingStack doit etre strictement positif.");
        }
        else if (tournament.StartingStack > MaxReasonableStack)
        {
            errors.Add($"StartingStack doit etre raisonnable (<= {MaxReasonableStack}).");
        }

        if (tournament.BuyInAmount < 0m)
        {
            errors.Add("BuyInAmount ne peut pas etre negatif.");
        }

        if (tournament.BuyInFees < 0m)
        {
            errors.Add("BuyInFees ne peut pas etre negatif.");
        }

        if (tournament.RakeValue < 0m)
        {
            errors.Add("RakeValue ne peut pas etre negatif.");
        }

        if (tournament.BountySharePercent < 0m || tournament.BountySharePercent > 100m)
        {
            errors.Add("BountySharePercent doit etre compris entre 0 et 100.");
        }

        if (tournament.FixedBountyAmount < 0m)
        {
            errors.Add("FixedBountyAmount ne peut pas etre negatif.");
        }
        else if (tournament.BuyInAmount >= 0m && tournament.FixedBountyAmount > tournament.BuyInAmount)
        {
            errors.Add("FixedBountyAmount ne peut pas depasser BuyInAmount.");
        }

        if (tournament.PaidPlacesValue < 0m)
        {
            errors.Add("PaidPlacesValue ne peut pas etre negatif.");
        }
        else if (!string.Equals(tournament.PaidPlacesType, PaidPlaceTypes.Absolute, StringComparison.OrdinalIgnoreCase)
                 && tournament.PaidPlacesValue > 100m)
        {
            errors.Add("PaidPlacesValue en pourcentage doit etre compris entre 0 et 100.");
        }

        // Prize pool errors go into the same list, so they appear after the field errors above and
        // before the edition and level errors below.
        ValidatePrizePools(tournament, errors);

        if (tournament.EditionNumber <= 0)
        {
            errors.Add("EditionNumber doit etre strictement positif.");
        }

        if (tournament.LateRegUntilLevel < 0)
        {
            errors.Add("LateRegUntilLevel ne peut pas etre negatif.");
        }

        if (tournament.BalancingThreshold < 0)
        {
            errors.Add("BalancingThreshold ne peut pas etre negatif.");
        }

        if (errors.Count > 0)
        {
            return ValidationResult.Failure(errors);
        }

        return ValidationResult.Success();
    }

    /// <summary>
    /// Picks its rules from RewardType first and PayoutDistribution second: Points mode checks
    /// either the pool or the custom JSON rows, and money mode checks only custom percentage rows.
    /// </summary>
    private static void ValidatePrizePools(Tournament tournament, List<string> errors)
    {
        var distributionPersonnalisee = tournament.PayoutDistribution == PayoutDistribution.Custom;

        // In Points mode, a standard distribution only needs a positive pool; only Custom inspects
        // the JSON rows.
        if (tournament.RewardType == RewardType.Points)
        {
            if (!distributionPersonnalisee)
            {
                if (tournament.PointsPool <= 0)
                {
                    errors.Add("PointsPool doit etre strictement positif pour un mode Points.");
                }

                return;
            }

            // The rules below run only on the rows this parse returns, so they see nothing that
            // the parse does not turn into a row.
            var pointsRows = PrizeDistributionCalculator.ParsePoints(tournament.PointsStructureJson);

            // Points rules are all checked together; duplicate places do not stop the negative or
            // all-zero checks.
            if (pointsRows.GroupBy(row => row.Place).Any(group => group.Count() > 1))
            {
                errors.Add("PointsStructureJson contient plusieurs lignes pour la meme place.");
            }

            if (pointsRows.Any(row => row.Points < 0))
            {
                errors.Add("Les points attribues ne peuvent pas etre negatifs.");
            }

            // Also fails when the parsed list is empty.
            if (!pointsRows.Any(row => row.Points > 0))
            {
                errors.Add("Au moins une place doit rapporter des points strictement positifs.");
            }

            return;
        }

        // Non-custom money payouts are not checked here.
        if (!distributionPersonnalisee)
        {
            return;
        }

        // Unlike the points branch, each failing rule here returns at once, so at most one
        // percentage error is reported.
        var percentRows = PrizeDistributionCalculator.ParsePercentages(tournament.PayoutPercentagesJson);

        if (percentRows.GroupBy(row => row.Place).Any(group => group.Count() > 1))
        {
            errors.Add("PayoutPercentagesJson contient plusieurs lignes pour la meme place.");
            // Returns early so the sum check never runs on duplicated places.
            return;
        }

        if (percentRows.Any(row => row.Percent < 0m))
        {
            errors.Add("Les pourcentages de payout ne peuvent pas etre negatifs.");
            return;
        }

        // Negative rows have already been rejected by this point, so the total is built only from
        // non-negative percents.
        var total = percentRows.Sum(row => row.Percent);

        // Allows 0.01 of rounding slack, so 33.33 + 33.33 + 33.33 = 99.99 passes.
        if (Math.Abs(total - 100m) > 0.01m)
        {
            errors.Add($"La somme des pourcentages de payout doit valoir 100 (actuellement {total}).");
        }
    }

    /// <summary>
    /// Each case compares the current Status with the target and adds at most one error, so a
    /// failure always carries a single message.
    /// </summary>
    public ValidationResult ValidateTransition(Tournament tournament, TournamentStatus targetStatus)
    {
        var errors = new List<string>();

        switch (targetStatus)
        {
            case TournamentStatus.Running:
                // Running is allowed from Draft at start and from Paused on resume.
                if (tournament.Status != TournamentStatus.Created && tournament.Status != TournamentStatus.Paused)
                {
                    errors.Add($"Impossible de passer en Running depuis le statut {tournament.Status}.");
                }
                break;

            case TournamentStatus.Paused:
                if (tournament.Status != TournamentStatus.Running)
                {
                    errors.Add($"Impossible de mettre en pause un tournoi {tournament.Status}.");
                }
                break;

            case TournamentStatus.Finished:
                // Finishing needs a tournament that is Running or Paused; Created, Finished,
                // Archived and Cancelled are all refused.
                if (tournament.Status != TournamentStatus.Running
                    && tournament.Status != TournamentStatus.Paused)
                {
                    errors.Add($"Impossible de terminer un tournoi {tournament.Status}.");
                }
                break;

            case TournamentStatus.Archived:
                // Only a Running tournament is refused archiving; every other status, including
                // Finished, is accepted.
                if (tournament.Status == TournamentStatus.Running)
                {
                    errors.Add("Impossible d'archiver un tournoi en cours d'execution.");
                }
                break;

            // Created is never a valid target, whatever the current status.
            case TournamentStatus.Created:
                errors.Add("Impossible de repasser un tournoi en Draft.");
                break;

            case TournamentStatus.Cancelled:
                // Cancelling is refused only when the tournament is already Finished or Cancelled,
                // so Created, Running, Paused and Archived can all be cancelled.
                if (tournament.Status == TournamentStatus.Finished
                    || tournament.Status == TournamentStatus.Cancelled)
                {
                    errors.Add($"Impossible d'annuler un tournoi {tournament.Status}.");
                }
                break;

            // Catches values cast from integers that are outside the enum.
            default:
                errors.Add($"Statut cible inconnu : {targetStatus}.");
                break;
        }

        // Same result shape as ValidateForCreate, so callers handle both validations the same way.
        if (errors.Count > 0)
        {
            return ValidationResult.Failure(errors);
        }

        return ValidationResult.Success();
    }
}
