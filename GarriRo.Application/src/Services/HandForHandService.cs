namespace GarriRo.Application.Services;

/// <summary>
/// Which tournaments are playing hand-for-hand (every table plays one hand at a time, around the bubble).
/// Registered by <c>AddApplication</c>; nothing in the program starts or reads hand-for-hand yet, so it holds no members.
/// </summary>
public sealed class HandForHandService
{
}
