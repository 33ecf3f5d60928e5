namespace GarriRo.Application.Services;

/// <summary>
/// Clock time validation results; None is the zero value.
/// </summary>
public enum ClockTimeError
{
    None,
    Format,
    Negative,
    AboveLevel,
    NoLevel,
}
