/*
 * Saves the reservation edited in this modal in a fixed order: it checks mandatory fields and
 * walk-in tables, stores contact changes (asking whether a contact shared by several reservations
 * should be split off), saves the reservation, and may apply the edit to every date of an existing
 * series. After that it creates or updates a series when dates were added, and can open the
 * confirmation modal and send the confirmation. The steps share component state: Reservation with
 * its OriginalReservation and OriginalContact baselines, seriesDates against originalSeriesDates,
 * seriesReservations and ReservationId. Each early exit clears isSaving before returning.
 */
using Microsoft.AspNetCore.Components;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Helper;
using ValreFen.Utils;

namespace ValreFen.Components.Modals
{
    public partial class EditReservationModal : ComponentBase
    {
        /// <summary>
        /// Returns false when validation, a user cancel or a failed call stops the save, and true
        /// otherwise. confirm_after_save forces a save even with no changes and then runs the
        /// confirmation step.
        /// </summary>
        private async Task<bool> SaveReservation(bool confirm_after_save)
        {
            isSaving = true;

            var save_to_new_contact = false;

            // A null or non-positive Id means the reservation has not been stored yet.
            bool isNewReservation = Reservation.Id == null || Reservation.Id <= 0;

            // Only new reservations that are not walk-ins are checked for mandatory fields.
            if (isNewReservation && !CreateWalkin)
            {
                var missingFields = GetMissingMandatoryFields();
                if (missingFields.Count > 0)
                {
                    // With missing fields A and B, the message is the localized intro followed by
                    // the lines "• A" and "• B".
                    string message = $"{L["Res_MissingFieldsMessage"]}:\n• {string.Join("\n• ", missingFields)}";
                    await AppUtils.TxDialogInternal.ShowMessage(L["Res_MissingFieldsTitle"], message);
                    isSaving = false;
                    return false;
                }
            }

            // A reservation without a contact id always gets its contact stored as a new contact.
            if (String.IsNullOrWhiteSpace(Reservation.ContactId))
                save_to_new_contact = true;
            else if (!Reservation.Contact.Equals(OriginalContact))
            {
                // make a copy without Note to check if it's been changed only by adding a note
                var contactWithoutNote = Reservation.Contact.Copy();
                // Copying the original note onto the copy makes the comparison ignore the note. If
                // only the note differs, the copy equals the original and no prompt is shown.
                contactWithoutNote.Note = OriginalContact.Note;
                var check_reservations_with_contact = !contactWithoutNote.Equals(OriginalContact);
                var reservations = await AppUtils.ApiCall(async () => await new ContactsApi().GetReservationIdsAsync(Reservation.ContactId));

                // modif contact : check for reservations made with that contact
                if (check_reservations_with_contact && reservations?.Count > 1)
                {
                    // ask wich contact to send
                    var changeThisOnlyLabel = L["Res_ChangeThisOnly"];
                    // The prompt appears only when more than one reservation uses this contact. A
                    // null id list makes the count test false, so no prompt is shown.
                    var changeAllLabel = $"{L["Res_ChangeAll"]} {reservations.Count} {L["Reservations"]}";
                    var newContactOption = await AppUtils.TxDialogInternal.ShowYesNo(
                        L["Res_ChangeContactTitle"],
                        $"{L["Res_ContactUsedIn"]} {reservations.Count} {L["Reservations"]}.",
                        changeThisOnlyLabel, changeAllLabel, "");

                    // Cancel stops before anything is written.
                    if (newContactOption == TxDialog.Option.CANCEL)
                    {
                        isSaving = false;
                        return false;
                    }

                    // YES ("change this only") stores the edited contact as a new contact, and NO
                    // updates the shared one. The flag is passed to NewContactAsync below.
                    save_to_new_contact = newContactOption == TxDialog.Option.YES;
                }
            }

            // Validate walkin requires at least one table
            if ((CreateWalkin || Reservation.Contact.Editable == false) && (Reservation.Tables?.Count ?? 0) <= 0)
            {
                // Walk-ins, and reservations whose contact is not editable, need at least one
                // table. A null Tables list counts as zero.
                await AppUtils.TxDialogInternal.ShowMessage(L["Error"], L["Res_WalkinNeedsTables"]);
                isSaving = false;
                return false;
            }

            if (save_to_new_contact || !Reservation.Contact.Equals(OriginalContact))
            {
                var contactRequest = Reservation.Contact.ToReqContact();
                var result = await AppUtils.ApiCall(async () => await new ContactsApi().NewContactAsync(contactRequest, save_to_new_contact));

                if (result != null && result.Success == true)
                {
                    // The returned contact becomes the new baseline, so the contact part of
                    // hasAnyChanges below no longer reports this edit.
                    Reservation.Contact = result.Contact;
                    Reservation.ContactId = result.Contact.Id;
                    OriginalContact = Reservation.Contact.Copy();
                }
                else
                {
                    // A null result from ApiCall falls back to the generic unknown-error text.
                    await AppUtils.TxDialogInternal.ShowMessage(L["Res_SaveError"], result?.ErrorMessage ?? L["Res_UnknownError"]);
                    isSaving = false;
                    return false;
                }
            }

            try
            {
                // Check if this reservation has any changes (including contact changes)
                bool hasAnyChanges = !Reservation.Equals(OriginalReservation) ||
                                     !Reservation.Contact.Equals(OriginalContact);

                // Stays false unless the user picks "change all dates" for an existing series.
                bool updateSeries = false;

                // The series prompt only applies to a stored series member with series-relevant
                // changes and no added dates. Added dates are handled after this try block
                // instead.
                if (HasSeriesRelevantChanges() &&
                    Reservation.IsPartOfSeries == true &&
                    Reservation.Id != null &&
                    !HasNewSeriesDates)
                {
                    // Existing series, no new dates → ask if changes should apply to all series dates
                    var seriesChoice = await AppUtils.TxDialogInternal.ShowYesNoCancel(
                        L["Res_EditSeriesTitle"],
                        L["Res_EditSeriesMessage"],
                        L["Res_ChangeAllDates"],
                        L["Res_ChangeThisDateOnly"],
                        "",
                        "");

                    if (seriesChoice == TxDialog.Option.CANCEL)
                    {
                        isSaving = false;
                        return false;
                    }

                    updateSeries = seriesChoice == TxDialog.Option.YES;
                }

                // Early success: nothing changed, no confirmation requested, no new dates, and the
                // reservation already exists. The caller still receives Reservation as the result.
                // New reservations never take this exit.
                if (!hasAnyChanges && !confirm_after_save && !HasNewSeriesDates && !isNewReservation)
                {
                    // nothing to save
                    isSaving = false;
                    MBase.SetResult(Reservation);
                    return true;
                }

                // Ensure walkins always have NumPeople > 0 before saving.
                if (CreateWalkin && (Reservation.NumPeople == null || Reservation.NumPeople <= 0))
                    Reservation.NumPeople = 2;

                // Any exception from here to the end of the try is shown to the user and turns
                // into a false return.
                await ReservationService.SaveReservationAsync(
                    Reservation,
                    updateSeries: updateSeries);

                // Only reload series when existing updateSeries = true
                if (updateSeries)
                {
                    var reservationService = ReservationService;
                    // The null-forgiving operator relies on the Id != null test that updateSeries
                    // required above.
                    var seriesReservations = await reservationService.GetSeriesReservations(Reservation.Id!.Value);
                    foreach (var r in seriesReservations)
                    {
                        // Dates that fail to parse are skipped, both here and when seriesDates is
                        // rebuilt below.
                        var date = AppUtils.ParseTxDate(r.Date);
                        if (date.HasValue)
                            ReservationService.InvalidateReservationsCache(date.Value);
                    }
                    seriesDates.Clear();
                    foreach (var r in seriesReservations)
                    {
                        var date = AppUtils.ParseTxDate(r.Date);
                        if (date.HasValue)
                            seriesDates.Add(date.Value);
                    }
                    if (seriesDates.Count > 0)
                    {
                        // The start and end are only updated when at least one date parsed;
                        // otherwise the previous range is kept.
                        seriesStartDate = seriesDates.Min();
                        seriesEndDate = seriesDates.Max();
                    }
                    this.seriesReservations = seriesReservations;

                    // only show info about waiting list when series changes are applied
                    var originalIsWaitingList = OriginalReservation?.Type.IsWaitingList() ?? false;
                    // If the original reservation was already on the waiting list, the info toast
                    // is shown instead of this warning.
                    var waitingListDates = seriesReservations
                        .Where(r => r.Type.IsWaitingList())
                        .ToList();

                    if (waitingListDates.Any() && !originalIsWaitingList)
                    {
                        // some dates are now in waiting list → show warning
                        var dates = waitingListDates
                            .Select(r => AppUtils.FormatUserDate(AppUtils.ParseTxDate(r.Date) ?? DateTime.Today))
                            .ToList();
                        // A date that fails to parse is listed as today's date.
                        var dateList = string.Join("\n• ", dates);
                        await AppUtils.TxDialogInternal.ShowMessage(
                            L["Res_SeriesUpdated"],
                            $"{L["Res_ChangesApplied"]}\n\n{waitingListDates.Count} {L["Res_DatesInWaitingList"]}:\n\n• {dateList}");
                    }
                    else
                    {
                        await AppUtils.ShowToast(L["Res_SeriesUpdated"], L["Res_AllDatesAdjusted"], AppUtils.ToastType.Info);
                    }
                }

                // Retaking the baseline lets the next save compare against the stored state.
                // ReservationId keeps its old value when Id is still null.
                OriginalReservation = Reservation.Copy();
                ReservationId = Reservation.Id ?? ReservationId;
            }
            catch (Exception ex)
            {
                await AppUtils.TxDialogInternal.ShowMessage(L["Res_SaveError"], ex.Message);
                isSaving = false;
                return false;
            }

            // Create new series only when new dates were added
            if (HasNewSeriesDates && Reservation.Id != null)
            {
                try
                {
                    // Use seriesDates directly (fully managed in this component)
                    var allNewDates = seriesDates
                        .Select(d => d.ToString("yyyy-MM-dd"))
                        .OrderBy(d => d)
                        .ToList();

                    // With original dates {1, 2, 3} and current dates {2, 3, 4, 5}, this gives 2
                    // added and 1 removed.
                    int datesAdded = seriesDates.Except(originalSeriesDates).Count();
                    int datesRemoved = originalSeriesDates.Except(seriesDates).Count();

                    if (Reservation.IsPartOfSeries == true)
                    {
                        // Update existing series with all dates
                        await ReservationService.UpdateSeries(Reservation.Id.Value, allNewDates);

                        // Invalidate cache for all affected dates (existing + new)
                        await LoadSeries(Reservation.Id.Value);
                        // The union also invalidates dates that were removed from the series.
                        foreach (var d in seriesDates.Union(originalSeriesDates))
                            ReservationService.InvalidateReservationsCache(d);

                        originalSeriesDates = new HashSet<DateTime>(seriesDates);

                        // The toast reports additions whenever there are any, otherwise removals.
                        // In the example above it reports 2 added and does not mention the
                        // removal.
                        var addedText = datesAdded > 0 ? string.Format(L["Res_DatesAddedToSeries"], datesAdded) : string.Format(L["Res_DatesRemovedFromSeries"], datesRemoved);
                        await AppUtils.ShowToast(L["Res_SeriesUpdated"], addedText, AppUtils.ToastType.Success);
                    }
                    else
                    {
                        // Create new series from existing reservation
                        var series = await ReservationService.CreateSeries(Reservation.Id.Value, allNewDates);

                        // Load series to update series dates info
                        await LoadSeries(Reservation.Id.Value);

                        // Mark as series
                        Reservation.IsPartOfSeries = true;
                        // The baseline is retaken so that IsPartOfSeries = true does not count as
                        // an unsaved change.
                        OriginalReservation = Reservation.Copy();

                        // Invalidate cache for all affected dates
                        foreach (var r in seriesReservations)
                        {
                            var date = AppUtils.ParseTxDate(r.Date);
                            if (date.HasValue)
                                ReservationService.InvalidateReservationsCache(date.Value);
                        }

                        originalSeriesDates = new HashSet<DateTime>(seriesDates);

                        // Check for failures (dates in waiting list)
                        if (series?.SeriesDates != null && series.SeriesDates.Any())
                        {
                            // Only AssignSuccess == false counts as a failure, so a null flag
                            // counts as success. With 5 dates and 2 failures, the toast reports 3
                            // created and lists the 2 waiting-list dates.
                            var createdCount = series.SeriesDates.Count;
                            var failed = series.SeriesDates.Where(sd => sd.AssignSuccess == false).ToList();
                            var successCount = createdCount - failed.Count;

                            if (failed.Any())
                            {
                                var failedDates = failed.Select(sd => FormatSeriesDate(sd.Date)).ToList();
                                var failedList = string.Join("\n• ", failedDates);
                                await AppUtils.ShowToast(L["Res_SeriesCreated"],
                                    $"{successCount} {L["Res_ReservationsCreated"]}\n\n{failed.Count} {L["Res_DatesInWaitingListTables"]}:\n• {failedList}",
                                    AppUtils.ToastType.Warning);
                            }
                            else
                            {
                                await AppUtils.ShowToast(L["Res_SeriesCreated"], $"{createdCount} {L["Res_ReservationsCreated"]}", AppUtils.ToastType.Success);
                            }
                        }
                        else
                        {
                            // Without per-date results, the count of requested dates is reported
                            // instead.
                            await AppUtils.ShowToast(L["Res_Series"], $"{L["Res_SeriesWithDates"]} {allNewDates.Count} {L["Res_DatesCreated"]}", AppUtils.ToastType.Info);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Returns false although the reservation itself was already saved above.
                    await AppUtils.ShowToast(L["Error"], $"{L["Res_SeriesCreateError"]}: {ex.Message}", AppUtils.ToastType.Info);
                    isSaving = false;
                    return false;
                }
            }

            if (confirm_after_save)
            {
                // Function sheet HTML is passed only when the editor exists and has blocks. A null
                // result from the modal skips sending, and the flow still ends with the saved
                // toast.
                var result = await confirmReservationModal.Show(Reservation, confirm: true, functionSheetHtml: functionSheetEditor?.HasBlocks == true ? functionSheetEditor.GetAsHtml() : null);
                if (result != null)
                {
                    // Send confirmation email
                    var confirmResult = await AppUtils.ApiCall(async () => await new ReservationsApi()
                        .ConfirmReservationAsync(result, ReservationId));

                    if (confirmResult == null || confirmResult.Success != true)
                    {
                        // When confirmResult is null, the message has no server detail appended.
                        await AppUtils.TxDialogInternal.ShowMessage(L["Error"], $"{L["Res_ConfirmSendError"]}" + (confirmResult == null ? "" : $":\n{confirmResult.ErrorMessage}"));
                        isSaving = false;
                        return false;
                    }
                    else
                    {
                        // Use the reservation from the response (has correct ID)
                        Reservation = confirmResult.Reservation;
                        // The response reservation replaces the local one and becomes the
                        // baseline. ReservationId takes the response Id when it has one.
                        OriginalReservation = Reservation.Copy();
                        ReservationId = confirmResult?.Id ?? ReservationId;
                    }
                }
            }

            await AppUtils.ShowToast(L["Reservation"], L["Res_ReservationSaved"], AppUtils.ToastType.Info);
            // Reached by every successful path except the no-changes exit above.
            MBase.SetResult(Reservation);
            isSaving = false;
            return true;
        }
    }


}
