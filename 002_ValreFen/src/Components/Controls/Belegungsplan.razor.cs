using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;


namespace ValreFen.Components.Controls;
//----------------------------------------------------------------------------------------
[Route("/belegungsplan")]
public partial class Belegungsplan : ComponentBase, IAsyncDisposable
{
//----------------------------------------------------------------------------------------
private                         IEnumerable<ObveVik.Model.ResReservation> _lastReservationsRef;
    /// <summary>
    /// Plain reference-type field with no modifier, so it is private by default; it is created once
    /// here and never reassigned in this part of the class.
    /// </summary>
    ValreFen.Utils.LoadMonitor    IsLoading = new();
    private ObveVik.Model.AdminSettings? adminSettings;
    /// <summary>
    /// Nullable because the reference is only created later; when set, it should be disposed along
    /// with the component.
    /// </summary>
    private Microsoft.JSInterop.DotNetObjectReference<Belegungsplan>? selfRef;
    
    /// <summary>
    /// Both fields default to zero until a booking id is assigned.
    /// </summary>
    private int                          pendingFlashId, lastFlashed;
    private int lastReceivedHighlightId;

    private bool isLoadingValidation = false;
    private bool validationLoaded    = false;
//----------------------------------------------------------------------------------------
    private ContextMenu ctxMenu      = new ContextMenu();
    private DateTime? lastDate       = null;
    
    // Meta data
    private int totalRestaurantCapacity = 0;
    private DateTime? lastBuiltDate;
    private int lastMeasuredColCount = 0;
    private bool isLeftColumnCollapsed = false;
}
