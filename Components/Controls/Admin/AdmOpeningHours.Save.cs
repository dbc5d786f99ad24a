/*
 * Saves the admin component's edited opening hours to the server in three ways: the general
 * schedule of the selected period, every edited special date in turn, or one special date. Each
 * way first drops rows that lack a start or end time. The two bulk saves also fill an empty close
 * time or max duration with the component defaults. On success they copy the sent rows into the
 * locally shown data and clear their unsaved-changes flag. A failed response shows an error toast
 * with the server's message, or a localized fallback.
 */
#pragma warning disable IDE0290

using Microsoft.AspNetCore.Components;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public partial class AdmOpeningHours : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// Sends one request per date and stops at the first failure, returning false. Dates sent
    /// before that failure stay saved, and _hasUnsavedSpecialChanges stays set. With no dates it
    /// makes no call and returns true.
    /// </summary>
    public async Task<bool> SaveAllSpecialEntriesAsyncInternal()
    {
        AdminApi api = new AdminApi();

        foreach (var pair in SpecialEditableEntries)
        {
            string date = pair.Key;
            List<ReqAdminReservationTime> entries = pair.Value;

            // A date whose rows are all incomplete is still sent, with an empty list.
            List<ReqAdminReservationTime> validEntries = entries
                .Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))
                .ToList();

            foreach (ReqAdminReservationTime entry in validEntries)
            {
                // Defaults are written onto the same entry objects held in SpecialEditableEntries,
                // so the filled values remain there after the save.
                if (string.IsNullOrEmpty(entry.CloseTime))
                    entry.CloseTime = DefaultCloseTime;
                if (string.IsNullOrEmpty(entry.MaxDuration))
                    entry.MaxDuration = DefaultMaxDuration;
            }

            ResAdminSpecialReservationTimeChange? result = await AppUtils.ApiCall(() =>
                api.AdminSpecialReservationTimeChangePutAsync(
                    new ReqAdminSpecialReservationTimeChanges(
                        date: date,
                        entries: validEntries)));

            // A null result and a Success that is false or null both count as failure.
            if (result?.Success != true)
            {
                string error = result?.ErrorMessage ?? L["Error"];
                await AppUtils.ShowToast(L["Error"], error, AppUtils.ToastType.Error);
                return false;
            }

            // Only a date already in specialReservationTimes gets its local times replaced; a date
            // missing there is not added.
            var specialTime = specialReservationTimes.FirstOrDefault(st => st.Date == date);
            if (specialTime != null)
            {
                // Rebuilt rows have no id, turn null strings into empty ones and a null weekday
                // into 0.
                specialTime.Times = validEntries.Select(e => new ResAdminReservationTime(
                        id: null,
                        startTime: e.StartTime ?? "",
                        endTime: e.EndTime ?? "",
                        closeTime: e.CloseTime ?? "",
                        maxDuration: e.MaxDuration ?? "",
                        weekday: e.Weekday ?? 0))
                    .ToList();
            }
        }

        // Reached only when every date's request succeeded.
        _hasUnsavedSpecialChanges = false;
        return true;
    }

    /// <summary>
    /// Returns false with neither a request nor a toast when no period is selected.
    /// </summary>
    public async Task<bool> SaveSelectedOpeningHoursAsyncInternal()
    {
        if (SelectedOpeningHours == null)
            return false;

        AdminApi api = new AdminApi();

        List<ReqAdminReservationTime> validEntries = EditableEntries
            .Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))
            .ToList();

        foreach (ReqAdminReservationTime entry in validEntries)
        {
            if (string.IsNullOrEmpty(entry.CloseTime))
                entry.CloseTime = DefaultCloseTime;
            if (string.IsNullOrEmpty(entry.MaxDuration))
                entry.MaxDuration = DefaultMaxDuration;
        }

        // The period is posted from its own start date, open-ended, with only the filtered entries.
        ResAdminGeneralReservationTimeChange? result = await AppUtils.ApiCall(() =>
            api.AdminGeneralReservationTimePostAsync(
                new ReqAdminGeneralReservationTimeChanges(
                    startDate: SelectedOpeningHours.FromDate,
                    endDate: null,
                    entries: validEntries)));

        if (result != null && result.Success == true)
        {
            // The flag is cleared only here, so a failed post leaves the changes marked unsaved.
            _hasUnsavedChanges = false;
            SelectedOpeningHours.Times = validEntries.Select(e => new ResAdminReservationTime(
                    id: null,
                    startTime: e.StartTime ?? "",
                    endTime: e.EndTime ?? "",
                    closeTime: e.CloseTime ?? "",
                    maxDuration: e.MaxDuration ?? "",
                    weekday: e.Weekday ?? 0))
                .ToList();
            return true;
        }

        string error = result?.ErrorMessage ?? L["Error"];
        await AppUtils.ShowToast(L["Error"], error, AppUtils.ToastType.Error);
        return false;
    }

    /// <summary>
    /// Saves a single date through a separate endpoint and returns quietly if the date has no entry
    /// list. The finally block resets IsSaving and re-renders even if the call throws.
    /// </summary>
    public async Task SaveSpecialDateAsync(string date)
    {
        if (!SpecialEditableEntries.TryGetValue(date, out List<ReqAdminReservationTime>? entries))
            return;

        IsSaving = true;
        StateHasChanged();

        try
        {
            AdminApi api = new AdminApi();

            List<ReqAdminReservationTime> validEntries = entries
                .Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))
                .ToList();

            ResAdminSpecialReservationTimeChange? result = await AppUtils.ApiCall(() =>
                api.AdminSpecialReservationTimeChangeSpecialPostAsync(
                    new ReqAdminSpecialReservationTimeChanges(
                        date: date,
                        entries: validEntries)));

            if (result != null && result.Success == true)
            {
                // A failed save leaves the date in _pendingSpecialDates.
                _pendingSpecialDates.Remove(date);

                await ShowSaveIndicatorAsync();
            }
            else
            {
                string error = result?.ErrorMessage ?? L["Error"];
                await AppUtils.ShowToast(L["Error"], error, AppUtils.ToastType.Error);
            }
        }
        finally
        {
            IsSaving = false;
            StateHasChanged();
        }
    }
}
