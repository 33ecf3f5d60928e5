/*
 * Loads the embedded JSON string tables once, at construction, each keyed by a lowercased language
 * code cut from its resource name, and serves text for the current language. SetLanguage accepts
 * only a loaded code, updates the UI culture and raises LanguageChanged, after which T reads from
 * the new table and formats the found text with any arguments.
 */
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace GarriRo.Application.Services;

public record LanguageInfo(string Code, string DisplayName);

/// <summary>
/// JSON-backed i18n. Resource files are embedded in the Application assembly
/// at Resources/i18n/{lang}.json as (language code → dictionary of keys).
/// Missing key in current language falls back to the intermediate fallback language,
/// then to English, then to the key itself.
/// </summary>
public class LocalizationService : ILocalizationService
{
    /// <summary>
    /// Used only if an embedded file's name yields exactly this code, and T skips it when it is
    /// already the current language.
    /// </summary>
    private const string IntermediateFallbackLanguage = "fallback-language";

    // lang → (key → value)
    private readonly Dictionary<string, Dictionary<string, string>> _resources = new();
    private readonly List<LanguageInfo> _languages = new();
    /// <summary>
    /// Starts as "en" even when no English table was loaded; the constructor adds an empty one only
    /// when no file loaded at all.
    /// </summary>
    private string _language = "en";

    public string Language => _language;
    public IReadOnlyList<LanguageInfo> AvailableLanguages => _languages;

    public event EventHandler? LanguageChanged;

    public LocalizationService()
    {
        LoadEmbeddedResources();
        if (_resources.Count == 0)
        {
            _resources["en"] = new Dictionary<string, string>();
            _languages.Add(new LanguageInfo("en", "English"));
        }
    }

    public void SetLanguage(string lang)
    {
        // Null is read as "en" and codes are lowercased to match the keys built at load, so "DE"
        // selects "de"; an unknown code becomes "en".
        lang = (lang ?? "en").ToLowerInvariant();
        if (!_resources.ContainsKey(lang)) lang = "en";
        if (_language == lang) return;

        _language = lang;
        try
        {
            System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo(_language);
        }
        catch
        {
            // Unknown language code — leave UI culture as is.
        }
        LanguageChanged?.Invoke(this, EventArgs.Empty);
    }

    public string T(string key, params object[] args)
    {
        if (_resources.TryGetValue(_language, out var dict) && dict.TryGetValue(key, out var value))
        {
            // Without arguments the text is returned unformatted, so braces in it need no
            // escaping; with arguments string.Format throws a FormatException if a placeholder
            // index has no matching argument.
            return args.Length == 0 ? value : string.Format(value, args);
        }

        if (_language != IntermediateFallbackLanguage && _resources.TryGetValue(IntermediateFallbackLanguage, out var fallback) && fallback.TryGetValue(key, out var fv))
        {
            return args.Length == 0 ? fv : string.Format(fv, args);
        }

        if (_language != "en" && _resources.TryGetValue("en", out var en) && en.TryGetValue(key, out var ev))
        {
            return args.Length == 0 ? ev : string.Format(ev, args);
        }

        return key;
    }

    private void LoadEmbeddedResources()
    {
        var assembly = Assembly.GetExecutingAssembly();
        const string prefix = "GarriRo.Application.Resources.i18n.";
        const string suffix = ".json";

        foreach (var name in assembly.GetManifestResourceNames())
        {
            if (!name.StartsWith(prefix, StringComparison.Ordinal) ||
                !name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase)) continue;

            // Example: "GarriRo.Application.Resources.i18n.de.json" gives "de". Replace removes
            // every ".json" occurrence, not only the suffix.
            var lang = name.Substring(prefix.Length).Replace(suffix, "", StringComparison.OrdinalIgnoreCase).ToLowerInvariant();
            try
            {
                using var stream = assembly.GetManifestResourceStream(name);
                if (stream is null) continue;
                using var reader = new StreamReader(stream);
                var json = reader.ReadToEnd();
                var dict = JsonSerializer.Deserialize<Dictionary<string, string>>(json);
                if (dict is null) continue;

                _resources[lang] = dict;
                // A LANG_DISPLAY_NAME entry in the file names the language in AvailableLanguages;
                // otherwise the code is shown in capitals, such as "DE".
                var display = dict.TryGetValue("LANG_DISPLAY_NAME", out var d) ? d : lang.ToUpperInvariant();
                _languages.Add(new LanguageInfo(lang, display));
            }
            catch
            {
                // Skip the file, don't crash.
            }
        }
    }
}
