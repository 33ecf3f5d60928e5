using System.ComponentModel;
using GarriRo.Application.Services;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Global singleton proxy that implements INotifyPropertyChanged and FORWARDS
/// all property change events from the real ILocalizationService (curated app
/// catalog). This allows XAML bindings to {Binding Source={x:Static services:LocalizationProxy.Instance}, Path=[key]}
/// to automatically refresh on language changes, without touching any view code-behind.
/// </summary>
public class LocalizationProxy : INotifyPropertyChanged
{
    /// <summary>
    /// One shared instance, so XAML can reach it through x:Static before any service is bound.
    /// </summary>
    public static LocalizationProxy Instance { get; } = new();

    private ILocalizationService? _service;

    private LocalizationProxy() { }

    // Called once ILocalizationService is initialized
    public void Bind(ILocalizationService service)
    {
        // Unhooks the previous service on rebind, so a replaced service no longer raises refreshes
        // here.
        if (_service is not null)
            _service.LanguageChanged -= OnLanguageChanged;

        _service = service;
        _service.LanguageChanged += OnLanguageChanged;
        // Raises the change at once, so bindings evaluated before Bind (showing raw keys) refresh.
        OnLanguageChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Before Bind, or when the service returns null, the key itself is shown.
    /// </summary>
    public string this[string key] => _service?.T(key) ?? key;

    public string T(string key, params object[] args) => _service?.T(key, args) ?? key;

    public string Language => _service?.Language ?? "fr";

    /// <summary>Forward change events so WPF binding subscriptions stay alive.</summary>
    private void OnLanguageChanged(object? sender, EventArgs e)
    {
        // "Item[]" is the name WPF listens on for indexer bindings; it refreshes every [key]
        // binding at once.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Language"));
    }

    public event PropertyChangedEventHandler? PropertyChanged;
}
