namespace GarriRo.Application.Interfaces;

/// <summary>
/// Names the player field in conflict, either nickname or email.
/// </summary>
public enum PlayerConflictField
{
    Nickname,
    Email,
}
