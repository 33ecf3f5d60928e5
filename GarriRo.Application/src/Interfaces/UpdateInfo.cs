/*
 * Immutable record of update availability, current and available version strings, and optional
 * release notes.
 */
namespace GarriRo.Application.Interfaces;

public record UpdateInfo(bool IsAvailable, string? CurrentVersion, string? AvailableVersion, string? ReleaseNotes = null);
