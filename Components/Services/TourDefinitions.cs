using ValreFen.Components.Pages;

namespace ValreFen.Components.Services;

/// <summary>
/// Zentrale Definitionen aller Produkt-Touren.
/// </summary>
public static class TourDefinitions
{
    /// <summary>
    /// Registriert alle Touren beim TourService.
    /// </summary>
    public static void RegisterAll(TourService tourService)
    {
    }
}
