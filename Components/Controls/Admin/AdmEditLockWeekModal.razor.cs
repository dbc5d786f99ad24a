/*
 * Provides an admin modal for editing automatic lock times per weekday. A caller invokes
 * ShowAsync, which builds a working copy of seven day entries and opens the wrapped ModalBase. The
 * render methods then draw one row per slot, with start and end selects and two numeric inputs
 * that edit those copied slot objects in place. Start and end choices come from the time slots
 * loaded at initialization, narrowed so a new range cannot begin inside, or run past, another slot
 * of the same day. Saving checks every time, sends all days to the admin API and, on success,
 * hands Days back through SetResult, while Cancel returns null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditLockWeekModal : ComponentBase
{
    /// <summary>
    /// Assigned by the component reference capture in BuildRenderTree, so it is only usable after
    /// the first render; ShowAsync and both footer buttons depend on it.
    /// </summary>
    private ModalBase<List<ResAdminOnlineLockDays>> MBase = null!;

    [Inject] 
    private LocalizationService L { get; set; } = null!;

    [Inject]
    private AppUtils AppUtils { get; set; } = null!;

    [Parameter]
    public List<ResAdminOnlineLockDays>? Model { get; set; }   // null wenn neu

    /// <summary>
    /// Only picks the header text: a null Model shows the add title, otherwise the edit title.
    /// </summary>
    private bool IsNew => Model == null;
    
    private AdminApi AdminApi = new AdminApi();
    
    /// <summary>
    /// Working copy shown and edited by the modal. It is empty until ShowAsync fills it, so
    /// BuildBody renders nothing before that, and the input callbacks mutate its slot objects
    /// directly.
    /// </summary>
    private List<ResAdminOnlineLockDays> Days = new List<ResAdminOnlineLockDays>();

    /// <summary>
    /// Filled once in OnInitializedAsync; until that completes, StartOptions and EndOptions offer
    /// no choices.
    /// </summary>
    private List<string> AvailableTimes = new List<string>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<List<ResAdminOnlineLockDays>>>(0);
        builder.AddComponentParameter(1, "Style", "width:800px;max-width:100vw;min-height:450px");
        builder.AddAttribute(2, "Header", (RenderFragment)(header =>
        {
            header.AddContent(3, IsNew ? L["Locks_AutomaticLocks"] : L["Locks_EditAutomaticLocks"]);
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)BuildBody);
        builder.AddAttribute(57, "Footer", (RenderFragment)BuildFooter);
        builder.AddComponentReferenceCapture(70, r => MBase = (ModalBase<List<ResAdminOnlineLockDays>>)r);
        builder.CloseComponent();
    }

    private void BuildBody(RenderTreeBuilder body)
    {
        foreach (var day in Days)
        {
            // A missing weekday falls back to 1. After ShowAsync every entry carries 1 to 7, and
            // this value is also the key AddSlot and RemoveSlot use to find the day.
            var weekday = day.Weekday.GetValueOrDefault(1);

            body.OpenElement(5, "h3");
            body.AddContent(6, AppUtils.GetWeekdayLong(weekday));
            body.CloseElement();

            if (day.Times.Any())
            {
                foreach (var slot in day.Times)
                {
                    body.OpenElement(7, "div");
                    body.AddAttribute(8, "class", "block c4");
                    body.AddAttribute(9, "style", "grid-template-columns:1fr 1fr 1fr 1fr auto; align-items:end;");
                    // Keys the row by the slot object, so removing a middle slot lets the diff
                    // drop that exact row instead of shifting the remaining input values up by
                    // one.
                    body.SetKey(slot);

                    body.OpenComponent<TxSelect<string>>(10);
                    body.AddComponentParameter(11, "Label", L["Start"]);
                    body.AddComponentParameter(12, "Class", "s1");
                    body.AddComponentParameter(13, "Placeholder", L["PleaseSelect"]);
                    // Options are recomputed on each render from the other rows of this day, so
                    // choosing a time on one row narrows the choices of the others on the next
                    // render.
                    body.AddComponentParameter(14, "Options", (IEnumerable<SelectOption<string>>)StartOptions(day, slot));
                    body.AddComponentParameter(15, "Value", slot.StartTime);
                    body.AddComponentParameter(16, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, v => slot.StartTime = v));
                    body.CloseComponent();

                    body.OpenComponent<TxSelect<string>>(18);
                    body.AddComponentParameter(19, "Label", L["End"]);
                    body.AddComponentParameter(20, "Class", "s1");
                    body.AddComponentParameter(21, "Placeholder", L["PleaseSelect"]);
                    body.AddComponentParameter(22, "Options", (IEnumerable<SelectOption<string>>)EndOptions(day, slot));
                    // The end select stays disabled until a start is chosen; EndOptions also
                    // returns an empty list in that case.
                    body.AddComponentParameter(23, "Disabled", string.IsNullOrEmpty(slot.StartTime));
                    body.AddComponentParameter(24, "Value", slot.EndTime);
                    body.AddComponentParameter(25, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, v => slot.EndTime = v));
                    body.CloseComponent();

                    body.OpenComponent<TxInput<int?>>(27);
                    body.AddComponentParameter(28, "Label", L["Locks_Incoming"]);
                    body.AddComponentParameter(29, "Type", "number");
                    body.AddComponentParameter(30, "Step", "1");
                    body.AddComponentParameter(31, "Class", "s1");
                    body.AddComponentParameter(32, "Value", slot.IncomingValue);
                    body.AddComponentParameter(33, "ValueChanged",
                        EventCallback.Factory.Create<int?>(this, v => slot.IncomingValue = v));
                    body.CloseComponent();

                    body.OpenComponent<TxInput<int?>>(35);
                    body.AddComponentParameter(36, "Label", L["Locks_Concurrent"]);
                    body.AddComponentParameter(37, "Type", "number");
                    body.AddComponentParameter(38, "Step", "1");
                    body.AddComponentParameter(39, "Class", "s1");
                    body.AddComponentParameter(40, "Value", slot.ConcurrentValue);
                    body.AddComponentParameter(41, "ValueChanged",
                        EventCallback.Factory.Create<int?>(this, v => slot.ConcurrentValue = v));
                    body.CloseComponent();

                    body.OpenElement(43, "button");
                    body.AddAttribute(44, "class", "btn btn-danger-icon");
                    body.AddAttribute(45, "style", "width:35px; height:35px;");
                    body.AddAttribute(46, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveSlot(weekday, slot)));
                    body.AddAttribute(47, "title", "Block entfernen");
                    body.AddMarkupContent(48, "×");
                    body.CloseElement();

                    body.CloseElement();
                }
            }

            // The add button is drawn for every day, including days with no slots, so each weekday
            // can receive its first lock.
            body.OpenElement(49, "div");
            body.AddAttribute(50, "class", "block");
            body.OpenElement(51, "button");
            body.AddAttribute(52, "class", "btn btn-circle s4 right");
            body.AddAttribute(53, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => AddSlot(weekday)));
            body.AddAttribute(54, "title", "Sperre am " + AppUtils.GetWeekdayShort(weekday) + " hinzufügen");
            body.AddMarkupContent(55, "+");
            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(56, "<hr>");
        }
    }

    private void BuildFooter(RenderTreeBuilder footer)
    {
        footer.AddMarkupContent(58, "<div class=\"modal-footer-left\"></div>");
        footer.OpenElement(59, "div");
        footer.AddAttribute(60, "class", "modal-footer-right");

        footer.OpenElement(61, "button");
        footer.AddAttribute(62, "class", "btn");
        footer.AddAttribute(63, "onclick",
            EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.SetResult(null)));
        footer.AddContent(64, L["Cancel"]);
        footer.CloseElement();

        footer.OpenElement(66, "button");
        footer.AddAttribute(67, "class", "btn btn-primary");
        footer.AddAttribute(68, "onclick",
            EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
        footer.AddContent(69, L["Save"]);
        footer.CloseElement();

        footer.CloseElement();
    }

    /// <summary>
    /// Loads the selectable times once, when the component first initializes.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        AvailableTimes = await AppUtils.GetTimeSlotsAsync();
    }
    
    public Task<List<ResAdminOnlineLockDays>?> ShowAsync(
        List<ResAdminOnlineLockDays>? days = null)
    {
        // Tage initialisieren damit man immer 1–7 hat
        Days = Enumerable.Range(1, 7).Select(wd =>
        {
            // Only the first entry per weekday is used, and entries whose Weekday is null or
            // outside 1 to 7 are not carried over.
            var existing = days?.FirstOrDefault(d => d.Weekday == wd);
            // Slots are copied into new objects and new lists, so edits in the modal do not reach
            // the caller's list unless a save succeeds and Days is returned.
            return existing == null
                ? new ResAdminOnlineLockDays(wd, new List<ResAdminOnlineLockTime>())
                : new ResAdminOnlineLockDays(wd,
                    existing.Times.Select(t => new ResAdminOnlineLockTime(
                        t.StartTime, t.EndTime, t.ConcurrentValue, t.IncomingValue)).ToList());
        }).ToList();

        // Returns the ModalBase task that callers await; the footer buttons complete it through
        // SetResult, with null on Cancel or Days after a successful save.
        return MBase.Show();
    }

    private void AddSlot(int weekday)
    {
        // Adds a slot with all four values null; it shows up with no start chosen and a disabled
        // end select.
        Days.First(d => d.Weekday == weekday).Times.Add(new ResAdminOnlineLockTime(null, null, null, null));
    }

    private void RemoveSlot(int weekday, ResAdminOnlineLockTime slot)
    {
        // Removes the slot from its day's list; the next render drops its keyed row.
        Days.First(d => d.Weekday == weekday).Times.Remove(slot);
    }

    private async Task SaveAsync()
    {
        foreach (var d in Days)
        {
            foreach (var lockTime in d.Times)
            {
                // Validation stops at the first bad time across all days. It shows a toast with
                // that raw value and returns without calling the API, leaving the modal open.
                if (AppUtils.ParseTxTime(lockTime.StartTime) is null)
                {
                    await AppUtils.ShowToast(L["Locks_InvalidStartTime"], lockTime.StartTime ?? "");
                    return;
                }
                if (AppUtils.ParseTxTime(lockTime.EndTime) is null)
                {
                    await AppUtils.ShowToast(L["Locks_InvalidEndTime"], lockTime.EndTime ?? "");
                    return;
                }                
            }
        }

        // The request's top-level concurrent and incoming values are taken from the first slot of
        // the first day, which is weekday 1 after ShowAsync; if that day has no slots both are
        // null. Example: weekday 1 holding 08:00–10:00 with concurrent 3 and incoming 5 sends 3
        // and 5, whatever the other days hold.
        var lockdays = new ReqAdminOnlineLockDays(
            Days,
            Days.First().Times.FirstOrDefault()?.ConcurrentValue,
            Days.First().Times.FirstOrDefault()?.IncomingValue);

        var res = await AppUtils.ApiCall(async () => await AdminApi.UpdateAdminOnlineLockDaysAsync(lockdays));

        // Only an explicit Success of true closes the modal. A null response or a failed one keeps
        // it open and shows the error message, or a generic fallback.
        if (res != null && res.Success == true)
            MBase.SetResult(Days);
        else
            await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"],
                AppUtils.ToastType.Info);
    }
    
    List<SelectOption<string>> StartOptions(ResAdminOnlineLockDays day, ResAdminOnlineLockTime slot)
    {
        // Start candidates come from the validator's start times; any candidate lying inside
        // another complete slot of this day is then removed.
        var options = OpeningHoursTimeValidator
            .GetStartTimes(AvailableTimes)
            .Where(t => IsStartFree(day.Weekday.GetValueOrDefault(1), t, slot))
            .Select(t => new SelectOption<string>(t, t))
            .ToList();
    
        return options;
    }
    
    List<SelectOption<string>> EndOptions(ResAdminOnlineLockDays day, ResAdminOnlineLockTime slot)
    {
        // Without a start there is no range to build, so no end choices are offered.
        if (string.IsNullOrEmpty(slot.StartTime))
            return new();
    
        // End candidates are the validator's ends for the chosen start, cut off at the next start
        // on the same day.
        var options = OpeningHoursTimeValidator
            .GetEndTimes(slot.StartTime, AvailableTimes)
            .Where(t => IsEndFree(day.Weekday.GetValueOrDefault(1), t, slot))
            .Select(t => new SelectOption<string>(t, t))
            .ToList();
    
        return options;
    }
    
    /// <summary>
    /// A candidate is taken when it falls in [start, end) of any slot on the same day with both
    /// times parseable, other than the row being edited. Example: with 08:00–10:00 set on another row, 08:00 and
    /// 09:00 are hidden and 10:00 stays selectable. A candidate that does not parse is treated as
    /// taken.
    /// </summary>
    bool IsStartFree(int wd, string c, ResAdminOnlineLockTime slot)
    {
        if (TimeSpan.TryParse(c, out var ts))
        {
            return !Days
                .Where(d => d.Weekday == wd)
                .First().Times
                .Where(t => !ReferenceEquals(t, slot))
                .Where(t => TimeSpan.TryParse(t.StartTime, out _) &&
                            TimeSpan.TryParse(t.EndTime, out _))
                .Any(t => ts >= TimeSpan.Parse(t.StartTime!) && ts < TimeSpan.Parse(t.EndTime!));
        }
        // Candidates that fail to parse are reported as not free and are therefore hidden.
        return false;
    }
    
    /// <summary>
    /// The candidate must not pass the nearest slot start after the edited row's start on this day.
    /// Example: slots 08:00–10:00 and 12:00–14:00, editing the first. The next start after 08:00
    /// is 12:00, so 10:00 &lt;= 12:00 passes and 13:00 fails.
    /// </summary>
    bool IsEndFree(int wd, string c, ResAdminOnlineLockTime slot)
    {
        var parsed = TimeSpan.TryParse(c, out var b);
        if (!parsed) return false;
    
        var day = Days.First(d => d.Weekday == wd);
        // The edited row's start is the reference point for the later starts.
        var ownStart = slot?.StartTime;
        var hasOwnStart = TimeSpan.TryParse(ownStart ?? "", out var st);
    
        // Starts equal to or before the edited row's start are skipped, which also skips that
        // row's own start; with no parseable own start, every start on the day counts. If nothing
        // is left, MaxValue lets any end through, so a day whose only slot starts at 08:00 accepts
        // 18:00.
        var nextStart = day.Times
            .Where(t => TimeSpan.TryParse(t.StartTime, out _))
            .Select(t => TimeSpan.Parse(t.StartTime!))
            .Where(s => hasOwnStart ? s > st : true)
            .DefaultIfEmpty(TimeSpan.MaxValue)
            .Min();
    
        // An end equal to the next start is allowed, so back-to-back slots such as 08:00–10:00 and
        // 10:00–12:00 fit.
        return b <= nextStart;
    }
}
