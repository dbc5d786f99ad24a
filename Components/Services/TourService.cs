using Microsoft.AspNetCore.Components;
using ValreFen.Components.Controls;

namespace ValreFen.Components.Services;

/// <summary>
/// Service zur Verwaltung von Produkt-Touren.
/// Touren können von überall gestartet werden (Modals, Buttons, URL).
/// </summary>
public class TourService
{
    private readonly Dictionary<string, TourDefinition> _tours = new();
    private readonly NavigationManager _navigationManager;
    private TourDefinition? _activeTour;
    private TourContext? _activeContext;
    private GuidedTour? _tourComponent;

    /// <summary>
    /// Event wird gefeuert wenn eine Tour startet/endet
    /// </summary>
    public event Action? OnTourStateChanged;

    public TourService(NavigationManager navigationManager)
    {
        _navigationManager = navigationManager;
    }

    /// <summary>
    /// Registriert eine Tour-Definition.
    /// </summary>
    public void RegisterTour(TourDefinition tour)
    {
        // A later registration with the same Id replaces the earlier one.
        _tours[tour.Id] = tour;
    }

    /// <summary>
    /// Registriert die GuidedTour-Komponente für diese Session.
    /// </summary>
    public void RegisterTourComponent(GuidedTour component)
    {
        _tourComponent = component;
    }
    
    /// <summary>
    /// Gibt die GuidedTour-Komponente zurück.
    /// </summary>
    public GuidedTour? GetTourComponent()
    {
        return _tourComponent;
    }

    /// <summary>
    /// Gibt die Steps der aktuell aktiven Tour zurück.
    /// </summary>
    public List<TourStep> GetActiveSteps()
    {
        // With no active tour an empty new list is returned, never null.
        return _activeTour?.Steps ?? new List<TourStep>();
    }

    /// <summary>
    /// Prüft ob eine Tour existiert.
    /// </summary>
    public bool HasTour(string tourId)
    {
        return _tours.ContainsKey(tourId);
    }

    /// <summary>
    /// Startet eine Tour nach Verzögerung (für Modal-Animation).
    /// </summary>
    public async Task StartTourAsync(string tourId, TourContext? context = null)
    {
        if (!_tours.TryGetValue(tourId, out var tour))
        {
            Console.WriteLine($"[TourService] Tour '{tourId}' not found");
            return;
        }

        _activeTour = tour;
        _activeContext = context ?? new TourContext();

        // BeforeStart-Callback ausführen (z.B. Modal öffnen)
        if (tour.BeforeStart != null)
        {
            // BeforeStart is started without waiting for it; after it finishes,
            // ExecuteBeforeStartAsync ends the tour, so the component may be closed while the
            // steps are still showing.
            _ = ExecuteBeforeStartAsync(tour, _activeContext);
        }

        // Kurz warten bis Modal sichtbar ist
        await Task.Delay(tour.ModalOpenDelay);
        
        // Steps in GuidedTour-Komponente übernehmen und starten
        if (_tourComponent != null)
        {
            // If no GuidedTour component is registered, the tour is still marked active but no
            // steps are shown.
            await _tourComponent.StartWithSteps(tour.Steps);
        }
        
        OnTourStateChanged?.Invoke();
    }
    
    /// <summary>
    /// Führt den BeforeStart-Callback aus und beendet anschließend die aktive Tour.
    /// </summary>
    private async Task ExecuteBeforeStartAsync(TourDefinition tour, TourContext context)
    {
        try
        {
            if (tour.BeforeStart != null)
            {
                await tour.BeforeStart(context);
            }
            
            await HandleTourEndAsync(fromModal: true);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"[TourService] BeforeStart error: {ex.Message}");
        }
    }

    /// <summary>
    /// Callback wenn Tour normal beendet wird (User klickt "Fertig")
    /// </summary>
    public async Task OnTourCompletedAsync()
    {
        await HandleTourEndAsync(fromModal: false);
    }

    /// <summary>
    /// Callback wenn Tour abgebrochen wird (User schließt)
    /// </summary>
    public async Task OnTourClosedAsync()
    {
        await HandleTourEndAsync(fromModal: false, completed: false);
    }
    
    private async Task HandleTourEndAsync(bool fromModal, bool completed = true)
    {
        // Ending twice is harmless, because the second call finds no active tour and returns.
        if (_activeTour == null || _activeContext == null) return;

        // The tour and context are held locally so the callbacks still see them before the fields
        // are cleared.
        var tour = _activeTour;
        var context = _activeContext;

        // GuidedTour schließen
        _tourComponent?.Close();

        // OnComplete aufrufen
        if (completed && context.OnComplete != null)
        {
            await context.OnComplete();
        }

        // AfterComplete aufrufen
        if (completed && tour.AfterComplete != null)
        {
            await tour.AfterComplete(context);
        }

        // OnClose und AfterClose aufrufen
        if (!completed && context.OnClose != null)
        {
            await context.OnClose();
        }
        if (!completed && tour.AfterClose != null)
        {
            await tour.AfterClose(context);
        }

        // OnModalClosed aufrufen, bei Ende und bei Abbruch
        context.OnModalClosed?.Invoke();

        // URL-Parameter entfernen falls vorhanden
        CleanupUrl();

        _activeTour = null;
        _activeContext = null;
        OnTourStateChanged?.Invoke();
    }

    private void CleanupUrl()
    {
        var currentUri = _navigationManager.Uri;
        if (currentUri.Contains("tour="))
        {
            // Everything after '?' is dropped, including query parameters that have nothing to do
            // with tours.
            var newUri = currentUri.Split('?')[0];
            _navigationManager.NavigateTo(newUri, replace: true);
        }
    }

    /// <summary>
    /// Prüft URL-Parameter und startet Tour falls vorhanden.
    /// </summary>
    public async Task CheckAndStartFromUrlAsync(string? tourParam, TourContext? context = null)
    {
        if (!string.IsNullOrEmpty(tourParam) && HasTour(tourParam))
        {
            // Unknown or empty tour names are ignored; known ones start after 300 ms plus
            // ModalOpenDelay.
            await Task.Delay(300);
            await StartTourAsync(tourParam, context);
        }
    }
}
