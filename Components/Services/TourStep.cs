namespace ValreFen.Components.Services;

/// <summary>
/// Repräsentiert einen einzelnen Schritt in einer Tour.
/// </summary>
public class TourStep
{
    /// <summary>
    /// CSS-Selektor für die Zielposition
    /// </summary>
    public string TargetSelector { get; set; } = "";
    
    /// <summary>
    /// Titel des Tour-Schritts
    /// </summary>
    public string Title { get; set; } = "";
    
    /// <summary>
    /// Beschreibung/Anleitung des Tour-Schritts
    /// </summary>
    public string Description { get; set; } = "";
    
    /// <summary>
    /// Optionale Callback vor dem Anzeigen des Steps
    /// </summary>
    public Func<Task>? BeforeShow { get; set; }
    
    /// <summary>
    /// Delay nach BeforeShow-Callback (für UI-Updates)
    /// </summary>
    public int DelayAfterAction { get; set; }
    
    public TourStep() { }
    
    public TourStep(string selector, string title, string description)
    {
        TargetSelector = selector;
        Title = title;
        Description = description;
    }
    
    /// <summary>
    /// When a BeforeShow callback is given, the step waits 400 ms after it by default; the other
    /// constructors leave the delay at 0.
    /// </summary>
    public TourStep(string selector, string title, string description, Func<Task> beforeShow, int delayAfterAction = 400)
    {
        TargetSelector = selector;
        Title = title;
        Description = description;
        BeforeShow = beforeShow;
        DelayAfterAction = delayAfterAction;
    }
}
