/*
 * Backs the admin opening-hours editor with the wizard that creates a new regular period, the
 * delete confirmations, the dropdown option lists for time slots and a month-range preview chart.
 * The option builders read the shared EditableEntries and SpecialEditableEntries, so each dropdown
 * only offers times that do not collide with the other slots of the same weekday or special date.
 * Deletes and the wizard change reservationTimes either through the API followed by
 * LoadTimes(true) or directly in memory. The preview merges special days, the regular period in
 * force and online locks into one list of day rows that the markup renders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmOpeningHours : ComponentBase, IAsyncDisposable
    {
        private void CompleteWizard()
        {
            // The formatted date is also the key used below to find the new entry again in
            // OrderedOpeningHours.
            var fromDateStr = AppUtils.FormatTxDate(_wizardFromDate);
            List<ReqAdminReservationTime> copyTimes = [];
            if (!string.IsNullOrEmpty(_wizardCopyFromDate))
            {
                // Copy mode: look up the period picked as a template; if none matches or it has no
                // times, the new period starts empty.
                var refEntry = _allOpeningHoursForCopy.FirstOrDefault(oh => oh.FromDate == _wizardCopyFromDate);
                if (refEntry != null)
                {
                    // Each time is copied into a fresh request object, so editing the new period
                    // does not change the template entry.
                    if (refEntry.Times != null)
                        copyTimes = [.. refEntry.Times.Select(t => new ReqAdminReservationTime { Weekday = t.Weekday, StartTime = t.StartTime, EndTime = t.EndTime, CloseTime = t.CloseTime, MaxDuration = t.MaxDuration })];
                }
            }
            // The response model has no nullable fields, so missing values become 0 or an empty
            // string.
            var newEntry = new ResAdminGeneralReservationTime(fromDateStr, [.. copyTimes.Select(e => new ResAdminReservationTime(weekday: e.Weekday ?? 0, startTime: e.StartTime ?? "", endTime: e.EndTime ?? "", closeTime: e.CloseTime ?? "", maxDuration: e.MaxDuration ?? ""))]);
            reservationTimes.Add(newEntry);
            _wizardStep = 0;
            var newIndex = OrderedOpeningHours.FindIndex(oh => oh.FromDate == fromDateStr);
            // selectedIndex is stored one higher than the position in OrderedOpeningHours.
            if (newIndex >= 0) selectedIndex = newIndex + 1;
            // Keys belong to the previous EditableEntries list, which is replaced just below.
            _entryKeys.Clear();
            _editingEntry = null;
            EditableEntries = copyTimes;
            _jsInitialized = false;
            // A copied period counts as unsaved at once, while an empty one highlights the add
            // buttons instead.
            _hasUnsavedChanges = copyTimes.Any();
            _highlightAddButtons = !copyTimes.Any();
            StateHasChanged();
        }

        private async Task ConfirmDeleteWeek(string fromDate)
        {
            // Only an explicit YES continues; any other dialog result leaves the data untouched.
            var result = await AppUtils.TxDialogInternal.ShowYesNo(L["OpeningHours_DeleteWeek"], $"{L["OpeningHours_DeleteWeek"]}?", L["Delete"], L["Cancel"], "btn-danger");
            if (result != TxDialog.Option.YES) return;
            // The loading scope covers the API call and the reload, so the spinner stays until
            // fresh data is shown.
            using (IsLoading.Begin())
            {
                await AppUtils.ApiCall(async () => await new AdminApi().DeleteAdminGeneralReservationTimesAsync(fromDate));
                await AppUtils.ShowToast(L["Deleted"], L["OpeningHours_Regular"], AppUtils.ToastType.Info);
                await LoadTimes(true);
            }
        }
        private async Task ConfirmDeleteSpecial(string date)
        {
            var result = await AppUtils.TxDialogInternal.ShowYesNo(
                L["OpeningHours_DeleteSpecial"],
                L["OpeningHours_DeleteSpecial"],
                L["Delete"], L["Cancel"], "btn-danger");

            if (result != TxDialog.Option.YES) return;

            using (IsLoading.Begin())
            {
                await AppUtils.ApiCall(async () =>
                    await new AdminApi().DeleteAdminSpecialReservationTimesAsync(date));

                await AppUtils.ShowToast(L["Deleted"], L["OpeningHours_Special"], AppUtils.ToastType.Info);
                await LoadTimes(true);
            }
        }

        private async Task ConfirmDeleteSelectedPeriods()
        {
            // With nothing selected no dialog is shown at all.
            if (!_periodsToDelete.Any()) return;

            // The count is captured before the set is cleared, so the toast can still report it.
            var count = _periodsToDelete.Count;
            var result = await AppUtils.TxDialogInternal.ShowYesNo(
                L["OpeningHours_DeletePeriods"],
                string.Format(L["OpeningHours_DeletePeriodsConfirm"], count),
                L["Delete"], L["Cancel"], "btn-danger");

            if (result != TxDialog.Option.YES) return;

            using (IsLoading.Begin())
            {
                var api = new AdminApi();

                // Periods are deleted one request at a time, each wrapped by ApiCall on the same
                // client instance.
                foreach (var fromDate in _periodsToDelete)
                {
                    await AppUtils.ApiCall(async () =>
                        await api.DeleteAdminGeneralReservationTimesAsync(fromDate));
                }

                await AppUtils.ShowToast(L["Deleted"], string.Format(L["OpeningHours_DeletedCount"], count), AppUtils.ToastType.Info);

                // Delete mode and the selection are reset before the reload so the refreshed list
                // shows no stale checkmarks.
                _isDeleteMode = false;
                _periodsToDelete.Clear();
                await LoadTimes(true);
            }
        }
        private List<string> GenerateDurations()
        {
            // Builds 15-minute steps from 00:15 to 05:00: 285 minutes / 15 = 19, plus one gives 20
            // values.
            var start = TimeSpan.FromMinutes(15); var end = TimeSpan.FromHours(5);
            var totalMinutes = (long)(end - start).TotalMinutes;
            return [.. Enumerable.Range(0, (int)(totalMinutes / 15) + 1).Select(i => start.Add(TimeSpan.FromMinutes(15 * i))).Select(t => t.ToString(@"hh\:mm"))];
        }

        /// <summary>
        /// A start time is free when it is the entry's own current start or lies in no other slot
        /// of the same weekday.
        /// </summary>
        private bool IsStartFree(ReqAdminReservationTime entry, string t)
        {
            var ts = TimeSpan.Parse(t);
            if (TimeSpan.TryParse(entry.StartTime, out var current) && current == ts) return true;
            // The end of another slot is exclusive: with a Monday slot 10:00–12:00, "11:00" is
            // taken but "12:00" is free. Slots whose start or end does not parse are ignored.
            return !EditableEntries.Where(e => e.Weekday == entry.Weekday && e != entry && TimeSpan.TryParse(e.StartTime, out _) && TimeSpan.TryParse(e.EndTime, out _))
                .Any(e => { var s = TimeSpan.Parse(e.StartTime); var end = TimeSpan.Parse(e.EndTime); return ts >= s && ts < end; });
        }

        /// <summary>
        /// An end time is allowed up to the next start of another slot on the same weekday that
        /// begins after this entry's start.
        /// </summary>
        private bool IsEndFree(ReqAdminReservationTime entry, string t)
        {
            var ts = TimeSpan.Parse(t);
            if (TimeSpan.TryParse(entry.EndTime, out var current) && current == ts) return true;
            // Without a valid start there is nothing to compare against, so every end is offered.
            if (!TimeSpan.TryParse(entry.StartTime, out var start)) return true;
            // Example: start 09:00, other starts 10:00 and 14:00 give nextStart 10:00, so "10:00"
            // is allowed and "10:15" is not. With no later start, MaxValue lets every time pass.
            var nextStart = EditableEntries.Where(e => e.Weekday == entry.Weekday && e != entry)
                .Select(e => { TimeSpan.TryParse(e.StartTime, out var s); return s; })
                .Where(s => s > start).DefaultIfEmpty(TimeSpan.MaxValue).Min();
            return ts <= nextStart;
        }

        private List<SelectOption<string>> StartOptions(ReqAdminReservationTime entry)
        {
            return [.. OpeningHoursTimeValidator.GetStartTimes(AvailableTimes).Where(t => IsStartFree(entry, t)).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        private List<SelectOption<string>> EndOptions(ReqAdminReservationTime entry)
        {
            // Ends depend on the chosen start, so the list stays empty until a start is set.
            if (string.IsNullOrEmpty(entry.StartTime)) return [];
            return [.. OpeningHoursTimeValidator.GetEndTimes(entry.StartTime, AvailableTimes).Where(t => IsEndFree(entry, t)).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        private List<SelectOption<string>> CloseOptions(ReqAdminReservationTime entry)
        {
            // Close times are derived from the end time and are not checked against other slots.
            if (string.IsNullOrEmpty(entry.EndTime)) return [];
            return [.. OpeningHoursTimeValidator.GetCloseTimes(entry.EndTime, AvailableTimes).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        private List<SelectOption<string>> DurationOptions(ReqAdminReservationTime entry)
        {
            // Durations need a start and at least an end or a close time to bound them.
            if (string.IsNullOrEmpty(entry.StartTime) || (string.IsNullOrEmpty(entry.CloseTime) && string.IsNullOrEmpty(entry.EndTime))) return [];
            return [.. OpeningHoursTimeValidator.FilterDurationsByCloseTime(entry.StartTime, entry.EndTime, entry.CloseTime, AvailableDurations).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        /// <summary>
        /// Same rule as IsStartFree, but checked only against the other slots of one special date.
        /// A date missing from SpecialEditableEntries has no slots to collide with.
        /// </summary>
        private bool IsSpecialStartFree(ResAdminSpecialReservationTime special, ReqAdminReservationTime entry, string t)
        {
            if (!SpecialEditableEntries.TryGetValue(special.Date, out var entries)) return true;
            var ts = TimeSpan.Parse(t);
            if (TimeSpan.TryParse(entry.StartTime, out var current) && current == ts) return true;
            return !entries.Where(e => e != entry && TimeSpan.TryParse(e.StartTime, out _) && TimeSpan.TryParse(e.EndTime, out _))
                .Any(e => { var s = TimeSpan.Parse(e.StartTime); var end = TimeSpan.Parse(e.EndTime); return ts >= s && ts < end; });
        }

        /// <summary>
        /// Same rule as IsEndFree, scoped to the slots of one special date.
        /// </summary>
        private bool IsSpecialEndFree(ResAdminSpecialReservationTime special, ReqAdminReservationTime entry, string t)
        {
            if (!SpecialEditableEntries.TryGetValue(special.Date, out var entries)) return true;
            var ts = TimeSpan.Parse(t);
            if (TimeSpan.TryParse(entry.EndTime, out var current) && current == ts) return true;
            if (!TimeSpan.TryParse(entry.StartTime, out var start)) return true;
            var nextStart = entries.Where(e => e != entry)
                .Select(e => { TimeSpan.TryParse(e.StartTime, out var s); return s; })
                .Where(s => s > start).DefaultIfEmpty(TimeSpan.MaxValue).Min();
            return ts <= nextStart;
        }

        private List<SelectOption<string>> SpecialStartOptions(ResAdminSpecialReservationTime special, ReqAdminReservationTime entry)
        {
            return [.. OpeningHoursTimeValidator.GetStartTimes(AvailableTimes).Where(t => IsSpecialStartFree(special, entry, t)).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        private List<SelectOption<string>> SpecialEndOptions(ResAdminSpecialReservationTime special, ReqAdminReservationTime entry)
        {
            if (string.IsNullOrEmpty(entry.StartTime)) return [];
            return [.. OpeningHoursTimeValidator.GetEndTimes(entry.StartTime, AvailableTimes).Where(t => IsSpecialEndFree(special, entry, t)).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        private List<SelectOption<string>> SpecialCloseOptions(ReqAdminReservationTime entry)
        {
            if (string.IsNullOrEmpty(entry.EndTime)) return [];
            return [.. OpeningHoursTimeValidator.GetCloseTimes(entry.EndTime, AvailableTimes).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        private List<SelectOption<string>> SpecialDurationOptions(ReqAdminReservationTime entry)
        {
            if (string.IsNullOrEmpty(entry.StartTime) || (string.IsNullOrEmpty(entry.CloseTime) && string.IsNullOrEmpty(entry.EndTime))) return [];
            return [.. OpeningHoursTimeValidator.FilterDurationsByCloseTime(entry.StartTime, entry.EndTime, entry.CloseTime, AvailableDurations).Select(t => new SelectOption<string>(t, t, null, null))];
        }

        /// <summary>
        /// Hands out a random key per entry on first request and the same key on every later call,
        /// so rendered rows keep their identity across re-renders.
        /// </summary>
        private string GetEntryKey(ReqAdminReservationTime entry)
        {
            if (!_entryKeys.TryGetValue(entry, out var key))
            {
                key = Guid.NewGuid().ToString("N");
                _entryKeys[entry] = key;
            }
            return key;
        }

        private string GetSpecialEntryKey(ResAdminSpecialReservationTime special, ReqAdminReservationTime entry)
        {
            // Keys are held per date and entry pair, so the same entry object under two dates gets
            // two keys.
            var k = (special.Date, entry);
            if (!_specialEntryKeys.TryGetValue(k, out var key))
            {
                key = Guid.NewGuid().ToString("N");
                _specialEntryKeys[k] = key;
            }
            return key;
        }

        public async ValueTask DisposeAsync()
        {
            // The script timeline and the .NET reference are released first, then the pending
            // debounce timers are cancelled.
            await DisposeTimelineJs();
            _dotNetRef?.Dispose();

            foreach (var cts in _specialDebounceTokens.Values)
            {
                cts.Cancel();
                cts.Dispose();
            }

            // Letzte Änderungen on it speichern
            foreach (var date in _pendingSpecialDates)
                SaveSpecialDateAsync(date);
        }
        /// <summary>
        /// Value is the number of months the preview spans and is stored in _previewMonths.
        /// </summary>
        private List<SelectOption<int>> PreviewMonthOptions => [
    new(1, string.Format(L["Preview_MonthCount"], 1), null, null),
    new(3, string.Format(L["Preview_MonthsCount"], 3), null, null),
    new(6, string.Format(L["Preview_MonthsCount"], 6), null, null),
    new(12, string.Format(L["Preview_MonthsCount"], 12), null, null)
];

        /// <summary>
        /// The Type strings match the Type values that LoadPreviewDataAsync and
        /// GetPreviewOpeningsForDay put on PreviewTimeBlock, and they are the values toggled in
        /// _previewVisibleTypes.
        /// </summary>
        private List<(string Label, string Type, string Color)> PreviewFilterOptions => [
    (L["Preview_OpeningHours"], "open", "var(--primary)"),
    (L["Preview_SpecialHours"], "special", "var(--primary-light-solid)"),
    (L["Preview_SoftBlock"], "softblock", "var(--danger)"),
    (L["Preview_HardBlock"], "block", "var(--danger)")
];

        private async Task LoadPreviewDataAsync()
        {
            // Eintritt in die Loading-Phase — der Chart kann gerade eine alte
            // Konstellation rendern (z.B. nach einem Delete vom Vormonat).
            // Damit im Chart nichts mehr gerendert wird bis die neuen Daten fertig
            // sind, hier explizit leeren und Render triggern.
            _previewChartData = null;
            StateHasChanged();

            // The range runs from today to the same day _previewMonths later, both ends included
            // by the loop below.
            var from = DateTime.Today;
            var to = from.AddMonths(_previewMonths);

            var defaults = await AppUtils.GetTimeDefaultsAsync(false);
            // Missing or unparseable defaults fall back to a visible window of 08:00 to 22:00.
            _previewShowFrom = TimeSpan.TryParse(defaults?.ShowFrom, out var sf) ? sf : TimeSpan.FromHours(8);
            _previewShowTo = TimeSpan.TryParse(defaults?.ShowTo, out var st) ? st : TimeSpan.FromHours(22);

            try
            {
                // A failing lock request leaves an empty list, so the chart still shows opening
                // hours.
                _previewOnlineLocks = await new OnlineLocksApi().GetOnlineLocksAsync(from.ToString("yyyy-MM-dd"), to.ToString("yyyy-MM-dd"));
            }
            catch
            {
                _previewOnlineLocks = [];
            }

            var seed = new List<PreviewChartDay>();
            for (var day = from; day <= to; day = day.AddDays(1))
            {
                var d = new PreviewChartDay { Date = day };
                d.Blocks.AddRange(GetPreviewOpeningsForDay(day));
                // Only active locks starting on this day are drawn; an open lock becomes a soft
                // block and any other becomes a hard block.
                d.Blocks.AddRange(_previewOnlineLocks
                    .Where(l => DateTime.TryParse(l.Start, out _) && DateTime.Parse(l.Start).Date == day.Date && l.Active == true)
                    .Select(l =>
                    {
                        var start = DateTime.Parse(l.Start).TimeOfDay;
                        var end = DateTime.Parse(l.End).TimeOfDay;
                        return new PreviewTimeBlock { Start = start, End = end, Type = l.Open == true ? "softblock" : "block", Label = l.Locknote };
                    }));
                seed.Add(d);
            }
            // The list is assigned only once it is complete, so the markup never renders a
            // half-filled chart.
            _previewChartData = seed;
            StateHasChanged();
        }

        /// <summary>
        /// Special days override the regular period completely, even with no times, and are shown
        /// as "special" blocks.
        /// </summary>
        private List<PreviewTimeBlock> GetPreviewOpeningsForDay(DateTime date)
        {
            var result = new List<PreviewTimeBlock>();
            var special = specialReservationTimes.FirstOrDefault(x => x.Date == date.ToString("yyyy-MM-dd"));
            if (special != null)
            {
                foreach (var s in special.Times)
                    if (TimeSpan.TryParse(s.StartTime, out var start) && TimeSpan.TryParse(s.EndTime, out var end))
                        result.Add(new PreviewTimeBlock { Start = start, End = end, Type = "special", Label = "" });
                return result;
            }

            // The period in force is the one with the latest FromDate on or before the day; for
            // example, with periods starting on the first of two months, a day in the second month
            // uses the later one.
            var period = reservationTimes.OrderByDescending(x => DateTime.Parse(x.FromDate)).FirstOrDefault(x => DateTime.Parse(x.FromDate) <= date);
            if (period != null)
            {
                // DayOfWeek counts Sunday as 0, so it is remapped to 7 to get Monday=1 through
                // Sunday=7.
                var weekday = (int)date.DayOfWeek; if (weekday == 0) weekday = 7;
                foreach (var t in period.Times.Where(x => x.Weekday == weekday))
                    if (TimeSpan.TryParse(t.StartTime, out var start) && TimeSpan.TryParse(t.EndTime, out var end))
                        result.Add(new PreviewTimeBlock { Start = start, End = end, Type = "open", Label = "" });
            }
            return result;
        }

        /// <summary>
        /// One tick per full hour of the window: 08:00 to 22:00 gives 14 + 1 = 15 ticks, and a
        /// fractional last hour is cut off.
        /// </summary>
        private List<TimeSpan> GetPreviewHeaderTimes() => [.. Enumerable.Range(0, (int)(_previewShowTo - _previewShowFrom).TotalHours + 1).Select(i => _previewShowFrom.Add(TimeSpan.FromHours(i)))];
        /// <summary>
        /// Adds or removes a block type from the visible set and re-renders so the chart filters at
        /// once.
        /// </summary>
        private void OnPreviewTypeToggled(bool isChecked, string type)
        {
            if (isChecked) _previewVisibleTypes.Add(type);
            else _previewVisibleTypes.Remove(type);
            StateHasChanged();
        }
    }
}
