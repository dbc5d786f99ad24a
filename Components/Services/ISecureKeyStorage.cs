using Configuration = ObveVik.Client.Configuration;

namespace ValreFen.Components.Services;

/// <summary>
/// Interface für plattformspezifische sichere Passwort-Speicherung
/// Verwendet native Keystore-Mechanismen für maximale Sicherheit
/// </summary>
public interface ISecureKeyStorage
{
    /// <summary>
    /// Speichert einen API Key plattformübergreifend
    /// </summary>
    void StoreApiKey(
        string relayHost,
        string relayUser,
        string apiKey,
        string? apiBaseUrl = null);
    
    /// <summary>
    /// Ruft einen gespeicherten API Key ab
    /// </summary>
    string? GetApiKey(string relayHost, string relayUser);
    
    /// <summary>
    /// Löscht einen gespeicherten API Key
    /// </summary>
    void RemoveApiKey(string relayHost, string relayUser);
    
    /// <summary>
    /// Prüft, ob Credentials gespeichert sind
    /// </summary>
    bool HasCredentials { get; }

    /// <summary>
    /// Setzt die aktuell ausgewählte Gastronomie für Config-Abruf
    /// </summary>
    void SetCurrentGastronomy(string relayHost, string relayUser, string? gastroId);
    
    /// <summary>
    /// Gibt die aktuelle Konfiguration mit gespeichertem API Key zurück
    /// </summary>
    Configuration GetCurrentConfiguration();

    /// <summary>
    /// Löscht alle gespeicherten Credentials (z.B. bei Logout)
    /// </summary>
    void ClearAll();
}
