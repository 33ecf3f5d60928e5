/*
 * Synchronous bounty results for one eliminator; SplitElimination takes several eliminator
 * bounties and returns an array.
 */
using GarriRo.Domain.ValueObjects;

namespace GarriRo.Application.Interfaces;

public interface IPKOService
{
    PKOResult CalculateElimination(decimal eliminatedBounty, decimal eliminatorBounty);
    PKOResult[] SplitElimination(decimal eliminatedBounty, decimal[] eliminatorBounties);
}
