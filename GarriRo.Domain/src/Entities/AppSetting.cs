/*
 * Mutable key/value setting holding a string value, an encryption flag, and an update time set to
 * UTC at construction.
 */
using System;

namespace GarriRo.Domain.Entities;

public class AppSetting
{
    public int Id { get; set; }
    public string Key { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
    public bool IsEncrypted { get; set; }
    public DateTime UpdatedAt { get; set; } = DateTime.UtcNow;
}
