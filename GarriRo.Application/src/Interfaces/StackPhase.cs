namespace GarriRo.Application.Interfaces;

/// <summary>
/// Stack phases listed in order; default(StackPhase) is Early.
/// </summary>
public enum StackPhase
{
    Early,
    Middle,
    PushFold,
    Critical,
}
