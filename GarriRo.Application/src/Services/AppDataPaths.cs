using System;
using System.IO;

namespace GarriRo.Application.Services;

/// <summary>
/// Resolves every on-disk location GarriRo uses for mutable state.
///
/// Location is rooted in %LOCALAPPDATA%. The root can be
/// redirected with GARRIRO_DATA_DIR for portable / auditable installs.
/// </summary>
public static class AppDataPaths
{
    /// <summary>Environment variable that overrides the data root.</summary>
    public const string OverrideVariable = "GARRIRO_DATA_DIR";

    /// <summary>
    /// Changing this folder name moves the default root, so existing databases would no longer be
    /// found.
    /// </summary>
    private const string AppFolder = "GarriRo";

    /// <summary>The single mutable-state root for this user.</summary>
    public static string Root { get; } = ResolveRoot(
        Environment.GetEnvironmentVariable(OverrideVariable));

    /// <summary>True when a portable/enterprise override is active.</summary>
    public static bool IsRedirected { get; } =
        !string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable(OverrideVariable));

    /// <summary>Absolute path to the mutable SQLite database.</summary>
    public static string DatabasePath => Path.Combine(Root, "garriro.db");

    /// <summary>Joins the root with the given path segments. Directories are not
    /// created here.
    /// </summary>
    public static string Combine(params string[] segments)
    {
        // Root goes first so every result sits under the data root; an absolute segment would
        // still replace it, as Path.Combine does.
        var parts = new string[1 + segments.Length];
        parts[0] = Root;
        Array.Copy(segments, 0, parts, 1, segments.Length);
        return Path.Combine(parts);
    }

    /// <summary>
    /// Resolution used by the static root. An empty/whitespace override means
    /// "no redirect".
    /// </summary>
    public static string ResolveRoot(string overrideValue)
    {
        if (!string.IsNullOrWhiteSpace(overrideValue))
        {
            // The override is trimmed, has %VAR% references expanded, then is made absolute
            // against the current directory, so a relative value depends on where the process
            // starts.
            return Path.GetFullPath(Environment.ExpandEnvironmentVariables(overrideValue.Trim()));
        }
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            AppFolder);
    }
}
