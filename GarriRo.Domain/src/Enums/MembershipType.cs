/*
 * Two membership kinds; Member is 0 and the default value, Guest 1.
 */
namespace GarriRo.Domain.Enums;
public enum MembershipType { Member, Guest }
