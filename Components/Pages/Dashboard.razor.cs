/*
 * Backs the dashboard page. It pulls today's reservation lists and statistics through the
 * generated API clients, derives counters, trend figures and a guest-mix split, and sends chart
 * data to JavaScript functions through IJSRuntime. After the first render, a background loop
 * reloads everything once a minute until Dispose cancels its token. Three AppUtils events trigger
 * partial reloads in between. Load order matters: LoadInsights fills TodayReservations and
 * InsightCanceled, LoadAnalysis reads them, and LoadGuestMixChart sends the percentages
 * LoadAnalysis computed. The preview chart follows the selected view mode, chart type, date range
 * and compare setting, and range reservations are cached per start and end date.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Pages;

[Route("/dashboard")]
public partial class Dashboard : ComponentBase, IDisposable
{
    /// <summary>
    /// Bound from the "tour" query string; only the value "dashboard" makes OnAfterRenderAsync
    /// start the guided tour.
    /// </summary>
    [SupplyParameterFromQuery(Name = "tour")]
    public string TourParam { get; set; }
    
    // Tour state
    private bool tourStarted = false;
    
    /// <summary>
    /// Day mode charts a single date (PreviewStartDate equals PreviewEndDate); Range mode charts a
    /// span of dates.
    /// </summary>
    enum ChartViewMode { Day, Range }
    /// <summary>
    /// Status, Occupancy and Reservations each have their own loader in LoadPreviewChart; Source
    /// falls through to the guest-data chart there.
    /// </summary>
    enum DayChartType { Status, Source, Occupancy, Reservations }
    /// <summary>
    /// Source has no dedicated loader and falls through to the guest-data chart in
    /// LoadPreviewChart; every other value maps to one LoadRange* method.
    /// </summary>
    enum RangeChartType { Source, Weekdays, Cancellations, PartySize, PeakTimes, OnlineShare }
    /// <summary>
    /// PreviousPeriod has no menu entry; it only reaches the default arm of CompareStartDate and
    /// CompareEndDate.
    /// </summary>
    enum CompareType { PreviousPeriod, PreviousWeek, PreviousMonth, PreviousYear }
    
    // Services
    [Inject] private HelpService HelpService { get; set; }
    /// <summary>
    /// Supplies the tour component that StartDashboardTour hands its steps to.
    /// </summary>
    [Inject] private TourService TourService { get; set; }
    // Properties
    private LoadMonitor IsLoading;
    /// <summary>
    /// Today's reservations, replaced on every LoadInsights call and reused by LoadAnalysis,
    /// GetDayReservationsAsync and the same-day branch of LoadPreviewChart while it is non-empty.
    /// </summary>
    private List<ResReservation> TodayReservations = new();
    /// <summary>
    /// Null until the first LoadSummary call returns; SeatsPercent and TablesPercent treat a null
    /// summary as zero.
    /// </summary>
    private ResStatisticsSummary Summary;
    /// <summary>
    /// The date for the Day charts; switching to Day mode copies it into both preview dates.
    /// </summary>
    private DateTime SelectedSingleDate = DateTime.Today;
    /// <summary>
    /// Start of the inclusive preview range; day counts everywhere are computed as end minus start
    /// plus one.
    /// </summary>
    private DateTime PreviewStartDate = DateTime.Today;
    private DateTime PreviewEndDate = DateTime.Today;
    /// <summary>
    /// Together with the two chart-type fields, this decides which loader LoadPreviewChart
    /// dispatches to.
    /// </summary>
    private ChartViewMode SelectedChartViewMode = ChartViewMode.Day;
    private DayChartType SelectedDayChartType = DayChartType.Status;
    private RangeChartType SelectedRangeChartType = RangeChartType.Source;
    /// <summary>
    /// When true, the guest-data chart adds a second set of datasets for the range given by
    /// CompareStartDate and CompareEndDate.
    /// </summary>
    private bool CompareMode = false;
    /// <summary>
    /// Context menu instance shared by the single-date, preview-range and compare menus; each menu
    /// rebuilds its items before showing.
    /// </summary>
    private ContextMenu dashboardContext;
    private CompareType SelectedCompareType = CompareType.PreviousWeek;
    /// <summary>
    /// Cancelled and disposed in Dispose, which stops the loop started in OnAfterRenderAsync.
    /// </summary>
    private CancellationTokenSource periodicUpdateCts = new();
    /// <summary>
    /// Reservations for the range in _cachedRangeStart to _cachedRangeEnd. Null means the next
    /// GetCachedRangeReservations call refetches.
    /// </summary>
    private List<ResReservation> _cachedRangeReservations;
    private DateTime _cachedRangeStart;
    private DateTime _cachedRangeEnd;
    
    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private LocalizationService L { get; set; }
    [Inject] private AppUtils AppUtils { get; set; }

    /// <summary>
    /// Rebuilt on every access, so labels follow the current localization; the Value strings must
    /// match DayChartType names for the string setter to parse them.
    /// </summary>
    private List<SelectOption<string>> DayChartOptions => new()
    {
        new SelectOption<string> { Value = "Status", Label = L["Status"] },
        new SelectOption<string> { Value = "Source", Label = L["Dashboard_Source"] },
        new SelectOption<string> { Value = "Reservations", Label = L["Dashboard_ReservationCount"] }
    };

    /// <summary>
    /// Same pattern as DayChartOptions; each Value is parsed back into a RangeChartType by
    /// SelectedRangeChartTypeString.
    /// </summary>
    private List<SelectOption<string>> RangeChartOptions => new()
    {
        new SelectOption<string> { Value = "Source", Label = L["Dashboard_Source"] },
        new SelectOption<string> { Value = "Weekdays", Label = L["Dashboard_Weekdays"] },
        new SelectOption<string> { Value = "Cancellations", Label = L["Dashboard_Cancellations"] },
        new SelectOption<string> { Value = "PartySize", Label = L["Dashboard_PartySize"] },
        new SelectOption<string> { Value = "PeakTimes", Label = L["Dashboard_PeakTimes"] }
    };

    /// <summary>
    /// String facade for a select binding: reading gives the enum name, and writing routes through
    /// SelectDayChartType so the same no-change guard and chart reload apply.
    /// </summary>
    private string SelectedDayChartTypeString
    {
        get => SelectedDayChartType.ToString();
        set
        {
            // A value that does not parse as a DayChartType is ignored and leaves the selection
            // unchanged.
            if (Enum.TryParse<DayChartType>(value, out var type))
            {
                SelectDayChartType(type);
            }
        }
    }

    /// <summary>
    /// Same facade for range chart types; an unparseable value is dropped silently.
    /// </summary>
    private string SelectedRangeChartTypeString
    {
        get => SelectedRangeChartType.ToString();
        set
        {
            if (Enum.TryParse<RangeChartType>(value, out var type))
            {
                SelectRangeChartType(type);
            }
        }
    }

    /// <summary>
    /// Sets up loading tracking and event subscriptions only; the first data load happens in
    /// PeriodicLoadAll after the first render.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        // The monitor is given StateHasChanged, so it can trigger re-renders as loading scopes
        // open and close.
        IsLoading = new(StateHasChanged);
        
        // Each subscription here is removed again in Dispose; without that, the shared AppUtils
        // would keep calling into a disposed component.
        AppUtils.OnEvtReservation += HandleReservationEvent;
        AppUtils.OnEvtOnlineCancellation += HandleOnlineCancellationEvent;
        AppUtils.OnEvtOnlineReservation += HandleOnlineReservationEvent;        
        
        await Task.CompletedTask;
    }

    /// <summary>
    /// async void because it is an event handler; InvokeAsync runs the body on the component's
    /// renderer context, where StateHasChanged and JS interop calls are allowed.
    /// </summary>
    private async void HandleReservationEvent(object sender, EvtReservation evt)
    {
        await InvokeAsync(async () =>
        {
            // The event carries dates as strings, so today is formatted the same way before the
            // comparison.
            var today = AppUtils.FormatTxDate(DateTime.Today);
            
            // A move into or out of today affects the summary, insights, analysis and guest mix.
            // LoadInsights must run before LoadAnalysis, which reads the TodayReservations and
            // InsightCanceled it sets, and LoadGuestMixChart must come after LoadAnalysis.
            if (evt.OldDate == today || evt.NewDate == today)
            {
                await LoadSummary();
                await LoadInsights();
                await LoadAnalysis();
                await LoadGuestMixChart();
                StateHasChanged();
            }
            
            // Checked independently of the today test, so one event can refresh both the today
            // figures and the preview chart.
            if (IsDateInPreviewRange(evt.OldDate) || IsDateInPreviewRange(evt.NewDate))
            {
                // The cached range list is stale after a reservation change inside the range, so
                // it is dropped before the chart reloads.
                InvalidateRangeCache();
                await LoadPreviewChart();
            }
        });
    }

    /// <summary>
    /// Refreshes insights, analysis and the preview chart unconditionally; the summary and
    /// guest-mix chart are left as they are.
    /// </summary>
    private async void HandleOnlineCancellationEvent(object sender, EvtOnlineCancellation evt)
    {
        await InvokeAsync(async () =>
        {
            await LoadInsights();
            await LoadAnalysis();
            InvalidateRangeCache();
            await LoadPreviewChart();
            StateHasChanged();
        });
    }

    /// <summary>
    /// Same sequence as the today branch of HandleReservationEvent, followed by an unconditional
    /// preview reload with a fresh range cache.
    /// </summary>
    private async void HandleOnlineReservationEvent(object sender, EvtOnlineReservation evt)
    {
        await InvokeAsync(async () =>
        {
            await LoadSummary();
            await LoadInsights();
            await LoadAnalysis();
            await LoadGuestMixChart();
            InvalidateRangeCache();
            await LoadPreviewChart();
            StateHasChanged();
        });
    }

    /// <summary>
    /// True when the parsed date lies within the preview range, inclusive at both ends; null or
    /// empty input gives false without parsing.
    /// </summary>
    private bool IsDateInPreviewRange(string dateStr)
    {
        if (string.IsNullOrEmpty(dateStr)) return false;
        var date = AppUtils.ParseTxDate(dateStr);
        return date >= PreviewStartDate && date <= PreviewEndDate;
    }

    /// <summary>
    /// Unsubscribes the three handlers and stops the periodic reload; the token source is disposed
    /// right after cancelling.
    /// </summary>
    public void Dispose()
    {
        AppUtils.OnEvtReservation -= HandleReservationEvent;
        AppUtils.OnEvtOnlineCancellation -= HandleOnlineCancellationEvent;
        AppUtils.OnEvtOnlineReservation -= HandleOnlineReservationEvent;

        periodicUpdateCts.Cancel();
        periodicUpdateCts.Dispose();
    }

    /// <summary>
    /// Resets the dashboard animations only on the first render, but runs initDashboardAnimations
    /// after every render.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            await JS.InvokeVoidAsync("resetDashboardAnimations");
            // Fire-and-forget: the returned task is discarded, and the loop runs until
            // periodicUpdateCts is cancelled.
            _ = PeriodicLoadAll(periodicUpdateCts.Token);
        }
        
        await JS.InvokeVoidAsync("initDashboardAnimations");
        
        // tourStarted makes the tour start at most once per component instance, even though this
        // method runs after every render.
        if (TourParam == "dashboard" && !tourStarted)
        {
            tourStarted = true;
            // Short wait before the tour starts; StartDashboardTour then builds its steps from the
            // help service.
            await Task.Delay(500);
            await StartDashboardTour();
        }
    }

    /// <summary>
    /// The four today loads share one loading scope; LoadPreviewChart runs after it closes and
    /// opens its own scope.
    /// </summary>
    protected async Task LoadAll()
    {
        using (IsLoading.Begin())
        {
            await LoadSummary();
            await LoadInsights();
            await LoadAnalysis();
            await LoadGuestMixChart();
        }
        await LoadPreviewChart();
        StateHasChanged();
    }

    private async Task LoadSummary()
    {
        using (IsLoading.Begin())
        {
            // ApiCall may yield null, so Summary can become null again after a failed refresh.
            var result = await AppUtils.ApiCall(async () =>
                await new StatisticsApi().SummaryAsync()
            );

            Summary = result;
        }
    }

    /// <summary>
    /// Dispatches to the dedicated loader for the current mode and chart type. Only Day+Source and
    /// Range+Source reach the guest-data chart below. The early returns still dispose the loading
    /// scope.
    /// </summary>
    private async Task LoadPreviewChart()
    {
        using (IsLoading.Begin())
        {
            // isSameDay and isLongRange are computed before the dispatch but are only used by the
            // guest-data chart further down.
            var isSameDay = PreviewStartDate == PreviewEndDate;
            var totalDays = (PreviewEndDate - PreviewStartDate).TotalDays;
            // Example: 1 March to 15 May is 75 days apart, above 60, so labels switch to "MMM yy".
            var isLongRange = totalDays > 60;

            if (SelectedChartViewMode == ChartViewMode.Day && SelectedDayChartType == DayChartType.Status)
            {
                await LoadDayStatusChart();
                return;
            }
            else if (SelectedChartViewMode == ChartViewMode.Day && SelectedDayChartType == DayChartType.Occupancy)
            {
                await LoadDayOccupancyChart();
                return;
            }
            else if (SelectedChartViewMode == ChartViewMode.Day && SelectedDayChartType == DayChartType.Reservations)
            {
                await LoadDayReservationsChart();
                return;
            }
            else if (SelectedChartViewMode == ChartViewMode.Range)
            {
                switch (SelectedRangeChartType)
                {
                    case RangeChartType.Weekdays:
                        await LoadRangeWeekdaysChart();
                        return;
                    case RangeChartType.Cancellations:
                        await LoadRangeCancellationsChart();
                        return;
                    case RangeChartType.PartySize:
                        await LoadRangePartySizeChart();
                        return;
                    case RangeChartType.PeakTimes:
                        await LoadRangePeakTimesChart();
                        return;
                    case RangeChartType.OnlineShare:
                        await LoadRangeOnlineShareChart();
                        return;
                }
            }

            // Guest counts per item for the preview range, split into walk-in, online and local.
            var result = await AppUtils.ApiCall(async () =>
                await new StatisticsApi().GuestdataAsync(AppUtils.FormatTxDate(PreviewStartDate), AppUtils.FormatTxDate(PreviewEndDate))
            );

            var totalDaysChart = (PreviewEndDate - PreviewStartDate).TotalDays;
            // The range is inclusive, so the day count adds one. For example, 1 March to 7 March
            // gives 6 days of difference and 7 days.
            var totalDaysCountChart = (int)totalDaysChart + 1;
            PreviewDaysCount = totalDaysCountChart;

            if (isSameDay)
            {
                // For today, the list that LoadInsights loaded is reused instead of fetching
                // again; an empty list still triggers the API call below.
                if (PreviewStartDate == DateTime.Today && TodayReservations.Any())
                {
                    PreviewTotalGuests = TodayReservations.Sum(r => r.NumPeople ?? 0);
                }
                else
                {
                    var reservations = await AppUtils.ApiCall(async () =>
                        await new ReservationsApi().GetReservationsAsync(AppUtils.FormatTxDate(PreviewStartDate), null, null, null, "everything", null, true)
                    ) ?? new();
                    PreviewTotalGuests = reservations.Sum(r => r.NumPeople ?? 0);
                }
            }
            else
            {
                // The per-day average is only set for multi-day ranges; in the same-day branch
                // PreviewAvgPerDay keeps its previous value.
                if (result?.Items != null)
                {
                    PreviewTotalGuests = result.Items.Sum(it =>
                        (it.PeopleWalkin ?? 0) + (it.PeopleOnline ?? 0) + (it.PeopleLocal ?? 0));
                    // Example: 310 guests over 31 days gives 10.0; the guard keeps a zero day
                    // count from dividing.
                    var avgPerDay = totalDaysCountChart > 0 ? (double)PreviewTotalGuests / totalDaysCountChart : 0;
                    PreviewAvgPerDay = avgPerDay.ToString("0.0");
                }
            }

            // Without items there is nothing to chart; the page is re-rendered with the totals
            // above and the JS chart is left unchanged.
            if (result?.Items == null)
            {
                StateHasChanged();
                return;
            }

            var labelsChart = new List<string>();
            // result is null-checked above, like in the totals block.
            foreach (var item in result.Items)
            {
                var day = DateTime.Parse(item.Date);
                // The label format follows the same three-way split for every item: time of day
                // for a single date, month and year above 60 days, otherwise day and month.
                if (isSameDay)
                {
                    labelsChart.Add(day.ToString("HH:mm"));
                }
                else if (isLongRange)
                {
                    labelsChart.Add(day.ToString("MMM yy"));
                }
                else
                {
                    labelsChart.Add(day.ToString("dd MMM"));
                }
            }

            var datasetsChart = new List<object>();
            List<string> compareLabels = null;
            // The comparison range comes from CompareStartDate and CompareEndDate; its labels are
            // formatted with the current range's isSameDay and isLongRange flags.
            if (CompareMode)
            {
                var compareResult = await AppUtils.ApiCall(async () =>
                    await new StatisticsApi().GuestdataAsync(AppUtils.FormatTxDate(CompareStartDate), AppUtils.FormatTxDate(CompareEndDate))
                );
                if (compareResult?.Items != null && compareResult.Items.Any())
                {
                    compareLabels = new List<string>();
                    foreach (var item in compareResult.Items)
                    {
                        var day = DateTime.Parse(item.Date);
                        if (isSameDay)
                        {
                            compareLabels.Add(day.ToString("HH:mm"));
                        }
                        else if (isLongRange)
                        {
                            compareLabels.Add(day.ToString("MMM yy"));
                        }
                        else
                        {
                            compareLabels.Add(day.ToString("dd MMM"));
                        }
                    }
                    // Comparison datasets are added first and carry "isCompare" = true; their
                    // labels append the compared range, for example "(03.03 - 09.03)".
                    datasetsChart.Add(new Dictionary<string, object> { { "label", L["Dashboard_WalkIn"] + " (" + GetDateRangeLabel(CompareStartDate, CompareEndDate) + ")" }, { "data", compareResult.Items.Select(it => it.PeopleWalkin) }, { "isCompare", true } });
                    datasetsChart.Add(new Dictionary<string, object> { { "label", L["Dashboard_Online"] + " (" + GetDateRangeLabel(CompareStartDate, CompareEndDate) + ")" }, { "data", compareResult.Items.Select(it => it.PeopleOnline) }, { "isCompare", true } });
                    datasetsChart.Add(new Dictionary<string, object> { { "label", L["Dashboard_Local"] + " (" + GetDateRangeLabel(CompareStartDate, CompareEndDate) + ")" }, { "data", compareResult.Items.Select(it => it.PeopleLocal) }, { "isCompare", true } });
                }
            }
            // The current-range datasets have no isCompare flag. Their data are the nullable
            // per-item counts as the API returned them, not zero-filled.
            datasetsChart.Add(new Dictionary<string, object> { { "label", L["Dashboard_WalkIn"] }, { "data", result.Items.Select(it => it.PeopleWalkin) } });
            datasetsChart.Add(new Dictionary<string, object> { { "label", L["Dashboard_Online"] }, { "data", result.Items.Select(it => it.PeopleOnline) } });
            datasetsChart.Add(new Dictionary<string, object> { { "label", L["Dashboard_Local"] }, { "data", result.Items.Select(it => it.PeopleLocal) } });

            // Unlike UpdateChartAsync, this call passes the comparison labels, or null when
            // compare mode is off or has no data, as the fourth argument instead of chart options.
            await JS.InvokeVoidAsync("setChartData", "preview", labelsChart, datasetsChart, compareLabels);
        }
        // Only reached on the guest-data path; the dedicated loaders re-render through
        // UpdateChartAsync.
        StateHasChanged();
    }

    /// <summary>
    /// Plots guests per 15-minute step for each of three guest statuses. A reservation counts only
    /// at the step whose formatted time equals its StartTime string exactly.
    /// </summary>
    private async Task LoadDayStatusChart()
    {
        var timeSteps = await GetTimeStepsAsync();
        var reservations = await GetDayReservationsAsync(SelectedSingleDate);
        SetPreviewTotals(reservations.Sum(r => r.NumPeople ?? 0));

        // Only pending, arrived and late are plotted; reservations in any other status do not
        // appear in this chart.
        var statusLabels = new Dictionary<GuestStatus, string>
        {
            { GuestStatus.NotStarted, L["Dashboard_Pending"] },
            { GuestStatus.Arrived,    L["Dashboard_Arrived"] },
            { GuestStatus.Late,       L["Dashboard_Late"] }
        };

        // The step times drive both the labels and each dataset's data, so they line up index by
        // index.
        var labels = timeSteps.Select(ts => AppUtils.FormatUserTime(ts)).ToList();
        var datasets = statusLabels.Select(status => new Dictionary<string, object>
        {
            { "label", status.Value },
            { "data", timeSteps.Select(ts => reservations.Where(r =>
                    r.StartTime == AppUtils.FormatTxTime(ts) &&
                    r.StatusGuest.ToGuestStatus() == status.Key).Sum(r => r.NumPeople ?? 0)) }
        }).ToList<object>();

        await UpdateChartAsync(labels, datasets);
    }

    /// <summary>
    /// Plots seats and tables in use at each time step for the selected date.
    /// </summary>
    private async Task LoadDayOccupancyChart()
    {
        var timeSteps = await GetTimeStepsAsync();
        var reservations = await GetDayReservationsAsync(SelectedSingleDate);
        SetPreviewTotals(reservations.Sum(r => r.NumPeople ?? 0));

        var labels = timeSteps.Select(ts => AppUtils.FormatUserTime(ts)).ToList();
        // A reservation occupies step ts when start <= ts < end. For example, 18:00 to 20:00
        // counts at 18:00 through 19:45 but not at 20:00. A missing start counts from midnight,
        // and a missing end counts to the end of the day.
        var datasets = new List<object>
        {
            new Dictionary<string, object>
            {
                { "label", L["Dashboard_Seats"] },
                { "data", timeSteps.Select(ts => reservations.Where(r =>
                        AppUtils.ParseTxTime(r.StartTime, TimeOnly.MinValue) <= ts &&
                        AppUtils.ParseTxTime(r.EndTime,   TimeOnly.MaxValue) >  ts)
                    .Sum(r => r.NumPeople ?? 0)).ToList() }
            },
            new Dictionary<string, object>
            {
                { "label", L["Dashboard_Tables"] },
                { "data", timeSteps.Select(ts => reservations.Count(r =>
                        AppUtils.ParseTxTime(r.StartTime, TimeOnly.MinValue) <= ts &&
                        AppUtils.ParseTxTime(r.EndTime,   TimeOnly.MaxValue) >  ts)).ToList() }
            }
        };

        await UpdateChartAsync(labels, datasets);
    }

    /// <summary>
    /// Counts reservations starting exactly on each time step; a start time off the step grid is
    /// never counted.
    /// </summary>
    private async Task LoadDayReservationsChart()
    {
        var timeSteps = await GetTimeStepsAsync();
        var reservations = await GetDayReservationsAsync(SelectedSingleDate);
        SetPreviewTotals(reservations.Sum(r => r.NumPeople ?? 0));
        var labels = timeSteps.Select(ts => AppUtils.FormatUserTime(ts)).ToList();
        var datasets = new List<object>
        {
            new Dictionary<string, object>
            {
                { "label", L["Dashboard_ReservationCount"] },
                { "data", timeSteps.Select(ts => reservations.Count(r => r.StartTime == AppUtils.FormatTxTime(ts))).ToList() }
            }
        };

        await UpdateChartAsync(labels, datasets);
    }

    /// <summary>
    /// Returns the cached list when it exists and was loaded for the same start and end dates.
    /// Otherwise it fetches the full range and stores it with those dates.
    /// </summary>
    private async Task<List<ResReservation>> GetCachedRangeReservations()
    {
        if (_cachedRangeReservations != null &&
            _cachedRangeStart == PreviewStartDate &&
            _cachedRangeEnd == PreviewEndDate)
        {
            return _cachedRangeReservations;
        }

        var data = await AppUtils.ApiCall(async () =>
            await new ReservationsApi().GetReservationsAsync(
                AppUtils.FormatTxDate(PreviewStartDate),
                AppUtils.FormatTxDate(PreviewEndDate),
                null, null, "everything", null, true)
        );

        // A null API result is cached as an empty list, so the same range is not requested again
        // until the cache is invalidated or the range changes.
        _cachedRangeReservations = data ?? new List<ResReservation>();
        _cachedRangeStart = PreviewStartDate;
        _cachedRangeEnd = PreviewEndDate;

        return _cachedRangeReservations;
    }

    /// <summary>
    /// Clearing the list alone is enough, because a null list forces a refetch whatever the stored
    /// dates are.
    /// </summary>
    private void InvalidateRangeCache()
    {
        _cachedRangeReservations = null;
    }

    /// <summary>
    /// Sums guests per weekday across the whole preview range. The bars are totals, not averages,
    /// so longer ranges give taller bars.
    /// </summary>
    private async Task LoadRangeWeekdaysChart()
    {
        var result = await AppUtils.ApiCall(async () =>
            await new StatisticsApi().GuestdataAsync(AppUtils.FormatTxDate(PreviewStartDate), AppUtils.FormatTxDate(PreviewEndDate))
        );

        if (result?.Items == null)
        {
            StateHasChanged();
            return;
        }

        var totalDays = (PreviewEndDate - PreviewStartDate).TotalDays;
        var totalDaysCount = (int)totalDays + 1;
        var totalFromDb = result.Items.Sum(it =>
            (it.PeopleWalkin ?? 0) + (it.PeopleOnline ?? 0) + (it.PeopleLocal ?? 0));
        // The totals come from the guest-data items. For example, 200 guests over a 14-day range
        // gives an average of "14.3".
        SetPreviewTotals(totalFromDb, totalDaysCount);

        var weekdayNames = new[]
        {
            L["Dashboard_Monday"], L["Dashboard_Tuesday"], L["Dashboard_Wednesday"],
            L["Dashboard_Thursday"], L["Dashboard_Friday"], L["Dashboard_Saturday"], L["Dashboard_Sunday"]
        };

        var totals = new int[7];
        foreach (var item in result.Items)
        {
            var date = DateTime.Parse(item.Date);
            // DayOfWeek counts Sunday as 0. Adding 6 modulo 7 turns Monday into 0 and Sunday into
            // 6, matching the Monday-first order of weekdayNames.
            var dayOfWeek = ((int)date.DayOfWeek + 6) % 7;
            var guests = (item.PeopleWalkin ?? 0) + (item.PeopleOnline ?? 0) + (item.PeopleLocal ?? 0);
            totals[dayOfWeek] += guests;
        }

        var datasets = new List<object>
        {
            new Dictionary<string, object> { { "label", L["Dashboard_Guests"] }, { "data", totals.ToList() } }
        };

        await UpdateChartAsync(weekdayNames, datasets);
    }

    /// <summary>
    /// Shows canceled reservations per day as bars and the cancellation rate as a line on a second
    /// y axis.
    /// </summary>
    private async Task LoadRangeCancellationsChart()
    {
        // Canceled reservations are fetched fresh each time; the non-canceled list comes from the
        // range cache.
        var allCanceled = await AppUtils.ApiCall(async () =>
            await new ReservationsApi().GetReservationsAsync(
                AppUtils.FormatTxDate(PreviewStartDate),
                AppUtils.FormatTxDate(PreviewEndDate),
                null, null, "canceled", null, null)
        ) ?? new List<ResReservation>();

        var allReservations = await GetCachedRangeReservations();

        var daysCount = (int)(PreviewEndDate - PreviewStartDate).TotalDays + 1;
        // The headline total here is the number of cancellations, not a guest count.
        SetPreviewTotals(allCanceled.Count, daysCount);

        // Both lookups are keyed by the reservation's date string, with null dates mapped to "".
        // They are read with FormatTxDate of each calendar day, so days without data resolve to 0.
        var canceledByDate = allCanceled.GroupBy(r => r.Date).ToDictionary(g => g.Key ?? "", g => g.Count());
        var allByDate = allReservations.GroupBy(r => r.Date).ToDictionary(g => g.Key ?? "", g => g.Count());

        // Every calendar day in the range gets a slot, including days with no reservations, unlike
        // the guest-data charts that follow the API items.
        var dates = Enumerable.Range(0, daysCount).Select(i => PreviewStartDate.AddDays(i)).ToList();
        var largeRange = dates.Count > 60;
        var labels = dates.Select(d => largeRange ? d.ToString("MMM yy") : d.ToString("dd MMM")).ToList();

        var canceledCounts = dates.Select(d => canceledByDate.GetValueOrDefault(AppUtils.FormatTxDate(d), 0)).ToList();
        var cancelPercentages = dates.Select(d =>
        {
            var key = AppUtils.FormatTxDate(d);
            var canceled = canceledByDate.GetValueOrDefault(key, 0);
            // The rate's denominator adds the canceled count to that day's count from the cached
            // list. For example, 3 canceled and 27 others gives 3 / 30 = 10.0 percent.
            var total = allByDate.GetValueOrDefault(key, 0) + canceled;
            // Days with no reservations at all show a rate of 0 instead of dividing by zero.
            if (total <= 0) return 0.0;
            return Math.Round(100.0 * canceled / total, 1);
        }).ToList();

        var datasets = new List<object>
        {
            new Dictionary<string, object> { { "label", L["Dashboard_CanceledReservations"] }, { "data", canceledCounts }, { "type", "bar" }, { "yAxisID", "y" } },
            new Dictionary<string, object> { { "label", L["Dashboard_CancellationRate"] }, { "data", cancelPercentages }, { "type", "line" }, { "yAxisID", "y1" }, { "borderWidth", 2 }, { "pointRadius", 2 }, { "tension", 0.3 } }
        };

        // The bars use axis "y" on the left, with integer steps. The percentage line uses "y1" on
        // the right, and its gridlines are hidden so the two axes do not overlay each other.
        var chartOptions = new Dictionary<string, object>
        {
            {
                "scales", new Dictionary<string, object>
                {
                    {
                        "y", new Dictionary<string, object>
                        {
                            { "type", "linear" },
                            { "position", "left" },
                            { "min", 0 },
                            { "suggestedMax", 20 },
                            { "ticks", new Dictionary<string, object> { { "stepSize", 1 } } },
                            { "title", new Dictionary<string, object> { { "display", true }, { "text", L["Dashboard_CanceledReservations"] } } }
                        }
                    },
                    {
                        "y1", new Dictionary<string, object>
                        {
                            { "type", "linear" },
                            { "position", "right" },
                            { "min", 0 },
                            { "suggestedMax", 20 },
                            { "grid", new Dictionary<string, object> { { "drawOnChartArea", false } } },
                            { "title", new Dictionary<string, object> { { "display", true }, { "text", "%" } } }
                        }
                    }
                }
            }
        };

        await UpdateChartAsync(labels, datasets, chartOptions);
    }

    /// <summary>
    /// Counts reservations by party size in the range, while the headline totals come from guest
    /// data.
    /// </summary>
    private async Task LoadRangePartySizeChart()
    {
        var allReservations = await GetCachedRangeReservations();

        var totalDays = (PreviewEndDate - PreviewStartDate).TotalDays;
        var totalDaysCount = (int)totalDays + 1;
        var guestData = await AppUtils.ApiCall(async () =>
            await new StatisticsApi().GuestdataAsync(AppUtils.FormatTxDate(PreviewStartDate), AppUtils.FormatTxDate(PreviewEndDate))
        );
        var totalGuests = guestData?.Items?.Sum(it =>
            (it.PeopleWalkin ?? 0) + (it.PeopleOnline ?? 0) + (it.PeopleLocal ?? 0)) ?? 0;
        SetPreviewTotals(totalGuests, totalDaysCount);

        // Fixed buckets for 1 to 7 people plus "8+ Pax". The labels and data passed to the chart
        // both come from this dictionary.
        var partyCounts = new Dictionary<string, int>
        {
            {"1 Pax", 0}, {"2 Pax", 0}, {"3 Pax", 0}, {"4 Pax", 0},
            {"5 Pax", 0}, {"6 Pax", 0}, {"7 Pax", 0}, {"8+ Pax", 0}
        };

        foreach (var r in allReservations)
        {
            // A missing party size counts as 1. For example, 10 people falls into "8+ Pax", while
            // 0 or a negative size builds a key that the ContainsKey check below skips.
            var people = r.NumPeople ?? 1;
            var key = people >= 8 ? "8+ Pax" : $"{people} Pax";
            if (partyCounts.ContainsKey(key))
                partyCounts[key]++;
        }

        var datasets = new List<object>
        {
            new Dictionary<string, object>
            {
                { "label", L["Dashboard_Reservations"] },
                { "data", partyCounts.Values.ToList() }
            }
        };

        await UpdateChartAsync(partyCounts.Keys, datasets);
    }

    /// <summary>
    /// Sums guests by quarter-hour of start time across every reservation in the range.
    /// </summary>
    private async Task LoadRangePeakTimesChart()
    {
        var timeSteps = await GetTimeStepsAsync();
        var reservations = await GetCachedRangeReservations();

        var totalDaysChart = (PreviewEndDate - PreviewStartDate).TotalDays;
        var totalDaysCount = (int)totalDaysChart + 1;
        var guestData = await AppUtils.ApiCall(async () =>
            await new StatisticsApi().GuestdataAsync(AppUtils.FormatTxDate(PreviewStartDate), AppUtils.FormatTxDate(PreviewEndDate))
        );
        var totalGuests = guestData?.Items?.Sum(it =>
            (it.PeopleWalkin ?? 0) + (it.PeopleOnline ?? 0) + (it.PeopleLocal ?? 0)) ?? 0;
        SetPreviewTotals(totalGuests, totalDaysCount);

        // Each time step starts at zero guests; the keys must match the bucket times computed
        // below.
        var bucketCounts = timeSteps.ToDictionary(ts => ts, ts => 0);
        foreach (var r in reservations)
        {
            var start = AppUtils.ParseTxTime(r.StartTime, TimeOnly.MinValue);
            // Rounds the start minute down to the quarter-hour. For example, 18:37 gives minute
            // 30, and the reservation lands in the 18:30 bucket.
            var bucketMinute = (start.Minute / 15) * 15;
            var bucket = new TimeOnly(start.Hour, bucketMinute);
            // Starts outside the configured time steps have no bucket and are left out.
            if (bucketCounts.ContainsKey(bucket))
                bucketCounts[bucket] += r.NumPeople ?? 0;
        }

        var labels = timeSteps.Select(ts => AppUtils.FormatUserTime(ts)).ToList();
        var datasets = new List<object>
        {
            new Dictionary<string, object>
            {
                { "label", L["Dashboard_Guests"] },
                { "data", bucketCounts.Values.ToList() }
            }
        };

        await UpdateChartAsync(labels, datasets);
    }

    /// <summary>
    /// Plots, for each guest-data item, the share of online guests in that item's total.
    /// </summary>
    private async Task LoadRangeOnlineShareChart()
    {
        var result = await AppUtils.ApiCall(async () =>
            await new StatisticsApi().GuestdataAsync(AppUtils.FormatTxDate(PreviewStartDate), AppUtils.FormatTxDate(PreviewEndDate))
        );

        if (result?.Items == null)
        {
            StateHasChanged();
            return;
        }

        var totalDays = (PreviewEndDate - PreviewStartDate).TotalDays;
        var totalDaysCount = (int)totalDays + 1;
        SetPreviewTotals(result.Items.Sum(it =>
            (it.PeopleWalkin ?? 0) + (it.PeopleOnline ?? 0) + (it.PeopleLocal ?? 0)), totalDaysCount);

        // Here the label switch depends on the number of items, not on the span in days as in the
        // guest-data chart.
        var largeRange = result.Items.Count > 60;
        var labels = result.Items
            .Select(item =>
            {
                var day = DateTime.Parse(item.Date);
                if (!largeRange) return day.ToString("dd MMM");
                return day.ToString("MMM yy");
            })
            .ToList();

        var onlinePercentage = result.Items.Select(item =>
        {
            var total = (item.PeopleWalkin ?? 0) + (item.PeopleOnline ?? 0) + (item.PeopleLocal ?? 0);
            if (total <= 0) return 0;
            // Whole percentages, for example walk-in 2, online 3 and local 5 give 30; an item with
            // no guests shows 0.
            return (int)Math.Round(100.0 * (item.PeopleOnline ?? 0) / total);
        }).ToList();

        var datasets = new List<object>
        {
            new Dictionary<string, object> { { "label", L["Dashboard_OnlineShare"] + " %" }, { "data", onlinePercentage } }
        };

        await UpdateChartAsync(labels, datasets);
    }

    /// <summary>
    /// Runs LoadAll and then waits one minute, looping until the token is cancelled.
    /// </summary>
    private async Task PeriodicLoadAll(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            await LoadAll();

            try
            {
                // Cancelling during the wait throws TaskCanceledException, which is swallowed. The
                // loop condition then sees the cancelled token and ends.
                await Task.Delay(TimeSpan.FromMinutes(1), token);
            }
            catch (TaskCanceledException)
            {
            }
        }
    }
    
    // Menu Methods
    
    private async void HandlePreviewRangeChanged((DateTime? start, DateTime? end) range)
    {
        // A range with either end missing is ignored. An unchanged range also skips the reload.
        if (range.start == null || range.end == null)
        {
            return;
        }

        if (PreviewStartDate == range.start && PreviewEndDate == range.end)
        {
            return;
        }

        PreviewStartDate = range.start.Value;
        PreviewEndDate = range.end.Value;

        await LoadPreviewChart();
    }

    /// <summary>
    /// Switching modes resets the preview range. Day mode uses the single selected date; Range mode
    /// uses today through today plus 30 days, which is 31 days inclusive.
    /// </summary>
    private async void SelectChartViewMode(ChartViewMode mode)
    {
        if (mode == SelectedChartViewMode)
        {
            return;
        }

        SelectedChartViewMode = mode;
        
        // Set the date range according to the chart view mode
        if (mode == ChartViewMode.Day)
        {
            PreviewStartDate = SelectedSingleDate;
            PreviewEndDate = SelectedSingleDate;
        }
        else
        {
            PreviewStartDate = DateTime.Today;
            PreviewEndDate = DateTime.Today.AddDays(30);
        }
        
        // Re-renders before loading so the controls reflect the new mode while the chart data is
        // fetched.
        StateHasChanged();
        await LoadPreviewChart();
    }

    /// <summary>
    /// Ignores reselection of the current type; otherwise it stores the type and reloads the
    /// preview chart.
    /// </summary>
    private async void SelectDayChartType(DayChartType type)
    {
        if (type == SelectedDayChartType)
        {
            return;
        }

        SelectedDayChartType = type;
        StateHasChanged();
        await LoadPreviewChart();
    }

    private async void SelectRangeChartType(RangeChartType type)
    {
        if (type == SelectedRangeChartType)
        {
            return;
        }

        SelectedRangeChartType = type;
        StateHasChanged();
        await LoadPreviewChart();
    }

    /// <summary>
    /// Keeps the single date and both preview dates in step, so the Day loaders and the range
    /// helpers see the same day.
    /// </summary>
    private async void HandleSingleDateChanged(DateTime date)
    {
        if (date == SelectedSingleDate)
        {
            return;
        }
        
        SelectedSingleDate = date;
        PreviewStartDate = date;
        PreviewEndDate = date;
        
        await LoadPreviewChart();
    }

    /// <summary>
    /// Offers today and the next two days. Each choice goes through SetSingleDate, which reloads
    /// even when the date is unchanged.
    /// </summary>
    private async Task ShowSingleDateMenu(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        var builder = new ContextMenu.Builder();
        builder.AddItem(L["Dashboard_Today"], async () => await SetSingleDate(DateTime.Today));
        builder.AddItem(L["Dashboard_Tomorrow"], async () => await SetSingleDate(DateTime.Today.AddDays(1)));
        builder.AddItem(L["Dashboard_DayAfterTomorrow"], async () => await SetSingleDate(DateTime.Today.AddDays(2)));
        
        await dashboardContext.Show(builder.Items, args);
    }

    /// <summary>
    /// Sets the single date and collapses the preview range onto it, with no no-change check.
    /// </summary>
    private async Task SetSingleDate(DateTime date)
    {
        SelectedSingleDate = date;
        PreviewStartDate = date;
        PreviewEndDate = date;
        await LoadPreviewChart();
    }

    /// <summary>
    /// Assigns the range and reloads directly, bypassing the unchanged-range check of
    /// HandlePreviewRangeChanged.
    /// </summary>
    private async Task SetPreviewRange(DateTime Start, DateTime End)
    {
        PreviewStartDate = Start;
        PreviewEndDate = End;
        await LoadPreviewChart();
    }

    private async Task ShowPreviewDateMenu(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        var builder = new ContextMenu.Builder();
        
        // Next 7 days ends at today plus 6, giving 7 days inclusive. The 30 and 90 day entries add
        // 30 and 90 days to today.
        builder.AddItem(L["Dashboard_Next7Days"], async () => { var s = DateTime.Today.Date; var e = s.AddDays(6); await SetPreviewRange(s, e); });
        builder.AddItem(L["Dashboard_Next30Days"], async () => { var s = DateTime.Today.Date; var e = s.AddDays(30); await SetPreviewRange(s, e); });
        builder.AddItem(L["Dashboard_Next90Days"], async () => { var s = DateTime.Today.Date; var e = s.AddDays(90); await SetPreviewRange(s, e); });
        builder.AddSeparator();
        // Week, month and quarter bounds come from the StartOf and EndOf extension methods; the
        // week entries end six days after their start.
        builder.AddItem(L["Dashboard_ThisWeek"], async () => { var w = DateTime.Today.StartOfWeek(); var e = w.AddDays(6); await SetPreviewRange(w, e); });
        builder.AddItem(L["Dashboard_NextWeek"], async () => { var w = DateTime.Today.StartOfWeek().AddDays(7); var e = w.AddDays(6); await SetPreviewRange(w, e); });
        builder.AddSeparator();
        builder.AddItem(L["Dashboard_ThisMonth"], async () => { var s = DateTime.Today.StartOfMonth(); var e = s.EndOfMonth(); await SetPreviewRange(s, e); });
        builder.AddItem(L["Dashboard_NextMonth"], async () => { var s = DateTime.Today.StartOfMonth().AddMonths(1); var e = s.EndOfMonth(); await SetPreviewRange(s, e); });
        builder.AddSeparator();
        builder.AddItem(L["Dashboard_ThisQuarter"], async () => { var s = DateTime.Today.StartOfQuarter(); var e = s.EndOfQuarter(); await SetPreviewRange(s, e); });
        builder.AddItem(L["Dashboard_NextQuarter"], async () => { var s = DateTime.Today.StartOfQuarter().AddMonths(3); var e = s.EndOfQuarter(); await SetPreviewRange(s, e); });
        
        await dashboardContext.Show(builder.Items, args);
    }

    // Insights Section
    
    private int InsightCanceled;
    private int InsightUnconfirmedOnline;
    private int InsightOnlineCancellations;
    private int InsightWaitingList;
    
    /// <summary>
    /// Reloads today's reservation list and derives today's counters from it. It must run before
    /// LoadAnalysis, which reads TodayReservations and InsightCanceled.
    /// </summary>
    private async Task LoadInsights()
    {
        var todayReservations = await AppUtils.ApiCall(async () =>
            await new ReservationsApi().GetReservationsAsync(AppUtils.FormatTxDate(DateTime.Today), null, null, null, "everything", null, true)
        ) ?? new List<ResReservation>();
        
        TodayReservations = todayReservations;

        // Total, expected and departed guests are all sums of NumPeople over today's list, with a
        // missing size counted as 0.
        StatPeopleTotal = TodayReservations.Sum(r => r.NumPeople ?? 0);
        StatPeopleExpected = TodayReservations.Where(r => r.StatusGuest.IsNotStartedOrLate()).Sum(r => r.NumPeople ?? 0);
        StatPeopleGone = TodayReservations.Where(r => r.StatusGuest.ToGuestStatus() == GuestStatus.Done).Sum(r => r.NumPeople ?? 0);
        
        var canceledList = await AppUtils.ApiCall(async () =>
            await new ReservationsApi().GetReservationsAsync(AppUtils.FormatTxDate(DateTime.Today), null, null, null, "canceled", null, null)
        ) ?? new List<ResReservation>();

        // Today's cancellations come from a separate canceled-only request, since the main list is
        // fetched with the "everything" filter.
        InsightCanceled = canceledList.Count;

        // Both count requests start before either is awaited, so they run concurrently; a null
        // result becomes 0.
        var unconfirmedOnlineTask = AppUtils.ApiCall(async () =>
            await new StatisticsApi().UnconfirmedOnlineCountAsync());

        var onlineCancellationsTask = AppUtils.ApiCall(async () =>
            await new StatisticsApi().OnlineCancellationCountAsync());

        InsightUnconfirmedOnline = await unconfirmedOnlineTask ?? 0;
        InsightOnlineCancellations = await onlineCancellationsTask ?? 0;
        // Waiting-list entries are counted from today's list by type, without a separate request.
        InsightWaitingList = TodayReservations.Count(r => r.Type == "waiting_list");
    }
    
    // Analysis Section
    
    private int GuestMixWalkinPercent;
    private int GuestMixOnlinePercent;
    private int GuestMixLocalPercent;
    private int TodayGuestCount;
    private int LastWeekGuestCount;
    private int GuestCountTrend;
    private int GuestCountTrendPercent;
    private int TodayReservationCount;
    private int LastWeekReservationCount;
    private int ReservationCountTrend;
    private int ReservationCountTrendPercent;
    private int TodayCanceledCount;
    private int LastWeekCanceledCount;
    private int CanceledTrend;
    private int CanceledTrendPercent;
    private string LastWeekLabel = "";
    
    /// <summary>
    /// Computes today's guest mix and compares today's guests, reservations and cancellations with
    /// the same weekday one week earlier.
    /// </summary>
    private async Task LoadAnalysis()
    {
        var todayTotal = TodayReservations.Sum(r => r.NumPeople ?? 0);
        TodayGuestCount = todayTotal;

        // With no guests today, the three mix percentages keep their previous values.
        if (todayTotal > 0)
        {
            var walkIn = TodayReservations.Where(r => r.IsWalkin == true).Sum(r => r.NumPeople ?? 0);
            // A reservation flagged both online and walk-in counts only as walk-in; local is
            // whatever remains of the total.
            var online = TodayReservations.Where(r => r.IsOnlineReservation == true && r.IsWalkin != true).Sum(r => r.NumPeople ?? 0);
            var local  = todayTotal - walkIn - online;

            // Each share is rounded separately, so the three can add up to 99 or 101.
            GuestMixWalkinPercent = (int)Math.Round(100.0 * walkIn / todayTotal);
            GuestMixOnlinePercent = (int)Math.Round(100.0 * online / todayTotal);
            GuestMixLocalPercent = (int)Math.Round(100.0 * local / todayTotal);

            var percentSum = GuestMixWalkinPercent + GuestMixOnlinePercent + GuestMixLocalPercent;
            // Rounding leftovers go to the largest share, preferring local, then online. For
            // example, 1/1/1 guests round to 33/33/33 = 99, so local becomes 34.
            if (percentSum != 100 && percentSum > 0)
            {
                var difference = 100 - percentSum;
                if (GuestMixLocalPercent >= GuestMixWalkinPercent && GuestMixLocalPercent >= GuestMixOnlinePercent)
                    GuestMixLocalPercent += difference;
                else if (GuestMixOnlinePercent >= GuestMixWalkinPercent)
                    GuestMixOnlinePercent += difference;
                else
                    GuestMixWalkinPercent += difference;
            }
        }

        var lastWeekDate = DateTime.Today.AddDays(-7);
        // The "dd.MM" label names the compared day in the view.
        LastWeekLabel = lastWeekDate.ToString("dd.MM");
        var lastWeekListCount = await AppUtils.ApiCall(async () =>
            await new ReservationsApi().GetReservationsAsync(AppUtils.FormatTxDate(lastWeekDate), null, null, null, "everything", null, true)
        ) ?? new List<ResReservation>();
        LastWeekGuestCount = lastWeekListCount.Sum(r => r.NumPeople ?? 0);
        LastWeekReservationCount = lastWeekListCount.Count;

        TodayReservationCount = TodayReservations.Count;
        // Copied from the value LoadInsights just set, so the two must run in that order.
        TodayCanceledCount = InsightCanceled;

        var lastWeekCanceledList = await AppUtils.ApiCall(async () =>
            await new ReservationsApi().GetReservationsAsync(AppUtils.FormatTxDate(lastWeekDate), null, null, null, "canceled", null, null)
        ) ?? new List<ResReservation>();
        LastWeekCanceledCount = lastWeekCanceledList.Count;

        (GuestCountTrend, GuestCountTrendPercent) = CalculateTrend(TodayGuestCount, LastWeekGuestCount);
        (ReservationCountTrend, ReservationCountTrendPercent) = CalculateTrend(TodayReservationCount, LastWeekReservationCount);
        (CanceledTrend, CanceledTrendPercent) = CalculateTrend(TodayCanceledCount, LastWeekCanceledCount);
    }
    
    /// <summary>
    /// Sends the three percentages from LoadAnalysis to the JS guest-mix chart; calling it before
    /// LoadAnalysis shows stale values.
    /// </summary>
    private async Task LoadGuestMixChart()
    {
        await JS.InvokeVoidAsync("updateGuestMixChart", GuestMixWalkinPercent, GuestMixOnlinePercent, GuestMixLocalPercent);
    }
    
    /// <summary>
    /// Builds the compare menu. The "off" entry appears only while compare mode is active, and a
    /// check icon marks the active compare type only when compare mode is on.
    /// </summary>
    private async Task ShowCompareMenu(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        var builder = new ContextMenu.Builder();
        
        if (CompareMode)
        {
            builder.AddItem(L["Dashboard_CompareOff"], async () =>
            {
                CompareMode = false;
                StateHasChanged();
                await LoadPreviewChart();
            });
            builder.AddSeparator();
        }
        
        builder.AddItem(L["Dashboard_ComparePreviousWeek"], 
            SelectedCompareType == CompareType.PreviousWeek && CompareMode ? "mdi mdi-check" : "", 
            async () => await SetCompareType(CompareType.PreviousWeek));
        builder.AddItem(L["Dashboard_ComparePreviousMonth"], 
            SelectedCompareType == CompareType.PreviousMonth && CompareMode ? "mdi mdi-check" : "", 
            async () => await SetCompareType(CompareType.PreviousMonth));
        builder.AddItem(L["Dashboard_ComparePreviousYear"], 
            SelectedCompareType == CompareType.PreviousYear && CompareMode ? "mdi mdi-check" : "", 
            async () => await SetCompareType(CompareType.PreviousYear));
        
        await dashboardContext.Show(builder.Items, args);
    }
    
    /// <summary>
    /// Choosing any compare type also turns compare mode on, then reloads the preview chart.
    /// </summary>
    private async Task SetCompareType(CompareType type)
    {
        SelectedCompareType = type;
        CompareMode = true;
        StateHasChanged();
        await LoadPreviewChart();
    }
    
    /// <summary>
    /// A single day gives "dd.MM". A range gives both ends, for example "03.03 - 09.03".
    /// </summary>
    private string GetDateRangeLabel(DateTime start, DateTime end)
    {
        if (start == end)
        {
            return start.ToString("dd.MM");
        }
        return $"{start:dd.MM} - {end:dd.MM}";
    }
    
    /// <summary>
    /// Shifts the preview start by a week, month or year. The default arm shifts by the range
    /// length plus one day, so for a preview of 10 to 16 March it gives 3 March.
    /// </summary>
    private DateTime CompareStartDate
    {
        get
        {
            return SelectedCompareType switch
            {
                CompareType.PreviousWeek => PreviewStartDate.AddDays(-7),
                CompareType.PreviousMonth => PreviewStartDate.AddMonths(-1),
                CompareType.PreviousYear => PreviewStartDate.AddYears(-1),
                _ => PreviewStartDate.AddDays(-(PreviewEndDate - PreviewStartDate).TotalDays - 1)
            };
        }
    }
    
    /// <summary>
    /// Mirror of CompareStartDate for the end. The default arm ends the day before the preview
    /// starts, so for 10 to 16 March the comparison covers 3 to 9 March.
    /// </summary>
    private DateTime CompareEndDate
    {
        get
        {
            return SelectedCompareType switch
            {
                CompareType.PreviousWeek => PreviewEndDate.AddDays(-7),
                CompareType.PreviousMonth => PreviewEndDate.AddMonths(-1),
                CompareType.PreviousYear => PreviewEndDate.AddYears(-1),
                _ => PreviewStartDate.AddDays(-1)
            };
        }
    }

    // Helper Methods

    private async Task<List<ResReservation>> GetDayReservationsAsync(DateTime date)
    {
        // Only reuse the pre-loaded list when the requested date is today.
        if (date == DateTime.Today && TodayReservations.Any())
            return TodayReservations;

        // Any date other than today, or today with an empty pre-loaded list, is fetched; a null
        // result becomes an empty list.
        var data = await AppUtils.ApiCall(async () =>
            await new ReservationsApi().GetReservationsAsync(AppUtils.FormatTxDate(date), null, null, null, "everything", null, true)
        );
        return data ?? new List<ResReservation>();
    }

    /// <summary>
    /// Builds 15-minute steps between the configured display times. Missing defaults give midnight
    /// and the end of the day.
    /// </summary>
    private async Task<List<TimeOnly>> GetTimeStepsAsync()
    {
        var timeDefaults = await AppUtils.GetTimeDefaultsAsync();
        return AppUtils.GenerateTimeSteps(
            AppUtils.ParseTxTime(timeDefaults?.ShowFrom, TimeOnly.MinValue),
            AppUtils.ParseTxTime(timeDefaults?.ShowTo, TimeOnly.MaxValue),
            15);
    }

    /// <summary>
    /// Without a day count, only the guest total changes and the day count and average keep their
    /// previous values. For example, 90 guests over 7 days gives "12.9".
    /// </summary>
    private void SetPreviewTotals(int totalGuests, int? daysCount = null)
    {
        PreviewTotalGuests = totalGuests;
        if (daysCount.HasValue)
        {
            PreviewDaysCount = daysCount.Value;
            PreviewAvgPerDay = (daysCount.Value > 0 ? totalGuests / (double)daysCount.Value : 0).ToString("0.0");
        }
    }

    /// <summary>
    /// Every dedicated loader draws through this call; the fourth argument carries optional chart
    /// options, or null.
    /// </summary>
    private async Task UpdateChartAsync(IEnumerable<string> labels, List<object> datasets, object options = null)
    {
        await JS.InvokeVoidAsync("setChartData", "preview", labels, datasets, options);
        StateHasChanged();
    }

    /// <summary>
    /// The trend is the signed difference; the percent is its absolute size relative to the
    /// previous value. For example, 12 against 8 gives (4, 50), and 5 against 0 gives (5, 100).
    /// </summary>
    private (int trend, int percent) CalculateTrend(int current, int previous)
    {
        var trend = current - previous;
        var percent = previous > 0 ? (int)Math.Round(100.0 * Math.Abs(trend) / previous) : (current > 0 ? 100 : 0);
        return (trend, percent);
    }

    /// <summary>
    /// Occupied seats as a percentage of total seats from the summary; TablesPercent does the same
    /// for tables.
    /// </summary>
    private int SeatsPercent => CalcPercent(Summary?.SeatsOccupied, Summary?.SeatsTotal);
    private int TablesPercent => CalcPercent(Summary?.TablesOccupied, Summary?.TablesTotal);
    private int CalcPercent(int? occupied, int? total)
    {
        var o = occupied ?? 0;
        var t = total ?? 0;
        // A missing or non-positive total or occupancy gives 0.
        if (t <= 0 || o <= 0) return 0;
        // Clamped so overbooking shows at most 100. For example, 45 of 40 seats gives 113, which
        // is clamped to 100.
        return Math.Clamp((int)Math.Round(100.0 * o / t), 0, 100);
    }

    /// <summary>
    /// Headline figures for the preview chart, written by SetPreviewTotals and the guest-data
    /// branch of LoadPreviewChart.
    /// </summary>
    private int PreviewTotalGuests;
    private int PreviewDaysCount;
    /// <summary>
    /// Kept as a preformatted string, with one decimal place when computed.
    /// </summary>
    private string PreviewAvgPerDay = "0";

    /// <summary>
    /// Today's guest counters, recomputed from TodayReservations on each LoadInsights call.
    /// </summary>
    private int StatPeopleTotal;
    private int StatPeopleExpected;
    private int StatPeopleGone;

    private ModalBase<bool> helpModal;
    private string helpContent;
    private bool isLoadingHelpContent = false;

    /// <summary>
    /// Clears the old article and sets the loading flag before showing the modal, so the modal
    /// opens in its loading state while the article is fetched.
    /// </summary>
    private async Task OpenHelpModal()
    {
        helpContent = null;
        isLoadingHelpContent = true;
        helpModal?.Show();
        helpContent = await HelpService.GetArticleContentAsync("dashboard/uebersicht.md");
        isLoadingHelpContent = false;
        StateHasChanged();
    }

    private async Task StartDashboardTour()
    {
        // Resolves the help modal with true before the tour starts.
        helpModal?.SetResult(true);
        try
        {
            var jsonTour = await HelpService.GetTourAsync("dashboard");
            // Without a tour definition, no tour starts.
            if (jsonTour == null) return;

            var steps = jsonTour.Steps.Select(s =>
            {
                var step = new TourStep(s.Selector, s.Title, s.Description);

                // The date-controls step switches the chart to Range mode and re-renders before it
                // shows. It sets the field directly, so the preview dates and chart are not
                // reloaded as SelectChartViewMode would do.
                if (s.Selector == "#tour-db-datecontrols")
                {
                    step.BeforeShow = async () =>
                    {
                        SelectedChartViewMode = ChartViewMode.Range;
                        StateHasChanged();
                        await Task.Delay(50);
                    };
                    // Extra 100 ms delay for this step, on top of the 50 ms wait inside
                    // BeforeShow.
                    step.DelayAfterAction = 100;
                }

                return step;
            }).ToList();

            var tourComponent = TourService.GetTourComponent();
            // No tour starts if the tour service has no tour component to return.
            if (tourComponent != null)
            {
                await tourComponent.StartWithSteps(steps);
            }
        }
        catch (Exception ex)
        {
            // Any failure while loading or starting the tour is only written to the console; the
            // page keeps working.
            Console.WriteLine("Tour error: " + ex.Message);
        }
    }
}
