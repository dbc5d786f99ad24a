using System.Linq;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;
using ValreFen.Components.Helper;
using ObveVik.Api;
using ObveVik.Model;
using Newtonsoft.Json;

namespace ValreFen.Components.Modals;

/// <summary>
/// Code-behind class for <c>EditReservationModal.razor</c>.
/// </summary>
/// <remarks>
/// Handles creating and editing reservations including contact search/selection,
/// table availability, payment, series booking and function sheets.
/// </remarks>
public partial class EditReservationModal : ComponentBase
{
    private ModalBase<ResReservation> MBase = null!;
    private PaymentModal paymentModal = null!;
    private ViewSmsMessageModal smsModal = null!;
    private ViewEmailMessageModal emailModal = null!;

    private bool CreateWalkin = false;

    /// <summary>Gets or sets the ID of the reservation to edit. 0 = create new.</summary>
    [Parameter] public int ReservationId { get; set; }
    /// <summary>Gets the underlying modal base for external show/hide control.</summary>
    public ModalBase<ResReservation> GetModalBase() => MBase;

    /// <summary>
    /// The default area code used when creating a new reservation,
    /// or an empty string if none is configured.
    /// </summary>
    private string DefaultAreaCode => areaCodes?.DefaultAreaCode?.PhoneAreaCode ?? "";

    /// <summary>
    /// Whether payment-related features should be shown (from the admin settings).
    /// </summary>
    private bool ShowPaymentOption
        => adminSettings?.PaymentFunctionActive ?? false;

    /// <summary>
    /// Whether function_set / function_block features should be shown.
    /// </summary>
    private bool ShowFunctionOption
        => adminSettings?.FunctionFunctionActive??false;

    /// <summary>
    /// End times filtered to only those valid for the selected start time.
    /// </summary>
    private List<string> FilteredEndTimes
        => ReservationService.GetValidEndTimes(Reservation.StartTime, availableEndTimes);

    /// <summary>Whether the minus-date button should be disabled (date ≤ today).</summary>
    private bool IsMinusDateDisabled => ParsedDate <= DateTime.Today;

    /// <summary>Whether the minus-people button should be disabled (at minimum 1).</summary>
    private bool IsMinusPeopleDisabled => Reservation.NumPeople <= 1;

    /// <summary>Whether the minus-time button should be disabled (at earliest time slot).</summary>
    private bool IsMinusTimeDisabled => availableTimes.Count == 0 ||
        (DateTime.TryParse(Reservation.StartTime, out var currentTime) &&
         currentTime <= DateTime.Parse(availableTimes.First()));

    private DateOnly? newSeriesDate;
    private DateTime? seriesEndDate;

    private AdminSettings adminSettings;

    private ModalBase<bool> helpModal = null!;
    private string? helpContent;
    private bool isLoadingHelpContent = false;
    private bool isSaving = false;
    private bool isAutoAssigning = false;
    private ConfirmReservationModal confirmReservationModal = null!;
    private TableSelectionModal tableSelectionModal = null!;
    private HotelRoomSelectionModal hotelRoomSelectionModal = null!;
    private FunctionBlockEditorModal functionBlockEditorModal = null!;
    private Controls.FunctionSheetEditor? functionSheetEditor;

    private bool CanConfirmReservation
    {
        get
        {
            // Canceled reservations cannot be confirmed
            if (Reservation?.Type.IsCanceled() == true)
            {
                return false;
            }

            // A contact counts only with an email address, or with both a mobile area code and a
            // mobile national number.
            var hasContact = !string.IsNullOrEmpty(Reservation?.Contact?.Email) ||
                             (!string.IsNullOrEmpty(Reservation?.Contact?.MobileAreaCode) &&
                              !string.IsNullOrEmpty(Reservation?.Contact?.MobileNationalNumber));
            // A missing reservation or guest status does not block confirmation.
            var canEditStatus = Reservation?.StatusGuest.IsNotStartedOrLate() ?? true;
            // A walk-in can be confirmed only once contact details exist.
            var walkinOk = !CreateWalkin || hasContact;

            // Disabled during saving to prevent a second confirm while a save is running.
            return hasContact && canEditStatus && walkinOk && !isSaving;
        }
    }

    private async Task SaveAndConfirm() => await SaveReservation(confirm_after_save: true);

    private async Task OnSearchInput(ChangeEventArgs e)
    {
        contactSearchText = e.Value?.ToString() ?? "";
        await SearchContacts();
    }

