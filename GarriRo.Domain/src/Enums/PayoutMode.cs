/*
 * Three payout modes numbered 0 to 2; Percentage is the default value.
 */
namespace GarriRo.Domain.Enums;

public enum PayoutMode { Percentage, Fixed, Custom }
