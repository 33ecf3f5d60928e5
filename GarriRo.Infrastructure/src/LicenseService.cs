/*
 * Decides whether the app runs under a valid license, an active trial or neither, combining an
 * offline key checked against this machine's hardware ID, remote credentials cached in the license
 * registry, and a trial start date mirrored into a second store. The constructor loads the
 * persisted model into _state, reconciles the trial anchor across both stores and writes it back.
 * Every later query and activation reads or changes that one in-memory model and persists it
 * through _registry. Remote ownership counts only while the cached token matches this hardware,
 * has not expired and was verified within the offline grace period.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Infrastructure.Security;

namespace GarriRo.Infrastructure;

public class LicenseService : ILicenseService
{
    private readonly LicenseRegistry _registry;
    private readonly LicenseValidator _validator;
    private readonly TrialManager _trialManager;
    private readonly TrialRegistryStore _trialRegistryStore;
    private readonly IRemoteLicenseService? _remote;
    private readonly string _hardwareId;

    /// <summary>
    /// In-memory copy of the registry model, loaded once in the constructor; changes reach disk
    /// only where SaveLicense or Save is called explicitly.
    /// </summary>
    private LicenseRegistryModel _state;

    /// <summary>
    /// How long remote ownership keeps working without a successful VerifyRemoteAsync: last
    /// verified six days ago still passes, seven days or more fails.
    /// </summary>
    private static readonly TimeSpan OfflineGracePeriod = TimeSpan.FromDays(7);

    /// <summary>
    /// Every dependency defaults to a new instance, so the parameterless form works; remote stays
    /// null unless supplied, which makes both remote methods return failure results.
    /// </summary>
    public LicenseService(
        LicenseRegistry? registry = null,
        LicenseValidator? validator = null,
        TrialManager? trialManager = null,
        TrialRegistryStore? trialRegistryStore = null,
        IRemoteLicenseService? remote = null)
    {
        _registry = registry ?? new LicenseRegistry();
        _validator = validator ?? new LicenseValidator();
        _trialManager = trialManager ?? new TrialManager();
        _trialRegistryStore = trialRegistryStore ?? new TrialRegistryStore();
        _remote = remote;
        // Computed once per instance; validation, activation and remote calls all bind to this
        // value.
        _hardwareId = HardwareIdGenerator.GetHardwareId();
        _state = _registry.LoadLicense();

        // Anchor the trial start to the earliest instant found across the
        // two stores, so wiping one still leaves the other to defend the
        // legacy trial.
        var now = DateTime.UtcNow;
        DateTime? earliest = null;
        var hkcuAnchor = _trialRegistryStore.FirstLaunchUtc;
        if (hkcuAnchor is not null) earliest = hkcuAnchor;
        // The older of the two anchors wins: a registry start five days earlier than the second
        // store's anchor replaces it.
        if (_state.TrialStarted is { } legacyTrial && (earliest is null || legacyTrial < earliest.Value))
        {
            earliest = legacyTrial;
        }
        // Fresh install with no prior data: anchor to now.
        if (earliest is null && string.IsNullOrWhiteSpace(_state.LicenseKey))
        {
            earliest = now;
        }
        // Writes the chosen anchor to both stores so they agree on the next launch; SaveLicense
        // also rewrites the key, as an empty string when there is none.
        if (earliest is not null)
        {
            _state.TrialStarted = earliest;
            _trialRegistryStore.RecordFirstLaunch(earliest.Value);
            _registry.SaveLicense(_state.LicenseKey ?? string.Empty, earliest.Value);
        }

        // Stamp the heartbeat on every successful load/launch.
        _trialRegistryStore.Heartbeat(now);
    }

    public string? LicenseKey => _state.LicenseKey;

    /// <summary>
    /// Public accessor for the tampering signal.
    /// </summary>
    public bool IsTampered => _trialRegistryStore.IsTampered;

    public bool IsLicenseValid()
    {
        // Remote ownership wins if credentials are present and currently valid;
        // otherwise we fall back to the legacy offline key.
        if (HasValidRemoteOwnership()) return true;
        // A blank offline key fails without calling the validator.
        return !string.IsNullOrWhiteSpace(_state.LicenseKey) && _validator.Validate(_state.LicenseKey, _hardwareId);
    }

    public string? RemoteEmail => _state.RemoteEmail;
    public string? RemoteTier => _state.RemoteTier;
    public DateTime? RemoteExpiresAt => _state.RemoteExpiresAt;

    /// <summary>
    /// Checks in order: token and key present, stored hardware ID blank or equal ignoring case,
    /// expiry not passed, then the grace period; a blank RemoteHardwareId skips the hardware check.
    /// </summary>
    private bool HasValidRemoteOwnership()
    {
        if (string.IsNullOrWhiteSpace(_state.RemoteToken)) return false;
        if (string.IsNullOrWhiteSpace(_state.RemoteLicenseKey)) return false;
        // Hardware binding: a remote token issued on a different machine
        // cannot be used on this machine without a renewal.
        if (!string.IsNullOrWhiteSpace(_state.RemoteHardwareId)
            && !string.Equals(_state.RemoteHardwareId, _hardwareId, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        if (_state.RemoteExpiresAt is { } exp && exp < DateTime.UtcNow) return false;
        // A missing verification time becomes MinValue, so the elapsed span is enormous and
        // ownership fails.
        var lastVerified = _state.LastVerifiedAt ?? DateTime.MinValue;
        return (DateTime.UtcNow - lastVerified) < OfflineGracePeriod;
    }

    public bool IsTrialActive()
    {
        // The tampering signal ends the trial regardless of dates.
        if (_trialRegistryStore.IsTampered) return false;
        var start = _trialManager.GetTrialStartDate(_state.TrialStarted);
        // Active only while unexpired and no license, offline or remote, is valid, so a licensed
        // user never sees a trial.
        return !_trialManager.IsTrialExpired(start) && !IsLicenseValid();
    }

    public int TrialDaysRemaining
    {
        get
        {
            if (!IsTrialActive()) return 0;
            var start = _trialManager.GetTrialStartDate(_state.TrialStarted);
            var minutes = _trialManager.GetRemainingMinutes(start);
            // Rounds remaining minutes up to whole days: 1441 minutes gives 2, 1440 gives 1, 1
            // gives 1.
            return minutes <= 0 ? 0 : (int)Math.Ceiling(minutes / 1440.0);
        }
    }

    public bool IsExpired()
    {
        // Tampering counts as expired; otherwise this check consults only the offline key, not
        // remote ownership, and needs both a failing key and an expired trial.
        if (_trialRegistryStore.IsTampered) return true;
        var start = _trialManager.GetTrialStartDate(_state.TrialStarted);
        // An absent key is validated as an empty string.
        return !_validator.Validate(_state.LicenseKey ?? string.Empty, _hardwareId)
            && _trialManager.IsTrialExpired(start);
    }

    public bool ActivateLicense(string licenseKey)
    {
        if (String.IsNullOrWhiteSpace(licenseKey)) return false;
        // The key must validate against this hardware before anything is stored.
        if (!_validator.Validate(licenseKey, _hardwareId)) return false;
        _state.LicenseKey = licenseKey;
        // Keeps the existing trial anchor, as resolved by the trial manager, so SaveLicense
        // receives a start value alongside the new key.
        _state.TrialStarted = _trialManager.GetTrialStartDate(_state.TrialStarted);
        _registry.SaveLicense(licenseKey, _state.TrialStarted.Value);
        // On success the second trial store is cleared.
        _trialRegistryStore.Clear();
        return true;
    }

    public void RenewTrial()
    {
        // Persists whatever start the trial manager resolves from the current one; the second
        // trial store is not touched.
        var start = _trialManager.GetTrialStartDate(_state.TrialStarted);
        _state.TrialStarted = start;
        _registry.SaveLicense(_state.LicenseKey ?? string.Empty, start);
    }

    /// <summary>
    /// Calls the remote service to exchange email + license key for a token
    /// bound to this hardware. On success the credentials are persisted to
    /// the registry.
    /// </summary>
    public async Task<RemoteLicenseActivationResult> ActivateRemoteAsync(string email, string licenseKey, CancellationToken ct = default)
    {
        // Failures come back as results carrying an English and an Italian message rather than as
        // exceptions.
        if (_remote is null)
            return new RemoteLicenseActivationResult(false, null, null, null, "Remote service not configured", "Servizio remoto non configurato");

        // Null inputs become empty strings and surrounding whitespace is stripped before
        // validation and storage.
        email = (email ?? string.Empty).Trim();
        licenseKey = (licenseKey ?? string.Empty).Trim();

        if (!EmailValidator.IsValid(email))
            return new RemoteLicenseActivationResult(false, null, null, null, "Invalid email", "Email non valida");
        if (string.IsNullOrWhiteSpace(licenseKey))
            return new RemoteLicenseActivationResult(false, null, null, null, "License key required", "Chiave licenza obbligatoria");

        RemoteLicenseActivationResult? result;
        try
        {
            result = await _remote.ActivateAsync(email, licenseKey, _hardwareId, ct);
        }
        catch (OperationCanceledException)
        {
            // Cancellation propagates to the caller; any other exception becomes a network-failure
            // result with the exception message, leaving state unchanged.
            throw;
        }
        catch (Exception ex)
        {
            return RemoteLicenseActivationResult.Network(ex.Message);
        }

        if (result is null)
            return new RemoteLicenseActivationResult(false, null, null, null, "Activation service unavailable", "Servizio di attivazione non disponibile");
        // A server-side failure is passed through unchanged.
        if (!result.Success)
            return result;
        // A success without a token is treated as failure, so nothing is stored.
        if (string.IsNullOrWhiteSpace(result.Token))
            return new RemoteLicenseActivationResult(false, null, null, null, "Malformed response", "Risposta malformata");

        // Stores the trimmed email and key with token, tier and expiry, stamps LastVerifiedAt with
        // now so the grace period restarts, binds to this hardware ID, then persists the whole
        // model and clears the second trial store.
        _state.RemoteEmail = email;
        _state.RemoteLicenseKey = licenseKey;
        _state.RemoteToken = result.Token;
        _state.RemoteTier = result.Tier;
        _state.RemoteExpiresAt = result.ExpiresAt;
        _state.LastVerifiedAt = DateTime.UtcNow;
        _state.RemoteHardwareId = _hardwareId;
        _registry.Save(_state);
        _trialRegistryStore.Clear();
        return result;
    }

    /// <summary>
    /// Re-validates the remote token and clears stored credentials when
    /// the server responds with a definitive negative answer.
    /// </summary>
    public async Task<RemoteLicenseVerificationResult> VerifyRemoteAsync(CancellationToken ct = default)
    {
        // Without a remote service or a stored token and key, it reports a network result and
        // changes nothing; thrown errors and a null reply do the same, so transient failures never
        // revoke credentials.
        if (_remote is null || string.IsNullOrWhiteSpace(_state.RemoteToken) || string.IsNullOrWhiteSpace(_state.RemoteLicenseKey))
            return RemoteLicenseVerificationResult.Network();

        RemoteLicenseVerificationResult? result;
        try
        {
            result = await _remote.VerifyAsync(_state.RemoteLicenseKey!, _hardwareId, _state.RemoteToken!, ct);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            return RemoteLicenseVerificationResult.Network();
        }

        if (result is null)
            return RemoteLicenseVerificationResult.Network();

        if (result.Valid)
        {
            // Uses the server's verification time when given, otherwise now; tier and expiry are
            // overwritten only when the server supplies them.
            _state.LastVerifiedAt = result.LastVerifiedAt ?? DateTime.UtcNow;
            if (result.Tier is not null) _state.RemoteTier = result.Tier;
            if (result.ExpiresAt is not null) _state.RemoteExpiresAt = result.ExpiresAt;
            _registry.Save(_state);
            return result;
        }

        // Definitive negative answer: drop local credentials so the operator
        // re-enters their license.
        var revoke = result.Reason switch
        {
            "License revoked by refund" or "License expired or outside refund window" or "License not found" or "Hardware mismatch" or "License has been superseded" => true,
            _ => false,
        };
        // Only the five exact reason strings, compared case-sensitively, clear credentials; any
        // other negative reason returns the result but keeps them, so ownership lasts until the
        // grace period runs out.
        if (revoke)
        {
            // Clearing every remote field, including the hardware binding and LastVerifiedAt,
            // makes HasValidRemoteOwnership fail at once; the offline key and trial data stay.
            _state.RemoteToken = null;
            _state.RemoteEmail = null;
            _state.RemoteLicenseKey = null;
            _state.RemoteTier = null;
            _state.RemoteExpiresAt = null;
            _state.LastVerifiedAt = null;
            _state.RemoteHardwareId = null;
            _registry.Save(_state);
        }
        return result;
    }

    /// <summary>
    /// Snapshot of the currently cached remote ownership credentials, if any.
    /// </summary>
    public RemoteLicenseCredentials? GetRemoteCredentials()
    {
        // Returns null unless both key and token are stored; the hardware ID given is this
        // machine's, not the stored RemoteHardwareId.
        if (string.IsNullOrWhiteSpace(_state.RemoteLicenseKey) || string.IsNullOrWhiteSpace(_state.RemoteToken))
            return null;
        return new RemoteLicenseCredentials(_state.RemoteLicenseKey!, _hardwareId, _state.RemoteToken!);
    }
}
