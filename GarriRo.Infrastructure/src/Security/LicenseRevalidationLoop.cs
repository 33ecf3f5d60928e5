using System;
using System.Threading;
using System.Threading.Tasks;
using GarriRo.Application.Interfaces;

namespace GarriRo.Infrastructure.Security;

/// <summary>
/// Background loop that periodically re-verifies the remote license.
///
/// The first check runs after <see cref="InitialDelay"/>, then one check per interval
/// (4 hours by default). Failures other than cancellation are ignored.
/// </summary>
public class LicenseRevalidationLoop : IDisposable
{
    private static readonly TimeSpan DefaultInterval = TimeSpan.FromHours(4);
    private static readonly TimeSpan InitialDelay = TimeSpan.FromMinutes(1);

    private readonly ILicenseService _license;
    private readonly TimeSpan _interval;
    private CancellationTokenSource? _cts;
    private Task? _task;

    public LicenseRevalidationLoop(ILicenseService license, TimeSpan? interval = null)
    {
        _license = license;
        _interval = interval ?? DefaultInterval;
    }

    public void Start()
    {
        // A second Start while running does nothing; after Dispose clears _cts it can start again.
        if (_cts is not null) return;
        _cts = new CancellationTokenSource();
        _task = Task.Run(() => Run(_cts.Token));
    }

    private async Task Run(CancellationToken ct)
    {
        try
        {
            // With the default interval, checks run at 1 min, 4 h 1 min, 8 h 1 min, and so on.
            await Task.Delay(InitialDelay, ct);
            while (!ct.IsCancellationRequested)
            {
                // Cancellation is rethrown so it ends the loop; any other failure waits a full
                // interval before the next try.
                try { await _license.VerifyRemoteAsync(ct); } catch (OperationCanceledException) { throw; } catch { /* transient */ }
                await Task.Delay(_interval, ct);
            }
        }
        catch (OperationCanceledException) { /* clean shutdown */ }
    }

    public void Dispose()
    {
        // Cancels without waiting for _task; a check in progress ends through its token.
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = null;
    }
}
