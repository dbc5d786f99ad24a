/*
 * Draws the reservation plan by hand with a RenderTreeBuilder and commits a clicked selection,
 * either as a move or as a new reservation. BuildRenderTree lays out a header track with hour
 * labels, lock overlays and online-limit overlays. It then adds a labelled row per table in each
 * room, with each row's time line drawn by RenderTrack, and ends with the waiting-list track.
 * Every horizontal position is a slot index times SlotWidthPx, so vm.TimeSlots is the one axis
 * shared by the header, the cells and the bars. Cell clicks go to OnGridCellClicked and drops go
 * to OnDropAt; OnCellClick then reads the shared selection and moveState to save or open a
 * reservation.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Pages;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Controls
{
    public partial class Belegungsplan : ComponentBase, IAsyncDisposable
    {
        /// <summary>
        /// The plan: a time header, then per room one row per table with a cell per time slot and
        /// the reservation bars (BpBlock) on it, and the waiting list last. Clicking a cell selects
        /// it, clicking the selection books it (or, in move mode, moves there); bars are dragged to
        /// move them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Track width is slot count times slot width, for example 48 slots at 20px gives
            // 960px; RenderTrack uses the same formula, so the header and every row line up.
            int width = vm.TimeSlots.Count * SlotWidthPx;
            builder.OpenElement(0, "div");
            // Both modifiers are appended to the root class, so CSS can restyle the whole plan
            // when the label column is collapsed or a move is in progress.
            builder.AddAttribute(1, "class", "belegungsplan" + (isLeftColumnCollapsed ? " collapsed" : "") + (moveState.IsActive ? " move-mode" : ""));
            if (moveState.IsActive)
            {
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "bp-movebar");
                builder.AddMarkupContent(4, "<i class=\"mdi mdi-arrow-all\"></i> ");
                // The null-forgiving access relies on moveState.Reservation being set whenever
                // moveState.IsActive is true.
                builder.AddContent(5, $"{L["Res_Move"]}: {moveState.Reservation!.Contact?.LastName}");
                builder.OpenElement(6, "button");
                builder.AddAttribute(7, "type", "button");
                builder.AddAttribute(8, "class", "btn btn-secondary");
                // Cancelling leaves move mode and also drops any cell selection, so the next click
                // starts fresh instead of committing an old selection.
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ExitMoveMode(); ClearSelection(); }));
                builder.AddContent(10, L["Cancel"]);
                builder.CloseElement();
                builder.CloseElement();
            }
            // The spinner is added in front of the grid rather than replacing it, so the previous
            // plan stays visible while loading.
            if (IsLoading)
                builder.AddMarkupContent(11, "<div class=\"spinner\"></div>");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "bp-scroll");
            builder.AddAttribute(14, "style", "overflow:auto;");

            // Header: collapse button and capacity, hours, locks and online limits of the day.
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "bp-row bp-header");
            builder.AddAttribute(17, "style", "display:flex;");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "bp-label");
            builder.AddAttribute(62, "style", LabelStyle);
            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "type", "button");
            builder.AddAttribute(22, "class", "icon-btn");
            // The handler only flips the flag; because the callback is created on this component,
            // Blazor re-renders afterwards and LabelStyle and the header content follow the new
            // state.
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => isLeftColumnCollapsed = !isLeftColumnCollapsed));
            builder.AddMarkupContent(24, isLeftColumnCollapsed ? "<i class=\"mdi mdi-chevron-right\"></i>" : "<i class=\"mdi mdi-chevron-left\"></i>");
            builder.CloseElement();
            if (!isLeftColumnCollapsed)
                builder.AddContent(25, $"{L["Tables"]} ({totalRestaurantCapacity})");
            builder.CloseElement();
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "bp-track");
            builder.AddAttribute(28, "style", $"position:relative; width:{width}px; height:{RowHeightPx}px;");
            for (int slot = 0; slot < vm.TimeSlots.Count; slot++)
            {
                // Only full hours get a label: "12:00" is drawn at left = slot * SlotWidthPx,
                // while "12:15" or "12:30" are skipped.
                if (!vm.TimeSlots[slot].EndsWith(":00")) continue;
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "bp-hour");
                builder.AddAttribute(31, "style", $"position:absolute; left:{slot * SlotWidthPx}px;");
                builder.AddContent(32, vm.TimeSlots[slot]);
                builder.CloseElement();
            }
            // A lock whose Active is null counts as active; only an explicit false hides it.
            foreach (var l in locks.Where(l => l.Active != false))
            {
                // A lock is skipped when either its Start or its End cannot be parsed.
                if (!DateTime.TryParse(l.Start, out var ls) || !DateTime.TryParse(l.End, out var le)) continue;
                // The start slot comes from the time of day of the lock start and is clamped to at
                // least 0.
                int from = Math.Max(0, SlotOf(ls.ToString("HH:mm"), 0));
                // A lock that ends on a later day than the plan's Date runs to the end of the
                // track; otherwise its end time is mapped to a slot and clamped to the slot count.
                int to = Math.Min(vm.TimeSlots.Count, le.Date > Date.Date ? vm.TimeSlots.Count : SlotOf(le.ToString("HH:mm"), vm.TimeSlots.Count));
                // Locks starting after the plan's day, and ranges that come out empty or inverted,
                // draw nothing.
                if (ls.Date > Date.Date || to <= from) continue;
                builder.OpenElement(33, "div");
                // Locks with Open == true get the extra "soft" class so they can be shown
                // differently from hard locks.
                builder.AddAttribute(34, "class", "bp-lock" + (l.Open == true ? " soft" : ""));
                builder.AddAttribute(35, "title", l.Locknote);
                builder.AddAttribute(36, "style", $"position:absolute; top:0; bottom:0; left:{from * SlotWidthPx}px; width:{(to - from) * SlotWidthPx}px;");
                builder.CloseElement();
            }
            // Online limits carry only times, with no date check, and are clamped to the track
            // like locks.
            foreach (var limit in onlineLimits)
            {
                int from = Math.Max(0, SlotOf(limit.StartTime, 0));
                int to = Math.Min(vm.TimeSlots.Count, SlotOf(limit.EndTime, vm.TimeSlots.Count));
                // An empty or inverted limit range is skipped, so no zero- or negative-width bar
                // is drawn.
                if (to <= from) continue;
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "bp-limit");
                builder.AddAttribute(39, "style", $"position:absolute; bottom:0; left:{from * SlotWidthPx}px; width:{(to - from) * SlotWidthPx}px;");
                builder.AddContent(40, $"max {limit.MaxPersons} {L["Persons"]}");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            // idsPlaced is shared by all tracks in one render pass, so the DOM id bp-res-{id} goes
            // only to the first main bar of a reservation, even when it sits on several tables.
            var idsPlaced = new HashSet<int>();
            foreach (var room in vm.Rooms)
            {
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "bp-room");
                builder.AddContent(43, room.Room.Name);
                builder.CloseElement();
                foreach (var row in room.Tables)
                {
                    builder.OpenElement(44, "div");
                    builder.AddAttribute(45, "class", "bp-row");
                    builder.AddAttribute(46, "style", "display:flex;");
                    builder.OpenElement(47, "div");
                    builder.AddAttribute(48, "class", "bp-label");
                    builder.AddAttribute(63, "style", LabelStyle);
                    builder.AddContent(49, row.Table.Name);
                    // The capacity hint appears only while the label column is expanded and only
                    // for tables with a positive MaxCapacity.
                    if (!isLeftColumnCollapsed && row.Table.MaxCapacity > 0)
                    {
                        builder.OpenElement(50, "span");
                        builder.AddAttribute(51, "class", "bp-cap");
                        builder.AddContent(52, $" ({row.Table.MaxCapacity})");
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    // Each table row passes its ExtId, so cell clicks and drops in that row report
                    // which table they belong to.
                    RenderTrack(builder, 53, row.ExtId, row.Blocks, RowHeightPx, false, idsPlaced);
                    builder.CloseElement();
                }
            }

            // The waiting list follows all rooms, with its own title and a single track.
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "bp-room bp-waiting-title");
            builder.AddContent(56, L["WaitingList"]);
            builder.CloseElement();
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "bp-row bp-waiting");
            builder.AddAttribute(59, "style", "display:flex;");
            // The label cell is empty but still takes LabelStyle, so the waiting-list time line
            // starts at the same x as the table rows.
            builder.OpenElement(60, "div");
            builder.AddAttribute(64, "class", "bp-label");
            builder.AddAttribute(65, "style", LabelStyle);
            builder.CloseElement();
            // The waiting track grows with its sub-tracks, for example 3 tracks at 40px give
            // 120px. WAITING_KEY stands in as its extId, and isWaitingList is true so cell times
            // are hidden.
            RenderTrack(builder, 61, WAITING_KEY, vm.WaitingBlocks, vm.WaitingTracks * RowHeightPx, true, idsPlaced);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>The table names keep one width, so every row's time line starts at the same x.</summary>
        private string LabelStyle => $"flex:0 0 {(isLeftColumnCollapsed ? 40 : 140)}px; overflow:hidden; white-space:nowrap;";

        /// <summary>
        /// One row's time line: a cell per slot (click selects / books, drop moves) and the bars.
        /// </summary>
        private void RenderTrack(RenderTreeBuilder builder, int sequence, string extId, List<BlockVM> blocks, int height, bool isWaitingList, HashSet<int> idsPlaced)
        {
            // The region gives the inner sequence numbers their own scope, so RenderTrack can
            // reuse 0 to 32 for every row without clashing with the caller's numbers.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "bp-track");
            builder.AddAttribute(2, "style", $"position:relative; width:{vm.TimeSlots.Count * SlotWidthPx}px; height:{height}px;");
            for (int slot = 0; slot < vm.TimeSlots.Count; slot++)
            {
                // The copy gives each handler its own slot value; capturing the for variable
                // directly would hand every cell the final loop value.
                int s = slot;
                // A cell is marked when the selection's single time slot is this slot and any
                // selected cell belongs to this row, so one selection can span several rows at the
                // same slot.
                bool selected = selection.TimeSlot == s && selection.Cells.Any(c => c.extId == extId);
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "bp-cell" + (vm.TimeSlots[s].EndsWith(":00") ? " hour" : "") + (selected ? " selected" : ""));
                builder.AddAttribute(5, "style", $"position:absolute; top:0; bottom:0; left:{s * SlotWidthPx}px; width:{SlotWidthPx}px;");
                builder.AddAttribute(6, "title", vm.TimeSlots[s]);
                builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnGridCellClicked(extId, s, e)));
                // An empty ondragover handler plus preventDefault marks the cell as a drop target
                // in browser drag and drop; without it the ondrop event would not fire.
                builder.AddAttribute(8, "ondragover", EventCallback.Factory.Create<DragEventArgs>(this, () => { }));
                builder.AddEventPreventDefaultAttribute(9, "ondragover", true);
                builder.AddAttribute(10, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, e => OnDropAt(extId, s, e)));
                // Times inside cells appear only on table rows and only when the admin setting is
                // exactly true; missing settings hide them.
                if (!isWaitingList && adminSettings?.ShowTimeInTableCell == true)
                {
                    builder.OpenElement(30, "span");
                    builder.AddAttribute(31, "class", "bp-cell-time");
                    builder.AddContent(32, vm.TimeSlots[s]);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            foreach (var block in blocks)
            {
                var b = block;
                // Classes are built from the guest status and flags, for example status "arrived"
                // with a request gives "status-arrived is-request". A null status still yields the
                // bare "status-" prefix.
                var css = "status-" + (b.Res.StatusGuest ?? "")
                    + (b.Res.IsRequest == true ? " is-request" : "")
                    + (b.ResId == HighlightReservationIdFromList ? " is-highlight" : "")
                    + (moveState.Reservation?.Id == b.ResId ? " is-moving" : "");
                builder.OpenElement(11, "div");
                builder.AddAttribute(13, "class", "bp-block-wrap");
                // The wrapper has zero size at the track origin with visible overflow, so the
                // bar's placement comes from the BpBlock content rather than from the wrapper.
                builder.AddAttribute(14, "style", "position:absolute; top:0; left:0; width:0; height:0; overflow:visible;");
                builder.AddAttribute(15, "draggable", "true");
                builder.AddAttribute(16, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, e => OnBlockDragStart(b, extId, e)));
                builder.AddAttribute(17, "ondragover", EventCallback.Factory.Create<DragEventArgs>(this, () => { }));
                builder.AddEventPreventDefaultAttribute(18, "ondragover", true);
                // A drop on a bar is turned into a slot from the bar's one-based ColStart plus
                // whole slots of pointer offset: ColStart 5, SlotWidthPx 20 and OffsetX 45 give 4
                // + 2 = 6. The bar's own ResId is passed along.
                builder.AddAttribute(19, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, e =>
                    OnDropAt(extId, b.ColStart - 1 + (int)(e.OffsetX / SlotWidthPx), e, b.ResId)));
                // Clicking a bar opens its reservation for editing instead of selecting the cell
                // beneath it.
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnEditRequested.InvokeAsync(b.Res)));
                // The context-menu payload carries the reservation, the mouse event, true and the
                // bar's Role; preventDefault suppresses the browser's own menu.
                builder.AddAttribute(21, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, e => OnShowContextMenu.InvokeAsync((b.Res, e, true, b.Role))));
                builder.AddEventPreventDefaultAttribute(22, "oncontextmenu", true);
                builder.OpenComponent<BpBlock>(23);
                builder.AddComponentParameter(24, "Block", b);
                builder.AddComponentParameter(25, "Css", css);
                builder.AddComponentParameter(26, "AdminSettings", adminSettings);
                builder.AddComponentParameter(27, "RowHeightPx", RowHeightPx);
                builder.AddComponentParameter(28, "IsWaitingList", isWaitingList);
                // idsPlaced.Add returns false for a reservation already given an id, so the id is
                // set at most once and only on bars whose role is "main".
                if (b.Role == "main" && idsPlaced.Add(b.ResId))
                    builder.AddComponentParameter(29, "Id", $"bp-res-{b.ResId}");
                builder.CloseComponent();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Commits the current selection and returns at once unless a selection with a time slot
        /// exists. In move mode it saves the moving reservation onto the selected tables; otherwise
        /// it hands a new reservation to the editor.
        /// </summary>
        private async Task OnCellClick(DateTime date, (string scopeCode, int areaId) key, int blockIndex, string extId)
        {
            if (!selection.IsActive || selection.TimeSlot is null) return;
            // Selected ext ids with no known table resolve to null and are dropped, and duplicates
            // are removed; an empty list means the target is the waiting list.
            var tables = selection.Cells
                            .Select(s => tableByExtId.GetValueOrDefault(s.extId))
                            .Where(t => t != null).Distinct().ToList();

            if (moveState.IsActive && moveState.Reservation != null)
            {
                // Warnung wenn Reservierung einen Fix-Tisch hat
                var isFix = moveState.Reservation.Flags?.Any(f =>
                    string.Equals(f.Label?.Trim(), "Tisch Fix", StringComparison.OrdinalIgnoreCase)) == true;

                if (isFix)
                {
                    var confirm = await AppUtils.TxDialogInternal.ShowYesNo(
                        L["Bp_FixedTable"],
                        string.Format(L["Bp_FixedTableMoveConfirm"], moveState.Reservation.Contact?.LastName ?? L["Guest"]),
                        L["Bp_YesMove"], L["Cancel"]);

                    // Any answer other than YES abandons the move entirely and rebuilds the view
                    // from the unchanged source.
                    if (confirm != TxDialog.Option.YES)
                    {
                        ExitMoveMode();
                        BuildVM();
                        StateHasChanged();
                        return;
                    }
                }

                try
                {
                    // The save works on a fresh copy, and the table lists are copied, so assigning
                    // tables below never touches the reservation held in moveState. Type becomes
                    // WaitingList when no tables were selected.
                    var updated = new ResReservation
                    {
                        Id = moveState.Reservation.Id,
                        Date = moveState.Reservation.Date,
                        StartTime = moveState.Reservation.StartTime,
                        EndTime = moveState.Reservation.EndTime,
                        NumPeople = moveState.Reservation.NumPeople,
                        Contact = moveState.Reservation.Contact,
                        ContactId = moveState.Reservation.ContactId,
                        Note = moveState.Reservation.Note,
                        Flags = moveState.Reservation.Flags,
                        Type = (tables.Any() ? ReservationType.Reservation : ReservationType.WaitingList).ToApiString(),
                        HotelRoomIds = moveState.Reservation.HotelRoomIds,
                        RoomPreference = moveState.Reservation.RoomPreference,
                        Tables = new List<ResTable>(moveState.Reservation.Tables ?? new()),
                        TablesAlternative = new List<ResTable>(moveState.Reservation.TablesAlternative ?? new()),
                        NotificationSent = moveState.Reservation.NotificationSent,
                        ReservationReconfirmed = moveState.Reservation.ReservationReconfirmed
                    };

                    // Moving an alternative bar replaces only TablesAlternative and keeps the main
                    // tables; any other role replaces Tables.
                    if (moveState.Role.ToTableRole() == TableRole.Alt)
                    {
                        updated.TablesAlternative = tables;
                    }
                    else
                    {
                        updated.Tables = tables;
                    }

                    var result = await ReservationService.SaveReservationAsync(updated);
                    // A result with an Id is treated as success; a null result skips the toasts
                    // and goes straight to the finally block.
                    if (result?.Id != null)
                    {
                        // The local copy is updated right after the save so the rebuild in finally
                        // already shows the new placement.
                        UpdateReservationInSource(result);

                        if (result.IsPartOfSeries == true && result.Id.HasValue)
                        {
                            // YES applies the move to all dates of the series; any other answer
                            // falls through to the single-date toast below.
                            var choice = await AppUtils.TxDialogInternal.ShowYesNoCancel(
                                L["Bp_MoveSeriesReservation"],
                                L["Bp_SeriesMoveQuestion"],
                                L["Bp_AllDates"], L["Bp_OnlyThisDate"]);

                            if (choice == TxDialog.Option.YES)
                            {
                                var aliases = await ReservationService.GetSeriesReservations(result.Id.Value);
                                // Moving to the waiting list clears the tables of each series date
                                // not already waiting and saves it. The cache is invalidated for
                                // every parseable alias date, changed or not.
                                if (!tables.Any())
                                {
                                    foreach (var aliasRes in aliases)
                                    {
                                        if (!aliasRes.Type.IsWaitingList())
                                        {
                                            aliasRes.Tables = new List<ResTable>();
                                            aliasRes.TablesAlternative = new List<ResTable>();
                                            aliasRes.Type = ReservationType.WaitingList.ToApiString();
                                            await ReservationService.SaveReservationAsync(aliasRes);
                                        }
                                        var aliasDate = AppUtils.ParseTxDate(aliasRes.Date);
                                        if (aliasDate.HasValue)
                                            ReservationService.InvalidateReservationsCache(aliasDate.Value);
                                    }

                                    await AppUtils.ShowToast(L["Bp_SeriesUpdated"], L["Bp_AllDatesMovedToWaitingList"], AppUtils.ToastType.Info);
                                    
                                    // The view is rebuilt and re-rendered before the parent is
                                    // notified through OnReservationPatched.
                                    BuildVM();
                                    await InvokeAsync(StateHasChanged);
                                    await OnReservationPatched.InvokeAsync(result);
                                }
                                else
                                {
                                    // With tables the moved reservation is saved again with client
                                    // post-processing, which carries the change across the series.
                                    // The aliases fetched before this save are used only for their
                                    // dates.
                                    var saved = await ReservationService.SaveReservationAsync(result, updateSeries: true);
                                    // The reservation returned by the series save replaces the one
                                    // stored after the first save.
                                    UpdateReservationInSource(saved);

                                    foreach (var a in aliases)
                                    {
                                        var d = AppUtils.ParseTxDate(a.Date);
                                        if (d.HasValue)
                                            ReservationService.InvalidateReservationsCache(d.Value);
                                    }

                                    // The series is fetched again after the save, because only
                                    // then do the dates that could not take the tables show up as
                                    // waiting-list entries.
                                    var aliasesAfterSave = await ReservationService.GetSeriesReservations(result.Id.Value);
                                    var waitingListCount = aliasesAfterSave.Where(r => r.Type.IsWaitingList()).ToList();
                                    if (waitingListCount.Any())
                                    {
                                        // Each such date is listed as a bullet line; an
                                        // unparseable date falls back to today's date in the list.
                                        var waitingListDates = waitingListCount
                                            .Select(r => AppUtils.FormatUserDate(AppUtils.ParseTxDate(r.Date) ?? DateTime.Today))
                                            .Select(d => "• " + d)
                                            .ToList();
                                        await AppUtils.TxDialogInternal.ShowMessage(
                                            L["Bp_SeriesMoved"],
                                            L["Bp_ChangesApplied"] + "\n\n" +
                                            string.Format(L["Bp_DatesCouldNotBeMoved"], waitingListCount.Count) + "\n\n" +
                                            string.Join("\n", waitingListDates));
                                    }
                                    else
                                    {
                                        await AppUtils.ShowToast(L["Bp_SeriesUpdated"], L["Bp_AllDatesMoved"], AppUtils.ToastType.Info);
                                    }

                                    await OnReservationPatched.InvokeAsync(saved);
                                    BuildVM();
                                    await InvokeAsync(StateHasChanged);
                                }
                                // This return skips the single-date toast, but the finally block
                                // still leaves move mode and rebuilds.
                                return;
                            }
                        }

                        // The single-date toast names the alternative tables only for an
                        // alternative move; a main move shows an empty message.
                        var isAlt = moveState.Role.ToTableRole() == TableRole.Alt;
                        await AppUtils.ShowToast(isAlt ? L["Bp_AlternativeAssigned"] : L["Bp_Moved"],
                            isAlt ? L["Bp_Alternative"] + ": " + string.Join(", ", tables.Select(t => t.Name)) : "",
                            AppUtils.ToastType.Info);
                        await OnReservationPatched.InvokeAsync(result);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the dialogs or saves is shown as a toast with its message
                    // and not rethrown; finally still runs.
                    await AppUtils.ShowToast(L["Error"], string.Format(L["Bp_MoveFailed"], ex.Message), AppUtils.ToastType.Info);
                }
                finally
                {
                    // The finally block runs after success, failure and the early series return
                    // alike, so move mode never survives a commit attempt.
                    ExitMoveMode();
                    BuildVM();
                    StateHasChanged();
                }
                // Move mode always returns here, so committing a move never also opens a new
                // reservation.
                return;
            }

            // A new reservation is offered only when a parent has subscribed to OnEditRequested;
            // otherwise the selection stays as it is.
            if (OnEditRequested.HasDelegate)
            {
                var defaults = await AppUtils.GetTimeDefaultsAsync();
                // The end time is the start slot plus the standard duration, for example "18:30"
                // plus "02:00" gives "20:30". TimeOnly.Add wraps past midnight, so "23:00" plus
                // "02:00" gives "01:00". An unparseable duration throws.
                var duration = TimeSpan.Parse(defaults.StandardDuration);
                var endTime = TimeOnly.Parse(vm.TimeSlots[selection.TimeSlot.Value]).Add(duration);

                // Id 0 and an empty contact mark a reservation not yet saved. The date comes from
                // the plan's Date, and the tables are the selected ones, or none for the waiting
                // list.
                await OnEditRequested.InvokeAsync(new ResReservation
                {
                    Id = 0,
                    Date = Date.ToString("yyyy-MM-dd"),
                    StartTime = vm.TimeSlots[selection.TimeSlot.Value],
                    EndTime = endTime.ToString("HH:mm"),
                    Contact = new ResContact(),
                    Tables = tables,
                    Type = (tables.Any() ? ReservationType.Reservation : ReservationType.WaitingList).ToApiString()
                });
                // The selection is cleared only after the editor callback has completed.
                ClearSelection();
            }
        }
    }
}