    private async Task SearchContacts()
    {
        // Results are cleared when the search text is blank or when the API call fails. They are
        // kept only after a successful search.
        var clear = true;
        try
        {
            if (!string.IsNullOrWhiteSpace(contactSearchText))
            {
                searchResults = await AppUtils.ApiCall(async () => await new ContactsApi().SearchContactsAsync(contactSearchText));
                clear = false;
            }                        
        }
        catch (Exception ex)
        {
            // A failed search only shows a toast. The dialog stays usable.
            await AppUtils.ShowToast(L["Error"], $"{L["Res_ContactSearchError"]}: {ex.Message}", AppUtils.ToastType.Info);
        }
        if (clear)
        {
            searchResults = new();
        }
    }

    private void ResetContactSearch()
    {
        contactSearchText = "";
        searchResults = new();
        StateHasChanged();
    }

    private void SelectContact(ResContact contact)
    {
        Reservation.Contact = contact;
        Reservation.ContactId = contact.Id;
        CreateWalkin = false;
        // The baseline copy is reset to the chosen contact, so only edits made after selection
        // count as changes.
        OriginalContact = contact.Copy();
        ResetContactSearch();
    }

    private void ShowContactForm()
    {
        // Starts an empty contact whose baseline equals itself, so the prefilled values below
        // appear as changes.
        Reservation.Contact = new ResContact();
        OriginalContact = Reservation.Contact.Copy();
        CreateWalkin = false;
        // ??= fills in the area code only when it is null, not when it is an empty string.
        Reservation.Contact.MobileAreaCode ??= DefaultAreaCode;
        PrefillContactFromSearchText();
    }

    private async Task DeleteContactClicked()
    {
        var resDialogResult = await AppUtils.TxDialogInternal.ShowYesNo
       (
           L["Res_RemoveContactTitle"],
           L["Res_RemoveContactMessage"],
           L["Yes"],
           L["No"],
           "btn-danger");
        if (resDialogResult == TxDialog.Option.YES)
        {
            Reservation.Contact = new ResContact();
            // Clearing ContactId turns the reservation back into a walk-in.
            Reservation.ContactId = "";
            OriginalContact = Reservation.Contact.Copy();
            CreateWalkin = true;
        }
    }

    /// <summary>
    /// Fills the new contact from the current search text, if any.
    /// </summary>
    private void PrefillContactFromSearchText()
    {
        var searchText = (contactSearchText ?? "").Trim();
        if (string.IsNullOrWhiteSpace(searchText))
        {
            return;
        }
        ParseContactString(searchText, areaCodes, Reservation.Contact);
    }

    protected override async Task OnInitializedAsync()
    {
        adminSettings = await AppUtils.GetAdminSettingsAsync();
        await Task.CompletedTask;
    }

