/*
 * Holds the state and helper handlers for a Blazor modal that edits one reservation. Blazor fills
 * the injected services, and the component keeps the edited reservation, a separate original copy,
 * lookup lists for the dropdowns, series data and the active tab. Time dropdowns send changes
 * through ReservationService and then UpdateReservationStateAsync or HandleEndTimeChange. The
 * mandatory-field check asks AppUtils.RequiredLabel whether each contact field is required. A
 * series is first built as a local list of dated reservation copies; CreateSeries sends their
 * distinct dates to the backend only after the reservation has an Id, then reloads the series.
 */
using IJSRuntime = Microsoft.JSInterop.IJSRuntime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using ObveVik.Model;
using ValreFen.Components;
using ValreFen.Components.Controls;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;

namespace ValreFen.Components.Modals
{
    /// <summary>
    /// EditReservationModal - Blazor component version of EdittxReservation.x.cs
    /// </summary>
    public partial class EditReservationModal
    {
        #region Injected Services

        /// <summary>
        /// Blazor assigns these [Inject] properties after the component is constructed, so they are
        /// still null inside field initializers; default! only silences the nullable warning.
        /// </summary>
        [Inject]
        private ValreFen.Components.Services.HelpService HelpService { get; set; } = default!;

        [Inject]
        private IJSRuntime JS { get; set; } = default!;

        [Inject]
        private ValreFen.Components.Helper.ReservationService ReservationService { get; set; } = default!;

        [Inject]
        private LocalizationService L { get; set; } = default!;

        [Inject]
        private AppUtils AppUtils { get; set; } = default!;

        #endregion

        #region Component State

        // Reservation data
        private ResReservation Reservation = new ResReservation
        {
            Contact = new ResContact(),
            Tables = new List<ResTable>(),
            TablesAlternative = new List<ResTable>(),
            Flags = new List<ResFlag>()
        };

        // Original reservation data with null guards
        private ResReservation OriginalReservation = new ResReservation
        {
            Contact = new ResContact(),
            Tables = new List<ResTable>(),
            TablesAlternative = new List<ResTable>(),
            Flags = new List<ResFlag>()
        };

        private ResContact OriginalContact = new ResContact();

        // Available flags for restrictions
        private List<ResFlag> flags = new List<ResFlag>();

        // Available salutations for salutation selection
        private List<ResSalutation> salutations = new List<ResSalutation>();

        // Contact search results
        private List<ResContact> searchResults = new List<ResContact>();

        // Phone area codes
        private ResPhoneAreaCodes areaCodes = new ResPhoneAreaCodes();

        // Available times for start/end time dropdowns
        private List<string> availableTimes = new List<string>();
        /// <summary>
        /// The end-time dropdown is built from FilteredEndTimes (see EndTimeOptions), not from this
        /// list directly.
        /// </summary>
        private List<string> availableEndTimes = new List<string>();

        // Available rooms for room selection
        private List<ResRoom> availableRooms = new List<ResRoom>();

        // Hotel units (branches) for the current restaurant
        private List<ResHotelUnit> hotelUnits = new List<ResHotelUnit>();

        // Reservation log
        private List<ResLogMessage> ReservationLog = new List<ResLogMessage>();

        // Series functionality (ported from macOS)
        private List<ResReservation> seriesReservations = new List<ResReservation>();
        /// <summary>
        /// The series start defaults to today, and seriesDates is a set, so picking the same day
        /// twice keeps one entry; OnSeriesDatesChanged replaces the whole set.
        /// </summary>
        private DateTime seriesStartDate = DateTime.Today;
        private HashSet<DateTime> seriesDates = new HashSet<DateTime>();

        // Track the original series dates loaded from the backend (used for diff on save)
        private HashSet<DateTime> originalSeriesDates = new HashSet<DateTime>();

        // Tab navigation state ("contact" | "series" | "log" | "main")
        private string _activeTab = "main";

        // UI state
        private string contactSearchText = string.Empty;

        /// <summary>
        /// IDs of tables that are already booked at the selected date/time
        /// </summary>
        private List<string> ConflictingTableIds = new List<string>();

