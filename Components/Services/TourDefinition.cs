namespace ValreFen.Components.Services;

/// <summary>
/// Repräsentiert eine komplette Tour mit mehreren Schritten.
/// </summary>
public class TourDefinition
{
    /// <summary>
    /// Eindeutige ID der Tour (z.B. "einstellungen-flags")
    /// </summary>
    public string Id { get; set; } = "";
    
    /// <summary>
    /// Liste der Tour-Schritte
    /// </summary>
    public List<TourStep> Steps { get; set; } = new();
    
    /// <summary>
    /// Callback vor Tour-Start (z.B. Modal öffnen). Kann async sein für Datenladung.
    /// </summary>
    public Func<TourContext, Task>? BeforeStart { get; set; }
    
    /// <summary>
    /// Callback nach Tour-Ende (normal)
    /// </summary>
    public Func<TourContext, Task>? AfterComplete { get; set; }
    
    /// <summary>
    /// Callback nach Tour-Abbruch (vom User geschlossen)
    /// </summary>
    public Func<TourContext, Task>? AfterClose { get; set; }
    
    /// <summary>
    /// Delay in ms nach BeforeStart bevor Tour startet (für Modal-Animation)
    /// </summary>
    public int ModalOpenDelay { get; set; } = 400;
    
    /// <summary>
    /// Id is the registry key in TourService; registering a second tour with the same Id replaces
    /// the first.
    /// </summary>
    public TourDefinition() { }
}