    /// <summary>
    /// Opens the modal for creating a new reservation or editing an existing one.
    /// Loads all required reference data (time slots, flags, area codes, salutations, rooms, hotel units) before rendering.
    /// </summary>
    /// <param name="res">The reservation to edit, or null to create a new one.</param>
    /// <returns>The saved reservation if the user confirmed, or null if cancelled.</returns>
    public async Task<ResReservation?> Show(ResReservation? res)
    {
        isLoading = true;
        ResetContactSearch();
        // All reference data is loaded before Reservation is built, because the defaults below
        // depend on area codes and time slots.
        availableTimes = await AppUtils.GetTimeSlotsAsync();
        availableEndTimes = await AppUtils.GetExtendedEndTimesAsync();
        flags = await AppUtils.GetFlagsAsync();
        areaCodes = await AppUtils.GetAreaCodesAsync();
        salutations = (await AppUtils.GetSalutationsAsync()) ?? new List<ResSalutation>();

        seriesStartDate = DateTime.Today;
        seriesEndDate = null;
        seriesDates.Clear();
        availableRooms = (await AppUtils.GetRoomsAsync()).Rooms;
        hotelUnits = await AppUtils.GetHotelUnitsAsync();

        await AppUtils.GetMandatoryFieldsAsync();

        // Edits are made on a copy, so the caller's object stays unchanged when the dialog is
        // cancelled.
        Reservation = res?.Copy() ?? new ResReservation
        {
            Contact = new ResContact(),
            Tables = new List<ResTable>(),
            TablesAlternative = new List<ResTable>(),
            Flags = new List<ResFlag>(),
            RoomPreference = new List<ResRoomInfo>(),
            HotelRoomIds = new List<string>()           
        };
        // Existing reservations may come back with null collections. Each one is normalised so the
        // markup and Save can iterate over them without null checks.
        Reservation.Contact ??= new ResContact();
        Reservation.Tables ??= new List<ResTable>();
        Reservation.TablesAlternative ??= new List<ResTable>();
        Reservation.Flags ??= new List<ResFlag>();
        Reservation.RoomPreference ??= new List<ResRoomInfo>();
        Reservation.HotelRoomIds ??= new List<string>();        

        if (string.IsNullOrWhiteSpace(Reservation.Date))
            Reservation.Date = AppUtils.FormatTxDate(DateTime.Now);
        if (string.IsNullOrWhiteSpace(Reservation.Contact.MobileAreaCode))
            Reservation.Contact.MobileAreaCode = DefaultAreaCode;

        var adminTimeSetting = await AppUtils.GetTimeDefaultsAsync();
        TimeOnly timeSlotInterval = AppUtils.ParseTxTime(adminTimeSetting?.StandardDuration) ?? new TimeOnly(2, 0);

        // Both times are computed when creating a new reservation, or when an existing one has
        // neither a start time nor an end time.
        if (res == null || (string.IsNullOrWhiteSpace(Reservation.StartTime) && string.IsNullOrWhiteSpace(Reservation.EndTime)))
        {
            var now = DateTime.Now;
            var showFrom = AppUtils.ParseTxTime(adminTimeSetting?.ShowFrom) ?? new TimeOnly(9, 0);
            var showTo = AppUtils.ParseTxTime(adminTimeSetting?.ShowTo) ?? new TimeOnly(20, 0);

            // Configured window edges are rounded to the nearest 15 minutes so they line up with
            // the quarter-hour slot grid.
            int timeslotStart = (int)Math.Round((showFrom.Hour * 60 + showFrom.Minute) / 15.0) * 15;
            int timeslotEnd = (int)Math.Round((showTo.Hour * 60 + showTo.Minute) / 15.0) * 15;
            // Rounds the current time up to the next quarter hour. For example, 10:07 gives 607 +
            // 14 = 621, and 621 / 15 * 15 = 615, which is 10:15. A time already on a quarter hour
            // stays where it is.
            int currentSlot = (now.Hour * 60 + now.Minute + 14) / 15 * 15;
            // Duration in minutes. The fallback of 02:00 gives 120.
            int durationMinutes = timeSlotInterval.Hour * 60 + timeSlotInterval.Minute;

            // The upper bound is the latest start that still lets the default duration end by
            // ShowTo. Math.Clamp throws when min > max, so Math.Max keeps the bound at or above
            // timeslotStart. For example, with 09:00–20:00 and 120 minutes, the range is
            // 540..1080, so a 21:00 "now" starts at 18:00.
            int slotStart = Math.Clamp(currentSlot, timeslotStart, Math.Max(timeslotStart, timeslotEnd - durationMinutes));
            // slotEnd can pass 24:00 only if the window and duration allow it. The TimeOnly
            // constructor throws for an hour of 24 or more.
            int slotEnd = slotStart + durationMinutes;

            Reservation.StartTime = AppUtils.FormatTxTime(new TimeOnly(slotStart / 60, slotStart % 60));
            Reservation.EndTime = AppUtils.FormatTxTime(new TimeOnly(slotEnd / 60, slotEnd % 60));

            // Lets the service move the end time onto a valid end slot after the computed start.
            ReservationService.EnsureEndAfterStart(Reservation, availableEndTimes);
        }
        else if (string.IsNullOrWhiteSpace(Reservation.StartTime) || string.IsNullOrWhiteSpace(Reservation.EndTime))
        {
            var now = DateTime.Now;
            var localTime = new TimeOnly(now.Hour, now.Minute);
            var localEndTime = localTime.AddHours(timeSlotInterval.Hour).AddMinutes(timeSlotInterval.Minute);
            Reservation.StartTime ??= localTime.ToString("HH:mm");
            Reservation.EndTime ??= localEndTime.ToString("HH:mm");
        }
        // Snapshots are taken after all defaults are applied, so the filled-in values count as the
        // baseline and not as user edits.
        OriginalReservation = Reservation.Copy();
        OriginalContact = Reservation.Contact.Copy();
        // A reservation without a contact ID opens as a walk-in.
        CreateWalkin = string.IsNullOrWhiteSpace(Reservation.ContactId);

        // Load series date list
        originalSeriesDates.Clear();
        // A series can only be loaded for a reservation that has already been saved and therefore
        // has an ID.
        if (Reservation.IsPartOfSeries == true && Reservation.Id != null)
        {
            await LoadSeries(Reservation.Id.Value);
            // The list is rebuilt from the loaded reservations. Dates that cannot be parsed are
            // dropped from both the working list and the original list.
            seriesDates.Clear();
            foreach (var sr in seriesReservations)
            {
                var srDate = AppUtils.ParseTxDate(sr.Date);
                if (srDate.HasValue)
                {
                    seriesDates.Add(srDate.Value);
                    originalSeriesDates.Add(srDate.Value);
                }
            }
            // The series range defaults to today with no end, and is widened to the loaded dates
            // only when at least one date exists.
            if (seriesDates.Count > 0)
            {
                seriesStartDate = seriesDates.Min();
                seriesEndDate = seriesDates.Max();
            }
        }

        // Not awaited, so the modal opens without waiting for the availability call. The result
        // arrives later through StateHasChanged.
        _ = UpdateReservationStateAsync();
        _activeTab = "main";
        isLoading = false;
        // Completes only when the modal closes. It returns the saved reservation or null.
        return await MBase.Show();
    }

