/*
 * A hand-built Blazor modal for creating, editing or deleting one day's list of time ranges, each
 * with an incoming and a concurrent value. A caller awaits ShowAsync, which copies the given day,
 * or seeds today with one empty range, into local state and returns the task from ModalBase.Show.
 * That task completes when Cancel, Save or Delete calls SetResult. Start and end dropdowns draw on
 * time slots loaded in OnInitializedAsync and are filtered against the other ranges in LockTimes
 * to keep ranges from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditLockDayModal : ComponentBase
{
    [Parameter] public ResAdminOnlineLockDay LockDay { get; set; }
    /// <summary>
    /// True when no day was passed to ShowAsync; it sets the header text, unlocks the date input
    /// and hides the delete button.
    /// </summary>
    private bool IsNew => LockDay == null;

    [Inject] LocalizationService L { get; set; }
    [Inject] AppUtils AppUtils { get; set; }

    /// <summary>
    /// Created per component instance rather than injected.
    /// </summary>
    AdminApi AdminApi = new AdminApi();
    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it is null until the first render;
    /// ShowAsync dereferences it.
    /// </summary>
    ModalBase<ResAdminOnlineLockDay> MBase;

    /// <summary>
    /// Working copies that the row inputs write into directly; the caller's day is not touched
    /// until Save succeeds.
    /// </summary>
    List<ResAdminOnlineLockTime> LockTimes = new();
    List<string> AvailableTimes = new();

    /// <summary>
    /// Disables the delete button while the delete request is running.
    /// </summary>
    bool _isDeleting;

    DateTime Date;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed constants: the body uses 5–62 and the footer 64–80. Rows in
        // the loop reuse 13–56 on each iteration.
        builder.OpenComponent<ModalBase<ResAdminOnlineLockDay>>(0);
        builder.AddComponentParameter(1, "Class", "modal--md");
        builder.AddComponentParameter(2, "Header", (RenderFragment)(b =>
            b.AddContent(3, IsNew ? L["Locks_NewDayLimit"] : $"{L["Locks_EditDayLimit"]} ({Date:dd.MM.yyyy})")));
        builder.AddComponentParameter(4, "Body", (RenderFragment)RenderBody);
        builder.AddComponentParameter(63, "Footer", (RenderFragment)RenderFooter);
        builder.AddComponentReferenceCapture(81, r => MBase = (ModalBase<ResAdminOnlineLockDay>)r);
        builder.CloseComponent();
    }

    void RenderBody(RenderTreeBuilder b)
    {
        b.OpenElement(5, "div");
        b.AddAttribute(6, "class", "block c4");
        b.OpenComponent<TxDateInput>(7);
        b.AddComponentParameter(8, "SelectedDate", (DateTime?)Date);
        b.AddComponentParameter(9, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, d => Date = d));
        // Existing days keep their date, because Save and Delete address the day by its date
        // string.
        b.AddComponentParameter(10, "Disabled", !IsNew);
        b.AddComponentParameter(11, "Label", L["Date"]);
        b.AddComponentParameter(12, "Class", "s2 left");
        b.CloseComponent();
        b.CloseElement();

        // Each iteration gets its own lockTime variable, so every row's callbacks and remove
        // button act on that row's object.
        foreach (var lockTime in LockTimes)
        {
            b.OpenElement(13, "div");
            b.AddAttribute(14, "class", "block c4");
            b.AddAttribute(15, "style", "grid-template-columns:1fr 1fr 1fr 1fr auto; align-items:end;");

            b.OpenComponent<TxSelect<string>>(16);
            b.AddComponentParameter(17, "Label", L["Start"]);
            b.AddComponentParameter(18, "Class", "s1");
            b.AddComponentParameter(19, "Placeholder", L["PleaseSelect"]);
            b.AddComponentParameter(20, "Options", (IEnumerable<SelectOption<string>>)StartOptions(lockTime));
            b.AddComponentParameter(21, "Value", lockTime.StartTime);
            b.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, v => lockTime.StartTime = v));
            b.CloseComponent();

            b.OpenComponent<TxSelect<string>>(24);
            b.AddComponentParameter(25, "Label", L["End"]);
            b.AddComponentParameter(26, "Class", "s1");
            b.AddComponentParameter(27, "Placeholder", L["PleaseSelect"]);
            b.AddComponentParameter(28, "Options", (IEnumerable<SelectOption<string>>)EndOptions(lockTime));
            // End stays disabled until a start is picked; EndOptions also returns an empty list in
            // that case.
            b.AddComponentParameter(29, "Disabled", string.IsNullOrEmpty(lockTime.StartTime));
            b.AddComponentParameter(30, "Value", lockTime.EndTime);
            b.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<string>(this, v => lockTime.EndTime = v));
            b.CloseComponent();

            b.OpenComponent<TxInput<int?>>(33);
            b.AddComponentParameter(34, "Label", L["Locks_Incoming"]);
            b.AddComponentParameter(35, "Titel", L["Locks_IncomingTooltip"]);
            b.AddComponentParameter(36, "Type", "number");
            b.AddComponentParameter(37, "Step", "1");
            b.AddComponentParameter(38, "Class", "s1");
            b.AddComponentParameter(39, "Value", lockTime.IncomingValue);
            b.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => lockTime.IncomingValue = v));
            b.CloseComponent();

            b.OpenComponent<TxInput<int?>>(42);
            b.AddComponentParameter(43, "Label", L["Locks_Concurrent"]);
            b.AddComponentParameter(44, "Titel", L["Locks_ConcurrentTooltip"]);
            b.AddComponentParameter(45, "Type", "number");
            b.AddComponentParameter(46, "Step", "1");
            b.AddComponentParameter(47, "Class", "s1");
            b.AddComponentParameter(48, "Value", lockTime.ConcurrentValue);
            b.AddComponentParameter(49, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => lockTime.ConcurrentValue = v));
            b.CloseComponent();

            b.OpenElement(51, "button");
            b.AddAttribute(52, "class", "btn btn-danger-icon");
            b.AddAttribute(53, "style", "width:35px; height:35px;");
            // Removal is by reference. All rows may be removed, and Save then sends the day with
            // an empty list.
            b.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveLockTime(lockTime)));
            b.AddAttribute(55, "title", "Block entfernen");
            b.AddMarkupContent(56, "×");
            b.CloseElement();

            b.CloseElement();
        }

        b.OpenElement(57, "div");
        b.AddAttribute(58, "class", "block");
        b.OpenElement(59, "button");
        b.AddAttribute(60, "class", "btn btn-circle s4 right");
        b.AddAttribute(61, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddLockTime));
        b.AddContent(62, "  + ");
        b.CloseElement();
        b.CloseElement();
    }

    void RenderFooter(RenderTreeBuilder b)
    {
        b.OpenElement(64, "div");
        b.AddAttribute(65, "class", "modal-footer-left");
        if (!IsNew)
        {
            b.OpenComponent<TxDeleteButton>(66);
            // Delete is offered only for existing days.
            b.AddComponentParameter(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Delete));
            b.AddComponentParameter(68, "Disabled", _isDeleting);
            b.CloseComponent();
        }
        b.CloseElement();

        b.OpenElement(70, "div");
        b.AddAttribute(71, "class", "modal-footer-right");
        b.OpenElement(72, "button");
        b.AddAttribute(73, "class", "btn");
        // Cancel completes the ShowAsync task with null.
        b.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.SetResult(null)));
        b.AddContent(75, L["Cancel"]);
        b.CloseElement();
        b.OpenElement(77, "button");
        b.AddAttribute(78, "class", "btn btn-primary");
        b.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        b.AddContent(80, L["Save"]);
        b.CloseElement();
        b.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        // Until this finishes, AvailableTimes is empty and both dropdowns have no options.
        AvailableTimes = await AppUtils.GetTimeSlotsAsync(false);
    }

    public Task<ResAdminOnlineLockDay> ShowAsync(ResAdminOnlineLockDay lockday = null)
    {
        LockDay = lockday;
        if (LockDay == null)
        {
            Date = DateTime.Today;
            // A new day starts with one blank range so the form has a row to fill in.
            LockTimes = new List<ResAdminOnlineLockTime> { new ResAdminOnlineLockTime() };
        }
        else
        {
            // Falls back to today when the stored date string cannot be parsed.
            Date = AppUtils.ParseTxDate(LockDay.Date) ?? DateTime.Today;
            // Copies each range so that Cancel leaves the caller's objects unchanged.
            LockTimes = LockDay.Times.Select(t => new ResAdminOnlineLockTime {
                StartTime = t.StartTime, EndTime = t.EndTime,
                IncomingValue = t.IncomingValue, ConcurrentValue = t.ConcurrentValue
            }).ToList();
        }
        // Re-render with the new state before the modal is shown.
        StateHasChanged();
        return MBase.Show();
    }

    void AddLockTime() => LockTimes.Add(new ResAdminOnlineLockTime());

    void RemoveLockTime(ResAdminOnlineLockTime lockTime) => LockTimes.Remove(lockTime);

    async Task Save()
    {
        foreach (var t in LockTimes)
        {
            // A range is rejected only when both values are set and incoming exceeds concurrent.
            // For example, 5 and 3 show a toast and nothing is sent; 3 and 3 pass, and rows with a
            // missing value are not checked.
            if (t.IncomingValue != null && t.ConcurrentValue != null
                && t.IncomingValue > t.ConcurrentValue)
            {
                await AppUtils.ShowToast(L["Error"],
                    $"{L["Locks_IncomingMustBeLessThanConcurrent"]} ({t.StartTime}–{t.EndTime})",
                    AppUtils.ToastType.Info);
                return;
            }
        }

        // The date is sent as yyyy-MM-dd together with the working list itself.
        var lockday = new ResAdminOnlineLockDay(Date.ToString("yyyy-MM-dd"), LockTimes);
        var res = await AppUtils.ApiCall(async () =>
            await AdminApi.UpdateAdminOnlineLockDayAsync(new ReqAdminOnlineLockDay(lockday)));

        // On success the ShowAsync task completes with the locally built day. Otherwise the server
        // message, or a generic text, is shown and the modal stays open.
        if (res != null && res.Success == true)
            MBase.SetResult(lockday);
        else
            await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"],
                AppUtils.ToastType.Info);
    }

    async Task Delete()
    {
        var dateIso = Date.ToString("yyyy-MM-dd");
        // Any answer other than YES, including No and Cancel, leaves the day untouched.
        var option = await AppUtils.TxDialogInternal.ShowYesNoCancel(
            L["Locks_DeleteLimits"], $"{L["Locks_DeleteDayConfirm"]} {Date:dd.MM.yyyy}?",
            L["Delete"], L["No"], L["Cancel"], "btn btn-danger");

        if (option != TxDialog.Option.YES)
            return;

        _isDeleting = true;
        try
        {
            // The day is addressed only by its ISO date string.
            var res = await AppUtils.ApiCall(async () => await AdminApi.DeleteAdminOnlineLockDayAsync(dateIso));

            if (res != null && res.Success == true)
            {
                await AppUtils.ShowToast(L["Deleted"], $"{L["Locks_LockDeleted"]} {Date:dd.MM.yyyy}",
                    AppUtils.ToastType.Info);
                // A deletion is reported as the same date with an empty time list, which the
                // caller can tell apart from Cancel's null.
                MBase.SetResult(new ResAdminOnlineLockDay(dateIso, new List<ResAdminOnlineLockTime>()));
            }
            else
            {
                await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"],
                    AppUtils.ToastType.Info);
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the call are shown as a toast instead of escaping the click handler.
            await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
        }
        finally
        {
            // Runs on every path, so the button is re-enabled after success, failure or an
            // exception.
            _isDeleting = false;
        }
    }

    /// <summary>
    /// Candidate start slots come from the validator, minus any that IsStartFree rejects for this
    /// row.
    /// </summary>
    List<SelectOption<string>> StartOptions(ResAdminOnlineLockTime lt) =>
        Helper.OpeningHoursTimeValidator.GetStartTimes(AvailableTimes)
            .Where(t => IsStartFree(lt, t))
            .Select(t => new SelectOption<string>(t, t))
            .ToList();

    List<SelectOption<string>> EndOptions(ResAdminOnlineLockTime lt)
    {
        if (string.IsNullOrEmpty(lt.StartTime))
            return new();
        return Helper.OpeningHoursTimeValidator.GetEndTimes(lt.StartTime, AvailableTimes)
            .Where(t => IsEndFree(lt, t))
            .Select(t => new SelectOption<string>(t, t))
            .ToList();
    }

    /// <summary>
    /// Unparsable candidates are rejected. The row's own current start is always kept, even if it
    /// now overlaps. Otherwise a candidate is excluded when it falls in the half-open interval of
    /// any other row that has a parsable start and end. With another row at 10:00–12:00, 10:00 and
    /// 11:30 are excluded and 12:00 is allowed. Rows still missing an end impose no limit.
    /// </summary>
    bool IsStartFree(ResAdminOnlineLockTime lt, string c) => TimeSpan.TryParse(c, out var ts)
        && (TimeSpan.TryParse(lt.StartTime, out var s) && s == ts
            || !LockTimes.Where(e => e != lt && TimeSpan.TryParse(e.StartTime, out _) && TimeSpan.TryParse(e.EndTime, out _))
                        .Any(e => ts >= TimeSpan.Parse(e.StartTime) && ts < TimeSpan.Parse(e.EndTime)));

    bool IsEndFree(ResAdminOnlineLockTime lt, string c)
    {
        // Unparsable candidates are never offered.
        if (!TimeSpan.TryParse(c, out var end)) return false;
        // The row's current end stays selectable so an existing value is not dropped from its own
        // list.
        if (TimeSpan.TryParse(lt.EndTime, out var existing) && existing == end) return true;
        // Without a parsable start there is no bound, so every slot passes.
        if (!TimeSpan.TryParse(lt.StartTime, out var st)) return true;
        // Finds the earliest start of any other row that begins after this row's start; other rows
        // count even without an end. If none exists, TimeSpan.MaxValue lets every end pass.
        var next = LockTimes.Where(e => e != lt && TimeSpan.TryParse(e.StartTime, out _))
            .Select(e => TimeSpan.Parse(e.StartTime)).Where(s => s > st).DefaultIfEmpty(TimeSpan.MaxValue).Min();
        // Ends may touch the next start but not pass it. If this row starts at 09:00 and others
        // start at 11:00 and 14:00, next is 11:00, so 11:00 is allowed and 11:30 is not.
        return end <= next;
    }
}
