/*
 * Settings for the update service: feed address, startup check flag, check interval.
 */
namespace GarriRo.Infrastructure.Updates;

public class UpdateOptions
{
    public string? UpdateUrl { get; set; }
    public bool AutoCheckOnStartup { get; set; } = true;
    public int CheckIntervalHours { get; set; } = 4;
}
