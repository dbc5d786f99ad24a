/*
 * Shows a modal that lists online locks for a chosen range of days, grouped by day, and lets the
 * user create, edit and delete them. Show resets the view to the list, sets the filter to a single
 * day, loads locks through OnlineLocksApi and then opens the modal. LoadLocks turns the API result
 * into DayGroup entries that RenderLockList draws. A few flags decide which view is drawn:
 * isEditMode switches between list and form, isNewLock and isSeriesMode choose between single-day
 * creation, series creation and editing, and isMultiDeleteMode turns row clicks into selection
 * toggles. Each save and delete path ends by resetting the edit state and re-rendering, and
 * successful changes reload the list.
 */
#pragma warning disable CS8019, IL2026, IL3050
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Globalization;
using System.Text.RegularExpressions;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    /// <summary>
    /// All view state lives in private fields that persist across Show calls. Show resets the mode
    /// and the filter, and ResetEditState resets the form flags. DisposeAsync has nothing to
    /// release.
    /// </summary>
    public class LocksModal : ComponentBase, IAsyncDisposable
    {
        [Inject] private IJSRuntime JS { get; set; } = default!;
        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is only assigned once the
        /// component has rendered. Show and the list footer's Close button call through it.
        /// </summary>
        private ModalBase<bool> MBase = default!;
        /// <summary>
        /// True while LoadLocks waits on the API. During that time the list area shows a spinner in
        /// place of any rows.
        /// </summary>
        private bool isLoadingLocks;
        /// <summary>
        /// Start of the inclusive range of days shown in the list. The two filter change handlers
        /// keep it no later than FilterEndDate.
        /// </summary>
        private DateTime FilterStartDate;
        private DateTime FilterEndDate;
        /// <summary>
        /// Id of the row under the pointer, compared per row to add the lock-item-hover class. It
        /// is null when no row is hovered.
        /// </summary>
        private int? hoveredLockId;
        /// <summary>
        /// False draws the list and true draws the form. In the form, isNewLock separates creating
        /// a lock from editing CurrentLock.
        /// </summary>
        private bool isEditMode;
        private bool isNewLock;
        /// <summary>
        /// End of the range passed to SeriesDateSelector. EnableSeriesMode sets it to StartDate
        /// plus six days, and ResetEditState sets it to today.
        /// </summary>
        private DateTime? EndDate;
        /// <summary>
        /// Both isSaving and isDeleting put a spinner in the header. isSaving also makes a second
        /// SaveClicked return at once while the first is still running.
        /// </summary>
        private bool isSaving;
        private bool isDeleting;
        private bool isSeriesMode;
        private bool isMultiDeleteMode;

        private List<ResOnlinelock> locks = new();
        /// <summary>
        /// Holds one entry per calendar day of the filter range, including days without locks. It
        /// is rebuilt by GroupLocksByDay on every load.
        /// </summary>
        private List<DayGroup> locksByDay = new();
        /// <summary>
        /// Loaded once in OnInitializedAsync and used only to turn UpdateFrom ids into display
        /// names.
        /// </summary>
        private List<ResEmployee> employees = new();
        /// <summary>
        /// Working copy that the form edits. EditLock builds a new instance, so list rows do not
        /// change until a save succeeds and the list is reloaded.
        /// </summary>
        private ResOnlinelock CurrentLock = new();
        /// <summary>
        /// Time strings chosen from timeOptions. SaveClicked appends each one after a formatted
        /// date to build the request's Start and End.
        /// </summary>
        private string StartTime = "00:00";
        private string EndTime = "23:59";
        private DateTime StartDate = DateTime.Today;
        /// <summary>
        /// Days that SaveClicked creates a lock on, one request entry per day. CreateNewLock fills
        /// it with a single day, and in series mode SeriesDateSelector replaces it.
        /// </summary>
        private HashSet<DateTime> selectedDays = new();

        /// <summary>
        /// Nullable to match ResOnlinelock.Id. Only ids that have a value are added, so null never
        /// ends up in the set.
        /// </summary>
        private HashSet<int?> selectedLockIds = new();

        /// <summary>
        /// Built from AppUtils.GetTimeSlotsAsync with each slot as both value and label. Both time
        /// selects share this list.
        /// </summary>
        private List<SelectOption<string>> timeOptions = new List<SelectOption<string>>();

        /// <summary>
        /// One calendar day of the filter range together with the locks whose Start falls on that
        /// day.
        /// </summary>
        private class DayGroup
        {
            public DateTime Date { get; set; }
            public List<LockBlock> Locks { get; set; } = new();
        }

        /// <summary>
        /// Pairs a lock with the time-of-day parts of its parsed Start and End. Because EndTime is
        /// only the time of day, a lock that crosses midnight shows an end earlier than its start.
        /// </summary>
        private class LockBlock
        {
            public TimeSpan StartTime { get; set; }
            public TimeSpan EndTime { get; set; }
            public ResOnlinelock Lock { get; set; } = new();
        }

        /// <summary>
        /// Emits the shared styles and one ModalBase whose Header, Body and Footer fragments read
        /// the current flags on each render. Changing a flag and calling StateHasChanged is
        /// therefore enough to switch views. Each sequence number is fixed per call site, which
        /// lets the renderer match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, """
                <style>
                    .day-selection-controls {
                        display: flex;
                        flex-direction: column;
                        gap: 0.75rem;
                        padding: 0.5rem;
                        background: var(--light-gray);
                        border-radius: 4px;
                    }

                    .quick-actions {
                        display: flex;
                        gap: 0.5rem;
                        flex-wrap: wrap;
                        align-items: center;
                    }

                    .advanced-options {
                        display: flex;
                        flex-direction: column;
                        gap: 0.75rem;
                        padding-top: 0.5rem;
                        border-top: 1px solid var(--gray-300);
                    }

                    .weekday-selection,
                    .interval-selection {
                        display: flex;
                        flex-direction: column;
                        gap: 0.5rem;
                    }

                    .selection-label {
                        font-size: 12px;
                        font-weight: 500;
                        color: var(--text-muted);
                        margin: 0;
                    }

                    .weekday-buttons {
                        display: flex;
                        gap: 0.35rem;
                        flex-wrap: wrap;
                    }

                    .interval-controls {
                        display: flex;
                        gap: 0.5rem;
                        align-items: center;
                    }
                </style>
                """);
            builder.OpenComponent<ModalBase<bool>>(1);
            builder.AddComponentParameter(2, "Class", "modal--lg");
            builder.AddComponentParameter(3, "id", "onlinelock");
            builder.AddAttribute(4, "Header", (RenderFragment)RenderHeader);
            builder.AddAttribute(9, "Body", (RenderFragment)RenderBody);
            builder.AddAttribute(198, "Footer", (RenderFragment)RenderFooter);
            builder.AddComponentReferenceCapture(232, value => MBase = (ModalBase<bool>)value);
            builder.CloseComponent();
        }

        private void RenderHeader(RenderTreeBuilder builder)
        {
            // The title follows the mode: the list title when not editing, otherwise the create or
            // edit title.
            if (!isEditMode)
                builder.AddContent(5, L["Locks_OnlineLocks"]);
            else if (isNewLock)
                builder.AddContent(6, L["Locks_CreateNew"]);
            else
                builder.AddContent(7, L["Locks_Edit"]);

            // The spinner stays visible for the whole of a save or delete, including the API round
            // trips.
            if (isDeleting || isSaving)
                builder.AddMarkupContent(8, "<div class=\"spinner small\" role=\"status\"></div>");
        }

        /// <summary>
        /// The body shows exactly one of the list or the form, depending on isEditMode.
        /// </summary>
        private void RenderBody(RenderTreeBuilder builder)
        {
            if (!isEditMode)
            {
                RenderLockList(builder);
                return;
            }
            RenderEditForm(builder);
        }

        /// <summary>
        /// Draws a sticky toolbar with the two filter date inputs and the mode buttons, then one
        /// bordered block per day that has locks, then the hover style.
        /// </summary>
        private void RenderLockList(RenderTreeBuilder builder)
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "display: flex; flex-direction: column; height: 100%; row-gap:15px;");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "style", "display:grid; position: sticky; top: -20px; z-index: 10;column-gap:5px; grid-template-columns: minmax(100px, 150px) minmax(100px, 150px) auto; background: var(--body-bg);");

            builder.OpenComponent<TxDateInput>(14);
            builder.AddComponentParameter(15, "Label", L["From"]);
            builder.AddComponentParameter(16, "SelectedDate", (DateTime?)FilterStartDate);
            builder.AddComponentParameter(17, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, OnFilterStartDateChanged));
            builder.CloseComponent();

            builder.OpenComponent<TxDateInput>(19);
            builder.AddComponentParameter(20, "Label", L["To"]);
            builder.AddComponentParameter(21, "SelectedDate", (DateTime?)FilterEndDate);
            builder.AddComponentParameter(22, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, OnFilterEndDateChanged));
            builder.CloseComponent();

            // In normal mode the toolbar offers multi-delete and creation. In multi-delete mode it
            // offers a delete button showing the selection count, which is disabled at zero, plus
            // Cancel and a select-all toggle.
            if (!isMultiDeleteMode)
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "hFlex");
                builder.AddAttribute(25, "style", "grid-column:3;justify-self:end;align-items: end;");

                builder.OpenElement(26, "button");
                builder.AddAttribute(27, "type", "button");
                builder.AddAttribute(28, "class", "btn btn-secondary ");
                // Only the flag changes here. EventCallback re-renders this component after the
                // lambda runs, so the toolbar and the row checkboxes appear at once.
                builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { isMultiDeleteMode = true; }));
                builder.AddMarkupContent(30, "<i class=\"mdi mdi-delete\"></i>");
                builder.CloseElement();

                builder.OpenElement(32, "button");
                builder.AddAttribute(33, "type", "button");
                builder.AddAttribute(34, "class", "btn btn-primary");
                builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateNewLock));
                builder.AddMarkupContent(36, "<i class=\"mdi mdi-plus\"></i>");
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "hFlex");
                builder.AddAttribute(39, "style", "grid-column:3;justify-self:end;align-items: end;");

                builder.OpenElement(40, "button");
                builder.AddAttribute(41, "type", "button");
                builder.AddAttribute(42, "class", "btn btn-danger ");
                builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelected));
                builder.AddAttribute(44, "disabled", selectedLockIds.Count == 0);
                builder.AddContent(45, selectedLockIds.Count);
                builder.AddContent(46, " ");
                builder.AddContent(47, L["Delete"]);
                builder.CloseElement();

                builder.OpenElement(49, "button");
                builder.AddAttribute(50, "type", "button");
                builder.AddAttribute(51, "class", "btn btn-secondary");
                builder.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelMultiDelete));
                builder.AddContent(53, L["Cancel"]);
                builder.CloseElement();

                builder.CloseElement();

                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "style", "grid-column:3;padding-top:2px;justify-self: end; display: flex; align-items: center; gap: 8px;");

                builder.OpenElement(56, "label");
                builder.AddAttribute(57, "style", "text-align:end; font-style:italic");
                builder.AddContent(58, L["Locks_SelectToDelete"]);
                builder.CloseElement();

                // One button serves both directions: it reads Deselect all once anything is
                // selected and Select all otherwise.
                if (selectedLockIds.Count > 0)
                {
                    builder.OpenElement(59, "button");
                    builder.AddAttribute(60, "type", "button");
                    builder.AddAttribute(61, "class", "btn btn-secondary");
                    builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeselectAllLocks));
                    builder.AddContent(63, L["Locks_DeselectAll"]);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(64, "button");
                    builder.AddAttribute(65, "type", "button");
                    builder.AddAttribute(66, "class", "btn btn-secondary");
                    builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectAllLocks));
                    builder.AddContent(68, L["Locks_SelectAll"]);
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            builder.CloseElement();

            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "style", "flex-grow: 1;");
            // Loading takes priority, so old rows are hidden behind the spinner while LoadLocks
            // runs. Days without locks are filtered out, so the empty message appears only when no
            // day in the range has any lock.
            if (isLoadingLocks)
            {
                builder.AddMarkupContent(72, "<div class=\"spinner small\"></div>");
            }
            else if (!locksByDay.Any(d => d.Locks.Count > 0))
            {
                builder.OpenElement(73, "p");
                builder.AddAttribute(74, "style", "padding: 20px; text-align: center; color: var(--gray-300);");
                builder.AddContent(75, L["Locks_NoLocksInPeriod"]);
                builder.CloseElement();
            }
            else
            {
                foreach (var dayGroup in locksByDay.Where(d => d.Locks.Count > 0))
                {
                    builder.OpenElement(76, "div");
                    builder.AddAttribute(77, "style", "border: 1px solid var(--gray-300);border-radius:4px; margin-bottom: 12px;");

                    builder.OpenElement(78, "div");
                    builder.AddAttribute(79, "style", "padding: 8px 12px; background: var(--gray-300); font-weight: 500; font-size: 13px; display: flex; align-items: center; gap: 8px;");

                    builder.OpenElement(80, "span");
                    builder.AddAttribute(81, "style", "width: 35px;");
                    // The weekday abbreviation always uses the de-DE culture whatever the current
                    // culture is. The date below uses a fixed day.month.year pattern.
                    builder.AddContent(82, dayGroup.Date.ToString("ddd", new CultureInfo("de-DE")));
                    builder.CloseElement();

                    builder.OpenElement(84, "span");
                    builder.AddContent(85, dayGroup.Date.ToString("dd.MM.yyyy"));
                    builder.CloseElement();

                    if (dayGroup.Locks.Count > 0)
                    {
                        builder.OpenElement(86, "span");
                        builder.AddAttribute(87, "style", "color: var(--gray-300); margin-left: auto;");
                        builder.AddContent(88, "(");
                        builder.AddContent(89, dayGroup.Locks.Count);
                        builder.AddContent(90, ")");
                        builder.CloseElement();
                    }

                    builder.CloseElement();

                    if (dayGroup.Locks.Count == 0)
                    {
                        builder.OpenElement(91, "div");
                        builder.AddAttribute(92, "style", "padding: 12px 12px 12px 60px; color: var(--gray-400); font-size: 13px; font-style: italic;");
                        builder.AddContent(93, L["Locks_NoLocks"]);
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(94, "div");
                        builder.AddAttribute(95, "style", "display: flex; flex-direction: column;");

                        // Rows are ordered by start time of day, whatever order the API returned
                        // them in.
                        foreach (var lockBlock in dayGroup.Locks.OrderBy(l => l.StartTime))
                        {
                            // A row counts as selected only in multi-delete mode and only when its
                            // lock has an id that is in selectedLockIds.
                            var isSelected = isMultiDeleteMode && lockBlock.Lock.Id.HasValue && selectedLockIds.Contains(lockBlock.Lock.Id);
                            var isInactive = lockBlock.Lock.Active == false;
                            var background = isSelected ? "rgba(var(--danger-rgb), 0.1)" : "transparent";
                            // Open locks get a slightly translucent left border and the others get
                            // a solid one. Locks with Active == false are drawn at half opacity; a
                            // null Active counts as active and a null Open as not open.
                            var borderLeft = lockBlock.Lock.Open == true ? "3px solid rgba(var(--danger-rgb), 0.8)" : "3px solid rgba(var(--danger-rgb), 1)";
                            var opacity = isInactive ? "0.5" : "1";

                            builder.OpenElement(96, "div");
                            // The lambda captures this iteration's lockBlock, so each row passes
                            // its own lock to HandleLockClick.
                            builder.AddAttribute(97, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { HandleLockClick(lockBlock.Lock); }));
                            builder.AddAttribute(98, "style", "padding: 10px 12px 10px 12px; display: flex; align-items: center; gap: 12px; cursor: pointer; border-top: 1px solid var(--gray-300); background: " + background + "; border-left: " + borderLeft + "; transition: background 0.15s; opacity: " + opacity + ";");
                            // Entering and leaving a row update hoveredLockId. EventCallback then
                            // re-renders, which moves the lock-item-hover class to the current
                            // row.
                            builder.AddAttribute(99, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => { hoveredLockId = lockBlock.Lock.Id; }));
                            builder.AddAttribute(100, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => { hoveredLockId = null; }));
                            builder.AddAttribute(101, "class", hoveredLockId == lockBlock.Lock.Id ? "lock-item-hover" : "");

                            if (isMultiDeleteMode)
                            {
                                builder.OpenElement(102, "div");
                                builder.AddAttribute(103, "style", "width: 20px; display: flex; align-items: center;");
                                if (isSelected)
                                    builder.AddMarkupContent(104, "<i class=\"mdi mdi-checkbox-marked\" style=\"color: var(--danger); font-size: 20px;\"></i>");
                                else
                                    builder.AddMarkupContent(105, "<i class=\"mdi mdi-checkbox-blank-outline\" style=\"color: var(--gray-300); font-size: 20px;\"></i>");
                                builder.CloseElement();
                            }

                            builder.OpenElement(106, "div");
                            builder.AddAttribute(107, "style", "flex-grow: 1; align-items: center; display: flex; flex-direction: row; justify-content: space-between; gap: 4px;");

                            builder.OpenElement(108, "span");
                            builder.AddAttribute(109, "style", "font-weight: 500; font-size: 14px; min-width: 150px; display: flex; align-items: center; gap: 8px;");
                            builder.AddContent(110, lockBlock.StartTime.ToString("hh\\:mm"));
                            builder.AddContent(111, " - ");
                            builder.AddContent(112, lockBlock.EndTime.ToString("hh\\:mm"));
                            if (isInactive)
                            {
                                builder.OpenElement(113, "span");
                                builder.AddAttribute(114, "style", "font-size: 11px; padding: 2px 6px; background: var(--gray-300); border-radius: 3px; font-weight: 400;");
                                builder.AddContent(115, L["Inactive"]);
                                builder.CloseElement();
                            }
                            builder.CloseElement();

                            // The note shows only when it is not empty, and the hide-tablet class
                            // hides it on smaller layouts.
                            if (!string.IsNullOrEmpty(lockBlock.Lock.Locknote))
                            {
                                builder.OpenElement(116, "div");
                                builder.AddAttribute(117, "class", "hide-tablet");
                                builder.AddAttribute(118, "style", "font-size: 12px; color: var(--gray-400);");
                                builder.AddContent(119, lockBlock.Lock.Locknote);
                                builder.CloseElement();
                            }

                            builder.OpenElement(120, "span");
                            // The audit column is drawn when either an updater id or an update
                            // date is present. Each part is left out again if the name lookup
                            // returns empty or the date does not parse.
                            if (lockBlock.Lock.UpdateFrom.HasValue || !string.IsNullOrEmpty(lockBlock.Lock.UpdateDate))
                            {
                                builder.OpenElement(121, "div");
                                builder.AddAttribute(122, "style", "font-size: 12px; color: var(--text-muted); display: flex; flex-direction:column; gap: 4px;");

                                if (lockBlock.Lock.UpdateFrom.HasValue)
                                {
                                    var employeeName = GetEmployeeName(lockBlock.Lock.UpdateFrom);
                                    if (!string.IsNullOrEmpty(employeeName))
                                    {
                                        builder.OpenElement(123, "span");
                                        builder.AddContent(124, employeeName);
                                        builder.CloseElement();
                                    }
                                }

                                // DateTime.TryParse uses the current culture, so strings it cannot
                                // read are skipped without any message.
                                if (!string.IsNullOrEmpty(lockBlock.Lock.UpdateDate) && DateTime.TryParse(lockBlock.Lock.UpdateDate, out var updateDate))
                                {
                                    builder.OpenElement(125, "span");
                                    builder.AddContent(126, updateDate.ToString("dd.MM.yyyy HH:mm"));
                                    builder.CloseElement();
                                }

                                builder.CloseElement();
                            }
                            builder.CloseElement();

                            builder.CloseElement();
                            builder.CloseElement();
                        }

                        builder.CloseElement();
                    }

                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            // The !important is needed because each row sets its background inline, and an inline
            // style would otherwise win over this class rule.
            builder.AddMarkupContent(128, """
                <style>
                    .lock-item-hover {
                        background: rgba(0, 0, 0, 0.02) !important;
                    }
                </style>
                """);

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the form: two time selects, the soft-lock checkbox with its colour stripe, hidden
        /// note fields and, for new locks only, either the series button or the series date
        /// selector.
        /// </summary>
        private void RenderEditForm(RenderTreeBuilder builder)
        {
            builder.OpenElement(129, "div");

            builder.OpenElement(130, "h2");
            builder.AddContent(131, L["Time"]);
            builder.CloseElement();

            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "block c4");
            builder.AddAttribute(135, "style", "grid-template-columns:minmax(125px, 150px) minmax(125px, 150px) auto auto");

            builder.OpenComponent<TxSelect<string>>(136);
            builder.AddComponentParameter(137, "Class", "c1");
            builder.AddComponentParameter(138, "Label", L["From"]);
            builder.AddComponentParameter(139, "Value", StartTime);
            // The handlers keep StartTime no later than EndTime. A start past the end pulls the
            // end along, while an end before the start is refused with a toast.
            builder.AddComponentParameter(140, "ValueChanged", EventCallback.Factory.Create<string>(this, OnStartTimeChanged));
            builder.AddComponentParameter(141, "Options", timeOptions);
            builder.CloseComponent();

            builder.OpenComponent<TxSelect<string>>(143);
            builder.AddComponentParameter(144, "Class", "c2");
            builder.AddComponentParameter(145, "Label", L["To"]);
            builder.AddComponentParameter(146, "Value", EndTime);
            builder.AddComponentParameter(147, "ValueChanged", EventCallback.Factory.Create<string>(this, OnEndTimeChanged));
            builder.AddComponentParameter(148, "Options", timeOptions);
            builder.CloseComponent();

            builder.OpenElement(150, "div");
            builder.AddAttribute(151, "class", "s2");
            builder.AddAttribute(152, "style", "align-self:end;");

            builder.OpenElement(153, "div");
            builder.AddAttribute(154, "style", "display: flex; align-items: center; gap: 8px;");

            builder.OpenElement(155, "div");
            // The stripe colour follows CurrentLock.Open, matching the softer and harder left
            // borders used in the list.
            builder.AddAttribute(156, "style", "width: 3px; height: 24px; border-radius: 2px; background-color: " + (CurrentLock.Open == true ? "#ff4498" : "#ca022a") + ";");
            builder.CloseElement();

            builder.OpenComponent<TxCheckbox>(158);
            builder.AddComponentParameter(159, "Label", L["Locks_SoftLock"]);
            builder.AddComponentParameter(160, "Value", CurrentLock.Open);
            // Only CurrentLock.Open changes. SaveClicked reads it later, treating null as false.
            builder.AddComponentParameter(161, "ValueChanged", EventCallback.Factory.Create<bool?>(this, (bool? value) => { CurrentLock.Open = value; }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenElement(163, "small");
            builder.AddAttribute(164, "style", "align-self:end; font-style:italic;");
            builder.AddContent(165, L["Locks_SoftLockDescription"]);
            builder.CloseElement();

            builder.CloseElement();

            // The note and show-note inputs stay bound to CurrentLock but sit in a display:none
            // wrapper, so the user never sees them. Existing values still pass through a save
            // unchanged.
            builder.OpenElement(167, "div");
            builder.AddAttribute(168, "style", "display:none");

            builder.OpenComponent<TxTextArea>(169);
            builder.AddComponentParameter(170, "Class", "c1 s2");
            builder.AddComponentParameter(171, "Label", L["Note"]);
            builder.AddComponentParameter(172, "Value", CurrentLock.Locknote);
            builder.AddComponentParameter(173, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { CurrentLock.Locknote = value; }));
            builder.CloseComponent();

            builder.OpenComponent<TxCheckbox>(175);
            builder.AddComponentParameter(176, "Class", "c1 s2");
            builder.AddComponentParameter(177, "Label", L["Locks_ShowNote"]);
            builder.AddComponentParameter(178, "Value", CurrentLock.Showlocknote);
            builder.AddComponentParameter(179, "ValueChanged", EventCallback.Factory.Create<bool?>(this, (bool? value) => { CurrentLock.Showlocknote = value; }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent(180, "<div class=\"divider\"></div>");

            // The series button appears only while creating and only until series mode is on.
            // Editing an existing lock never offers a series.
            if (isNewLock && !isSeriesMode)
            {
                builder.OpenElement(181, "button");
                builder.AddAttribute(182, "type", "button");
                builder.AddAttribute(183, "class", "btn btn-secondary");
                builder.AddAttribute(184, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EnableSeriesMode));
                builder.AddMarkupContent(185, "<i class=\"fa fa-calendar-plus\"></i> ");
                builder.AddContent(186, L["Locks_SeriesLock"]);
                builder.CloseElement();
            }

            if (isNewLock && isSeriesMode)
            {
                builder.OpenElement(187, "div");

                builder.OpenElement(188, "h2");
                builder.AddContent(189, L["Date"]);
                builder.CloseElement();

                // The selector receives StartDate, EndDate and selectedDays, and its change
                // callbacks replace the modal's copies and re-render.
                builder.OpenComponent<SeriesDateSelector>(191);
                builder.AddComponentParameter(192, "StartDate", StartDate);
                builder.AddComponentParameter(193, "StartDateChanged", EventCallback.Factory.Create<DateTime>(this, OnStartDateChanged));
                builder.AddComponentParameter(194, "EndDate", EndDate);
                builder.AddComponentParameter(195, "EndDateChanged", EventCallback.Factory.Create<DateTime>(this, OnEndDateChanged));
                builder.AddComponentParameter(196, "SelectedDays", selectedDays);
                builder.AddComponentParameter(197, "SelectedDaysChanged", EventCallback.Factory.Create<HashSet<DateTime>>(this, OnSelectedDaysChanged));
                builder.CloseComponent();

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Edit mode gets delete, active, back and save controls. List mode gets only a Close
        /// button.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            if (isEditMode)
            {
                builder.OpenElement(199, "div");
                builder.AddAttribute(200, "class", "modal-footer-left");
                // Delete and the Active checkbox exist only for existing locks. New locks are
                // always sent with Active true.
                if (!isNewLock)
                {
                    builder.OpenComponent<TxDeleteButton>(201);
                    builder.AddComponentParameter(202, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteClicked));
                    builder.CloseComponent();

                    builder.OpenComponent<TxCheckbox>(204);
                    builder.AddComponentParameter(205, "Label", L["Active"]);
                    builder.AddComponentParameter(206, "Value", CurrentLock.Active);
                    builder.AddComponentParameter(207, "ValueChanged", EventCallback.Factory.Create<bool?>(this, (bool? value) => { CurrentLock.Active = value; }));
                    builder.CloseComponent();
                }
                builder.CloseElement();

                builder.OpenElement(209, "div");
                builder.AddAttribute(210, "class", "modal-footer-right");

                builder.OpenElement(211, "button");
                builder.AddAttribute(212, "type", "button");
                builder.AddAttribute(213, "class", "btn");
                builder.AddAttribute(214, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelEdit));
                builder.AddContent(215, L["Back"]);
                builder.CloseElement();

                builder.OpenElement(217, "button");
                builder.AddAttribute(218, "type", "button");
                builder.AddAttribute(219, "class", "btn btn-primary");
                builder.AddAttribute(220, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveClicked));
                // Create stays disabled in series mode until the selector reports at least one
                // day. Single-day creation always has its day from CreateNewLock.
                builder.AddAttribute(221, "disabled", isNewLock && isSeriesMode && selectedDays.Count == 0);
                // The spinner is added inside the button itself, next to the label, while a save
                // runs.
                builder.AddContent(222, isNewLock ? L["Create"] : L["Save"]);
                if (isSaving)
                {
                    builder.AddMarkupContent(223, "<div class=\"spinner small\"></div>");
                }
                builder.CloseElement();

                builder.CloseElement();
                return;
            }

            // The empty left container keeps the footer layout the same as in edit mode.
            builder.AddMarkupContent(224, "<div class=\"modal-footer-left\"></div>");
            builder.OpenElement(225, "div");
            builder.AddAttribute(226, "class", "modal-footer-right");
            builder.OpenElement(227, "button");
            builder.AddAttribute(228, "type", "button");
            builder.AddAttribute(229, "class", "btn");
            builder.AddAttribute(230, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MBase.Close));
            builder.AddContent(231, L["Close"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Loads the time slots and the employee list once per component instance, before the first
        /// Show can draw the form or audit names.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var timeSlots = await AppUtils.GetTimeSlotsAsync();
            timeOptions = timeSlots.Select(t => new SelectOption<string> { Value = t, Label = t }).ToList();

            employees = await AppUtils.GetEmployeesAsync();
        }

        /// <summary>
        /// Puts the modal back into list mode, narrows the filter to one day and awaits the load
        /// before opening, so the first paint already has rows. A null initialDate means today. Any
        /// time part is ignored later, because loading formats only the date and grouping uses
        /// .Date.
        /// </summary>
        public async Task<bool?> Show(DateTime? initialDate = null)
        {
            isEditMode = false;
            FilterStartDate = initialDate ?? DateTime.Today;
            FilterEndDate = FilterStartDate;
            await LoadLocks();

            return await MBase.Show();
        }

        /// <summary>
        /// Returns an empty string for an unknown or null id, because both name parts are null and
        /// Trim removes the lone space. If only one name part is set, the result is just that part.
        /// </summary>
        private string GetEmployeeName(int? employeeId)
        {
            var emp = employees.FirstOrDefault(e => e.Id == employeeId);
            return $"{emp?.Firstname} {emp?.Lastname}".Trim();
        }

        /// <summary>
        /// Clears first so the result is exactly the loaded locks that have an id, across every day
        /// in locksByDay.
        /// </summary>
        private void SelectAllLocks()
        {
            selectedLockIds.Clear();
            foreach (var dayGroup in locksByDay)
            {
                foreach (var lockBlock in dayGroup.Locks)
                {
                    if (lockBlock.Lock.Id.HasValue)
                        selectedLockIds.Add(lockBlock.Lock.Id);
                }
            }
            StateHasChanged();
        }

        private void DeselectAllLocks()
        {
            selectedLockIds.Clear();
            StateHasChanged();
        }

        /// <summary>
        /// OnStartDateChanged, OnEndDateChanged and OnSelectedDaysChanged only store the value and
        /// re-render. They return a completed Task because the EventCallback factory is given a
        /// Task-returning handler.
        /// </summary>
        private Task OnStartDateChanged(DateTime date)
        {
            StartDate = date;
            StateHasChanged();
            return Task.CompletedTask;
        }

        private Task OnEndDateChanged(DateTime date)
        {
            EndDate = date;
            StateHasChanged();
            return Task.CompletedTask;
        }

        private Task OnSelectedDaysChanged(HashSet<DateTime> days)
        {
            selectedDays = days;
            StateHasChanged();
            return Task.CompletedTask;
        }
        /// <summary>
        /// Moving the start past the end pulls the end up. For example, a start set to the day
        /// after a one-day range turns the range into that later day alone. The list then reloads.
        /// </summary>
        private async Task OnFilterStartDateChanged(DateTime newDate)
        {
            FilterStartDate = newDate;
            if (FilterEndDate < FilterStartDate)
            {
                FilterEndDate = FilterStartDate;
            }
            await LoadLocks();
        }

        /// <summary>
        /// Mirrors the start handler: an end set before the start pulls the start down to it, so
        /// the range is never inverted.
        /// </summary>
        private async Task OnFilterEndDateChanged(DateTime newDate)
        {
            FilterEndDate = newDate;
            if (FilterEndDate < FilterStartDate)
            {
                FilterStartDate = FilterEndDate;
            }
            await LoadLocks();
        }

        /// <summary>
        /// Sets the loading flag and re-renders before awaiting, so the spinner shows during the
        /// request. A null result leaves an empty list without a toast, while an exception shows a
        /// toast and also leaves it empty.
        /// </summary>
        private async Task LoadLocks()
        {
            isLoadingLocks = true;
            StateHasChanged();
            try
            {
                var fromDate = FilterStartDate.ToString("yyyy-MM-dd");
                // For example, a one-day filter sends that day as fromDate and the next day as
                // toDate, so the API returns exactly that day's locks.
                var toDate = FilterEndDate.AddDays(1).ToString("yyyy-MM-dd"); // Exclusive end

                var loadedLocks = await AppUtils.ApiCall(async () =>
                    await new OnlineLocksApi().GetOnlineLocksAsync(fromDate: fromDate, toDate: toDate)
                );
                if (loadedLocks == null)
                {
                    locksByDay = new List<DayGroup>();
                    return;
                }

                locksByDay = GroupLocksByDay(loadedLocks);
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Locks_LoadError"], ex.Message, AppUtils.ToastType.Error);
                locksByDay = new List<DayGroup>();
            }
            finally
            {
                isLoadingLocks = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Walks every calendar day from FilterStartDate to FilterEndDate inclusive and gives each
        /// day the locks whose Start date matches it. A three-day range always yields three groups,
        /// even empty ones, and locks whose Start falls outside the range are dropped.
        /// </summary>
        private List<DayGroup> GroupLocksByDay(List<ResOnlinelock> locks)
        {
            var result = new List<DayGroup>();

            // Group by date (strip time from Start)
            var currentDate = FilterStartDate.Date;
            var endDate = FilterEndDate.Date;

            while (currentDate <= endDate)
            {
                // The whole list is rescanned and Start is parsed again for each day. Locks with
                // an empty Start are skipped. DateTime.Parse uses the current culture, and a null
                // or empty End makes Parse throw, which LoadLocks catches as a load error.
                var dayLocks = locks
                    .Where(l => !string.IsNullOrEmpty(l.Start) && DateTime.Parse(l.Start).Date == currentDate)
                    .Select(l =>
                    {
                        var start = DateTime.Parse(l.Start ?? "");
                        var end = DateTime.Parse(l.End ?? "");
                        return new LockBlock
                        {
                            Lock = l,
                            StartTime = start.TimeOfDay,
                            EndTime = end.TimeOfDay
                        };
                    })
                    .ToList();

                // Writes each day's lock count to the console.
                Console.WriteLine($"Day {currentDate:yyyy-MM-dd}: {dayLocks.Count} locks");

                result.Add(new DayGroup
                {
                    Date = currentDate,
                    Locks = dayLocks
                });

                currentDate = currentDate.AddDays(1);
            }

            return result;
        }

        /// <summary>
        /// The new start is always accepted. If both strings parse and the end is earlier, the end
        /// is set equal to the start. For example, start 10:00 with end 09:00 makes the end 10:00,
        /// while equal times are left as they are.
        /// </summary>
        private async Task OnStartTimeChanged(string newStartTime)
        {
            StartTime = newStartTime;
            if (TimeOnly.TryParse(StartTime, out var start) && TimeOnly.TryParse(EndTime, out var end))
            {
                if (end < start)
                {
                    // Auto-adjust end time to start time
                    EndTime = StartTime;
                }
            }
            StateHasChanged();
        }

        /// <summary>
        /// A new end earlier than the start is rejected with a warning toast, and EndTime keeps its
        /// old value. For example, start 10:00 with a chosen end of 09:00 leaves the end where it
        /// was. Equal times pass, and so do strings that fail to parse.
        /// </summary>
        private async Task OnEndTimeChanged(string newEndTime)
        {
            if (TimeOnly.TryParse(StartTime, out var start) && TimeOnly.TryParse(newEndTime, out var end))
            {
                if (end < start)
                {
                    await AppUtils.ShowToast(L["Locks_InvalidTime"], L["Locks_EndBeforeStart"], AppUtils.ToastType.Warning);
                    return;
                }
            }
            EndTime = newEndTime;
            StateHasChanged();
        }

        /// <summary>
        /// Opens a seven-day window starting at StartDate and clears the chosen days, so Create
        /// stays disabled until the selector sends days back.
        /// </summary>
        private void EnableSeriesMode()
        {
            isSeriesMode = true;
            EndDate = StartDate.AddDays(6);
            selectedDays.Clear();
            StateHasChanged();
        }

        private void DisableSeriesMode()
        {
            isSeriesMode = false;
            EndDate = StartDate;
            selectedDays = new HashSet<DateTime> { StartDate.Date };
            StateHasChanged();
        }
        /// <summary>
        /// Switches to the form with a fresh lock that is active and open, with no note shown. The
        /// day defaults to the list's FilterStartDate and the times to the stored defaults, which
        /// are null if no defaults come back. Time slots are reloaded and selectedDays holds only
        /// that one day.
        /// </summary>
        private async Task CreateNewLock()
        {
            isEditMode = true;
            isNewLock = true;
            CurrentLock = new ResOnlinelock
            {
                Active = true,
                Open = true,
                Showlocknote = false,
                Locknote = "",
                Transferedtoonline = true
            };
            StartDate = FilterStartDate;
            var defaults = await AppUtils.GetTimeDefaultsAsync();
            StartTime = defaults?.ShowFrom;
            EndTime = defaults?.ShowTo;

            var timeSlots = await AppUtils.GetTimeSlotsAsync();
            timeOptions = timeSlots.Select(t => new SelectOption<string> { Value = t, Label = t }).ToList();
            selectedDays.Clear();
            selectedDays.Add(StartDate.Date);
            StateHasChanged();
        }
        /// <summary>
        /// Opens the form for an existing lock on a copy of its fields, so cancelling leaves the
        /// list item untouched. Fields not listed in the initializer, such as Transferedtoonline,
        /// are not carried into the copy.
        /// </summary>
        private void EditLock(ResOnlinelock lockItem)
        {
            isEditMode = true;
            isNewLock = false;

            CurrentLock = new ResOnlinelock
            {
                Id = lockItem.Id,
                Start = lockItem.Start,
                End = lockItem.End,
                Active = lockItem.Active,
                Open = lockItem.Open,
                Locknote = lockItem.Locknote,
                Showlocknote = lockItem.Showlocknote
            };

            // Only the time parts are kept, written straight into StartTime and EndTime. The
            // parsed dates are discarded, and SaveClicked reads the day again from
            // CurrentLock.Start.
            ParseDateTimeString(CurrentLock.Start, out var lockStart, out StartTime);
            ParseDateTimeString(CurrentLock.End, out var lockEnd, out EndTime);

            StateHasChanged();
        }

        /// <summary>
        /// Returns to the list without saving. The form's working values are simply dropped by
        /// ResetEditState.
        /// </summary>
        private void CancelEdit()
        {
            ResetEditState();
            StateHasChanged();
        }
       /// <summary>
       /// Clears the form flags, the chosen days and the series range. It leaves CurrentLock, the
       /// filter range, isDeleting and multi-delete state untouched.
       /// </summary>
       private void ResetEditState()
        {
            isEditMode = false;
            isNewLock = false;
            isSeriesMode = false;
            isSaving = false;
            selectedDays.Clear();
            StartDate = DateTime.Today;
            EndDate = DateTime.Today;
        }

        /// <summary>
        /// Creates one lock per selected day in a single call, or updates the edited lock by id. In
        /// both cases it reloads the list on success, and it returns true only then.
        /// </summary>
        private async Task<bool> SaveClicked()
        {
            // Blocks a double click while a save is still running.
            if (isSaving) return false;

            isSaving = true;
            StateHasChanged();
            try
            {
                if (isNewLock)
                {
                    if (selectedDays.Count == 0)
                    {
                        await AppUtils.ShowToast(L["Error"], L["Locks_SelectAtLeastOneDay"], AppUtils.ToastType.Error);
                        return false;
                    }

                    var lockRequests = new List<ReqOnlinelock>();
                    // Days are sent in date order, and each gets the same times, the same
                    // soft-lock flag and the same note. For example, three chosen days produce
                    // three requests in one CreateOnlineLockAsync call.
                    foreach (var day in selectedDays.OrderBy(d => d))
                    {
                        var start = AppUtils.FormatTxDate(day) + " " + StartTime;
                        var end = AppUtils.FormatTxDate(day) + " " + EndTime;

                        lockRequests.Add(new ReqOnlinelock
                        {
                            Start = start,
                            End = end,
                            Active = true,
                            Open = CurrentLock.Open ?? false,
                            Locknote = CurrentLock.Locknote ?? "",
                            Showlocknote = CurrentLock.Showlocknote ?? false
                        });
                    }

                    var reqLocks = new ReqOnlinelocks { Locks = lockRequests };
                    var resChange = await AppUtils.ApiCall(async () =>
                        await new OnlineLocksApi().CreateOnlineLockAsync(reqLocks)
                    );
                    if (resChange == null) return false;
                    // Any entry without Success true fails the whole save. The toast reports how
                    // many failed and the first error message, and the list is not reloaded on
                    // this path.
                    if (resChange.Any(r => r.Success != true))
                    {
                        var failCount = resChange.Count(r => r.Success != true);
                        var firstError = resChange.FirstOrDefault(r => r.Success != true)?.ErrorMessage;
                        await AppUtils.ShowToast(L["Locks_SaveError"], $"{string.Format(L["Locks_CreateFailed"], failCount)}: {firstError}", AppUtils.ToastType.Error);
                        return false;
                    }

                    // The success count is the number of selected days, matching the number of
                    // requests sent.
                    await AppUtils.ShowToast(L["Locks_Saved"], string.Format(L["Locks_Created"], selectedDays.Count), AppUtils.ToastType.Success);
                    await LoadLocks();
                    return true;
                }

                // Only the date part of the stored Start is kept, parsed with the current culture.
                // The day of an existing lock therefore cannot change here, only its times, its
                // flags and its note.
                var lockDate = DateTime.Parse(CurrentLock.Start).Date;
                var labStart = AppUtils.FormatTxDate(lockDate) + " " + StartTime;
                var labEnd = AppUtils.FormatTxDate(lockDate) + " " + EndTime;

                var reqLock = new ReqOnlinelock
                {
                    Start = labStart,
                    End = labEnd,
                    Active = CurrentLock.Active ?? true,
                    Open = CurrentLock.Open ?? false,
                    Locknote = CurrentLock.Locknote ?? "",
                    Showlocknote = CurrentLock.Showlocknote ?? false
                };

                var updateResponse = await AppUtils.ApiCall(async () =>
                    await new OnlineLocksApi().UpdateOnlineLockAsync(reqLock, CurrentLock.Id)
                    );
                // A null response returns false without a toast of its own.
                if (updateResponse == null) return false;
                if (updateResponse.Success != true)
                {
                    await AppUtils.ShowToast(L["Locks_SaveError"], updateResponse.ErrorMessage, AppUtils.ToastType.Error);
                    return false;
                }

                await AppUtils.ShowToast(L["Locks_Saved"], L["Locks_Updated"], AppUtils.ToastType.Success);
                await LoadLocks();
                return true;
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Locks_SaveError"], ex.Message, AppUtils.ToastType.Error);
            }
            finally
            {
                // This runs on every exit, including the early returns for no selected days or a
                // null response. The form therefore always closes back to the list, even when the
                // save did not happen.
                ResetEditState();
                StateHasChanged();
            }
            return false;
        }


        /// <summary>
        /// In multi-delete mode a click toggles the lock's id in the selection, and locks without
        /// an id are ignored. Otherwise the click opens the lock in the form.
        /// </summary>
        private void HandleLockClick(ResOnlinelock lockItem)
        {
            if (isMultiDeleteMode)
            {
                // Toggle selection
                if (lockItem.Id.HasValue)
                {
                    if (selectedLockIds.Contains(lockItem.Id))
                        selectedLockIds.Remove(lockItem.Id);
                    else
                        selectedLockIds.Add(lockItem.Id);
                    StateHasChanged();
                }
            }
            else
            {
                EditLock(lockItem);
            }
        }

        /// <summary>
        /// Leaves multi-delete mode and drops the selection, so no row stays highlighted.
        /// </summary>
        private void CancelMultiDelete()
        {
            isMultiDeleteMode = false;
            selectedLockIds.Clear();
            StateHasChanged();
        }

        /// <summary>
        /// Asks for confirmation, then deletes the selected locks one request at a time and counts
        /// successes and failures. Afterwards it reports both counts, leaves multi-delete mode and
        /// reloads the list.
        /// </summary>
        private async Task DeleteSelected()
        {
            if (selectedLockIds.Count == 0) return;

            var result = await AppUtils.TxDialogInternal.ShowYesNo(
                L["Locks_DeleteLocks"],
                string.Format(L["Locks_ConfirmDeleteMultiple"], selectedLockIds.Count),
                L["Yes"], L["No"],
                btnYesClass: "btn-danger"
            );

            if (result != TxDialog.Option.YES) return;

            isDeleting = true;
            StateHasChanged();

            var successCount = 0;
            var errorCount = 0;

            try
            {
                // Requests run one after another. A null response or a Success that is not true
                // counts as an error.
                foreach (var lockId in selectedLockIds)
                {
                    if (!lockId.HasValue) continue;

                    var response = await AppUtils.ApiCall(async () =>
                        await new OnlineLocksApi().DeleteOnlineLockAsync(lockId.Value)
                    );

                    if (response?.Success == true)
                        successCount++;
                    else
                        errorCount++;
                }

                // Both toasts can appear. For example, with five selected and three deleted, one
                // toast reports three of five deleted and another shows "2 / 5" as errors.
                if (successCount > 0)
                {
                    await AppUtils.ShowToast(L["Locks_Deleted"],
                        string.Format(L["Locks_DeletedCount"], successCount, selectedLockIds.Count),
                        AppUtils.ToastType.Success);
                }

                if (errorCount > 0)
                {
                    await AppUtils.ShowToast(L["Locks_DeleteError"],
                        $"{errorCount} / {selectedLockIds.Count}",
                        AppUtils.ToastType.Error);
                }

                // Exit multi-delete mode
                isMultiDeleteMode = false;
                selectedLockIds.Clear();
                // Reloading shows the real state after the run, including when only some deletions
                // succeeded.
                await LoadLocks();
            }
            catch (Exception ex)
            {
                // If a request throws, the remaining ids are not tried. Multi-delete mode and the
                // selection stay as they were because the clearing lines were skipped.
                await AppUtils.ShowToast(L["Locks_DeleteError"], ex.Message, AppUtils.ToastType.Error);
            }
            finally
            {
                isDeleting = false;
                // ResetEditState runs here too, which changes nothing visible because multi-delete
                // works only from the list.
                ResetEditState();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Deletes the lock currently open in the form after a yes/no confirmation. Any outcome
        /// except a declined confirmation returns to the list.
        /// </summary>
        private async Task DeleteClicked()
        {
            var result = await AppUtils.TxDialogInternal.ShowYesNo(L["Locks_DeleteLock"], L["Locks_ConfirmDelete"], L["Yes"], L["No"], btnYesClass: "btn-danger");
            if (result != TxDialog.Option.YES) return;

            isDeleting = true;
            StateHasChanged();
            try
            {
                var response = await AppUtils.ApiCall(async () =>
                    await new OnlineLocksApi().DeleteOnlineLockAsync(CurrentLock.Id)
                );
                // On a null response the finally block still closes the form, but the list is not
                // reloaded.
                if (response == null) return;
                if (response.Success == true)
                {
                    await AppUtils.ShowToast(L["Locks_Deleted"], L["Locks_DeletedSuccess"], AppUtils.ToastType.Success);
                    await LoadLocks();
                }
                else
                {
                    await AppUtils.ShowToast(L["Locks_DeleteError"], response.ErrorMessage, AppUtils.ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Locks_DeleteError"], ex.Message, AppUtils.ToastType.Error);
            }
            finally
            {
                isDeleting = false;
                ResetEditState();
                StateHasChanged();
            }
        }

        /// <summary>
        /// Splits on spaces and keeps the second part as the time string as it stands. For example,
        /// a string made of a date, a space and 08:30 gives time 08:30. With fewer than two parts
        /// the defaults of today and 00:00 stay, and the date is replaced only when ParseTxDate
        /// returns a DateTime.
        /// </summary>
        private void ParseDateTimeString(string? dateTimeString, out DateTime date, out string time)
        {
            date = DateTime.Today;
            time = "00:00";

            if (string.IsNullOrEmpty(dateTimeString)) return;

            var parts = dateTimeString.Split(' ');
            if (parts.Length >= 2)
            {
                if (AppUtils.ParseTxDate(parts[0]) is DateTime d)
                {
                    date = d;
                }

                time = parts[1];
            }
        }

        /// <summary>
        /// There is nothing to release, so the method only completes.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            await Task.CompletedTask;
        }
    }
}
