using System.Collections;
using System.Globalization;
using Blazored.LocalStorage;
using ValreFen.Services;
using StringResources = ValreFen.Resources.Strings.Resources;

namespace ValreFen.Components.Services;

/// <summary>
/// Reads the UI texts from the Resources resx files in the chosen language. The language is a
/// device setting and stored under LocalStorageKeys.AppLanguage; "de" is the default.
/// </summary>
public class LocalizationService : ILocalizationService
{
    public record LanguageInfo(string Code, string DisplayName);

    public static readonly IReadOnlyList<LanguageInfo> AvailableLanguages = new List<LanguageInfo>
    {
        new("de", "Deutsch"),
        new("en", "English")
    };

    private const string DefaultLanguage = "de";

    private readonly ILocalStorageService _localStorage;
    private bool _initialized;

    public LocalizationService(ILocalStorageService localStorage)
    {
        _localStorage = localStorage;
    }

    public string CurrentLanguage { get; private set; } = DefaultLanguage;

    public CultureInfo CurrentCulture { get; private set; } = new(DefaultLanguage);

    public event Action OnLanguageChanged;

    /// <summary>
    /// A key with no text comes back as the key itself, so a gap shows on screen.
    /// </summary>
    public string this[string key] => GetString(key);

    public string GetString(string key)
        => StringResources.ResourceManager.GetString(key, CurrentCulture) ?? key;

    /// <summary>
    /// All texts whose key starts with the prefix, joined by spaces (search keywords).
    /// </summary>
    public string GetValuesWithPrefix(string prefix)
    {
        var set = StringResources.ResourceManager.GetResourceSet(CurrentCulture, true, true);
        if (set == null)
            return string.Empty;
        return string.Join(" ", set.Cast<DictionaryEntry>()
            .Where(e => ((string)e.Key).StartsWith(prefix, StringComparison.Ordinal))
            .Select(e => e.Value as string));
    }

    /// <summary>
    /// Loads the stored language once; it needs JS interop, so callers run it after the first render.
    /// </summary>
    public async Task InitializeAsync()
    {
        if (_initialized)
            return;
        var stored = await _localStorage.GetItemAsStringAsync(LocalStorageKeys.AppLanguage);
        Apply(stored);
        _initialized = true;
    }

    public async Task SetLanguageAsync(string languageCode)
    {
        Apply(languageCode);
        _initialized = true;
        await _localStorage.SetItemAsStringAsync(LocalStorageKeys.AppLanguage, CurrentLanguage);
        OnLanguageChanged?.Invoke();
    }

    private void Apply(string languageCode)
    {
        // Unknown or blank codes fall back to German.
        CurrentLanguage = AvailableLanguages.Any(l => l.Code == languageCode) ? languageCode : DefaultLanguage;
        CurrentCulture = new CultureInfo(CurrentLanguage);
        StringResources.Culture = CurrentCulture;
    }
}
