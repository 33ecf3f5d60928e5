/*
 * Returns a fixed knockout bounty unchanged, rejecting only negative amounts; zero passes through.
 */
using GarriRo.Application.Interfaces;

namespace GarriRo.Application.Services;

public class FixedKOService : IFixedKOService
{
    public decimal AwardFixedBounty(decimal fixedBountyAmount)
    {
        if (fixedBountyAmount < 0) throw new ArgumentOutOfRangeException(nameof(fixedBountyAmount));
        return fixedBountyAmount;
    }
}
