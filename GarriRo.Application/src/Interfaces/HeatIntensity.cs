/*
 * Five heat levels from None to Hot; None is the zero default.
 */
namespace GarriRo.Application.Interfaces;

public enum HeatIntensity
{
    None,
    Cool,
    Mild,
    Warm,
    Hot
}