        // Regex patterns from macOS source
        private static readonly Regex RxEmail = new(@"[A-Z0-9._%+\-]+@[A-Z0-9.\-]+\.[A-Z]{2,}", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches an optional "+" or "00" prefix, then one digit followed by at least five digits,
        /// spaces, dashes, slashes or parentheses; for example "0171 234" matches, but "12345"
        /// (five characters) does not.
        /// </summary>
        private static readonly Regex RxPhone = new(@"(\+|00)?\s*[\d][\d\s\-/()]{5,}", RegexOptions.Compiled);
        private static readonly string[] Salutations = { "Herr", "Frau", "Dr.", "Dr", "Prof.", "Prof" };

        /// <summary>
        /// Starts true, so any render before loading finishes sees the loading state.
        /// </summary>
        private bool isLoading = true;

        // Options for SearchableDropdownSelect / SelectInput
        private List<SelectOption<string>> SalutationSelectOptions =>
            salutations.Select(s => new SelectOption<string>(s.Salutation, s.Salutation)).ToList();

        /// <summary>
        /// A null areaCodes or null AreaCodes list yields an empty option list instead of throwing;
        /// each area code serves as both value and label.
        /// </summary>
        private List<SelectOption<string>> MobileAreaCodeSelectOptions =>
            (areaCodes?.AreaCodes ?? [])
                .Select(a => new SelectOption<string>(a.PhoneAreaCode, a.PhoneAreaCode))
                .ToList();

        /// <summary>
        /// A null source gives an empty list; each string serves as both the option value and its
        /// label.
        /// </summary>
        private static List<SelectOption<string>> ToOptions(IEnumerable<string>? src) =>
            (src ?? Enumerable.Empty<string>()).Select(t => new SelectOption<string>(t, t)).ToList();

        /// <summary>
        /// These properties are recomputed on every access, so the option lists are rebuilt each
        /// time the dropdowns render.
        /// </summary>
        private List<SelectOption<string>> StartTimeOptions => ToOptions(availableTimes);
        private List<SelectOption<string>> EndTimeOptions => ToOptions(FilteredEndTimes);

        private async Task OnStartTimeChanged(string? v)
        {
            // Passes the reservation, the full slot list and the new start value to
            // ReservationService.SetStartKeepDuration, then UpdateReservationStateAsync refreshes
            // the state that depends on the times.
            ReservationService.SetStartKeepDuration(
                res: Reservation,
                slots: availableTimes,
                newStart: v
            );
            await UpdateReservationStateAsync();
        }

        private async Task OnEndTimeChanged(string? v)
        {
            // EndTime is set before the handler runs, so Reservation already holds the value; the
            // synthetic ChangeEventArgs lets the typed dropdown reuse HandleEndTimeChange, which
            // takes a raw change event.
            Reservation.EndTime = v;
            await HandleEndTimeChange(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = v });
        }

        private async Task OnFormSubmit()
        {
            // Form submission goes through the same path as the save button.
            await OnSaveButtonClicked();
        }

        // ----------------------------------------
        // Validation / Conflicts
        // ----------------------------------------

