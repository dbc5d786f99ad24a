using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.Concurrent;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;

namespace ValreFen.Components.Pages;

/// <summary>
/// Reachable at /reservations; an optional tour query value of filter or create-reservation starts
/// a guided tour once, after the first render (see OnAfterRenderAsync).
/// </summary>
[Route("/reservations")]
public class Reservations : ComponentBase, IDisposable
{
    public static bool HasFooter = true;

    // Service injections
    [Inject] private ReservationActionService ActionService { get; set; }
    [Inject] private HelpService HelpService { get; set; }
    [Inject] private TourService TourService { get; set; }
    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private LocalizationService L { get; set; }
    /// <summary>
    /// Holds per-date caches of reservations, notes and locks; the SSE handlers and action menus
    /// below invalidate entries by date before reloading, so the next fetch goes to the server
    /// instead of returning the cached day.
    /// </summary>
    [Inject] private ReservationService ReservationService { get; set; }
    /// <summary>
    /// Source of the SSE events this page subscribes to, plus admin settings, date parsing and
    /// formatting, login checks, toasts and the ApiCall wrapper used for every direct API request
    /// here.
    /// </summary>
    [Inject] private AppUtils AppUtils { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    // Query parameter
    [SupplyParameterFromQuery(Name = "tour")]
    public string TourParam { get; set; }

    [Parameter]
    public EventCallback OnReload { get; set; }

    // Fields
    private List<IGrouping<string, ResReservation>> groupedReservations = new();
    /// <summary>
    /// Text of the search box; an empty or whitespace value means no search, and a leading '*'
    /// turns off local filtering in ApplyFiltersToReservations while still counting as a search.
    /// </summary>
    private string searchTerm = "";
    /// <summary>
    /// One of left, right or hidden, restored from localStorage after the first render; hidden
    /// suppresses the floating note entirely, and any other value than right places it on the left.
    /// </summary>
    private string notePosition = "left";
    /// <summary>
    /// Restored from localStorage; only the value right changes the layout, by adding the
    /// list-right class to the grid.
    /// </summary>
    private string listPosition = "left";

    // State
    private bool isLoading = true;
    /// <summary>
    /// Set from the admin settings during initialization; when false, context menus offer messaging
    /// only to contacts with an email address.
    /// </summary>
    private bool isSmsEnabled = true;
    /// <summary>
    /// Passed to the date load and to the calendar; starts true and is replaced by the stored
    /// preference after the first render.
    /// </summary>
    private bool includeWalkins = true;
    /// <summary>
    /// One of list, plan, both or calendar as chosen by the user; rendering reads EffectiveView,
    /// which can differ from this value during a search across all reservations.
    /// </summary>
    private string view = "list";
    /// <summary>
    /// Filled by ApplyFiltersToReservations while the filter modal is active, for example " zeige
    /// 3/10 Reservierungen (...)" when 3 of 10 loaded reservations pass the filter; empty
    /// otherwise.
    /// </summary>
    private string filterString = "";

    /// <summary>
    /// Makes sure a tour requested by the query string starts at most once for this page instance.
    /// </summary>
    private bool tourStarted = false;
    /// <summary>
    /// Component references captured in BuildModals and BuildReservationsShell; they are null until
    /// the matching component has rendered, and most handlers call them without a null check, so
    /// they rely on the modal-root section having rendered.
    /// </summary>
    private NoteModal noteModal;
    private OnlineModal onlineModal;
    private LocksModal lockModal;
    private PrintReservationListModal printModal;
    private ContextMenu reservationContext;
    private ConfirmReservationModal ConfirmReservationModal;
    private EditReservationModal editReservationModal;
    private FilterModal filterModal;
    private TxCancelReservationModal cancelReservationModal;
    private SendMessageModal sendMessageModal;
    /// <summary>
    /// Captured only while the plan pane is rendered; handlers that refresh the plan check both
    /// this reference and EffectiveView before calling into it.
    /// </summary>
    private Belegungsplan? belegungsplanRef;
    private CalendarView? calendarViewRef;

    // Important: where the code must hand off the “paint scroll/highlight” job later
    public int HighlightReservationIdFromList = 0;   // for belegungsplan
    /// <summary>
    /// A value of 0 means no highlight. HighlightReservationIdFromList is handed to the plan and
    /// HighlightReservationIdFromPlan to each ReservationTable; setting one usually clears the
    /// other so only one pane scrolls to the reservation.
    /// </summary>
    public int HighlightReservationIdFromPlan = 0; // for res list

    /// <summary>
    /// Note of the currently shown day; null or blank text hides the floating note, the splash and
    /// the filled note icon.
    /// </summary>
    private ResNote? note;
    /// <summary>
    /// Reservations of CurrentDate as last loaded; edits, swipes and cancellations patch it in
    /// place so the list updates without a server round trip, and the plan receives it directly.
    /// </summary>
    private List<ResReservation>? lastLoadedReservations;
    /// <summary>
    /// Server results of a search across all reservations; ApplyFiltersToReservations uses them
    /// instead of lastLoadedReservations while isSearchAllRes is set.
    /// </summary>
    private List<ResReservation>? searchResults;

    // Search state
    private bool isSearchActive = false;
    /// <summary>
    /// True once the user asks to search all reservations on the server; any new keystroke resets
    /// it to local filtering of the loaded day.
    /// </summary>
    private bool isSearchAllRes = false;
    private bool isSearchIncludingPast = false;  // "Search also in past" flag
    /// <summary>
    /// Whether the search box is open; while it is, SSE events no longer reload the visible day, so
    /// results on screen are not replaced during a search.
    /// </summary>
    private bool isSearchVisible = false;
    /// <summary>
    /// Replaced on every keystroke; cancelling the previous source aborts the pending 150 ms delay
    /// so only the last input is filtered.
    /// </summary>
    private CancellationTokenSource? _searchDebounce;

    // Note UI State
    private bool isNoteExpanded = false;
    /// <summary>
    /// Set when the user closes the floating note; a date change through the setter or a jump from
    /// the online modal shows it again.
    /// </summary>
    private bool isNoteHidden = false;
    /// <summary>
    /// Drives the modal note splash; set by a reload that finds a note marked Splash, or by a
    /// foreign note update for the shown day.
    /// </summary>
    private bool splashVisible = false;
    /// <summary>
    /// Arms the splash for the next completed load, so the splash appears once per date change
    /// instead of on every reload of the same day.
    /// </summary>
    private bool pendingNoteSplash = false;

    /// <summary>
    /// Toggled by the date button; the picker closes on selection or cancel.
    /// </summary>
    private bool isDatePickerVisible = false;

    private DateTime _currentDate = DateTime.Today;

    /// <summary>
    /// Setting a different date resets the plan, re-arms the note splash, unhides the note, clears
    /// a filter date range and starts a reload; code that must avoid these side effects, such as
    /// EditReservation and HandleJumpFromOnlineModal, writes _currentDate directly.
    /// </summary>
    private DateTime CurrentDate
    {
        get => _currentDate;
        set
        {
            // Assigning the date already shown does nothing, so clicking the same day in the
            // picker neither reloads nor clears the filter.
            if (_currentDate != value)
            {
                // Runs before _currentDate changes, so the plan drops state built for the previous
                // day before any new data reaches it.
                belegungsplanRef?.ResetState();

                _currentDate = value;
                pendingNoteSplash = true;
                isNoteHidden = false; // Show note again on date change
                
                // Clear date range filter on manual date change (arrow keys, date picker)
                // Only clears when value actually changes (not on same date click)
                if (filterModal?.ClearDateRange() == true)
                {
                    AppUtils.ShowToast(L["Filter"], L["Res_DateRangeCleared"]);
                }
                
                // The reload is started without awaiting it; the setter returns at once and the
                // load completes through pushLoadingTask.
                ReloadTableData();
            }
        }
    }

    /// <summary>
    /// Set when more than 1500 reservations pass the filters; the list then shows a warning with
    /// tooManyResultsCount instead of rows.
    /// </summary>
    private bool tooManyResults = false;
    private int tooManyResultsCount = 0;
    /// <summary>
    /// Online counts shown as badges and in the Online button title; refreshed by
    /// LoadUnconfirmedCount and by the count events from AppUtils.
    /// </summary>
    private int unconfirmedCount = 0;
    private int cancellationCount = 0;
    /// <summary>
    /// Only an explicit true in the admin settings enables the manual reminder menu item.
    /// </summary>
    private bool isManualReminderEnabled = false;
    private string? gastronomyName;
    private string? currentUserName;
    /// <summary>
    /// Maps hotel room id strings to room names so the local search can match a reservation by the
    /// name of a booked room.
    /// </summary>
    private Dictionary<string, string> hotelRoomNameById = new(StringComparer.Ordinal);

    // Layout

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each SectionContent hands its ChildContent to the section outlet with the same
        // SectionName. The fixed sequence numbers identify each frame's position for Blazor's
        // diff, so they must stay constant for a given source location and stay in increasing
        // order within a builder.
        builder.OpenComponent<SectionContent>(0);
        builder.AddComponentParameter(1, "SectionName", "top-bar-left");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildTopBarLeft);
        builder.CloseComponent();

        builder.OpenComponent<SectionContent>(67);
        builder.AddComponentParameter(68, "SectionName", "top-bar-right");
        builder.AddAttribute(69, "ChildContent", (RenderFragment)BuildTopBarRight);
        builder.CloseComponent();

        builder.OpenComponent<ConnectionStatusBanner>(150);
        builder.CloseComponent();

        // The reservations shell renders inside this container; the floating note, splash, footer
        // and modals are emitted outside it.
        builder.OpenElement(152, "div");
        builder.AddAttribute(153, "class", "page-container");
        builder.AddAttribute(154, "style", "padding:0;max-width:3500px;");
        if (view != null)
        {
            BuildReservationsShell(builder);
        }
        builder.CloseElement();

        BuildFloatingNote(builder);
        BuildNoteSplash(builder);

        builder.OpenComponent<SectionContent>(357);
        builder.AddComponentParameter(358, "SectionName", "main-footer");
        builder.AddAttribute(359, "ChildContent", (RenderFragment)BuildFooter);
        builder.CloseComponent();

