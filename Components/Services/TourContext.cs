namespace ValreFen.Components.Services;

/// <summary>
/// Kontext-Informationen für eine aktive Tour.
/// Enthält alle zusätzlichen Infos die die Tour braucht.
/// </summary>
public class TourContext
{
    /// <summary>
    /// Das aktuell geöffnete Modal (wird nach Tour-Ende geschlossen)
    /// </summary>
    public object? Modal { get; set; }
    
    /// <summary>
    /// Callback nach Tour-Ende (z.B. Modal schließen)
    /// </summary>
    public Func<Task>? OnComplete { get; set; }
    
    /// <summary>
    /// Callback bei Tour-Abbruch
    /// </summary>
    public Func<Task>? OnClose { get; set; }
    
    /// <summary>
    /// Callback der bei jedem Tour-Ende (Complete oder Close) aufgerufen wird
    /// Wird vom GuidedTour-Modal nach dem Schließen aufgerufen
    /// </summary>
    public Action? OnModalClosed { get; set; }
}
