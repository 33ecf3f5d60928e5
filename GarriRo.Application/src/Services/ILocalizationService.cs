namespace GarriRo.Application.Services;

/// <summary>
/// Exposes the current language and the available ones. T formats a key with optional arguments.
/// </summary>
public interface ILocalizationService
{
    string Language { get; }

    IReadOnlyList<LanguageInfo> AvailableLanguages { get; }

    void SetLanguage(string lang);

    string T(string key, params object[] args);

    event EventHandler LanguageChanged;
}