        builder.OpenComponent<SectionContent>(440);
        builder.AddComponentParameter(441, "SectionName", "modal-root");
        builder.AddAttribute(442, "ChildContent", (RenderFragment)BuildModals);
        builder.CloseComponent();
    }

    /// <summary>
    /// Left header content: previous-day and next-day arrows, the date button with the inline
    /// picker, and a Today button plus loading spinner.
    /// </summary>
    private void BuildTopBarLeft(RenderTreeBuilder builder)
    {
        builder.OpenElement(3, "div");
        // With search open the class search-active is added, which lets styling react to the
        // search box taking space in the header.
        builder.AddAttribute(4, "class", "header-group header-left-content " + (isSearchVisible ? "search-active" : ""));

        // Previous day
        builder.OpenElement(6, "button");
        builder.AddAttribute(7, "class", "header-button");
        // Arrows move the date by one day through ChangeDate, so each click runs the CurrentDate
        // setter with its reload and filter clearing.
        builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeDate(-1)));
        builder.OpenElement(10, "img");
        builder.AddAttribute(11, "src", "images/pfeil.svg");
        builder.AddAttribute(12, "alt", L["Back"]);
        builder.AddAttribute(13, "class", "nav-arrow nav-arrow-left");
        builder.CloseElement();
        builder.CloseElement();

        // Date button with picker
        builder.OpenElement(16, "span");
        builder.AddAttribute(17, "class", "date-button-wrapper");
        builder.OpenElement(19, "button");
        builder.AddAttribute(20, "class", "header-button");
        builder.AddAttribute(21, "style", "flex-wrap:wrap");
        builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleDatePicker));
        builder.OpenElement(24, "div");
        builder.AddContent(26, CurrentDate.ToString("dd.MM.yyyy"));
        builder.CloseElement();
        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "date-day");
        builder.AddContent(31, CurrentDate.ToString("dddd", L.CurrentCulture));
        builder.CloseElement();
        builder.CloseElement();
        // The picker is part of the render tree only while visible, so it gets a fresh InitialDate
        // each time it opens.
        if (isDatePickerVisible)
        {
            builder.OpenComponent<TxDatePicker>(32);
            builder.AddComponentParameter(33, "InitialDate", CurrentDate);
            // HandleDateSelected clears the search before changing the date; cancelling only
            // closes the picker.
            builder.AddComponentParameter(34, "OnDateSelected", EventCallback.Factory.Create<DateTime>(this, HandleDateSelected));
            builder.AddComponentParameter(35, "OnCancel", EventCallback.Factory.Create(this, CloseDatePicker));
            builder.AddComponentParameter(36, "ShowRoomUtilization", true);
            builder.CloseComponent();
        }
        builder.CloseElement();

        // Next day
        builder.OpenElement(38, "button");
        builder.AddAttribute(39, "class", "header-button");
        builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeDate(1)));
        builder.OpenElement(42, "img");
        builder.AddAttribute(43, "src", "images/pfeil.svg");
        builder.AddAttribute(44, "alt", L["Forward"]);
        builder.AddAttribute(45, "class", "nav-arrow nav-arrow-right");
        builder.CloseElement();
        builder.CloseElement();

        // Today button and loading spinner
        builder.OpenElement(48, "span");
        builder.AddAttribute(49, "class", "today-button-wrapper");
        // The Today button appears only when another day is shown; on small screens only the first
        // letter of the localized label is rendered.
        if (CurrentDate != DateTime.Today)
        {
            builder.OpenElement(51, "button");
            builder.AddAttribute(52, "class", "header-button emphasized today-button");
            builder.AddAttribute(53, "style", "background: rgba(var(--danger-rgb), 0.79) !important; color:white; padding:0 10px;");
            builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SetToToday));
            builder.OpenElement(56, "span");
            builder.AddAttribute(57, "class", "hide-mobile hide-tablet");
            builder.AddContent(59, L["Today"]);
            builder.CloseElement();
            builder.OpenElement(61, "span");
            builder.AddAttribute(62, "class", "hide-desktop");
            builder.AddContent(64, L["Today"].Substring(0, 1));
            builder.CloseElement();
            builder.CloseElement();
        }
        // isLoading is set by pushLoadingTask and by the filter handlers, so the spinner covers
        // both server reloads and local re-filtering.
        if (isLoading)
        {
            builder.AddMarkupContent(65, "<div class=\"today-spinner-overlay\"><div class=\"spinner small\"></div></div>");
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Right header content: the search box with its mobile toggle, and on desktop the Note, Lock,
    /// Online and New buttons.
    /// </summary>
    private void BuildTopBarRight(RenderTreeBuilder builder)
    {
        // Search
        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", "search-container");
        builder.OpenElement(73, "div");
        builder.AddAttribute(74, "class", "search-box " + (isSearchVisible ? "visible" : ""));

        builder.OpenElement(76, "button");
        builder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleSearch));
        // On mobile this button opens the search; while open it shows a back arrow, and clicking
        // it closes the search and reloads the plain day.
        builder.AddAttribute(78, "class", "header-button search-btn mobile-only " + (isSearchVisible ? "is-active" : ""));
        builder.AddAttribute(79, "aria-pressed", isSearchVisible ? "true" : "false");
        builder.AddAttribute(80, "title", isSearchVisible ? L["Res_ExitSearch"] : L["Search"]);
        builder.OpenElement(82, "i");
        builder.AddAttribute(83, "class", "mdi " + (isSearchVisible ? "mdi-arrow-left-bold" : "mdi-magnify"));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(86, "div");
        builder.AddAttribute(87, "class", "search-input-wrapper");
        builder.AddAttribute(88, "style", "margin-right:5px;");
        builder.OpenComponent<TxSearchInput>(90);
        builder.AddComponentParameter(91, "Value", searchTerm);
        builder.AddComponentParameter(92, "AutoFocus", isSearchVisible);
        builder.AddComponentParameter(93, "InputBorderless", true);
        // Typing runs the debounced local filter, the search button runs the server search across
        // all reservations, and clearing resets every search flag and reloads.
        builder.AddComponentParameter(94, "ValueChanged", EventCallback.Factory.Create<string>(this, OnSearchTermChanged));
        builder.AddComponentParameter(95, "OnSearch", EventCallback.Factory.Create(this, SearchAllReservations));
        builder.AddComponentParameter(96, "OnCleared", EventCallback.Factory.Create(this, ClearSearch));
        builder.AddComponentParameter(97, "ShowIcon", false);
        builder.AddComponentParameter(98, "ShowClearButton", true);
        builder.AddComponentParameter(99, "ShowSearchButton", true);
        builder.AddComponentParameter(100, "AllowEmptySearch", false);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        // Desktop action buttons
        builder.OpenElement(102, "div");
        builder.AddAttribute(103, "class", "topbar-right desktop-only");

        builder.OpenElement(105, "button");
        builder.AddAttribute(106, "class", "header-button emphasized");
        builder.AddAttribute(107, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowNoteModalAsync));
        // The title changes when a note with text exists, so the user can tell without opening the
        // modal.
        builder.AddAttribute(108, "title", string.IsNullOrWhiteSpace(note?.Text) ? L["Note"] : L["Res_NoteExists"]);
        builder.OpenElement(110, "div");
        builder.AddContent(112, L["Note"]);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(114, "button");
        builder.AddAttribute(115, "class", "header-button emphasized");
        builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowLocksModalAsync));
        builder.OpenElement(118, "div");
        builder.AddContent(120, L["Res_Lock"]);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(122, "button");
        builder.AddAttribute(123, "class", "header-button emphasized online-button");
        builder.AddAttribute(124, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowOnlineReservationsModal));
        builder.AddAttribute(125, "title", GetOnlineButtonTitle());
        builder.OpenElement(127, "span");
        builder.AddContent(129, L["Online"]);
        builder.CloseElement();
        // The badge stack is rendered only when at least one count is positive, and each badge
        // only for its own positive count.
        if (unconfirmedCount > 0 || cancellationCount > 0)
        {
            builder.OpenElement(130, "span");
            builder.AddAttribute(131, "class", "badge-stack");
            if (unconfirmedCount > 0)
            {
                builder.OpenElement(133, "span");
                builder.AddAttribute(134, "class", "badge-online");
                builder.AddContent(136, unconfirmedCount);
                builder.CloseElement();
            }
            if (cancellationCount > 0)
            {
                builder.OpenElement(137, "span");
                builder.AddAttribute(138, "class", "badge-storno");
                builder.AddContent(140, cancellationCount);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(142, "button");
        builder.AddAttribute(143, "id", "tour-new-btn");
        builder.AddAttribute(144, "class", "header-button emphasized");
        // Passing null makes EditReservation start a blank reservation on the date currently
        // shown.
        builder.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditReservation(null)));
        builder.AddAttribute(146, "title", L["Res_NewReservation"]);
        builder.AddContent(148, L["New"]);
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Lays out the list pane and the plan pane in a grid according to EffectiveView, and adds the
    /// calendar below the grid when the calendar view is chosen.
    /// </summary>
    private void BuildReservationsShell(RenderTreeBuilder builder)
    {
        builder.OpenElement(156, "div");
        builder.AddAttribute(157, "class", "reservations-shell");

        builder.OpenElement(159, "div");
        // Both panes side by side use cols-2; a single pane uses cols-1. The list goes to the
        // right only when listPosition is right.
        builder.AddAttribute(160, "class", "reservations-grid " + (EffectiveView == "both" ? "cols-2" : "cols-1") + " " + (listPosition == "right" ? "list-right" : ""));

        // The list pane appears for list and both; during a search across all reservations a
        // chosen plan view also becomes list here.
        if (EffectiveView != "plan" && EffectiveView != "calendar")
        {
            BuildListPane(builder);
        }

        // The plan pane appears for plan and both; in calendar view the grid element stays but is
        // empty.
        if (EffectiveView != "list" && EffectiveView != "calendar")
        {
            builder.OpenElement(285, "div");
            builder.AddAttribute(286, "id", "tour-belegungsplan");
            builder.AddAttribute(287, "class", "pane plan-pane");
            builder.OpenComponent<Belegungsplan>(289);
            builder.AddComponentParameter(290, "Date", CurrentDate);
            // The cast lets the null-coalescing operator combine a list with an array, so the plan
            // receives an empty sequence before the first load instead of null.
            builder.AddComponentParameter(291, "Reservations", (IEnumerable<ResReservation>?)lastLoadedReservations ?? Array.Empty<ResReservation>());
            builder.AddComponentParameter(292, "OnShowContextMenu", EventCallback.Factory.Create<(ResReservation, MouseEventArgs, bool, string)>(this, HandleContextMenu));
            builder.AddComponentParameter(293, "HighlightReservationIdFromList", HighlightReservationIdFromList);
            builder.AddComponentParameter(294, "OnEditRequested", EventCallback.Factory.Create<ResReservation>(this, EditReservation));
            builder.AddComponentParameter(295, "OnCancelRequested", EventCallback.Factory.Create<ResReservation>(this, HandleCancelRequested));
            builder.AddComponentParameter(296, "OnWalkinRequested", EventCallback.Factory.Create<ResReservation>(this, HandleWalkin));
            builder.AddComponentParameter(297, "OnWalkoutRequested", EventCallback.Factory.Create<ResReservation>(this, HandleWalkout));
            builder.AddComponentParameter(298, "OnReload", EventCallback.Factory.Create(this, ReloadTableData));
            builder.AddComponentParameter(299, "OnReservationPatched", EventCallback.Factory.Create<ResReservation>(this, HandlePatched));
            // The captured reference lets SSE handlers, SetView and the context menu call into the
            // plan directly.
            builder.AddComponentReferenceCapture(300, value => belegungsplanRef = (Belegungsplan)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();

        // The calendar sits outside the grid and loads its own month data; this page only passes
        // the date, the search state and the walk-in preference.
        if (view == "calendar")
        {
            builder.OpenComponent<CalendarView>(301);
            builder.AddComponentParameter(302, "SelectedDate", CurrentDate);
            // In search-all mode the calendar gets the search results; otherwise it filters its
            // own data by the term.
            builder.AddComponentParameter(303, "SearchResults", isSearchAllRes ? searchResults : null);
            builder.AddComponentParameter(304, "FilterTerm", isSearchAllRes ? null : searchTerm);
            builder.AddComponentParameter(305, "IncludeWalkins", includeWalkins);
            builder.AddComponentParameter(306, "OnReservationSelected", EventCallback.Factory.Create<ResReservation>(this, EditReservation));
            builder.AddComponentParameter(307, "OnReservationContextSelected", EventCallback.Factory.Create<(ResReservation, MouseEventArgs)>(this, HandleCalendarContextMenu));
            builder.AddComponentParameter(308, "OnJumpToDate", EventCallback.Factory.Create<DateTime>(this, JumpToDate));
            builder.AddComponentReferenceCapture(309, value => calendarViewRef = (CalendarView)value);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Renders the list header (sort, filter, print) and then exactly one of three bodies: the
    /// too-many-results warning, an empty-state message, or one table per group.
    /// </summary>
    private void BuildListPane(RenderTreeBuilder builder)
    {
        builder.OpenElement(162, "div");
        builder.AddAttribute(163, "class", "pane list-pane");

        // Header row: sort, filter, print
        builder.OpenElement(165, "div");
        builder.AddAttribute(166, "class", "res-table-header-row");

        // Changing the sort only re-sorts the already loaded data through SetSorting; nothing is
        // fetched.
        builder.OpenComponent<TxSelect<SortField>>(168);
        builder.AddComponentParameter(169, "ButtonStyle", "margin:0; width:40px;color:var(--gray-400);");
        builder.AddComponentParameter(170, "Class", "sort-select-header");
        builder.AddComponentParameter(171, "Options", sortOptions);
        builder.AddComponentParameter(172, "Value", currentSort);
        builder.AddComponentParameter(173, "SelectClass", "res-table-header-btn btn-transparent");
        builder.AddComponentParameter(174, "ValueChanged", EventCallback.Factory.Create<SortField>(this, SetSorting));
        builder.AddComponentParameter(175, "ButtonIconOnly", true);
        builder.AddComponentParameter(176, "PlaceholderIcon", "mdi-sort");
        builder.CloseComponent();

        builder.OpenElement(178, "button");
        // IsActive is read at render time; before the filter modal reference exists the null check
        // makes the button render as inactive.
        builder.AddAttribute(179, "class", "res-table-header-btn " + (filterModal?.IsActive() == true ? "active" : ""));
        builder.AddAttribute(180, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowFilterModal));
        builder.AddAttribute(181, "title", L["Filter"]);
        builder.AddMarkupContent(183, "<i class=\"mdi mdi-filter-outline\"></i>");
        builder.CloseElement();

        if (filterModal?.IsActive() == true)
        {
            builder.OpenElement(184, "div");
            builder.AddAttribute(185, "class", "filter-active-indicator");
            builder.AddAttribute(186, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowFilterModal));
            builder.AddAttribute(187, "title", L["Res_EditFilter"]);
            builder.OpenElement(189, "span");
            builder.AddAttribute(190, "class", "filter-text");
            builder.AddContent(192, filterModal.ToString());
            builder.CloseElement();
            builder.OpenElement(194, "button");
            builder.AddAttribute(195, "class", "filter-clear-btn");
            builder.AddAttribute(196, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetFilterModal));
            // The clear button sits inside the indicator, whose own click opens the filter modal;
            // stopping propagation keeps a reset click from also opening the modal.
            builder.AddEventStopPropagationAttribute(197, "onclick", true);
            builder.AddAttribute(198, "title", L["Res_ResetFilter"]);
            builder.AddMarkupContent(200, "<i class=\"mdi mdi-close\"></i>");
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // The empty div keeps the header row's layout the same whether or not a filter is
            // active.
            builder.AddMarkupContent(201, "<div></div>");
        }

        builder.OpenElement(202, "button");
        builder.AddAttribute(203, "class", "res-table-header-btn");
        builder.AddAttribute(204, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowPrintModalAsync));
        builder.AddAttribute(205, "title", L["Print"]);
        builder.AddMarkupContent(207, "<i class=\"mdi mdi-printer-outline\"></i>");
        builder.CloseElement();

        builder.CloseElement();

        // The warning wins over every other body, so an oversized result never renders rows even
        // when groups would exist.
        if (tooManyResults)
        {
            builder.OpenElement(208, "div");
            builder.AddAttribute(209, "style", "padding:40px 20px; text-align:center;");
            builder.OpenElement(211, "p");
            builder.AddAttribute(212, "style", "font-size:1.1rem; margin-bottom:12px;");
            builder.AddMarkupContent(214, "<i class=\"mdi mdi-alert-outline\" style=\"color:darkorange; margin-right:8px;\"></i>");
            builder.OpenElement(215, "strong");
            builder.AddContent(217, string.Format(L["Res_TooManyResults"], tooManyResultsCount));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(219, "p");
            builder.AddAttribute(220, "style", "color:var(--gray-400);");
            // 1500 matches maxResults in ApplyFiltersToReservations, so the hint states the same
            // limit that triggered the warning.
            builder.AddContent(222, string.Format(L["Res_TooManyResultsHint"], 1500));
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (!groupedReservations.Any())
        {
            // Without an active search an empty day shows a plain no-reservations label; with one,
            // the message offers to widen the search.
            if (isSearchActive)
            {
                builder.OpenElement(223, "div");
                builder.AddAttribute(224, "style", "padding:40px 20px; text-align:center;");
                // For a server search the message names the term and offers a second search that
                // includes the past, until that has been done.
                if (isSearchAllRes)
                {
                    builder.OpenElement(226, "p");
                    builder.AddContent(228, string.Format(L["Res_NoResultsFor"], searchTerm));
                    builder.AddContent(229, isSearchIncludingPast ? " (" + L["Res_IncludingPast"] + ")" : "");
                    builder.AddContent(230, ".");
                    builder.CloseElement();
                    if (!isSearchIncludingPast)
                    {
                        builder.OpenElement(231, "p");
                        builder.AddAttribute(232, "style", "margin-top:12px;");
                        builder.OpenElement(234, "button");
                        builder.AddAttribute(235, "class", "btn btn-outline-primary");
                        builder.AddAttribute(236, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SearchPastReservations));
                        builder.AddMarkupContent(238, "<i class=\"mdi mdi-history\"></i> ");
                        builder.AddContent(239, L["Res_SearchPast"]);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                else
                {
                    // A local search with a filter date range reports the range; otherwise it
                    // reports the shown date, and in both cases offers the search across all
                    // reservations.
                    if (filterModal?.HasDateRange() == true)
                    {
                        builder.OpenElement(240, "p");
                        builder.AddContent(242, string.Format(L["Res_NoResultsInPeriod"], filterModal.GetDateRangeText(), searchTerm));
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(243, "p");
                        builder.AddContent(245, string.Format(L["Res_NoResultsOnDate"], CurrentDate.ToString("dd.MM.yyyy"), searchTerm));
                        builder.CloseElement();
                    }
                    builder.OpenElement(246, "p");
                    builder.AddAttribute(247, "style", "margin-top:12px;");
                    builder.OpenElement(249, "button");
                    builder.AddAttribute(250, "class", "btn btn-primary");
                    builder.AddAttribute(251, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SearchAllReservations));
                    builder.AddMarkupContent(253, "<i class=\"mdi mdi-magnify\"></i> ");
                    builder.AddContent(254, L["Res_SearchAll"]);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(255, "label");
                builder.AddAttribute(256, "style", "padding:35px 0 0 20px;");
                builder.AddContent(258, L["Res_NoReservations"]);
                builder.CloseElement();
            }
        }
        else
        {
            // Each group gets a header with its key and passenger totals, then its own
            // ReservationTable bound to the same handlers.
            foreach (var group in groupedReservations)
            {
                // Missing counts count as 0, so a group with NumPeople 2, null and 4 and one child
                // shows 6 persons and 1 child; the children icon appears only when the total is
                // above 0.
                var persons = group.Sum(r => r.NumPeople ?? 0);
                var children = group.Sum(r => r.NumChildren ?? 0);

                builder.OpenElement(259, "div");
                builder.OpenElement(261, "h3");
                builder.AddAttribute(262, "class", "table-row-header");
                builder.AddContent(264, group.Key);
                builder.OpenElement(266, "span");
                builder.AddAttribute(267, "class", "group-pax");
                builder.AddAttribute(268, "style", "color:var(--text-color);");
                builder.AddMarkupContent(270, "<i class=\"mdi mdi-account\" style=\"color:var(--gray-400);\"></i> ");
                builder.AddContent(271, persons);
                if (children > 0)
                {
                    builder.AddMarkupContent(272, "<i class=\"mdi mdi-chair-school\" style=\"color:var(--gray-400); margin-left:15px;\"></i>");
                    builder.AddContent(273, children);
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenComponent<ReservationTable>(275);
                // A new list is made from the group on each render and handed to the table.
                builder.AddComponentParameter(276, "Reservations", (IEnumerable<ResReservation>)group.ToList());
                builder.AddComponentParameter(277, "OnReservationSelected", EventCallback.Factory.Create<ResReservation>(this, EditReservation));
                builder.AddComponentParameter(278, "OnReservationContextSelected", EventCallback.Factory.Create<(ResReservation, MouseEventArgs, bool, string)>(this, HandleContextMenu));
                builder.AddComponentParameter(279, "OnReload", EventCallback.Factory.Create(this, ReloadTableData));
                builder.AddComponentParameter(280, "OnSwipeAction", EventCallback.Factory.Create<(int, string)>(this, HandleSwipeAction));
                builder.AddComponentParameter(281, "HighlightReservationIdFromPlan", (int?)HighlightReservationIdFromPlan);
                builder.AddComponentParameter(282, "OnHighlightCleared", EventCallback.Factory.Create<int?>(this, ClearHighlightList));
                builder.AddComponentParameter(283, "SelectedDate", (DateTime?)CurrentDate);
                // LightMode is on during a search across all reservations, when rows come from
                // many dates.
                builder.AddComponentParameter(284, "LightMode", isSearchAllRes);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Renders the note of the day as a floating card that can be closed or expanded by clicking
    /// its text.
    /// </summary>
    private void BuildFloatingNote(RenderTreeBuilder builder)
    {
        // Nothing is rendered without a note, with blank text, with the position hidden, or after
        // the user closed it for this date.
        if (note == null || string.IsNullOrWhiteSpace(note.Text) || notePosition == "hidden" || isNoteHidden)
            return;

        builder.OpenElement(310, "div");
        builder.AddAttribute(311, "class", "floating-note-container " + GetNotePosition());
        builder.OpenElement(313, "div");
        // A note flagged Splash gets the splash class, so it stays styled as important after the
        // modal splash is dismissed.
        builder.AddAttribute(314, "class", "floating-note " + (isNoteExpanded ? "expanded" : "") + " " + (note.Splash == true ? "splash" : ""));

        builder.OpenElement(316, "button");
        builder.AddAttribute(317, "class", "note-close-btn");
        builder.AddAttribute(318, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HideNote));
        builder.AddEventStopPropagationAttribute(319, "onclick", true);
        builder.AddAttribute(320, "title", L["Res_HideNote"]);
        builder.AddMarkupContent(322, "<i class=\"mdi mdi-close\"></i>");
        builder.CloseElement();

        builder.OpenElement(324, "div");
        builder.AddAttribute(325, "class", "note-content");
        builder.AddAttribute(326, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleNoteExpanded));
        builder.AddContent(328, note.Text);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Modal overlay showing the day's note; it stays until the user confirms with the Read button.
    /// </summary>
    private void BuildNoteSplash(RenderTreeBuilder builder)
    {
        if (!splashVisible)
            return;

        builder.OpenElement(329, "div");
        builder.AddAttribute(330, "class", "note-splash-overlay");
        builder.AddAttribute(331, "role", "dialog");
        builder.AddAttribute(332, "aria-modal", "true");
        builder.OpenElement(334, "div");
        builder.AddAttribute(335, "class", "note-splash-dialog");

        builder.OpenElement(337, "div");
        builder.AddAttribute(338, "class", "note-splash-title");
        builder.AddMarkupContent(340, "<i class=\"mdi mdi-information-outline\"></i>");
        // The title is formatted with the short date pattern of the current UI culture.
        builder.AddContent(341, string.Format(L["Res_NoteFor"], CurrentDate.ToString("d", L.CurrentCulture)));
        builder.CloseElement();

        builder.OpenElement(343, "div");
        builder.AddAttribute(344, "class", "note-splash-text");
        builder.AddContent(346, note?.Text);
        builder.CloseElement();

        builder.OpenElement(348, "div");
        builder.AddAttribute(349, "class", "note-splash-actions");
        builder.OpenElement(351, "button");
        builder.AddAttribute(352, "class", "btn btn-primary");
        builder.AddAttribute(353, "style", "min-width:130px;");
        builder.AddAttribute(354, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DismissSplash));
        builder.AddContent(356, L["Res_Read"]);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Footer content: a desktop view selector with restaurant and user info, and a mobile bar with
    /// the view selector, note, online, locks and new buttons.
    /// </summary>
    private void BuildFooter(RenderTreeBuilder builder)
    {
        // Desktop view selector
        builder.OpenComponent<TxSelect<string>>(360);
        builder.AddComponentParameter(361, "Class", "desktop-only");
        // The desktop list includes the combined view; the mobile selector uses
        // viewModeOptionsMobile, which omits it.
        builder.AddComponentParameter(362, "Options", viewModeOptions);
        builder.AddComponentParameter(363, "Value", view);
        builder.AddComponentParameter(364, "ValueChanged", EventCallback.Factory.Create<string>(this, SetView));
        builder.AddComponentParameter(365, "ButtonIconOnly", false);
        builder.AddComponentParameter(366, "ButtonStyle", "margin:0; height:var(--footer-height); border-radius: 0 2px 0 0; border-width: 0 1px 0 0; border-color: var(--gray-100);");
        builder.AddComponentParameter(367, "Style", "width:auto;");
        builder.CloseComponent();

        // Desktop footer info
        builder.OpenElement(369, "div");
        builder.AddAttribute(370, "class", "footer-info desktop-only");
        // Both info spans are filled by LoadFooterInfo; if that call fails they stay empty and are
        // skipped.
        if (!string.IsNullOrEmpty(gastronomyName))
        {
            builder.OpenElement(372, "span");
            builder.AddAttribute(373, "class", "footer-gastronomy");
            builder.AddContent(375, gastronomyName);
            builder.CloseElement();
        }
        if (!string.IsNullOrEmpty(currentUserName))
        {
            builder.OpenElement(376, "span");
            builder.AddAttribute(377, "class", "footer-user");
            builder.AddMarkupContent(379, "<i class=\"mdi mdi-account\"></i> ");
            builder.AddContent(380, currentUserName);
            // The logout button is hidden when App.Current.IsForceUser is set.
            if (!App.Current.IsForceUser)
            {
                builder.OpenElement(381, "button");
                builder.AddAttribute(382, "class", "btn-logout");
                builder.AddAttribute(383, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleLogout));
                builder.AddAttribute(384, "title", L["Logout"]);
                builder.AddMarkupContent(386, "<i class=\"mdi mdi-logout\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        // Mobile footer
        builder.OpenElement(388, "div");
        builder.AddAttribute(389, "class", "mobile-footer mobile-only");

        builder.OpenComponent<TxSelect<string>>(391);
        builder.AddComponentParameter(392, "Options", viewModeOptionsMobile);
        builder.AddComponentParameter(393, "Value", view);
        builder.AddComponentParameter(394, "ButtonIconOnly", true);
        builder.AddComponentParameter(395, "ValueChanged", EventCallback.Factory.Create<string>(this, SetView));
        builder.AddComponentParameter(396, "ButtonStyle", "justify-content:center; border-radius:0; border:0; margin:0; height:var(--footer-height);");
        builder.CloseComponent();

        builder.OpenElement(398, "button");
        builder.AddAttribute(399, "class", "btn btn-footer");
        builder.AddAttribute(400, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowNoteModalAsync));
        builder.AddAttribute(401, "title", string.IsNullOrWhiteSpace(note?.Text) ? L["Note"] : L["Res_NoteExists"]);
        builder.OpenElement(403, "i");
        builder.AddAttribute(404, "class", "mdi " + (string.IsNullOrWhiteSpace(note?.Text) ? "mdi-note-outline" : "mdi-note"));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(407, "button");
        builder.AddAttribute(408, "class", "btn btn-footer");
        builder.AddAttribute(409, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowOnlineReservationsModal));
        builder.AddAttribute(410, "title", GetOnlineButtonTitle());
        builder.AddMarkupContent(412, "<i class=\"mdi mdi-cloud-outline\"></i>");
        if (unconfirmedCount > 0 || cancellationCount > 0)
        {
            builder.OpenElement(413, "span");
            builder.AddAttribute(414, "class", "badge-stack");
            if (unconfirmedCount > 0)
            {
                builder.OpenElement(416, "span");
                builder.AddAttribute(417, "class", "badge-online");
                builder.AddContent(419, unconfirmedCount);
                builder.CloseElement();
            }
            if (cancellationCount > 0)
            {
                builder.OpenElement(420, "span");
                builder.AddAttribute(421, "class", "badge-storno");
                builder.AddContent(423, cancellationCount);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(425, "button");
        builder.AddAttribute(426, "class", "btn btn-footer");
        builder.AddAttribute(427, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowLocksModalAsync));
        builder.AddAttribute(428, "title", L["Res_Locks"]);
        builder.AddMarkupContent(430, "<i class=\"mdi mdi-lock-outline\"></i>");
        builder.CloseElement();

        builder.OpenElement(432, "button");
        builder.AddAttribute(433, "class", "btn btn-primary");
        builder.AddAttribute(434, "style", "border-radius:0");
        builder.AddAttribute(435, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditReservation(null)));
        builder.AddAttribute(436, "title", L["Res_NewReservation"]);
        builder.AddMarkupContent(438, "<i class=\"mdi mdi-plus\"></i>");
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Renders each modal once into the modal-root section and captures its reference; the handlers
    /// later open these modals through the captured fields.
    /// </summary>
    private void BuildModals(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditReservationModal>(443);
        builder.AddComponentReferenceCapture(444, value => editReservationModal = (EditReservationModal)value);
        builder.CloseComponent();

        builder.OpenComponent<OnlineModal>(446);
        builder.AddComponentParameter(447, "OnReservationChanged", EventCallback.Factory.Create(this, HandleOnlineReservationChanged));
        builder.AddComponentParameter(448, "OnJumpRequested", EventCallback.Factory.Create<(DateTime, int?, bool)>(this, HandleJumpFromOnlineModal));
        builder.AddComponentReferenceCapture(449, value => onlineModal = (OnlineModal)value);
        builder.CloseComponent();

        builder.OpenComponent<NoteModal>(451);
        builder.AddComponentReferenceCapture(452, value => noteModal = (NoteModal)value);
        builder.CloseComponent();

        builder.OpenComponent<ContextMenu>(454);
        builder.AddComponentReferenceCapture(455, value => reservationContext = (ContextMenu)value);
        builder.CloseComponent();

        builder.OpenComponent<ValreFen.Components.Modals.ConfirmReservationModal>(457);
        builder.AddComponentReferenceCapture(458, value => ConfirmReservationModal = (ValreFen.Components.Modals.ConfirmReservationModal)value);
        builder.CloseComponent();

        builder.OpenComponent<LocksModal>(460);
        builder.AddComponentReferenceCapture(461, value => lockModal = (LocksModal)value);
        builder.CloseComponent();

        builder.OpenComponent<FilterModal>(463);
        builder.AddComponentReferenceCapture(464, value => filterModal = (FilterModal)value);
        builder.CloseComponent();

        builder.OpenComponent<TxCancelReservationModal>(466);
        builder.AddComponentReferenceCapture(467, value => cancelReservationModal = (TxCancelReservationModal)value);
        builder.CloseComponent();

        builder.OpenComponent<PrintReservationListModal>(469);
        builder.AddComponentReferenceCapture(470, value => printModal = (PrintReservationListModal)value);
        builder.CloseComponent();

        builder.OpenComponent<SendMessageModal>(472);
        builder.AddComponentReferenceCapture(473, value => sendMessageModal = (SendMessageModal)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Loads settings first because the SMS and reminder flags decide which context menu items
    /// exist, then builds the room lookup before the first data load so room names can be searched.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The first load of the page counts as a date change, so a splash note for today is shown
        // once.
        pendingNoteSplash = true;

        // 1. Load Configuration first (needed for the settings below)
        var config = await AppUtils.GetAdminSettingsAsync();
        
        // 2. Initialize basic settings
        isSmsEnabled = config?.EnableSmsNotifications != false; // Default to true if null
        // Manual reminders are off unless the setting is explicitly true, unlike SMS, which
        // defaults to on.
        isManualReminderEnabled = config?.EnableManualReminder == true;
        BuildHotelRoomNameLookup();

        // 3. Initialize Data
        await ReloadTableData();
        // Counts and footer info are fetched after the reservations; each swallows its own errors,
        // so a failure does not stop initialization.
        await LoadUnconfirmedCount();
        await LoadFooterInfo();

        // 4. Start Status Update Timer
        statusUpdateTimer = new Timer(async _ =>
        {
            // The timer fires on a thread-pool thread every 60 seconds, the first time 60 seconds
            // after start; InvokeAsync moves the status update and the render onto the component's
            // dispatcher.
            await InvokeAsync(async () =>
            {
                await UpdateReservationStatusAsync();
                StateHasChanged();
            });
        }, null, TimeSpan.FromSeconds(60), TimeSpan.FromSeconds(60));

        // 5. Subscribe to SSE events
        AppUtils.OnEvtReservation += OnReservationChangedSse;
        AppUtils.OnEvtReservationSeries += OnReservationSeriesChangedSse;
        AppUtils.OnEvtOnlineLocks += OnOnlineLocksSse;
        AppUtils.OnEvtOnlineLimit += OnOnlineLimitSse;
        AppUtils.OnEvtOnlineCancellation += OnOnlineCancellationSse;
        AppUtils.OnEvtOnlineReservation += OnOnlineReservationSse;
        AppUtils.OnEvtNote += OnNoteSse;
        AppUtils.OnUserChanged += OnUserChanged;
        AppUtils.OnUnconfirmedCountUpdated += OnUnconfirmedCountUpdated;
        AppUtils.OnCancellationCountUpdated += OnCancellationCountUpdated;
        // The app resume event comes from App.Current rather than AppUtils and is removed again in
        // Dispose.
        App.Current.AppResumed += OnAppResumed;
        AppUtils.OnSseReconnected += OnSseReconnected;
    }

    /// <summary>
    /// After the app resumes, data is refreshed only when the SSE connection is down, since
    /// otherwise the events below already refresh the page.
    /// </summary>
    private void OnAppResumed(object? sender, EventArgs e)
    {
        // The refresh reloads the day, the online counts and, in calendar view, the current month.
        if (!AppUtils.IsSseConnected)
        {
            InvokeAsync(async () =>
            {
                await ReloadTableData();
                await LoadUnconfirmedCount();
                if (view == "calendar" && calendarViewRef != null)
                    await calendarViewRef.RefreshCurrentMonth();
                StateHasChanged();
            });
        }
    }

    /// <summary>
    /// Events sent while the connection was down never reached the handlers below, so every cached
    /// day and the online limits are dropped before reloading the shown day.
    /// </summary>
    private void OnSseReconnected(object? sender, EventArgs e)
    {
        ReservationService.ClearAllCaches();
        AppUtils.InvalidateOnlineLimitsCache();

        InvokeAsync(async () =>
        {
            await ReloadTableData();
            StateHasChanged();
        });
    }

    /// <summary>
    /// Reads stored preferences after the first render, since JS interop is available only then;
    /// any interop failure is swallowed and the defaults stay in place.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // Restore Display Mode from LocalStorage (Don't reset to "both")
            try
            {
                string? savedMode = await JS.InvokeAsync<string?>("localStorage.getItem", "tx.viewmode");
                
                bool isValidMode;
                // A stored calendar is not restored, so a reload of the page starts in list view;
                // missing or unknown values also fall back to list.
                if (savedMode == "plan" || savedMode == "list" || savedMode == "both")
                {
                    isValidMode = true;
                }
                else
                {
                    isValidMode = false;
                }
                // Example: stored both on a window 900 pixels wide becomes plan; stored calendar
                // becomes list.
                string mode = isValidMode ? savedMode : "list";
                
                // Force plan on mobile for "both" mode
                if (mode == "both" && await JS.InvokeAsync<int>("eval", "window.innerWidth") < 1000)
                    mode = "plan";

                view = mode;

                // Restore List Position
                listPosition = await JS.InvokeAsync<string?>("localStorage.getItem", "listPosition") ?? "left";

                // Restore Note Position
                notePosition = await JS.InvokeAsync<string?>("localStorage.getItem", "notePosition") ?? "left";

                // Restore Include Walkins preference (default: true)
                var walkinsPref = await JS.InvokeAsync<string?>("localStorage.getItem", "includeWalkins");
                // A missing or blank value keeps walk-ins on; only the exact string true also
                // keeps them, so any other stored value turns them off.
                includeWalkins = string.IsNullOrWhiteSpace(walkinsPref) || walkinsPref == "true";

                // Renders the restored view and positions before any second load below.
                StateHasChanged();

                // The first load may have run (or be cached) with walk-ins before the preference
                // was read.
                if (!includeWalkins)
                {
                    ReservationService.InvalidateReservationsCache(CurrentDate);
                    await ReloadTableData();
                }

                // Dev-Config: ?tour=filter startet automatisch Filter-Tour beim Laden
                if (TourParam == "filter" && !tourStarted)
                {
                    // The flag is set before the delay so a second render cannot start the same
                    // tour again; the 300 ms wait gives the page time to render the tour targets.
                    tourStarted = true;
                    await Task.Delay(300);
                    await StartFilterTour();
                }
                // Start create-reservation tour
                else if (TourParam == "create-reservation" && !tourStarted)
                {
                    tourStarted = true;
                    await Task.Delay(300); // Wait for page to fully render
                    await StartCreateReservationTour();
                }
            }
            catch { }
        }
    }

    // Tour examples

    private async Task StartFilterTour()
    {
        // Builds the filter tour from HelpService data; when no tour data exists nothing happens.
        var tourData = await HelpService.GetTourAsync("filter");
        if (tourData == null) return;

        // Convert TourData to TourStep objects
        var steps = tourData.Steps.Select(s => new TourStep(s.Selector, s.Title, s.Description)).ToList();
        
        // Set custom properties for filter tour (first step opens filter modal)
        if (steps.Count > 0)
        {
            // The first step opens the filter modal before it is shown and waits 400 ms, so its
            // selector can target elements inside the modal.
            steps[0].BeforeShow = async () => filterModal.Show();
            steps[0].DelayAfterAction = 400;
        }

        var tourComponent = TourService.GetTourComponent();
        if (tourComponent != null)
        {
            await tourComponent.StartWithSteps(steps);
        }
    }
    
    /// <summary>
    /// Builds the create-reservation tour; steps whose action is openReservationModal open the edit
    /// modal with a demo reservation before they are shown.
    /// </summary>
    private async Task StartCreateReservationTour()
    {
        var tourData = await HelpService.GetTourAsync("create-reservation");
        if (tourData == null) return;

        // Create a minimal reservation for today at 18:00 for demo purposes
        var demoReservation = new ResReservation
        {
            Date = CurrentDate.ToString("yyyy-MM-dd"),
            StartTime = "18:00",
            EndTime = "20:00",
            NumPeople = 2
        };

        // Convert TourData to TourStep objects with BeforeShow for openReservationModal
        var steps = tourData.Steps.Select(s => 
        {
            var step = new TourStep(s.Selector, s.Title, s.Description);
            
            // Add BeforeShow action for openReservationModal (passes demo reservation)
            if (s.Action == "openReservationModal")
            {
                // All such steps share the same demo object, dated on the shown day from 18:00 to
                // 20:00 for 2 people.
                step.BeforeShow = async () =>
                {
                    editReservationModal.Show(demoReservation);
                };
                step.DelayAfterAction = 400;
            }
            
            return step;
        }).ToList();

        // If no tour component is registered the tour silently does not start.
        var tourComponent = TourService.GetTourComponent();
        if (tourComponent != null)
        {
            await tourComponent.StartWithSteps(steps);
        }
    }

    /// <summary>
    /// AppUtils and App.Current outlive this page and hold references to its handlers, so each of
    /// the twelve subscriptions made in OnInitializedAsync is removed here, together with the
    /// status timer.
    /// </summary>
    public void Dispose()
    {
        // Unsubscribe from all SSE events
        AppUtils.OnEvtReservation -= OnReservationChangedSse;
        AppUtils.OnEvtReservationSeries -= OnReservationSeriesChangedSse;
        AppUtils.OnEvtOnlineLocks -= OnOnlineLocksSse;
        AppUtils.OnEvtOnlineLimit -= OnOnlineLimitSse;
        AppUtils.OnEvtOnlineCancellation -= OnOnlineCancellationSse;
        AppUtils.OnEvtOnlineReservation -= OnOnlineReservationSse;
        AppUtils.OnEvtNote -= OnNoteSse;
         
        AppUtils.OnUserChanged -= OnUserChanged;
        AppUtils.OnUnconfirmedCountUpdated -= OnUnconfirmedCountUpdated;
        AppUtils.OnCancellationCountUpdated -= OnCancellationCountUpdated;
        App.Current.AppResumed -= OnAppResumed;
        AppUtils.OnSseReconnected -= OnSseReconnected;

        // cancel the status timer on dispose to prevent leaks
        statusUpdateTimer?.Dispose();
    }

    /// <summary>
    /// User changes arrive off the render path, so the name lookup and render run through
    /// InvokeAsync.
    /// </summary>
    private void OnUserChanged()
    {
        InvokeAsync(async () =>
        {
            currentUserName = await AppUtils.GetCurrentUserNameAsync();
            StateHasChanged();
        });
    }

    /// <summary>
    /// Clears the current user id and the auth token header in the API configuration; the footer
    /// then renders without user name or logout button.
    /// </summary>
    private void HandleLogout()
    {
        App.Current.CurrentUserId = null;
        Configuration.Default.ApiKey["x-auth-token"] = null;
        currentUserName = null;
        StateHasChanged();
    }

    /// <summary>
    /// Returns true when the event's x-client-id matches this app instance's ID.
    /// Own-action events are skipped for SSE refresh because the caller already
    /// performs a local reload after the API round-trip completes.
    /// </summary>
    private static bool IsMyClientId(string? eventClientId)
    {
        // An event without a client id, or a client without the x-client-id default header, is
        // treated as foreign and therefore refreshes the page. The comparison ignores case.
        if (string.IsNullOrEmpty(eventClientId)) return false;
        if (!Configuration.Default.DefaultHeader.TryGetValue("x-client-id", out var myId)) return false;
        return string.Equals(eventClientId, myId, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Handles a single reservation change that may move it between two dates, given as OldDate and
    /// NewDate in the event.
    /// </summary>
    public void OnReservationChangedSse(object? source, EvtReservation data)
    {
        // Own-action events: skip SSE-triggered refresh.
        // The user already edited/moved the reservation locally and was navigated
        // to the right date. A concurrent SSE reload would race with their view
        // and overwrite it (e.g. reload today while they are viewing next week).
        var isOwnChange = IsMyClientId(data.ClientId);

        // Invalidate cache for both old and new dates (unless this instance caused the change)
        // so the next load is fresh.
        var oldDate = AppUtils.ParseTxDate(data.OldDate, DateTime.MinValue);
        // Unparsable or missing dates become DateTime.MinValue, which the checks below treat as
        // absent.
        var newDate = AppUtils.ParseTxDate(data.NewDate, DateTime.MinValue);

        // Own changes skip invalidation too, since the local save already wrote the reservation
        // into the cache.
        if (!isOwnChange)
        {
            // Example: another client moves a reservation from one day to the next; both days are
            // invalidated, and the second only when it differs from the first.
            if (oldDate != DateTime.MinValue)
                ReservationService.InvalidateReservationsCache(oldDate);
            if (newDate != DateTime.MinValue && newDate != oldDate)
                ReservationService.InvalidateReservationsCache(newDate);
        }

        // Only trigger a refresh if the event concerns the currently displayed date
        // and this app instance did not cause the change itself
        var currentDate = CurrentDate.Date;
        // The shown day is relevant when it is either the old or the new date; a MinValue date
        // never matches a real day.
        var isRelevantDate = (currentDate == oldDate.Date || currentDate == newDate.Date);

        // No reload while the search box is open, so search results on screen are not replaced by
        // the plain day.
        if (!isSearchVisible && !isOwnChange && isRelevantDate)
        {
            _ = InvokeAsync(() => ReloadTableData());
        }
    }

    /// <summary>
    /// Handles a series change that lists every affected date; unparsable dates are skipped.
    /// </summary>
    public void OnReservationSeriesChangedSse(object? source, EvtReservationSeries data)
    {
        // Own-action series events: skip — caller handles the reload.
        var isOwnChange = IsMyClientId(data.ClientId);

        // Becomes true when any listed date is the shown day, which decides whether to reload
        // after all dates were invalidated.
        var affectsCurrentDay = false;

        if (data.Dates != null)
        {
            foreach (var dateStr in data.Dates)
            {
                var dt = AppUtils.ParseTxDate(dateStr);
                if (dt != null)
                {
                    if (!isOwnChange)
                        ReservationService.InvalidateReservationsCache(dt);
                    if (dt.Value.Date == CurrentDate.Date)
                        affectsCurrentDay = true;
                }
            }
        }

        if (!isSearchVisible && !isOwnChange && affectsCurrentDay)
        {
            _ = InvokeAsync(() => ReloadTableData());
        }
    }

    /// <summary>
    /// A missing DateFrom or DateTo parses to null and is treated as an open bound below.
    /// </summary>
    private void OnOnlineLocksSse(object? source, EvtOnlineLocks? data)
    {
        // Lock range comes from payload
        var from = AppUtils.ParseTxDate(data?.DateFrom);
        // Example: DateFrom null and DateTo on the 10th while the 5th is shown refreshes the plan;
        // with the 12th shown it does not.
        var to = AppUtils.ParseTxDate(data?.DateTo);

        // Invalidate cache for that exact range (full-day cache in helper)
        ReservationService.InvalidateLocksCache(from, to);

        // Only refresh the plan for the currently shown date if it falls inside the range.
        // IMPORTANT: never scroll the list here.
        if ((from == null || CurrentDate >= from) &&
            (to == null || CurrentDate <= to) &&
            EffectiveView != "list" &&
            belegungsplanRef != null)
        {
            // Only the plan's locks are refreshed; the list is not reloaded, since locks do not
            // appear there.
            _ = InvokeAsync(() => belegungsplanRef!.RefreshLocksAsync());
        }
    }

    /// <summary>
    /// Limit events carry no date, so the cache is always cleared and the plan refreshed whenever
    /// it is visible.
    /// </summary>
    private void OnOnlineLimitSse(object? source, EvtOnlineLimit? data)
    {
        // Always invalidate cache (both online + walkin limits).
        // Without date info we cannot decide whether the currently shown date is
        // affected, so we refresh the plan if it is visible at all.
        AppUtils.InvalidateOnlineLimitsCache();

        if (EffectiveView != "list" && belegungsplanRef != null)
        {
            _ = InvokeAsync(() => belegungsplanRef!.RefreshOnlineLimitsAsync());
        }
    }

    /// <summary>
    /// Cancellation events identify no date here, so only the shown day is invalidated and
    /// reloaded; other cached days keep their data until they expire or are invalidated elsewhere.
    /// </summary>
    private void OnOnlineCancellationSse(object? source, EvtOnlineCancellation? data)
    {
        // Own-action events: skip SSE-triggered refresh — caller handles it.
        var isOwnChange = IsMyClientId(data?.ClientId);

        // We do not know which reservation/date, so we refresh current day (if not in search)
        // unless this app instance caused the change itself.
        if (!isSearchVisible && !isOwnChange)
        {
            ReservationService.InvalidateReservationsCache(CurrentDate);
            _ = InvokeAsync(() => ReloadTableData());
        }
    }

    /// <summary>
    /// Same pattern as cancellations: new online reservations invalidate and reload only the shown
    /// day.
    /// </summary>
    private void OnOnlineReservationSse(object? source, EvtOnlineReservation? data)
    {
        // Own-action events: skip SSE-triggered refresh — caller handles it.
        var isOwnChange = IsMyClientId(data?.ClientId);

        // Refresh current day reservations unless this app instance caused the change itself.
        if (!isSearchVisible && !isOwnChange)
        {
            ReservationService.InvalidateReservationsCache(CurrentDate);
            _ = InvokeAsync(() => ReloadTableData());
        }
    }

    /// <summary>
    /// A note change invalidates its date in any case; only the shown day is refetched.
    /// </summary>
    private void OnNoteSse(object? source, EvtNote? data)
    {
        var eventDate = AppUtils.ParseTxDate(data?.Date)?.Date;

        // Always invalidate the cache for that date (even if not currently visible),
        // so the next navigation triggers a fresh fetch
        if (eventDate.HasValue)
            ReservationService.InvalidateNotesCache(eventDate);

        // A missing or unparsable date yields null, which never equals the shown date, so the
        // handler returns here.
        if (eventDate != CurrentDate.Date)
            return; // Different date — do not touch the currently visible note

        // Skip refresh if this app instance caused the change itself
        if (IsMyClientId(data?.ClientId))
            return;

        _ = InvokeAsync(async () =>
        {
            note = await ReservationService.GetNoteAsync(CurrentDate);
            // A foreign note update flagged Splash with text opens the splash immediately, without
            // waiting for a date change.
            if (note?.Splash == true && !string.IsNullOrWhiteSpace(note?.Text))
                splashVisible = true;
            StateHasChanged();
        });
    }

    private void DismissSplash()
    {
        splashVisible = false;
    }
    
    private void ToggleDatePicker()
    {
        isDatePickerVisible = !isDatePickerVisible;
    }

    private void CloseDatePicker()
    {
        isDatePickerVisible = false;
    }

    /// <summary>
    /// The setter reloads if the date changed; CancelSearch then reloads again, and pushLoadingTask
    /// merges the two requests.
    /// </summary>
    private Task SetToToday()
    {
        CurrentDate = DateTime.Today;
        return CancelSearch();
    }

    /// <summary>
    /// Negative values go back, positive values forward, in whole days.
    /// </summary>
    private Task ChangeDate(int days)
    {
        CurrentDate = CurrentDate.AddDays(days);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Opening only shows the box; closing also discards the search and reloads the plain day.
    /// </summary>
    private async Task ToggleSearch()
    {
        isSearchVisible = !isSearchVisible;
        if (!isSearchVisible)
        {
            await CancelSearch();
        }
    }

    /// <summary>
    /// Unlike CancelSearch, the search box stays open so the user can type a new term.
    /// </summary>
    private async Task ClearSearch()
    {
        searchTerm = "";
        isSearchActive = false;
        isSearchAllRes = false;
        isSearchIncludingPast = false;
        searchResults = null;
        await ReloadTableData();
    }

    /// <summary>
    /// Resets every search flag, hides the box and reloads the day for CurrentDate.
    /// </summary>
    private async Task CancelSearch()
    {
        searchTerm = "";
        isSearchActive = false;
        isSearchVisible = false;
        isSearchAllRes = false;
        isSearchIncludingPast = false;
        searchResults = null;
        await ReloadTableData();
    }

    /// <summary>
    /// Typing filters the loaded day locally after a 150 ms pause; an empty value ends the search
    /// and reloads instead.
    /// </summary>
    private async Task OnSearchTermChanged(string value)
    {
        searchTerm = value;
        isSearchAllRes = false; // Reset search-all on new search term
        isSearchIncludingPast = false;
        if (string.IsNullOrWhiteSpace(value))
        {
            // Cancelling here also aborts a filter still waiting from the previous keystroke.
            _searchDebounce?.Cancel();
            isSearchActive = false;
            await ReloadTableData();
        }
        else
        {
            // Debounce local filtering (150ms) - no API call during typing
            _searchDebounce?.Cancel();
            // Example: typing ab and then abc within 150 ms cancels the first delay, whose
            // TaskCanceledException is caught, so only abc is filtered.
            _searchDebounce = new CancellationTokenSource();
            var token = _searchDebounce.Token;

            try
            {
                await Task.Delay(150, token);
                if (token.IsCancellationRequested) return;

                // The filter works on lastLoadedReservations, which a server search does not
                // overwrite, so returning from a search across all reservations needs no reload.
                isSearchActive = true;
                await ApplyFiltersToReservations();
                StateHasChanged();
            }
            catch (TaskCanceledException) { }
        }   
    }

    /// <summary>
    /// Starts the server search for the current term; blank terms are ignored. A filter date range
    /// is cleared so the grouped results are not limited to it.
    /// </summary>
    private async Task SearchAllReservations()
    {
        if (string.IsNullOrWhiteSpace(searchTerm)) return;
        filterModal?.ClearDateRange();
        isSearchAllRes = true;
        isSearchIncludingPast = false;
        await ReloadTableData();
    }
    
    // Add new method for searching past
    private async Task SearchPastReservations()
    {
        // Repeats the server search with past reservations included; the list message then
        // mentions that the past was searched.
        if (string.IsNullOrWhiteSpace(searchTerm)) return;
        isSearchIncludingPast = true;
        await ReloadTableData();
    }

    private enum SortField { Time, Name, Tables, Persons }

    /// <summary>
    /// Rebuilt on every access, so labels follow the current localization.
    /// </summary>
    private List<SelectOption<SortField>> sortOptions => new()
    {
        new() { Value = SortField.Time, Label = L["Res_SortTime"], Icon = "mdi-clock-outline" },
        new() { Value = SortField.Name, Label = L["Name"], Icon = "mdi-sort-alphabetical-variant" },
        new() { Value = SortField.Tables, Label = L["Tables"], Icon = "mdi-table-chair" },
        new() { Value = SortField.Persons, Label = L["Persons"], Icon = "mdi-account-group" }
    };

    private SortField currentSort = SortField.Time;

    /// <summary>
    /// Sorting is applied to the loaded data only; nothing is fetched.
    /// </summary>
    private async Task SetSorting(SortField field)
    {
        currentSort = field;
        await ApplyFiltersToReservations();
    }

    /// <summary>
    /// Clears the search before the date changes, so the reload started by the setter runs without
    /// the old term. Picking the date already shown leaves the setter idle, so no reload runs.
    /// </summary>
    private void HandleDateSelected(DateTime date)
    {
        // The search is cleared before the date changes, so the reload started by the setter
        // runs without the old term.
        isDatePickerVisible = false;
        
        // Reset Search/Filter state
        searchTerm = "";
        isSearchActive = false;
        isSearchVisible = false;
        isSearchAllRes = false;
        isSearchIncludingPast = false;
        searchResults = null;

        CurrentDate = date;
    }

    /// <summary>
    /// Example: view plan with a search across all reservations yields list, because search results
    /// span dates the plan cannot show; calendar is always kept.
    /// </summary>
    private string EffectiveView => view switch
    {
        "calendar" => "calendar",
        _ when isSearchAllRes && view == "plan" => "list",
        _ => view
    };


    /// <summary>
    /// Desktop view modes; values must match those accepted by SetView and restored in
    /// OnAfterRenderAsync.
    /// </summary>
    private List<SelectOption<string>> viewModeOptions => new()
    {
        new() { Value = "both", Label = L["Res_ViewCombined"], Icon = "mdi-view-array" },
        new() { Value = "list", Label = L["Res_ViewList"], Icon = "mdi-view-headline" },
        new() { Value = "plan", Label = L["Res_ViewPlan"], Icon = "mdi-grid" },
        new() { Value = "calendar", Label = L["Res_ViewCalendar"], Icon = "mdi-calendar-month" }
    };

    /// Reduced for mobile: no "both" option — a combined list+plan split is
    /// unusable at phone widths.
    private List<SelectOption<string>> viewModeOptionsMobile => new()
    {
        new() { Value = "list", Label = L["Res_ViewList"], Icon = "mdi-view-headline" },
        new() { Value = "plan", Label = L["Res_ViewPlan"], Icon = "mdi-grid" },
        new() { Value = "calendar", Label = L["Res_ViewCalendar"], Icon = "mdi-calendar-month" }
    };

    /// <summary>
    /// Switches the view, stores it in localStorage, reloads when leaving the calendar, and tells
    /// the plan to recompute its size when it becomes visible.
    /// </summary>
    private async Task SetView(string v)
    {
        var previousView = view;
        // Unknown values fall back to plan, so localStorage only ever receives one of the four
        // valid modes.
        view = v is "plan" or "list" or "both" or "calendar" ? v : "plan";

        try
        {
            // A failing storage write is ignored; the view still changes for this session.
            await JS.InvokeVoidAsync("localStorage.setItem", "tx.viewmode", view);
        }
        catch { }

        StateHasChanged();

        // Reload reservations when returning from calendar: the calendar does not update
        // lastLoadedReservations, so the plan/list would show stale data.
        if (previousView == "calendar" && view != "calendar")
            await ReloadTableData();

        // The 50 ms wait lets the plan pane render in its new size before HandleWindowResize
        // measures it.
        if (view != "calendar" && belegungsplanRef != null && EffectiveView != "list")
        {
            await Task.Delay(50);
            await belegungsplanRef.HandleWindowResize();
        }
    }

    /// <summary>
    /// Called from the calendar: the setter first reloads with view still calendar, which fetches
    /// only the note, and SetView then performs the full reload when leaving the calendar.
    /// </summary>
    private async Task JumpToDate(DateTime date)
    {
        CurrentDate = date;
        var stored = "list";
        try { stored = await JS.InvokeAsync<string?>("localStorage.getItem", "tx.viewmode") ?? "list"; } catch { }
        // The last stored mode is reused, but calendar maps to list so the jump always leaves the
        // calendar; a failed read also gives list.
        await SetView(stored == "calendar" ? "list" : stored);
    }

    /// <summary>
    /// Non-null while a load runs; a second caller sees it and queues instead of starting a
    /// parallel load.
    /// </summary>
    private Func<Task>? currentLoadingTask = null;
    /// <summary>
    /// Holds at most one waiting load; a newer request replaces an older one.
    /// </summary>
    private Func<Task>? nextLoadingTask = null;

    /// <summary>
    /// Example: while load A runs, B and then C arrive; B is stored, C overwrites it, and after A
    /// only C runs. Each load reads the current date and search fields when it starts, so the
    /// latest state is loaded.
    /// </summary>
    private async Task pushLoadingTask(Func<Task> task)
    {
        if (currentLoadingTask != null)
        {
            nextLoadingTask = task;
            return;
        }

        // The spinner is shown and rendered before the first load begins.
        isLoading = true;
        await InvokeAsync(StateHasChanged);

        currentLoadingTask = task;
        try
        {
            await currentLoadingTask();

            // Queued loads run one after another in this loop until none is waiting.
            while (nextLoadingTask != null)
            {
                currentLoadingTask = nextLoadingTask;
                nextLoadingTask = null;
                await currentLoadingTask();
            }
        }
        catch { }
        finally
        {
            // Exceptions from a load are swallowed above; the finally block always clears both
            // slots and the spinner so the next request can start.
            currentLoadingTask = null;
            nextLoadingTask = null;
            isLoading = false;
            
            // Wrap StateHasChanged in InvokeAsync to ensure it runs on the correct thread
            try 
            {
                await InvokeAsync(StateHasChanged);
            } 
            catch { }
        }
    }

    // Fast-path for Edit modal: when user clicks "Save" in the modal we can apply
    // updated values to the already loaded `lastLoadedReservations` and re-filter/sort
    // for the *current* view instead of doing a full server reload. This avoids the
    // need to click search again to make edits visible.
    private async Task HandlePatched(ResReservation? updated)
    {
        // Update the in-memory store if present
        if (updated?.Id is int id && lastLoadedReservations != null)
        {
            // Replaces the reservation with the same id and reorders the list by StartTime as
            // text; if the id is not in the list nothing is added.
            lastLoadedReservations = lastLoadedReservations
                .Select(r => r.Id == id ? updated! : r)
                .OrderBy(r => r.StartTime)
                .ToList();

            // Ensure cache in service also reflects the change
            ReservationService.UpdateReservationInCache(updated);

            // Re-apply current filters/sorting to the visible list
            await ApplyFiltersToReservations();

            // Make the plan scroll/highlight the updated reservation
            HighlightReservationIdFromPlan = id;
            // HighlightReservationIdFromPlan is the value handed to the list tables, so the
            // updated row scrolls into view there.
            HighlightReservationIdFromList = 0;
        }

        // Renders even when nothing was patched, for example when the update has no id or no day
        // is loaded yet.
        StateHasChanged();
    }

    /// <summary>
    /// Loads data for the current mode through pushLoadingTask: server search results, only the
    /// note in calendar view, or the day's reservations and note in parallel.
    /// </summary>
    private async Task ReloadTableData()
    {
        await pushLoadingTask(async () =>
            {
                try
                {
                    // The date is captured so results can be dropped if the user moved to another
                    // day while the requests ran.
                    var date = CurrentDate;

                    // SearchAllRes mode: only reservations are needed, no note
                    if (!string.IsNullOrWhiteSpace(searchTerm) && isSearchAllRes)
                    {
                        // The term and past flag are captured for the request; results are dropped
                        // if the term changed meanwhile.
                        var search = searchTerm;
                        var includePast = isSearchIncludingPast;
                        var searchResult = await ReservationService.SearchReservationsAsync(search, includePast);
                        if (search == searchTerm)
                        {
                            isSearchActive = true;
                            searchResults = searchResult;
                            await ApplyFiltersToReservations();
                            splashVisible = false;
                            pendingNoteSplash = false;
                        }
                        return;
                    }

                    // Calendar mode: only note is needed, no reservation list
                    if (view == "calendar")
                    {
                        note = await ReservationService.GetNoteAsync(date);
                        // The splash appears only when a date change armed it and the note is
                        // marked Splash with text; the flag is consumed either way.
                        splashVisible = pendingNoteSplash == true && note?.Splash == true && !string.IsNullOrWhiteSpace(note?.Text);
                        pendingNoteSplash = false;
                        return;
                    }

                    // Normal mode: regular date reservations (respecting walk-in filter) + note run in parallel
                    var reservationsTask = ReservationService.GetReservationsForDateAsync(date, false, includeWalkins);
                    // Reservations and note are requested at the same time, and both must finish
                    // before either is used.
                    var noteTask = ReservationService.GetNoteAsync(date);

                    await Task.WhenAll(reservationsTask, noteTask);

                    // If the date changed meanwhile the results are discarded; the load queued by
                    // that change fills the page instead.
                    if (date == CurrentDate)
                    {
                        lastLoadedReservations = reservationsTask.Result;
                        note = noteTask.Result;

                        // Apply searchTerm as local filter if present (without resetting splash state)
                        isSearchActive = !string.IsNullOrWhiteSpace(searchTerm);
                        // An existing search term is applied again to the fresh data, so a reload
                        // during a local search keeps the list filtered.
                        await ApplyFiltersToReservations();
                        splashVisible = pendingNoteSplash == true && note?.Splash == true && !string.IsNullOrWhiteSpace(note?.Text);
                        pendingNoteSplash = false;
                    }
                }
                catch (Exception ex)
                {
                    // Load errors are only written to the console; the page keeps showing the
                    // previous data.
                    Console.WriteLine("Error loading: " + ex.Message);
                }
            });
    }

    /// <summary>
    /// Created in OnInitializedAsync and disposed in Dispose.
    /// </summary>
    private Timer? statusUpdateTimer;

    /// <summary>
    /// Advances guest statuses locally from the clock; the changed objects are the same ones the
    /// list and plan show, and no server call is made here.
    /// </summary>
    private async Task UpdateReservationStatusAsync()
    {
        var now = DateTime.Now;
        bool changed = false;

        foreach (var r in lastLoadedReservations ?? new List<ResReservation>())
        {
            // Example: StartTime 18:00 and the timer firing at 18:06 marks the guest Late; at
            // 18:04 nothing changes.
            if (r.StatusGuest.IsGuestStatus(GuestStatus.NotStarted))
            {
                // Date and time are joined and parsed with the current culture; rows that do not
                // parse keep their status.
                if (DateTime.TryParse(r.Date + " " + r.StartTime, out var resStart))
                {
                    if (now > resStart.AddMinutes(5))
                    {
                        r.StatusGuest = GuestStatus.Late.ToApiString();
                        changed = true;
                    }
                }
            }
            else if (r.StatusGuest.IsGuestStatus(GuestStatus.Arrived))
            {
                // Arrived guests become Done once now is past EndTime, for example after 20:00 for
                // an end time of 20:00.
                if (DateTime.TryParse(r.Date + " " + r.EndTime, out var resEnd))
                {
                    if (now > resEnd)
                    {
                        r.StatusGuest = GuestStatus.Done.ToApiString();
                        changed = true;
                    }
                }
            }
        }

        // The plan is asked to update its statuses on every tick, whether or not a row changed.
        belegungsplanRef?.UpdateStatus();

        if (changed)
        {
            await ApplyFiltersToReservations();
        }
    }

    /// <summary>
    /// Builds groupedReservations from the loaded day or the search results: applies the filter
    /// modal, then the local search term, then the 1500-row limit, then grouping and sorting.
    /// </summary>
    private async Task ApplyFiltersToReservations()
    {
        // Base for filtering: the date list, or the search-all results when searching all reservations
        List<ResReservation> search;
        // During a search across all reservations the filter runs on the server results instead of
        // the loaded day.
        if (!isSearchAllRes)
        {
            search = lastLoadedReservations ?? new List<ResReservation>();
        }
        else
        {
            search = searchResults ?? new List<ResReservation>();
        }

        // The count before filtering feeds the x/y summary in filterString.
        var originalCount = search.Count;

        // Apply complex advanced filters (including special date ranges like "Future Reservations")
        if (filterModal?.IsActive() == true)
            search = await filterModal.ApplyAsync(CurrentDate, search);

        // Apply searchTerm only when the local search is actually active.
        // Local search is skipped if searchTerm begins with '*'.
        if (isSearchActive && !isSearchAllRes &&
            !string.IsNullOrWhiteSpace(searchTerm) &&
            !searchTerm.StartsWith("*"))
        {
            // Matches the term as the exact reservation id, case-insensitively inside names,
            // company, email, table names, booked room names and note, and exactly inside the
            // mobile number. Example: 1234 matches reservation 1234 and any mobile number
            // containing those digits.
            var term = searchTerm.ToLower();
            search = search.Where(r =>
                r.Id?.ToString() == term ||
                r.Contact?.LastName?.Contains(term, StringComparison.OrdinalIgnoreCase) == true ||
                r.Contact?.FirstName?.Contains(term, StringComparison.OrdinalIgnoreCase) == true ||
                r.Contact?.CompanyName?.Contains(term, StringComparison.OrdinalIgnoreCase) == true ||
                r.Contact?.MobileNationalNumber?.Contains(term) == true ||
                r.Contact?.Email?.Contains(term, StringComparison.OrdinalIgnoreCase) == true ||
                r.Tables?.Any(t => t.Name?.Contains(term, StringComparison.OrdinalIgnoreCase) == true) == true ||
                (r.HotelRoomIds?.Any(id =>
                    hotelRoomNameById.TryGetValue(id, out var n) &&
                    n.Contains(term, StringComparison.OrdinalIgnoreCase)) ?? false) ||
                r.Note?.Contains(term, StringComparison.OrdinalIgnoreCase) == true
            ).ToList();
        }

        filterString = filterModal?.IsActive() == true
            ? $" zeige {search.Count}/{originalCount} Reservierungen ({filterModal.ToString()})"
            : "";

        // Performance-Check: More than 1500 expanded results -> display warning, do NOT view in list
        const int maxResults = 1500;
        // Example: 1600 rows after filtering sets the warning with count 1600 and empties the
        // groups, so the list renders no rows.
        if (search.Count > maxResults)
        {
            tooManyResults = true;
            tooManyResultsCount = search.Count;
            groupedReservations = new List<IGrouping<string, ResReservation>>();
            return;
        }

        // Below the limit the warning is reset, so a narrower filter brings the rows back.
        tooManyResults = false;
        tooManyResultsCount = 0;

        // CASE 1: Search All OR Date Range Filter -> grouped by date, chronological
        if (isSearchAllRes || filterModal?.HasDateRange() == true)
        {
            // Rows are ordered by parsed date and then by StartTime as text; rows whose date does
            // not parse order first and are grouped under today's formatted date.
            groupedReservations = search
                .OrderBy(r => AppUtils.ParseTxDate(r.Date))
                .ThenBy(r => r.StartTime)
                .GroupBy(r => AppUtils.FormatUserDate(AppUtils.ParseTxDate(r.Date) ?? DateTime.Today))
                .ToList();
        }
        // CASE 2: Normal List View (Waiting List vs Assigned)
        else
        {
            // Split into waiting list and assigned
            var waitingList = search
                .Where(r => r.Type.IsWaitingList())
                .ToList();

            // The list splits into a waiting-list group and an assigned group, each sorted by the
            // current sort field.
            var assigned = search
                .Where(r => !r.Type.IsWaitingList())
                .ToList();

            // Sort each group
            waitingList = SortReservations(waitingList);
            assigned = SortReservations(assigned);

            // Create groups
            groupedReservations = new List<IGrouping<string, ResReservation>>();

            // Grouping by a constant key yields exactly one group, so First takes it whole; the
            // waiting list is added before the assigned group and empty groups are left out.
            if (waitingList.Any())
            {
                groupedReservations.Add(
                    waitingList.GroupBy(r => L["Res_WaitingList"]).First()
                );
            }

            if (assigned.Any())
            {
                groupedReservations.Add(
                    assigned.GroupBy(r => L["Res_Assigned"]).First()
                );
            }
        }
    }

    /// <summary>
    /// Sorts a list of reservations according to the currently active sort option.
    /// </summary>
    private List<ResReservation> SortReservations(List<ResReservation> reservations)
    {
        // StartTime and EndTime sort as strings, so zero-padded times such as 09:30 and 18:00
        // order chronologically. Tables sort by their joined names, with no tables first; missing
        // person counts sort as 0.
        return currentSort switch
        {
            SortField.Name => reservations.OrderBy(r => r.Contact?.LastName ?? "").ThenBy(r => r.Contact?.FirstName ?? "").ThenBy(r => r.StartTime).ToList(),
            SortField.Time => reservations.OrderBy(r => r.StartTime).ThenBy(r => r.EndTime).ToList(),
            SortField.Tables => reservations.OrderBy(r => string.Join(", ", r.Tables?.Select(t => t.Name) ?? new List<string>())).ThenBy(r => r.StartTime).ToList(),
            SortField.Persons => reservations.OrderBy(r => r.NumPeople.GetValueOrDefault()).ThenBy(r => r.StartTime).ToList(),
            _ => reservations.OrderBy(r => r.StartTime).ToList()
        };
    }
    

    /// <summary>
    /// Requires a logged-in user; the modal is awaited until it closes and the counts are loaded
    /// again afterwards.
    /// </summary>
    private async Task ShowOnlineReservationsModal()
    {
        if (!await AppUtils.EnsureLoggedInAsync())
            return;
        // This first count refresh is not awaited, so the modal opens without waiting for it.
        _ = LoadUnconfirmedCount(); // zusätzlich aktualisieren
        await onlineModal.Show(); // modal explizit öffnen
        await LoadUnconfirmedCount(); // Update count after modal closes
    }
    private async Task ShowFilterModal()
    {
        // Show is awaited until the modal closes; the filter is then applied locally to the data
        // already loaded.
        await filterModal.Show();

        // Show spinner over the res table while re-applying filters
        isLoading = true;
        StateHasChanged();
        try
        {
            await ApplyFiltersToReservations();
        }
        finally
        {
            // isLoading is cleared without an explicit render; the render that the event callback
            // performs after this handler completes removes the spinner.
            isLoading = false;
        }
    }

    /// Called by the filter clear button in the list header.
    private async Task ResetFilterModal()
    {
        // Same flow as ShowFilterModal, but the filter is reset instead of edited before
        // re-applying.
        await filterModal.Reset();

        isLoading = true;
        StateHasChanged();
        try
        {
            await ApplyFiltersToReservations();
        }
        finally
        {
            isLoading = false;
        }
    }

    /// <summary>
    /// Fetches the current note before opening the editor, so an edit starts from the latest server
    /// state.
    /// </summary>
    private async Task ShowNoteModalAsync()
    {
        try
        {
            note = await ReservationService.GetNoteAsync(CurrentDate);
            var updatedNote = await noteModal.Show(note, CurrentDate);
            if(updatedNote != null){
                // A saved note with blank text becomes null, which hides the floating note and
                // switches the note icons; a null result from the modal leaves the note unchanged.
                note = string.IsNullOrWhiteSpace(updatedNote.Text) ? null : updatedNote;
            }
            StateHasChanged();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Prints exactly what the list shows, after search and filters; with the too-many-results
    /// warning the list is empty.
    /// </summary>
    private async Task ShowPrintModalAsync()
    {
        var allReservations = groupedReservations.SelectMany(g => g).ToList();
        await printModal.Show(CurrentDate, allReservations, note?.Text);
    }

    /// <summary>
    /// After the locks modal closes, the entire lock cache is cleared and the plan, if visible,
    /// fetches its locks again.
    /// </summary>
    private async Task ShowLocksModalAsync()
    {
        try
        {
            // Show modal
            await lockModal.Show(CurrentDate);

            // After modal closes, refresh locks for the affected range
            // Easiest: invalidate everything; plan refresh will fetch what it needs
            ReservationService.InvalidateLocksCache(); // clears all

            if (belegungsplanRef != null && EffectiveView != "list")
            {
                await belegungsplanRef.RefreshLocksAsync();
                // WICHTIG: absichtlich KEIN ScrollToCurrentHour() hier!
            }
        }
        catch (Exception ex)
        {
            // Fehlerbehandlung
            Console.WriteLine($"Error opening lock modal: {ex.Message}");
            await AppUtils.ShowToast(L["Error"], ex.Message);
        }
    }

    /// <summary>
    /// Any value other than right maps to the left position class.
    /// </summary>
    string GetNotePosition()
    {
        return notePosition == "right" ? "note-pos-right" : "note-pos-left";
    }

    /// <summary>
    /// Example: 201 characters counts as long, 200 does not; null and empty are never long.
    /// </summary>
    bool IsNoteLong(string? text)
    {
        return !string.IsNullOrEmpty(text) && text.Length > 200;
    }

    void ToggleNoteExpanded()
    {
        isNoteExpanded = !isNoteExpanded;
    }

    void HideNote()
    {
        isNoteHidden = true;
        StateHasChanged();
    }

    /// <summary>
    /// Confirm or decline in the online modal changes server state, so the shown day and the badge
    /// counts are refreshed.
    /// </summary>
    private async Task HandleOnlineReservationChanged()
    {
        // Server-side state definitely changed (confirmed/declined) -> invalidate cache!
        // Otherwise a re-rendered list would restore old state from cache instantly
        ReservationService.InvalidateReservationsCache(CurrentDate);

        await ReloadTableData(); // reload list
        await LoadUnconfirmedCount(); // update count for the buttons
    }

    /// <summary>
    /// Fetches unconfirmed and cancellation counts together; failures leave the previous counts.
    /// </summary>
    private async Task LoadUnconfirmedCount()
    {
        try
        {
            var counts = await AppUtils.GetUnconfirmedCountsAsync();
            unconfirmedCount = counts.unconfirmed;
            cancellationCount = counts.cancellations;
            StateHasChanged();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error fetching counts: {ex.Message}");
        }
    }

    /// <summary>
    /// Count events update the badge directly; InvokeAsync renders on the component's dispatcher
    /// since the event can fire from elsewhere.
    /// </summary>
    private void OnUnconfirmedCountUpdated(int count)
    {
        unconfirmedCount = count;
        InvokeAsync(StateHasChanged);
    }

    private void OnCancellationCountUpdated(int count)
    {
        cancellationCount = count;
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Failures leave gastronomyName and currentUserName empty, and the footer skips both.
    /// </summary>
    private async Task LoadFooterInfo()
    {
        try
        {
            var gastronomyInfo = await AppUtils.GetGastronomyAsync();
            gastronomyName = gastronomyInfo?.Name;
            currentUserName = await AppUtils.GetCurrentUserNameAsync();
            StateHasChanged();
        }
        catch
        {
            // Silently fail - footer will show without this info
        }
    }

    private void BuildHotelRoomNameLookup()
    {
        // Rooms of all cached hotel units are flattened; rooms without an id are skipped and
        // missing names become empty strings. Each room id must occur once, since ToDictionary
        // throws on a repeated key.
        hotelRoomNameById = (AppUtils.CachedHotelUnits ?? new List<ResHotelUnit>())
            .SelectMany(u => u.HotelRooms ?? new List<ResHotelRoom>())
            .Where(r => r.Id != null)
            .ToDictionary(r => r.Id.ToString()!, r => r.HotelRoomName ?? "", StringComparer.Ordinal);
    }

    private string GetOnlineButtonTitle()
    {
        var parts = new List<string>();
        if (unconfirmedCount > 0)
            parts.Add(string.Format(L["Res_UnconfirmedCount"], unconfirmedCount));
        if (cancellationCount > 0)
            parts.Add(string.Format(L["Res_CancellationCount"], cancellationCount));
        // Example: 2 unconfirmed and 1 cancellation gives both texts joined by a comma; with no
        // counts the generic online label is used.
        return parts.Any() ? string.Join(", ", parts) : L["Res_OnlineReservations"];
    }

    // Blazor Version of EditReservation

    public async Task EditReservation(ResReservation? r)
    {
        // Requires a logged-in user; null creates a blank reservation on the date shown.
        if (!await AppUtils.EnsureLoggedInAsync())
            return;

        if (r == null) r = new ResReservation()
        {
            Date = AppUtils.FormatTxDate(CurrentDate)
        };

        // Ids that are null, zero or negative count as new, which decides whether an unknown saved
        // row may be appended to the list.
        var isNewReservation = r.Id == null || r.Id <= 0;
        var originalDate = r.Date;

        var modal = editReservationModal;
        var saved = await modal.Show(r); // Modal returns the saved version
        // Clear Belegungsplan selection
        belegungsplanRef?.ClearSelectionPublic();

        // A cancelled modal returns null and clears both highlights; the search, if open, is still
        // closed below.
        if (saved == null)
        {
            HighlightReservationIdFromList = 0;
            HighlightReservationIdFromPlan = 0;
        }
        else
        {
            // Update local list (replace the existing row, or add a new one)
            if (lastLoadedReservations != null)
            {
                // An existing row is replaced; a saved row not in the list is appended only for a
                // new reservation, so edits of rows from other days are not added.
                var existingIndex = lastLoadedReservations.FindIndex(x => x.Id == saved.Id);

                if (existingIndex >= 0)
                {
                    lastLoadedReservations[existingIndex] = saved;
                }
                else if (isNewReservation)
                {
                    lastLoadedReservations.Add(saved);
                }

                // A fresh list object is assigned so the reference handed to the plan changes.
                lastLoadedReservations = new List<ResReservation>(lastLoadedReservations);
            }

            ReservationService.UpdateReservationInCache(saved);
            await ApplyFiltersToReservations();

            // Tell the list which reservation it should scroll to and highlight
            HighlightReservationIdFromPlan = saved.Id ?? 0;
            HighlightReservationIdFromList = 0;

            //  jump to the date we just saved, so the user does not have to search for it again
            _currentDate = AppUtils.ParseTxDate(saved.Date) ?? CurrentDate;
        }

        // _currentDate was written directly above, so none of the setter's effects ran: no plan
        // reset, no filter clearing, no splash; the reload below, when it runs, loads the saved
        // date.
        if (isSearchVisible)
        {
            await ToggleSearch();
        }

        // Example: a reservation moved to another day differs from originalDate and triggers a
        // server reload; a plain edit on the same day relies on the local patch.
        if (saved != null && (isNewReservation || originalDate != saved.Date || saved.IsPartOfSeries == true))
        {
            // Move or save with recurrence pattern -> need a server state reload
            await ReloadTableData();
        }

        // When we just created or moved a series in calendar view, refresh ALL affected days
        if (view == "calendar" && calendarViewRef != null && saved != null)
        {
            var savedDate = AppUtils.ParseTxDate(saved.Date);
            // In calendar view a series refreshes every day it touches; a single reservation
            // refreshes only its own day.
            if (saved.IsPartOfSeries == true && saved.Id.HasValue)
            {
                // Reload all dates of the series
                await RefreshSeriesDaysInCalendar(saved.Id.Value);
            }
            else if (savedDate != null)
            {
                await calendarViewRef.ReloadDayAsync(savedDate.Value);
            }
        }
    }

    private Task HandleCancelRequested(ResReservation r) => ConfirmCancelReservation(r);

    /// <summary>
    /// Swipe actions from the reservation list: check in or check out.
    /// </summary>
    private async Task HandleSwipeAction((int Id, string Action) swipe)
    {
        // Any action other than checkin is treated as a check-out.
        var result = swipe.Action == "checkin"
            ? await ActionService.CheckInAsync(swipe.Id)
            : await ActionService.CheckOutAsync(swipe.Id);

        if (result.Success)
        {
            var title = swipe.Action == "checkin" ? L["Res_CheckIn"] : L["Res_CheckOut"];
            var message = swipe.Action == "checkin" ? L["Res_GuestCheckedIn"] : L["Res_GuestCheckedOut"];
            await AppUtils.ShowToast(title, message);

            // With an updated reservation in the result the row is patched locally; without one
            // the whole day is reloaded. An updated row not found in the list is not added.
            if (result.Updated != null)
            {
                // Patch the updated reservation locally instead of a full reload
                if (lastLoadedReservations != null)
                {
                    var index = lastLoadedReservations.FindIndex(x => x.Id == result.Updated.Id);
                    if (index >= 0)
                        lastLoadedReservations[index] = result.Updated;
                }
                await ApplyFiltersToReservations();
            }
            else
            {
                await ReloadTableData();
            }
        }
        else
        {
            // The error text from the service is preferred; the localized fallback names the
            // failed action.
            var fallback = swipe.Action == "checkin" ? L["Res_CheckInFailed"] : L["Res_CheckOutFailed"];
            await AppUtils.ShowToast(L["Error"], result.ErrorMessage ?? fallback, AppUtils.ToastType.Error);
        }
    }

    /// <summary>
    /// Walk-in quick actions from the belegungsplan popup footer.
    /// Walk-in = quick check-in (guest arrives); walk-out = check-out (guest leaves).
    /// Both reuse the ReservationActionService used by the context menu.
    /// </summary>
    private async Task HandleWalkin(ResReservation r) => await HandleWalkAction(r, true);
    private async Task HandleWalkout(ResReservation r) => await HandleWalkAction(r, false);

    /// <summary>
    /// Shared by walk-in and walk-out from the plan; reservations without id are ignored, and the
    /// day is reloaded after both success and failure.
    /// </summary>
    private async Task HandleWalkAction(ResReservation r, bool isWalkin)
    {
        if (r.Id == null) return;

        var result = isWalkin
            ? await ActionService.CheckInAsync(r.Id.Value)
            : await ActionService.CheckOutAsync(r.Id.Value);

        var label = isWalkin ? L["Res_GuestArrived"] : L["Res_GuestLeft"];
        await AppUtils.ShowToast(
            result.Success ? L["OK"] : L["Error"],
            result.Success ? label + "." : result.ErrorMessage ?? L["Error"]);

        await ReloadTableData();
    }

    /// <summary>
    /// Cancels/deletes a reservation with an optional cancellation note.
    /// </summary>
    public async Task DeleteReservation(ResReservation r, TxCancelReservationModal.CancelResult? cancelInfo = null)
    {
        // Without modal data the reason is other_reason and no notification, messages or series
        // cancellation are sent.
        var reason = cancelInfo?.Reason ?? "other_reason";
        // Example: a modal note of ill becomes the localized cancel-reason label, a colon and ill;
        // a blank note sends null.
        var note = string.IsNullOrWhiteSpace(cancelInfo?.Note) ? null : $"{L["Res_CancelReason"]}: {cancelInfo.Note}";
        var sendNotification = cancelInfo?.SendNotification ?? false;
        var cancelSeries = cancelInfo?.CancelSeries ?? false;

        // On new backends, use v1.1.3.6 decline endpoint instead of cancel
        ResReservationChange change;
        if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6))
        {
            var body = new ReqDecline(
                cancelInfo?.SendSms ?? false,
                cancelInfo?.SendEmail ?? false,
                cancelInfo?.SmsText,
                cancelInfo?.EmailText,
                reason,
                note,
                sendNotification,
                cancelSeries);
            change = await AppUtils.ApiCall(async () => await new ReservationsApi().DeclineReservationAsync(body, r.Id));
        }
        else
        {
            change = await AppUtils.ApiCall(async () => await new ReservationsApi().CancelReservationAsync(r.Id, reason, note, sendNotification, cancelSeries));
        }

        if (change?.Success == true)
        {
            // The row is removed from the loaded day, from the cache and from the plan, so it
            // disappears before the reload finishes.
            lastLoadedReservations = lastLoadedReservations?.Where(x => x.Id != change.Id).ToList();

            // Also remove from cache so it doesn't come back on reload
            if (r.Id != null)
                ReservationService.RemoveReservationFromCache(r.Id.Value);

            // Also remove from Belegungsplan display immediately
            if (belegungsplanRef != null && r.Id != null)
                await belegungsplanRef.RemoveReservation(r.Id.Value);

            var cancelMsg = cancelSeries ? L["Res_SeriesCancelled"] : L["Res_ReservationCancelled"];
            await AppUtils.ShowToast(L["Res_Cancelled"], cancelMsg);
        }
        else
        {
            await AppUtils.ShowToast(L["Error"], change?.ErrorMessage ?? L["Res_PleaseTryAgain"]);
        }

        // The reload runs whether the cancellation succeeded or failed.
        await ReloadTableData();
    }

    /// <summary>
    /// Entry point for the list and the plan; the flag tells whether the click came from the plan,
    /// and the role is handed to the plan's move mode.
    /// </summary>
    private async Task HandleContextMenu((ResReservation Item1, MouseEventArgs Item2, bool Item3, string Item4) args)
    {
        await ShowReservationContext(args.Item1, args.Item2, args.Item3, args.Item4);
    }

    /// <summary>
    /// The calendar does not come from the plan and always uses the role main.
    /// </summary>
    private async Task HandleCalendarContextMenu((ResReservation Item1, MouseEventArgs Item2) args)
    {
        await ShowReservationContext(args.Item1, args.Item2, false, "main");
    }

    /// <summary>
    /// Cancelled reservations get a short menu to view or undo; all others get the full menu.
    /// </summary>
    public async Task ShowReservationContext(ResReservation r, MouseEventArgs evt, bool fromBelegungsplan = false, string role = "main")
    {
        var builder = new ContextMenu.Builder();

        if (r.Type.IsCanceled())
        {
            BuildCanceledMenu(builder, r);
        }
        else
        {
            BuildNormalMenu(builder, r, fromBelegungsplan, role);
        }

        await reservationContext.Show(builder.Items, evt);
    }

    // Context Menu Builder Methods

    private void BuildCanceledMenu(ContextMenu.Builder builder, ResReservation r)
    {
        // Viewing opens the normal edit modal; undo asks for confirmation first and names the
        // guest by last name or a generic label.
        builder.AddItem(L["Res_View"], "fa-solid fa-eye", async () => await EditReservation(r));
        AddConfirmedActionItem(builder, L["Res_UndoCancellation"], "fa-solid fa-undo",
            (L["Res_UndoCancellationTitle"], string.Format(L["Res_UndoCancellationMessage"], r.Contact?.LastName ?? L["Guest"]), L["Res_Undo"], L["Cancel"], ""),
            () => ActionService.UndoCancellationAsync(r, CurrentDate), L["Res_CancellationUndone"]);
    }

    private void BuildNormalMenu(ContextMenu.Builder builder, ResReservation r, bool fromBelegungsplan, string role)
    {
        var isWaiting = r.Type.IsWaitingList();
        // Items appear in this order; each Add method decides by itself whether it adds anything,
        // and most end with a separator.
        AddEditAndCancelItems(builder, r);
        AddShowInPlanItem(builder, r, fromBelegungsplan);
        AddMoveItems(builder, r, fromBelegungsplan, role);
        AddAutoAssignItem(builder, r, isWaiting);
        AddMoveToWaitingListItem(builder, r, isWaiting);
        AddNotificationItems(builder, r);
        AddCheckInOutItems(builder, r);
        AddNoShowItem(builder, r);
    }

    /// <summary>
    /// Edit and cancel are offered for every non-cancelled reservation.
    /// </summary>
    private void AddEditAndCancelItems(ContextMenu.Builder builder, ResReservation r)
    {
        builder.AddItem(L["Edit"], "fa-solid fa-pen", async () => await EditReservation(r));
        builder.AddItem(L["Res_Cancel"], "fa-solid fa-trash", async () => await ConfirmCancelReservation(r));
        builder.AddSeparator();
    }

    private void AddShowInPlanItem(ContextMenu.Builder builder, ResReservation r, bool fromBelegungsplan)
    {
        // Not offered when the menu came from the plan or the plan alone is shown, since the
        // reservation is already visible there.
        if (fromBelegungsplan || EffectiveView == "plan") return;

        builder.AddItem(L["Res_ShowInPlan"], "mdi mdi-grid", async () =>
        {
            // 1) Clear any active search so the target row is visible in the date list
            if (isSearchAllRes || isSearchActive)
            {
                searchTerm = "";
                isSearchActive = false;
                isSearchAllRes = false;
                searchResults = null;
                // The search is dropped first so the target day loads as a plain date list.
                await ReloadTableData();
            }

            // 2) Navigate to the reservation's date if it differs from the currently shown one
            var resDate = AppUtils.ParseTxDate(r.Date);
            if (resDate != null && resDate.Value.Date != CurrentDate.Date)
            {
                CurrentDate = resDate.Value.Date;
                await ReloadTableData();
                await Task.Delay(100);
            }

            // Reservations without id use 0, which means no highlight.
            var targetId = r.Id ?? 0;

            // 3) Reset highlights before setting the new one
            HighlightReservationIdFromList = 0;
            HighlightReservationIdFromPlan = 0;
            StateHasChanged();
            // Rendering once with both highlights at 0 and then waiting 100 ms makes the new id a
            // change for the plan, even when the same reservation was highlighted before.
            await Task.Delay(100);

            // 4) Set highlight; belegungsplan will scroll after its own date-driven loading finishes
            HighlightReservationIdFromList = targetId;

            // 5) If caller is in list or calendar, switch to plan view
            if (view == "list" || view == "calendar")
            {await SetView("plan");}

            // In both view the plan is already visible, so only the highlight is set.
            StateHasChanged();
        });
        builder.AddSeparator();
    }

    private void AddMoveItems(ContextMenu.Builder builder, ResReservation r, bool fromBelegungsplan, string role)
    {
        // Moving and alternative tables are offered only from the plan, which implements the move
        // mode.
        if (!fromBelegungsplan) return;

        builder.AddItem(L["Res_Move"], "mdi mdi-arrow-all", async () =>
        {
            if (belegungsplanRef != null)
                await belegungsplanRef.StartMoveMode(r, null, role);
        });

        // Without alternative tables the user can pick some in the plan's alt move mode; with
        // them, the alternative can become main or be removed.
        var hasAltTables = (r.TablesAlternative?.Count ?? 0) > 0;
        if (!hasAltTables)
        {
            builder.AddItem(L["Res_Alternative"], "mdi mdi-arrow-decision", async () =>
            {
                if (belegungsplanRef != null)
                    await belegungsplanRef.StartMoveMode(r, null, "alt");
            });
        }
        else
        {
            var altNames = JoinTableNames(r.TablesAlternative);
            builder.AddItem(L["Res_MakeAltMain"], "mdi mdi-arrow-up-bold", async () =>
            {
                // Only an explicit YES continues.
                var confirm = await AppUtils.TxDialogInternal.ShowYesNo(L["Res_MakeAltMainTitle"], string.Format(L["Res_MakeAltMainMessage"], altNames), L["Res_MakeAltMainConfirm"], L["Cancel"], "");
                if (confirm != TxDialog.Option.YES) return;

                // For series members the user chooses: YES applies to all dates, NO to this date
                // only, and NONE aborts.
                var applyToSeries = false;
                if (r.IsPartOfSeries == true && r.Id.HasValue)
                {
                    var sel = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["Bp_MoveSeriesReservation"], L["Bp_SeriesMoveQuestion"], L["Bp_AllDates"], L["Bp_OnlyThisDate"], L["Cancel"], "");
                    if (sel == TxDialog.Option.NONE) return;
                    applyToSeries = sel == TxDialog.Option.YES;
                }

                // Only series members that have alternatives are changed, but every dated member's
                // cache is invalidated so each affected day reloads fresh.
                if (applyToSeries && r.Id.HasValue)
                {
                    var seriesReservations = await ReservationService.GetSeriesReservations(r.Id.Value, false);
                    foreach (var seriesRes in seriesReservations)
                    {
                        if (seriesRes.TablesAlternative?.Count > 0)
                        {
                            var rDate = AppUtils.ParseTxDate(seriesRes.Date);
                            await ActionService.MakeAlternativeMainAsync(seriesRes, rDate ?? CurrentDate);
                        }
                        var date = AppUtils.ParseTxDate(seriesRes.Date);
                        if (date != null)
                            ReservationService.InvalidateReservationsCache(date);
                    }
                    await AppUtils.ShowToast(L["Success"], L["Bp_AllDatesMoved"]);
                }
                else
                {
                    var result = await ActionService.MakeAlternativeMainAsync(r, CurrentDate);
                    await ShowActionToast(result, L["Res_AltMadeMain"]);
                }

                // The shown day is reloaded after the single change and after the whole series.
                await ReloadTableData();
            });

            builder.AddItem(L["Res_RemoveAlt"], "mdi mdi-close-circle-outline", async () =>
            {
                // Same confirmation and series flow as making the alternative main; the confirm
                // button uses the danger style.
                var confirm = await AppUtils.TxDialogInternal.ShowYesNo(L["Res_RemoveAltTitle"], string.Format(L["Res_RemoveAltMessage"], altNames), L["Delete"], L["Cancel"], "btn-danger");
                if (confirm != TxDialog.Option.YES) return;

                var applyToSeries = false;
                if (r.IsPartOfSeries == true && r.Id.HasValue)
                {
                    var sel = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["Bp_MoveSeriesReservation"], L["Bp_SeriesMoveQuestion"], L["Bp_AllDates"], L["Bp_OnlyThisDate"], L["Cancel"], "");
                    if (sel == TxDialog.Option.NONE) return;
                    applyToSeries = sel == TxDialog.Option.YES;
                }

                if (applyToSeries && r.Id.HasValue)
                {
                    var seriesReservations = await ReservationService.GetSeriesReservations(r.Id.Value, false);
                    foreach (var seriesRes in seriesReservations)
                    {
                        if (seriesRes.TablesAlternative?.Count > 0)
                        {
                            var rDate = AppUtils.ParseTxDate(seriesRes.Date);
                            await ActionService.RemoveAlternativeAsync(seriesRes, rDate ?? CurrentDate);
                        }
                        var date = AppUtils.ParseTxDate(seriesRes.Date);
                        if (date != null)
                            ReservationService.InvalidateReservationsCache(date);
                    }
                    await AppUtils.ShowToast(L["Success"], L["Bp_AllDatesMoved"]);
                }
                else
                {
                    var result = await ActionService.RemoveAlternativeAsync(r, CurrentDate);
                    await ShowActionToast(result, L["Res_AltRemoved"]);
                }

                await ReloadTableData();
            });
        }

        builder.AddSeparator();
    }

    /// <summary>
    /// Offered only for waiting-list reservations.
    /// </summary>
    private void AddAutoAssignItem(ContextMenu.Builder builder, ResReservation r, bool isWaiting)
    {
        if (!isWaiting) return;

        builder.AddItem(L["Res_AutoAssign"], "mdi mdi-auto-fix", async () =>
        {
            var applyToSeries = false;
            if (r.IsPartOfSeries == true && r.Id.HasValue)
            {
                var sel = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["Bp_MoveSeriesReservation"], L["Bp_SeriesMoveQuestion"], L["Bp_AllDates"], L["Bp_OnlyThisDate"], L["Cancel"], "");
                if (sel == TxDialog.Option.NONE) return;
                applyToSeries = sel == TxDialog.Option.YES;
            }

            // For a series, each member still on the waiting list is assigned and each dated
            // member's cache invalidated.
            if (applyToSeries && r.Id.HasValue)
            {
                var seriesReservations = await ReservationService.GetSeriesReservations(r.Id.Value, false);
                // Counts successful assignments; the toast shows the number followed by the
                // all-dates label, for example 3 and that label.
                var successCount = 0;
                foreach (var seriesRes in seriesReservations)
                {
                    if (seriesRes.Type.IsWaitingList())
                    {
                        var result = await ActionService.AutoAssignAsync(seriesRes);
                        if (result.Success) successCount++;
                    }
                    var date = AppUtils.ParseTxDate(seriesRes.Date);
                    if (date != null)
                        ReservationService.InvalidateReservationsCache(date);
                }
                await AppUtils.ShowToast(L["Res_AutoAssignment"], $"{successCount} {L["Bp_AllDates"]}");
            }
            else
            {
                // On success the service message is shown, falling back to Res_NoTableFound when
                // it is null.
                var result = await ActionService.AutoAssignAsync(r);
                await AppUtils.ShowToast(L["Res_AutoAssignment"],
                    result.Success ? (result.Message ?? L["Res_NoTableFound"]) : result.ErrorMessage ?? L["Res_AutoAssignFailed"]);
            }

            await ReloadTableData();
        });
        builder.AddSeparator();
    }

    /// <summary>
    /// Offered only for reservations not already on the waiting list; series members already
    /// waiting are skipped.
    /// </summary>
    private void AddMoveToWaitingListItem(ContextMenu.Builder builder, ResReservation r, bool isWaiting)
    {

        // Move >> waiting list
        if (!isWaiting)
        {
            builder.AddItem(L["Res_MoveToWaitingList"], "fa-solid fa-hourglass-start", async () =>
            {
                var applyToSeries = false;
                if (r.IsPartOfSeries == true && r.Id.HasValue)
                {
                    var sel = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["Bp_MoveSeriesReservation"], L["Bp_SeriesMoveQuestion"], L["Bp_AllDates"], L["Bp_OnlyThisDate"], L["Cancel"], "");
                    if (sel == TxDialog.Option.NONE) return;
                    applyToSeries = sel == TxDialog.Option.YES;
                }

                if (applyToSeries && r.Id.HasValue)
                {
                    var seriesReservations = await ReservationService.GetSeriesReservations(r.Id.Value, false);
                    foreach (var seriesRes in seriesReservations)
                    {
                        if (!seriesRes.Type.IsWaitingList())
                            await ActionService.MoveToWaitingListAsync(seriesRes);
                        var date = AppUtils.ParseTxDate(seriesRes.Date);
                        if (date != null)
                            ReservationService.InvalidateReservationsCache(date);
                    }
                    await AppUtils.ShowToast(L["Res_MovedToWaitingList"], L["Bp_AllDatesMovedToWaitingList"]);
                }
                else
                {
                    var result = await ActionService.MoveToWaitingListAsync(r);
                    await ShowActionToast(result, L["Res_MovedToWaitingList"]);
                }

                await ReloadTableData();
            });
            builder.AddSeparator();
        }
    }

    /// <summary>
    /// Adds messaging, confirm, decline and reminder items, depending on contact data, settings and
    /// notification state.
    /// </summary>
    private void AddNotificationItems(ContextMenu.Builder builder, ResReservation r)
    {
        var hasEmail = !string.IsNullOrEmpty(r.Contact?.Email);
        // SMS counts only when SMS is enabled and both area code and national number exist.
        var hasMobile = isSmsEnabled &&
                        !string.IsNullOrEmpty(r.Contact?.MobileAreaCode) &&
                        !string.IsNullOrEmpty(r.Contact?.MobileNationalNumber);

        // Without email or usable mobile none of the notification items is added.
        if (!hasEmail && !hasMobile) return;

        builder.AddItem(L["Message_SendMessage"], "mdi mdi-message-text-outline", async () =>
        {
            // The day is reloaded only when the message modal reports that it sent something.
            if (await sendMessageModal.ShowAsync(r))
                await ReloadTableData();
        });

        // A placeholder date in the description means no notification was actually sent
        var notificationSent = r.NotificationSent == true &&
                               !(r.NotificationDescription?.Contains("01.01.0001") ?? false);

        // Confirm or decline appears only before arrival and while no real notification was sent;
        // decline only for online reservations.
        if (r.StatusGuest.IsNotStartedOrLate() && !notificationSent)
        {
            AddNotificationItem(builder, L["Res_ConfirmReservation"], "mdi-set mdi-cloud", r, true);
            if (r.IsOnlineReservation == true)
                AddNotificationItem(builder, L["Res_DeclineReservation"], "mdi-set mdi-cloud-off", r, false);
        }

        // "Manual reminder" — offered for reservations whose notification was already sent,
        // on backends that support it and when manual reminders are enabled.
        if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6) && isManualReminderEnabled &&
            notificationSent && r.StatusGuest.IsNotStartedOrLate())
        {
            builder.AddItem(L["Res_SendReminder"], "mdi-set mdi-bell-outline", async () =>
            {
                // The confirm modal runs in reminder-only mode; cancelling returns null and
                // nothing is sent.
                var result = await ConfirmReservationModal.Show(r, true, null, reminderOnly: true);
                if (result == null) return;
                var remind = new ReqRemind(
                    result.SendSms,
                    result.SendEmail,
                    result.SmsText,
                    result.EmailText);
                var change = await AppUtils.ApiCall(async () => await new ReservationsApi().RemindReservationAsync(remind, r.Id));
                await ShowApiChangeResult(change, L["Res_ReminderFailed"]);
                await ReloadTableData();
            });
        }
    }

    /// <summary>
    /// Confirm and decline share this item; isConfirm only changes what the modal asks, and the
    /// result is always sent through ConfirmReservationAsync.
    /// </summary>
    private void AddNotificationItem(ContextMenu.Builder builder, string label, string icon, ResReservation r, bool isConfirm)
    {
        builder.AddItem(label, icon, async () =>
        {
            var confirmation = await ConfirmReservationModal.Show(r, isConfirm);
            if (confirmation == null) return;

            var change = await AppUtils.ApiCall(async () => await new ReservationsApi().ConfirmReservationAsync(confirmation, r.Id));
            await ShowApiChangeResult(change, L["Res_ConfirmationFailed"]);
            // The shown day is invalidated before reloading, and the online counts are refreshed
            // because confirming changes them.
            ReservationService.InvalidateReservationsCache(CurrentDate);
            await ReloadTableData();
            await LoadUnconfirmedCount();
        });
    }

    /// <summary>
    /// Each check-in or check-out item appears only when the action service allows it for this
    /// reservation; labels list the affected table names.
    /// </summary>
    private void AddCheckInOutItems(ContextMenu.Builder builder, ResReservation r)
    {
        if (ActionService.CanCheckIn(r))
            AddActionItem(builder, L["Res_CheckIn"] + " (" + JoinTableNames(r.Tables) + ")", "fa-solid fa-check",
                () => ActionService.CheckInAsync(r.Id!.Value), L["Res_CheckInError"]);

        // Alternative check-in acts on RefAlternativeReservationId instead of this reservation's
        // id.
        if (ActionService.CanCheckInAlternative(r))
            AddActionItem(builder, L["Res_CheckInAlt"] + " (" + JoinTableNames(r.TablesAlternative) + ")", "fa-solid fa-check",
                () => ActionService.CheckInAlternativeAsync(r.RefAlternativeReservationId), L["Res_CheckInAltError"]);

        if (ActionService.CanUndoCheckIn(r))
            AddActionItem(builder, L["Res_UndoCheckIn"], "fa-solid fa-undo",
                () => ActionService.UndoCheckInAsync(r.Id!.Value), L["Res_UndoCheckInError"]);

        if (ActionService.CanCheckOut(r))
            AddActionItem(builder, L["Res_CheckOut"], "fa-solid fa-person-walking",
                () => ActionService.CheckOutAsync(r.Id!.Value), L["Res_CheckOutError"]);

        if (ActionService.CanUndoCheckOut(r))
            AddActionItem(builder, L["Res_UndoCheckOut"], "fa-solid fa-arrow-back",
                () => ActionService.UndoCheckOutAsync(r.Id!.Value), L["Res_UndoCheckOutError"]);
    }

    /// <summary>
    /// Offered only when the action service allows marking a no-show.
    /// </summary>
    private void AddNoShowItem(ContextMenu.Builder builder, ResReservation r)
    {
        if (!ActionService.CanMarkNoShow(r)) return;

        builder.AddItem(L["Res_GuestNoShow"], "fa-solid fa-user-slash", async () =>
        {
            var result = await cancelReservationModal.Show(r, isNoShow: true);
            if (result != null)
            {
                // The reason from the modal is overridden, so every no-show is recorded as
                // guest_did_not_arrive.
                result.Reason = "guest_did_not_arrive";
                // With a deposited payment the user may capture it as a no-show fee; a failed
                // capture shows a toast and the cancellation still runs.
                if (r.PaymentDeposited == true)
                {
                    var capChoice = await AppUtils.TxDialogInternal.ShowYesNo(L["Res_NoShowFeeTitle"], L["Res_NoShowFeeMessage"], L["Res_NoShowFeeYes"], L["Res_NoShowFeeNo"]);
                    if (capChoice == TxDialog.Option.YES)
                    {
                        try
                        {
                            var paymentApi = new PaymentApi();
                            var capResult = await AppUtils.ApiCall(async () => await paymentApi.CapturePaymentAsync(r.Id.GetValueOrDefault()));
                            if (capResult != null)
                                await AppUtils.ShowToast(L["Res_NoShowFee"], capResult.Message ?? "");
                        }
                        catch (Exception ex)
                        {
                            await AppUtils.ShowToast(L["Res_NoShowFeeError"], ex.Message);
                        }
                    }
                }
                await DeleteReservation(r, result);
            }
        });
    }

    // Small helpers for repeated patterns

    private void AddActionItem(ContextMenu.Builder builder, string label, string icon,
        Func<Task<ReservationActionService.ActionResult>> action, string errorMsg)
    {
        // Runs the action, shows a dialog with the given error prefix on failure, and reloads the
        // day in both cases.
        builder.AddItem(label, icon, async () =>
        {
            var result = await action();
            if (!result.Success)
                await AppUtils.TxDialogInternal.ShowMessage(L["Error"], errorMsg + ":\n" + result.ErrorMessage);
            await ReloadTableData();
        });
    }

    /// <summary>
    /// Asks for confirmation with the given dialog texts, runs the action only on YES, then shows a
    /// result toast and reloads.
    /// </summary>
    private void AddConfirmedActionItem(ContextMenu.Builder builder, string label, string icon,
        (string title, string message, string yes, string no, string cssClass) dialog,
        Func<Task<ReservationActionService.ActionResult>> action, string successMsg)
    {
        builder.AddItem(label, icon, async () =>
        {
            var confirm = await AppUtils.TxDialogInternal.ShowYesNo(dialog.title, dialog.message, dialog.yes, dialog.no, dialog.cssClass);
            if (confirm != TxDialog.Option.YES) return;

            var result = await action();
            await ShowActionToast(result, successMsg);
            await ReloadTableData();
        });
    }

    /// <summary>
    /// On failure the service error is shown, or the generic error label when none is given.
    /// </summary>
    private async Task ShowActionToast(ReservationActionService.ActionResult result, string successMsg)
    {
        await AppUtils.ShowToast(
            result.Success ? L["Success"] : L["Error"],
            result.Success ? successMsg : result.ErrorMessage ?? L["Error"]);
    }

    /// <summary>
    /// Null yields an empty string, so labels end with empty parentheses when no tables exist.
    /// </summary>
    private static string JoinTableNames(IEnumerable<ResTable>? tables) =>
        tables != null ? string.Join(", ", tables.Select(t => t.Name)) : "";

    /// <summary>
    /// A successful change writes the returned reservation into the cache, so the following reload
    /// shows it; a failure shows a dialog with the given prefix and the server's error text.
    /// </summary>
    private async Task ShowApiChangeResult(ResReservationChange? change, string errorMessage)
    {
        if (change?.Success == true)
        {
            if (change.Reservation != null)
                ReservationService.UpdateReservationInCache(change.Reservation);
            return;
        }

        await AppUtils.TxDialogInternal.ShowMessage(L["Error"], errorMessage + ":\n" + change?.ErrorMessage);
    }

    /// <summary>
    /// Cancels a reservation with an in-app confirmation dialog (with cancellation note).
    /// Offers to capture a no-show fee when a payment was deposited.
    /// </summary>
    private async Task ConfirmCancelReservation(ResReservation r)
    {
        await Task.Yield(); // Let context menu close before showing modal
        // The cancel modal runs in normal mode; null means the user backed out and nothing
        // happens.
        var result = await cancelReservationModal.Show(r, false);
        if (result == null) return;

        // Same optional fee capture as the no-show flow; a failed capture does not stop the
        // cancellation.
        if (r.PaymentDeposited == true)
        {
            var capChoice = await AppUtils.TxDialogInternal.ShowYesNo(L["Res_NoShowFeeTitle"], L["Res_NoShowFeeMessage"], L["Res_NoShowFeeYes"], L["Res_NoShowFeeNo"]);
            if (capChoice == TxDialog.Option.YES)
            {
                try
                {
                    var paymentApi = new PaymentApi();
                    var capResult = await AppUtils.ApiCall(async () => await paymentApi.CapturePaymentAsync(r.Id.GetValueOrDefault()));
                    if (capResult != null)
                        await AppUtils.ShowToast(L["Res_NoShowFee"], capResult.Message ?? "");
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Res_NoShowFeeError"], ex.Message);
                }
            }
        }

        await DeleteReservation(r, result);
    }

    /// <summary>
    /// Jumps from the online modal to a date and optionally to one reservation, in the plan or the
    /// list as preferred; both and calendar views are kept as they are.
    /// </summary>
    private async Task HandleJumpFromOnlineModal((DateTime Date, int? ReservationId, bool PreferPlan) x)
    {
        // Switch view to the preferred mode
        if (x.PreferPlan && view == "list") await SetView("plan");
        else if (!x.PreferPlan && view == "plan") await SetView("list");


        // Update the visible date without the setter's side effects; the reload follows below
        if (_currentDate != x.Date)
        {
            // Writing the field skips the setter, so the plan is not reset and a filter date range
            // stays; the splash is re-armed and the note unhidden by hand.
            _currentDate = x.Date;
            pendingNoteSplash = true;
            isNoteHidden = false;
        }
        // In calendar view this reload fetches only the note.
        await ReloadTableData();

        // Scroll/highlight depending on where the user comes from
        if (x.PreferPlan && belegungsplanRef != null && x.ReservationId.HasValue)
        {
            await belegungsplanRef.ScrollToReservation(x.ReservationId.Value);
        }
        else if (!x.PreferPlan && x.ReservationId.HasValue)
        {
            // Highlight the reservation in the list
            HighlightReservationIdFromPlan = x.ReservationId.Value;
            // The list highlight uses HighlightReservationIdFromPlan, the value passed to each
            // ReservationTable.
            HighlightReservationIdFromList = 0;
            StateHasChanged();
        }
    }

    /// <summary>
    /// The list reports that it finished highlighting; resetting to 0 lets the same id be
    /// highlighted again later.
    /// </summary>
    private Task ClearHighlightList(int? reservationId) {
        HighlightReservationIdFromPlan = 0;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Mirror of ClearHighlightList for the plan-side highlight value.
    /// </summary>
    private Task ClearHighlightPlan(int? reservationId)
    {
        HighlightReservationIdFromList = 0;
        return Task.CompletedTask;
    }

    // =========================================================================
    // Series helpers
    // =========================================================================

    // After a series is created or moved, every day it touches is reloaded in the
    // calendar, otherwise the change only shows up after a manual refresh.
    private async Task RefreshSeriesDaysInCalendar(int reservationId)
    {
        // Errors while fetching or reloading are swallowed; calendarViewRef must be set, which
        // EditReservation checks before calling.
        try
        {
            var seriesReservations = await ReservationService.GetSeriesReservations(reservationId, false);
            if (seriesReservations == null || !seriesReservations.Any()) return;

            // Members of a series on the same day collapse into one entry, and dates that do not
            // parse are dropped.
            var affectedDays = seriesReservations
                .Select(r => AppUtils.ParseTxDate(r.Date))
                .Where(d => d.HasValue)
                .Select(d => d!.Value)
                .Distinct()
                .ToList();

            // Days are reloaded one after another, each awaited before the next.
            foreach (var day in affectedDays)
            {
                await calendarViewRef!.ReloadDayAsync(day);
            }
        }
        catch (Exception)
        {
        }
    }
}
