/*
 * Renders a scrollable list of day blocks for the month containing SelectedDate, or for the dates
 * found in SearchResults when that parameter is set. Data is loaded in OnParametersSetAsync:
 * search mode groups SearchResults by date, while month mode has LoadMonth fetch the whole month,
 * but only when SelectedDate's month differs from lastLoadedMonth. BuildRenderTree reads
 * calendarData and shows, for each day, a header with weekday, date and guest count, followed by
 * waiting-list and assigned groups of non-canceled reservations that match FilterTerm. Reservation
 * events from AppUtils refresh only the affected days through ReloadDayAsync, and after rendering
 * a script call scrolls to the selected day.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Services;
using ValreFen.Components.Helper;

namespace ValreFen.Components.Controls;

public class CalendarView : ComponentBase, IDisposable
{
    /// <summary>
    /// Added as a bare attribute to every rendered element and embedded in the raw markup
    /// fragments, so each element carries the same scope marker.
    /// </summary>
    private const string CssScope = "b-vufr4py9mb";

    [Inject]
    private IJSRuntime JS { get; set; } = default!;
    [Inject]
    private LocalizationService L { get; set; } = default!;
    [Inject]
    private ReservationService ReservationService { set; get; } = default!;
    [Inject]
    private AppUtils AppUtils { set; get; } = default!;

    [Parameter]
    public DateTime SelectedDate { get; set; } = DateTime.Today;
    [Parameter]
    public bool IncludeWalkins { get; set; } = true;
    [Parameter]
    public List<ObveVik.Model.ResReservation>? SearchResults { get; set; }
    [Parameter]
    public string? FilterTerm { get; set; }
    [Parameter]
    public EventCallback<ObveVik.Model.ResReservation> OnReservationSelected { get; set; }
    [Parameter]
    public EventCallback<(ObveVik.Model.ResReservation, MouseEventArgs)> OnReservationContextSelected { get; set; }
    [Parameter]
    public EventCallback<DateTime> OnJumpToDate { get; set; }

    /// <summary>
    /// Search mode depends only on SearchResults being non-null, so an empty result list still
    /// counts as search mode.
    /// </summary>
    private bool isSearchMode => SearchResults != null;

    /// <summary>
    /// In month mode this holds one entry for every day of the month, including empty days. In
    /// search mode it holds only dates that have results. ReloadDayAsync replaces entries in place
    /// by index.
    /// </summary>
    List<(DateTime Date, List<ObveVik.Model.ResReservation> Reservations)> calendarData = new();
    private bool isLoading;
    /// <summary>
    /// First day of the month currently loaded or loading. Resetting it to default forces the next
    /// OnParametersSetAsync to fetch again, and LoadMonth compares against it to drop stale
    /// responses.
    /// </summary>
    private DateTime lastLoadedMonth;
    private DateTime lastScrolledToDate;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "calendar-view");
        builder.AddAttribute(2, "id", "calendar-view-container");
        builder.AddAttribute(3, CssScope);

        if (isLoading)
        {
            builder.AddMarkupContent(4, $"<div class=\"calendar-loading\" {CssScope}><span class=\"spinner\" {CssScope}></span></div>");
        }
        else
        {
            foreach (var day in calendarData)
            {
                // Applies the text filter, removes canceled reservations and sorts by start time.
                // Both the count and the groups below use only this list.
                var visible = FilterReservations(day.Reservations)
                    .Where(r => !ReservationEnumExtensions.IsCanceled(r.Type))
                    .OrderBy(r => r.StartTime)
                    .ToList();

                string todayClass = day.Date.Date == DateTime.Today ? "today" : "";
                string selectedClass = day.Date.Date == SelectedDate.Date ? "selected" : "";

                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", $"calendar-day {todayClass} {selectedClass}");
                builder.AddAttribute(7, "data-date", day.Date.ToString("yyyy-MM-dd"));
                builder.AddAttribute(8, CssScope);

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "title", L["Calendar_SwitchToList"]);
                builder.AddAttribute(11, "class", "calendar-day-header");
                // The lambda captures this iteration's day.Date, so each header reports its own
                // date through OnJumpToDate.
                builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnDayClicked(day.Date)));
                builder.AddAttribute(13, CssScope);

                builder.OpenElement(14, "span");
                builder.AddAttribute(15, "class", "day-name");
                builder.AddAttribute(16, CssScope);
                // The weekday abbreviation always uses the German culture, whatever the current
                // culture is.
                builder.AddContent(17, day.Date.ToString("ddd", new CultureInfo("de-DE")));
                builder.CloseElement();
                builder.AddMarkupContent(18, " ");

                builder.OpenElement(19, "span");
                builder.AddAttribute(20, "class", "day-date");
                builder.AddAttribute(21, CssScope);
                builder.AddContent(22, day.Date.ToString("dd.MM."));
                builder.CloseElement();
                builder.AddMarkupContent(23, " ");

                builder.OpenElement(24, "span");
                builder.AddAttribute(25, "class", "day-count");
                builder.AddAttribute(26, CssScope);
                builder.AddMarkupContent(27, $"<i class=\"mdi mdi-account\" style=\"color:var(--gray-300);\" {CssScope}></i>");
                // Reservations with a null NumPeople count as zero. For example, visible entries
                // with 2, null and 4 people show 6.
                builder.AddContent(28, visible.Sum(r => r.NumPeople.GetValueOrDefault()));
                builder.CloseElement();

                builder.CloseElement();

                // Days with no visible reservations render only their header.
                if (visible.Any())
                {
                    // Splits the day into waiting-list and assigned reservations. The waiting
                    // group is rendered first, above the assigned group.
                    var assigned = visible.Where(r => !ReservationEnumExtensions.IsWaitingList(r.Type)).ToList();
                    var waiting = visible.Where(r => ReservationEnumExtensions.IsWaitingList(r.Type)).ToList();

                    builder.OpenElement(29, "div");
                    builder.AddAttribute(30, "class", "calendar-day-items");
                    builder.AddAttribute(31, CssScope);

                    if (waiting.Any())
                    {
                        // The region gives RenderGroup its own sequence-number space, so its
                        // numbers starting at 0 do not clash with the ones used here.
                        builder.OpenRegion(32);
                        RenderGroup(builder, L["WaitingList"], waiting);
                        builder.CloseRegion();
                    }

                    if (assigned.Any())
                    {
                        builder.OpenRegion(33);
                        RenderGroup(builder, L["Calendar_Assigned"], assigned);
                        builder.CloseRegion();
                    }

                    builder.CloseElement();
                }

                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Writes a header, then one row per reservation. ColorHelper derives each row's colour class
    /// from guest status, online origin, notification state and request flag.
    /// </summary>
    private void RenderGroup(RenderTreeBuilder builder, string header, List<ObveVik.Model.ResReservation> items)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "calendar-group-header");
        builder.AddAttribute(2, CssScope);
        builder.AddContent(3, header);
        builder.CloseElement();

        foreach (var r in items)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "calendar-item " + ColorHelper.GetStatusColor(r.StatusGuest, r.IsOnlineReservation, r.NotificationSent, r.IsRequest));
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnReservationSelected.InvokeAsync(r)));
            // A right-click passes both the reservation and the mouse event to the parent. The
            // next attribute suppresses the browser's own context menu.
            builder.AddAttribute(7, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => OnReservationContextSelected.InvokeAsync((r, e))));
            builder.AddEventPreventDefaultAttribute(8, "oncontextmenu", true);
            builder.AddAttribute(9, CssScope);

            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "class", "cal-time");
            builder.AddAttribute(12, CssScope);
            builder.AddContent(13, r.StartTime);
            builder.CloseElement();
            builder.AddMarkupContent(14, " ");

            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "cal-name");
            builder.AddAttribute(17, CssScope);
            // Shows the last name, falls back to the first name, and shows "?" when there is no
            // contact or neither name is set.
            builder.AddContent(18, r.Contact?.LastName ?? r.Contact?.FirstName ?? "?");
            builder.CloseElement();
            builder.AddMarkupContent(19, " ");

            builder.OpenElement(20, "span");
            builder.AddAttribute(21, "class", "cal-pax");
            builder.AddAttribute(22, CssScope);
            builder.AddContent(23, r.NumPeople);
            builder.CloseElement();

            builder.CloseElement();
        }
    }

    /// <summary>
    /// Returns the input list itself when the term is blank. Otherwise it builds a new list of
    /// reservations whose contact names, company, phone number, email, any table name or note
    /// contain the term. Every field except the phone number is compared case-insensitively.
    /// </summary>
    private List<ObveVik.Model.ResReservation> FilterReservations(List<ObveVik.Model.ResReservation> reservations)
    {
        if (string.IsNullOrWhiteSpace(FilterTerm)) return reservations;
        string term = FilterTerm.ToLower();
        return reservations.Where(r => r.Contact?.LastName?.Contains(term, StringComparison.OrdinalIgnoreCase) == true
            || r.Contact?.FirstName?.Contains(term, StringComparison.OrdinalIgnoreCase) == true
            || r.Contact?.CompanyName?.Contains(term, StringComparison.OrdinalIgnoreCase) == true
            || r.Contact?.MobileNationalNumber?.Contains(term) == true
            || r.Contact?.Email?.Contains(term, StringComparison.OrdinalIgnoreCase) == true
            || (r.Tables?.Any(t => t.Name?.Contains(term, StringComparison.OrdinalIgnoreCase) == true) ?? false)
            || r.Note?.Contains(term, StringComparison.OrdinalIgnoreCase) == true)
            .ToList();
    }

    /// <summary>
    /// Subscribes to reservation events. Dispose removes these handlers again.
    /// </summary>
    protected override void OnInitialized()
    {
        AppUtils.OnEvtReservation += OnReservationChangedSse;
        AppUtils.OnEvtReservationSeries += OnReservationSeriesChangedSse;
    }
    
    /// <summary>
    /// Scrolls only once loading has finished. If the first render shows the spinner, a later
    /// render still scrolls, because lastScrolledToDate is still default and differs from
    /// SelectedDate. It is set before the awaits, so renders that happen during the short delay do
    /// not trigger a second scroll.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!isLoading)
        {
            if (firstRender || lastScrolledToDate.Date != SelectedDate.Date)
            {
                lastScrolledToDate = SelectedDate;
                await Task.Delay(50);
                await JS.InvokeVoidAsync("TxUiHelper.scrollToCalendarDay", "calendar-view-container", SelectedDate.ToString("yyyy-MM-dd"));
            }
        }
    }

    public void Dispose()
    {
        AppUtils.OnEvtReservation -= OnReservationChangedSse;
        AppUtils.OnEvtReservationSeries -= OnReservationSeriesChangedSse;
    }

    /// <summary>
    /// The event can arrive outside the renderer's context, so the reload runs through InvokeAsync.
    /// The old date and the new date are both reloaded, so a moved reservation leaves its old day
    /// and appears on its new one. When both dates are equal, the day is reloaded only once.
    /// </summary>
    private void OnReservationChangedSse(object? source, ObveVik.Model.EvtReservation data)
    {
        if (isSearchMode) return;
        var oldDate = AppUtils.ParseTxDate(data.OldDate);
        var newDate = AppUtils.ParseTxDate(data.NewDate);
        _ = InvokeAsync(async () => {
            if (oldDate.HasValue) await ReloadDayAsync(oldDate.Value);
            if (newDate.HasValue && newDate != oldDate) await ReloadDayAsync(newDate.Value);
        });
    }

    /// <summary>
    /// Reloads each date of the series one after another. Dates that cannot be parsed are skipped.
    /// </summary>
    private void OnReservationSeriesChangedSse(object? source, ObveVik.Model.EvtReservationSeries data)
    {
        if (isSearchMode) return;
        _ = InvokeAsync(async () => {
            if (data.Dates != null)
            {
                foreach (var ds in data.Dates)
                {
                    var d = AppUtils.ParseTxDate(ds);
                    if (d.HasValue) await ReloadDayAsync(d.Value);
                }
            }
        });
    }

    /// <summary>
    /// Only days already in calendarData are refreshed. A date outside the displayed month, for
    /// example, is ignored. A null response becomes an empty day.
    /// </summary>
    public async Task ReloadDayAsync(DateTime date)
    {
        int index = calendarData.FindIndex(d => d.Date.Date == date.Date);
        if (index < 0) return;
        var reservations = await ReservationService.GetReservationsForDateAsync(date, false, IncludeWalkins, true);
        calendarData[index] = (date, reservations ?? new List<ObveVik.Model.ResReservation>());
        StateHasChanged();
    }

    /// <summary>
    /// Clearing lastLoadedMonth makes OnParametersSetAsync fetch the month again even though
    /// SelectedDate has not changed.
    /// </summary>
    public async Task RefreshCurrentMonth()
    {
        if (isSearchMode) return;
        lastLoadedMonth = default;
        await OnParametersSetAsync();
    }

    protected override async Task OnParametersSetAsync()
    {
        if (isSearchMode)
        {
            // Reservations whose date cannot be parsed are grouped under today. The groups are
            // ordered by ascending date.
            calendarData = SearchResults!
                .GroupBy(r => {
                    var d = AppUtils.ParseTxDate(r.Date);
                    return d.HasValue ? d.Value.Date : DateTime.Today;
                })
                .OrderBy(g => g.Key)
                .Select(g => (g.Key, g.ToList()))
                .ToList();

            // Clearing lastLoadedMonth here makes leaving search mode reload the month.
            lastLoadedMonth = default;
            return;
        }

        // Any SelectedDate is reduced to day 1 of its month, so moving within the same month
        // triggers no fetch.
        var currentMonth = new DateTime(SelectedDate.Year, SelectedDate.Month, 1);
        if (currentMonth != lastLoadedMonth)
        {
            await LoadMonth(currentMonth);
        }
    }
    
    private async Task LoadMonth(DateTime monthStart)
    {
        // Rendering immediately replaces the day list with the spinner while the fetch runs.
        isLoading = true;
        StateHasChanged();

        try
        {
            // Set before the await, so the staleness check below can tell whether another load or
            // a search changed it in the meantime.
            lastLoadedMonth = monthStart;
            int daysInMonth = DateTime.DaysInMonth(monthStart.Year, monthStart.Month);
            // The end date is inclusive. For a 30-day month it is monthStart plus 29 days.
            var monthEnd = monthStart.AddDays(daysInMonth - 1);

            var reservations = await ReservationService.GetReservationsForDateRangeAsync(monthStart, monthEnd, IncludeWalkins);
            // A newer load or search started meanwhile; its data takes precedence.
            if (lastLoadedMonth != monthStart) return;
            
            // Unparseable dates fall under today, so they appear only if today lies in this month.
            var grouped = reservations
                .GroupBy(r => {
                    var d = AppUtils.ParseTxDate(r.Date);
                    return d.HasValue ? d.Value.Date : DateTime.Today;
                })
                .ToDictionary(g => g.Key, g => g.ToList());

            // Every day of the month gets an entry, with an empty list where the dictionary has no
            // group.
            calendarData = new List<(DateTime, List<ObveVik.Model.ResReservation>)>();
            for (int i = 0; i < daysInMonth; i++)
            {
                var date = monthStart.AddDays(i);
                var list = grouped.TryGetValue(date, out var r) ? r : new List<ObveVik.Model.ResReservation>();
                calendarData.Add((date, list));
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            // This also runs on the stale-response return and after a failed fetch. In those cases
            // the previous calendarData remains displayed.
            isLoading = false;
            StateHasChanged();
        }
    }

    private async Task OnDayClicked(DateTime date)
    {
        await OnJumpToDate.InvokeAsync(date);
    }
}
