namespace GarriRo.Infrastructure.Network;

/// <summary>
/// Categories of the notifications pushed to the players' phones.
/// </summary>
public static class NotificationCategories
{
    /// <summary>News of the room: start, breaks.</summary>
    public const string Sala = "sala";

    /// <summary>Level changes.</summary>
    public const string Niveles = "niveles";
}