        /// <summary>
        /// Checks if required fields are missing and returns field names in Pflichtfeld order:
        /// Guests and LastName first (always), Salutation, Mobile, Email — matching the order in the UI.
        /// </summary>
        private List<string> GetMissingMandatoryFields()
        {
            // A field counts as required only when its label text contains "required", ignoring
            // case; a null AppUtils or null label becomes "" and so counts as not required.
            bool IsRequired(string key) =>
                (AppUtils?.RequiredLabel(key, Pax, true) ?? "").Contains("required", StringComparison.OrdinalIgnoreCase);

            var missing = new List<string>();
            // Walk-ins and reservations without a contact return an empty list, so nothing is
            // reported as missing.
            if (CreateWalkin || Reservation?.Contact == null) return missing;

            // Guest count is always mandatory
            if (Reservation.NumPeople is null or <= 0)
                missing.Add(L["Guests"]);

            var c = Reservation.Contact;

            // Nachname ist immer Pflicht
            if (string.IsNullOrWhiteSpace(c.LastName))
                missing.Add(L["LastName"]);

            // Anrede: Pflicht wenn Note vorhanden oder für "alle" konfiguriert
            if (IsRequired("salutation") && string.IsNullOrWhiteSpace(c.Salutation))
                missing.Add(L["Salutation"]);

            // Mobil: Pflicht wenn Note vorhanden oder für "alle" konfiguriert
            if (IsRequired("mobile_number"))
            {
                // A mobile number counts only when both parts are filled; area code "+49" with a
                // blank national number is still reported missing.
                if (string.IsNullOrWhiteSpace(c.MobileAreaCode) || string.IsNullOrWhiteSpace(c.MobileNationalNumber))
                    missing.Add(L["Mobile"]);
            }

            // Email: Pflicht wenn Note vorhanden oder für "alle" konfiguriert
            if (IsRequired("email") && string.IsNullOrWhiteSpace(c.Email))
                missing.Add(L["Email"]);

            // Either Email or Mobile: Pflicht wenn einer der beiden Wege Pflicht ist
            if (IsRequired("email_or_mobile_number"))
            {
                // Here the mobile number also needs both parts, so the same partial number fails
                // this check.
                bool hasEmail = !string.IsNullOrWhiteSpace(c.Email);
                bool hasMobile = !string.IsNullOrWhiteSpace(c.MobileAreaCode) && !string.IsNullOrWhiteSpace(c.MobileNationalNumber);
                // With a blank email and a half-filled mobile, both flags are false and one
                // combined "Email / Mobile" entry is added rather than two.
                if (!hasEmail && !hasMobile)
                    missing.Add($"{L["Email"]} / {L["Mobile"]}");
            }

            // Entries appear in the order of the checks above: guests, last name, salutation,
            // mobile, email, then the combined field.
            return missing;
        }

        #endregion

        #region SMS/Email Messages


        /// <summary>
        /// Open SMS view modal
        /// </summary>
        private async Task ShowSmsMessage(ResSmsMessage m)
        {
            // Modal references stay null until the component has rendered them, so the call is
            // skipped until then.
            if (smsModal != null)
            {
                await smsModal.Show(m);
            }
        }

        /// <summary>
        /// Open Email view modal
        /// </summary>
        private async Task ShowEmailMessage(ResEmailMessage m)
        {
            if (emailModal != null)
            {
                await emailModal.Show(m);
            }
        }
        #endregion

        #region Series Methods

        /// <summary>
        /// Formats a series date string for display (e.g. "15.09.2025 (Montag)").
        /// Returns the raw string if it cannot be parsed.
        /// </summary>
        private string FormatSeriesDate(string? dateIso)
        {
            if (string.IsNullOrWhiteSpace(dateIso)) return "";
            var d = AppUtils.ParseTxDate(dateIso);
            // Formatting with L.CurrentCulture localizes the weekday name; a string that
            // ParseTxDate cannot read is returned unchanged.
            return d.HasValue ? d.Value.ToString("dd.MM.yyyy (dddd)", L.CurrentCulture) : dateIso;
        }

        private void AddSeriesDate()
        {
            // With no date picked, an info toast is shown and the list stays unchanged.
            if (newSeriesDate is null)
            {
                AppUtils.ShowToast(L["Error"], L["Res_SelectDate"], ValreFen.Components.Services.AppUtils.ToastType.Info);
                return;
            }

            // The "yyyy-MM-dd" string is the key compared with existing entries, so one date can
            // appear only once in the new series.
            var dateStr = newSeriesDate.Value.ToString("yyyy-MM-dd");
            if (seriesReservations.Any(r => r.Date == dateStr))
            {
                AppUtils.ShowToast(L["Note"], L["Res_DateAlreadyInSeries"], ValreFen.Components.Services.AppUtils.ToastType.Info);
                return;
            }

            // Only date, start, end and guest count are copied from the current reservation; the
            // entry has no Id or contact of its own.
            var newRes = new ResReservation
            {
                Date = dateStr,
                StartTime = Reservation.StartTime,
                EndTime = Reservation.EndTime,
                NumPeople = Reservation.NumPeople
            };
            seriesReservations.Add(newRes);
            // Clearing the picker lets the next date be chosen from scratch.
            newSeriesDate = null;
            StateHasChanged();
        }

