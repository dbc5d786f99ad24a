namespace ValreFen.Services;

/// <summary>
/// Both scan methods return null when the user cancels, so callers must handle null as well as a
/// scanned string. Check IsAvailable before opening the scanner.
/// </summary>
public interface IQrScannerService
{
    /// <summary>
    /// Prüft ob der QR-Scanner auf dem aktuellen Gerät verfügbar ist.
    /// </summary>
    bool IsAvailable { get; }

    /// <summary>
    /// Öffnet den QR-Scanner. Gibt den gescannten Code zurück oder null wenn abgebrochen.
    /// </summary>
    Task<string?> ScanAsync();

    /// <summary>
    /// Öffnet den QR-Scanner. Gibt den gescannten Code zurück oder null wenn abgebrochen.
    /// </summary>
    Task<string?> ScanQrCodeAsync();
}
