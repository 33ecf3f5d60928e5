namespace GarriRo.Domain.Enums;

/// <summary>
/// Defines the priority levels for audio announcements.
/// Higher priority has a lower enum value.
/// </summary>
public enum AudioPriority
{
    /// <summary>Blocking priority.</summary>
    Blocking = 1,
    
    /// <summary>Urgent priority.</summary>
    Urgent = 2,
    
    /// <summary>High priority.</summary>
    High = 3,
    
    /// <summary>Normal priority.</summary>
    Normal = 4,

    /// <summary>Low priority.</summary>
    Low = 5
}
