/*
 * Lets the user pick a date window and then a set of individual days inside it, either by clicking
 * days in a Monday-first calendar grid or by applying a weekday pattern that repeats every N weeks
 * or months. The range input feeds OnRangeChanged, which updates StartDate and EndDate, removes
 * selected days outside the new window and rebuilds the holiday map and the week rows that
 * rendering reads. SelectedDays is changed in place by the toggles but replaced by ApplyPattern,
 * and every change to it is reported through SelectedDaysChanged. Everything below the range input
 * appears only while EndDate has a value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using ValreFen.Components.Services;
using ValreFen.Helper;

namespace ValreFen.Components.Controls;

public class SeriesDateSelector : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;

    // Eingabedaten

    [Parameter]
    public DateTime StartDate { get; set; } = DateTime.Today;

    /// <summary>
    /// Raised from OnRangeChanged only when the range input supplies a start date.
    /// </summary>
    [Parameter]
    public EventCallback<DateTime> StartDateChanged { get; set; }

    [Parameter]
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Raised only when the new range has an end; clearing the end sets EndDate to null locally
    /// without a notification.
    /// </summary>
    [Parameter]
    public EventCallback<DateTime> EndDateChanged { get; set; }

    /// <summary>
    /// Toggles and pruning change this set in place, while ApplyPattern swaps in a new instance;
    /// both paths then raise SelectedDaysChanged. Entries are compared as DateTime values, so a
    /// stored date must be at midnight to match the calendar cells, which are built from
    /// StartDate.Date.
    /// </summary>
    [Parameter]
    public HashSet<DateTime> SelectedDays { get; set; } = new();

    [Parameter]
    public EventCallback<HashSet<DateTime>> SelectedDaysChanged { get; set; }

    // Feiertagsdaten

    private Dictionary<DateTime, string> holidays = new();
    /// <summary>
    /// Country code handed to HolidayHelper for each year in the window; nothing in this class
    /// changes it.
    /// </summary>
    private string countryCode = "AT";

    // Wochenmuster

    private HashSet<DayOfWeek> selectedWeekdays = new();
    /// <summary>
    /// Empty means every week; otherwise holds an IntervalOptions value in the form type-N, which
    /// GetIntervalValue splits.
    /// </summary>
    private string selectedInterval = "";

    // Kalenderdaten

    private List<List<DateTime?>> calendarWeeks = new();

    /// <summary>
    /// The weekday buttons, calendar and summary are emitted only while EndDate has a value;
    /// otherwise a hint asks for a date range.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "series-selector");

        // Datumsfenster
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "series-header");
        builder.OpenComponent<TxDateRangeInput>(4);
        builder.AddComponentParameter(5, "Label", L["Series_DateRange"]);
        builder.AddComponentParameter(6, "StartDate", (DateTime?)StartDate);
        builder.AddComponentParameter(7, "EndDate", EndDate);
        // Passing today as the minimum keeps the range input from offering past dates.
        builder.AddComponentParameter(8, "MinDate", (DateTime?)DateTime.Today);
        builder.AddComponentParameter(9, "OnRangeChanged", EventCallback.Factory.Create<(DateTime? From, DateTime? To)>(this, OnRangeChanged));
        builder.AddComponentParameter(10, "Class", "series-daterange");
        builder.CloseComponent();
        builder.CloseElement();

        if (EndDate.HasValue)
        {
            // Wochenmuster
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "series-weekdays");
            foreach (var weekday in WeekdayLabels)
            {
                var isSelected = selectedWeekdays.Contains(weekday.Day);
                builder.OpenElement(13, "button");
                builder.AddAttribute(14, "type", "button");
                builder.AddAttribute(15, "class", "btn weekday-btn " + (isSelected ? "selected" : ""));
                builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleWeekday(weekday.Day)));
                builder.AddContent(17, weekday.Label);
                builder.CloseElement();
            }

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "weekday-actions");
            builder.OpenComponent<TxSelect<string>>(20);
            builder.AddComponentParameter(21, "Options", (IEnumerable<SelectOption<string>>)IntervalOptions);
            builder.AddComponentParameter(22, "ShowEmptyOption", true);
            builder.AddComponentParameter(23, "EmptyLabel", L["Series_EveryWeek"]);
            builder.AddComponentParameter(24, "Class", "interval-select");
            builder.AddComponentParameter(25, "Value", selectedInterval);
            // Choosing an interval only stores it; nothing is recomputed until the apply button
            // runs ApplyPattern.
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { selectedInterval = value; }));
            builder.CloseComponent();

            builder.OpenElement(27, "button");
            builder.AddAttribute(28, "type", "button");
            builder.AddAttribute(29, "class", "btn btn-primary apply-btn");
            builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ApplyPattern));
            // The button stays disabled until at least one pattern weekday is chosen, which
            // matches the early return in ApplyPattern.
            builder.AddAttribute(31, "disabled", selectedWeekdays.Count == 0);
            builder.AddAttribute(32, "title", L["Series_ApplyPattern"]);
            builder.AddMarkupContent(33, "<i class=\"mdi mdi-check\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Kalender
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "series-calendar");

            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "calendar-header");
            foreach (var weekday in WeekdayLabels)
            {
                builder.OpenElement(38, "button");
                builder.AddAttribute(39, "type", "button");
                // A header is marked active only when every visible day of that weekday is
                // selected; clicking it goes through ToggleAllOfWeekday.
                builder.AddAttribute(40, "class", "weekday-header " + (IsWeekdayFullySelected(weekday.Day) ? "active" : ""));
                builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleAllOfWeekday(weekday.Day)));
                builder.AddAttribute(42, "title", L["Series_ToggleAll"]);
                builder.AddContent(43, weekday.Label);
                builder.CloseElement();
            }
            builder.CloseElement();

            // Renders one calendar row on its own builder, so its sequence numbers restart at 0;
            // null cells become empty placeholders that keep the seven columns aligned.
            RenderFragment<List<DateTime?>> weekTemplate = week => weekBuilder =>
            {
                weekBuilder.OpenElement(0, "div");
                weekBuilder.AddAttribute(1, "class", "calendar-week");
                foreach (var day in week)
                {
                    if (day.HasValue)
                    {
                        var isSelected = SelectedDays.Contains(day.Value);
                        // Holidays are looked up by the date part; an entry with an empty name is
                        // treated as no holiday.
                        var holidayName = holidays.TryGetValue(day.Value.Date, out var name) ? name : null;
                        var isHoliday = !string.IsNullOrEmpty(holidayName);

                        weekBuilder.OpenElement(2, "button");
                        weekBuilder.AddAttribute(3, "type", "button");
                        weekBuilder.AddAttribute(4, "class", "day-btn " + (isSelected ? "selected" : "") + " " + (isHoliday ? "holiday" : ""));
                        weekBuilder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleDay(day.Value)));
                        // The tooltip shows the full date, followed by the holiday name when there
                        // is one.
                        weekBuilder.AddAttribute(6, "title", isHoliday ? $"{day.Value:dd.MM.yyyy} - {holidayName}" : day.Value.ToString("dd.MM.yyyy"));
                        weekBuilder.OpenElement(7, "span");
                        weekBuilder.AddAttribute(8, "class", "day-label");
                        weekBuilder.AddContent(9, day.Value.ToString("dd.MM"));
                        weekBuilder.CloseElement();
                        if (isHoliday)
                        {
                            weekBuilder.AddMarkupContent(10, "<span class=\"holiday-dot\"></span>");
                        }
                        weekBuilder.CloseElement();
                    }
                    else
                    {
                        weekBuilder.AddMarkupContent(11, "<div class=\"day-btn empty\"></div>");
                    }
                }
                weekBuilder.CloseElement();
            };

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "calendar-grid-container");
            // Virtualize renders only the rows near the viewport, estimating each row at 36 pixels
            // and rendering three extra rows beyond each edge; its items are the same
            // calendarWeeks list that BuildCalendarWeeks clears and refills.
            builder.OpenComponent<Virtualize<List<DateTime?>>>(46);
            builder.AddComponentParameter(47, "Items", calendarWeeks);
            builder.AddComponentParameter(48, "ItemSize", 36f);
            builder.AddComponentParameter(49, "OverscanCount", 3);
            builder.AddComponentParameter(50, "ChildContent", weekTemplate);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Zusammenfassung
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "series-summary");
            builder.OpenElement(53, "span");
            builder.AddAttribute(54, "class", "muted");
            // The localized text is a format string whose first placeholder receives the number of
            // selected days.
            builder.AddContent(55, string.Format(L["Series_SelectedCount"], SelectedDays.Count));
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(56, "p");
            builder.AddAttribute(57, "class", "muted hint");
            builder.AddContent(58, L["Series_SelectDateRange"]);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Parameters are already assigned at this point, so an EndDate supplied at creation gives a
    /// filled grid on the first render.
    /// </summary>
    protected override void OnInitialized()
    {
        // Laden der Feiertage, Berechnung der Kalenderwochen
        
        LoadHolidays();
        BuildCalendarWeeks();
    }

    /// <summary>
    /// Rebuilds only while the grid is still empty, so an EndDate that arrives after the first
    /// render fills it. Once rows exist, later parameter changes leave the holidays and rows as
    /// they are, and updates come only through OnRangeChanged.
    /// </summary>
    protected override void OnParametersSet()
    {
        // Kalender aufbauen, sobald ein Enddatum vorhanden ist
        if (EndDate.HasValue && calendarWeeks.Count == 0)
        {
            LoadHolidays();
            BuildCalendarWeeks();
        }
    }

    /// <summary>
    /// The steps run in order: assign and report the new bounds, drop selected days outside them,
    /// then reload holidays and rebuild the rows, so the grid and the pruned selection describe the
    /// same window. A null From keeps the previous StartDate, while a null To clears EndDate and
    /// hides the calendar.
    /// </summary>
    private async Task OnRangeChanged((DateTime? From, DateTime? To) range)
    {
        // Aktualisiert das Datumsfenster und berechnet die relevanten Kalenderdaten neu

        if(range.From != null)
        {
            StartDate = range.From.Value;
            await StartDateChanged.InvokeAsync(StartDate);
        }
        
        EndDate = range.To;

        if (EndDate.HasValue)
            await EndDateChanged.InvokeAsync(EndDate.Value);

        UpdateSelectedDaysAfterDateChange();
        
        LoadHolidays();
        BuildCalendarWeeks();
    }

    /// <summary>
    /// Fetches holidays year by year from the start year through the end year and keeps only those
    /// inside the inclusive window. A window that spans a year change therefore queries both years.
    /// Without an end date the map stays empty.
    /// </summary>
    private void LoadHolidays()
    {
        // Feiertage im Datumsfenster laden

        holidays.Clear();
        if (!EndDate.HasValue) return;

        for (var year = StartDate.Year; year <= EndDate.Value.Year; year++)
        {
            var yearHolidays = HolidayHelper.GetHolidayWithNames(year, countryCode);
            foreach (var holiday in yearHolidays)
            {
                if (holiday.Key >= StartDate.Date && holiday.Key <= EndDate.Value.Date)
                {
                    holidays[holiday.Key] = holiday.Value;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing without an end date; otherwise removes days before StartDate or after EndDate
    /// and raises SelectedDaysChanged without awaiting it.
    /// </summary>
    private void UpdateSelectedDaysAfterDateChange()
    {
        // Nach Änderung des Datumsfensters ungültige ausgewählte Tage entfernen

        if (!EndDate.HasValue) return;

        SelectedDays.RemoveWhere(d => d < StartDate.Date || d > EndDate.Value.Date);
        SelectedDaysChanged.InvokeAsync(SelectedDays);
    }

    /// <summary>
    /// Changes only the local pattern. SelectedDays stays untouched until ApplyPattern runs, so no
    /// callback is raised here.
    /// </summary>
    private void ToggleWeekday(DayOfWeek weekday)
    {
        if (selectedWeekdays.Contains(weekday))
            selectedWeekdays.Remove(weekday);
        else
            selectedWeekdays.Add(weekday);
    }

    /// <summary>
    /// Builds a fresh set from the pattern and replaces SelectedDays with it, so days picked by
    /// hand are discarded. Does nothing without pattern weekdays or an end date. An interval type
    /// other than week or month leaves the new set empty.
    /// </summary>
    private async Task ApplyPattern()
    {
        // Wendet das Wochenmuster auf das Datumsfenster an

        if (selectedWeekdays.Count == 0 || !EndDate.HasValue) return;

        var newSelectedDays = new HashSet<DateTime>();

        var interval = GetIntervalValue();

        // Für "Jede ..." Intervalle: alle Ereignisse in den Intervallwochen/Monaten auswählen
        if (interval.Type == "week")
        {
            // Starte beim Montag der Woche des Startdatums
            var current = StartDate.Date;
            // Weeks are counted from the Monday of the week that contains StartDate, so that week
            // is week 0 and is always included.
            while (current.DayOfWeek != DayOfWeek.Monday)
                current = current.AddDays(-1);

            // Only weeks whose counter is a multiple of the interval are used. With interval 2 and
            // a Wednesday start, week 0 (from that Wednesday), week 2 and week 4 contribute, and
            // weeks 1 and 3 do not.
            var weekCounter = 0;
            while (current <= EndDate.Value.Date)
            {
                // Wenn diese Woche eine Zielwoche im Intervall ist (Modulo-Check), wählen wir alle Wochentage
                if (weekCounter % interval.Interval == 0)
                {
                    for (var i = 0; i < 7; i++)
                    {
                        var day = current.AddDays(i);
                        // Days of a chosen week before StartDate or after EndDate are filtered out
                        // here, which trims the partial first and last weeks.
                        if (day >= StartDate.Date && day <= EndDate.Value.Date && selectedWeekdays.Contains(day.DayOfWeek))
                        {
                            newSelectedDays.Add(day);
                        }
                    }
                }
                current = current.AddDays(7);
                weekCounter++;
            }
        }
        else if (interval.Type == "month")
        {
            // Intervalle der Monate
            var monthStart = new DateTime(StartDate.Year, StartDate.Month, 1);
            // Both bounds are first-of-month dates, so the loop visits every month the window
            // touches, including the month of EndDate.
            var monthEnd = new DateTime(EndDate.Value.Year, EndDate.Value.Month, 1);

            var monthCounter = 0;
            // Months are counted from the month of StartDate. With interval 3, the start month and
            // the months 3 and 6 later are used. For each pattern weekday only its first
            // occurrence in the month is taken.
            for (var monthDate = monthStart; monthDate <= monthEnd; monthDate = monthDate.AddMonths(1))
            {
                // Wenn dieser Monat eine Zielmonat im Intervall ist, wählen wir passende Wochentage
                if (monthCounter % interval.Interval == 0)
                {
                    foreach (var weekday in selectedWeekdays)
                    {
                        // Für diesen Wochentag im aktuellen Monat: erstes Vorkommen
                        var firstOccurrence = monthDate;
                        // In the start month the search begins at StartDate, so the chosen day is
                        // the first occurrence on or after the start rather than in the whole
                        // month.
                        if (monthDate.Year == StartDate.Year && monthDate.Month == StartDate.Month)
                            firstOccurrence = StartDate.Date;
                        
                        var lastDay = monthDate.AddMonths(1).AddDays(-1);
                        var current = firstOccurrence;
                        // The search also stops at EndDate, so a weekday that does not occur again
                        // before the window ends is skipped for that month.
                        while (current <= lastDay && current <= EndDate.Value.Date)
                        {
                            if (current.DayOfWeek == weekday)
                            {
                                newSelectedDays.Add(current);
                                break; // Nur erstes Vorkommen des Wochentags im Monat
                            }
                            current = current.AddDays(1);
                        }
                    }
                }
                monthCounter++;
            }
        }

        // Assigns the new instance locally before notifying, so this component's own rendering
        // already uses the new selection.
        SelectedDays = newSelectedDays;
        await SelectedDaysChanged.InvokeAsync(SelectedDays);
    }

    /// <summary>
    /// An empty choice means every week. Otherwise the value is split at the dash into type and
    /// count, so month-3 yields month and 3.
    /// </summary>
    private (string Type, int Interval) GetIntervalValue()
    {
        if (string.IsNullOrEmpty(selectedInterval))
            return ("week", 1); // Standard: jede Woche
        
        var parts = selectedInterval.Split('-');
        return (parts[0], int.Parse(parts[1]));
    }

    /// <summary>
    /// Works on the date part, so a value carrying a time still maps onto its calendar cell; the
    /// changed set is then reported.
    /// </summary>
    private async Task ToggleDay(DateTime day)
    {
        // Schaltet die Auswahl eines einzelnen Tages um

        if (SelectedDays.Contains(day.Date))
            SelectedDays.Remove(day.Date);
        else
            SelectedDays.Add(day.Date);

        await SelectedDaysChanged.InvokeAsync(SelectedDays);
    }

    /// <summary>
    /// Only non-null cells are considered, so only days inside the window are affected. If any of
    /// them is selected, the whole weekday is cleared; otherwise all are selected, so a column with
    /// two of four days selected clears on the first click. A weekday with no cells returns without
    /// raising the callback.
    /// </summary>
    private async Task ToggleAllOfWeekday(DayOfWeek weekday)
    {
        // Schaltet alle Tage eines Wochentags im aktuellen Kalender um

        var allDaysInWeekday = GetAllCalendarDays().Where(d => d.HasValue && d.Value.DayOfWeek == weekday).Select(d => d.Value).ToList();
        if (allDaysInWeekday.Count == 0) return;

        if (allDaysInWeekday.Any(d => SelectedDays.Contains(d)))
        {
            foreach (var day in allDaysInWeekday)
                SelectedDays.Remove(day);
        }
        else
        {
            foreach (var day in allDaysInWeekday)
                SelectedDays.Add(day);
        }

        await SelectedDaysChanged.InvokeAsync(SelectedDays);
    }

    /// <summary>
    /// Needs at least one cell of the weekday with all of them selected; an empty column is never
    /// active.
    /// </summary>
    private bool IsWeekdayFullySelected(DayOfWeek weekday)
    {
        var allDaysInWeekday = GetAllCalendarDays().Where(d => d.HasValue && d.Value.DayOfWeek == weekday).Select(d => d.Value).ToList();
        return allDaysInWeekday.Count > 0 && allDaysInWeekday.All(d => SelectedDays.Contains(d));
    }

    /// <summary>
    /// Produces full Monday-to-Sunday rows covering the window, with null in every cell outside it.
    /// For a window from a Wednesday to the Tuesday six days later, the first row has Monday and
    /// Tuesday null and the second has Wednesday through Sunday null, giving two rows.
    /// </summary>
    private void BuildCalendarWeeks()
    {
        // Kalenderwochen berechnen

        calendarWeeks.Clear();
        if (!EndDate.HasValue) return;

        var firstDay = StartDate.Date;
        var lastDay = EndDate.Value.Date;

        // ersten Montag finden
        var current = firstDay;
        while (current.DayOfWeek != DayOfWeek.Monday)
            current = current.AddDays(-1);

        // Kalenderwochen füllen
        while (current <= lastDay || current.DayOfWeek != DayOfWeek.Monday)
        {
            // Each row starts on a Monday, so rows are added until the next row would start after
            // the last day.
            var week = new List<DateTime?>();
            for (var i = 0; i < 7; i++)
            {
                week.Add(current >= firstDay && current <= lastDay ? current : null);
                current = current.AddDays(1);
            }
            calendarWeeks.Add(week);
        }
    }

    /// <summary>
    /// Flattens the rows in order, including the null padding cells.
    /// </summary>
    private IEnumerable<DateTime?> GetAllCalendarDays()
    {
        return calendarWeeks.SelectMany(w => w);
    }

    /// <summary>
    /// Sets the column order for both the pattern buttons and the calendar header; it starts on
    /// Monday to match the rows from BuildCalendarWeeks. The array is built anew on each access.
    /// </summary>
    private (DayOfWeek Day, string Label)[] WeekdayLabels => new[]
    {
        (DayOfWeek.Monday, L["Day_Mon"]),
        (DayOfWeek.Tuesday, L["Day_Tue"]),
        (DayOfWeek.Wednesday, L["Day_Wed"]),
        (DayOfWeek.Thursday, L["Day_Thu"]),
        (DayOfWeek.Friday, L["Day_Fri"]),
        (DayOfWeek.Saturday, L["Day_Sat"]),
        (DayOfWeek.Sunday, L["Day_Sun"])
    };

    /// <summary>
    /// Each value has the form type-N that GetIntervalValue reads; the every-week case is the
    /// select's empty option rather than an entry here.
    /// </summary>
    private List<SelectOption<string>> IntervalOptions => new()
    {
        new(value: "week-2", label: L["Series_Every2ndWeek"]),
        new(value: "week-3", label: L["Series_Every3rdWeek"]),
        new(value: "week-4", label: L["Series_Every4thWeek"]),
        new(value: "month-2", label: L["Series_Every2ndMonth"]),
        new(value: "month-3", label: L["Series_Every3rdMonth"])
    };

}
