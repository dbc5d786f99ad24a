using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Controls;

/// <summary>
/// Reservation grid control - handles drag & drop and reservation movement
/// </summary>
public partial class Belegungsplan : ComponentBase, IAsyncDisposable
{
	/// <summary>
	/// Handle reservation move from drag & drop
	/// </summary>
	private async Task<MoveResult> HandleReservationMove(ReservationMoveCommand cmd)
	{
		try
		{
			// Find the original reservation
			var found = FindReservation(cmd.ResId);
			if (found is null)
			{
				await JS.InvokeVoidAsync("ShowToast", L["Error"], L["Bp_ReservationNotFound"], "error");
				await OnReload.InvokeAsync();
				return new(false, L["Bp_ReservationNotFound"]);
			}

			// Work on a copy of the reservation
			var orig = JsonConvert.DeserializeObject<ResReservation>(JsonConvert.SerializeObject(found))!;

			// Check if this is a fixed table reservation (prevent accidental move)
			bool isFixed = orig.Flags?.Any(f =>
				string.Equals(f.Label?.Trim(), "Tisch Fix", StringComparison.OrdinalIgnoreCase)) == true;

			// This check runs before the swap branch, so swapping a fixed-table booking also needs
			// confirmation. Declining returns without a reload because nothing has been changed
			// yet.
			if (isFixed)
			{
				var option = await AppUtils.TxDialogInternal.ShowYesNo(
					L["Bp_FixedTable"],
					string.Format(L["Bp_FixedTableMoveConfirm"], orig.Contact?.LastName ?? L["Guest"]),
					L["Bp_YesMove"],
					L["Cancel"]);

				if (option != ValreFen.Components.Modals.TxDialog.Option.YES)
				{
					return new MoveResult(false, L["Bp_Cancelled"]);
				}
			}

			// If this is a swap operation, delegate to HandleSwap
			if (cmd.SwapTargetResId.HasValue)
			{
				// A swap returns before the slot conversion and before the rollback snapshots are
				// taken. HandleSwap does its own saving and error handling.
				return await HandleSwap(cmd.ResId, cmd.SwapTargetResId.Value);
			}

			// Convert grid columns to time range
			var (newStartTime, newEndTime) = ConvertGridColumnsToTimeRange(cmd.ToStartSlot, cmd.ToEndSlot);

			// Store original values for potential rollback
			var originalStartTime = orig.StartTime;
			var originalEndTime = orig.EndTime;
			// ToList snapshots the lists, because RemoveAll and Add below change the same list
			// instances that orig holds.
			var originalTables = orig.Tables?.ToList();
			var originalTablesAlternative = orig.TablesAlternative?.ToList();
			var originalType = orig.Type;

			// Apply changes to the object
			if (cmd.FromTableId == cmd.ToTableId)
			{
				// Horizontal move only (time change)
				orig.StartTime = newStartTime;
				orig.EndTime = newEndTime;
			}
			else
			{
				// Vertical move (table change)
				orig.StartTime = newStartTime;
				orig.EndTime = newEndTime;

				// The waiting-list target is checked before remove, extend and alternative.
				// Dropping on the waiting row always clears both table lists, whatever the flags
				// say.
				if (cmd.ToTableId == WAITING_KEY)
				{
					// Moving to waiting list = delete all tables
					orig.Type = ReservationType.WaitingList.ToApiString();
					orig.Tables = new List<ResTable>();
					orig.TablesAlternative = new List<ResTable>();
				}
				else if (cmd.IsRemove)
				{
					// REMOVE operation: Remove table from reservation entirely
					if (cmd.Role.ToTableRole() == TableRole.Alt)
					{
						// Remove from TablesAlternative
						if (tableByExtId.TryGetValue(cmd.FromTableId, out var tableToRemove))
						{
							orig.TablesAlternative?.RemoveAll(t => t.Id == tableToRemove.Id);
						}
					}
					else
					{
						// Remove from Tables (at least one table must remain)
						if (orig.Tables?.Count > 1 && tableByExtId.TryGetValue(cmd.FromTableId, out var tableToRemove))
						{
							// This runs only when Tables holds at least two entries. A null or
							// single-entry list, or a source table missing from tableByExtId,
							// gives the last-table error instead.
							orig.Tables.RemoveAll(t => t.Id == tableToRemove.Id);
						}
						else
						{
							await JS.InvokeVoidAsync("ShowToast", L["Error"], L["Bp_CannotRemoveLastTable"], "error");
							return new MoveResult(false, L["Bp_CannotRemoveLastTable"]);
						}
					}
				}
				else
				{
					// Moving to another table
					if (tableByExtId.TryGetValue(cmd.ToTableId, out var targetTable))
					{
						// Any real table target sets the type back to Reservation, which takes a
						// waiting-list entry off the list.
						orig.Type = ReservationType.Reservation.ToApiString();

						// EXTEND operation: ADD target table to existing tables
						if (cmd.IsExtend)
						{
							// Add to appropriate collection based on role
							if (cmd.Role.ToTableRole() == TableRole.Alt)
							{
								// EXTEND with ALT role: ADD to TablesAlternative
								orig.TablesAlternative ??= new List<ResTable>();
								// Duplicates are skipped. Extending onto a table the booking
								// already has leaves the list unchanged, but the booking is still
								// saved.
								if (!orig.TablesAlternative.Any(t => t.Id == targetTable.Id))
								{
									orig.TablesAlternative.Add(targetTable);
								}
							}
							else
							{
								// EXTEND with DEFAULT role: ADD to Tables
								orig.Tables ??= new List<ResTable>();
								if (!orig.Tables.Any(t => t.Id == targetTable.Id))
								{
									orig.Tables.Add(targetTable);
								}
							}
						}
						else if (cmd.IsAlternative)
						{
							// ALT operation: ADD to TablesAlternative
							orig.TablesAlternative ??= new List<ResTable>();
							if (!orig.TablesAlternative.Any(t => t.Id == targetTable.Id))
							{
								orig.TablesAlternative.Add(targetTable);
							}
						}
						else
						{
							// NORMAL move: Replace tables
							// Check role to determine which collection to replace
							if (cmd.Role.ToTableRole() == TableRole.Alt)
							{
								// Moving FROM alternative row: Replace TablesAlternative
								orig.TablesAlternative = new List<ResTable> { targetTable };
							}
							else
							{
								// Moving FROM normal row: Replace Tables
								orig.Tables = new List<ResTable> { targetTable };
							}
						}
					}
					else
					{
						// Target table not found - revert
						await JS.InvokeVoidAsync("ShowToast", L["Error"], L["Bp_TargetTableNotFound"], "error");
						await OnReload.InvokeAsync();
						return new MoveResult(false, L["Bp_TargetTableNotFound"]);
					}
				}
			}

			// Update local cache immediately (optimistic update)
			// This ensures the UI shows the change even while backend processes it
			UpdateReservationInSource(orig);
			// BuildVM must run before StateHasChanged so the render uses the rebuilt view model.
			// InvokeAsync runs the render on the component's dispatcher.
			BuildVM();
			await InvokeAsync(StateHasChanged);

			// Patch to database
			try
			{
				// If this save throws, the catch below restores the snapshot and shows the
				// pre-move state again.
				var saved = await ReservationService.SaveReservationAsync(orig);

				// Update cache again with the server response (might have additional changes)
				UpdateReservationInSource(saved);
				// The server's copy replaces the optimistic one, so values the server changed are
				// shown.
				BuildVM();
				await InvokeAsync(StateHasChanged);

				// Check if this is a series reservation and ask user what to do
				if (saved.IsPartOfSeries == true && saved.Id.HasValue)
				{
					// The series question comes only after this date is saved. Choosing NO or
					// Cancel falls through and returns the single-date result.
					var seriesOption = await AppUtils.TxDialogInternal.ShowYesNoCancel(
						L["Bp_MoveSeriesReservation"],
						L["Bp_SeriesMoveQuestion"],
						L["Bp_AllDates"],
						L["Bp_OnlyThisDate"],
						L["Cancel"]);

					if (seriesOption == ValreFen.Components.Modals.TxDialog.Option.YES)
					{
						// Apply the same move to all other dates in the series
						var seriesReservations = await ReservationService.GetSeriesReservations(saved.Id.Value);

						// Check if we're moving to WaitingList
						if (cmd.ToTableId == WAITING_KEY)
						{
							// Move all other series reservations to waiting list too
							foreach (var seriesRes in seriesReservations)
							{
								// Entries already in WaitingList are not saved again
								if (!seriesRes.Type.IsWaitingList())
								{
									// Move each reservation to WaitingList
									seriesRes.Tables = new List<ResTable>();
									seriesRes.TablesAlternative = new List<ResTable>();
									// Only waiting-list series entries skip the save. Every entry,
									// saved or not, has its date's cache invalidated below.
									seriesRes.Type = ReservationType.WaitingList.ToApiString();

									// If a save here throws, control goes to the rollback catch,
									// which restores only the dragged booking.
									await ReservationService.SaveReservationAsync(seriesRes);
								}

								// Proactively refresh cache for affected date
								var resDate = AppUtils.ParseTxDate(seriesRes.Date);
								if (resDate.HasValue)
								{
									ReservationService.InvalidateReservationsCache(resDate.Value);
								}
							}

							await AppUtils.ShowToast(
								L["Bp_SeriesUpdated"],
								L["Bp_AllDatesMovedToWaitingList"],
								AppUtils.ToastType.Info);

							BuildVM();
							await InvokeAsync(StateHasChanged);
						}
						else
						{
							// Normal column/time move: save again for the whole series
							var seriesSaved = await ReservationService.SaveReservationAsync(saved, false, true);
							// The series-wide save result replaces the cached entry for the
							// dragged booking.
							UpdateReservationInSource(seriesSaved);

							// Proactively refresh cache for affected dates
							foreach (var seriesRes in seriesReservations)
							{
								var resDate = AppUtils.ParseTxDate(seriesRes.Date);
								if (resDate.HasValue)
								{
									ReservationService.InvalidateReservationsCache(resDate.Value);
								}
							}

							// Dates of the series that are in the waiting list
							var waitingListDates = (await ReservationService.GetSeriesReservations(saved.Id.Value)).Where(r => r.Type.IsWaitingList()).ToList();
							if (waitingListDates.Any())
							{
								// A date that cannot be parsed is listed as today.
								var dateLines = waitingListDates
									.Select(r => AppUtils.FormatUserDate(AppUtils.ParseTxDate(r.Date) ?? DateTime.Today))
									.Select(d => "• " + d)
									.ToList();

								await AppUtils.TxDialogInternal.ShowMessage(
									L["Bp_SeriesMoved"],
									L["Bp_ChangesApplied"] + "\n\n" +
									string.Format(L["Bp_DatesInWaitingList"], waitingListDates.Count) + "\n" +
									string.Join("\n", dateLines));
							}
							else
							{
								await AppUtils.ShowToast(
									L["Bp_SeriesUpdated"],
									L["Bp_AllDatesMoved"],
									AppUtils.ToastType.Info);
							}

							await OnReservationPatched.InvokeAsync(seriesSaved);

							return new MoveResult(true, null, seriesSaved);
						}
					}
					// If NO, user wants to apply changes only to this date (already saved above)
				}

				// Trigger OnReservationPatched event (for calendar tables update)
				await OnReservationPatched.InvokeAsync(saved);

				return new MoveResult(true, null, saved);
			}
			catch (Exception)
			{
				// ROLLBACK on error
				// Revert changes
				orig.StartTime = originalStartTime;
				orig.EndTime = originalEndTime;
				orig.Tables = originalTables;
				orig.TablesAlternative = originalTablesAlternative;
				orig.Type = originalType;

				// Update cache with rollback
				UpdateReservationInSource(orig);
				BuildVM();
				await InvokeAsync(StateHasChanged);

				// The outer catch shows the error toast and reloads. The rollback above only keeps
				// the screen consistent until that reload finishes.
				throw; // Re-throw to be caught by outer catch
			}
		}
		catch (Exception ex)
		{
			// Any remaining error (already rolled back above)
			await JS.InvokeVoidAsync("ShowToast", L["Error"], ex.Message, "error");
			await OnReload.InvokeAsync(); // Reload to ensure consistency
			// Failures from dialogs, JS interop or the series steps also end here. The caller
			// always gets a MoveResult, never an exception.
			return new MoveResult(false, ex.Message);
		}
	}
}
