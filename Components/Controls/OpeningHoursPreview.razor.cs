/*
 * Shows a modal that previews reservation opening hours as one horizontal bar per day, from today
 * through the chosen number of months. ShowAsync stores the general and special reservation-time
 * lists, then starts LoadPreviewAsync and opens the modal. LoadPreviewAsync runs GeneratePreview,
 * then BuildChartDataAsync. BuildChartDataAsync reads the visible time window, fetches online
 * locks and fills chartData from the same lists. The render tree draws each day's blocks as SVG
 * rectangles scaled to the showFrom–showTo window. Type filters and the month selector change
 * shared fields and trigger a re-render or a full reload.
 */
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls;

public class OpeningHoursPreview : ComponentBase
{
    [Inject] private LocalizationService L { get; set; }
    [Inject] private AppUtils AppUtils { get; set; }

    /// <summary>
    /// Set by the reference capture at the end of BuildRenderTree, so it exists only after the
    /// first render; ShowAsync and the Close button both use it.
    /// </summary>
    private ModalBase<bool> _modal;
    private List<ChartDay> chartData = [];
    private List<ResAdminGeneralReservationTime> _reservationTimes = [];
    private List<ResAdminSpecialReservationTime> _specialReservationTimes = [];
    private List<ResOnlinelock> onlineLocks = [];
    /// <summary>
    /// Block types currently drawn and listed in tooltips; it starts with every type in
    /// AllBlockTypes, so all four filter chips begin checked.
    /// </summary>
    private HashSet<string> visibleTypes = [..AllBlockTypes];
    private int _selectedMonths = 3;
    /// <summary>
    /// Bound to the period select; assigning a different value reloads the whole preview, while
    /// assigning the same value does nothing.
    /// </summary>
    private int selectedMonths
    {
        get => _selectedMonths;
        set
        {
            if (_selectedMonths != value)
            {
                _selectedMonths = value;
                RefreshPreviewAsync();
            }
        }
    }

