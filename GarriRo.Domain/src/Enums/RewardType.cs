/*
 * Rewards are Money (0, the default value) or Points (1).
 */
namespace GarriRo.Domain.Enums;
public enum RewardType { Money, Points }
