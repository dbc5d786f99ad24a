/*
 * Renders a calendar popup that picks one day or a from/to range, and reports the choice through
 * callbacks. Every change of the shown date goes through TrySetSelectedDate. That method checks
 * the date against the allowed bounds and, when the shown month changes, reloads holidays and
 * per-day occupancy before re-rendering. Holidays per year and the total seat count are kept in
 * static caches shared by all instances, so only the first picker to need them calls the API.
 * BuildRenderTree reads SelectedDate, the range fields and the loaded dictionaries on each render
 * to draw a six-week grid.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;
using ValreFen.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValreFen.Utils;

namespace ValreFen.Components.Controls;

public class TxDatePicker : ComponentBase
{
    // ========== Parameters ==========
    [Parameter] public DateTime InitialDate { get; set; } = DateTime.Today;
    /// <summary>
    /// Raised with the chosen day in single-date mode, either straight from a day click or from a
    /// double click or the check button.
    /// </summary>
    [Parameter] public EventCallback<DateTime> OnDateSelected { get; set; }
    /// <summary>
    /// Raised by the close button and by a click on the overlay behind the popup.
    /// </summary>
    [Parameter] public EventCallback OnCancel { get; set; }
    
    /// <summary>
    /// Room utilization
    /// </summary>
    [Parameter] public bool ShowRoomUtilization { get; set; }

    /// <summary>
    /// First allowed date – falls back to 2020-01-01 if not set
    /// </summary>
    [Parameter] public DateTime? MinDate { get; set; }

    /// <summary>
    /// Last allowed date – falls back to 2040-12-31 if not set
    /// </summary>
    [Parameter] public DateTime? MaxDate { get; set; }

    /// <summary>
    /// Activates date range selection instead single-date selection 
    /// </summary>
    [Parameter] public bool RangeMode { get; set; }
    
    /// <summary>
    /// Read only once, in OnInitializedAsync, when RangeMode is on; later changes to these
    /// parameters do not move the range.
    /// </summary>
    [Parameter] public DateTime? InitialRangeStart { get; set; }
    [Parameter] public DateTime? InitialRangeEnd { get; set; }

    /// <summary>
    /// Event when a date range was selected
    /// </summary>
    [Parameter] public EventCallback<(DateTime? Start, DateTime? End)> OnRangeSelected { get; set; }

    /// <summary>
    /// Localization lookups go through this indexer for weekday names, labels and toast text.
    /// </summary>
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    /// <summary>
    /// Resolved minDate with fallback 2020-01-01 if not set
    /// </summary>
    private DateTime minDate => MinDate ?? new DateTime(2020, 1, 01);

    /// <summary>
    /// Resolved maxDate with fallback 2040-12-31 if not set
    /// </summary>
    private DateTime maxDate => MaxDate ?? new DateTime(2040, 12, 31);

    // ========== State ==========
    private DateTime SelectedDate;
    private bool IsLoading { get; set; }
    /// <summary>
    /// Day-level data handed to RoomUtilizationTable; it stays null until a day is loaded and is
    /// set to an empty model when room utilization is turned off.
    /// </summary>
    private ObveVik.Model.ResStatisticsRoomUtilization? RoomUtilization { get; set; }
    /// <summary>
    /// Occupancy % per day for the currently displayed month – loaded via Guestdata API
    /// </summary>
    private Dictionary<DateTime, double> restaurantUtilization => monthUtilizationData;
    /// <summary>
    /// Replaced wholesale by LoadMonthUtilization, and only while the selected month still matches
    /// the month that was requested, so a late response cannot overwrite the grid of another month.
    /// </summary>
    private Dictionary<DateTime, double> monthUtilizationData = new();
    
    /// <summary>
    /// Holidays für das aktuell angezeigte Jahr (lazy geladen)
    /// </summary>
    private Dictionary<DateTime, string> holidays => GetCurrentYearHolidays();
    /// <summary>
    /// Static and keyed by year, so a year's holidays are computed once and reused by every picker
    /// instance for the life of the process.
    /// </summary>
    private static Dictionary<int, Dictionary<DateTime, string>> holidaysCache = new();
    
    /// <summary>
    /// Static. Null means not yet fetched. A fetched value of 0, including a failed summary call,
    /// stays cached and turns off occupancy loading until ClearCache resets it.
    /// </summary>
    private static int? cachedSeatsTotal = null;
    /// <summary>
    /// Month names come from DateTime.ToString("MMMM"), so they follow the culture in effect when
    /// the component is constructed. The year part of the date is only a placeholder for
    /// formatting.
    /// </summary>
    private List<SelectOption<int>> monthOptions = Enumerable.Range(1, 12)
        .Select(m => new SelectOption<int> { Value = m, Label = new DateTime(1, m, 1).ToString("MMMM") })
        .ToList();
    /// <summary>
    /// Filled in OnInitializedAsync, because the bounds depend on parameters that are not yet set
    /// when fields are initialized.
    /// </summary>
    private List<SelectOption<int>> yearOptions = new();

    // Range-specific state
    private DateTime? RangeStart;
    private DateTime? RangeEnd;
    /// <summary>
    /// Decides whether the next range click sets the start (false) or the end (true). The From/To
    /// fields also use it to choose which one is marked active.
    /// </summary>
    private bool IsSelectingEnd = false; // true = currently selecting end date

    /// <summary>
    /// Monday comes first here, which matches the leading-day offset computed in GetDaysInMonth.
    /// </summary>
    private string[] DaysOfWeek => new[] { L["Day_Mon"], L["Day_Tue"], L["Day_Wed"], L["Day_Thu"], L["Day_Fri"], L["Day_Sat"], L["Day_Sun"] };
    
    /// <summary>
    /// Sets up the year list and the initial selection, then loads holidays, occupancy and, when
    /// enabled, the day details for the starting date.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // Lists every year from the lower to the upper bound, both included; with the default
        // bounds that is 2020 to 2040, so 21 entries.
        yearOptions = Enumerable.Range(minDate.Year, maxDate.Year - minDate.Year + 1)
       .Select(y => new SelectOption<int> { Value = y, Label = y.ToString() })
       .ToList();
        
        if (RangeMode)
        {
            RangeStart = InitialRangeStart;
            RangeEnd = InitialRangeEnd;
            // A start without an end resumes by picking the end. Any other combination begins with
            // the start.
            IsSelectingEnd = RangeStart.HasValue && !RangeEnd.HasValue;
            // The grid opens on the start date, or on the end date if there is no start, or on
            // InitialDate.
            SelectedDate = RangeStart ?? RangeEnd ?? InitialDate;
        }
        else
        {
            SelectedDate = InitialDate;
        }


        // Holidays come first so the first full render can mark them. The occupancy call returns
        // early unless ShowRoomUtilization is on.
        await LoadHolidaysIfNeeded(SelectedDate.Year);
        await LoadMonthUtilization(SelectedDate);
        if (ShowRoomUtilization)
            await LoadDayRoomUtilization(SelectedDate);
        StateHasChanged();
    }
    
    /// <summary>
    /// Gibt die Holidays für das aktuelle Jahr zurück.
    /// </summary>
    private Dictionary<DateTime, string> GetCurrentYearHolidays()
    {
        // Looks only at the selected date's year, so leading or trailing grid days from the
        // neighbouring year are checked against this year's table. An empty dictionary is returned
        // when the year has not been loaded.
        return holidaysCache.TryGetValue(SelectedDate.Year, out var h) ? h : new Dictionary<DateTime, string>();
    }

    /// <summary>
    /// Lädt Holidays für ein Jahr, falls nicht im Cache.
    /// </summary>
    private async Task LoadHolidaysIfNeeded(int year)
    {
        // Later calls for a cached year return without fetching the country code.
        if (holidaysCache.ContainsKey(year)) return;
        
        // The country code selects which holiday set HolidayHelper builds for the year.
        var countryCode = await AppUtils.GetCountryCodeAsync();
        holidaysCache[year] = HolidayHelper.GetHolidayWithNames(year, countryCode);
    }

    /// <summary>
    /// Loads the occupancy per day from the Guestdata API into monthUtilizationData
    /// </summary>
    private async Task LoadMonthUtilization(DateTime month)
    {
        if (ShowRoomUtilization)
        {
            // The requested range runs from the first to the last day of the month, whatever day
            // of the month was passed in.
            var firstOfMonth = new DateTime(month.Year, month.Month, 1);

            // Gesamtkapazität holen (einmalig, gecacht)
            if (cachedSeatsTotal == null)
            {
                // The summary is requested only while the static seat total is null, so the first
                // caller pays for it and later months reuse it.
                var summaryResult = await AppUtils.ApiCall(async () =>
                    await new ObveVik.Api.StatisticsApi().SummaryAsync());
                // A null result or a null SeatsTotal is stored as 0, and the check below then
                // skips loading.
                cachedSeatsTotal = summaryResult?.SeatsTotal ?? 0;
            }

            // A non-positive total would make the percentage meaningless, so the existing month
            // data is kept unchanged.
            if (cachedSeatsTotal <= 0) return;

            var startOfMonthStr = AppUtils.FormatTxDate(firstOfMonth);
            string endOfMonthStr = AppUtils.FormatTxDate(month.EndOfMonth());

            // Guestdata für Monat abrufen
            var guestData = await AppUtils.ApiCall(async () =>
                await new ObveVik.Api.StatisticsApi().GuestdataAsync(startOfMonthStr, endOfMonthStr));

            var monthData = new Dictionary<DateTime, double>();
            if (guestData != null)
            {
                // Each item becomes a percentage of capacity. For example, 45 people with 60 seats
                // gives 45*100/60 = 75.
                guestData.Items?.ForEach(data =>
                {
                    // A date that cannot be parsed is stored under DateTime.MinValue, and no grid
                    // cell has that key.
                    var date = AppUtils.ParseTxDate(data.Date) ?? DateTime.MinValue;
                    monthData[date] = ((data.PeopleTotal ?? 0d) * 100) / cachedSeatsTotal.Value;
                });
            }

            // The API awaits leave time for the user to move to another month. This check drops
            // results that no longer match the displayed month.
            if (SelectedDate.Year == month.Year && SelectedDate.Month == month.Month)
                monthUtilizationData = monthData;
        }
    }

    /// <summary>
    /// Loads reservation details for a single day via the API
    /// </summary>
    private async Task LoadDayRoomUtilization(DateTime day)
    {
        // With the table off, an empty model is set so RoomUtilizationTable never receives stale
        // data.
        if (!ShowRoomUtilization)
        {
            RoomUtilization = new ObveVik.Model.ResStatisticsRoomUtilization();
            return;
        }

        // The day is sent as a yyyy-MM-dd string, and any time part of the value is removed first
        // by .Date.
        RoomUtilization = await AppUtils.ApiCall(async () =>
            await new ObveVik.Api.StatisticsApi().RoomUtilizationAsync(day.Date.ToString("yyyy-MM-dd")));
    }
    
    /// <summary>
    /// Forces re-fetching of the seats-total cache on next use.
    /// Must be called when a new restaurant context is entered to avoid stale data.
    /// </summary>
    public static void ClearCache()
    {
        // Only the seat total is reset. Cached holidays and the current month data are left as
        // they are.
        cachedSeatsTotal = null;
    }



    /// <summary>
    /// Maps a percentage to a bar style class: below 40 is low, 40 up to below 70 is medium, and 70
    /// or more is high.
    /// </summary>
    private string CalculateOccupancyClass(double occupancy)
    {
        if (occupancy < 40) return "low";
        if (occupancy < 70) return "medium";
        return "high";
    }
    
    private async Task GoToToday()
    {
        await TrySetSelectedDate(DateTime.Today);
    }

    /// <summary>
    /// AddMonths clamps the day to the target month's length, so March 31 moves to the last day of
    /// February.
    /// </summary>
    private async Task GoToPreviousMonth() => await TrySetSelectedDate(SelectedDate.AddMonths(-1));

    private async Task GoToNextMonth() => await TrySetSelectedDate(SelectedDate.AddMonths(+1));

    /// <summary>
    /// Year and month picks jump to day 1 of the chosen month, so the day of the current selection
    /// is never carried over.
    /// </summary>
    private async Task YearSelectionChanged(int newYear)
    {
        await TrySetSelectedDate(new DateTime(newYear, SelectedDate.Month, 1));
    }

    private async Task MonthSelectionChanged(int newMonth)
    {
        await TrySetSelectedDate(new DateTime(SelectedDate.Year, newMonth, 1));
    }
    

    private async Task<bool> TrySetSelectedDate(DateTime newDate, bool loadDayDetails = false)
    {
        // Both bounds are inclusive and compared as full DateTime values. A date outside them only
        // shows an info toast with the allowed span, and the selection stays as it was.
        if (newDate < minDate || newDate > maxDate)
        {
            await AppUtils.ShowToast(L["DatePicker_DateOutOfRange"], $"{minDate:dd.MM.yyyy} - {maxDate:dd.MM.yyyy}", AppUtils.ToastType.Info);
            return false;
        }

        // Despite its name, this is true when either the year or the month differs, which is what
        // triggers the month-based reloads below.
        var yearChanged = SelectedDate.Year != newDate.Year || SelectedDate.Month != newDate.Date.Month;
        SelectedDate = newDate;

        if (yearChanged)
        {
            await LoadHolidaysIfNeeded(newDate.Year);
            await LoadMonthUtilization(newDate);
        }
        
        // && binds tighter than ||, so day details load on an explicit request, or when the month
        // changed and the room table is shown.
        if (loadDayDetails || yearChanged && ShowRoomUtilization)
        {
            await LoadDayRoomUtilization(newDate);
        }

        StateHasChanged();
        return true;
    }

    /// <summary>
    /// In single mode with room utilization shown, a click only selects the day and loads its
    /// table; the choice is confirmed by a double click or the check button. Without the table, a
    /// successful click confirms at once.
    /// </summary>
    private async Task OnDayClick(DateTime Date)
    {
        if (RangeMode)
            await HandleRangeDayClick(Date);
        else
        {
            if (await TrySetSelectedDate(Date, ShowRoomUtilization) && !ShowRoomUtilization)
                await ConfirmDate(Date);
        }
    }

    /// <summary>
    /// Handles day-click logic for range mode.
    /// 
    /// Flow:
    ///   1) Calendar opens -> IsSelectingEnd = false
    ///   2) User clicks "From" -> SetSelectingMode(false) explicitly
    ///   3) User clicks a date -> sets RangeStart
    ///      -> IsSelectingEnd is still false at this point
    ///      -> so "From" automatically gets underlined
    ///      -> after click, SetSelectingMode(true) is called
    ///      -> IsSelectingEnd = true -> "To" gets underlined
    ///   4) User clicks "To" -> SetSelectingMode(true)
    ///   5) User clicks a date -> IsSelectingEnd is true
    ///      -> so this click sets/finalizes RangeEnd
    /// </summary>
    private async Task HandleRangeDayClick(DateTime date)
    {
        // Out-of-range clicks leave the range untouched and are passed on only so that
        // TrySetSelectedDate shows its toast.
        if (date < minDate || date > maxDate)
        {
            await TrySetSelectedDate(date);
            return;
        }

        // Start phase. With no end yet, the next click picks the end. A new start after the
        // existing end clears that end. A start on or before an existing end keeps the end and
        // stays in start mode.
        if (!IsSelectingEnd)
        {
            RangeStart = date;

            // Since IsSelectingEnd is still false at this exact moment,
            // "From" should be underlined here.
            // After this click, SetSelectingMode(true) is called,
            // which makes "To" underlined instead.
            if (!RangeEnd.HasValue)
                IsSelectingEnd = true;
            else if (RangeEnd.HasValue && date > RangeEnd.Value)
            {
                // A start later than the end would invert the range, so the end is dropped and
                // must be picked again.
                RangeEnd = null;
                IsSelectingEnd = true;
            }
        }
        else
        {
            // End phase. A date before the start makes the old start the end. For example, with
            // start on the 10th, clicking the 4th gives 4th to 10th.
            if (RangeStart.HasValue && date < RangeStart.Value)
            {
                // Clicked a date before RangeStart -> swap them
                RangeEnd = RangeStart;
                RangeStart = date;
            }
            else
            {
                // When the user chose "To" before any start was set, this stores an end with no
                // start.
                RangeEnd = date;
                // keep IsSelectingEnd = true so a later edit can still happen
            }
        }

        // Moves the grid to the clicked date and reloads month data if the month changed; day
        // details are not loaded in range mode.
        await TrySetSelectedDate(date, loadDayDetails: false);
    }

    /// <summary>Manually switches between start/end date editing modes</summary>
    private void SetSelectingMode(bool selectingEnd)
    {
        // Called from the From/To buttons. It only changes which end the next day click edits and
        // does not touch the stored dates.
        IsSelectingEnd = selectingEnd;
    }

    private async Task ConfirmDate(DateTime? date = null)
    {
        // In range mode the date argument is ignored and the current pair is sent, where either
        // end may be null.
        if (RangeMode)
            await OnRangeSelected.InvokeAsync((RangeStart, RangeEnd));
        else
            await OnDateSelected.InvokeAsync(date ?? SelectedDate);
    }

    private async Task Cancel() => await OnCancel.InvokeAsync();

    // Touch/swipe support
    private double touchStartX;

    /// <summary>
    /// Only the horizontal start position is kept. The swipe is judged on pointer up.
    /// </summary>
    private void HandlePointerDown(PointerEventArgs e) => touchStartX = e.ClientX;

    private async Task HandlePointerUp(PointerEventArgs e)
    {
        var dx = e.ClientX - touchStartX;
        
        // Moves under 50 pixels count as ordinary clicks, so tapping a day does not change the
        // month.
        if (Math.Abs(dx) > 50)
        {
            // Dragging to the right shows the previous month, and dragging to the left shows the
            // next one.
            if (dx > 0)
                await GoToPreviousMonth();
            else
                await GoToNextMonth();
        }

        await Task.CompletedTask;
    }

    private string GetDayClasses(DateTime Date, bool IsSelectedMonth)
    {
        // Builds the space-separated CSS class list for one grid cell. Several classes can apply
        // at once, for example a past holiday that is also the range start.
        var classes = new List<string> { "datepicker-day" };

        if (!IsSelectedMonth)
            classes.Add("datepicker-day-disabled");

        // Keys are midnight dates, so this matches the grid dates, which have no time part.
        if (holidays.ContainsKey(Date))
            classes.Add("datepicker-holiday");

        // Compared with today's midnight, so today itself is not marked as past.
        if (Date < DateTime.Today)
            classes.Add("datepicker-past-day");

        if (RangeMode)
        {
            // Range markers compare against .Date, so a time part on the range values does not
            // affect the match.
            if (RangeStart.HasValue && Date == RangeStart.Value.Date)
                classes.Add("datepicker-range-start");
            if (RangeEnd.HasValue && Date == RangeEnd.Value.Date)
                classes.Add("datepicker-range-end");
            if (RangeStart.HasValue && RangeEnd.HasValue &&
                Date > RangeStart.Value.Date && Date < RangeEnd.Value.Date)
                classes.Add("datepicker-range-middle");
            // Marks a start that is still waiting for its end. It appears together with
            // datepicker-range-start on the same cell.
            if (RangeStart.HasValue && !RangeEnd.HasValue && Date == RangeStart.Value.Date)
                classes.Add("datepicker-range-selecting");
        }
        else if (Date == SelectedDate)
            classes.Add("datepicker-day-selected");

        return string.Join(" ", classes);
    }


    /// <summary>
    /// Always yields 42 cells, six rows of seven, starting on a Monday. The tuple flag tells
    /// whether a cell belongs to the shown month.
    /// </summary>
    private IEnumerable<(DateTime Date, bool IsCurrentMonth)> GetDaysInMonth()
    {
        var firstDayOfMonth = new DateTime(SelectedDate.Year, SelectedDate.Month, 1);
        // The number of leading days is ((int)DayOfWeek + 6) % 7, which turns Sunday=0 into 6 and
        // Monday into 0. A 31-day month starting on a Sunday gives 6 leading, 31 current and
        // 42-6-31 = 5 trailing cells.
        var daysInMonth = DateTime.DaysInMonth(SelectedDate.Year, SelectedDate.Month);

        // Previous month days (fill first week)
        var firstWeekDays = Enumerable.Range(1, ((int)firstDayOfMonth.DayOfWeek + 6) % 7)
            .Select(offset => (Date: firstDayOfMonth.AddDays(-offset), IsSelectedMonth: false))
            .Reverse();

        // Current month days
        var currentMonthDays = Enumerable.Range(1, daysInMonth)
            .Select(day => (Date: new DateTime(SelectedDate.Year, SelectedDate.Month, day), IsSelectedMonth: true));

        // Next month days (fill last week)
        var lastWeekDays = Enumerable.Range(1, 42 - firstWeekDays.Count() - daysInMonth)
            .Select(day => (Date: firstDayOfMonth.AddMonths(1).AddDays(day - 1), IsSelectedMonth: false));

        // The leading days were generated going backwards and reversed, so the sequence runs in
        // date order.
        return firstWeekDays.Concat(currentMonthDays).Concat(lastWeekDays);
    }

    // ========== Rendering ==========
    private const string ScopeAttribute = "b-dwri926qy6";

    /// <summary>
    /// Builds the modal by hand. The header holds the month arrows and selectors, then come the
    /// grid, the optional From/To fields, the footer buttons, the optional room table and a
    /// separate overlay. Sequence numbers are fixed per call site so the renderer can match frames
    /// between renders, and they repeat inside loops.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tx-datepicker-modal popdown");
        // Each element gets this empty-valued attribute so the component's isolated stylesheet
        // selectors apply to it.
        builder.AddAttribute(2, ScopeAttribute);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "style", "flex:1");
        builder.AddAttribute(5, ScopeAttribute);

        // Header with month navigation and month/year selection
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "datepicker-header");
        builder.AddAttribute(8, ScopeAttribute);

        builder.OpenElement(9, "button");
        builder.AddAttribute(10, "class", "btn btn-secondary");
        builder.AddAttribute(11, "type", "button");
        builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToPreviousMonth));
        builder.AddAttribute(13, ScopeAttribute);
        builder.AddMarkupContent(14, "<i class=\"fa-solid fa-arrow-left\" " + ScopeAttribute + "></i>");
        builder.CloseElement();
        builder.AddMarkupContent(15, "\r\n\r\n            ");

        // The selects show the month and year of SelectedDate. A change goes through
        // TrySetSelectedDate, which can refuse it, so the shown value can snap back to the current
        // selection.
        builder.OpenComponent<TxSelect<int>>(16);
        builder.AddComponentParameter(17, "ButtonStyle", "margin:0");
        builder.AddComponentParameter(18, "Options", (IEnumerable<SelectOption<int>>)monthOptions);
        builder.AddComponentParameter(19, "Value", SelectedDate.Month);
        builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<int>(this, MonthSelectionChanged));
        builder.CloseComponent();
        builder.AddMarkupContent(21, "\r\n            ");

        builder.OpenComponent<TxSelect<int>>(22);
        builder.AddComponentParameter(23, "ButtonStyle", "margin:0");
        builder.AddComponentParameter(24, "Options", (IEnumerable<SelectOption<int>>)yearOptions);
        builder.AddComponentParameter(25, "Value", SelectedDate.Year);
        builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<int>(this, YearSelectionChanged));
        builder.CloseComponent();
        builder.AddMarkupContent(27, "\r\n\r\n            ");

        builder.OpenElement(28, "button");
        builder.AddAttribute(29, "class", "btn btn-secondary");
        builder.AddAttribute(30, "type", "button");
        builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToNextMonth));
        builder.AddAttribute(32, ScopeAttribute);
        builder.AddMarkupContent(33, "<i class=\"fa-solid fa-arrow-right\" " + ScopeAttribute + "></i>");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(34, "\r\n\r\n        <div class=\"divider\" " + ScopeAttribute + "></div>\r\n\r\n        \r\n        ");

        // Calendar grid
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "datepicker-grid");
        // Pointer handlers sit on the whole grid, so a swipe can start on any cell or header.
        builder.AddAttribute(37, "onpointerdown", EventCallback.Factory.Create<PointerEventArgs>(this, HandlePointerDown));
        builder.AddAttribute(38, "onpointerup", EventCallback.Factory.Create<PointerEventArgs>(this, HandlePointerUp));
        builder.AddAttribute(39, ScopeAttribute);

        // The seven weekday headers come first, so the 42 day cells fill six rows beneath them.
        foreach (var dayName in DaysOfWeek)
        {
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "datepicker-day-header");
            builder.AddAttribute(42, ScopeAttribute);
            builder.AddContent(43, dayName);
            builder.CloseElement();
        }

        // GetDaysInMonth is called on each render, so the grid always follows the current
        // SelectedDate.
        foreach (var day in GetDaysInMonth())
        {
            // Used as the cell tooltip. Days that are not holidays get an empty title.
            var holidayName = holidays.TryGetValue(day.Date, out var name) ? name : string.Empty;

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", GetDayClasses(day.Date, day.IsCurrentMonth));
            // The foreach variable is new on each pass, so each handler captures its own cell
            // date.
            builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDayClick(day.Date)));
            // A double click confirms directly without changing the selection, and dates outside
            // the bounds do nothing. In range mode ConfirmDate sends the stored range instead of
            // this date.
            builder.AddAttribute(47, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => day.Date < minDate || day.Date > maxDate ? Task.CompletedTask : ConfirmDate(day.Date)));
            builder.AddAttribute(48, "title", holidayName);
            builder.AddAttribute(49, ScopeAttribute);
            builder.AddContent(50, day.Date.Day);

            // A bar is drawn only for days found in the loaded month data, so adjacent-month cells
            // and days without data have none.
            if (restaurantUtilization.ContainsKey(day.Date))
            {
                var utilization = restaurantUtilization[day.Date];
                // The bar width is clamped to 0–100 and rounded up. For example, 33.2 becomes 34%,
                // and an overbooked 120 becomes 100%. The colour class still uses the unclamped
                // value.
                var width = (int)Math.Ceiling(Math.Clamp(utilization, 0d, 100d));

                builder.OpenElement(51, "span");
                builder.AddAttribute(52, "class", "datepicker-utilization");
                builder.AddAttribute(53, ScopeAttribute);
                builder.OpenElement(54, "span");
                builder.AddAttribute(55, "class", "utilization-bar " + CalculateOccupancyClass(utilization));
                builder.AddAttribute(56, "style", "width:" + width + "%");
                builder.AddAttribute(57, ScopeAttribute);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.CloseElement();

        // Range selection: "From" / "To" fields
        if (RangeMode)
        {
            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "datepicker-range-info");
            builder.AddAttribute(60, ScopeAttribute);
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "range-buttons");
            builder.AddAttribute(63, ScopeAttribute);

            builder.OpenElement(64, "div");
            // "From" is active whenever the start is being edited, including in the initial state
            // with nothing selected.
            builder.AddAttribute(65, "class", "range-field " + (!IsSelectingEnd ? "active" : ""));
            builder.AddAttribute(66, ScopeAttribute);
            builder.OpenElement(67, "label");
            builder.AddAttribute(68, ScopeAttribute);
            builder.AddContent(69, L["From"]);
            builder.CloseElement();
            builder.AddMarkupContent(70, "\r\n                        ");
            builder.OpenElement(71, "button");
            builder.AddAttribute(72, "type", "button");
            builder.AddAttribute(73, "class", "btn range-date-btn");
            // These buttons only switch editing mode. The chosen dates change only when a day cell
            // is clicked.
            builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetSelectingMode(false)));
            builder.AddAttribute(75, ScopeAttribute);
            // Shows the formatted start date if one is set, otherwise a localized "Select..."
            // placeholder.
            if (RangeStart.HasValue)
            {
                builder.AddContent(76, AppUtils.FormatUserDate(RangeStart.Value));
            }
            else
            {
                builder.OpenElement(77, "span");
                builder.AddAttribute(78, "class", "range-placeholder");
                builder.AddAttribute(79, ScopeAttribute);
                builder.AddContent(80, L["Select"]);
                builder.AddContent(81, "...");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(82, "\r\n\r\n                    ");

            builder.OpenElement(83, "div");
            // "To" is active while IsSelectingEnd is true, which stays the case after an end has
            // been picked.
            builder.AddAttribute(84, "class", "range-field " + (IsSelectingEnd ? "active" : ""));
            builder.AddAttribute(85, ScopeAttribute);
            builder.OpenElement(86, "label");
            builder.AddAttribute(87, ScopeAttribute);
            builder.AddContent(88, L["To"]);
            builder.CloseElement();
            builder.AddMarkupContent(89, "\r\n                        ");
            builder.OpenElement(90, "button");
            builder.AddAttribute(91, "type", "button");
            builder.AddAttribute(92, "class", "btn range-date-btn");
            builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetSelectingMode(true)));
            builder.AddAttribute(94, ScopeAttribute);
            if (RangeEnd.HasValue)
            {
                builder.AddContent(95, AppUtils.FormatUserDate(RangeEnd.Value));
            }
            else
            {
                builder.OpenElement(96, "span");
                builder.AddAttribute(97, "class", "range-placeholder");
                builder.AddAttribute(98, ScopeAttribute);
                builder.AddContent(99, L["Select"]);
                builder.AddContent(100, "...");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        // Footer buttons
        builder.OpenElement(101, "div");
        builder.AddAttribute(102, "style", "display:flex; gap:10px; padding:10px; align-items:center;");
        builder.AddAttribute(103, ScopeAttribute);

        builder.OpenElement(104, "button");
        builder.AddAttribute(105, "class", "btn btn-secondary");
        builder.AddAttribute(106, "type", "button");
        builder.AddAttribute(107, "title", L["Today"]);
        builder.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToToday));
        builder.AddAttribute(109, ScopeAttribute);
        builder.AddContent(110, L["Today"]);
        builder.CloseElement();
        builder.AddMarkupContent(111, "\r\n            <div style=\"flex:1;\" " + ScopeAttribute + "></div>\r\n            ");

        builder.OpenElement(112, "button");
        builder.AddAttribute(113, "class", "btn btn-secondary");
        builder.AddAttribute(114, "type", "button");
        builder.AddAttribute(115, "title", L["Cancel"]);
        builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(117, ScopeAttribute);
        builder.AddMarkupContent(118, "<i class=\"fa-solid fa-close\" " + ScopeAttribute + "></i>");
        builder.CloseElement();
        builder.AddMarkupContent(119, "\r\n            ");

        builder.OpenElement(120, "button");
        builder.AddAttribute(121, "class", "btn btn-primary");
        builder.AddAttribute(122, "type", "button");
        // In single mode the currently selected day is sent; in range mode ConfirmDate sends the
        // stored range instead.
        builder.AddAttribute(123, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDate(SelectedDate)));
        // The tooltip text changes by mode. In single mode it includes the formatted selected date
        // through a localized format string.
        builder.AddAttribute(124, "title", RangeMode
            ? L["DatePicker_ConfirmRange"]
            : string.Format(L["DatePicker_GoToDate"], AppUtils.FormatUserDate(SelectedDate)));
        builder.AddAttribute(125, ScopeAttribute);
        builder.AddMarkupContent(126, "<i class=\"fa-solid fa-check\" " + ScopeAttribute + "></i>");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        // The room table sits inside the modal, beside the calendar column, and gets the selected
        // date and the last loaded day data.
        if (ShowRoomUtilization)
        {
            builder.OpenComponent<RoomUtilizationTable>(127);
            builder.AddComponentParameter(128, "SelectedDate", SelectedDate);
            builder.AddComponentParameter(129, "RoomUtilization", RoomUtilization);
            builder.AddComponentParameter(130, "IsLoading", IsLoading);
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.AddMarkupContent(131, "\r\n\r\n");

        // The overlay is rendered as a sibling after the modal, and a click on it cancels just
        // like the close button.
        builder.OpenElement(132, "div");
        builder.AddAttribute(133, "class", "modal-overlay active");
        builder.AddAttribute(134, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(135, ScopeAttribute);
        builder.CloseElement();
    }
}
