/*
 * Active is 0 and the default value; Blacklisted is 1.
 */
namespace GarriRo.Domain.Enums;

public enum PlayerStatus { Active, Blacklisted }
