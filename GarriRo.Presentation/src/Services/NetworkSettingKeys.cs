namespace GarriRo.Presentation.Services;

/// <summary>
/// Cles de settings reseau (toggle activation server + port).
/// </summary>
internal static class NetworkSettingKeys
{
    /// <summary>
    /// Keys are dotted lowercase strings; renaming one loses any value already stored under the old
    /// key.
    /// </summary>
    public const string ServerPort = "network.server.port";
    // Companion throttle on /api/timer/change : anti-DoS reseau.
    public const string ThrottleEnabled = "companion.throttle.enabled";
    public const string ThrottlePerMin = "companion.throttle.perMin";
    /// <summary>
    /// When no stored value exists, the default is five change requests per minute.
    /// </summary>
    public const int DefaultThrottlePerMin = 5;
    // Companion auto-lock: idle minutes before a croupier session ends.
    public const string AutoLockEnabled = "companion.autoLock.enabled";
    public const string AutoLockMinutes = "companion.autoLock.minutes";
    public const int DefaultAutoLockMinutes = 5;
}
