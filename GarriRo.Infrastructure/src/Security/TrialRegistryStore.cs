/*
 * Persists trial timestamps as QWord values under a per-user registry key: first launch, last
 * launch and data-wipe time. The constructor loads them once; the recording methods set the
 * in-memory property before writing, and every registry failure is swallowed, so the properties
 * reflect this session even when the registry is unavailable. Heartbeat compares each new time
 * with the stored last launch to flag a clock moved backwards.
 */
using Microsoft.Win32;

namespace GarriRo.Infrastructure.Security;

public class TrialRegistryStore
{
    private const string RegistryPath = "SOFTWARE\\GarriRo\\Trial";
    private const string FirstLaunchKey = "_First";
    private const string LastLaunchKey = "_Last";
    private const string WipedKey = "_Wiped";

    public DateTime? FirstLaunchUtc { get; private set; }
    public DateTime? LastLaunchUtc { get; private set; }
    public bool IsDataWiped => DataWipedUtc.HasValue;
    public DateTime? DataWipedUtc { get; private set; }

    /// <summary>
    /// Backward clock jumps up to this size are not treated as tampering.
    /// </summary>
    private static readonly TimeSpan ClockSkewTolerance = TimeSpan.FromMinutes(5);
    public TrialRegistryStore()
    {
        Load();
    }

    private void Load()
    {
        try
        {
            using var key = Registry.CurrentUser.OpenSubKey(RegistryPath);
            if (key == null) return;

            var firstVal = key.GetValue(FirstLaunchKey);
            // Values of other types are ignored.
            if (firstVal is long firstLong)
                FirstLaunchUtc = DateTime.FromBinary(firstLong).ToUniversalTime();

            var lastVal = key.GetValue(LastLaunchKey);
            if (lastVal is long lastLong)
                LastLaunchUtc = DateTime.FromBinary(lastLong).ToUniversalTime();

            var wipedVal = key.GetValue(WipedKey);
            if (wipedVal is long wipedLong)
                DataWipedUtc = DateTime.FromBinary(wipedLong).ToUniversalTime();
        }
        catch
        {
        }
    }

    public void RecordFirstLaunch(DateTime utcNow)
    {
        // Write-once: a later call never moves the start date.
        if (FirstLaunchUtc.HasValue)
            return;

        FirstLaunchUtc = utcNow;
        try
        {
            using var key = Registry.CurrentUser.CreateSubKey(RegistryPath);
            key?.SetValue(FirstLaunchKey, utcNow.ToBinary(), RegistryValueKind.QWord);
        }
        catch
        {
        }
    }

    public void Heartbeat(DateTime utcNow)
    {
        if (LastLaunchUtc.HasValue)
        {
            // Example: last 12:00, now 11:54 gives 11:59, earlier than 12:00, so tampered; now
            // 11:56 gives 12:01, not flagged.
            if (utcNow + ClockSkewTolerance < LastLaunchUtc.Value)
                IsTampered = true;
        }

        // IsTampered is not persisted, and the lower time overwrites the stored one, so a later
        // instance will not flag this rollback again.
        LastLaunchUtc = utcNow;
        try
        {
            using var key = Registry.CurrentUser.CreateSubKey(RegistryPath);
            key?.SetValue(LastLaunchKey, utcNow.ToBinary(), RegistryValueKind.QWord);
        }
        catch
        {
        }
    }

    public void MarkDataWiped(DateTime utcNow)
    {
        if (DataWipedUtc.HasValue)
            return;

        DataWipedUtc = utcNow;
        try
        {
            using var key = Registry.CurrentUser.CreateSubKey(RegistryPath);
            key?.SetValue(WipedKey, utcNow.ToBinary(), RegistryValueKind.QWord);
        }
        catch
        {
        }
    }

    public void ClearDataWiped()
    {
        DataWipedUtc = null;
        try
        {
            using var key = Registry.CurrentUser.OpenSubKey(RegistryPath, writable: true);
            key?.DeleteValue(WipedKey, throwOnMissingValue: false);
        }
        catch
        {
        }
    }

    public void Clear()
    {
        try
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegistryPath, throwOnMissingSubKey: false);
            // Fields reset only after the key tree is deleted; if deletion throws, they keep their
            // values.
            FirstLaunchUtc = null;
            LastLaunchUtc = null;
            IsTampered = false;
            DataWipedUtc = null;
        }
        catch
        {
        }
    }

    public bool IsTampered { get; private set; }
}
