/*
 * Backs a WPF licence screen. The bound Email and LicenseKey inputs feed three commands that call
 * ILicenseService for remote activation, offline key activation or trial renewal. Each command
 * writes its outcome into StatusMessage. On success it raises change notifications for the
 * read-only flags and remote details, which are read from the service again on every get. Only the
 * remote command is gated, by IsBusy, and each change of IsBusy makes WPF's CommandManager requery
 * CanExecute so bound buttons update.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GarriRo.Application.Interfaces;

namespace GarriRo.Presentation.ViewModels;

public class LicenseActivationViewModel : INotifyPropertyChanged
{
    private readonly ILicenseService _licenseService;
    private bool _isBusy;

    public LicenseActivationViewModel(ILicenseService licenseService)
    {
        _licenseService = licenseService;
        // While IsBusy is true the remote command is disabled, so a bound button cannot start a
        // second activation during an await.
        ActivateRemoteCommand = new AsyncDelegateCommand(ActivateRemoteAsync, () => !IsBusy);
        ActivateLegacyCommand = new DelegateCommand(ActivateLegacy);
        RenewTrialCommand = new DelegateCommand(RenewTrial);
    }

    private string _licenseKey = string.Empty;
    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    public string LicenseKey
    {
        get => _licenseKey;
        set => SetProperty(ref _licenseKey, value);
    }

    private string _email = string.Empty;

    private string _statusMessage = string.Empty;
    public string StatusMessage
    {
        get => _statusMessage;
        set => SetProperty(ref _statusMessage, value);
    }

    public bool IsBusy
    {
        get => _isBusy;
        private set
        {
            // SetProperty returns true only on a real change, so the requery fires only when the
            // busy state flips.
            if (SetProperty(ref _isBusy, value))
                CommandManager.InvalidateRequerySuggested();
        }
    }

    public ICommand ActivateRemoteCommand { get; }
    public ICommand ActivateLegacyCommand { get; }
    public ICommand RenewTrialCommand { get; }

    /// <summary>
    /// Each get asks the service again, so bindings see new values only after RefreshLicenseFlags
    /// raises PropertyChanged.
    /// </summary>
    public bool IsLicenseValid => _licenseService.IsLicenseValid();
    public bool IsTrialActive => _licenseService.IsTrialActive();
    public bool IsExpired => _licenseService.IsExpired();

    public string CurrentEmail => _licenseService.RemoteEmail;
    public string CurrentTier => _licenseService.RemoteTier;
    public string CurrentExpiresAtText
    {
        get
        {
            var exp = _licenseService.RemoteExpiresAt;
            // A missing expiry date with a non-null tier is shown as a lifetime licence. With a
            // null tier the text is empty.
            if (exp is null)
                return _licenseService.RemoteTier is not null ? "Licence à vie" : "";
            // The expiry is converted to local time and formatted as day/month/year.
            return $"Expire le {exp.Value.ToLocalTime():dd/MM/yyyy}";
        }
    }

    private async Task ActivateRemoteAsync()
    {
        // Whitespace-only input counts as missing, and the service is not called.
        if (string.IsNullOrWhiteSpace(Email) || string.IsNullOrWhiteSpace(LicenseKey))
        {
            StatusMessage = "Email and license key are required.";
            return;
        }

        IsBusy = true;
        StatusMessage = "Activating…";
        try
        {
            // Surrounding spaces are trimmed and the key is upper-cased before sending, so user
            // typing variations are normalized.
            var r = await _licenseService.ActivateRemoteAsync(Email.Trim(), LicenseKey.Trim().ToUpperInvariant());
            if (r.Success)
            {
                StatusMessage = $"✓ {r.Tier} license activated for {Email}.";
                // The key is cleared only on success, so after a failure it stays in the box for
                // correction.
                LicenseKey = string.Empty;
                RefreshLicenseFlags();
            }
            else
            {
                StatusMessage = "✗ " + FormatActivationError(r);
            }
        }
        catch (Exception ex)
        {
            // Exceptions are shown rather than rethrown. This matters because the command runs
            // through async void, where an escaping exception has no caller to reach.
            StatusMessage = "✗ Error: " + ex.Message;
        }
        finally
        {
            // The finally block re-enables the command after success, failure or exception alike.
            IsBusy = false;
        }
    }

    /// <summary>
    /// Known error codes map to fixed texts. An unknown code falls back to Message, then the code
    /// itself, then a generic text. For example, max_devices with MaxDevices 3 gives "Maximum of 3
    /// device(s) reached…".
    /// </summary>
    private static string FormatActivationError(RemoteLicenseActivationResult r) => r.Error switch
    {
        "invalid_key"  => "Unknown key. Check spelling of the key received by email.",
        "wrong_email"  => "This key is not associated with this email address.",
        "max_devices"  => $"Maximum of {r.MaxDevices} device(s) reached for this license. Contact support.",
        "expired"      => "This license has expired.",
        "revoked"      => "License revoked. Contact support.",
        "network"      => "Server unreachable. " + r.Message,
        "bad_request"  => "Invalid request. Check your input.",
        "not_configured" => "License server not configured on this device. Use an offline key.",
        _              => r.Message ?? r.Error ?? "Unknown error."
    };

    private void ActivateLegacy()
    {
        // Passes the raw LicenseKey, without the trimming and upper-casing the remote path
        // applies.
        if (_licenseService.ActivateLicense(LicenseKey))
        {
            StatusMessage = "✓ Offline license activated.";
            RefreshLicenseFlags();
        }
        else
        {
            StatusMessage = "✗ Invalid offline key.";
        }
    }

    private void RenewTrial()
    {
        _licenseService.RenewTrial();
        StatusMessage = "Trial period renewed.";
        RefreshLicenseFlags();
    }

    /// <summary>
    /// Notifies every service-backed property so bindings re-read them. A new service-backed
    /// property must be added here to refresh after activation.
    /// </summary>
    private void RefreshLicenseFlags()
    {
        OnPropertyChanged(nameof(IsLicenseValid));
        OnPropertyChanged(nameof(IsExpired));
        OnPropertyChanged(nameof(IsTrialActive));
        OnPropertyChanged(nameof(CurrentEmail));
        OnPropertyChanged(nameof(CurrentTier));
        OnPropertyChanged(nameof(CurrentExpiresAtText));
    }

    // INPC
    public event PropertyChangedEventHandler? PropertyChanged;
    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    /// <summary>
    /// If the old and new values are equal by the default comparer, nothing is raised and false is
    /// returned, letting callers act only on real changes.
    /// </summary>
    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value)) return false;
        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    /// <summary>
    /// Always executable. Its CanExecuteChanged subscriptions are forwarded to
    /// CommandManager.RequerySuggested.
    /// </summary>
    private class DelegateCommand(Action execute) : ICommand
    {
        public bool CanExecute(object? parameter) => true;
        public void Execute(object? parameter) => execute();
        public event EventHandler? CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }

    private class AsyncDelegateCommand(Func<Task> execute, Func<bool> canExecute) : ICommand
    {
        public bool CanExecute(object? parameter) => canExecute();
        /// <summary>
        /// async void is used because ICommand.Execute returns void. ActivateRemoteAsync catches
        /// its own exceptions.
        /// </summary>
        public async void Execute(object? parameter) => await execute();
        public event EventHandler? CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}
