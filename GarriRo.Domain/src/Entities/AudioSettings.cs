/*
 * Stores whether audio is on, a master volume defaulting to 80, and per-type settings as JSON
 * text.
 */
namespace GarriRo.Domain.Entities;

public class AudioSettings
{
    public int Id { get; set; }
    public bool IsEnabled { get; set; } = true;
    public int MasterVolume { get; set; } = 80;
    public string PerTypeJson { get; set; } = "{}";
}
