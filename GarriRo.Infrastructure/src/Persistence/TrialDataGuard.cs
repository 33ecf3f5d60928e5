namespace GarriRo.Infrastructure.Persistence;

/// <summary>
/// Decides what the trial data guard should do on startup, from five licence/trial facts.
/// It never touches the DB itself — the caller acts on the result,
/// which keeps the rule testable in pure code.
/// </summary>
public static class TrialDataGuard
{
    /// <param name="licenseValid">A valid licence — the app is fully unlocked, its data is the user's to keep.</param>
    /// <param name="trialExpired">The installation's trial window has ended.</param>
    /// <param name="tampered">The licence is tampered — don't guess; leave data alone.</param>
    /// <param name="trialActive">An installation trial is running right now.</param>
    /// <param name="dataWiped">A trial-data backup exists — the DB has been wiped.</param>
    public static TrialDataAction Decide(bool licenseValid, bool trialExpired, bool tampered, bool trialActive, bool dataWiped)
    {
        // Licence is checked first, so a valid licence wins even when the other flags say tampered
        // or expired.
        if (licenseValid)
            return TrialDataAction.RestoreForLicense;   // a real (re)activation always brings data back
        if (tampered)
            return TrialDataAction.None;                // ambiguous licence state — hold position
        // Once a backup exists, wiping again is skipped. A second BackupAndWipe would copy over
        // the backup, overwriting the kept data with whatever the fresh database holds.
        if (trialExpired)
            return dataWiped ? TrialDataAction.None : TrialDataAction.WipeExpiredTrial;
        // Trial actively running...
        return trialActive && dataWiped
            ? TrialDataAction.RestoreReopenedTrial      // ...but the wipe no longer applies: bring the old data back
            : TrialDataAction.None;
    }
}
