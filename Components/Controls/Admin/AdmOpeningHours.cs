/*
 * An admin Blazor component for editing the regular opening-hour periods and the special-day
 * times. OnInitializedAsync loads time slots, durations, timeline bounds and both lists from
 * AdminApi before it creates the .NET reference that the JavaScript timeline calls back into.
 * Regular periods are sorted by FromDate and chosen through the 1-based selectedIndex. Their times
 * are copied into EditableEntries, and special-day times into SpecialEditableEntries keyed by
 * date. The _jsInitialized flags tie the JavaScript TimelineDrag lifecycle to renders, tab
 * switches and view switches. Switching periods, switching tabs or leaving with edits raises a
 * save/discard/cancel dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

#pragma warning disable CS0618

namespace ValreFen.Components.Controls.Admin;

public partial class AdmOpeningHours : ComponentBase, IAsyncDisposable
{

    #region UI state

    private bool IncludePast { get; set; }

    /// <summary>
    /// Assigning a different month count starts a preview reload without awaiting it, so the setter
    /// returns before the data arrives. Assigning the current value does nothing.
    /// </summary>
    private int _previewMonths
    {
        get => _previewMonthsValue;
        set
        {
            if (_previewMonthsValue != value)
            {
                _previewMonthsValue = value;
                LoadPreviewDataAsync();
            }
        }
    }

    #endregion
    #region public data

    /// <summary>
    /// True while either tab holds edits that were not saved. Regular edits and special-day edits
    /// are tracked by separate flags.
    /// </summary>
    public bool HasUnsavedChanges => _hasUnsavedChanges || _hasUnsavedSpecialChanges;

    /// <summary>
    /// Returns whether the caller may navigate away. With no edits it returns true at once. YES
    /// saves whichever side has edits and returns true, NO discards and returns true, and CANCEL or
    /// any other answer returns false.
    /// </summary>
    public async Task<bool> ConfirmLeaveAsync()
    {
        if (!HasUnsavedChanges) return true;
        var result = await AppUtils.TxDialogInternal.ShowYesNoCancel(
            L["SaveChanges"], L["UnsavedChangesConfirm"], L["Save"], L["Discard"], L["Cancel"], "");
        if (result == TxDialog.Option.YES)
        {
            if (_hasUnsavedChanges) await SaveSelectedOpeningHoursAsyncInternal();
            if (_hasUnsavedSpecialChanges) await SaveAllSpecialEntriesAsyncInternal();
            return true;
        }
        return result == TxDialog.Option.NO;
    }

    #endregion
    #region opening hours periods

    // Perioden nach Von-Datum sortiert
    private List<ResAdminGeneralReservationTime> OrderedOpeningHours =>
        reservationTimes.OrderBy(w => w.FromDate).ToList();

    // Aktuell gewählte Periode (selectedIndex ist 1-basiert)
    private ResAdminGeneralReservationTime SelectedOpeningHours =>
        OrderedOpeningHours.ElementAtOrDefault(selectedIndex - 1);

    #endregion
    #region Events / LifeCycle

    protected override async Task OnInitializedAsync()
    {
        // The load monitor is built first because LoadTimes opens a loading scope on it.
        IsLoading = new LoadMonitor(StateHasChanged);
        AvailableTimes = await AppUtils.GetTimeSlotsAsync(false);
        AvailableDurations = GenerateDurations();
        await LoadTimelineConfig();
        await LoadTimes();

        // The reference is created last, and OnAfterRenderAsync skips timeline setup while it is
        // null, so JavaScript is never initialised before data is loaded.
        _dotNetRef = DotNetObjectReference.Create(this);
    }

    /// <summary>
    /// Each container is initialised only while its flag is false, so repeated renders do not
    /// re-init. Clearing a flag, as DisposeTimelineJs, LoadEditableEntries and SelectOpeningHours
    /// do, makes the next render in the graphical view initialise again.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Timeline JS initialisieren (nur bei Grafisch-Ansicht)
        if (_dotNetRef != null && subView == "grafisch")
        {
            try
            {
                if (activeTab == "regular" && SelectedOpeningHours != null && !_jsInitialized)
                {
                    await JS.InvokeVoidAsync("TimelineDrag.init", _containerId, _dotNetRef,
                        TimelineStartHour, TimelineEndHour);
                    _jsInitialized = true;
                    Console.WriteLine($"Timeline JS initialized for regular: {_containerId}");
                }
                else if (activeTab == "special" && specialReservationTimes.Any() && !_jsSpecialInitialized)
                {
                    await JS.InvokeVoidAsync("TimelineDrag.init", _specialContainerId, _dotNetRef,
                        TimelineStartHour, TimelineEndHour);
                    _jsSpecialInitialized = true;
                    Console.WriteLine($"Timeline JS initialized for special: {_specialContainerId}");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Timeline JS init error: {ex.Message}");
            }
        }

        // Neu hinzugefügten Sondertag sichtbar scrollen und kurz hervorheben
        if (!string.IsNullOrEmpty(_newlyAddedSpecialDate))
        {
            // The pending date is cleared before the await, so the scroll runs once even if
            // another render happens meanwhile. The element id uses the same yyyy-MM-dd key as the
            // special-day dictionary.
            var targetDate = _newlyAddedSpecialDate;
            _newlyAddedSpecialDate = null;
            try
            {
                await JS.InvokeVoidAsync("TxUiHelper.scrollToIdInstant", $"special-row-{targetDate}", "center");
            }
            catch
            {
                // Scroll ist nicht kritisch, z. B. bei schneller Navigation oder fehlendem Element.
            }
        }
    }

    #endregion
    #region timeline config

    /// <summary>
    /// Reads the visible hour range and builds the hour labels. Minutes of ShowFrom/ShowTo are
    /// dropped. If either value fails to parse, the current bound is kept.
    /// </summary>
    async Task LoadTimelineConfig()
    {
        var defaults = await AppUtils.GetTimeDefaultsAsync(false);
        if (defaults != null)
        {
            if (TimeOnly.TryParse(defaults.ShowFrom, out var from))
                TimelineStartHour = from.Hour;
            // A ShowTo of midnight is read as the end of the day (24) rather than hour 0, so the
            // range does not collapse.
            if (TimeOnly.TryParse(defaults.ShowTo, out var to))
                TimelineEndHour = to.Hour == 0 ? 24 : to.Hour;
        }
        // Labels step by two hours from the start, and the end hour is appended if the step
        // skipped it. For example, start 9 and end 22 gives 9, 11, …, 21, then 22.
        var hours = new List<int>();
        for (int h = TimelineStartHour; h <= TimelineEndHour; h += 2)
            hours.Add(h);
        if (!hours.Contains(TimelineEndHour))
            hours.Add(TimelineEndHour);
        TimelineHours = hours.ToArray();
    }

    #endregion
    #region tab and view switching

    // Tab & Unteransicht Umschaltung mit JS-Lifecycle
    async Task SwitchTab(string newTab)
    {
        // Selecting the tab that is already active does nothing, so no dialog and no JS teardown
        // happen.
        if (activeTab == newTab) return;

        // Unsaved changes prüfen
        if ((activeTab == "regular" && _hasUnsavedChanges) || (activeTab == "special" && _hasUnsavedSpecialChanges))
        {
            var result = await AppUtils.TxDialogInternal.ShowYesNoCancel(
                L["SaveChanges"], L["UnsavedChangesConfirm"], L["Save"], L["Discard"], L["Cancel"], "");
            if (result == TxDialog.Option.YES)
            {
                if (activeTab == "regular") await SaveSelectedOpeningHoursAsyncInternal();
                else if (activeTab == "special") await SaveAllSpecialEntriesAsyncInternal();
            }
            else if (result == TxDialog.Option.CANCEL)
            {
                return;
            }
            else if (result == TxDialog.Option.NO && activeTab == "regular")
            {
                // Discarding on the regular tab rebuilds the entries from the loaded period, which
                // drops the local edits.
                LoadEditableEntries();
            }
        }

        // The timeline is torn down before the tab changes, so the next render in the new tab
        // initialises its own container.
        await DisposeTimelineJs();
        activeTab = newTab;
        // Entering the regular tab always selects the first period and reloads its editable
        // entries.
        if (newTab == "regular") { selectedIndex = 1; LoadEditableEntries(); }
        else if (newTab == "preview") { await LoadPreviewDataAsync(); }
    }

    async Task SwitchSubView(string newView)
    {
        if (subView == newView) return;
        // Only leaving the graphical view needs teardown, because the other view has no JS
        // timeline attached.
        if (subView == "grafisch") await DisposeTimelineJs();
        subView = newView;
    }

    async Task DisposeTimelineJs() 
    {
        // Dispose errors are ignored, and both flags are reset in any case, so the next render
        // always re-initialises.
        try
        {
            if (_jsInitialized) await JS.InvokeVoidAsync("TimelineDrag.dispose", _containerId);
            if (_jsSpecialInitialized) await JS.InvokeVoidAsync("TimelineDrag.dispose", _specialContainerId);
        }
        catch { }
        _jsInitialized = false;
        _jsSpecialInitialized = false;
    }

    #endregion
    #region load from rest

    /// <summary>
    /// Fetches general and special times, with past entries included when IncludePast is set. A
    /// null result becomes an empty list. Pass false to keep the editable entries, as the past
    /// toggle does when it restores the selection itself.
    /// </summary>
    async Task LoadTimes(bool loadEditableEntries = true)
    {
        using (IsLoading.Begin())
        {
            try
            {
                var api = new AdminApi();
                if (IncludePast)
                {
                    var generalTimes = await AppUtils.ApiCall(() => api.GetAdminGeneralReservationTimesAsync(true));
                    reservationTimes = generalTimes ?? new List<ResAdminGeneralReservationTime>();

                    var specials = await AppUtils.ApiCall(() => api.GetAdminSpecialReservationTimesAsync(true));
                    specialReservationTimes = specials ?? new List<ResAdminSpecialReservationTime>();
                }
                else
                {
                    var generalTimes = await AppUtils.ApiCall(() => api.GetAdminGeneralReservationTimesAsync());
                    reservationTimes = generalTimes ?? new List<ResAdminGeneralReservationTime>();

                    var specials = await AppUtils.ApiCall(() => api.GetAdminSpecialReservationTimesAsync());
                    specialReservationTimes = specials ?? new List<ResAdminSpecialReservationTime>();
                }

                // If the list shrank, the 1-based index is clamped to the last period. It falls
                // back to 1 for an empty list, where SelectedOpeningHours is then null.
                if (selectedIndex > reservationTimes.Count)
                {
                    selectedIndex = Math.Max(1, reservationTimes.Count);
                }

                if (loadEditableEntries)
                {
                    LoadEditableEntries();
                    LoadSpecialEditableEntries();
                }
            }
            catch (Exception ex)
            {
                // On any failure a toast is shown and both lists are emptied, so the view never
                // shows a partial load.
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
                reservationTimes = new List<ResAdminGeneralReservationTime>();
                specialReservationTimes = new List<ResAdminSpecialReservationTime>();
            }
        }
    }

    #endregion
    #region editable entries

    // ✅ Methode zum Laden der editierbaren Einträge
    void LoadEditableEntries()
    {
        // Resets editing state for the newly selected period. Clearing _jsInitialized makes the
        // timeline re-initialise with the new entries.
        _entryKeys.Clear();
        _editingEntry = null;
        _hasUnsavedChanges = false;
        _jsInitialized = false;
        if (SelectedOpeningHours?.Times != null)
        {
            // The entries are new request objects with the fields copied over, so edits change
            // only these until they are saved.
            EditableEntries = SelectedOpeningHours.Times
                .Select(t => new ReqAdminReservationTime
                {
                    Weekday = t.Weekday,
                    StartTime = t.StartTime,
                    EndTime = t.EndTime,
                    CloseTime = t.CloseTime,
                    MaxDuration = t.MaxDuration,
                })
                .ToList();
            return;
        }
        EditableEntries = new List<ReqAdminReservationTime>();
    }

    /// <summary>
    /// Rebuilds the per-date editable lists from the loaded special days. If two specials share a
    /// date, the later one overwrites the earlier.
    /// </summary>
    void LoadSpecialEditableEntries()
    {
        _specialEntryKeys.Clear();
        SpecialEditableEntries.Clear();
        _hasUnsavedSpecialChanges = false;
        foreach (var special in specialReservationTimes)
        {
            SpecialEditableEntries[special.Date] = special.Times.Select(t => new ReqAdminReservationTime
            {
                Weekday = t.Weekday,
                StartTime = t.StartTime,
                EndTime = t.EndTime,
                CloseTime = t.CloseTime,
                MaxDuration = t.MaxDuration,
            }).ToList();
        }
    }

    /// <summary>
    /// Returns a new list sorted by StartTime string, or an empty one for an unknown date. Adding
    /// to the result does not persist, but its items are the stored objects, so removing an item
    /// from the stored list by reference works.
    /// </summary>
    List<ReqAdminReservationTime> GetSpecialEntries(ResAdminSpecialReservationTime special)
    {
        if (SpecialEditableEntries.TryGetValue(special.Date, out var entries))
            return entries.OrderBy(e => e.StartTime).ToList();
        return [];
    }

    #endregion
    #region opening hours selection

    /// <summary>
    /// Dispatches selector values. Negative values are actions (-1 toggle past, -2 wizard, -3 enter
    /// delete mode, -4 cancel delete, -5 confirm delete). Positive values are 1-based indices into
    /// OrderedOpeningHours, meaning a delete toggle in delete mode and a period switch otherwise.
    /// </summary>
    async Task SelectOpeningHours(int index)
    {
        if (index == -1) // Past Dropdown Toggle
        {
            // Save which period is currently selected so the same period stays active after reload
            var currentFromDate = SelectedOpeningHours?.FromDate;

            IncludePast = !IncludePast;
            // Don't reset selectedIndex - let LoadTimes handle it
            await LoadTimes(false);

            // If the previously selected period still exists in the new list, restore selection
            if (currentFromDate != null)
            {
                // The selection is re-found by FromDate because showing or hiding past periods
                // shifts the positions. If the period is gone, the index stays as LoadTimes
                // clamped it.
                var newIndex = OrderedOpeningHours.FindIndex(oh => oh.FromDate == currentFromDate);
                if (newIndex >= 0)
                {
                    selectedIndex = newIndex + 1;
                }
            }

            LoadEditableEntries();
            LoadSpecialEditableEntries();
            StateHasChanged();
            return;
        }
        if (index == -2) // New Wizard
        {
            await ShowNewOpeningHoursWizard();
            return;
        }
        if (index == -3) // Delete selected
        {
            _periodsToDelete.Clear();
            _isDeleteMode = true;
            return;
        }
        if (index == -4) // Cancel delete
        {
            _isDeleteMode = false;
            _periodsToDelete.Clear();
            return;
        }
        if (index == -5) // Confirm delete
        {
            if (_periodsToDelete.Any())
                await ConfirmDeleteSelectedPeriods();
            return;
        }

        // Toggle period in delete mode (index is 1-based)
        if (_isDeleteMode && index > 0)
        {
            // Periods marked for deletion are keyed by FromDate, not by index, so the marks stay
            // valid if the order changes.
            var sortedPeriods = OrderedOpeningHours;
            if (index - 1 < sortedPeriods.Count)
            {
                var period = sortedPeriods[index - 1];
                var key = period.FromDate;
                if (_periodsToDelete.Contains(key))
                    _periodsToDelete.Remove(key);
                else
                    _periodsToDelete.Add(key);
            }
            return;
        }

        // Re-selecting the current period returns before the dialog, so edits are kept.
        if (selectedIndex == index)
            return;

        // Unsaved-Changes-Prüfung
        if (_hasUnsavedChanges)
        {
            var result = await AppUtils.TxDialogInternal.ShowYesNoCancel(
                L["SaveChanges"], L["UnsavedChangesConfirm"], L["Save"], L["Discard"], L["Cancel"], "");
            if (result == TxDialog.Option.YES)
                await SaveSelectedOpeningHoursAsyncInternal();
            else if (result == TxDialog.Option.CANCEL)
                return;
        }

        // Discard (NO) needs no explicit reset here, because LoadEditableEntries below rebuilds
        // the entries from the new period.
        _jsInitialized = false;
        selectedIndex = index;
        LoadEditableEntries();
    }

    /// <summary>
    /// Formatiert den Datumsbereich einer Öffnungszeitenperiode für die Anzeige im Bereichswähler.
    /// Beispiel: "01.01.24 - 31.12.24"
    /// </summary>
    string FormatOpeningHoursRange(ResAdminGeneralReservationTime oh, int index)
    {
        // A date that cannot be parsed is shown as today. The index argument is 0-based into
        // OrderedOpeningHours.
        var fromDate = AppUtils.ParseTxDate(oh.FromDate) ?? DateTime.Today;
        // Das Enddatum ist der Tag vor dem Beginn der nächsten Periode (falls vorhanden)
        var nextPeriod = OrderedOpeningHours.ElementAtOrDefault(index + 1);
        if (nextPeriod != null)
        {
            var nextFrom = AppUtils.ParseTxDate(nextPeriod.FromDate) ?? DateTime.Today;
            // For example, if the next period starts on the 1st of a month, this period is shown
            // as ending on the last day of the month before.
            var toDate = nextFrom.AddDays(-1);
            return $"{FormatShortDate(fromDate)} - {FormatShortDate(toDate)}";
        }
        // Letzte Periode: nur Von-Datum + offen
        return $"{FormatShortDate(fromDate)} - ...";
    }

    /// <summary>
    /// Formatiert ein DateTime als kurzes TX-Datum (dd.MM.yy).
    /// </summary>
    string FormatShortDate(DateTime date)
    {
        return date.ToString("dd.MM.yy");
    }

    // Generiert Optionen für den Bereichswähler mit Aktions-Einträgen
    List<SelectOption<int>> GetPeriodOptions()
    {
        // Option values are the 1-based period positions or negative action codes that
        // SelectOpeningHours understands.
        var options = new List<SelectOption<int>>();

        // In delete mode the list holds only period checkboxes, Cancel (-4) and Delete (-5).
        // Delete shows the count and gets a disabled class when nothing is marked.
        if (_isDeleteMode)
        {
            // Delete mode: checkbox icons + selection state
            var sortedPeriods = OrderedOpeningHours;
            for (int i = 0; i < sortedPeriods.Count; i++)
            {
                var period = sortedPeriods[i];
                var isSelectedForDelete = _periodsToDelete.Contains(period.FromDate);
                var deleteIcon = isSelectedForDelete ? "mdi-checkbox-marked" : "mdi-checkbox-blank-outline";
                options.Add(new SelectOption<int>(i + 1, FormatOpeningHoursRange(period, i))
                {
                    Icon = deleteIcon,
                    IsAction = true,
                    CssClass = isSelectedForDelete ? "delete-selected" : "delete-checkbox",
                });
            }

            options.Add(new SelectOption<int>(-4, L["Cancel"])
            {
                IsAction = true,
                CssClass = "action-item",
            });

            var deleteLabel = _periodsToDelete.Count > 0
                ? $"{L["Delete"]} ({_periodsToDelete.Count})"
                : L["Delete"];
            options.Add(new SelectOption<int>(-5, deleteLabel)
            {
                CssClass = _periodsToDelete.Count > 0 ? "delete-item" : "delete-item disabled",
                Icon = "mdi-delete",
            });
            return options;
        }

        // Vergangen Toggle
        var pastToggleLabel = IncludePast ? L["OpeningHours_HidePast"] : L["OpeningHours_ShowPast"];
        options.Add(new SelectOption<int>(-1, pastToggleLabel)
        {
            IsAction = true,
        });

        // Periods mit vergangen/aktuell-Markierung für CSS-Styling
        var today = DateTime.Today;
        var sortedList = OrderedOpeningHours;
        for (int i = 0; i < sortedList.Count; i++)
        {
            var oh = sortedList[i];
            var fromDate = AppUtils.ParseTxDate(oh.FromDate) ?? DateTime.Today;

            // Determine the end date: day before the next period's start, or open-ended for the last one
            var nextOh = sortedList.ElementAtOrDefault(i + 1);
            bool isPast;
            if (nextOh != null)
            {
                // A next start that cannot be parsed becomes MaxValue, so the period counts as
                // current.
                var nextFrom = AppUtils.ParseTxDate(nextOh.FromDate) ?? DateTime.MaxValue;
                isPast = nextFrom <= today; // end = nextFrom - 1, so period.end = nextFrom - 1 < today means period is past
            }
            else
            {
                isPast = false; // last period is always open-ended, never "past" (it's current if before today)
            }
            options.Add(new SelectOption<int>(i + 1, FormatOpeningHoursRange(oh, i)) { Description = isPast ? "past" : "current" });

        }

        // Sort: past periods first, then current, then future — no visual separators needed
        if (IncludePast)
        {
            // The toggle stays first. Past and non-past options are regrouped with Where, which
            // keeps each group in FromDate order.
            var hideAction = options[0];
            var pastItems = options.Skip(1).Where(o => o.Description == "past").ToList();
            var currentItems = options.Skip(1).Where(o => o.Description != "past").ToList();
            options = new List<SelectOption<int>> { hideAction };
            options.AddRange(pastItems);
            options.AddRange(currentItems);
        }

        // Löschen-Option (only if more than 1 period)
        if (reservationTimes.Count > 1)
        {
            // Offered only when there are at least two periods, so the delete action never appears
            // with a single period.
            options.Add(new SelectOption<int>(-3, L["OpeningHours_DeletePeriods"])
            {
                CssClass = "delete-item",
                IsAction = true,
            });
        }

        return options;
    }

    #endregion
    #region regular

    /// <summary>
    /// Proposes a two-hour slot for the weekday that starts at the timeline start and skips past
    /// existing entries. Only entries with both times set are considered, in StartTime order.
    /// </summary>
    void AddEntry(int weekday)
    {
        if (SelectedOpeningHours == null)
            return;

        var existingDayEntries = EditableEntries
            .Where(e => e.Weekday == weekday
                && !string.IsNullOrEmpty(e.StartTime)
                && !string.IsNullOrEmpty(e.EndTime))
            .OrderBy(e => e.StartTime)
            .ToList();

        int defaultStartMinutes = TimelineStartHour * 60;
        int defaultDurationMinutes = 2 * 60;
        int cleanupBufferMinutes = 30;

        foreach (var entry in existingDayEntries)
        {
            if (!TimeSpan.TryParse(entry.StartTime, out var start)
                || !TimeSpan.TryParse(entry.EndTime, out var end))
                continue;

            // When a close time parses, the occupied span ends 30 minutes after it instead of at
            // EndTime. For example, 10:00–12:00 with close 13:00 occupies up to 13:30 (810
            // minutes).
            int entryEndMinutes = (int)end.TotalMinutes;
            if (!string.IsNullOrEmpty(entry.CloseTime)
                && TimeSpan.TryParse(entry.CloseTime, out var close))
            {
                entryEndMinutes = (int)close.TotalMinutes + cleanupBufferMinutes;
            }

            // A clash moves the proposal to the end of that entry. With start hour 10 (600) and
            // that entry, 600 < 810 and 720 > 600, so the start becomes 810. Later entries are
            // checked against the moved start.
            bool overlaps = defaultStartMinutes < entryEndMinutes
                && defaultStartMinutes + defaultDurationMinutes > start.TotalMinutes;

            if (overlaps)
            {
                defaultStartMinutes = entryEndMinutes;
            }
        }

        // Rounds up to the next quarter hour: 812 becomes (826/15)·15 = 825, while 810 stays 810.
        // The previous example therefore proposes 13:30–15:30.
        defaultStartMinutes = ((defaultStartMinutes + 14) / 15) * 15;
        int defaultEndMinutes = defaultStartMinutes + defaultDurationMinutes;

        // If the proposed slot runs past the timeline end, or 23:00 as "24:00" is no time of day,
        // it is pulled back to end there. Start is clamped to the timeline start, so on a short
        // timeline the new entry can be under two hours and may overlap existing entries.
        var maxEndMinutes = Math.Min(TimelineEndHour, 23) * 60;
        if (defaultEndMinutes > maxEndMinutes)
        {
            defaultEndMinutes = maxEndMinutes;
            defaultStartMinutes = Math.Max(TimelineStartHour * 60, defaultEndMinutes - defaultDurationMinutes);
        }

        // Formatted as HH:mm with two-digit fields, for example 825 minutes gives 13:45.
        var defaultStart = $"{defaultStartMinutes / 60:D2}:{defaultStartMinutes % 60:D2}";
        var defaultEnd = $"{defaultEndMinutes / 60:D2}:{defaultEndMinutes % 60:D2}";

        var newEntry = new ReqAdminReservationTime
        {
            Weekday = weekday,
            StartTime = defaultStart,
            EndTime = defaultEnd,
            CloseTime = DefaultCloseTime,
            MaxDuration = DefaultMaxDuration,
        };

        EditableEntries.Add(newEntry);
        // The new entry becomes the one being edited, and the add-button highlight is switched
        // off.
        _editingEntry = newEntry;
        _hasUnsavedChanges = true;
        _highlightAddButtons = false;
    }

    void RemoveEntry(ReqAdminReservationTime entry)
    {
        // The entry is also dropped from _entryKeys so its key does not outlive it. If it was
        // being edited, the editing state is cleared.
        EditableEntries.Remove(entry);
        _entryKeys.Remove(entry);
        if (_editingEntry == entry)
            _editingEntry = null;
        _hasUnsavedChanges = true;
    }

    private async Task OnModalSaved(bool saved)
    {
        // A saved modal triggers a full reload, which also rebuilds both editable sets and drops
        // local edits.
        if (saved)
            await LoadTimes();
    }

    // ✅ OnChange Event für Startzeit
    void OnStartChanged(ReqAdminReservationTime e, string v)
    {
        // Changing the start can invalidate the end. If the current end is not among the ends that
        // GetEndTimes allows for the new start, both end and close are cleared, because the close
        // depends on the end.
        e.StartTime = v;
        // 1. Erlaubte Endzeiten basierend auf neuer StartTime berechnen
        var validEndTimes = OpeningHoursTimeValidator.GetEndTimes(v, AvailableTimes);

        // 2. Prüfen ob aktuelle EndTime in neuer Liste erlaubt ist
        bool currentEndTimeIsValid = validEndTimes.Contains(e.EndTime);

        // 3. Ungültige Werte zurücksetzen
        if (!currentEndTimeIsValid)
        {
            e.EndTime = e.CloseTime = "";
        }
        _hasUnsavedChanges = true;
    }

    // ✅ OnChange Event für Endzeit
    void OnEndChanged(ReqAdminReservationTime e, string v)
    {
        // Only the close time depends on the end. It is cleared when it is not among the times
        // that GetCloseTimes returns for the new end.
        e.EndTime = v;
        // 1. Erlaubte Schliesszeiten (beim Gehen) berechnen
        var validOpenTimes = OpeningHoursTimeValidator.GetCloseTimes(v, AvailableTimes);

        // 2. Prüfen ob aktuelle CloseTime in neuer Liste erlaubt ist
        bool currentEndTimeIsValid = validOpenTimes.Contains(e.CloseTime);

        // 3. Ungültige Werte zurücksetzen
        if (!currentEndTimeIsValid)
        {
            e.CloseTime = "";
        }
        _hasUnsavedChanges = true;
    }

    /// <summary>
    /// Close time and duration are stored as given, with no dependent field to re-check.
    /// </summary>
    void OnCloseChanged(ReqAdminReservationTime e, string v)
    {
        e.CloseTime = v;
        _hasUnsavedChanges = true;
    }

    void OnDurationChanged(ReqAdminReservationTime e, string v)
    {
        e.MaxDuration = v;
        _hasUnsavedChanges = true;
    }

    #endregion
    #region special

    void AddSpecialEntry(ResAdminSpecialReservationTime special)
    {
        // Creates the date's list if needed, then appends a blank entry for the user to fill in.
        // The blank entry has Weekday 1 and empty times.
        if (!SpecialEditableEntries.ContainsKey(special.Date))
        {
            SpecialEditableEntries[special.Date] = new List<ReqAdminReservationTime>();
        }
        SpecialEditableEntries[special.Date].Add(new ReqAdminReservationTime
        {
            Weekday = 1,
            StartTime = "",
            EndTime = "",
            CloseTime = "",
            MaxDuration = ""
        });
        TriggerSpecialAutoSave(special.Date);
    }

    void RemoveSpecialEntry(ResAdminSpecialReservationTime special, ReqAdminReservationTime entry)
    {
        // Removal works by reference against the stored list, so an entry taken from
        // GetSpecialEntries is found. For an unknown date nothing happens and no auto-save is
        // triggered.
        if (SpecialEditableEntries.TryGetValue(special.Date, out var entries))
        {
            entries.Remove(entry);
            TriggerSpecialAutoSave(special.Date);
        }
    }

    void OnNewSpecialDateConfirmed(DateTime date)
    {
        // The picker closes first, so a rejected date still closes it.
        _isAddingSpecialDay = false;
        // Verhindere Daten in der Vergangenheit
        if (date.Date < DateTime.Today)
            return;
        // The yyyy-MM-dd string is the dictionary key, the duplicate check and the scroll target
        // id. A date that already exists is ignored without any message.
        var txDate = date.ToString("yyyy-MM-dd");
        if (specialReservationTimes.Any(s => s.Date == txDate))
            return;
        // The new day exists only locally, with no times on the loaded object. It is marked
        // unsaved and given one default 12:00–15:00 entry.
        var newSpecial = new ResAdminSpecialReservationTime { Date = txDate, Times = new List<ResAdminReservationTime>() };
        specialReservationTimes.Add(newSpecial);
        SpecialEditableEntries[txDate] = new List<ReqAdminReservationTime> {
            new ReqAdminReservationTime { StartTime = "12:00", EndTime = "15:00", CloseTime = DefaultCloseTime, MaxDuration = DefaultMaxDuration }
        };
        _hasUnsavedSpecialChanges = true;
        // OnAfterRenderAsync picks this up after the re-render to scroll the new row into view.
        _newlyAddedSpecialDate = txDate;
        StateHasChanged();
    }

    void OnSpecialStartChanged(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
    {
        // Uses the same dependency rules as the regular tab: a new start can clear end and close,
        // and a new end can clear close. Every special-day edit then passes its date to
        // TriggerSpecialAutoSave.
        e.StartTime = v;
        var validEndTimes = OpeningHoursTimeValidator.GetEndTimes(v, AvailableTimes);
        if (!validEndTimes.Contains(e.EndTime))
            e.EndTime = e.CloseTime = "";

        TriggerSpecialAutoSave(special.Date);
    }

    void OnSpecialEndChanged(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
    {
        e.EndTime = v;
        var validOpenTimes = OpeningHoursTimeValidator.GetCloseTimes(v, AvailableTimes);
        if (!validOpenTimes.Contains(e.CloseTime))
            e.CloseTime = "";

        TriggerSpecialAutoSave(special.Date);
    }

    void OnSpecialCloseChanged(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
    {
        e.CloseTime = v;
        TriggerSpecialAutoSave(special.Date);
    }

    void OnSpecialDurationChanged(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
    {
        e.MaxDuration = v;
        TriggerSpecialAutoSave(special.Date);
    }

    #endregion
}
