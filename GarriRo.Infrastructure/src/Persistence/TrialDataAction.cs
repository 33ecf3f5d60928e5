namespace GarriRo.Infrastructure.Persistence;

/// <summary>Data protection action for trial licenses.</summary>
public enum TrialDataAction
{
    /// <summary>
    /// None is the zero value, so an unset action leaves stored data alone.
    /// </summary>
    None,
    RestoreForLicense,
    WipeExpiredTrial,
    RestoreReopenedTrial
}
