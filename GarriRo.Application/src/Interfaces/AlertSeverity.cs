/*
 * Three alert severity levels; their default enum values run 0 to 2.
 */
namespace GarriRo.Application.Interfaces;

public enum AlertSeverity
{
    Info,
    Warning,
    Error
}