        private void RemoveDateFromNewSeries(string date)
        {
            // RemoveAll drops every entry with that date string.
            seriesReservations.RemoveAll(r => r.Date == date);
            StateHasChanged();
        }

        private async Task CreateSeries()
        {
            if (!seriesReservations.Any())
            {
                await AppUtils.ShowToast(L["Error"], L["Res_AddAtLeastOneDate"], ValreFen.Components.Services.AppUtils.ToastType.Info);
                return;
            }

            // The backend call is keyed on the saved reservation's Id, so an unsaved reservation
            // cannot start a series.
            if (Reservation.Id == null)
            {
                await AppUtils.ShowToast(L["Error"], L["Res_SaveFirst"], ValreFen.Components.Services.AppUtils.ToastType.Info);
                return;
            }

            // Null or empty dates are dropped and duplicates collapse, so the backend gets each
            // date once.
            var dates = seriesReservations
                .Select(r => r.Date)
                .Where(d => !string.IsNullOrEmpty(d))
                .Distinct()
                .ToList();

            await AppUtils.ShowToast("Debug", $"Creating series with {dates.Count} dates for Res-ID {Reservation.Id.Value}", ValreFen.Components.Services.AppUtils.ToastType.Info);

            try
            {
                // isSaving stays true during the backend call and is reset in finally, even when
                // the call throws.
                isSaving = true;
                await ReservationService.CreateSeries(Reservation.Id.Value, dates);
                // After creation the series is reloaded from the backend, and the reservation is
                // marked as part of a series locally.
                await LoadSeries(Reservation.Id!.Value);
                Reservation.IsPartOfSeries = true;
                await AppUtils.ShowToast(L["Res_Series"], L["Res_SeriesWasCreated"], ValreFen.Components.Services.AppUtils.ToastType.Info);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Failures are reported as a toast with the exception message and are not
                // rethrown.
                await AppUtils.ShowToast(L["Error"], L["Error"] + ": " + ex.Message, ValreFen.Components.Services.AppUtils.ToastType.Info);
            }
            finally
            {
                isSaving = false;
            }
        }

        private Task OnSeriesStartDateChanged(DateTime date)
        {
            // Each of these setters stores the value, re-renders and returns a completed task, so
            // it fits an async callback signature.
            seriesStartDate = date;
            StateHasChanged();
            return Task.CompletedTask;
        }

        private Task OnSeriesEndDateChanged(DateTime date)
        {
            seriesEndDate = date;
            StateHasChanged();
            return Task.CompletedTask;
        }

        private Task OnSeriesDatesChanged(HashSet<DateTime> dates)
        {
            seriesDates = dates;
            StateHasChanged();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each shortcut passes a fixed tab key to SwitchTab.
        /// </summary>
        private async Task SwitchToSeries() => await SwitchTab("series");
        private async Task SwitchToMain() => await SwitchTab("main");
        private async Task SwitchToLog() => await SwitchTab("log");
        private async Task SwitchToContact() => await SwitchTab("contact");

        /// <summary>
        /// The comparison is exact and case-sensitive against the stored tab key.
        /// </summary>
        private bool IsActive(string tab) => _activeTab == tab;

        private async Task OpenHelpModal()
        {
            // Content is cleared and the loading flag shown before the fetch, so the previous
            // article is not displayed while the new one loads.
            helpContent = null;
            isLoadingHelpContent = true;
            StateHasChanged();
            helpContent = await HelpService.GetArticleContentAsync("belegungsplan/reservierung-dialog.md");
            isLoadingHelpContent = false;
            // The modal is shown only after the content has arrived, and only if its reference
            // exists.
            if (helpModal != null)
                await helpModal.Show();
        }
        #endregion
    }
}
