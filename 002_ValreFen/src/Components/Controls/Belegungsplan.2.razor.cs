using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Pages;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Client.Api;
using ObveVik.Client.Client;
using ObveVik.Model;

namespace ValreFen.Components.Controls
{
    [Route("/belegungsplan")]
    public partial class Belegungsplan : ComponentBase, IAsyncDisposable
    {
        /// <summary>
        /// Handles a click on the selected cells: in move mode it reassigns the chosen reservation
        /// to the selected tables, otherwise it asks the parent to open a new reservation for them.
        /// The click arguments are unused; the selection state drives everything.
        /// </summary>
        private async Task OnCellClick(DateTime date, (string scopeCode, int areaId) key, int blockIndex, string extId)
        {
            if (!selection.IsActive || selection.TimeSlot is null) return;
            // Cells whose extId has no known table are dropped and duplicates collapse, so several
            // cells of one table count once. An empty list means the reservation goes to the
            // waiting list.
            var tables = selection.Cells
                            .Select(s => tableByExtId.GetValueOrDefault(s.extId))
                            .Where(t => t != null).Distinct().ToList();

            if (moveState.IsActive && moveState.Reservation != null)
            {
                // Warnung wenn Reservierung einen Fix-Tisch hat
                var isFix = moveState.Reservation.Flags?.Any(f =>
                    string.Equals(f.Label?.Trim(), "Tisch Fix", StringComparison.OrdinalIgnoreCase)) == true;

                // Declining the fixed-table prompt cancels the whole move, not just this click,
                // and leaves the move mode.
                if (isFix)
                {
                    var confirm = await AppUtils.TxDialogInternal.ShowYesNo(
                        L["Bp_FixedTable"],
                        string.Format(L["Bp_FixedTableMoveConfirm"], moveState.Reservation.Contact?.LastName ?? L["Guest"]),
                        L["Bp_YesMove"], L["Cancel"]);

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
                    // A fresh object is built instead of editing the reservation in place, so a
                    // failed save leaves the shown reservation untouched. The table lists are
                    // copied for the same reason.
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
                        Type = (tables.Any() ? ReservationType.Table : ReservationType.WaitingList).ToApiString(),
                        HotelRoomIds = moveState.Reservation.HotelRoomIds,
                        RoomPreference = moveState.Reservation.RoomPreference,
                        Tables = new List<ResTable>(moveState.Reservation.Tables ?? new()),
                        TablesAlternative = new List<ResTable>(moveState.Reservation.TablesAlternative ?? new()),
                        NotificationSent = moveState.Reservation.NotificationSent,
                        ReservationReconfirmed = moveState.Reservation.ReservationReconfirmed
                    };

                    // Only the list for the role being moved is replaced; the other list keeps its
                    // current tables.
                    if (moveState.Role.ToTableRole() == TableRole.Alt)
                    {
                        updated.TablesAlternative = tables;
                    }
                    else
                    {
                        updated.Tables = tables;
                    }

                    var result = await ReservationService.SaveReservationAsync(updated);
                    // A null result or a result without an Id counts as not saved. Neither a toast
                    // nor the patch event fires then, but the finally block still exits move mode.
                    if (result?.Id != null)
                    {
                        UpdateReservationInSource(result);

                        // The single date is already saved at this point, so picking "only this
                        // date" or cancelling the series prompt just falls through to the plain
                        // success toast.
                        if (result.IsPartOfSeries == true && result.Id.HasValue)
                        {
                            var choice = await AppUtils.TxDialogInternal.ShowYesNoCancel(
                                L["Bp_MoveSeriesReservation"],
                                L["Bp_SeriesMoveQuestion"],
                                L["Bp_AllDates"], L["Bp_OnlyThisDate"]);

                            if (choice == TxDialog.Option.YES)
                            {
                                var aliases = await ReservationService.GetSeriesReservations(result.Id.Value);
                                // With no tables every other date of the series goes to the
                                // waiting list. Dates that are already on it are not saved again,
                                // but their cache is still cleared.
                                if (!tables.Any())
                                {
                                    foreach (var aliasRes in aliases)
                                    {
                                        if (!aliasRes.Type.IsWaitingList())
                                        {
                                            aliasRes.Tables = new List<ResTable>();
                                            aliasRes.Type = ReservationType.WaitingList.ToApiString();
                                            await ReservationService.SaveReservationAsync(aliasRes);
                                        }
                                        var aliasDate = AppUtils.ParseTxDate(aliasRes.Date);
                                        if (aliasDate.HasValue)
                                            ReservationService.InvalidateReservationsCache(aliasDate.Value);
                                    }

                                    await AppUtils.ShowToast(L["Bp_SeriesUpdated"], L["Bp_AllDatesMovedToWaitingList"], AppUtils.ToastType.Info);
                                    
                                    BuildVM();
                                    await InvokeAsync(StateHasChanged);
                                    await OnReservationPatched.InvokeAsync(result);
                                }
                                else
                                {
                                    // With tables the moved reservation is saved again with client
                                    // post-processing, which carries the change across the series.
                                    // The aliases fetched before this save are used only for their
                                    // dates and types.
                                    var saved = await ReservationService.SaveReservationAsync(result, updateSeries: true);
                                    UpdateReservationInSource(saved);

                                    foreach (var a in aliases)
                                    {
                                        var d = AppUtils.ParseTxDate(a.Date);
                                        if (d.HasValue)
                                            ReservationService.InvalidateReservationsCache(d.Value);
                                    }

                                    // After the series save, dates that ended on the waiting list
                                    // are those where the new tables were not free. They are
                                    // listed to the user instead of being reported as moved.
                                    var waitingListCount = aliases.Where(r => r.Type.IsWaitingList()).ToList();
                                    if (waitingListCount.Any())
                                    {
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
                                // The series path shows its own message and raises the patch event
                                // itself, so it skips the single-move toast below. The finally
                                // block still runs.
                                return;
                            }
                        }

                        var isAlt = moveState.Role.ToTableRole() == TableRole.Alt;
                        await AppUtils.ShowToast(isAlt ? L["Bp_AlternativeAssigned"] : L["Bp_Moved"],
                            isAlt ? L["Bp_Alternative"] + ": " + string.Join(", ", tables.Select(t => t.Name)) : "",
                            AppUtils.ToastType.Info);
                        await OnReservationPatched.InvokeAsync(result);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including one partway through the series loop, ends up here.
                    // Dates saved before the error stay saved.
                    await AppUtils.ShowToast(L["Error"], string.Format(L["Bp_MoveFailed"], ex.Message), AppUtils.ToastType.Info);
                }
                finally
                {
                    // Runs on every path, including an early return, so move mode never outlives
                    // one click.
                    ExitMoveMode();
                    BuildVM();
                    StateHasChanged();
                }
                return;
            }

            if (OnEditRequested.HasDelegate)
            {
                var defaults = await AppUtils.GetTimeDefaultsAsync();
                // Both parses throw on malformed settings; nothing here catches that. For example,
                // a 19:00 slot with a 02:00 duration gives an end of 21:00. TimeOnly wraps past
                // midnight, so 23:00 plus 2 hours becomes 01:00.
                var duration = TimeSpan.Parse(defaults.StandardDuration);
                var endTime = TimeOnly.Parse(vm.TimeSlots[selection.TimeSlot.Value]).Add(duration);

                await OnEditRequested.InvokeAsync(new ResReservation
                {
                    Id = 0,
                    Date = Date.ToString("yyyy-MM-dd"),
                    StartTime = vm.TimeSlots[selection.TimeSlot.Value],
                    EndTime = endTime.ToString("HH:mm"),
                    Contact = new ResContact(),
                    Tables = tables,
                    Type = (tables.Any() ? ReservationType.Table : ReservationType.WaitingList).ToApiString()
                });
                // The selection is only cleared when a parent handles the request; otherwise it
                // stays on screen.
                ClearSelection();
            }
        }
    }
}
