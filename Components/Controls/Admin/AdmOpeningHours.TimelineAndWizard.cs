/*
 * Edits opening-hour entries in place for an admin screen. It covers adding, changing and removing
 * entries on special dates, the percentage positions used to draw entries on a timeline, the drag,
 * copy and delete callbacks called from JavaScript, and the first steps of a wizard for a new
 * validity period. Each change only sets _hasUnsavedChanges or _hasUnsavedSpecialChanges; saving
 * is left to the save handlers and the per-date debounce. Entries are found by key through
 * _entryKeys for regular entries and _specialEntryKeys for (date, entry) pairs, so every removal
 * clears both the list and its key. The wizard state _wizardStep is 1 on opening, 2 after a valid
 * date and 0 after cancelling.
 */
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmOpeningHours : IAsyncDisposable
    {
        /// <summary>
        /// A false result from the internal save becomes an exception, so whatever awaits this
        /// handler sees the failure as a thrown error.
        /// </summary>
        private async Task OnSaveRegular() { if (!await SaveSelectedOpeningHoursAsyncInternal()) throw new Exception("Save failed"); }

        private void AddSpecialEntryInline(ResAdminSpecialReservationTime special)
        {
            if (!SpecialEditableEntries.ContainsKey(special.Date))
            {
                SpecialEditableEntries[special.Date] = new List<ReqAdminReservationTime>();
            }

            // Entries are sorted by their "HH:mm" strings; zero-padded times sort in clock order.
            // Entries lacking a start or end are ignored when looking for a free slot.
            var sorted = SpecialEditableEntries[special.Date]
                .Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))
                .OrderBy(e => e.StartTime)
                .ToList();

            // The slot search starts at the timeline's first hour and makes a single pass. It
            // moves past each existing block whose busy time would collide with a 120-minute block
            // starting at nextStart.
            int nextStart = TimelineStartHour * 60;
            int defaultDuration = 120;
            int closeDelay = 30;

            foreach (var existing in sorted)
            {
                if (TimeSpan.TryParse(existing.StartTime, out var exStart) && TimeSpan.TryParse(existing.EndTime, out var exEnd))
                {
                    int endMinutes = (int)exEnd.TotalMinutes;
                    // An existing entry counts as busy until its close time plus 30 minutes, not
                    // just until its end. For example, with a start at 08:00 (480) and an entry of
                    // 08:00-10:00 closing at 11:00, endMinutes is 660 + 30 = 690. The test 480 <
                    // 690 and 600 > 480 holds, so nextStart becomes 690.
                    if (!string.IsNullOrEmpty(existing.CloseTime) && TimeSpan.TryParse(existing.CloseTime, out var closeTime))
                    {
                        endMinutes = (int)closeTime.TotalMinutes + closeDelay;
                    }

                    if (nextStart < endMinutes && nextStart + defaultDuration > exStart.TotalMinutes)
                    {
                        nextStart = endMinutes;
                    }
                }
            }

            // Integer division rounds up to the next quarter hour: 481 becomes (495 / 15) * 15 =
            // 495, while 480 and 690 stay as they are.
            nextStart = ((nextStart + 14) / 15) * 15;
            int nextEnd = nextStart + defaultDuration;
            
            int maxEndMinutes = Math.Min(TimelineEndHour, 23) * 60;
            // If the new block would run past the end of the timeline, it is moved back so it ends
            // exactly at TimelineEndHour, or at 23:00 when that is 24 ("24:00" is no time of day).
            // Its start is never placed before TimelineStartHour, so the block may be shorter than
            // 120 minutes and may overlap an existing one.
            if (nextEnd > maxEndMinutes)
            {
                nextEnd = maxEndMinutes;
                nextStart = Math.Max(TimelineStartHour * 60, nextEnd - defaultDuration);
            }

            // Minutes become zero-padded "HH:mm"; 690 and 810 give "11:30" and "13:30".
            var startTime = $"{nextStart / 60:D2}:{nextStart % 60:D2}";
            var endTime = $"{nextEnd / 60:D2}:{nextEnd % 60:D2}";

            // Special entries always get weekday 1 and the component's default close time and
            // maximum duration. The new entry gets no key here.
            SpecialEditableEntries[special.Date].Add(new ReqAdminReservationTime
            {
                Weekday = 1,
                StartTime = startTime,
                EndTime = endTime,
                CloseTime = DefaultCloseTime,
                MaxDuration = DefaultMaxDuration,
            });

            // Only the flag is set; this method neither saves nor schedules an auto-save.
            _hasUnsavedSpecialChanges = true;
        }

        private void RemoveSpecialEntryInline(ResAdminSpecialReservationTime special, ReqAdminReservationTime entry)
        {
            // Removing from both the list and _specialEntryKeys keeps GetAnyEntryByKey from
            // finding a deleted entry. If the date has no list, nothing changes and the flag stays
            // as it was.
            if (SpecialEditableEntries.TryGetValue(special.Date, out var entries))
            {
                entries.Remove(entry);
                _specialEntryKeys.Remove((special.Date, entry));
                _hasUnsavedSpecialChanges = true;
            }
        }

        private void OnSpecialStartChangedInline(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
        {
            e.StartTime = v;
            // The end is kept only if the validator still lists it as a valid end for the new
            // start. Otherwise both end and close are cleared, because the close choices depend on
            // the end.
            if (!OpeningHoursTimeValidator.GetEndTimes(v, AvailableTimes).Contains(e.EndTime))
            {
                e.EndTime = e.CloseTime = "";
            }
            _hasUnsavedSpecialChanges = true;
        }
        private void OnSpecialEndChangedInline(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
        {
            e.EndTime = v;
            // The close time is cleared only when it is no longer among the close choices for the
            // new end.
            if (!OpeningHoursTimeValidator.GetCloseTimes(v, AvailableTimes).Contains(e.CloseTime))
            {
                e.CloseTime = "";
            }
            _hasUnsavedSpecialChanges = true;
        }
        private void OnSpecialCloseChangedInline(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
        {
            e.CloseTime = v;
            _hasUnsavedSpecialChanges = true;
        }
        private void OnSpecialDurationChangedInline(ResAdminSpecialReservationTime special, ReqAdminReservationTime e, string v)
        {
            e.MaxDuration = v;
            _hasUnsavedSpecialChanges = true;
        }
        private string FormatSpecialDateShort(string txDate)
        {
            var date = AppUtils.ParseTxDate(txDate);
            // An unparsable date is shown as its raw string instead of as day.month.
            return date.HasValue ? date.Value.ToString("dd.MM") : txDate;
        }

        private async Task ShowSaveIndicatorAsync()
        {
            showSaveIndicator = true;
            StateHasChanged();
            await Task.Delay(2500);
            showSaveIndicator = false;
            StateHasChanged();
        }

        /// <summary>
        /// Per-date debounce: every call cancels the pending save for that date, so only the last
        /// change within 600 ms triggers SaveSpecialDateAsync. The date stays in _pendingSpecialDates
        /// either way.
        /// </summary>
        private void TriggerSpecialAutoSave(string date)
        {
            // The date is recorded as pending before the debounce starts, so it stays pending even
            // if a later call cancels this save.
            _pendingSpecialDates.Add(date);
            if (_specialDebounceTokens.TryGetValue(date, out var existingCts))
            {
                existingCts.Cancel();
            }

            var cts = new CancellationTokenSource();
            _specialDebounceTokens[date] = cts;
            // Runs outside the render context, so the save is handed back to the renderer's
            // dispatcher (it renders the saving state).
            _ = Task.Run(async () =>
            {
                try
                {
                    // A cancel during the wait throws TaskCanceledException, which is caught
                    // below. The token check covers a cancel that arrives just after the delay has
                    // finished.
                    await Task.Delay(600, cts.Token);
                    if (!cts.Token.IsCancellationRequested)
                    {
                        await InvokeAsync(() => SaveSpecialDateAsync(date));
                    }
                }
                catch (TaskCanceledException) { }
            });
        }

        private async Task OnSaveSpecial() { if (!await SaveAllSpecialEntriesAsyncInternal()) throw new Exception("Save failed"); }

        private (string top, string height) GetBlockPosition(ReqAdminReservationTime entry)
        {
            // Entries whose start or end cannot be parsed get a placeholder position: 0% top and
            // 10% height.
            if (!TimeSpan.TryParse(entry.StartTime, out var start) || !TimeSpan.TryParse(entry.EndTime, out var end))
                return ("0", "10");

            // Top and height are percentages of the whole timeline span. With hours 6 to 22 (960
            // minutes), an entry from 08:00 to 10:00 gives top 120/960 = 12.5 and height 12.5.
            double totalMinutes = (TimelineEndHour - TimelineStartHour) * 60.0;
            double startOffset = (start.TotalMinutes - TimelineStartHour * 60);
            double duration = (end - start).TotalMinutes;

            double topPercent = (startOffset / totalMinutes) * 100.0;
            double heightPercent = (duration / totalMinutes) * 100.0;

            topPercent = Math.Max(0, Math.Min(100, topPercent));
            // The top is clamped to 0-100. The height is at least 2% so short blocks stay visible,
            // and at most what remains below the top.
            heightPercent = Math.Max(2, Math.Min(100 - topPercent, heightPercent));

            // Invariant culture makes the decimal separator always ".", as CSS values need.
            return (topPercent.ToString("F1", System.Globalization.CultureInfo.InvariantCulture), heightPercent.ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The close-time extension is sized relative to the block's own length, not the timeline.
        /// For 08:00-10:00 with close 10:30, 30/120 gives "25.0".
        /// </summary>
        private string GetCloseTimeWidth(ReqAdminReservationTime entry)
        {
            if (string.IsNullOrEmpty(entry.CloseTime) || string.IsNullOrEmpty(entry.EndTime))
                return "0";

            if (!TimeSpan.TryParse(entry.EndTime, out var end) || !TimeSpan.TryParse(entry.CloseTime, out var closeTime))
                return "0";

            // A close time that is missing, unparsable or not after the end gives no extension
            // ("0").
            if (closeTime <= end)
                return "0";

            if (!TimeSpan.TryParse(entry.StartTime, out var start))
                return "0";

            double minutesBeforeEnd = (end - start).TotalMinutes;
            double minutesAfterEnd = (closeTime - end).TotalMinutes;

            // A zero or negative block length would make the ratio meaningless, so it also returns
            // "0".
            if (minutesBeforeEnd <= 0)
                return "0";

            double widthPercent = (minutesAfterEnd / minutesBeforeEnd) * 100.0;

            return widthPercent.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts an hour into a percentage offset along the timeline. With hours 6 to 22, hour
        /// 14 gives 8/16 and so "50.0".
        /// </summary>
        private string GetTimeTopPosition(int hour)
        {
            int totalHours = TimelineEndHour - TimelineStartHour;
            double position = ((double)(hour - TimelineStartHour) / (double)totalHours) * 100.0;
            return position.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses the same formula as GetTimeTopPosition, for the horizontal axis.
        /// </summary>
        private string GetHourLeftPosition(int hour)
        {
            int totalHours = TimelineEndHour - TimelineStartHour;
            double position = ((double)(hour - TimelineStartHour) / (double)totalHours) * 100.0;
            return position.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The horizontal counterpart of GetBlockPosition: left and width in place of top and
        /// height, with the same clamping and the same placeholder.
        /// </summary>
        private (string left, string width) GetBlockPositionVertical(ReqAdminReservationTime entry)
        {
            if (!TimeSpan.TryParse(entry.StartTime, out var start) || !TimeSpan.TryParse(entry.EndTime, out var end))
                return ("0", "10");

            double totalMinutes = (TimelineEndHour - TimelineStartHour) * 60.0;
            double startOffset = (start.TotalMinutes - TimelineStartHour * 60);
            double duration = (end - start).TotalMinutes;

            double leftPercent = (startOffset / totalMinutes) * 100.0;
            double widthPercent = (duration / totalMinutes) * 100.0;

            leftPercent = Math.Max(0, Math.Min(100, leftPercent));
            widthPercent = Math.Max(2, Math.Min(100 - leftPercent, widthPercent));

            return (leftPercent.ToString("F1", System.Globalization.CultureInfo.InvariantCulture), widthPercent.ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The horizontal counterpart of GetCloseTimeWidth: the extension as a percentage of the
        /// block's own length.
        /// </summary>
        private string GetCloseTimeHeightVertical(ReqAdminReservationTime entry)
        {
            if (string.IsNullOrEmpty(entry.CloseTime) || string.IsNullOrEmpty(entry.EndTime))
                return "0";

            if (!TimeSpan.TryParse(entry.EndTime, out var end) || !TimeSpan.TryParse(entry.CloseTime, out var closeTime))
                return "0";

            if (closeTime <= end)
                return "0";

            if (!TimeSpan.TryParse(entry.StartTime, out var start))
                return "0";

            double minutesBeforeEnd = (end - start).TotalMinutes;
            double minutesAfterEnd = (closeTime - end).TotalMinutes;

            if (minutesBeforeEnd <= 0)
                return "0";

            double heightPercent = (minutesAfterEnd / minutesBeforeEnd) * 100.0;

            return heightPercent.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SelectEntry(ReqAdminReservationTime entry)
        {
            // Selecting the entry that is already selected clears the selection.
            _editingEntry = _editingEntry == entry ? null : entry;
        }

        private void OnTimelineClick(int weekday, MouseEventArgs e)
        {
            // While an entry is selected, a click on the timeline adds nothing. The mouse position
            // is not used, so the new entry's placement is left to AddEntry.
            if (_editingEntry != null) return;

            AddEntry(weekday);
        }

        private string FormatEntryTooltip(ReqAdminReservationTime entry)
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(entry.StartTime) && !string.IsNullOrEmpty(entry.EndTime))
                parts.Add(entry.StartTime + " - " + entry.EndTime);
            if (!string.IsNullOrEmpty(entry.CloseTime))
                parts.Add(L["OpeningHours_CloseTime"] + ": " + entry.CloseTime);
            if (!string.IsNullOrEmpty(entry.MaxDuration))
                parts.Add(L["OpeningHours_MaxDuration"] + ": " + entry.MaxDuration);
            // Lines are joined with "\n"; an entry with no fields set gives an empty string.
            return string.Join("\n", parts);
        }

        private ReqAdminReservationTime? GetEntryByKey(string key)
        {
            // Searches the values one by one. A key that is not found yields the default pair,
            // whose key is null.
            return _entryKeys.FirstOrDefault(kvp => kvp.Value == key).Key;
        }

        private (ReqAdminReservationTime?, string?) GetAnyEntryByKey(string key)
        {
            // Regular entries are searched first. A special match returns the date as the second
            // value, and callers use that to tell the two kinds apart.
            var regular = _entryKeys.FirstOrDefault(kvp => kvp.Value == key).Key;
            if (regular != null) return (regular, null);
            var special = _specialEntryKeys.FirstOrDefault(kvp => kvp.Value == key);
            // A missing special key yields a default tuple whose entry part is null, which is how
            // "not found" is detected.
            if (special.Key.Item2 != null) return (special.Key.Item2, special.Key.Item1);
            return (null, null);
        }

        [JSInvokable]
        public void OnEntryDragged(string entryKey, string newStartTime, string newEndTime, string newCloseTime)
        {
            var (entry, specialDate) = GetAnyEntryByKey(entryKey);
            if (entry == null) return;

            // TimeSpan.Parse throws if JavaScript sends a time that cannot be parsed.
            var newStart = TimeSpan.Parse(newStartTime);
            var newEnd = TimeSpan.Parse(newEndTime);

            // Overlap uses half-open intervals, so blocks that only touch are allowed: 10:00-12:00
            // next to 12:00-14:00 passes. Special entries are checked against their own date and
            // regular ones against their weekday, with a null weekday treated as 1. The moved
            // entry itself is excluded.
            var overlaps = specialDate != null
                ? (SpecialEditableEntries.GetValueOrDefault(specialDate) ?? new List<ReqAdminReservationTime>())
                    .Where(e => !ReferenceEquals(e, entry))
                    .Where(e => TimeSpan.TryParse(e.StartTime, out var _) && TimeSpan.TryParse(e.EndTime, out var _))
                    .Any(e =>
                {
                    var eStart = TimeSpan.Parse(e.StartTime!);
                    var eEnd = TimeSpan.Parse(e.EndTime!);
                    return !(newEnd <= eStart || newStart >= eEnd);
                })
                : EditableEntries
                    .Where(e => e.Weekday == (entry.Weekday ?? 1) && !ReferenceEquals(e, entry))
                    .Where(e => TimeSpan.TryParse(e.StartTime, out var _) && TimeSpan.TryParse(e.EndTime, out var _))
                    .Any(e =>
                {
                    var eStart = TimeSpan.Parse(e.StartTime!);
                    var eEnd = TimeSpan.Parse(e.EndTime!);
                    return !(newEnd <= eStart || newStart >= eEnd);
                });

            // On overlap the data stays unchanged and the component re-renders from it.
            if (overlaps)
            {
                StateHasChanged();
                return;
            }

            entry.StartTime = newStartTime;
            entry.EndTime = newEndTime;
            // A close time sent with the move is used as it is. Without one, a close time that now
            // falls before the new end is cleared.
            if (!string.IsNullOrEmpty(newCloseTime))
            {
                entry.CloseTime = newCloseTime;
            }
            else if (!string.IsNullOrEmpty(entry.CloseTime) && TimeSpan.TryParse(entry.CloseTime, out var ct) && ct < newEnd)
            {
                entry.CloseTime = ""; 
            }

            if (specialDate != null)
            {
                _hasUnsavedSpecialChanges = true;
            }
            else
            {
                _hasUnsavedChanges = true;
            }
            StateHasChanged();
        }

        [JSInvokable]
        public void OnEntryCopied(string entryKey, int targetWeekday, string newStartTime, string newEndTime, string newCloseTime)
        {
            // Only regular entries can be copied; special keys are not looked up here.
            var entry = GetEntryByKey(entryKey);
            if (entry == null) return;

            var newStart = TimeSpan.Parse(newStartTime);
            var newEnd = TimeSpan.Parse(newEndTime);

            // The target weekday is checked against all its entries. This includes the source
            // entry if it sits on that day.
            var overlaps = EditableEntries
                .Where(e => e.Weekday == targetWeekday)
                .Where(e => TimeSpan.TryParse(e.StartTime, out var _) && TimeSpan.TryParse(e.EndTime, out var _))
                .Any(e =>
                {
                    var eStart = TimeSpan.Parse(e.StartTime!);
                    var eEnd = TimeSpan.Parse(e.EndTime!);
                    return !(newEnd <= eStart || newStart >= eEnd);
                });

            if (overlaps)
            {
                StateHasChanged();
                return;
            }

            var newClone = new ReqAdminReservationTime
            {
                Weekday = targetWeekday,
                StartTime = newStartTime,
                EndTime = newEndTime,
                CloseTime = !string.IsNullOrEmpty(newCloseTime) ? newCloseTime : entry.CloseTime,
                MaxDuration = entry.MaxDuration,
            };
            if (!string.IsNullOrEmpty(newClone.CloseTime) && TimeSpan.TryParse(newClone.CloseTime, out var ct) && ct < newEnd)
            {
                newClone.CloseTime = ""; 
            }

            // The clone gets no key in _entryKeys here.
            EditableEntries.Add(newClone);
            _hasUnsavedChanges = true;
            StateHasChanged();
        }

        [JSInvokable]
        public void OnEntryDeleted(string entryKey)
        {
            var (entry, specialDate) = GetAnyEntryByKey(entryKey);
            if (entry == null) return;

            if (specialDate != null)
            {
                // Special deletions also remove the (date, entry) key. Regular deletions also
                // remove the entry's key and clear the selection if this entry was selected.
                if (SpecialEditableEntries.TryGetValue(specialDate, out var entries))
                {
                    entries.Remove(entry);
                    _specialEntryKeys.Remove((specialDate, entry));
                    _hasUnsavedSpecialChanges = true;
                }
            }
            else
            {
                EditableEntries.Remove(entry);
                _entryKeys.Remove(entry);
                if (_editingEntry == entry)
                    _editingEntry = null;
                _hasUnsavedChanges = true;
            }
            StateHasChanged();
        }

        // Neue Gültigkeitsbereiche anlegen:

        private Task ShowNewOpeningHoursModal()
        {
            return weekModal.ShowNewAsync();
        }

        private async Task ShowNewOpeningHoursWizard()
        {
            var adminApi = new AdminApi();
            // The argument true is passed to the API as it stands. A null result becomes an empty
            // list, so the later steps can rely on a list being present.
            var ohs = await AppUtils.ApiCall(() => adminApi.GetAdminGeneralReservationTimesAsync(true));
            _allOpeningHoursForCopy = ohs ?? new();
            _wizardFromDate = DateTime.Today;
            _wizardCopyFromDate = null;
            // Opening resets the wizard to today's date with no copy source, at step 1.
            _wizardStep = 1;
            StateHasChanged();
        }

        private void OnWizardDateChanged(DateTime date)
        {
            _wizardFromDate = date;
        }

        private List<DateTime> GetExistingPeriodDates()
        {
            // Start dates come from two sources: the list loaded for copying and the current
            // reservationTimes. Duplicates are skipped only for dates added from the second
            // source.
            var dates = (_allOpeningHoursForCopy ?? new())
                .Select(oh => AppUtils.ParseTxDate(oh.FromDate))
                .Where(d => d.HasValue)
                .Select(d => d!.Value)
                .ToList();
            foreach (var entry in reservationTimes)
            {
                var d = AppUtils.ParseTxDate(entry.FromDate);
                if (d.HasValue && !dates.Contains(d.Value)) dates.Add(d.Value);
            }
            
            return dates;
        }

        private bool IsWizardDateValid()
        {
            // A valid date is today or later and not already the start of an existing period. The
            // check compares the whole DateTime, so the times of day must match.
            if (_wizardFromDate < DateTime.Today)
                return false;
            var existingDates = GetExistingPeriodDates();
            return !existingDates.Contains(_wizardFromDate);
        }

        private void WizardNextStep()
        {
            // An invalid date leaves the wizard on its current step without any message.
            if (!IsWizardDateValid())
                return;

            _wizardStep = 2;
        }

        private void CancelWizard()
        {
            _wizardStep = 0;
        }

        private void SelectNewOption()
        {
            _wizardCopyFromDate = null;
            StateHasChanged();
        }

        private void CreateNewDirectly()
        {
            // Clearing the copy source before CompleteWizard means the new period starts empty
            // instead of copying one.
            _wizardCopyFromDate = null;
            CompleteWizard();
        }


        private List<SelectOption<string>> GetCopyFromOptions()
        {
            // Assumes ShowNewOpeningHoursWizard has already filled the list. Each option's value
            // is the raw FromDate string, its label is the formatted date or the raw string if
            // parsing fails, and the order is by that string, descending.
            return (_allOpeningHoursForCopy!)
                .OrderByDescending(oh => oh.FromDate)
                .Select(oh => {
                    var date = AppUtils.ParseTxDate(oh.FromDate);
                    var dateStr = date.HasValue ? AppUtils.FormatUserDate(date.Value) : oh.FromDate;
                    return new SelectOption<string>(oh.FromDate, dateStr);
                })
                .ToList();
        }
    }
}
