/*
 * Four rarity tiers numbered 0 to 3, from Common through Legend.
 */
namespace GarriRo.Domain.Enums;

public enum SpaceKORarity { Common, Rare, Epic, Legend }
