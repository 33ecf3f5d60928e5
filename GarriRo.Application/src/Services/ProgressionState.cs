namespace GarriRo.Application.Services;

/// <summary>
/// Progression status; Available is the zero value and the default.
/// </summary>
public enum ProgressionState
{
    Available,
    NoEliminations,
    RankNotRecorded,
}
