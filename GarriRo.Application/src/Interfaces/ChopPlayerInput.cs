/*
 * Pairs a player id with a chip stack as input for a chop.
 */
namespace GarriRo.Application.Interfaces;

public record ChopPlayerInput(int PlayerId, long Stack);
