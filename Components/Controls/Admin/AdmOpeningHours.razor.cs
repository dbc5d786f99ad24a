/*
 * Holds the state of a Blazor admin component for opening hours: modal references, loading and
 * saving flags, preview chart data, JavaScript interop tracking, wizard and delete-mode state, and
 * default time values. It implements IAsyncDisposable, so cleanup can be asynchronous.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValreFen.Services;
using ValreFen.Utils;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public partial class AdmOpeningHours : ComponentBase, IAsyncDisposable
{
    #region Fields

    AdmEditOpeningHoursWeekModal weekModal;
    Modals.ModalBase<bool> helpModal;
    string helpContent;
    bool isLoadingHelpContent;

    /// <summary>
    /// Helper om te kijken of de pagina aan het laden is.
    /// </summary>
    LoadMonitor IsLoading = new LoadMonitor();

    bool IsSaving = false;

    List<PreviewChartDay> _previewChartData = new();

    bool _isAddingSpecialDay = false;
    string? _newlyAddedSpecialDate;
    /// <summary>
    /// Nullable handle passed to JavaScript so scripts can call back into this component.
    /// </summary>
    DotNetObjectReference<AdmOpeningHours>? _dotNetRef;
    bool _jsInitialized = false;
    bool _jsSpecialInitialized = false;

    // ── Edit modal properties ──────────────────────
    ReqAdminReservationTime? _editingEntry;

    /// <summary>
    /// Unsaved changes are tracked separately for regular hours and special days.
    /// </summary>
    bool _hasUnsavedChanges = false;
    bool _hasUnsavedSpecialChanges = false;
    bool showSaveIndicator = false;
    bool _showAdvancedOptions = false;

    // ── Wizard properties ──────────────────────────
    int _wizardStep = 0;
    string? _wizardCopyFromDate;
    bool _highlightAddButtons = false;

    // Default values
    const string DefaultCloseTime = "23:45";
    /// <summary>
    /// Defaults are stored as hh:mm strings.
    /// </summary>
    const string DefaultMaxDuration = "05:00";
    /// <summary>
    /// A debounce delay of 1500 ms is 1.5 seconds.
    /// </summary>
    const int DebounceMs = 1500;

    // Delete mode
    bool _isDeleteMode = false;

    #endregion
}
