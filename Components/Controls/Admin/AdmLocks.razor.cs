/*
 * Runs the admin page for online lock limits, where each time slot holds a pair of incoming and
 * concurrent values, edited as a weekly grid or as a list of specific dates. On start it loads the
 * time slots and the end of day, then the lock data and the automatic lock hour. The slots must be
 * known first, because stored ranges are split per slot. Grid clicks fill the shared selectedSlots
 * set of (weekday, time) pairs; the edit modal then writes its values into WeekLocks for each
 * selected cell, sends the whole week to AdminApi and reloads. The markup is built by hand, with
 * each section in its own sequence region.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

/// <summary>
/// Page route; the component draws itself through the BuildRenderTree override below.
/// </summary>
[Route("/admin/automatic_online_locks")]
public class AdmLocks : ComponentBase
{
    /// <summary>
    /// Localized text lookup used for labels, headings and toast texts.
    /// </summary>
    [Inject] LocalizationService L { get; set; } = default!;
    /// <summary>
    /// Supplies time slot lists, admin settings, parsing, formatting, toasts and the ApiCall
    /// wrapper used across the page.
    /// </summary>
    [Inject] AppUtils AppUtils { get; set; } = default!;

    /// <summary>
    /// Created directly rather than injected; all lock reads and saves go through this instance.
    /// </summary>
    AdminApi AdminApi = new();
    /// <summary>
    /// After loading, holds the per-slot entries produced by NormalizeWeekLocks;
    /// EditSelectedSlotsModal adds any missing weekdays 1 to 7 before it saves.
    /// </summary>
    List<ResAdminOnlineLockDays> WeekLocks = [];
    /// <summary>
    /// Date-specific locks, sorted by parsed date when loaded and shown only on the specific tab.
    /// </summary>
    List<ResAdminOnlineLockDay> SpecificLocks = [];

    /// <summary>
    /// Assigned in OnInitialized; Begin returns a scope that is disposed at method exit, and the
    /// monitor converts to bool for the spinner and the disabled buttons.
    /// </summary>
    LoadMonitor IsLoading = default!;

    /// <summary>
    /// Set by the reference captures in RenderModals, so both stay unset until the first render has
    /// run.
    /// </summary>
    AdmEditLockModal editLockModal = default!;
    AdmEditLockDayModal dayModal = default!;

    /// <summary>
    /// Page-wide defaults from the server, sent back unchanged with each weekly save and used by
    /// ApplySimpleDefaultsAsync.
    /// </summary>
    int? DefaultConcurrentValue;
    int? DefaultIncomingValue;

    /// <summary>
    /// Either "weekly" or "specific"; the toolbar buttons set it, and BuildRenderTree shows the
    /// specific tab for any value other than "weekly".
    /// </summary>
    string activeTab = "weekly";

    // Admin behavior

    List<string> AvailableTimes = [];
    /// <summary>
    /// Selected grid cells as (weekday 1 to 7, slot start string) pairs; a cell counts as selected
    /// only when its string matches a DisplayedTimes entry exactly.
    /// </summary>
    HashSet<(int day, string time)> selectedSlots = new();
    /// <summary>
    /// Nullable because the checkbox binds bool?; only true shows half-hour rows, so null behaves
    /// like false in DisplayedTimes.
    /// </summary>
    bool? _showAllTimes = false;
    bool? ShowAllTimes {
        get => _showAllTimes;
        set {
            // Setting the same value does nothing, so the selection is pruned only on a real
            // change.
            if (_showAllTimes == value)
                return;

            _showAllTimes = value;
            // Switching to whole hours hides the :30 rows, so selected half-hour cells are dropped
            // instead of staying selected but invisible.
            PruneSelectedSlots();
        }
    }

    /// <summary>
    /// Row labels for the grid, built as a new list on each read so callers can change it without
    /// touching AvailableTimes.
    /// </summary>
    List<string> DisplayedTimes {
        get {
            // The hourly view keeps only entries ending in ":00"; for example 08:00, 08:30, 09:00
            // becomes 08:00, 09:00.
            var filteredTimes = ShowAllTimes == true
                ? AvailableTimes.ToList()
                : AvailableTimes
                    .Where(t => t.EndsWith(":00"))
                    .ToList();

            // A final entry equal to EndOfDay gets no row. With slots up to 21:00 and EndOfDay
            // 21:00, the last row is 20:00 in the hourly view or 20:30 with all times shown. Only
            // the last entry is compared.
            if (filteredTimes.Count > 0 && filteredTimes.Last() == EndOfDay)
                filteredTimes.RemoveAt(filteredTimes.Count - 1);

            return filteredTimes;
        }
    }

    protected override void OnInitialized()
    {
        // Runs before OnInitializedAsync, so the monitor exists before LoadLockDefaultsAsync calls
        // Begin; it is given StateHasChanged as its callback.
        IsLoading = new LoadMonitor(StateHasChanged);
    }

    /// <summary>
    /// The order matters: the slots and EndOfDay must be set before LoadLockDefaultsAsync, because
    /// its NormalizeWeekLocks splits ranges against AvailableTimes and calls GetEndTimeForSlot.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // 1) Get the available times
        AvailableTimes = await AppUtils.ApiCall(async () => await AppUtils.GetTimeSlotsAsync(forceReload: true)) ?? [];

        // 2) Get the end of the day
        var defaults = await AppUtils.GetTimeDefaultsAsync(forceReload: false);
        // Falls back to 21:00 when no defaults come back; GetEndTimeForSlot uses the same
        // fallback.
        EndOfDay = defaults?.ShowTo ?? "21:00";

        await LoadLockDefaultsAsync();
        await LoadAdminSettingsIntoPageAsync();
    }

    /// <summary>
    /// Turns the stored lock hour into the picker value, so hour 7 becomes "07:00" through D2. When
    /// no settings come back, AutoLockFromStr keeps its current value.
    /// </summary>
    private async Task LoadAdminSettingsIntoPageAsync()
    {
        var settings = await AppUtils.GetAdminSettingsAsync(forceReload: false);
        if (settings == null)
            return;

        // Map hour of day → "HH:00" string for the picker
        if (settings.AutomaticOnlineLockFromTime is > 0)
            AutoLockFromStr = $"{settings.AutomaticOnlineLockFromTime.Value:D2}:00";
        else
            AutoLockFromStr = null; // 0 or null = disabled
    }

    string? AutoLockFromStr;
    string? EndOfDay;

    /// <summary>
    /// Saves the automatic lock hour. An empty choice sends 0; otherwise it sends the hour part of
    /// the picked time, so "18:00" sends 18. A time that does not parse shows an error and sends
    /// nothing.
    /// </summary>
    private async Task SaveAutoLockFromTimeAsync()
    {
        // The using declaration ends the loading scope on every return path, including the early
        // error return.
        using var _ = IsLoading.Begin();
        int? minutes;

        // Convert the picked "HH:mm" string → hour of day
        if (string.IsNullOrWhiteSpace(AutoLockFromStr))
            minutes = 0; // Disabled
        else
        {
            var time = AppUtils.ParseTxTime(AutoLockFromStr);
            if (time == null)
            {
                await AppUtils.ShowToast(L["Error"], L["Locks_ChooseTime"]);
                return;
            }
            // The picker lists only whole-hour options, so keeping the hour loses nothing from its
            // values.
            minutes = time.Value.Hour;
        }

        // Save to backend
        var req = new ReqAdminSettings(
            automaticOnlineLockFromTime: minutes
        );

        await AppUtils.SaveAdminSettingsAsync(req);

        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }


    /// <summary>
    /// Fetches the weekly locks, the specific locks and the defaults. When the call gives null, the
    /// current data stay as they are.
    /// </summary>
    async Task LoadLockDefaultsAsync()
    {
        using var _ = IsLoading.Begin();

        var response = await AppUtils.ApiCall(async () => await AdminApi.GetAdminOnlineLockAsync());

        if (response == null)
            return;

        DefaultConcurrentValue = response.DefaultConcurrentValue;
        DefaultIncomingValue = response.DefaultIncomingValue;
        // Splitting into per-slot entries lets the grid and EditSelectedSlotsModal match entries
        // by StartTime.
        WeekLocks = NormalizeWeekLocks(response.Days ?? []);
        // Dates are ordered by their parsed value rather than as strings.
        SpecificLocks = response.SpecificDays?.OrderBy(d => DateTime.Parse(d.Date)).ToList() ?? [];

        // Requests a re-render explicitly, since this also runs after modal and save actions.
        StateHasChanged();
    }

    /// <summary>
    /// Rewrites each day's Times in place, so that each stored range becomes one entry per
    /// AvailableTimes slot starting inside [start, end), each ending at the next slot. With
    /// 30-minute slots, 08:00-09:30 at 5/10 becomes 08:00-08:30, 08:30-09:00 and 09:00-09:30, all
    /// at 5/10. Returns the same list it received.
    /// </summary>
    private List<ResAdminOnlineLockDays> NormalizeWeekLocks(List<ResAdminOnlineLockDays> days)
    {

        // Create a normalized version of the Times
        foreach (var day in days)
        {
            // A day with null or empty Times is left as it is. Its Times may stay null, which the
            // grid lookup treats as having no locks.
            if (day.Times == null || !day.Times.Any())
                continue;

            var normalised = new List<ResAdminOnlineLockTime>();
            foreach (var t in day.Times)
            {
                // A range whose start or end does not parse is skipped, so it is absent from the
                // rewritten Times.
                if (!TimeSpan.TryParse(t.StartTime, out var start) ||
                    !TimeSpan.TryParse(t.EndTime, out var end))
                    continue;


                // Split the range into one entry per available slot within [start, end)
                foreach (var slotE in AvailableTimes)
                {
                    if (!TimeSpan.TryParse(slotE, out var slot))
                        continue;
                    // The end is exclusive, so a range ending at 09:30 yields no 09:30 entry.
                    if (slot < start || slot >= end)
                        continue;

                    var endTime = this.GetEndTimeForSlot(slotE);
                    normalised.Add(new()
                    {
                        StartTime = slotE,
                        EndTime = endTime,
                        IncomingValue = t.IncomingValue,
                        ConcurrentValue = t.ConcurrentValue
                    });
                }
            }

            // Where ranges overlap, the first entry for a start time wins, in the order the ranges
            // arrived; the survivors are then sorted by time.
            day.Times = normalised
                .GroupBy(t => t.StartTime)
                .Select(g => g.First())
                .OrderBy(t => TimeSpan.TryParse(t.StartTime, out var ts) ? ts : TimeSpan.Zero)
                .ToList();
        }

        return days;
    }

    /// <summary>
    /// Replaces the whole weekly plan with the default pair in every slot for weekdays 1 to 7, then
    /// saves it. A default incoming value above the concurrent one is refused before anything
    /// changes.
    /// </summary>
    async Task ApplySimpleDefaultsAsync()
    {
        using var _ = IsLoading.Begin();

        // Compared only when both defaults are set; a missing default becomes 0 in the slots
        // below.
        if (DefaultIncomingValue.HasValue && DefaultConcurrentValue.HasValue &&
            DefaultIncomingValue > DefaultConcurrentValue)
        {
            await AppUtils.ShowToast(L["Error"], L["Locks_LimitError"]);
            return;
        }

        var slots = new List<ResAdminOnlineLockTime>();
        foreach (var t in AvailableTimes)
        {
            // Every AvailableTimes entry gets a slot, including a final entry that DisplayedTimes
            // leaves without a row.
            slots.Add(new ResAdminOnlineLockTime
            {
                StartTime = t,
                EndTime = GetEndTimeForSlot(t),
                IncomingValue = DefaultIncomingValue.GetValueOrDefault(),
                ConcurrentValue = DefaultConcurrentValue.GetValueOrDefault(),
            });
        }

        // Each weekday gets its own copies of the slot objects, so editing one day's entry later
        // does not change the other days.
        WeekLocks = Enumerable.Range(1, 7).Select(d => new ResAdminOnlineLockDays
        {
            Weekday = d,
            Times = slots.Select(s => new ResAdminOnlineLockTime
            {
                StartTime = s.StartTime,
                EndTime = s.EndTime,
                IncomingValue = s.IncomingValue,
                ConcurrentValue = s.ConcurrentValue,
            }).ToList(),
        }).ToList();

        var payload = new ReqAdminOnlineLockDays(WeekLocks, DefaultConcurrentValue, DefaultIncomingValue);
        // The success toast is shown only when the save succeeds.
        var resp = await AppUtils.ApiCall(async () => await AdminApi.UpdateAdminOnlineLockDaysAsync(payload));
        // Success must be explicitly true. A null or unsuccessful response shows the server
        // message or a generic one, and WeekLocks keeps the local replacement.
        if (resp == null || resp.Success != true)
        {
            await AppUtils.ShowToast(L["Error"], resp?.ErrorMessage ?? L["Locks_SaveError"]);
            return;
        }

        await AppUtils.ShowToast(L["Saved"], L["Locks_Saved"]);
        // Reloads so the grid shows what the server stored, normalized again.
        await LoadLockDefaultsAsync();
    }

    /// <summary>
    /// Drops selected cells whose time has no row in the current view; for example (2, "09:30")
    /// goes when switching to whole hours. The weekday is not checked.
    /// </summary>
    void PruneSelectedSlots()
    {
        var validTimes = DisplayedTimes.ToHashSet();
        selectedSlots.RemoveWhere(slot => !validTimes.Contains(slot.time));
    }


    /// <summary>
    /// When every displayed cell is selected this clears all of them; otherwise it selects exactly
    /// the displayed cells, seven per row, so 13 hourly rows give 91.
    /// </summary>
    void ToggleAllSlots()
    {
        var allSlots = Enumerable
            .Range(1, 7)
            .SelectMany(day => DisplayedTimes, (day, time) => (day, time))
            .ToList();

        bool allSelected = allSlots.All(slot => selectedSlots.Contains(slot));

        if (allSelected)
        {
            // Unselect everything
            selectedSlots.Clear();
        }
        else
        {
            // Select everything
            selectedSlots.Clear();
            foreach (var slot in allSlots)
                selectedSlots.Add(slot);
        }
    }


    void ToggleSlot(int day, string time)
    {
        var key = (day, time);
        // Remove returns false when the cell was not selected, so one call handles both clearing
        // and adding.
        if (!selectedSlots.Remove(key))
            selectedSlots.Add(key);
    }

    /// <summary>
    /// Checks if the entire day column is selected.
    /// </summary>
    bool IsWholeDaySelected(int day)
    {
        // Returns true when no rows are displayed.
        foreach (var t in this.DisplayedTimes)
        {
            if (!selectedSlots.Contains((day, t)))
                return false;
        }
        return true;
    }


    /// <summary>
    /// True only when all seven weekdays hold this time.
    /// </summary>
    bool IsWholeTimeSelected(string time)
    {
        return Enumerable.Range(1, 7).All(d => selectedSlots.Contains((d, time)));
    }

    void ToggleWholeTime(string time)
    {
        // The state is read once before the loop, so the whole row flips together: a full row
        // empties, and a partly selected row becomes full.
        bool currentlyAllSelected = IsWholeTimeSelected(time);

        for (int d = 1; d <= 7; d++)
        {
            var key = (d, time);
            if (currentlyAllSelected)
                selectedSlots.Remove(key);
            else
                selectedSlots.Add(key);
        }
    }


    /// <summary>
    /// Toggles the entire day column.
    /// </summary>
    void ToggleWholeDay(int day)
    {
        // Read once before the loop, like ToggleWholeTime: a full column empties and a partly
        // selected column becomes full.
        bool allSelected = IsWholeDaySelected(day);

        foreach (var t in this.DisplayedTimes)
        {
            var key = (day, t);
            if (allSelected)
                selectedSlots.Remove(key);
            else
                selectedSlots.Add(key);
        }
    }

    /// <summary>
    /// Selects every displayed cell and opens the edit modal, so one answer sets the whole visible
    /// week.
    /// </summary>
    async Task SetAllSlotsModal()
    {
        // Force select everything
        selectedSlots.Clear();
        // The earlier Clear drops any hidden selections. The render request comes before the
        // await, so the grid shows the full selection while the modal is open.
        foreach (var time in DisplayedTimes)
            for (int day = 1; day <= 7; day++)
                selectedSlots.Add((day, time));

        // update UI so the user sees it
        StateHasChanged();

        // Open the Edit Modal
        await EditSelectedSlotsModal();
    }

    /// <summary>
    /// Falls back to today's date when the value is null or cannot be parsed.
    /// </summary>
    string FormatDateWithWeekday(string? isoDate)
    {
        DateTime date = AppUtils.ParseTxDate(isoDate) ?? DateTime.Today;
        return AppUtils.FormatDateWithWeekday(date);
    }


    /// <summary>
    /// Opens the day modal with no day, to create a new specific lock. A non-null result triggers a
    /// reload; a null result leaves the page as it is.
    /// </summary>
    async Task OpenSpecificLockModal()
    {
        var result = await this.dayModal.ShowAsync(null);
        if (result != null)
            await LoadLockDefaultsAsync();
    }

    // --- SPECIFIC DAY LOGIC ---
    async Task EditSpecific(string date, ResAdminOnlineLockTime t)
    {
        // Find the day object
        var day = SpecificLocks.First(d => d.Date == date);

        // The date must be present in SpecificLocks, since First throws when nothing matches. The
        // whole day record is passed to the modal.
        var result = await this.dayModal.ShowAsync(day);
        if (result != null)
            await LoadLockDefaultsAsync();
    }

    /// <summary>
    /// Asks the modal for values and writes them into WeekLocks for each selected cell, then saves
    /// all seven days and reloads. A null modal result changes nothing.
    /// </summary>
    async Task EditSelectedSlotsModal()
    {
        using var _ = IsLoading.Begin();

        var result = await this.editLockModal.ShowAsync();
        if (result == null) return;

        // 1. Update every selected slot
        foreach (var (day, time) in selectedSlots)
        {
            // Ensure the day object exists
            var dayRec = this.WeekLocks.FirstOrDefault(w => w.Weekday == day);
            // A weekday with no record yet gets one, so cells on days that have no locks can still
            // be set.
            if (dayRec == null)
            {
                dayRec = new() { Weekday = day, Times = [] };
                this.WeekLocks.Add(dayRec);
            }

            if (dayRec.Times == null) dayRec.Times = [];

            // Create affected-time entries
            var affectedTimes = new List<string>();

            // In the hourly view a row stands for its whole hour, so each AvailableTimes slot in
            // [start, start + 1h) is updated; with 30-minute slots, 09:00 updates 09:00 and 09:30.
            // With all times shown, only the exact slot changes.
            if (ShowAllTimes == false && time.EndsWith(":00"))
            {
                // This is a dual-width slot, so update the next :30 slot as well
                var start = TimeSpan.Parse(time);
                // An EndOfDay that does not parse makes the limit 22:00 here.
                var until = TimeSpan.TryParse(EndOfDay, out var dayEnd) ? dayEnd : TimeSpan.FromHours(22);
                var hourEnd = start.Add(TimeSpan.FromHours(1));

                var lastDisplayed = DisplayedTimes.LastOrDefault();
                // The last displayed row reaches only to the end of the day. If the slots run
                // 21:00, 21:30 and EndOfDay is 21:30, the 21:00 row covers 21:00 alone instead of
                // also taking the 21:30 entry that start + 1h would include.
                if (time == lastDisplayed)
                    hourEnd = until;

                affectedTimes.AddRange(this.AvailableTimes.Where(
                    t => TimeSpan.TryParse(t, out var ts) && ts >= start && ts < hourEnd));
            }
            else
                affectedTimes.Add(time);

            foreach (var t in affectedTimes)
            {
                // 2. Find or create Hourly Lock Entry
                var lockEntry = dayRec.Times.FirstOrDefault(x => x.StartTime == t);
                // An existing entry keeps its old value where the modal left a field null; a new
                // entry gets 0 for that field.
                if (lockEntry != null)
                {
                    // Profile update values
                    lockEntry.IncomingValue = result.IncomingValue ?? lockEntry.IncomingValue;
                    lockEntry.ConcurrentValue = result.ConcurrentValue ?? lockEntry.ConcurrentValue;
                }
                else
                {
                    // Profile insert new
                    dayRec.Times.Add(new ResAdminOnlineLockTime
                    {
                        StartTime = t,
                        EndTime = this.GetEndTimeForSlot(t),
                        IncomingValue = result.IncomingValue ?? 0,
                        ConcurrentValue = result.ConcurrentValue ?? 0
                    });
                }
            }
        }

        // Ensure exactly 7 days exist (weekdays 1..7), even if none are selected
        for (int i = 1; i <= 7; i++)
        {
            // Weekdays missing from WeekLocks are added empty, so the save carries days 1 to 7.
            if (!this.WeekLocks.Any(w => w.Weekday == i))
                this.WeekLocks.Add(new()
                {
                    Weekday = i,
                    Times = []
                });
        }

        // Sort weekdays numerically
        this.WeekLocks = this.WeekLocks.OrderBy(w => w.Weekday).ToList();

        // 3. Save
        var resp = await AppUtils.ApiCall(async () => await this.AdminApi.UpdateAdminOnlineLockDaysAsync(new ReqAdminOnlineLockDays(WeekLocks, this.DefaultConcurrentValue, this.DefaultIncomingValue)));
        // On failure the selection and the locally changed WeekLocks are kept as they are.
        if (resp == null || resp.Success != true)
        {
            await AppUtils.ShowToast(L["Error"], resp?.ErrorMessage ?? L["Locks_SaveError"]);
            return;
        }

        await AppUtils.ShowToast(L["Saved"], L["Locks_Saved"]);
        // The selection is cleared only after a successful save.
        this.selectedSlots.Clear();

        // Reloading replaces WeekLocks with the server's data, normalized again.
        await LoadLockDefaultsAsync();
    }


    /// <summary>
    /// Available Times for Dropdowns (full hours only)
    /// </summary>
    List<SelectOption<string>> AvailableTimeOptions => (AvailableTimes ?? [])
        .Where(t => t.EndsWith(":00"))
        .Select(t => new SelectOption<string>(t, t))
        .ToList();
    /// <summary>
    /// A slot ends at the next AvailableTimes entry. The last entry, or a start not in the list,
    /// ends at EndOfDay, or at 21:00 without one. With slots 08:00, 08:30, 09:00, the 08:00 slot
    /// ends at 08:30 and the 09:00 slot ends at EndOfDay.
    /// </summary>
    string GetEndTimeForSlot(string startTime)
    {
        int index = AvailableTimes.IndexOf(startTime);
        if (index < 0)
            return this.EndOfDay ?? "21:00";
        if (index >= AvailableTimes.Count - 1)
            return this.EndOfDay ?? "21:00";
        return AvailableTimes[index + 1];
    }

    // --- RENDERING ---

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each part gets its own region, so the sequence numbers, which restart at 0 in each
        // Render method, do not clash.
        builder.OpenRegion(0);
        RenderToolbar(builder);
        builder.CloseRegion();

        if (activeTab == "weekly")
        {
            builder.OpenRegion(1);
            RenderWeeklyTab(builder);
            builder.CloseRegion();
        }
        else
        {
            builder.OpenRegion(2);
            RenderSpecificTab(builder);
            builder.CloseRegion();
        }

        builder.OpenRegion(3);
        RenderModals(builder);
        builder.CloseRegion();
    }

    void RenderToolbar(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-toolbar");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "tab-menu");

        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "class", "btn tab-menu-button " + (activeTab == "weekly" ? "active" : ""));
        // An EventCallback created with this re-renders the component after the handler runs, so
        // setting activeTab is enough.
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { activeTab = "weekly"; }));
        builder.AddContent(7, L["Locks_Weekly"]);
        builder.CloseElement();

        builder.OpenElement(8, "button");
        builder.AddAttribute(9, "class", "btn tab-menu-button " + (activeTab == "specific" ? "active" : ""));
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { activeTab = "specific"; }));
        builder.AddContent(11, L["Locks_Specific"]);
        builder.CloseElement();

        builder.CloseElement();

        // The add button appears only on the specific tab; in its place, the weekly tab shows a
        // spinner while loading.
        if (activeTab == "specific")
        {
            builder.OpenComponent<TxAddButton>(12);
            builder.AddComponentParameter(13, "Text", L["Locks_NewLock"]);
            builder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create(this, OpenSpecificLockModal));
            builder.CloseComponent();
        }
        else if (IsLoading)
        {
            builder.AddMarkupContent(15, "<span class=\"spinner small\"></span>");
        }

        builder.CloseElement();
    }

    void RenderWeeklyTab(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "adm-narrow");

        // Automatic lock time
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "hFlex");
        builder.AddAttribute(4, "style", "gap:10px; align-items:flex-end;");

        builder.OpenComponent<TxSelect<string>>(5);
        builder.AddComponentParameter(6, "Label", L["Locks_AutoLock"]);
        builder.AddComponentParameter(7, "Placeholder", L["Locks_Disabled"]);
        builder.AddComponentParameter(8, "EmptyLabel", L["Locks_Disabled"]);
        builder.AddComponentParameter(9, "ShowEmptyOption", true);
        builder.AddComponentParameter(10, "Options", AvailableTimeOptions);
        builder.AddComponentParameter(11, "Value", AutoLockFromStr);
        // Picking a value only stores it; nothing is saved until the button below runs
        // SaveAutoLockFromTimeAsync.
        builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { AutoLockFromStr = value; }));
        builder.CloseComponent();

        builder.OpenElement(13, "button");
        builder.AddAttribute(14, "class", "btn btn-primary");
        builder.AddAttribute(15, "style", "height:40px;");
        // Disabled while a loading scope is open.
        builder.AddAttribute(16, "disabled", (bool)IsLoading);
        builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAutoLockFromTimeAsync));
        builder.AddMarkupContent(18, "<i class=\"mdi mdi-content-save\"></i>");
        builder.CloseElement();

        builder.OpenComponent<TxTooltipButton>(19);
        builder.AddComponentParameter(20, "Style", "height:40px;");
        builder.AddComponentParameter(21, "Text", L["Locks_AutoLock_Tooltip"]);
        builder.CloseComponent();

        builder.CloseElement();

        builder.AddMarkupContent(22, "<div class=\"divider\"></div>");

        builder.OpenElement(23, "h3");
        builder.AddContent(24, L["Locks_WeeklyGrid"]);
        builder.CloseElement();

        // Grid actions
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "hFlex");
        builder.AddAttribute(27, "style", "gap:10px; flex-wrap:wrap; align-items:center; margin-bottom: 12px;");

        builder.OpenElement(28, "button");
        builder.AddAttribute(29, "class", "btn btn-primary");
        builder.AddAttribute(30, "disabled", (bool)IsLoading);
        builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SetAllSlotsModal));
        builder.AddContent(32, L["Locks_SetAllSlots"]);
        builder.CloseElement();

        builder.OpenElement(33, "button");
        builder.AddAttribute(34, "class", "btn btn-secondary");
        // Editing needs at least one selected cell; the label shows the current count.
        builder.AddAttribute(35, "disabled", selectedSlots.Count == 0);
        builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EditSelectedSlotsModal));
        builder.AddContent(37, L["Locks_EditSelected"]);
        builder.AddContent(38, " (");
        builder.AddContent(39, selectedSlots.Count);
        builder.AddContent(40, ")");
        builder.CloseElement();

        builder.OpenComponent<TxCheckbox>(41);
        builder.AddComponentParameter(42, "Label", L["Locks_ShowAllSlots"]);
        builder.AddComponentParameter(43, "Value", ShowAllTimes);
        // Goes through the ShowAllTimes setter, which prunes selections that are now hidden.
        builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => { ShowAllTimes = value; }));
        builder.CloseComponent();

        builder.CloseElement();

        builder.CloseElement();

        // Weekly grid
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "lock-grid-horizontal");

        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "header-row");

        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "corner-cell");
        // The corner cell toggles the whole displayed grid through ToggleAllSlots.
        builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleAllSlots));
        builder.CloseElement();

        for (int weekday = 1; weekday <= 7; weekday++)
        {
            // Copied into a local so each click handler captures its own weekday, because a for
            // loop variable is shared across iterations.
            int day = weekday;
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "style", "text-align:center");
            builder.AddAttribute(54, "class", "lock-label " + (IsWholeDaySelected(day) ? "selected" : ""));
            builder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleWholeDay(day)));
            builder.AddContent(56, AppUtils.GetWeekdayShort(day));
            builder.CloseElement();
        }

        builder.CloseElement();

        // One row per displayed time; the foreach variable gives each handler its own time value.
        foreach (var time in DisplayedTimes)
        {
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "lock-row");

            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "style", "width:49px;");
            builder.AddAttribute(61, "class", "lock-label " + (IsWholeTimeSelected(time) ? "selected" : ""));
            builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleWholeTime(time)));
            builder.AddContent(63, time);
            builder.CloseElement();

            for (int weekday = 1; weekday <= 7; weekday++)
            {
                int day = weekday;
                // A weekday with a null Times list is treated as having no locks.
                var weekLock = WeekLocks.FirstOrDefault(w => w.Weekday == day);
                // CoversTime matches an entry whose [start, end) contains the row time. After
                // normalization, the 09:00 row in the hourly view shows the 09:00 entry, even when
                // the 09:30 entry has different values.
                var lockTime = weekLock == null
                    ? null
                    : weekLock.Times?.FirstOrDefault(x => CoversTime(x, time));

                var cellState = lockTime != null ? "filled" : "";
                // Selection overrides the filled look, so a selected cell's class is only
                // "selected"; its values are still shown.
                if (selectedSlots.Contains((day, time)))
                    cellState = "selected";

                builder.OpenElement(64, "div");
                builder.AddAttribute(65, "title", AppUtils.GetWeekdayShort(day) + " " + time);
                builder.AddAttribute(66, "class", "lock-cell " + cellState);
                builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleSlot(day, time)));
                if (lockTime != null)
                    builder.AddContent(68, $"{lockTime.IncomingValue}/{lockTime.ConcurrentValue}");
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// The start is inclusive and the end exclusive, so an entry from 09:00 to 09:30 covers 09:00
    /// but not 09:30.
    /// </summary>
    static bool CoversTime(ResAdminOnlineLockTime lockTime, string time)
    {
        return TimeSpan.Parse(lockTime.StartTime) <= TimeSpan.Parse(time)
            && TimeSpan.Parse(time) < TimeSpan.Parse(lockTime.EndTime);
    }

    void RenderSpecificTab(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "info-box");
        builder.AddMarkupContent(2, "<i class=\"mdi mdi-information-outline\"></i>");

        builder.OpenElement(3, "div");
        builder.OpenElement(4, "strong");
        builder.AddContent(5, L["Locks_Specific"]);
        builder.AddContent(6, ":");
        builder.CloseElement();
        builder.AddMarkupContent(7, "<br>");
        builder.AddContent(8, L["Locks_Specific_Info1"]);
        builder.AddMarkupContent(9, "<br>");
        builder.AddContent(10, L["Locks_Specific_Info2"]);
        builder.AddMarkupContent(11, "<br>");
        builder.AddContent(12, L["Locks_Specific_Info3"]);
        builder.CloseElement();

        builder.CloseElement();

        // With no specific dates, an empty-state message replaces the table.
        if (SpecificLocks?.Any() == true)
        {
            builder.OpenElement(13, "table");

            builder.OpenElement(14, "thead");
            builder.OpenElement(15, "tr");

            builder.OpenElement(16, "th");
            builder.AddContent(17, L["Date"]);
            builder.CloseElement();

            builder.OpenElement(18, "th");
            builder.AddContent(19, L["Start"]);
            builder.CloseElement();

            builder.OpenElement(20, "th");
            builder.AddContent(21, L["End"]);
            builder.CloseElement();

            builder.OpenElement(22, "th");
            builder.AddAttribute(23, "class", "hide-mobile");
            builder.AddContent(24, L["Locks_Incoming"]);
            builder.CloseElement();

            builder.OpenElement(25, "th");
            builder.AddAttribute(26, "class", "hide-mobile");
            builder.AddContent(27, L["Locks_Concurrent"]);
            builder.CloseElement();

            builder.AddMarkupContent(28, "<th></th>");

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(29, "tbody");

            foreach (var day in SpecificLocks)
            {
                bool firstRow = true;
                // Times are sorted by parsed start, and the date cell is filled only in a day's
                // first row, so each date's rows sit under a single date.
                foreach (var t in day.Times.OrderBy(tt => TimeSpan.Parse(tt.StartTime)))
                {
                    builder.OpenElement(30, "tr");
                    // Clicking any row of a date opens that whole date in the day modal.
                    builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditSpecific(day.Date, t)));

                    builder.OpenElement(32, "td");
                    if (firstRow)
                        builder.AddContent(33, FormatDateWithWeekday(day.Date));
                    builder.CloseElement();

                    builder.OpenElement(34, "td");
                    builder.AddContent(35, t.StartTime);
                    builder.CloseElement();

                    builder.OpenElement(36, "td");
                    builder.AddContent(37, t.EndTime);
                    builder.CloseElement();

                    builder.OpenElement(38, "td");
                    builder.AddAttribute(39, "class", "hide-mobile");
                    builder.AddContent(40, t.IncomingValue);
                    builder.CloseElement();

                    builder.OpenElement(41, "td");
                    builder.AddAttribute(42, "class", "hide-mobile");
                    builder.AddContent(43, t.ConcurrentValue);
                    builder.CloseElement();

                    builder.AddMarkupContent(44, "<td class=\"td-icons\"><i class=\"mdi mdi-chevron-right\"></i></td>");

                    builder.CloseElement();
                    firstRow = false;
                }
            }

            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "page-empty");
            builder.AddMarkupContent(47, "<i class=\"mdi mdi-calendar-lock-outline\"></i>");
            builder.OpenElement(48, "p");
            builder.AddContent(49, L["Locks_NoSpecific"]);
            builder.CloseElement();
            builder.CloseElement();
        }
    }

    void RenderModals(RenderTreeBuilder builder)
    {
        // The modals are rendered into the section named "modal-root" instead of inside the page
        // markup. The captures store the instances that the ShowAsync calls use.
        builder.OpenComponent<SectionContent>(0);
        builder.AddComponentParameter(1, "SectionName", "modal-root");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(modalBuilder =>
        {
            modalBuilder.OpenComponent<AdmEditLockModal>(3);
            modalBuilder.AddComponentReferenceCapture(4, value => editLockModal = (AdmEditLockModal)value);
            modalBuilder.CloseComponent();

            modalBuilder.OpenComponent<AdmEditLockDayModal>(5);
            modalBuilder.AddComponentReferenceCapture(6, value => dayModal = (AdmEditLockDayModal)value);
            modalBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
