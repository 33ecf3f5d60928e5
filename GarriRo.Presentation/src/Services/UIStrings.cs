using GarriRo.Application.Services;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Localised strings for code-behind UI text, resolved through the registered
/// localisation service; falls back to French / the key itself when unavailable.
/// </summary>
public static class UIStrings
{
    /// <summary>Current locale, for formatting values shown to the operator.</summary>
    public static string Lang
    {
        get
        {
            try
            {
                // Any failure resolving the service, or a missing service or language, falls back
                // to "fr".
                return (App.ServiceProvider?.GetService(typeof(ILocalizationService)) as ILocalizationService)?.Language ?? "fr";
            }
            catch
            {
                return "fr";
            }
        }
    }

    /// <summary>Localise an arbitrary key — used by code-behind UI text.</summary>
    public static string Get(string key)
    {
        try
        {
            // Returns the key itself when the service is absent or throws, so text never comes out
            // empty.
            return (App.ServiceProvider?.GetService(typeof(ILocalizationService)) as ILocalizationService)?.T(key) ?? key;
        }
        catch
        {
            return key;
        }
    }
}
