/*
 * Keeps license and remote-session state as indented JSON in one file, by default under local
 * application data. LoadLicense reads that file, first copying a legacy-path file into place when
 * the default file is missing, and unwraps a marker-prefixed RemoteToken through the protector.
 * Save copies the model, wraps the token behind the same marker and writes the file. SaveLicense
 * is a read-modify-write over the two. Without a protector the token is written and read back
 * exactly as given.
 */
using System;
using System.IO;
using System.Text.Json;
using App.Text;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Security;

public class LicenseRegistry
{
    private readonly string _storePath;
    private readonly ISecretProtector? _protector;

    public LicenseRegistry(string? filePath = null, ISecretProtector? protector = null)
    {
        _storePath = filePath ?? GetDefaultStorePath();
        _protector = protector;
    }

    /// <summary>
    /// Loading first keeps every stored remote field; only the key and trial date are replaced.
    /// </summary>
    public void SaveLicense(string licenseKey, DateTime trialStarted)
    {
        var existing = LoadLicense();
        existing.LicenseKey = licenseKey;
        existing.TrialStarted = trialStarted;
        Save(existing);
    }

    /// <summary>
    /// Persists the full registry model. Remote-auth fields are optional; callers that only track
    /// the activation key + trial date should use <see cref="SaveLicense"/> instead.
    /// </summary>
    public void Save(LicenseRegistryModel model)
    {
        // Works on a copy so that wrapping the token never changes the caller's model.
        var toStore = new LicenseRegistryModel
        {
            LicenseKey = model.LicenseKey,
            TrialStarted = model.TrialStarted,
            RemoteEmail = model.RemoteEmail,
            RemoteLicenseKey = model.RemoteLicenseKey,
            RemoteToken = model.RemoteToken,
            RemoteTier = model.RemoteTier,
            RemoteExpiresAt = model.RemoteExpiresAt,
            LastVerifiedAt = model.LastVerifiedAt,
            RemoteHardwareId = model.RemoteHardwareId,
        };

        // A token that already starts with the marker is left as is, so it is never wrapped twice.
        if (_protector is not null && !string.IsNullOrEmpty(toStore.RemoteToken) &&
            !toStore.RemoteToken.StartsWith(StringTable.aX()))
        {
            toStore.RemoteToken = StringTable.aX() + _protector.Protect(toStore.RemoteToken);
        }

        string options = JsonSerializer.Serialize(toStore, new JsonSerializerOptions { WriteIndented = true });

        var directory = Path.GetDirectoryName(_storePath);
        if (!string.IsNullOrEmpty(directory))
            Directory.CreateDirectory(directory);

        File.WriteAllText(_storePath, options);
    }

    public LicenseRegistryModel LoadLicense()
    {
        // Migration applies only when the registry uses the default path; a custom path with no
        // file just yields an empty model.
        if (!File.Exists(_storePath))
        {
            // Migrate the legacy store file on first read.
            if (_storePath == GetDefaultStorePath())
            {
                var legacy = GetLegacyStorePath();
                if (File.Exists(legacy))
                {
                    try
                    {
                        var dir = Path.GetDirectoryName(_storePath);
                        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                        // With overwrite off and the exception swallowed, a failed copy falls
                        // through to the existence check below.
                        File.Copy(legacy, _storePath, overwrite: false);
                    }
                    catch { /* best effort migration */ }
                }
            }

            if (!File.Exists(_storePath)) return new LicenseRegistryModel();
        }

        var json = File.ReadAllText(_storePath);
        // A file holding the JSON literal null deserializes to null and falls back to an empty
        // model.
        var model = JsonSerializer.Deserialize<LicenseRegistryModel>(json) ?? new LicenseRegistryModel();

        if (_protector is not null &&
            !string.IsNullOrEmpty(model.RemoteToken) &&
            model.RemoteToken.StartsWith(StringTable.aX()))
        {
            try
            {
                // The marker is cut off by its length before unwrapping; if unwrapping throws, the
                // token is dropped instead of failing the load.
                model.RemoteToken = _protector.Unprotect(model.RemoteToken[StringTable.aX().Length..]);
            }
            catch
            {
                // Unreadable blob → treat as no token.
                model.RemoteToken = null;
            }
        }

        return model;
    }

    public static string GetDefaultStorePath() => Path.Combine(
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            StringTable.ax(),
            StringTable.aY()),
        StringTable.ay());

    /// <summary>Legacy store path, read once for migration.</summary>
    internal static string GetLegacyStorePath() => Path.Combine(
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            StringTable.ab(),
            StringTable.aY()),
        StringTable.ay());
}