    /// <summary>
    /// Null while a load is in progress; the body shows the spinner instead of the chart until
    /// GeneratePreview assigns it.
    /// </summary>
    private List<PreviewEntry> previewEntries;
    private static readonly string[] AllBlockTypes = ["open", "special", "block", "softblock"];
    /// <summary>
    /// Start and end of the time-of-day window every bar is scaled to, taken from the time defaults
    /// in BuildChartDataAsync.
    /// </summary>
    private TimeSpan showFrom;
    private TimeSpan showTo;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenComponent<ValreFen.Components.Modals.ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", (object)"modal--lg");
        builder.AddAttribute(2, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((header) => {
            header.AddContent(3, string.Format(L["Preview_Title"], selectedMonths));
        }));
        builder.AddAttribute(4, "Body", (Microsoft.AspNetCore.Components.RenderFragment)((body) => {
            body.OpenElement(5, "div");
            body.AddAttribute(6, "class", "preview-toolbar");
            body.AddAttribute(7, "b-wjhp4xdfjh");
            body.OpenComponent<TxSelect<int>>(8);
            body.AddComponentParameter(9, "Label", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Period"])));
            body.AddComponentParameter(10, "Options", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<SelectOption<int>>>(MonthSelectOptions)));
            body.AddComponentParameter(11, "Value", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(selectedMonths)));
            body.AddComponentParameter(12, "ValueChanged", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, value => selectedMonths = value, selectedMonths)))));
            body.CloseComponent();
            body.AddMarkupContent(13, "\r\n\r\n            ");
            body.OpenElement(14, "div");
            body.AddAttribute(15, "class", "preview-filters");
            body.AddAttribute(16, "b-wjhp4xdfjh");
            foreach ((string label, string type, string color) in FilterOptions)
            {
                body.OpenElement(17, "label");
                body.AddAttribute(18, "class", "filter-chip " + (visibleTypes.Contains(type) ? "active" : ""));
                body.AddAttribute(19, "b-wjhp4xdfjh");
                body.OpenElement(20, "input");
                body.AddAttribute(21, "type", "checkbox");
                body.AddAttribute(22, "checked", visibleTypes.Contains(type));
                body.AddAttribute(23, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, (Microsoft.AspNetCore.Components.ChangeEventArgs e) => OnTypeToggled(e.Value is true, type)));
                body.AddAttribute(24, "b-wjhp4xdfjh");
                body.CloseElement();
                body.AddMarkupContent(25, "\r\n                        ");
                body.OpenElement(26, "span");
                body.AddAttribute(27, "class", "chip-color");
                body.AddAttribute(28, "style", "background-color: " + color + ";");
                body.AddAttribute(29, "b-wjhp4xdfjh");
                body.CloseElement();
                body.AddMarkupContent(30, "\r\n                        ");
                body.AddContent(31, label);
                body.CloseElement();
            }
            body.CloseElement();
            body.CloseElement();
            if (previewEntries == null)
            {
                body.AddMarkupContent(32, "<div class=\"page-loading\" b-wjhp4xdfjh><span class=\"spinner\" b-wjhp4xdfjh></span></div>");
            }
            else
            {
                // Width of the window in minutes, forced to 1 when zero or negative so the
                // percentage divisions below never divide by zero; 08:00–22:00 gives 840.
                double totalMinutes = (showTo - showFrom).TotalMinutes;
                if (totalMinutes <= 0) totalMinutes = 1;
                body.OpenElement(33, "div");
                body.AddAttribute(34, "class", "chart-row header-row");
                body.AddAttribute(35, "b-wjhp4xdfjh");
                body.AddMarkupContent(36, "<span class=\"chart-day\" b-wjhp4xdfjh></span>\r\n                <span class=\"chart-date\" b-wjhp4xdfjh></span>\r\n                ");
                body.OpenElement(37, "div");
                body.AddAttribute(38, "class", "preview-header-times");
                body.AddAttribute(39, "b-wjhp4xdfjh");
                foreach (TimeSpan headerTime in GetHeaderTimes())
                {
                    // Only even hours get a header label; with 08:00–22:00 the labels are 08:00,
                    // 10:00 … 22:00, and 10:00 sits at 120 / 840 × 100 ≈ 14.29 %.
                    if (headerTime.Hours % 2 == 0)
                    {
                        double leftPercent = (headerTime - showFrom).TotalMinutes / totalMinutes * 100.0;
                        body.OpenElement(40, "span");
                        // Invariant culture keeps the decimal point a dot, so CSS can read the
                        // value in cultures that use a comma.
                        body.AddAttribute(41, "style", "left: " + leftPercent.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "%");
                        body.AddAttribute(42, "b-wjhp4xdfjh");
                        body.AddContent(43, headerTime.ToString("hh\\:mm"));
                        body.CloseElement();
                    }
                }
                body.CloseElement();
                body.CloseElement();
                body.OpenElement(44, "div");
                body.AddAttribute(45, "class", "preview-chart");
                body.AddAttribute(46, "b-wjhp4xdfjh");
                foreach (ChartDay day in chartData)
                {
                    bool isSunday = day.Date.DayOfWeek == DayOfWeek.Sunday;
                    // Sunday rows get an extra CSS class so weeks can be told apart in the chart.
                    string rowClass = "chart-row" + (isSunday ? " sunday" : "");
                    body.OpenElement(47, "div");
                    body.AddAttribute(48, "class", rowClass);
                    body.AddAttribute(49, "b-wjhp4xdfjh");
                    body.OpenElement(50, "span");
                    body.AddAttribute(51, "class", "chart-day");
                    body.AddAttribute(52, "b-wjhp4xdfjh");
                    body.AddContent(53, day.Date.ToString("ddd", System.Globalization.CultureInfo.CurrentCulture));
                    body.CloseElement();
                    body.AddMarkupContent(54, "\r\n                        ");
                    body.OpenElement(55, "span");
                    body.AddAttribute(56, "class", "chart-date");
                    body.AddAttribute(57, "b-wjhp4xdfjh");
                    body.AddContent(58, day.Date.ToString("dd.MM"));
                    body.CloseElement();
                    body.AddMarkupContent(59, "\r\n                        ");
                    body.OpenElement(60, "svg");
                    // The bar uses a fixed 1000-unit-wide coordinate space stretched to the
                    // element, so x positions below are window fractions times 1000.
                    body.AddAttribute(61, "viewBox", "0 0 1000 20");
                    body.AddAttribute(62, "preserveAspectRatio", "none");
                    body.AddAttribute(63, "class", "chart-bar");
                    body.AddAttribute(64, "b-wjhp4xdfjh");
                    body.OpenElement(65, "title");
                    body.AddAttribute(66, "b-wjhp4xdfjh");
                    body.AddContent(67, GetTooltipText(day));
                    body.CloseElement();
                    body.AddMarkupContent(68, "\r\n\r\n                            ");
                    // Striped fill pattern referenced by the softblock rectangles as
                    // url(#diagonalStripes).
                    body.AddMarkupContent(69, "<defs b-wjhp4xdfjh><pattern id=\"diagonalStripes\" patternUnits=\"userSpaceOnUse\" width=\"6\" height=\"6\" patternTransform=\"rotate(45)\" b-wjhp4xdfjh><rect width=\"3\" height=\"6\" fill=\"var(--danger)\" b-wjhp4xdfjh></rect></pattern></defs>");
                    totalMinutes = (showTo - showFrom).TotalMinutes;
                    if (totalMinutes <= 0) totalMinutes = 1;
                    foreach (TimeSpan tick in GetHeaderTimes())
                    {
                        // Grid line position in the 1000-unit space; for 10:00 in an 08:00–22:00
                        // window, 120 / 840 × 1000 ≈ 142.86, rounded to 143.
                        double headerPercent = (((tick - showFrom).TotalMinutes / totalMinutes) * 1000.0);
                        double x = Math.Round(headerPercent);
                        // Ticks are showFrom plus whole hours, so they share showFrom's minutes; a
                        // window starting at 08:30 has no major ticks and therefore no hour
                        // numbers inside the bars.
                        bool isMajor = tick.Minutes == 0 && tick.Hours % 2 == 0;
                        body.OpenElement(70, "line");
                        body.AddAttribute(71, "x1", x);
                        body.AddAttribute(72, "y1", "0");
                        body.AddAttribute(73, "x2", x);
                        body.AddAttribute(74, "y2", "20");
                        body.AddAttribute(75, "class", (isMajor ? "grid-line-full" : "grid-line"));
                        body.AddAttribute(76, "b-wjhp4xdfjh");
                        body.CloseElement();
                        if (isMajor)
                        {
                            body.AddContent(77, (Microsoft.AspNetCore.Components.MarkupString)($"<text x=\"{x}\" y=\"13\" class=\"hour-label\">{tick.Hours}</text>"));
                        }
                    }
                    // Only blocks of visible types that overlap the window are drawn; ordering
                    // puts hard blocks last so they are painted on top of the other rectangles,
                    // and OrderBy keeps the original order within each group.
                    foreach (TimeBlock block in day.Blocks.Where(b => visibleTypes.Contains(b.Type) && b.Start < showTo && b.End > showFrom).OrderBy(b => b.Type == "block" ? 1 : 0))
                    {
                        // Clips the block to the window; a 07:00–09:30 block in an 08:00 window
                        // becomes 08:00–09:30, giving x = 0 and width 90 / 840 × 1000 ≈ 107.14.
                        TimeSpan visibleStart = block.Start < showFrom ? showFrom : block.Start;
                        TimeSpan visibleEnd = block.End > showTo ? showTo : block.End;
                        double xPercent = (((visibleStart - showFrom).TotalMinutes / totalMinutes) * 1000.0);
                        double wPercent = (((visibleEnd - visibleStart).TotalMinutes / totalMinutes) * 1000.0);
                        // A block with no positive visible width is skipped rather than drawn as
                        // an empty or negative rectangle.
                        if (wPercent <= 0) continue;
                        string fill = block.Type switch
                        {
                            "open" => "var(--primary)",
                            "special" => "var(--primary-light-solid)",
                            "block" => "var(--danger)",
                            "softblock" => "url(#diagonalStripes)",
                            _ => "var(--gray-300)"
                        };
                        // Soft blocks are drawn semi-transparent so the opening underneath stays
                        // visible through the stripes.
                        string opacity = block.Type == "softblock" ? "0.6" : "1";
                        body.OpenElement(78, "rect");
                        body.AddAttribute(79, "x", (xPercent.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                        body.AddAttribute(80, "width", (wPercent.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                        body.AddAttribute(81, "height", "20");
                        body.AddAttribute(82, "fill", fill);
                        body.AddAttribute(83, "opacity", opacity);
                        body.AddAttribute(84, "b-wjhp4xdfjh");
                        body.CloseElement();
                    }
                    body.CloseElement();
                    body.CloseElement();
                }
                body.CloseElement();
            }
        }));
        builder.AddAttribute(85, "Footer", (Microsoft.AspNetCore.Components.RenderFragment)((footer) => {
            footer.OpenElement(86, "div");
            footer.AddAttribute(87, "class", "modal-footer-right");
            footer.AddAttribute(88, "b-wjhp4xdfjh");
            footer.OpenElement(89, "button");
            footer.AddAttribute(90, "class", "btn btn-secondary");
            // Closing resolves the modal with false; it is the only button in the footer.
            footer.AddAttribute(91, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { _modal.SetResult(false); }));
            footer.AddAttribute(92, "b-wjhp4xdfjh");
            footer.AddContent(93, L["Close"]);
            footer.CloseElement();
            footer.CloseElement();
        }));
        builder.AddComponentReferenceCapture(94, (value) => {
            _modal = (ValreFen.Components.Modals.ModalBase<bool>)value;
        }
        );
        builder.CloseComponent();
    }

    /// <summary>
    /// Call only after the component has rendered once, because _modal comes from the reference
    /// capture. The load is started without being awaited, so the modal opens showing the spinner
    /// and LoadPreviewAsync re-renders when the data is ready.
    /// </summary>
    public async Task ShowAsync(List<ResAdminGeneralReservationTime> general, List<ResAdminSpecialReservationTime> special)
    {
        _reservationTimes = general;
        _specialReservationTimes = special;
        // Clearing previewEntries before the re-render makes the body show the spinner instead of
        // data from an earlier call.
        previewEntries = null;
        StateHasChanged();
        LoadPreviewAsync();
        await _modal.Show();
    }

    /// <summary>
    /// Order matters: GeneratePreview fills previewEntries, BuildChartDataAsync sets the window and
    /// chartData, and the final render runs through InvokeAsync because this can continue after
    /// awaits outside the renderer's context.
    /// </summary>
    private async Task LoadPreviewAsync()
    {
        await GeneratePreview(DateTime.Today, selectedMonths);
        await BuildChartDataAsync();
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Resets to the loading state and re-renders before reloading with the current selectedMonths.
    /// </summary>
    private async Task RefreshPreviewAsync()
    {
        previewEntries = null;
        StateHasChanged();
        await LoadPreviewAsync();
    }

    /// <summary>
    /// Builds a date-ordered list of preview entries from startDate through startDate plus months,
    /// inclusive at both ends. Special dates replace the general schedule for that day. A marker
    /// entry with HeaderLabel is inserted on each day where a different general schedule starts to
    /// apply.
    /// </summary>
    private async Task GeneratePreview(DateTime startDate, int months)
    {
        DateTime endDate = startDate.AddMonths(months);
        var entries = new List<PreviewEntry>();

        // Sorted ascending by effective date so LastOrDefault below finds the latest schedule
        // already in force on a given day.
        var weekdayTimes = _reservationTimes
            .Select(rt => new { FromDate = DateTime.Parse(rt.FromDate), Times = rt.Times })
            .OrderBy(x => x.FromDate)
            .ToList();
        // Keyed by parsed date; DateTime.Parse throws on unparseable text, and ToDictionary throws
        // if two special entries parse to the same date.
        var specialMap = _specialReservationTimes
            .ToDictionary(s => DateTime.Parse(s.Date), s => s.Times);

        ResAdminGeneralReservationTime matchingRow = null;
        DateTime? currentStart = null;

        // startDate comes from DateTime.Today and carries a midnight time, so the lookups only
        // match keys that parse to midnight.
        for (var date = startDate; date <= endDate; date = date.AddDays(1))
        {
            if (specialMap.TryGetValue(date, out var specialTimes))
            {
                entries.AddRange(specialTimes.Select(t => new PreviewEntry
                {
                    Date = date,
                    StartTime = t.StartTime,
                    EndTime = t.EndTime,
                    CloseTime = t.CloseTime,
                    MaxDuration = t.MaxDuration,
                    IsSpecial = true
                }));
                // A special day skips the general lookup entirely, so a general schedule that
                // starts on a special date gets its marker on the next non-special day.
                continue;
            }

            var active = weekdayTimes.LastOrDefault(g => g.FromDate <= date);
            // A marker is added only when the schedule in force changes; currentStart remembers
            // the last one, so the first covered day always gets a marker.
            if (active != null && currentStart != active.FromDate)
            {
                currentStart = active.FromDate;
                // The row is found by comparing its stored FromDate text with the yyyy-MM-dd form,
                // so matchingRow is only set when the text is stored that way.
                matchingRow = _reservationTimes.FirstOrDefault(r => r.FromDate == currentStart.Value.ToString("yyyy-MM-dd"));
                entries.Add(new PreviewEntry
                {
                    Date = date,
                    HeaderLabel = string.Format(L["Preview_NewOpeningHours"], currentStart?.ToString("dd.MM.yyyy"))
                });
            }

            // Days before any schedule applies, or whose row was not matched, produce no time
            // entries.
            if (matchingRow == null) continue;

            int weekday = (int)date.DayOfWeek;
            // Maps .NET's Sunday = 0 to 7, giving the Monday = 1 … Sunday = 7 numbering that the
            // Weekday values are compared against.
            if (weekday == 0) weekday = 7;

            var weekdayEntries = matchingRow.Times
                .Where(t => t.Weekday == weekday)
                .Select(t => new PreviewEntry
                {
                    Date = date,
                    StartTime = t.StartTime,
                    EndTime = t.EndTime,
                    CloseTime = t.CloseTime,
                    MaxDuration = t.MaxDuration,
                    IsSpecial = false
                });

            entries.AddRange(weekdayEntries);
        }

        previewEntries = entries.OrderBy(x => x.Date).ToList();
    }

    /// <summary>
    /// One chip per block type, matching AllBlockTypes; soft and hard blocks share the danger
    /// colour on the chip and differ only in how their bars are filled.
    /// </summary>
    private List<(string label, string type, string color)> FilterOptions => new()
    {
        (L["Preview_OpeningHours"], "open", "var(--primary)"),
        (L["Preview_SpecialHours"], "special", "var(--primary-light-solid)"),
        (L["Preview_SoftBlock"], "softblock", "var(--danger)"),
        (L["Preview_HardBlock"], "block", "var(--danger)"),
    };

    /// <summary>
    /// Only re-renders; the loaded data is untouched, so toggling a filter needs no reload.
    /// </summary>
    private void OnTypeToggled(bool isChecked, string type)
    {
        if (isChecked) visibleTypes.Add(type);
        else visibleTypes.Remove(type);
        StateHasChanged();
    }

    /// <summary>
    /// Hover text for a day's bar, one line per visible block, such as "softblock: 09:00–10:30
    /// (note)". Unlike the drawn rectangles, blocks outside the showFrom–showTo window are still
    /// listed.
    /// </summary>
    private string GetTooltipText(ChartDay day) =>
        string.Join("\n", day.Blocks.Where(b => visibleTypes.Contains(b.Type)).Select(block =>
        {
            string label = string.IsNullOrEmpty(block.Label) ? "" : $" ({block.Label})";
            return $"{block.Type}: {block.Start:hh\\:mm}–{block.End:hh\\:mm}{label}";
        }));

    /// <summary>
    /// Produces one ChartDay per date from today through today plus selectedMonths, inclusive. Each
    /// day holds its opening blocks plus the active online locks that start on that date. It also
    /// sets showFrom and showTo, which the render uses.
    /// </summary>
    private async Task BuildChartDataAsync()
    {
        var from = DateTime.Today;
        var to = from.AddMonths(selectedMonths);

        var timeDefaults = await AppUtils.GetTimeDefaultsAsync(false);
        // Falls back to 08:00 and 22:00 when the defaults are missing or not parseable as a
        // TimeSpan.
        showFrom = TimeSpan.TryParse(timeDefaults?.ShowFrom, out var timeStart) ? timeStart : TimeSpan.FromHours(8);
        showTo = TimeSpan.TryParse(timeDefaults?.ShowTo, out var timeEnd) ? timeEnd : TimeSpan.FromHours(22);

        // Locks for the whole range are fetched in one call and then split by day below.
        onlineLocks = await new OnlineLocksApi().GetOnlineLocksAsync(from.ToString("yyyy-MM-dd"), to.ToString("yyyy-MM-dd"));

        var allDaysData = new List<ChartDay>();
        for (var day = from; day <= to; day = day.AddDays(1))
        {
            var chartDay = new ChartDay { Date = day };

            chartDay.Blocks.AddRange(GetOpeningsForDay(day));

            var blocks = onlineLocks
                .Where(l =>
                {
                    // Locks whose Start cannot be parsed are dropped instead of throwing inside
                    // the loop.
                    if (DateTime.TryParse(l.Start, out var _))
                        return DateTime.Parse(l.Start).Date == day.Date;

                    return false;
                })
                .Where(l => l.Active == true)
                .Select(l => new TimeBlock
                {
                    Start = DateTime.Parse(l.Start).TimeOfDay,
                    End = DateTime.Parse(l.End).TimeOfDay,
                    Type = (l.Open == true) ? "softblock" : "block",
                    Label = l.Locknote,
                });
            chartDay.Blocks.AddRange(blocks);
            allDaysData.Add(chartDay);
        }
        // Assigned only after every day is built, so a render in between never sees a half-filled
        // list.
        chartData = allDaysData;
    }

    /// <summary>
    /// Returns the opening blocks for one date. A special entry for that exact yyyy-MM-dd date
    /// wins, and only its times are used. Otherwise the latest general schedule effective on or
    /// before the date supplies that weekday's times. Time pairs that fail to parse are silently
    /// skipped.
    /// </summary>
    private List<TimeBlock> GetOpeningsForDay(DateTime date)
    {
        var blocks = new List<TimeBlock>();

        var special = _specialReservationTimes.FirstOrDefault(x => x.Date == date.ToString("yyyy-MM-dd"));
        if (special != null)
        {
            foreach (var t in special.Times)
            {
                if (TimeSpan.TryParse(t.StartTime, out var start) 
                        && TimeSpan.TryParse(t.EndTime, out var end))
                {
                    blocks.Add(new TimeBlock
                    {
                        Start = start,
                        End = end,
                        Type = "special",
                        Label = "",
                    });
                }
            }
            return blocks;
        }

        // Sorting newest first and taking the first row not after the date picks the schedule in
        // force; DateTime.Parse throws if any FromDate cannot be parsed.
        var timesTable = _reservationTimes.OrderByDescending(x => DateTime.Parse(x.FromDate))
                                    .FirstOrDefault(x => DateTime.Parse(x.FromDate) <= date);
        if (timesTable != null)
        {
            int weekday = (int)date.DayOfWeek;
            // Same Sunday-to-7 mapping as in GeneratePreview.
            if (weekday == 0) weekday = 7;

            foreach (var t in timesTable.Times.Where(x => x.Weekday == weekday))
            {
                if (TimeSpan.TryParse(t.StartTime, out var start) && TimeSpan.TryParse(t.EndTime, out var end))
                {
                    blocks.Add(new TimeBlock
                    {
                        Start = start,
                        End = end,
                        Type = "open",
                        Label = ""
                    });
                }
            }
        }

        return blocks;
    }

    /// <summary>
    /// One tick per whole hour from showFrom; 08:00–22:00 gives 14 + 1 = 15 ticks. The hour count
    /// is truncated, so a window of 8.5 hours yields 9 ticks, and a negative count would make
    /// Enumerable.Range throw.
    /// </summary>
    private List<TimeSpan> GetHeaderTimes() =>
        Enumerable.Range(0, (int)(showTo - showFrom).TotalHours + 1)
            .Select(i => showFrom.Add(TimeSpan.FromHours(i))).ToList();

    /// <summary>
    /// The single month uses the singular text key and the others use the plural one; the values
    /// are the month counts passed to selectedMonths.
    /// </summary>
    private List<SelectOption<int>> MonthSelectOptions =>
        new()
        {
            new SelectOption<int>(1, string.Format(L["Preview_MonthCount"], 1), null, null),
            new SelectOption<int>(3, string.Format(L["Preview_MonthsCount"], 3), null, null),
            new SelectOption<int>(6, string.Format(L["Preview_MonthsCount"], 6), null, null),
            new SelectOption<int>(12, string.Format(L["Preview_MonthsCount"], 12), null, null)
        };

    /// <summary>
    /// One row of the generated preview: either a time entry copied from a general or special
    /// schedule, or a marker whose only payload is HeaderLabel.
    /// </summary>
    private class PreviewEntry
    {
        public DateTime Date { get; set; }
        public bool IsSpecial { get; set; }
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public string CloseTime { get; set; } = "";
        public string MaxDuration { get; set; } = "";
        public string HeaderLabel { get; set; }
    }
    /// <summary>
    /// One span of a day's bar; Type is one of the AllBlockTypes values and selects the fill, the
    /// filter and the draw order.
    /// </summary>
    public class TimeBlock
    {
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
        public string Type { get; set; } = "open";
        public string Label { get; set; }
    }
    /// <summary>
    /// One day's row in the chart, holding its opening blocks first and then its lock blocks, in
    /// the order BuildChartDataAsync adds them.
    /// </summary>
    public class ChartDay
    {
        public DateTime Date { get; set; }
        public List<TimeBlock> Blocks { get; set; } = [];
    }
}
