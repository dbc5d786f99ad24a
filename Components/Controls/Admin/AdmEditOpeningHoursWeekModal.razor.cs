/*
 * Provides an admin modal that edits one week of opening hours as seven weekday rows of time
 * blocks placed on a horizontal hour scale. ShowAsync loads an existing week and ShowNewAsync
 * starts an empty one that can be filled from a stored template week; both load the timeline hour
 * range, reset the working list and dirty flag, and then await the modal's result. After a show
 * call has created the .NET reference, the next render starts the TimelineDrag script on the
 * container. Drag, copy and delete gestures come back through the JSInvokable handlers, which find
 * entries by per-instance keys held in _entryKeys. SaveAsync sends the whole working list to
 * AdminApi under the week's start date. On a true result, OnSaved is raised.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

/// <summary>
/// Edits one week's reservation times, rendered into a ModalBase&lt;bool&gt;, and reports a saved
/// result through OnSaved.
/// </summary>
public class AdmEditOpeningHoursWeekModal : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = default!;
    [Inject] private LocalizationService L { get; set; } = default!;
    [Inject] private AppUtils AppUtils { get; set; } = default!;

    /// <summary>
    /// Invoked with true after the modal closes with a true result, which SaveAsync sets after a
    /// successful save.
    /// </summary>
    [Parameter] public EventCallback<bool> OnSaved { get; set; }

    /// <summary>
    /// Working copy of the week's slots. Rows render from it, every edit changes it in place, and
    /// SaveAsync sends this list as it stands.
    /// </summary>
    private List<ReqAdminReservationTime> WeekEntries = new();
    private List<string> AvailableTimes = new();
    private List<string> AvailableDurations = new();
    private bool isNew = false;
    /// <summary>
    /// Set by each edit and cleared on load, successful save or discard. ConfirmCloseAsync asks
    /// before closing only while it is true.
    /// </summary>
    private bool isDirty = false;
    private ModalBase<bool> Modal = default!;
    /// <summary>
    /// True while SaveAsync is waiting on the API. It disables both footer buttons and shows the
    /// spinner.
    /// </summary>
    private bool isSaving = false;
    /// <summary>
    /// The week's start date. For an existing week it is parsed from the stored FromDate, and it is
    /// also the date under which the week is saved.
    /// </summary>
    private DateTime WeekFromDate = DateTime.Today;
    /// <summary>
    /// Gives each instance its own element id prefix, so the script and the delete zone ("-delete"
    /// suffix) target only this modal's markup.
    /// </summary>
    private readonly string _containerId = $"oh-week-{Guid.NewGuid().ToString("N").Substring(0, 8)}";

    /// <summary>
    /// Stored weeks offered as templates and used to reject a duplicate start date. Only
    /// ShowNewAsync loads it.
    /// </summary>
    private List<ResAdminGeneralReservationTime> AllOpeningHours = new();
    private bool? showCopy = false;
    private bool? includePast = false;
    private List<SelectOption<string>> _templateOptions = new();
    private List<SelectOption<string>> TemplateOptions => _templateOptions;

    /// <summary>
    /// Reference handed to the script so it can call the JSInvokable handlers. A show call creates
    /// it and DisposeAsync disposes it.
    /// </summary>
    private DotNetObjectReference<AdmEditOpeningHoursWeekModal>? _dotNetRef;
    private bool _jsInitialized = false;

    // Tracks unique keys per entry so that value-equal but distinct entries don't collide (e.g. identical 9:00-14:00 entries on different days)
    private readonly Dictionary<ReqAdminReservationTime, string> _entryKeys = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Defaults cover 06:00 to 24:00, and LoadTimelineConfig overwrites them. Block and hour-marker
    /// positions are percentages of this range.
    /// </summary>
    private int TimelineStartHour = 6;
    private int TimelineEndHour = 24;
    /// <summary>
    /// Matches the markers that LoadTimelineConfig builds for the default 6 to 24 range, so the
    /// scale is complete even before a show call.
    /// </summary>
    private int[] TimelineHours = [6, 8, 10, 12, 14, 16, 18, 20, 22, 24];
    /// <summary>
    /// Row order, Monday-style 1 first and 7 last. The values are compared with each entry's
    /// Weekday.
    /// </summary>
    private static readonly int[] Weekdays = [1, 2, 3, 4, 5, 6, 7];

    // Currently selected entry for inline editing (click to open/close)
    private ReqAdminReservationTime? _editingEntry;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        {
            builder.OpenComponent<ValreFen.Components.Modals.ModalBase<bool>>(0);
            builder.AddComponentParameter(1, "Class", "modal--lg");
            // The modal calls this before a cancel. A false return keeps the modal open, which
            // lets unsaved changes be confirmed first.
            builder.AddComponentParameter(2, "OnBeforeCancel", (Func<Task<bool>>)ConfirmCloseAsync);
            builder.AddComponentParameter(3, "BodyStyle", "min-height: 300px;");
            builder.AddAttribute(4, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((header) => {
                if (isNew)
                {
                    header.AddContent(5, L["OpeningHours_New"]);
                }
                else
                {
                    // An existing week's title carries its start date in day.month.year form.
                    header.AddContent(6, $"{L["OpeningHours_EditWeek"]} - {WeekFromDate:dd.MM.yyyy}");
                }
            }
            ));
            builder.AddAttribute(7, "Body", (Microsoft.AspNetCore.Components.RenderFragment)((body) => {
                body.OpenElement(8, "div");
                body.AddAttribute(9, "id", _containerId);
                body.AddAttribute(10, "class", "oh-timeline-container");
                body.AddAttribute(11, "b-bkmgi9y6im");
                {
                    // The start-date picker and the template section appear only for a new week.
                    // An existing week keeps its loaded start date.
                    if (isNew)
                    {
                        body.OpenElement(12, "div");
                        body.AddAttribute(13, "class", "block c4");
                        body.AddAttribute(14, "b-bkmgi9y6im");
                        body.OpenElement(15, "div");
                        body.AddAttribute(16, "class", "form-field s2");
                        body.AddAttribute(17, "b-bkmgi9y6im");
                        body.OpenElement(18, "label");
                        body.AddAttribute(19, "b-bkmgi9y6im");
                        body.AddContent(20, L["OpeningHours_ValidFrom"]);
                        body.CloseElement();
                        body.AddMarkupContent(21, "\r\n                    ");
                        body.OpenComponent<TxDateInput>(22);
                        body.AddComponentParameter(23, "SelectedDate", (object)(DateTime?)WeekFromDate);
                        // A picked date replaces WeekFromDate and marks the form dirty. MinDate
                        // blocks dates before today.
                        body.AddComponentParameter(24, "OnDateChanged", (object)EventCallback.Factory.Create<DateTime>(this, (DateTime d) => {
                                        WeekFromDate = d;
                                        isDirty = true;
                                    }));
                        body.AddComponentParameter(25, "MinDate", (object)(DateTime?)DateTime.Today);
                        body.CloseComponent();
                        body.CloseElement();
                        body.CloseElement();
                        // The copy option shows only when stored weeks were loaded, so a failed or
                        // empty load hides it.
                        if (AllOpeningHours?.Any() == true)
                        {
                            body.OpenElement(26, "div");
                            body.AddAttribute(27, "class", "block c4");
                            body.AddAttribute(28, "b-bkmgi9y6im");
                            body.OpenElement(29, "div");
                            body.AddAttribute(30, "class", "s2");
                            body.AddAttribute(31, "b-bkmgi9y6im");
                            body.OpenComponent<TxCheckbox>(32);
                            body.AddComponentParameter(33, "Label", (object?)L["OpeningHours_CopyFromExisting"]);
                            body.AddComponentParameter(34, "Value", (object?)showCopy);
                            body.AddComponentParameter(35, "ValueChanged", (object?)EventCallback.Factory.Create<bool?>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool?>(this, value => showCopy = value, showCopy)));
                            body.CloseComponent();
                            body.CloseElement();
                            body.CloseElement();
                            if (showCopy == true)
                            {
                                body.OpenElement(36, "div");
                                body.AddAttribute(37, "class", "block c4");
                                body.AddAttribute(38, "b-bkmgi9y6im");
                                body.OpenElement(39, "div");
                                body.AddAttribute(40, "class", "s1");
                                body.AddAttribute(41, "b-bkmgi9y6im");
                                body.OpenComponent<TxCheckbox>(42);
                                body.AddComponentParameter(43, "Label", (object?)L["OpeningHours_IncludePast"]);
                                body.AddComponentParameter(44, "Value", (object?)includePast);
                                // Changing the include-past box rebuilds the template list and
                                // clears the current choice.
                                body.AddComponentParameter(45, "ValueChanged", (object?)EventCallback.Factory.Create<bool?>(this, OnIncludePastChanged));
                                body.CloseComponent();
                                body.CloseElement();
                                body.AddMarkupContent(46, "\r\n                        ");
                                body.OpenComponent<TxSelect<string>>(47);
                                body.AddComponentParameter(48, "Class", (object?)"s2");
                                body.AddComponentParameter(49, "Options", (object?)TemplateOptions);
                                body.AddComponentParameter(50, "Value", (object?)selectedTemplate);
                                body.AddComponentParameter(51, "ValueChanged", (object?)EventCallback.Factory.Create<string>(this, OnTemplateSelected));
                                body.AddComponentParameter(52, "Placeholder", (object?)L["SelectTemplate"]);
                                body.CloseComponent();
                                body.AddMarkupContent(53, "\r\n                        ");
                                body.OpenElement(54, "button");
                                body.AddAttribute(55, "class", "btn s1");
                                body.AddAttribute(56, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ApplyTemplate));
                                // The apply button stays disabled until a template is chosen.
                                body.AddAttribute(57, "disabled", string.IsNullOrEmpty(selectedTemplate));
                                body.AddAttribute(58, "b-bkmgi9y6im");
                                body.AddContent(59, L["Apply"]);
                                body.CloseElement();
                                body.CloseElement();
                            }
                        }

                        body.AddMarkupContent(60, "<div class=\"divider\" b-bkmgi9y6im></div>");
                    }

                    body.OpenElement(61, "div");
                    body.AddAttribute(62, "class", "oh-timeline-header");
                    body.AddAttribute(63, "b-bkmgi9y6im");
                    body.AddMarkupContent(64, "<div class=\"oh-timeline-day-label\" b-bkmgi9y6im></div>\r\n            ");
                    body.OpenElement(65, "div");
                    body.AddAttribute(66, "class", "oh-timeline-scale");
                    body.AddAttribute(67, "b-bkmgi9y6im");
                    {
                        // One marker per entry of TimelineHours, placed by the same percentage
                        // mapping as the blocks.
                        foreach (var t in TimelineHours)
                        {
                            body.OpenElement(68, "span");
                            body.AddAttribute(69, "class", "oh-timeline-hour");
                            body.AddAttribute(70, "style", "left: " + GetHourLeftPosition(t) + "%;");
                            body.AddAttribute(71, "b-bkmgi9y6im");
                            body.AddContent(72, t);
                            body.CloseElement();
                        }
                    }

                    body.CloseElement();
                    body.AddMarkupContent(73, "\r\n            <div class=\"oh-timeline-actions\" b-bkmgi9y6im></div>");
                    body.CloseElement();
                    foreach (var weekday in Weekdays)
                    {
                        // Sorting by the time string orders correctly only because times are
                        // zero-padded "HH:mm", which AddEntry also produces.
                        var dayEntries = WeekEntries.Where(e => e.Weekday == weekday).OrderBy(e => e.StartTime).ToList();
                        body.OpenElement(74, "div");
                        body.AddAttribute(75, "id", "day-" + weekday.ToString());
                        body.AddAttribute(76, "class", "oh-timeline-row");
                        body.AddAttribute(77, "b-bkmgi9y6im");
                        body.OpenElement(78, "div");
                        body.AddAttribute(79, "class", "oh-timeline-day-label");
                        body.AddAttribute(80, "b-bkmgi9y6im");
                        body.AddContent(81, AppUtils.GetWeekdayShort(weekday));
                        body.CloseElement();
                        body.AddMarkupContent(82, "\r\n                ");
                        body.OpenElement(83, "div");
                        body.AddAttribute(84, "class", "oh-timeline-content");
                        body.AddAttribute(85, "b-bkmgi9y6im");
                        body.OpenElement(86, "div");
                        body.AddAttribute(87, "class", "oh-timeline-bar");
                        // Clicking empty space in a day's bar adds a slot on that day, unless an
                        // entry is selected (see OnTimelineClick).
                        body.AddAttribute(88, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (Microsoft.AspNetCore.Components.Web.MouseEventArgs e) => OnTimelineClick(weekday, e)));
                        body.AddAttribute(89, "b-bkmgi9y6im");
                        {
                            // Entries without a start or an end get no block, because they cannot
                            // be positioned.
                            foreach (var entry in dayEntries.Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime)))
                            {
                                var key = GetEntryKey(entry);
                                var position = GetBlockPosition(entry);
                                var closeWidth = GetCloseTimeWidth(entry);
                                // Selection compares by reference, so an identical slot on another
                                // day is not highlighted.
                                var isSelected = ReferenceEquals(_editingEntry, entry);
                                body.OpenElement(90, "div");
                                body.AddAttribute(91, "class", $"oh-timeline-block {(isSelected ? "selected" : "")}");
                                // The script reports drags, copies and deletes with this key.
                                // GetEntryByKey turns it back into the entry object.
                                body.AddAttribute(92, "data-entry-key", key);
                                body.AddAttribute(93, "style", "left: " + position.Left + "%; width: " + position.Width + "%;");
                                body.AddAttribute(94, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SelectEntry(entry)));
                                // Stops the block's click from also reaching the bar, which would
                                // otherwise run OnTimelineClick.
                                body.AddEventStopPropagationAttribute(95, "onclick", true);
                                body.AddAttribute(96, "title", FormatEntryTooltip(entry));
                                body.AddAttribute(97, "b-bkmgi9y6im");
                                body.AddMarkupContent(98, "<div class=\"oh-resize-handle oh-resize-start\" b-bkmgi9y6im></div>\r\n\r\n                                ");
                                body.OpenElement(99, "div");
                                body.AddAttribute(100, "class", "oh-block-content");
                                body.AddAttribute(101, "b-bkmgi9y6im");
                                body.OpenElement(102, "span");
                                body.AddAttribute(103, "class", "oh-block-time");
                                body.AddAttribute(104, "b-bkmgi9y6im");
                                body.AddContent(105, entry.StartTime);
                                body.AddContent(106, " - ");
                                body.AddContent(107, entry.EndTime);
                                body.CloseElement();
                                body.CloseElement();
                                // The close-time strip is drawn only when GetCloseTimeWidth found
                                // a close time after the end.
                                if (!string.IsNullOrEmpty(closeWidth) && closeWidth != "0")
                                {
                                    body.OpenElement(108, "div");
                                    body.AddAttribute(109, "class", "oh-close-time");
                                    body.AddAttribute(110, "style", "width: " + closeWidth + "%;");
                                    body.AddAttribute(111, "title", L["OpeningHours_CloseTime"] + ": " + entry.CloseTime);
                                    body.AddAttribute(112, "b-bkmgi9y6im");
                                    body.CloseElement();
                                }

                                body.AddMarkupContent(113, "<div class=\"oh-resize-handle oh-resize-end\" b-bkmgi9y6im></div>");
                                body.CloseElement();
                            }
                        }

                        body.CloseElement();
                        body.CloseElement();
                        body.AddMarkupContent(114, "\r\n                ");
                        body.OpenElement(115, "div");
                        body.AddAttribute(116, "class", "oh-timeline-actions");
                        body.AddAttribute(117, "b-bkmgi9y6im");
                        body.OpenElement(118, "button");
                        body.AddAttribute(119, "class", "btn btn-icon btn-sm");
                        body.AddAttribute(120, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => AddEntry(weekday)));
                        body.AddAttribute(121, "title", L["OpeningHours_NewTimeSlot"]);
                        body.AddAttribute(122, "b-bkmgi9y6im");
                        body.AddMarkupContent(123, "<i class=\"mdi mdi-plus\" b-bkmgi9y6im></i>");
                        body.CloseElement();
                        body.CloseElement();
                        body.CloseElement();
                    }

                    body.OpenElement(124, "div");
                    body.AddAttribute(125, "class", "oh-delete-zone");
                    body.AddAttribute(126, "id", _containerId + "-delete");
                    body.AddAttribute(127, "b-bkmgi9y6im");
                    body.AddMarkupContent(128, "<i class=\"mdi mdi-delete\" b-bkmgi9y6im></i>\r\n            ");
                    body.OpenElement(129, "span");
                    body.AddAttribute(130, "b-bkmgi9y6im");
                    body.AddContent(131, L["Delete"]);
                    body.CloseElement();
                    body.CloseElement();
                }

                body.CloseElement();
            }
            ));
            builder.AddAttribute(132, "Footer", (Microsoft.AspNetCore.Components.RenderFragment)((footer) => {
                footer.AddMarkupContent(133, "<div class=\"modal-footer-left\" b-bkmgi9y6im></div>\r\n        ");
                footer.OpenElement(134, "div");
                footer.AddAttribute(135, "class", "modal-footer-right");
                footer.AddAttribute(136, "b-bkmgi9y6im");
                footer.OpenElement(137, "button");
                footer.AddAttribute(138, "class", "btn");
                // Cancel sets a false result directly, which bypasses the unsaved-changes check
                // bound to OnBeforeCancel.
                footer.AddAttribute(139, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
                footer.AddAttribute(140, "disabled", isSaving);
                footer.AddAttribute(141, "b-bkmgi9y6im");
                footer.AddContent(142, L["Cancel"]);
                footer.CloseElement();
                footer.AddMarkupContent(143, "\r\n            ");
                footer.OpenElement(144, "button");
                footer.AddAttribute(145, "class", "btn btn-primary");
                footer.AddAttribute(146, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SaveAsync));
                footer.AddAttribute(147, "disabled", isSaving);
                footer.AddAttribute(148, "b-bkmgi9y6im");
                if (isSaving)
                {
                    footer.AddMarkupContent(149, "<span class=\"spinner small\" b-bkmgi9y6im></span>");
                }

                footer.AddContent(150, L["Save"]);
                footer.CloseElement();
                footer.CloseElement();
            }
            ));
            // Captures the ModalBase instance that ShowAsync, ShowNewAsync, SaveAsync and Cancel
            // drive.
            builder.AddComponentReferenceCapture(151, (value) => {
                Modal = (ValreFen.Components.Modals.ModalBase<bool>)value;
            }
            );
            builder.CloseComponent();
        }
    }
    /// <summary>
    /// Runs after every render until the script starts. It waits for a show call to create
    /// _dotNetRef and to reset _jsInitialized. If the call throws, the flag stays false and the
    /// next render tries again.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_jsInitialized && _dotNetRef != null)
        {
            try
            {
                // Passes the container id, the callback reference and the timeline hour range, so
                // the script works on the same scale as the rendered blocks.
                await JS.InvokeVoidAsync("TimelineDrag.init", _containerId, _dotNetRef, TimelineStartHour, TimelineEndHour);
                _jsInitialized = true;
            }
            catch { }
        }
    }


    /// <summary>
    /// Prepares the timeline scale and time lists, then loads the stored week into fresh entry
    /// objects. It shows the modal and awaits its result, which is true only after SaveAsync
    /// succeeds.
    /// </summary>
    public async Task<bool?> ShowAsync(ResAdminGeneralReservationTime existing, int? scrollToDay = null)
    {
        isNew = false;
        await LoadTimelineConfig();
        AvailableTimes = await AppUtils.GetTimeSlotsAsync(false);
        AvailableDurations = GenerateDurations();

        // A FromDate that does not parse falls back to today.
        WeekFromDate = AppUtils.ParseTxDate(existing.FromDate) ?? DateTime.Today;

        WeekEntries.Clear();
        // A week whose Times is null opens as an empty week.
        PopulateWeekEntries(existing.Times ?? new List<ResAdminReservationTime>());

        isDirty = false;
        _editingEntry = null;

        // A new reference and a cleared flag make the next render run TimelineDrag.init for this
        // showing.
        _dotNetRef = DotNetObjectReference.Create(this);
        _jsInitialized = false;

        var result = await Modal.Show();
        if (result)
        {
            await OnSaved.InvokeAsync(true);
        }
        return result;
    }

    /// <summary>
    /// Starts an empty week dated today and loads every stored week, past ones included, as
    /// template candidates. The copy controls are reset to off before the modal opens.
    /// </summary>
    public async Task<bool?> ShowNewAsync()
    {
        isNew = true;
        await LoadTimelineConfig();
        AvailableTimes = await AppUtils.GetTimeSlotsAsync(false);
        AvailableDurations = GenerateDurations();
        WeekFromDate = DateTime.Today;

        WeekEntries.Clear();

        var api = new AdminApi();
        // A null API result becomes an empty list, which hides the copy section.
        AllOpeningHours = await AppUtils.ApiCall(() => api.GetAdminGeneralReservationTimesAsync(true)) ?? new();
        showCopy = false;
        includePast = false;
        selectedTemplate = null;
        UpdateTemplateOptions();

        isDirty = false;
        _editingEntry = null;

        _dotNetRef = DotNetObjectReference.Create(this);
        _jsInitialized = false;

        var result = await Modal.Show();
        if (result)
        {
            await OnSaved.InvokeAsync(true);
        }
        return result;
    }

    /// <summary>
    /// Stops the script only if init succeeded, then releases the .NET reference so the script can
    /// no longer call into this instance.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_jsInitialized)
        {
            try
            {
                await JS.InvokeVoidAsync("TimelineDrag.dispose", _containerId);
            }
            catch { /* ignore */ }
        }
        _dotNetRef?.Dispose();
    }

    /// <summary>
    /// Holds the FromDate string of the chosen template week, which is the value of a template
    /// option.
    /// </summary>
    private string? selectedTemplate;

    /// <summary>
    /// Builds the template dropdown from AllOpeningHours. Weeks starting before today are left out
    /// unless includePast is true, and a null includePast counts as false. Weeks whose date does
    /// not parse are kept.
    /// </summary>
    private void UpdateTemplateOptions()
    {
        var items = AllOpeningHours ?? new();
        if (includePast != true)
        {
            items = items.Where(p =>
            {
                var d = AppUtils.ParseTxDate(p.FromDate);
                return d == null || d >= DateTime.Today;
            }).ToList();
        }
        // Sorting compares the raw FromDate strings in descending order. Each option's value is
        // that string and its label is the date formatted for the user; a label falls back to
        // today if the date does not parse.
        _templateOptions = items
            .OrderByDescending(w => w.FromDate)
            .Select(w => new SelectOption<string>(
                w.FromDate,
                AppUtils.FormatUserDate(AppUtils.ParseTxDate(w.FromDate) ?? DateTime.Today),
                null, null
            )).ToList();
    }

    private void OnIncludePastChanged(bool? value)
    {
        includePast = value;
        selectedTemplate = null;
        UpdateTemplateOptions();
        StateHasChanged();
    }
    
    private void OnTemplateSelected(string value)
    {
        selectedTemplate = value;
    }

    /// <summary>
    /// Copies the chosen week's slots into the editor. It returns early when nothing is chosen,
    /// shows a notice when the template has no times, and asks before replacing slots already
    /// present.
    /// </summary>
    private async Task ApplyTemplate()
    {
        if (string.IsNullOrEmpty(selectedTemplate))
            return;

        // Matches on the same FromDate string used as the option value.
        var template = AllOpeningHours?.FirstOrDefault(p => p.FromDate == selectedTemplate);
        if (template?.Times == null || !template.Times.Any())
        {
            await AppUtils.ShowToast(L["Notice"], L["OpeningHours_NoTimesInWeek"], AppUtils.ToastType.Info);
            return;
        }

        if (WeekEntries.Any())
        {
            var confirm = await AppUtils.TxDialogInternal.ShowYesNo(
                L["OpeningHours_CopyTemplate"], L["OpeningHours_OverwriteConfirm"],
                L["Yes"], L["No"], "");
            // Any answer other than yes leaves the current entries untouched.
            if (confirm != TxDialog.Option.YES)
                return;
        }

        PopulateWeekEntries(template.Times);
        isDirty = true;
        StateHasChanged();
    }

    /// <summary>
    /// Replaces the working list with new request objects holding copied values, so later edits do
    /// not change the source week. Clearing _entryKeys drops the old objects' keys, so keys the
    /// script still holds stop resolving, and the new entries get keys at the next render.
    /// </summary>
    private void PopulateWeekEntries(IEnumerable<ResAdminReservationTime> times)
    {
        _entryKeys.Clear();
        WeekEntries = times.Select(t => new ReqAdminReservationTime(null, null, null, null, null)
        {
            Weekday = t.Weekday,
            StartTime = t.StartTime,
            EndTime = t.EndTime,
            CloseTime = t.CloseTime,
            MaxDuration = t.MaxDuration
        }).ToList();
    }

    /// <summary>
    /// Adds a 2-hour slot on the given day, starting at TimelineStartHour and moving past each
    /// overlapping entry in start order. With a start of 6 and entries 06:00-09:00 and 09:00-10:00,
    /// the candidate 6-8 moves to 9-11 and then to 10-12, giving 10:00-12:00.
    /// </summary>
    private void AddEntry(int wd)
    {
        var dayEntries = WeekEntries.Where(e => e.Weekday == wd && !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime)).OrderBy(e => e.StartTime).ToList();

        var startHour = TimelineStartHour;
        var endHour = startHour + 2;
        foreach (var existing in dayEntries)
        {
            // This is the overlap test in minutes, where the candidate starts before the entry
            // ends and ends after it starts. A candidate that only touches an entry's end is kept.
            if (TimeSpan.TryParse(existing.StartTime, out var s) && TimeSpan.TryParse(existing.EndTime, out var en) &&
                startHour * 60 < en.TotalMinutes && endHour * 60 > s.TotalMinutes)
            {
                // The next candidate starts at the overlapping entry's end hour, with minutes cut
                // off by the integer cast.
                startHour = (int)(en.TotalMinutes / 60);
                endHour = startHour + 2;
            }
        }

        // The slot is clamped to the timeline end, and to hour 23 because a time of day cannot be
        // "24:00". With an end hour of 24 and a computed end of 26, the slot becomes 21:00-23:00,
        // but the start never goes below TimelineStartHour.
        var lastHour = Math.Min(TimelineEndHour, 23);
        if (endHour > lastHour)
        {
            endHour = lastHour;
            startHour = Math.Max(TimelineStartHour, endHour - 2);
        }

        // D2 pads the hour, which gives "06:00".
        var newStart = $"{startHour:D2}:00";
        var newEnd = $"{endHour:D2}:00";

        // New slots get a close time of 23:45 and no maximum duration.
        var entry = new ReqAdminReservationTime(null, null, null, null, null)
        {
            Weekday = wd,
            StartTime = newStart,
            EndTime = newEnd,
            CloseTime = "23:45",
            MaxDuration = ""
        };
        WeekEntries.Add(entry);
        // The new slot opens selected, so a second click on the bar does not add another one until
        // it is closed.
        _editingEntry = entry;
        isDirty = true;
    }

    private string FormatEntryText(ReqAdminReservationTime entry)
    {
        var parts = new List<string>();

        if (!string.IsNullOrEmpty(entry.StartTime) && !string.IsNullOrEmpty(entry.EndTime))
            parts.Add($"{entry.StartTime} - {entry.EndTime}");
        else if (!string.IsNullOrEmpty(entry.StartTime))
            parts.Add(entry.StartTime);
        else
            parts.Add("--:--");

        if (!string.IsNullOrEmpty(entry.CloseTime))
            parts.Add($"{L["OpeningHours_CloseTime"]}: {entry.CloseTime}");

        if (!string.IsNullOrEmpty(entry.MaxDuration))
            parts.Add($"Max: {entry.MaxDuration}");

        return string.Join(" • ", parts);
    }

    private void RemoveEntry(ReqAdminReservationTime e)
    {
        if (ReferenceEquals(_editingEntry, e))
            _editingEntry = null;
        WeekEntries.Remove(e);
        isDirty = true;
    }

    /// <summary>
    /// For a new week, it refuses a start date that matches a loaded stored week. It then sends
    /// WeekEntries under the formatted WeekFromDate. On success, it clears the dirty flag and sets
    /// the modal result to true. On failure, it shows the API's error message or a generic one and
    /// keeps the modal open.
    /// </summary>
    private async Task SaveAsync()
    {
        if (isNew)
        {
            // Compares the formatted date with the stored FromDate strings. Edits of an existing
            // week skip this check.
            var existingWeek = AllOpeningHours?.FirstOrDefault(p => p.FromDate == AppUtils.FormatTxDate(WeekFromDate));
            if (existingWeek != null)
            {
                await AppUtils.ShowToast(L["Error"], L["OpeningHours_AlreadyExists"], AppUtils.ToastType.Info);
                return;
            }
        }

        isSaving = true;
        StateHasChanged();
        try
        {
            var api = new AdminApi();
            var resp = await AppUtils.ApiCall(() => api.UpdateAdminGeneralReservationTimesAsync(
                new ObveVik.Model.ReqAdminGeneralReservationTime(null) { Times = WeekEntries },
                AppUtils.FormatTxDate(WeekFromDate)));

            if (resp?.Success == true)
            {
                isDirty = false;
                await AppUtils.ShowToast(L["Success"], isNew ? L["OpeningHours_Created"] : L["OpeningHours_Saved"], AppUtils.ToastType.Info);
                Modal.SetResult(true);
            }
            else
            {
                await AppUtils.ShowToast(L["Error"], resp?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
            }
        }
        finally { isSaving = false; StateHasChanged(); }
    }

    /// <summary>
    /// Returns whether the modal may close. A clean form closes at once. Save runs SaveAsync and
    /// returns false, so closing happens only through the true result SaveAsync sets on success.
    /// Discard clears the dirty flag and closes. Cancel, or any other answer, keeps the modal open.
    /// </summary>
    private async Task<bool> ConfirmCloseAsync()
    {
        if (!isDirty) return true;

        var result = await AppUtils.TxDialogInternal.ShowYesNoCancel(
            L["SaveChanges"],
            L["UnsavedChangesConfirm"],
            L["Save"],
            L["Discard"],
            L["Cancel"], ""
        );

        if (result == TxDialog.Option.YES)
        {
            await SaveAsync();
            return false;
        }
        else if (result == TxDialog.Option.NO)
        {
            isDirty = false;
            return true;
        }

        return false;
    }

    private void Cancel()
    {
        Modal.SetResult(false);
    }

    /// <summary>
    /// Lists durations from 15 minutes to 5 hours in 15-minute steps as "hh:mm". (300 - 15) / 15 +
    /// 1 gives 20 values, from "00:15" to "05:00".
    /// </summary>
    private List<string> GenerateDurations()
    {
        var start = TimeSpan.FromMinutes(15);
        var end = TimeSpan.FromHours(5);
        var count = (int)((end - start).TotalMinutes / 15) + 1;
        return Enumerable.Range(0, count).Select(i => start.Add(TimeSpan.FromMinutes(15 * i)).ToString(@"hh\:mm")).ToList();
    }

    private void OnStartChanged(ReqAdminReservationTime e, string v)
    {
        e.StartTime = v;
        isDirty = true;

        if (!string.IsNullOrEmpty(e.EndTime) && TimeSpan.TryParse(v, out var s) &&
            TimeSpan.TryParse(e.EndTime, out var en) && en <= s)
            e.EndTime = "";
    }

    private void OnEndChanged(ReqAdminReservationTime e, string v)
    {
        e.EndTime = v;
        isDirty = true;

        if (!string.IsNullOrEmpty(e.CloseTime) && TimeSpan.TryParse(v, out var end) &&
            TimeSpan.TryParse(e.CloseTime, out var close) && close < end)
            e.CloseTime = "";
    }

    private void OnCloseChanged(ReqAdminReservationTime e, string v)
    {
        e.CloseTime = v;
        isDirty = true;
    }

    private void OnDurationChanged(ReqAdminReservationTime e, string v)
    {
        e.MaxDuration = v;
        isDirty = true;
    }


    private bool IsStartFree(ReqAdminReservationTime entry, string t)
    {
        var ts = TimeSpan.Parse(t);
        // Own current start? Always free.
        if (TimeSpan.TryParse(entry.StartTime, out var own) && own == ts) return true;
        // Blocked if it falls inside another entry of the same day.
        var others = WeekEntries.Where(e =>
            e.Weekday == entry.Weekday && !ReferenceEquals(e, entry)
            && TimeSpan.TryParse(e.StartTime, out _)
            && TimeSpan.TryParse(e.EndTime,   out _));
        return !others.Any(e =>
        {
            var s = TimeSpan.Parse(e.StartTime);
            var en = TimeSpan.Parse(e.EndTime);
            return ts >= s && ts < en;
        });
    }

    private bool IsEndFree(ReqAdminReservationTime entry, string t)
    {
        var te = TimeSpan.Parse(t);
        if (TimeSpan.TryParse(entry.EndTime, out var own) && own == te) return true;
        if (!TimeSpan.TryParse(entry.StartTime, out var st)) return true;
        var nextStart = WeekEntries
            .Where(e => e.Weekday == entry.Weekday && !ReferenceEquals(e, entry))
            .Select(e => { TimeSpan.TryParse(e.StartTime, out var s); return s; })
            .Where(s => s > st)
            .DefaultIfEmpty(TimeSpan.MaxValue)
            .Min();
        return te <= nextStart;
    }

    private List<SelectOption<string>> StartOptions(ReqAdminReservationTime entry)
        => OpeningHoursTimeValidator.GetStartTimes(AvailableTimes)
           .Where(t => IsStartFree(entry, t))
           .Select(t => new SelectOption<string>(t, t, null, null)).ToList();

    private List<SelectOption<string>> EndOptions(ReqAdminReservationTime entry)
    {
        if (string.IsNullOrEmpty(entry.StartTime)) return new();
        return OpeningHoursTimeValidator.GetEndTimes(entry.StartTime, AvailableTimes)
               .Where(t => IsEndFree(entry, t))
               .Select(t => new SelectOption<string>(t, t, null, null)).ToList();
    }

    private List<SelectOption<string>> CloseOptions(ReqAdminReservationTime entry)
    {
        if (string.IsNullOrEmpty(entry.EndTime)) return new();
        return OpeningHoursTimeValidator.GetCloseTimes(entry.EndTime, AvailableTimes)
               .Select(t => new SelectOption<string>(t, t, null, null)).ToList();
    }

    private List<SelectOption<string>> DurationOptions(ReqAdminReservationTime entry)
    {
        if (string.IsNullOrEmpty(entry.StartTime) || (string.IsNullOrEmpty(entry.CloseTime) && string.IsNullOrEmpty(entry.EndTime))) return new();
        return OpeningHoursTimeValidator.FilterDurationsByCloseTime(entry.StartTime, entry.EndTime, entry.CloseTime, AvailableDurations)
               .Select(t => new SelectOption<string>(t, t, null, null)).ToList();
    }

    #region Timeline Configuration

    /// <summary>
    /// Reads the visible hour range from the time defaults, keeping the current hours for any value
    /// that is missing or does not parse. It then rebuilds the scale markers for that range.
    /// </summary>
    private async Task LoadTimelineConfig()
    {
        var defaults = await AppUtils.GetTimeDefaultsAsync(false);
        if (defaults != null)
        {
            if (TimeOnly.TryParse(defaults.ShowFrom, out var from))
                TimelineStartHour = from.Hour;
            
            if (TimeOnly.TryParse(defaults.ShowTo, out var to))
                TimelineEndHour = to.Hour == 0 ? 24 : to.Hour;
        }

        // Dynamic scaling: markers every 2 hours
        var hoursList = new List<int>();
        // For a range of 7 to 24, the loop yields 7, 9, ..., 23, and the check below appends 24.
        // For 6 to 24, the last step already lands on 24.
        for (int h = TimelineStartHour; h <= TimelineEndHour; h += 2)
            hoursList.Add(h);
        
        // Ensure the end hour is included if the 2-hour steps skipped it
        if (!hoursList.Contains(TimelineEndHour))
            hoursList.Add(TimelineEndHour);
            
        TimelineHours = hoursList.ToArray();
    }

    /// <summary>
    /// Maps an entry to CSS left and width percentages of the visible range. An entry whose times
    /// do not parse is drawn at the far left with a width of 10.
    /// </summary>
    private (string Left, string Width) GetBlockPosition(ReqAdminReservationTime entry)
    {
        if (!TimeSpan.TryParse(entry.StartTime, out var start) || !TimeSpan.TryParse(entry.EndTime, out var end))
            return ("0", "10");

        // With a range of 6 to 24 (1080 minutes), 09:00-12:00 gives left = 180 / 1080 = 16.7 and
        // width = 180 / 1080 = 16.7.
        var totalMinutes = (TimelineEndHour - TimelineStartHour) * 60.0;
        var startMinutes = start.TotalMinutes - (TimelineStartHour * 60);
        var durationMinutes = (end - start).TotalMinutes;

        var left = (startMinutes / totalMinutes) * 100.0;
        var width = (durationMinutes / totalMinutes) * 100.0;

        // Left is kept within 0 to 100. Width is at least 2, so very short slots stay clickable,
        // and at most the space left to the right edge.
        left = Math.Max(0, Math.Min(100, left));
        width = Math.Max(2, Math.Min(100 - left, width));

        // Invariant culture keeps a dot as the decimal separator, which the style string needs.
        return (left.ToString("F1", System.Globalization.CultureInfo.InvariantCulture), 
                width.ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Returns the close-time strip width as a percentage of the block's own span, because the
    /// strip is drawn inside the block. It returns "0" whenever a time is missing or unparsable,
    /// the close time is not after the end, or the span is not positive.
    /// </summary>
    private string GetCloseTimeWidth(ReqAdminReservationTime entry)
    {
        if (string.IsNullOrEmpty(entry.CloseTime) || string.IsNullOrEmpty(entry.EndTime))
            return "0";

        if (!TimeSpan.TryParse(entry.EndTime, out var end) || !TimeSpan.TryParse(entry.CloseTime, out var close))
            return "0";

        if (close <= end)
            return "0";

        if (!TimeSpan.TryParse(entry.StartTime, out var start))
            return "0";

        var totalSpan = (end - start).TotalMinutes;
        var closeDuration = (close - end).TotalMinutes;

        if (totalSpan <= 0)
            return "0";

        // For 09:00-12:00 with a close time of 12:45, the width is 45 / 180 * 100 = 25.0.
        var width = (closeDuration / totalSpan) * 100.0;
        return width.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Uses the same mapping as GetBlockPosition. With a range of 6 to 24, hour 12 sits at 360 /
    /// 1080 = 33.3.
    /// </summary>
    private string GetHourLeftPosition(int hour)
    {
        var totalMinutes = (TimelineEndHour - TimelineStartHour) * 60.0;
        var relativeHourMinutes = (hour - TimelineStartHour) * 60.0;
        return ((relativeHourMinutes / totalMinutes) * 100.0).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
    }

    #endregion

    // ------------------------------------------------------------------
    // Entry click handling
    // ------------------------------------------------------------------

    private void SelectEntry(ReqAdminReservationTime entry)
    {
        // Clicking the selected block again deselects it, and clicking another block moves the
        // selection.
        _editingEntry = ReferenceEquals(_editingEntry, entry) ? null : entry;
    }

    /// <summary>
    /// The bar's click handler. It adds a slot on the clicked day only when no entry is selected.
    /// </summary>
    private void OnTimelineClick(int weekday, Microsoft.AspNetCore.Components.Web.MouseEventArgs e)
    {
        // If an entry is currently open for editing, do not create a new one
        if (_editingEntry != null)
            return;

        AddEntry(weekday);
    }

    private string FormatEntryTooltip(ReqAdminReservationTime entry)
    {
        var parts = new List<string>();

        if (!string.IsNullOrEmpty(entry.StartTime) && !string.IsNullOrEmpty(entry.EndTime))
            parts.Add($"{entry.StartTime} - {entry.EndTime}");

        if (!string.IsNullOrEmpty(entry.CloseTime))
            parts.Add($"{L["OpeningHours_CloseTime"]}: {entry.CloseTime}");

        if (!string.IsNullOrEmpty(entry.MaxDuration))
            parts.Add($"{L["OpeningHours_MaxDuration"]}: {entry.MaxDuration}");

        return string.Join("\n", parts);
    }

    // ------------------------------------------------------------------
    // JSInvokable handlers
    // ------------------------------------------------------------------

    private string GetEntryKey(ReqAdminReservationTime entry)
    {
        if (!_entryKeys.TryGetValue(entry, out var key))
        {
            key = Guid.NewGuid().ToString("N");
            _entryKeys[entry] = key;
        }
        return key;
    }

    private ReqAdminReservationTime? GetEntryByKey(string key)
    {
        // This is a linear search by value. When no key matches, the default pair gives a null
        // entry, which the callers treat as a no-op.
        return _entryKeys.FirstOrDefault(kvp => kvp.Value == key).Key;
    }

    /// <summary>
    /// Called by the script after a block is moved or resized on its own day, with new "HH:mm"
    /// times that must parse or the call throws. A move that would overlap another slot of that day
    /// is rejected, and the re-render redraws the block from its unchanged times.
    /// </summary>
    [JSInvokable]
    public void OnEntryDragged(string entryKey, string newStartTime, string newEndTime, string? newCloseTime)
    {
        var entry = GetEntryByKey(entryKey);
        if (entry == null) return;

        // The day never changes here, so the check runs against the entry's own day. A null
        // weekday is treated as day 1.
        int weekday = entry.Weekday ?? 1;

        var newStart = TimeSpan.Parse(newStartTime);
        var newEnd = TimeSpan.Parse(newEndTime);

        // Overlap check
        bool conflicts = WeekEntries
            .Where(e => e.Weekday == weekday && !ReferenceEquals(e, entry)
                     && TimeSpan.TryParse(e.StartTime, out _)
                     && TimeSpan.TryParse(e.EndTime, out _))
            .Any(e =>
            {
                var s = TimeSpan.Parse(e.StartTime);
                var en = TimeSpan.Parse(e.EndTime);
                // Slots that only touch do not conflict. Against 09:00-12:00, a slot of
                // 12:00-14:00 is accepted, while 11:00-13:00 is rejected.
                return !(newEnd <= s || newStart >= en);
            });

        if (conflicts)
        {
            StateHasChanged();
            return;
        }

        entry.StartTime = newStartTime;
        entry.EndTime = newEndTime;
        // A close time from the script replaces the current one. Otherwise, a close time now
        // earlier than the new end is cleared so it cannot precede closing.
        if (!string.IsNullOrEmpty(newCloseTime))
            entry.CloseTime = newCloseTime;
        else
        {
            if (!string.IsNullOrEmpty(entry.CloseTime) &&
                TimeSpan.TryParse(entry.CloseTime, out var close) &&
                close < newEnd)
                entry.CloseTime = "";
        }

        isDirty = true;
        StateHasChanged();
    }

    /// <summary>
    /// Called by the script when a block is dropped as a copy, possibly onto another day. The
    /// original stays where it is, so the overlap check covers every slot on the target day. The
    /// copy gets its key at the next render.
    /// </summary>
    [JSInvokable]
    public void OnEntryCopied(string entryKey, int targetWeekday, string newStartTime, string newEndTime, string? newCloseTime)
    {
        var original = GetEntryByKey(entryKey);
        if (original == null) return;

        var newStart = TimeSpan.Parse(newStartTime);
        var newEnd = TimeSpan.Parse(newEndTime);

        bool conflict = WeekEntries
            .Where(e => e.Weekday == targetWeekday
                     && TimeSpan.TryParse(e.StartTime, out _)
                     && TimeSpan.TryParse(e.EndTime, out _))
            .Any(e =>
            {
                var s = TimeSpan.Parse(e.StartTime);
                var en = TimeSpan.Parse(e.EndTime);
                return !(newEnd <= s || newStart >= en);
            });

        if (conflict)
        {
            StateHasChanged();
            return;
        }

        var copy = new ReqAdminReservationTime(null, null, null, null, null)
        {
            Weekday = targetWeekday,
            StartTime = newStartTime,
            EndTime = newEndTime,
            CloseTime = !string.IsNullOrEmpty(newCloseTime) ? newCloseTime : original.CloseTime,
            MaxDuration = original.MaxDuration
        };

        // As in OnEntryDragged, a close time before the new end is cleared.
        if (!string.IsNullOrEmpty(copy.CloseTime) &&
            TimeSpan.TryParse(copy.CloseTime, out var close) &&
            close < newEnd)
            copy.CloseTime = "";

        WeekEntries.Add(copy);
        isDirty = true;
        StateHasChanged();
    }

    /// <summary>
    /// Called by the script when a block is dropped on the delete zone. It removes the entry and
    /// its key, and clears the selection if that entry was selected.
    /// </summary>
    [JSInvokable]
    public void OnEntryDeleted(string entryKey)
    {
        var entry = GetEntryByKey(entryKey);
        if (entry == null) return;

        WeekEntries.Remove(entry);
        _entryKeys.Remove(entry);
        if (ReferenceEquals(_editingEntry, entry))
            _editingEntry = null;
        isDirty = true;
        StateHasChanged();
    }
}
