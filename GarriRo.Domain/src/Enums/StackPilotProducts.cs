/*
 * Two product names; StackPilot is 0 and StackPilotPro is 1.
 */
namespace GarriRo.Domain.Enums;

public enum StackPilotProducts
{
    StackPilot,
    StackPilotPro
}
