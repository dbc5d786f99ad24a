namespace ValreFen.Components.Services;

/// <summary>
/// Instance-Interface für Modale um bei Close auch aus der History zu entfernen
/// </summary>
public interface IModalInstance
{
    /// <summary>
    /// Schliesst das Modal und entfernt es aus der History
    /// </summary>
    /// <param name="viaBackButton">true = Modal geschlossen über "Zurück"-Button (nicht nochmal navigieren)</param>
    Task CloseAsync(bool viaBackButton = false);
}
