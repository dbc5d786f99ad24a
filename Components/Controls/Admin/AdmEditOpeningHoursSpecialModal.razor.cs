/*
 * Provides an admin modal for editing the reservation time slots of one special date, drawn as
 * blocks on a horizontal timeline. ShowAsync loads the timeline range, time slots and durations,
 * copies any existing entries, and then awaits the modal until Save or Cancel sets its result. A
 * JavaScript drag module is initialised after the next render. It reports moves, copies and
 * deletions back through the JSInvokable callbacks, which find entries by the keys written into
 * each block's data-entry-key attribute. Rendering, the callbacks and SaveAsync all share the
 * SpecialEntries list and the selected _editingEntry. On a successful save, the whole list is sent
 * for the date.
 */
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Globalization;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditOpeningHoursSpecialModal : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Raised with true after the modal closes with a saved result, so the parent can reload.
    /// </summary>
    [Parameter] public EventCallback<bool> OnSaved { get; set; }
    [Inject] private IJSRuntime JS { get; set; } = default!;
    [Inject] private LocalizationService L { get; set; } = default!;
    [Inject] private AppUtils AppUtils { get; set; } = default!;

    /// <summary>
    /// Working copies of the time slots for SpecialDate; SaveAsync sends this list as it is.
    /// </summary>
    private List<ReqAdminReservationTime> SpecialEntries = new();
    /// <summary>
    /// Fetched in ShowAsync; the StartOptions and EndOptions filters read from it.
    /// </summary>
    private List<string> AvailableTimes = new();
    /// <summary>
    /// Filled by GenerateDurations with fifteen-minute steps from 00:15 to 05:00.
    /// </summary>
    private List<string> AvailableDurations = new();
    /// <summary>
    /// Created in OnInitializedAsync; while a Begin scope is open, the footer buttons are disabled.
    /// </summary>
    private LoadMonitor IsLoading = default!;
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so ShowAsync, SaveAsync and Cancel work
    /// only after the first render.
    /// </summary>
    private ModalBase<bool> Modal = default!;
    /// <summary>
    /// True when ShowAsync gets no existing record; it picks the header text and unlocks the date
    /// input.
    /// </summary>
    private bool isNew = false;
    private DateTime SpecialDate;
    /// <summary>
    /// The block currently shown as selected; a click on the empty bar adds a slot only while this
    /// is null.
    /// </summary>
    private ReqAdminReservationTime? _editingEntry;
    /// <summary>
    /// Eight hex characters of a new Guid, so that each instance's DOM container and delete zone
    /// get their own ids.
    /// </summary>
    private readonly string _containerId = "oh-special-" + Guid.NewGuid().ToString("N")[..8];

    // Entry keys for drag
    private readonly Dictionary<ReqAdminReservationTime, string> _entryKeys = new(ReferenceEqualityComparer.Instance);

    // Timeline
    private int TimelineStartHour = 6;
    /// <summary>
    /// Timeline end hour, kept between 1 and 24 because an end read as midnight is turned into 24.
    /// </summary>
    private int TimelineEndHour = 24;
    /// <summary>
    /// The scale labels; this default matches the 6 to 24 range until LoadTimelineConfig rebuilds
    /// it.
    /// </summary>
    private int[] TimelineHours = { 6, 8, 10, 12, 14, 16, 18, 20, 22, 24 };

    // JS interop
    private DotNetObjectReference<AdmEditOpeningHoursSpecialModal>? _dotNetRef;
    /// <summary>
    /// Set only after TimelineDrag.init succeeds, and reset by each ShowAsync, so every opening
    /// initialises the drag code again.
    /// </summary>
    private bool _jsInitialized;

    #region Rendering

    // Scoped CSS attribute of this component
    private const string CssScope = "b-n1q150rlyl";

    /// <summary>
    /// Wraps the body and footer in a large ModalBase whose header text depends on isNew.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<bool>>(0);
        builder.AddAttribute(1, "Class", "modal--lg");
        builder.AddAttribute(2, "Header", (RenderFragment)(b => b.AddContent(0, isNew ? L["OpeningHours_NewSpecial"] : L["OpeningHours_EditSpecial"])));
        builder.AddAttribute(3, "Body", (RenderFragment)RenderBody);
        builder.AddAttribute(4, "Footer", (RenderFragment)RenderFooter);
        builder.AddComponentReferenceCapture(5, r => Modal = (ModalBase<bool>)r);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the date field, the hour scale with the add button, the timeline bar and the delete
    /// zone inside one container whose id the drag script is given.
    /// </summary>
    private void RenderBody(RenderTreeBuilder b)
    {
        b.OpenElement(0, "div");
        b.AddAttribute(1, "id", _containerId);
        b.AddAttribute(2, "class", "oh-special-body");
        b.AddAttribute(3, CssScope);

        // Date
        b.OpenElement(4, "div");
        b.AddAttribute(5, "class", "oh-special-header");
        b.AddAttribute(6, CssScope);
        b.OpenElement(7, "div");
        b.AddAttribute(8, "class", "form-field");
        b.AddAttribute(9, CssScope);
        b.OpenElement(10, "label");
        b.AddAttribute(11, CssScope);
        b.AddContent(12, L["Date"]);
        b.CloseElement();
        b.OpenComponent<TxDateInput>(13);
        b.AddAttribute(14, "SelectedDate", (DateTime?)SpecialDate);
        b.AddAttribute(15, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, d => { SpecialDate = d; }));
        // An existing special day keeps the date it is saved under; only new ones can choose a
        // date.
        b.AddAttribute(16, "Disabled", !isNew);
        b.CloseComponent();
        b.CloseElement();
        b.CloseElement();

        // Timeline scale and actions
        b.OpenElement(20, "div");
        b.AddAttribute(21, "class", "oh-timeline-header");
        b.AddAttribute(22, CssScope);
        b.OpenElement(23, "div");
        b.AddAttribute(24, "class", "oh-timeline-scale");
        b.AddAttribute(25, CssScope);
        // Each label sits at the percentage from GetHourLeftPosition, the same scale the blocks
        // use.
        foreach (var hour in TimelineHours)
        {
            b.OpenElement(26, "span");
            b.AddAttribute(27, "class", "oh-timeline-hour");
            b.AddAttribute(28, "style", "left: " + GetHourLeftPosition(hour) + "%;");
            b.AddAttribute(29, CssScope);
            b.AddContent(30, hour);
            b.CloseElement();
        }
        b.CloseElement();
        b.OpenElement(31, "div");
        b.AddAttribute(32, "class", "oh-timeline-actions");
        b.AddAttribute(33, CssScope);
        b.OpenElement(34, "button");
        b.AddAttribute(35, "class", "btn btn-icon btn-sm");
        b.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddEntry));
        b.AddAttribute(37, "title", L["OpeningHours_NewTimeSlot"]);
        b.AddAttribute(38, CssScope);
        b.AddMarkupContent(39, $"<i class=\"mdi mdi-plus\" {CssScope}></i>");
        b.CloseElement();
        b.CloseElement();
        b.CloseElement();

        // Timeline bar
        b.OpenElement(40, "div");
        b.AddAttribute(41, "class", "oh-timeline-bar-container");
        b.AddAttribute(42, CssScope);
        // With no entries, a clickable rest-day marker replaces the bar, and clicking it creates
        // the first slot.
        if (!SpecialEntries.Any())
        {
            b.OpenElement(43, "div");
            b.AddAttribute(44, "class", "oh-rest-day");
            b.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddEntry));
            b.AddAttribute(46, CssScope);
            b.AddContent(47, L["RestDay"]);
            b.CloseElement();
        }
        else
        {
            b.OpenElement(48, "div");
            b.AddAttribute(49, "class", "oh-timeline-bar");
            b.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnTimelineClick));
            b.AddAttribute(51, CssScope);
            // Only entries with both times are drawn, sorted by start string, which follows time
            // order for zero-padded HH:mm values.
            foreach (var entry in SpecialEntries
                         .Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))
                         .OrderBy(e => e.StartTime))
            {
                var key = GetEntryKey(entry);
                var (left, width) = GetBlockPosition(entry);
                var closeWidth = GetCloseTimeWidth(entry);
                bool selected = _editingEntry == entry;

                b.OpenElement(52, "div");
                b.AddAttribute(53, "class", "oh-timeline-block " + (selected ? "selected" : ""));
                // This key is how the drag callbacks map a DOM block back to its entry object.
                b.AddAttribute(54, "data-entry-key", key);
                b.AddAttribute(55, "style", "left: " + left + "%; width: " + width + "%;");
                b.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectEntry(entry)));
                // Stops the click from also reaching the bar, which would otherwise try to add a
                // slot.
                b.AddEventStopPropagationAttribute(57, "onclick", true);
                b.AddAttribute(58, "title", FormatEntryTooltip(entry));
                b.AddAttribute(59, CssScope);
                b.AddMarkupContent(60, $"<div class=\"oh-resize-handle oh-resize-start\" {CssScope}></div>");
                b.OpenElement(61, "div");
                b.AddAttribute(62, "class", "oh-block-content");
                b.AddAttribute(63, CssScope);
                b.OpenElement(64, "span");
                b.AddAttribute(65, "class", "oh-block-time");
                b.AddAttribute(66, CssScope);
                b.AddContent(67, entry.StartTime);
                b.AddContent(68, " - ");
                b.AddContent(69, entry.EndTime);
                b.CloseElement();
                b.CloseElement();
                // The close-time strip is a child of the block, so its width is a percentage of
                // the block, not of the timeline.
                if (!string.IsNullOrEmpty(closeWidth) && closeWidth != "0")
                {
                    b.OpenElement(70, "div");
                    b.AddAttribute(71, "class", "oh-close-time");
                    b.AddAttribute(72, "style", "width: " + closeWidth + "%;");
                    b.AddAttribute(73, "title", L["OpeningHours_CloseTime"] + ": " + entry.CloseTime);
                    b.AddAttribute(74, CssScope);
                    b.CloseElement();
                }
                b.AddMarkupContent(75, $"<div class=\"oh-resize-handle oh-resize-end\" {CssScope}></div>");
                b.CloseElement();
            }
            b.CloseElement();
        }
        b.CloseElement();

        // Delete zone
        b.OpenElement(76, "div");
        b.AddAttribute(77, "class", "oh-delete-zone");
        // The id is derived from the container id so each instance has its own drop target for
        // deletions.
        b.AddAttribute(78, "id", _containerId + "-delete");
        b.AddAttribute(79, CssScope);
        b.AddMarkupContent(80, $"<i class=\"mdi mdi-delete\" {CssScope}></i>");
        b.OpenElement(81, "span");
        b.AddAttribute(82, CssScope);
        b.AddContent(83, L["Delete"]);
        b.CloseElement();
        b.CloseElement();

        b.CloseElement();
    }

    /// <summary>
    /// Both buttons are disabled while a load or save scope is open, so a save cannot be started
    /// twice.
    /// </summary>
    private void RenderFooter(RenderTreeBuilder b)
    {
        b.AddMarkupContent(0, $"<div class=\"modal-footer-left\" {CssScope}></div>");
        b.OpenElement(1, "div");
        b.AddAttribute(2, "class", "modal-footer-right");
        b.AddAttribute(3, CssScope);
        b.OpenElement(4, "button");
        b.AddAttribute(5, "class", "btn");
        b.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        b.AddAttribute(7, "disabled", IsLoading.IsLoading);
        b.AddAttribute(8, CssScope);
        b.AddContent(9, L["Cancel"]);
        b.CloseElement();
        b.OpenElement(10, "button");
        b.AddAttribute(11, "class", "btn btn-primary");
        b.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
        b.AddAttribute(13, "disabled", IsLoading.IsLoading);
        b.AddAttribute(14, CssScope);
        b.AddContent(15, L["Save"]);
        b.CloseElement();
        b.CloseElement();
    }

    #endregion

    #region Timeline config

    /// <summary>
    /// Reads the visible range from the time defaults and builds two-hourly scale labels. For
    /// example, ShowFrom 07:00 and ShowTo 00:00 give hours 7 to 24, labels 7, 9 through 23, and
    /// then 24 appended because the step passes over it.
    /// </summary>
    private async Task LoadTimelineConfig()
    {
        var defaults = await AppUtils.GetTimeDefaultsAsync();
        if (defaults != null)
        {
            if (TimeOnly.TryParse(defaults.ShowFrom, out var from))
                TimelineStartHour = from.Hour;
            if (TimeOnly.TryParse(defaults.ShowTo, out var to))
                TimelineEndHour = to.Hour == 0 ? 24 : to.Hour;
        }

        var hours = new List<int>();
        for (int h = TimelineStartHour; h <= TimelineEndHour; h += 2)
            hours.Add(h);
        // Keeps the end hour labelled when the span from the start is odd.
        if (!hours.Contains(TimelineEndHour))
            hours.Add(TimelineEndHour);
        TimelineHours = hours.ToArray();
    }

    #endregion

    /// <summary>
    /// Hands out a random key on first request and then returns the same key for the same object,
    /// because the dictionary compares by reference, not by value.
    /// </summary>
    private string GetEntryKey(ReqAdminReservationTime e)
    {
        if (!_entryKeys.TryGetValue(e, out var key))
        {
            key = Guid.NewGuid().ToString("N");
            _entryKeys[e] = key;
        }
        return key;
    }

    private ReqAdminReservationTime? GetEntryByKey(string key)
    {
        // A linear search; for an unknown key FirstOrDefault yields a default pair whose Key is
        // null, which the callers treat as "not found".
        return _entryKeys.FirstOrDefault(kvp => kvp.Value == key).Key;
    }

    protected override async Task OnInitializedAsync()
    {
        IsLoading = new LoadMonitor(() => StateHasChanged());
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs once per ShowAsync, after _dotNetRef exists, and passes the hour range so the
        // script can convert pixels to times.
        if (!_jsInitialized && _dotNetRef != null)
        {
            try
            {
                await JS.InvokeVoidAsync("TimelineDrag.init", _containerId, _dotNetRef, TimelineStartHour, TimelineEndHour);
                _jsInitialized = true;
            }
            catch { }
        }
    }

    /// <summary>
    /// Opens the modal for a new special day when existing is null, or copies the given day into
    /// fresh request objects so edits never touch the caller's data. It returns the modal result
    /// after the user closes it.
    /// </summary>
    public async Task<bool?> ShowAsync(ResAdminSpecialReservationTime? existing)
    {
        isNew = existing == null;
        _editingEntry = null;

        using (IsLoading.Begin())
        {
            await LoadTimelineConfig();
            AvailableTimes = await AppUtils.GetTimeSlotsAsync();
            AvailableDurations = GenerateDurations();

            if (existing != null)
            {
                // Expects the date as yyyy-MM-dd; ParseExact throws for any other format.
                SpecialDate = DateTime.ParseExact(existing.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                SpecialEntries = existing.Times.Select(t => new ReqAdminReservationTime
                {
                    Weekday = t.Weekday,
                    StartTime = t.StartTime,
                    EndTime = t.EndTime,
                    CloseTime = t.CloseTime,
                    MaxDuration = t.MaxDuration
                }).ToList();
            }
            else
            {
                SpecialDate = DateTime.Today;
                SpecialEntries = new List<ReqAdminReservationTime>();
            }
        }

        // Old keys belong to the replaced entry objects, so they are dropped before the new blocks
        // render.
        _entryKeys.Clear();
        _dotNetRef = DotNetObjectReference.Create(this);
        // Forces OnAfterRenderAsync to initialise the script again for this opening with the
        // freshly loaded hour range.
        _jsInitialized = false;

        StateHasChanged();

        // Completes only when SaveAsync or Cancel sets the result.
        bool result = await Modal.Show();
        if (result)
            await OnSaved.InvokeAsync(true);

        return result;
    }

    public async ValueTask DisposeAsync()
    {
        // Calls the script's dispose only if init succeeded; errors during teardown are ignored.
        if (_jsInitialized)
        {
            try { await JS.InvokeVoidAsync("TimelineDrag.dispose", _containerId); }
            catch { }
        }
        _dotNetRef?.Dispose();
    }

    #region Timeline helpers

    /// <summary>
    /// Berechnet die Position und Breite eines Zeitblocks in Prozent des Timeline-Bereichs.
    /// </summary>
    private (string left, string width) GetBlockPosition(ReqAdminReservationTime entry)
    {
        if (!TimeSpan.TryParse(entry.StartTime, out var startTime) ||
            !TimeSpan.TryParse(entry.EndTime, out var endTime))
            return ("0", "10");

        double totalMinutes = (TimelineEndHour - TimelineStartHour) * 60.0;
        double startMinutes = startTime.TotalMinutes - TimelineStartHour * 60;
        double durationMinutes = (endTime - startTime).TotalMinutes;

        double left = (startMinutes / totalMinutes) * 100.0;
        double width = (durationMinutes / totalMinutes) * 100.0;

        left = Math.Max(0, Math.Min(100, left));
        width = Math.Max(2, Math.Min(100 - left, width));

        return (left.ToString("F1", CultureInfo.InvariantCulture), width.ToString("F1", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Returns the share of the block width taken by the time between end and close. For 10:00 to
    /// 14:00 closing at 15:00, that is 60/240, which gives 25.0. It returns "0" when any time is
    /// missing or unparsable, when close is not after end, or when the block has no positive
    /// length.
    /// </summary>
    private string GetCloseTimeWidth(ReqAdminReservationTime entry)
    {
        if (string.IsNullOrEmpty(entry.CloseTime) || string.IsNullOrEmpty(entry.EndTime))
            return "0";

        if (!TimeSpan.TryParse(entry.EndTime, out var endTime) ||
            !TimeSpan.TryParse(entry.CloseTime, out var closeTime))
            return "0";

        if (closeTime <= endTime)
            return "0";

        if (!TimeSpan.TryParse(entry.StartTime, out var startTime))
            return "0";

        double blockDuration = (endTime - startTime).TotalMinutes;
        double closeDuration = (closeTime - endTime).TotalMinutes;

        if (blockDuration <= 0)
            return "0";

        double widthPercent = (closeDuration / blockDuration) * 100.0;
        return widthPercent.ToString("F1", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Uses the same scale as GetBlockPosition; with a 6 to 24 range, hour 12 sits at 6/18, which
    /// is 33.3 percent.
    /// </summary>
    private string GetHourLeftPosition(int hour)
    {
        int total = TimelineEndHour - TimelineStartHour;
        double pos = ((hour - TimelineStartHour) / (double)total) * 100;
        return pos.ToString("F1", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Clicking the selected block again deselects it.
    /// </summary>
    private void SelectEntry(ReqAdminReservationTime entry)
    {
        _editingEntry = _editingEntry == entry ? null : entry;
    }

    private void OnTimelineClick()
    {
        if (_editingEntry != null)
            return;
        AddEntry();
    }

    /// <summary>
    /// Joins the time range, close time and maximum duration with line breaks for the block's title
    /// attribute, leaving out parts that are empty.
    /// </summary>
    private string FormatEntryTooltip(ReqAdminReservationTime entry)
    {
        var parts = new List<string>();
        if (!string.IsNullOrEmpty(entry.StartTime) && !string.IsNullOrEmpty(entry.EndTime))
            parts.Add(entry.StartTime + " - " + entry.EndTime);
        if (!string.IsNullOrEmpty(entry.CloseTime))
            parts.Add(L["OpeningHours_CloseTime"] + ": " + entry.CloseTime);
        if (!string.IsNullOrEmpty(entry.MaxDuration))
            parts.Add(L["OpeningHours_MaxDuration"] + ": " + entry.MaxDuration);
        return string.Join("\n", parts);
    }

    /// <summary>
    /// Places a two-hour slot at the first free gap, starting from the timeline start. Each
    /// existing block, in start order, that overlaps the candidate pushes the candidate to that
    /// block's end hour. For example, with blocks 06:00 to 09:00 and 10:00 to 12:00 on a 6 to 24
    /// timeline, the candidate moves from 6 to 8, then to 9 to 11, then to 12 to 14.
    /// </summary>
    private void AddEntry()
    {
        var existingEntries = SpecialEntries
            .Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))
            .OrderBy(e => e.StartTime)
            .ToList();

        int start = TimelineStartHour;
        int end = start + 2;

        foreach (var existing in existingEntries)
        {
            if (!TimeSpan.TryParse(existing.StartTime, out var eStart) ||
                !TimeSpan.TryParse(existing.EndTime, out var eEnd))
                continue;

            if (start * 60 < eEnd.TotalMinutes && end * 60 > eStart.TotalMinutes)
            {
                // The end is truncated to a whole hour, so an end of 09:30 moves the candidate to
                // 09:00.
                start = (int)(eEnd.TotalMinutes / 60);
                end = start + 2;
            }
        }

        // The slot is pulled back to end at the timeline end, but at hour 23 at the latest because
        // "24:00" is no time of day, and its start is never earlier than the timeline start.
        var lastHour = Math.Min(TimelineEndHour, 23);
        if (end > lastHour)
        {
            end = lastHour;
            start = Math.Max(TimelineStartHour, end - 2);
        }

        var startStr = $"{start:D2}:00";
        var endStr = $"{end:D2}:00";

        var newEntry = new ReqAdminReservationTime
        {
            Weekday = 1,
            StartTime = startStr,
            EndTime = endStr,
            CloseTime = "23:45"
        };

        // The new slot is selected right away, so a click on the bar right after does not add
        // another.
        SpecialEntries.Add(newEntry);
        _editingEntry = newEntry;
    }

    /// <summary>
    /// Clears the selection first if it points at the entry being removed.
    /// </summary>
    private void RemoveEntry(ReqAdminReservationTime e)
    {
        if (_editingEntry == e)
            _editingEntry = null;
        SpecialEntries.Remove(e);
    }

    /// <summary>
    /// Joins the range, or the start alone, or the "--:--" placeholder, with the close time and
    /// maximum duration, separated by bullets.
    /// </summary>
    private string FormatEntryText(ReqAdminReservationTime entry)
    {
        var parts = new List<string>();
        if (!string.IsNullOrEmpty(entry.StartTime) && !string.IsNullOrEmpty(entry.EndTime))
            parts.Add(entry.StartTime + " - " + entry.EndTime);
        else if (!string.IsNullOrEmpty(entry.StartTime))
            parts.Add(entry.StartTime);
        else
            parts.Add("--:--");
        if (!string.IsNullOrEmpty(entry.CloseTime))
            parts.Add(L["OpeningHours_CloseTime"] + ": " + entry.CloseTime);
        if (!string.IsNullOrEmpty(entry.MaxDuration))
            parts.Add("Max: " + entry.MaxDuration);
        return string.Join(" • ", parts);
    }

    #endregion

    /// <summary>
    /// Sends all entries for SpecialDate in one call. On success it shows a toast and sets the
    /// modal result to true, which resumes ShowAsync. On failure it shows the server's message or a
    /// generic one and leaves the modal open.
    /// </summary>
    private async Task SaveAsync()
    {
        using (IsLoading.Begin())
        {
            var api = new AdminApi();
            var resp = await AppUtils.ApiCall(() => api.UpdateAdminSpecialReservationTimesAsync(
                new ReqAdminSpecialReservationTimes
                {
                    Times = SpecialEntries
                },
                SpecialDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
            ));
            if (resp?.Success == true)
            {
                await AppUtils.ShowToast(L["Success"], L["OpeningHours_SpecialSaved"], AppUtils.ToastType.Info);
                Modal.SetResult(true);
            }
            else
            {
                await AppUtils.ShowToast(L["Error"], resp?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
            }
        }
    }

    private void Cancel() => Modal.SetResult(false);

    #region Time generation

    /// <summary>
    /// Produces (300 - 15) / 15 + 1, that is 20, values from 00:15 to 05:00 in fifteen-minute
    /// steps.
    /// </summary>
    private List<string> GenerateDurations()
    {
        TimeSpan start = TimeSpan.FromMinutes(15);
        TimeSpan end = TimeSpan.FromHours(5);
        return Enumerable.Range(0, (int)((end - start).TotalMinutes / 15) + 1)
            .Select(i => start.Add(TimeSpan.FromMinutes(15 * i)).ToString(@"hh\:mm"))
            .ToList();
    }

    /// <summary>
    /// A start is allowed if it is the entry's own current start or lies outside every other
    /// complete entry, treated as a half-open range. For another entry from 10:00 to 12:00, 11:45
    /// is taken but 12:00 is free. The value t must parse, or TimeSpan.Parse throws.
    /// </summary>
    private bool IsStartFree(ReqAdminReservationTime entry, string t)
    {
        TimeSpan ts = TimeSpan.Parse(t);
        if (TimeSpan.TryParse(entry.StartTime, out var currentStart) && currentStart == ts)
            return true;
        return !SpecialEntries.Where(e => e != entry && TimeSpan.TryParse(e.StartTime, out _) && TimeSpan.TryParse(e.EndTime, out _))
            .Any(e =>
            {
                TimeSpan s1 = TimeSpan.Parse(e.StartTime);
                TimeSpan e1 = TimeSpan.Parse(e.EndTime);
                return ts >= s1 && ts < e1;
            });
    }

    /// <summary>
    /// An end may reach up to the nearest start of another entry after this entry's start, or any
    /// value when none follows. For an entry at 08:00 with others at 10:00 and 14:00, 10:00 is
    /// allowed but 10:15 is not. An entry without a parsable start accepts every end.
    /// </summary>
    private bool IsEndFree(ReqAdminReservationTime entry, string t)
    {
        TimeSpan target = TimeSpan.Parse(t);
        if (TimeSpan.TryParse(entry.EndTime, out var currentEnd) && currentEnd == target)
            return true;
        if (!TimeSpan.TryParse(entry.StartTime, out var start))
            return true;
        TimeSpan nextStart = SpecialEntries.Where(e => e != entry && TimeSpan.TryParse(e.StartTime, out _))
            .Select(e => TimeSpan.Parse(e.StartTime))
            .Where(s => s > start)
            .DefaultIfEmpty(TimeSpan.MaxValue)
            .Min();
        return target <= nextStart;
    }

    private void OnStartChanged(ReqAdminReservationTime e, string v)
    {
        // An end no later than the new start is cleared, so the entry never holds an inverted
        // range.
        e.StartTime = v;
        if (!string.IsNullOrEmpty(e.EndTime) && TimeSpan.TryParse(v, out var ns) && TimeSpan.TryParse(e.EndTime, out var ne) && ne <= ns)
            e.EndTime = "";
    }

    private void OnEndChanged(ReqAdminReservationTime e, string v)
    {
        // A close time earlier than the new end is cleared; a close equal to the end is kept.
        e.EndTime = v;
        if (!string.IsNullOrEmpty(e.CloseTime) && TimeSpan.TryParse(v, out var te) && TimeSpan.TryParse(e.CloseTime, out var tc) && tc < te)
            e.CloseTime = "";
    }

    private void OnCloseChanged(ReqAdminReservationTime e, string v) => e.CloseTime = v;
    private void OnDurationChanged(ReqAdminReservationTime e, string v) => e.MaxDuration = v;

    /// <summary>
    /// Start choices come from the validator's list, minus times already covered by other entries.
    /// </summary>
    private List<SelectOption<string>> StartOptions(ReqAdminReservationTime entry) =>
        OpeningHoursTimeValidator.GetStartTimes(AvailableTimes).Where(t => IsStartFree(entry, t)).Select(t => new SelectOption<string>(t, t)).ToList();

    private List<SelectOption<string>> EndOptions(ReqAdminReservationTime entry)
    {
        // End choices need a start; without one the list is empty.
        if (string.IsNullOrEmpty(entry.StartTime)) return new();
        return OpeningHoursTimeValidator.GetEndTimes(entry.StartTime, AvailableTimes).Where(t => IsEndFree(entry, t)).Select(t => new SelectOption<string>(t, t)).ToList();
    }

    private List<SelectOption<string>> CloseOptions(ReqAdminReservationTime entry)
    {
        if (string.IsNullOrEmpty(entry.EndTime)) return new();
        return OpeningHoursTimeValidator.GetCloseTimes(entry.EndTime, AvailableTimes).Select(t => new SelectOption<string>(t, t)).ToList();
    }

    private List<SelectOption<string>> DurationOptions(ReqAdminReservationTime entry)
    {
        // Durations need a start and either a close or an end time, and the validator trims them
        // by that closing time.
        if (string.IsNullOrEmpty(entry.StartTime) || (string.IsNullOrEmpty(entry.CloseTime) && string.IsNullOrEmpty(entry.EndTime))) return new();
        return OpeningHoursTimeValidator.FilterDurationsByCloseTime(entry.StartTime, entry.EndTime, entry.CloseTime, AvailableDurations).Select(t => new SelectOption<string>(t, t)).ToList();
    }

    #endregion

    #region JS Callbacks for Drag

    /// <summary>
    /// Called by JS when a block is dragged or copied.
    /// </summary>
    [JSInvokable]
    public void OnEntryDragged(string entryKey, string newStartTime, string newEndTime, string? newCloseTime)
    {
        var entry = GetEntryByKey(entryKey);
        if (entry == null) return;

        var newStart = TimeSpan.Parse(newStartTime);
        var newEnd = TimeSpan.Parse(newEndTime);

        var overlapping = SpecialEntries
            .Where(e => e != entry)
            .Where(e => TimeSpan.TryParse(e.StartTime, out _) && TimeSpan.TryParse(e.EndTime, out _))
            .Where(e =>
            {
                var eStart = TimeSpan.Parse(e.StartTime);
                var eEnd = TimeSpan.Parse(e.EndTime);
                return !(newEnd <= eStart || newStart >= eEnd);
            })
            .ToList();

        if (overlapping.Any())
        {
            StateHasChanged();
            return;
        }

        entry.StartTime = newStartTime;
        entry.EndTime = newEndTime;

        // A close time sent by the script wins; otherwise an existing close that now falls before
        // the new end is cleared.
        if (!string.IsNullOrEmpty(newCloseTime))
            entry.CloseTime = newCloseTime;
        else if (!string.IsNullOrEmpty(entry.CloseTime) && TimeSpan.TryParse(entry.CloseTime, out var existingClose) && existingClose < newEnd)
            entry.CloseTime = "";

        StateHasChanged();
    }

    /// <summary>
    /// Called by JS when a block is copied; handled like a drag.
    /// </summary>
    [JSInvokable]
    public void OnEntryCopied(string entryKey, int targetWeekday, string newStartTime, string newEndTime, string? newCloseTime)
    {
        OnEntryDragged(entryKey, newStartTime, newEndTime, newCloseTime);
    }

    /// <summary>
    /// Called by JS when a block is dropped into the delete zone.
    /// </summary>
    [JSInvokable]
    public void OnEntryDeleted(string entryKey)
    {
        var entry = GetEntryByKey(entryKey);
        if (entry == null) return;

        SpecialEntries.Remove(entry);
        _entryKeys.Remove(entry);
        if (_editingEntry == entry)
            _editingEntry = null;

        StateHasChanged();
    }

    #endregion
}