    /// <summary>
    /// Fetches a reservation by ID from the API and opens it in edit mode.
    /// </summary>
    /// <param name="reservationId">The reservation ID to edit.</param>
    private async Task HandleOpenReservation(int reservationId)
    {

        // ApiCall's result is passed straight to Show, and a null reservation opens the create-new
        // form.
        var foundReservation = await AppUtils.ApiCall<ResReservation>(async () => await new ReservationsApi().ReservationAsync(reservationId));
        await Show(foundReservation);
    }

    /// <summary>
    /// Handles block deletion from within the block editor by removing the block
    /// from the function sheet.
    /// </summary>
    /// <param name="block">The block to delete.</param>
    private void HandleFunctionBlockDelete(ResFunctionBlock block)
    {
        // Ignored when the sheet editor has not been rendered.
        functionSheetEditor?.DeleteBlock(block);
    }

    /// <summary>
    /// Handles the print action from the FunctionBlockEditorModal.
    /// Delegates to the FunctionSheetEditor component.
    /// </summary>
    private async Task HandlePrintFunctionSheet()
    {
        if (functionSheetEditor != null)
        {
            await functionSheetEditor.PrintAsync();
        }
    }

    /// <summary>
    /// Handles an add-block request coming from the function block editor.
    /// Delegates to the FunctionSheetEditor component.
    /// </summary>
    private async Task HandleAddBlockType(string blockType)
    {
        if (functionSheetEditor != null)
        {
            await functionSheetEditor.AddBlockByType(blockType);
        }
    }

    /// <summary>
    /// Handles the send email action from the FunctionBlockEditorModal.
    /// Delegates to the FunctionSheetEditor component.
    /// </summary>
    private async Task HandleSendFunctionSheetEmail()
    {
        if (functionSheetEditor != null)
        {
            await functionSheetEditor.SendEmailAsync();
        }
    }

    /// <summary>
    /// Loads all reservations in the same series.
    /// </summary>
    private async Task LoadSeries(int reservationId)
    {        
        isLoading = true;        
        try
        {
            seriesReservations = await ReservationService.GetSeriesReservations(reservationId);
        }
        catch (Exception ex)
        {
            // On failure the series is treated as empty, and the toast reports the error.
            await AppUtils.ShowToast(L["Error"], $"{L["Res_SeriesLoadError"]}: {ex.Message}", AppUtils.ToastType.Info);
            seriesReservations = new();
        }
        finally
        {
            // The loading flag is cleared even after an error, so the dialog does not stay stuck
            // in its loading state.
            isLoading = false;
        }
    }

    /// <summary>
    /// Fetches table availability for the current date and time range and
    /// stores the IDs of the occupied tables.
    /// </summary>
    private async Task UpdateReservationStateAsync()
    {
        var availability = await ReservationService.GetTableAvailabilityAsync(
            Reservation.Date ?? DateTime.Today.ToString("yyyy-MM-dd"),
            Reservation.StartTime,
            Reservation.EndTime,
            Reservation.Id);
        // A null availability result is treated as no occupied tables.
        ConflictingTableIds = availability?.TableIdsOccupied ?? new List<string>();        
        StateHasChanged();
    }
}
