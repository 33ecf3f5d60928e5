/*
 * Checks an update feed through Velopack and downloads an available release, reporting every
 * failure as a negative result instead of an exception. CheckAsync creates the UpdateManager
 * lazily on first use, and DownloadAndApplyAsync depends on that instance, returning false until a
 * check has created it. Downloads are refused while the optional tournament callback returns true.
 */
using System.Reflection;
using GarriRo.Application.Interfaces;
using Velopack;
using UpdateInfo = GarriRo.Application.Interfaces.UpdateInfo;

namespace GarriRo.Infrastructure.Updates;

public class VelopackUpdateService : IUpdateService
{
    private readonly UpdateOptions _options;
    private UpdateManager? _mgr;
    private Func<bool>? _isTournamentRunning;

    public VelopackUpdateService(UpdateOptions options)
    {
        _options = options;
    }

    public Func<bool>? IsTournamentRunning
    {
        get => _isTournamentRunning;
        set => _isTournamentRunning = value;
    }

    public async Task<UpdateInfo> CheckAsync(CancellationToken ct = default)
    {
        // The entry assembly's version is reported as current, or "0.0.0" when unavailable.
        var currentVersion = Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "0.0.0";

        // An empty URL disables checks without creating the manager.
        if (string.IsNullOrWhiteSpace(_options.UpdateUrl))
            return new UpdateInfo(false, currentVersion, null);

        try
        {
            _mgr ??= new UpdateManager(_options.UpdateUrl);
            // When the app is not running as a Velopack-installed app, no update is reported.
            if (!_mgr.IsInstalled)
                return new UpdateInfo(false, currentVersion, null);

            var update = await _mgr.CheckForUpdatesAsync().ConfigureAwait(false);
            if (update == null)
                return new UpdateInfo(false, currentVersion, null);

            // The reported latest version is that of the target full release.
            var latest = update.TargetFullRelease.Version.ToString();
            return new UpdateInfo(true, currentVersion, latest);
        }
        catch
        {
            // Update checks must never break the app
            return new UpdateInfo(false, currentVersion, null);
        }
    }

    public async Task<bool> DownloadAndApplyAsync(CancellationToken ct = default)
    {
        // Defence in depth: do not kick off a download while a tournament is active.
        if (_isTournamentRunning?.Invoke() == true) return false;

        // Relies on the manager created by an earlier CheckAsync; the feed is checked again
        // because the earlier result is not kept.
        if (_mgr == null || !_mgr.IsInstalled)
            return false;

        try
        {
            var update = await _mgr.CheckForUpdatesAsync().ConfigureAwait(false);
            if (update == null)
                return false;

            // Returns true once the download completes; any exception yields false.
            await _mgr.DownloadUpdatesAsync(update).ConfigureAwait(false);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
