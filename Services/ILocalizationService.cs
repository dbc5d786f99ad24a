using System.Globalization;

namespace ValreFen.Services;

/// <summary>
/// Lokalisierungs-Service (CLIENT-Side)
/// </summary>
public interface ILocalizationService
{
    /// <summary>
    /// Aktuelle Sprache (z.B. "en-US", "de-DE")
    /// </summary>
    string CurrentLanguage { get; }

    /// <summary>
    /// Aktuelle Kultur (Culture)
    /// </summary>
    CultureInfo CurrentCulture { get; }

    /// <summary>
    /// Event wenn sich die Sprache ändert
    /// </summary>
    event Action OnLanguageChanged;

    /// <summary>
    /// Holt übersetzten Text
    /// </summary>
    /// <param name="key">Übersetzungsschlüssel</param>
    /// <returns>Der übersetzte Text</returns>
    string GetString(string key);

    /// <summary>
    /// Bereitet Übersetzungen vor (Laden verfügbarer Sprachen)
    /// </summary>
    Task InitializeAsync();

    /// <summary>
    /// Setzt die Anzeigesprache
    /// </summary>
    Task SetLanguageAsync(string languageCode);
}
