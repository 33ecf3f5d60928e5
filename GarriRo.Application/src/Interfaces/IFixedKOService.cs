/*
 * Synchronous: takes the fixed bounty amount and returns a decimal.
 */
namespace GarriRo.Application.Interfaces;

public interface IFixedKOService
{
    decimal AwardFixedBounty(decimal fixedBountyAmount);
}
