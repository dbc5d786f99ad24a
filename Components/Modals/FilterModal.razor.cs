/*
 * Implements a Blazor modal, built entirely in C#, that edits one set of reservation filter
 * criteria and applies it to a reservation list. All criteria live in a single private FilterData
 * instance: the render callbacks change it directly, and the parent reads it through IsActive,
 * HasDateRange, GetDateRangeText, ToString and ApplyAsync. OnInitializedAsync loads the time
 * slots, rooms and flags that decide which options the body renders. ApplyAsync picks a source
 * list (the list passed in, a reload of one day, or a date-range API query) and then narrows it
 * with chained LINQ filters combined by AND. Show and the Apply button work through the ModalBase
 * reference, which exists only after the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

#pragma warning disable BL0005
public class FilterModal : ComponentBase
{
    /// <summary>
    /// Localizer indexed by resource key; every visible label and heading, including the
    /// function-type labels built in OnInitializedAsync, comes from it.
    /// </summary>
    [Inject] LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it is null until the component has
    /// rendered once; Show and the footer's Apply button both depend on it.
    /// </summary>
    private ModalBase<bool>? MBase;
    /// <summary>
    /// One entry per loaded time slot, with the slot string as both Value and Label; the time
    /// slider works on indexes into this list.
    /// </summary>
    private List<SelectOption<string>> timeOptions = [];
    /// <summary>
    /// Stays empty when room loading fails or returns no rooms, and the room section is then not
    /// rendered.
    /// </summary>
    private List<SelectOption<string>> roomOptions = [];

    /// <summary>
    /// Live criteria edited by the UI callbacks; Reset swaps in a new instance instead of clearing
    /// fields one by one.
    /// </summary>
    private FilterData filterData = new();
    /// <summary>
    /// Not modified anywhere in this class; IsActive compares against it, so a freshly constructed
    /// FilterData counts as "no filter".
    /// </summary>
    private FilterData defaultFilterData = new();

    /// <summary>
    /// Maps function block Type values to display labels and MDI icons.
    /// </summary>
    private Dictionary<string, (string Label, string Icon)> FunctionBlockTypes = new();

    /// <summary>
    /// Flags offered as chips and used to turn selected flag ids back into labels in ToString; an
    /// empty list hides the flag section.
    /// </summary>
    private List<ResFlag> loadedFlags = new();

    /// <summary>
    /// Wraps the whole UI in ModalBase&lt;bool&gt;. Body and footer are passed as RenderFragment
    /// delegates, so they read filterData again every time the modal renders them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", "modal modal--lg");
        builder.AddComponentParameter(2, "Header", (RenderFragment)(header => header.AddContent(0, L["Filter"])));
        builder.AddComponentParameter(3, "Body", (RenderFragment)BuildBody);
        builder.AddComponentParameter(4, "Footer", (RenderFragment)BuildFooter);
        builder.AddComponentReferenceCapture(5, value => MBase = (ModalBase<bool>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Sequence numbers are fixed per section with gaps (10, 30, 50 …), and the conditional
    /// sections keep their own numbers, so Blazor's diff stays stable whether or not those sections
    /// appear.
    /// </summary>
    private void BuildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "block c4");
        builder.AddAttribute(2, "style", "grid-template-columns:repeat(1fr); column-gap:25px; row-gap:30px;");

        // Date range
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "form-field s2");
        builder.AddAttribute(12, "id", "filter-zeitraum");
        AddHeading(builder, 13, L["Filter_DateRange"]);
        builder.OpenComponent<TxDateRangeInput>(14);
        builder.AddComponentParameter(15, "StartDate", filterData.FromDate);
        builder.AddComponentParameter(16, "EndDate", filterData.ToDate);
        // Both ends are written on every change; a cleared end arrives as null, which makes that
        // side of the range open in ApplyAsync.
        builder.AddComponentParameter(17, "OnRangeChanged", EventCallback.Factory.Create<(DateTime?, DateTime?)>(this, range =>
        {
            filterData.FromDate = range.Item1;
            filterData.ToDate = range.Item2;
        }));
        builder.AddComponentParameter(18, "Placeholder", L["Filter_SelectDateRange"]);
        builder.CloseComponent();
        builder.CloseElement();

        // Empty grid cell used only for layout next to the date field, hidden on mobile.
        builder.AddMarkupContent(20, "<div class=\"c3 s1 hide-mobile\"></div>");

        // Time
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "form-field s1");
        builder.AddAttribute(32, "id", "filter-zeit");
        AddHeading(builder, 33, L["Time"]);
        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "style", "max-width:300px");
        builder.OpenComponent<TxRangeSlider>(36);
        builder.AddComponentParameter(37, "Min", 0);
        // Max is one past the last slot index. With 4 slots the slider spans 0..4, and
        // SetStartTimeIndex and SetEndTimeIndex treat 4 as "no bound".
        builder.AddComponentParameter(38, "Max", timeOptions.Count);
        builder.AddComponentParameter(39, "Step", 1);
        // Null when no start time is stored, -1 when the stored time is not among the current
        // options, otherwise the slot's index.
        builder.AddComponentParameter(40, "ValueMin", StartTimeIndex);
        builder.AddComponentParameter(41, "ValueMax", EndTimeIndex);
        builder.AddComponentParameter(42, "ValueMinChanged", EventCallback.Factory.Create<int?>(this, SetStartTimeIndex));
        builder.AddComponentParameter(43, "ValueMaxChanged", EventCallback.Factory.Create<int?>(this, SetEndTimeIndex));
        builder.AddComponentParameter(44, "FormatFunc", new Func<int, string>(FormatTimeIndex));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Reservation
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "form-field s4");
        builder.AddAttribute(52, "id", "filter-reservierung");
        AddHeading(builder, 53, L["Reservation"]);
        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "style", "display: flex; flex-wrap: wrap; gap: 0.5rem;");
        // Each chip flips one boolean; the flags are independent and ApplyAsync combines the
        // active ones with AND.
        AddChip(builder, 56, filterData.Online, "mdi-cloud-outline", L["Online"],
            () => filterData.Online = !filterData.Online);
        AddChip(builder, 57, filterData.Alternative, "mdi-arrow-decision", L["Filter_Alternative"],
            () => filterData.Alternative = !filterData.Alternative);
        AddChip(builder, 58, filterData.Request, "mdi-help-circle-outline", L["Filter_Requests"],
            () => filterData.Request = !filterData.Request);
        AddChip(builder, 59, filterData.WaitingList, "mdi-clock-outline", L["Filter_WaitingList"],
            () => filterData.WaitingList = !filterData.WaitingList);
        AddChip(builder, 60, filterData.Canceled, "mdi-close-circle-outline", L["Filter_Canceled"],
            () => filterData.Canceled = !filterData.Canceled);
        AddChip(builder, 61, filterData.HasNote, "mdi-note-outline", L["Filter_Note"],
            () => filterData.HasNote = !filterData.HasNote);
        // Confirmed is tri-state, and these two chips act as a pair. With Confirmed false,
        // clicking "Confirmed" sets true; clicking it again sets null; clicking "Unconfirmed"
        // while true switches to false.
        AddChip(builder, 62, filterData.Confirmed == true, "mdi-cloud", L["Filter_Confirmed"],
            () => filterData.Confirmed = filterData.Confirmed == true ? null : true);
        AddChip(builder, 63, filterData.Confirmed == false, "mdi-cloud-off-outline", L["Filter_Unconfirmed"],
            () => filterData.Confirmed = filterData.Confirmed == false ? null : false);
        builder.CloseElement();
        builder.CloseElement();

        // No-show fees
        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", "form-field s4");
        builder.AddAttribute(72, "id", "filter-noshow");
        AddHeading(builder, 73, L["Filter_NoShowFees"]);
        builder.OpenElement(74, "div");
        builder.AddAttribute(75, "style", "display: flex; flex-wrap: wrap; gap: 0.5rem;");
        AddChip(builder, 76, filterData.PaymentDeposited, "mdi-credit-card-outline", L["Filter_CreditCardDeposited"],
            () => filterData.PaymentDeposited = !filterData.PaymentDeposited);
        AddChip(builder, 77, filterData.PaymentPending, "mdi-credit-card-clock-outline", L["Filter_WaitingForCreditCard"],
            () => filterData.PaymentPending = !filterData.PaymentPending);
        builder.CloseElement();
        builder.CloseElement();

        // Reservation flags
        if (loadedFlags.Any())
        {
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "form-field s4");
            builder.AddAttribute(82, "id", "filter-flags");
            AddHeading(builder, 83, L["Flags"]);
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "style", "display: flex; flex-wrap: wrap; gap: 0.5rem;");
            foreach (var flag in loadedFlags)
            {
                // A flag without an Id is treated as id 0, which is also the fallback used when
                // matching reservation flags in ApplyAsync.
                var flagId = flag.Id ?? 0;
                // The same sequence number is reused in every loop pass, which is how Blazor
                // handles loops. Without keys, chips are matched by position when the flag list
                // changes.
                AddChip(builder, 86, filterData.FlagIds.Contains(flagId), null, flag.Label,
                    () => ToggleFlag(flagId));
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        // Function
        builder.OpenElement(90, "div");
        builder.AddAttribute(91, "class", "form-field s4");
        AddHeading(builder, 92, L["Function"]);
        builder.OpenElement(93, "div");
        builder.AddAttribute(94, "style", "display: flex; flex-wrap: wrap; gap: 0.5rem;");
        // The "any" chip sets HasFunction, which is independent of the type chips; if both are
        // set, a reservation must pass both filters.
        AddChip(builder, 95, filterData.HasFunction, null, L["Filter_Any"],
            () => filterData.HasFunction = !filterData.HasFunction);
        foreach (var ft in FunctionBlockTypes)
        {
            var type = ft.Key;
            // The key, not the label, is stored, because ApplyAsync matches it against each
            // function block's Type.
            AddChip(builder, 96, filterData.FunctionTypes.Contains(type), ft.Value.Icon, ft.Value.Label,
                () => ToggleFunctionType(type));
        }
        builder.CloseElement();
        builder.CloseElement();

        // Rooms
        if (roomOptions.Any())
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "form-field s4");
            AddHeading(builder, 102, L["Room"]);
            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "style", "display: flex; flex-wrap: wrap; gap: 0.5rem;");
            foreach (var room in roomOptions)
            {
                // A room without an id becomes "", the same value ApplyAsync uses for tables whose
                // room cannot be resolved.
                var roomId = room.Value ?? "";
                AddChip(builder, 105, filterData.Rooms.Contains(roomId), null, room.Label,
                    () => ToggleRoom(roomId));
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        // Number of people
        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", "form-field s2");
        AddHeading(builder, 112, L["Filter_NumPeople"]);
        builder.OpenElement(113, "div");
        builder.AddAttribute(114, "style", "display: flex; gap: 0.5rem; align-items: center; max-width: 250px;");
        builder.OpenComponent<TxInput<string>>(115);
        builder.AddComponentParameter(116, "Placeholder", L["Filter_From"]);
        builder.AddComponentParameter(117, "Type", "number");
        // A null bound is shown as an empty box.
        builder.AddComponentParameter(118, "Value", filterData.MinPersons?.ToString() ?? "");
        builder.AddComponentParameter(119, "ValueChanged", EventCallback.Factory.Create<string>(this,
            v => filterData.MinPersons = int.TryParse(v, out var min) ? min : null));
        builder.CloseComponent();
        builder.AddMarkupContent(120, "<span>—</span>");
        builder.OpenComponent<TxInput<string>>(121);
        builder.AddComponentParameter(122, "Placeholder", L["Filter_Until"]);
        builder.AddComponentParameter(123, "Type", "number");
        builder.AddComponentParameter(124, "Value", filterData.MaxPersons?.ToString() ?? "");
        builder.AddComponentParameter(125, "ValueChanged", EventCallback.Factory.Create<string>(this,
            v => filterData.MaxPersons = int.TryParse(v, out var max) ? max : null));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Created today
        if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_7))
        {
            builder.OpenElement(130, "div");
            builder.AddAttribute(131, "class", "form-field s4");
            AddHeading(builder, 132, L["Filter_CreatedToday"]);
            builder.OpenComponent<TxCheckbox>(133);
            builder.AddComponentParameter(134, "Value", (bool?)filterData.CreatedToday);
            builder.AddComponentParameter(135, "ValueChanged", EventCallback.Factory.Create<bool?>(this, v =>
            {
                // A null checkbox value counts as unchecked. Unchecking also clears the time
                // window, so hidden inputs cannot keep narrowing the filter.
                filterData.CreatedToday = v ?? false;
                if (v != true)
                {
                    filterData.CreatedAtFromTime = "";
                    filterData.CreatedAtToTime = "";
                }
            }));
            builder.AddComponentParameter(136, "Label", L["Filter_CreatedTodayOnly"]);
            builder.CloseComponent();

            // The time window inputs exist only while CreatedToday is set.
            if (filterData.CreatedToday)
            {
                builder.OpenElement(140, "div");
                builder.AddAttribute(141, "style", "display: flex; gap: 0.5rem; align-items: center; max-width: 250px; margin-top: 0.5rem;");
                builder.OpenElement(142, "input");
                builder.AddAttribute(143, "type", "time");
                builder.AddAttribute(144, "class", "form-control");
                builder.AddAttribute(145, "value", filterData.CreatedAtFromTime);
                // Stores the native time input's raw string (for example "14:30"); ParseTimeInput
                // turns it into a TimeOnly when filtering.
                builder.AddAttribute(146, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this,
                    e => filterData.CreatedAtFromTime = e.Value?.ToString() ?? ""));
                builder.CloseElement();
                builder.AddMarkupContent(147, "<span>—</span>");
                builder.OpenElement(148, "input");
                builder.AddAttribute(149, "type", "time");
                builder.AddAttribute(150, "class", "form-control");
                builder.AddAttribute(151, "value", filterData.CreatedAtToTime);
                builder.AddAttribute(152, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this,
                    e => filterData.CreatedAtToTime = e.Value?.ToString() ?? ""));
                builder.CloseElement();
                builder.CloseElement();
            }

            // Closes the section element only after the optional time inputs, so they render
            // inside the same form field.
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// The footer has two buttons: the left one resets the criteria, the right one closes the
    /// modal.
    /// </summary>
    private void BuildFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "modal-footer-left");
        builder.OpenElement(2, "button");
        builder.AddAttribute(3, "type", "button");
        builder.AddAttribute(4, "class", "btn btn-secondary");
        // Reset replaces filterData while the modal stays open; because the callback targets this
        // component, it re-renders and the controls show the defaults.
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create(this, Reset));
        builder.AddContent(6, L["Filter_Off"]);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "modal-footer-right");
        builder.OpenElement(12, "button");
        builder.AddAttribute(13, "type", "button");
        builder.AddAttribute(14, "class", "btn btn-primary");
        // MBase is dereferenced when the footer fragment renders, which assumes the reference
        // capture has already run. The button only closes the modal; no filtering happens here.
        builder.AddAttribute(15, "onclick", EventCallback.Factory.Create(this, MBase!.Close));
        builder.AddContent(16, L["Apply"]);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// The region makes the inner sequence numbers 0 and 1 local, so the caller's numbering cannot
    /// collide with them.
    /// </summary>
    private static void AddHeading(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "h3");
        builder.AddContent(1, text);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shared chip renderer. The caller's sequence opens a region so that the inner numbering 0–7
    /// is reused safely. The icon element and its trailing space are emitted only when an icon
    /// class is given.
    /// </summary>
    private void AddChip(RenderTreeBuilder builder, int sequence, bool selected, string? icon, string? label, Action onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        // When not selected, the class is "chip-btn " with a trailing space, which has no effect
        // on the styling.
        builder.AddAttribute(2, "class", "chip-btn " + (selected ? "selected" : ""));
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(this, onClick));
        if (icon != null)
        {
            builder.OpenElement(4, "i");
            builder.AddAttribute(5, "class", "mdi " + icon);
            builder.CloseElement();
            builder.AddContent(6, " ");
        }
        builder.AddContent(7, label);
        builder.CloseElement();
        builder.CloseRegion();
    }

    protected override async Task OnInitializedAsync()
    {
        // Built here and not in the field initializer because the labels need the injected
        // localizer. The keys must equal the Type values of reservation function blocks for
        // ApplyAsync and ToString to match them.
        FunctionBlockTypes = new Dictionary<string, (string, string)>
        {
            ["info"] = (L["Function_Info"], "mdi-information"),
            ["timeline"] = (L["Function_Timeline"], "mdi-clock-outline"),
            ["menu"] = (L["Function_Menu"], "mdi-food"),
            ["drinks"] = (L["Function_Drinks"], "mdi-glass-wine"),
            ["equipment"] = (L["Function_Equipment"], "mdi-projector"),
            ["setup"] = (L["Function_Setup"], "mdi-table-furniture"),
            ["decoration"] = (L["Function_Decoration"], "mdi-flower"),
            ["notes"] = (L["Function_Notes"], "mdi-note-text"),
            ["billing"] = (L["Function_Billing"], "mdi-currency-eur"),
        };

        // Load time slots for filtering
        var slots = await AppUtils.GetTimeSlotsAsync();
        // Value and Label are both the slot string, for example "18:00", so the stored StartTime
        // or EndTime is the slot text itself.
        timeOptions = slots.Select(t => new SelectOption<string>
        {
            Value = t,
            Label = t
        }).ToList();

        // Load rooms for filtering
        try
        {
            var roomList = await AppUtils.GetRoomsAsync();
            // A null result or a null Rooms list leaves roomOptions empty.
            if (roomList?.Rooms is not null)
            {
                roomOptions = roomList.Rooms
                    .Select(r => new SelectOption<string>
                    {
                        Value = r.Id,
                        Label = r.Name
                    })
                    .ToList();
            }
        }
        catch
        {
            // Rooms not available - filter will be empty
        }

        // Load flags for filtering
        try
        {
            var flags = await AppUtils.GetFlagsAsync();
            // A null result becomes an empty list, so the section check and ToString never see
            // null.
            loadedFlags = flags ?? [];
        }
        catch
        {
            // Flags not available - filter will not show flags
        }
    }

    /// <summary>
    /// Awaits the modal's result. It must be called after the component has rendered, because MBase
    /// is only set by the reference capture.
    /// </summary>
    public async Task<bool?> Show()
    {
        return await MBase?.Show()!;
    }

    /// <summary>
    /// Returns a Task so it can serve as an EventCallback. When called from outside, it does not
    /// re-render by itself.
    /// </summary>
    public Task Reset()
    {
        filterData = new FilterData();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Remove returns false when the id is absent, which turns this into a toggle: {3} toggled with
    /// 3 gives {}, and toggled with 5 gives {3, 5}.
    /// </summary>
    private void ToggleFlag(int flagId)
    {
        if (!filterData.FlagIds.Remove(flagId))
            filterData.FlagIds.Add(flagId);
    }

    /// <summary>
    /// Same Remove-or-Add toggle as ToggleFlag, over the function type keys.
    /// </summary>
    private void ToggleFunctionType(string type)
    {
        if (!filterData.FunctionTypes.Remove(type))
            filterData.FunctionTypes.Add(type);
    }

    /// <summary>
    /// Same toggle pattern over room ids; "" is a valid entry here.
    /// </summary>
    private void ToggleRoom(string roomId)
    {
        if (!filterData.Rooms.Remove(roomId))
            filterData.Rooms.Add(roomId);
    }

    // TxRangeSlider is index-based, so this filter converts between
    // the stored "HH:mm" filter state and the visible time-slot options.
    private int? StartTimeIndex
    {
        get
        {
            if (string.IsNullOrEmpty(filterData.StartTime))
                return null;

            // FindIndex returns -1 when the stored time is not an option, and that -1 is passed to
            // the slider as its value.
            return timeOptions.FindIndex(t => t.Value == filterData.StartTime);
        }
    }

    private int? EndTimeIndex
    {
        get
        {
            if (string.IsNullOrEmpty(filterData.EndTime))
                return null;

            return timeOptions.FindIndex(t => t.Value == filterData.EndTime);
        }
    }

    /// <summary>
    /// Index 0 and index Count both clear the start bound, so the first slot can never be stored as
    /// a start time. With slots 17:00, 18:00, 19:00: index 0 gives "", 1 gives "18:00", 3 gives "".
    /// </summary>
    private void SetStartTimeIndex(int? index)
    {
        // 0 = beginning of day (Open), timeOptions.Count = fully open (Offen)
        filterData.StartTime = index is null or <= 0 || index >= timeOptions.Count
            ? ""
            : timeOptions[index.Value].Value ?? "";
    }

    /// <summary>
    /// Unlike the start bound, index 0 stores the first slot, and only null, a negative index or
    /// Count clears it. With the same three slots, 0 gives "17:00" and 3 gives "".
    /// </summary>
    private void SetEndTimeIndex(int? index)
    {
        filterData.EndTime = index is null or < 0 || index >= timeOptions.Count
            ? ""
            : timeOptions[index.Value].Value ?? "";
    }

    /// <summary>
    /// Clamps out-of-range indexes, so the slider's "open" position Count shows the last slot's
    /// label; the label falls back to the value, then to "".
    /// </summary>
    private string FormatTimeIndex(int index)
    {
        if (timeOptions.Count == 0) return "";
        if (index <= 0) return timeOptions[0].Label ?? timeOptions[0].Value ?? "";
        if (index >= timeOptions.Count) return timeOptions[^1].Label ?? timeOptions[^1].Value ?? "";
        return timeOptions[index].Label ?? timeOptions[index].Value ?? "";
    }

    public bool IsActive()
    {
        // Uses FilterData's own Equals overload; the sets are compared by content, so the order in
        // which items were toggled does not matter.
        return !filterData.Equals(defaultFilterData);
    }

    public bool HasDateRange()
    {
        return filterData.HasDateRange;
    }

    /// <summary>
    /// Returns whether anything was cleared, so the caller can tell if the list needs reloading.
    /// </summary>
    public bool ClearDateRange()
    {
        if (!filterData.HasDateRange) return false;
        filterData.FromDate = null;
        filterData.ToDate = null;
        return true;
    }

    public string? GetDateRangeText()
    {
        if (!filterData.HasDateRange) return null;
        // When only one end is set, the text is prefixed with the localized "from" or "until"
        // instead of showing a dash range.
        var from = filterData.FromDate?.ToString("dd.MM.yyyy");
        var to = filterData.ToDate?.ToString("dd.MM.yyyy");
        if (from != null && to != null) return $"{from} - {to}";
        if (from != null) return $"{L["Filter_From"]} {from}";
        if (to != null) return $"{L["Filter_Until"]} {to}";
        return null;
    }

    /// <summary>
    /// Returns the input list itself when no criterion is active. Otherwise it picks a source,
    /// chains deferred LINQ filters, and materializes a new list only at the end.
    /// </summary>
    public async Task<List<ResReservation>> ApplyAsync(DateTime date, List<ResReservation> reservations)
    {
        if (!IsActive()) return reservations;

        ReservationsApi api = new ReservationsApi();

        IEnumerable<ResReservation>? r;

        if (filterData.HasDateRange)
        {
            // Open-ended ranges are closed here: a missing start becomes today, and a missing end
            // becomes one month after the start. With only an end set, the query runs from today
            // to that end.
            var fromDate = filterData.FromDate ?? DateTime.Today;
            var toDate = filterData.ToDate ?? fromDate.AddMonths(1);
            // The Canceled chip changes the API type to cancelled only; other states rely on
            // "everything", and requests are excluded by request: false.
            var apiType = filterData.Canceled
                ? ReservationType.Canceled.ToApiString()
                : "everything";

            // The result is cast with as; a null result or a different runtime type yields null,
            // which becomes an empty sequence just below.
            r = await AppUtils.ApiCall(async () => await api.GetReservationsAsync(
                fromDate.ToString("yyyy-MM-dd"),
                toDate.ToString("yyyy-MM-dd"),
                type: apiType,
                request: false)) as List<ResReservation>;

            r ??= [];

            // Post-filter: Funktionsbedarf not supported by date range API
            if (filterData.HasFunction)
            {
                r = r.Where(r => r.HasFunction == true || (r.FunctionBlocks?.Count ?? 0) > 0);
            }
        }
        else if (filterData.Canceled)
        {
            ReservationService service = new ReservationService(AppUtils);
            r = await service.GetReservationsForDateAsync(date, includeCancelled: true);
        }
        else
        {
            r = reservations;
        }

        // Filter by time range
        var startTime = AppUtils.ParseTxTime(filterData.StartTime);
        if (startTime != null)
        {
            r = r.Where(r =>
            {
                var resTime = AppUtils.ParseTxTime(r.StartTime);
                return resTime != null && resTime >= startTime;
            });
        }

        var endTime = AppUtils.ParseTxTime(filterData.EndTime);
        if (endTime != null)
        {
            r = r.Where(r =>
            {
                var resTime = AppUtils.ParseTxTime(r.StartTime);
                return resTime != null && resTime < endTime;
            });
        }

        // Filter by rooms (all sources combined via OR)
        if (filterData.Rooms.Count > 0)
        {
            r = r.Where(r =>
                (r.Tables?.Any(t => filterData.Rooms.Contains(AppUtils.GetRoomIdForTable(t.Id) ?? "")) == true)
                || (r.TablesAlternative?.Any(t => filterData.Rooms.Contains(AppUtils.GetRoomIdForTable(t.Id) ?? "")) == true)
                || (r.RoomPreference?.Any(rp => filterData.Rooms.Contains(rp.Id ?? "")) == true));
        }

        // Filter by online reservations
        if (filterData.Online)
        {
            r = r.Where(r => r.IsOnlineReservation == true);
        }

        // Filter by reservations with alternative tables
        if (filterData.Alternative)
        {
            // A null TablesAlternative makes the comparison false, so such reservations are
            // excluded.
            r = r.Where(r => r.TablesAlternative?.Count > 0);
        }

        // Filter by requests
        if (filterData.Request)
        {
            r = r.Where(r => r.IsRequest == true);
        }

        // Filter by waiting list
        if (filterData.WaitingList)
        {
            // Waiting list means no assigned tables, whether Tables is null or empty.
            r = r.Where(r => (r.Tables?.Count ?? 0) == 0);
        }

        // Filter by reservations with note
        if (filterData.HasNote)
        {
            // The reservation's own note or its contact's note counts; whitespace-only notes do
            // not.
            r = r.Where(r => !string.IsNullOrWhiteSpace(r.Note) || !string.IsNullOrWhiteSpace(r.Contact?.Note));
        }

        // Filter by Funktionsbedarf - post-filter (no server-side Request option)
        if (filterData.HasFunction && !filterData.HasDateRange)
        {
            r = r.Where(r => r.HasFunction == true || (r.FunctionBlocks?.Count ?? 0) > 0);
        }

        // Filter by credit card deposited
        if (filterData.PaymentDeposited)
        {
            r = r.Where(r => r.PaymentDeposited == true);
        }

        // Filter by payment pending
        if (filterData.PaymentPending)
        {
            // Pending means payment is required and not deposited. If the deposited chip is also
            // on, the two conditions exclude each other and the result is empty.
            r = r.Where(r => r.PaymentRequired == true && r.PaymentDeposited != true);
        }

        // Filter by number of persons (min/max)
        if (filterData.MinPersons != null)
        {
            r = r.Where(x => (x.NumPeople ?? 0) >= filterData.MinPersons);
        }
        if (filterData.MaxPersons != null)
        {
            r = r.Where(x => (x.NumPeople ?? 0) <= filterData.MaxPersons);
        }

        // Filter by confirmation
        if (filterData.Confirmed == true)
        {
            r = r.Where(x => x.NotificationSent == true);
        }
        else if (filterData.Confirmed == false)
        {
            r = r.Where(x => x.NotificationSent != true);
        }

        // Filter by reservations created today (optionally within a time window)
        if (filterData.CreatedToday)
        {
            // CreatedAt is parsed with DateTime.TryParse in the current culture, and must fall on
            // today's local date. The window is inclusive at both ends; an empty or unparsable
            // bound leaves that side open, so with from "09:00" a reservation created at 08:59 is
            // dropped.
            var today = DateTime.Today;
            var createdFrom = ParseTimeInput(filterData.CreatedAtFromTime);
            var createdTo = ParseTimeInput(filterData.CreatedAtToTime);

            r = r.Where(x =>
                DateTime.TryParse(x.CreatedAt, out var dt) &&
                dt.Date == today &&
                (!createdFrom.HasValue || TimeOnly.FromDateTime(dt) >= createdFrom.Value) &&
                (!createdTo.HasValue || TimeOnly.FromDateTime(dt) <= createdTo.Value));
        }

        // Filter by flags (reservations with ANY of the selected flags)
        if (filterData.FlagIds.Count > 0)
        {
            // A reservation matches if any of its flags is selected; a flag without an Id counts
            // as 0.
            r = r.Where(x => x.Flags?.Any(f => filterData.FlagIds.Contains(f.Id ?? 0)) == true);
        }

        // Filter by function block types (reservations with ANY of the selected types)
        if (filterData.FunctionTypes.Count > 0)
        {
            // A block without a Type counts as "", which never matches a key from
            // FunctionBlockTypes.
            r = r.Where(x => x.FunctionBlocks?.Any(fb => filterData.FunctionTypes.Contains(fb.Type ?? "")) == true);
        }

        // Sort chronologically when showing a date range (API may not sort consistently)
        if (filterData.HasDateRange)
        {
            // Sorted by parsed date, then by StartTime compared as strings; lists without a date
            // range keep their source order.
            r = r.OrderBy(x => AppUtils.ParseTxDate(x.Date)).ThenBy(x => x.StartTime);
        }

        return r.ToList();
    }

    /// <summary>
    /// Builds a comma-separated summary of the active criteria, in a fixed order, for display.
    /// Dates are formatted "dd.MM." without a year, unlike GetDateRangeText.
    /// </summary>
    public override string ToString()
    {
        List<string> parts = [];

        // Date range
        if (filterData.FromDate != null || filterData.ToDate != null)
        {
            var from = filterData.FromDate?.ToString("dd.MM.") ?? "";
            var to = filterData.ToDate?.ToString("dd.MM.") ?? "";
            if (!string.IsNullOrEmpty(from) && !string.IsNullOrEmpty(to))
                parts.Add($"{from} - {to}");
            else if (!string.IsNullOrEmpty(from))
                parts.Add($"{L["Filter_From"]} {from}");
            else if (!string.IsNullOrEmpty(to))
                parts.Add($"{L["Filter_Until"]} {to}");
        }

        // Created today (optionally with time window)
        if (filterData.CreatedToday)
        {
            var from = filterData.CreatedAtFromTime;
            var to = filterData.CreatedAtToTime;
            if (!string.IsNullOrEmpty(from) || !string.IsNullOrEmpty(to))
            {
                // Three-way choice for the time window: both bounds give "a - b", and a single
                // bound gets a localized from or until prefix.
                var timePart = !string.IsNullOrEmpty(from) && !string.IsNullOrEmpty(to) ? $"{from} - {to}"
                    : !string.IsNullOrEmpty(from) ? $"{L["Filter_From"]} {from}"
                    : $"{L["Filter_Until"]} {to}";
                parts.Add($"{L["Filter_CreatedTodayOnly"]} ({timePart})");
            }
            else
            {
                parts.Add(L["Filter_CreatedTodayOnly"]);
            }
        }

        // Time range
        var startTime = AppUtils.ParseTxTime(filterData.StartTime);
        if (startTime != null)
            parts.Add($"{L["Filter_TimeFrom"]} {AppUtils.FormatUserTime(startTime.Value)}");

        var endTime = AppUtils.ParseTxTime(filterData.EndTime);
        if (endTime != null)
            parts.Add($"{L["Filter_TimeUntil"]} {AppUtils.FormatUserTime(endTime.Value)}");

        // Rooms
        if (filterData.Rooms.Count > 0)
        {
            // Shows room names where known and falls back to the raw id for rooms that are no
            // longer in roomOptions.
            var roomNames = filterData.Rooms.Select(r => roomOptions.FirstOrDefault(ro => ro.Value == r)?.Label ?? r).ToList();
            parts.Add($"{L["Room"]}: {string.Join(", ", roomNames)}");
        }

        // Flags
        if (filterData.Online)
            parts.Add(L["Online"]);

        // The summary uses the Filter_WithAlternative key, while the chip uses Filter_Alternative.
        if (filterData.Alternative)
            parts.Add(L["Filter_WithAlternative"]);

        if (filterData.Request)
            parts.Add(L["Filter_Requests"]);

        if (filterData.WaitingList)
            parts.Add(L["Filter_WaitingList"]);

        if (filterData.Canceled)
            parts.Add(L["Filter_Canceled"]);

        if (filterData.HasNote)
            parts.Add(L["Filter_Note"]);

        if (filterData.HasFunction)
            parts.Add(L["Function"]);

        if (filterData.PaymentDeposited)
            parts.Add(L["Filter_CreditCardDeposited"]);

        if (filterData.PaymentPending)
            parts.Add(L["Filter_WaitingForCreditCard"]);

        // Number of people
        if (filterData.MinPersons != null || filterData.MaxPersons != null)
        {
            // Both bounds give "2-4 …"; a single bound gets a from or until prefix. The else
            // branch is reached only when the max alone is set.
            var from = filterData.MinPersons?.ToString() ?? "";
            var to = filterData.MaxPersons?.ToString() ?? "";
            if (!string.IsNullOrEmpty(from) && !string.IsNullOrEmpty(to))
                parts.Add($"{from}-{to} {L["Filter_Persons"]}");
            else if (!string.IsNullOrEmpty(from))
                parts.Add($"{L["Filter_From"]} {from} {L["Filter_Persons"]}");
            else
                parts.Add($"{L["Filter_Until"]} {to} {L["Filter_Persons"]}");
        }

        if (filterData.Confirmed == true)
            parts.Add(L["Filter_Confirmed"]);
        else if (filterData.Confirmed == false)
            parts.Add(L["Filter_Unconfirmed"]);

        // Reservation flags
        if (filterData.FlagIds.Count > 0)
        {
            // Only flags still present in loadedFlags produce labels; the null-forgiving operator
            // assumes every loaded flag has a Label.
            var selectedFlags = loadedFlags
                .Where(f => filterData.FlagIds.Contains(f.Id ?? 0))
                .Select(f => f.Label!)
                .ToList();
            if (selectedFlags.Any())
                parts.Add(string.Join(", ", selectedFlags));
        }

        // Function block types
        if (filterData.FunctionTypes.Count > 0)
        {
            // Keys missing from FunctionBlockTypes are skipped instead of being shown raw.
            var selectedTypes = filterData.FunctionTypes
                .Where(t => FunctionBlockTypes.ContainsKey(t))
                .Select(t => FunctionBlockTypes[t].Label)
                .ToList();
            if (selectedTypes.Any())
                parts.Add(string.Join(", ", selectedTypes));
        }

        // Returns "" when no criterion is set.
        return string.Join(", ", parts);
    }

    /// <summary>
    /// Treats an empty and an unparsable string the same way: both return null, which means no
    /// bound.
    /// </summary>
    private static TimeOnly? ParseTimeInput(string? value)
    {
        if (string.IsNullOrEmpty(value)) return null;
        return TimeOnly.TryParse(value, out var parsed) ? parsed : null;
    }

    /// <summary>
    /// Plain mutable holder for every criterion. Its defaults (false, "", null and empty sets) mean
    /// "not filtering", which is what IsActive compares against.
    /// </summary>
    private class FilterData
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public bool CreatedToday { get; set; }
        public string CreatedAtFromTime { get; set; } = "";
        public string CreatedAtToTime { get; set; } = "";
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public HashSet<string> Rooms { get; set; } = [];
        public bool Online { get; set; }
        public bool Alternative { get; set; }
        public bool Request { get; set; }
        public bool WaitingList { get; set; }
        public bool Canceled { get; set; }
        public bool HasNote { get; set; }
        public bool HasFunction { get; set; }
        public bool PaymentDeposited { get; set; }
        public bool PaymentPending { get; set; }
        public int? MinPersons { get; set; }
        public int? MaxPersons { get; set; }
        public bool? Confirmed { get; set; }
        public HashSet<string> FunctionTypes { get; set; } = [];
        public HashSet<int> FlagIds { get; set; } = [];

        /// <summary>
        /// True when either end is set; ApplyAsync then fills in the missing end.
        /// </summary>
        public bool HasDateRange => FromDate.HasValue || ToDate.HasValue;

        /// <summary>
        /// An overload with a FilterData parameter, not an override of object.Equals, so only
        /// callers typed as FilterData use it. The sets are compared with SetEquals so that
        /// insertion order is ignored.
        /// </summary>
        public bool Equals(FilterData? o)
        {
            if (o == null)
                return false;
            return
             FromDate == o.FromDate &&
             ToDate == o.ToDate &&
             CreatedToday == o.CreatedToday &&
             CreatedAtFromTime == o.CreatedAtFromTime &&
             CreatedAtToTime == o.CreatedAtToTime &&
             StartTime == o.StartTime &&
             EndTime == o.EndTime &&
             Rooms.SetEquals(o.Rooms) &&
             Online == o.Online &&
             Alternative == o.Alternative &&
             Request == o.Request &&
             WaitingList == o.WaitingList &&
             Canceled == o.Canceled &&
             HasNote == o.HasNote &&
             HasFunction == o.HasFunction &&
             PaymentDeposited == o.PaymentDeposited &&
             PaymentPending == o.PaymentPending &&
             MinPersons == o.MinPersons &&
             MaxPersons == o.MaxPersons &&
             Confirmed == o.Confirmed &&
             FunctionTypes.SetEquals(o.FunctionTypes) &&
             FlagIds.SetEquals(o.FlagIds);
        }
    }
}
#pragma warning restore BL0005
