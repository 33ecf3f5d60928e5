/*
 * Two distribution choices; Standard is 0, so it is the default.
 */
namespace GarriRo.Domain.Enums;

public enum PayoutDistribution { Standard, Custom }
