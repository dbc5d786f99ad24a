/*
 * Saves the reservation being edited once the form validates. HandleValidSubmit normalizes the
 * date, decides whether the booking belongs to a series, checks that a table was chosen, advances
 * the status if asked, and notes whether a major field changed. It then builds the list of dates
 * to save. Series dates come from the mode, pattern and range of SeriesPatternControl, which are
 * copied into the shared fields seriesPattern, seriesStartDate and seriesEndDate, then expanded
 * day by day, with days in dateTimesToIgnore dropped and a weekday filter applied. Each saving
 * path hands SaveData a set of date strings together with a series record or null. The method
 * returns false after a toast when a table is missing, a fetch fails, a series update fails or an
 * exception occurs.
 */
using Blazored.LocalStorage;
using Markdig;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using QRCoder;
using ValreFen.Components.Services;
using SelretorOs.Localization.Data;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

public partial class EditReservationModal : ComponentBase
{
    /// <summary>
    /// confirm_after_save moves the status one step forward before saving. The result tells the
    /// caller whether the save went through; every case that ends with a toast returns false.
    /// </summary>
    private async Task<bool> HandleValidSubmit(bool confirm_after_save)
    {
        #region create series

        try
        {
            // A date-only value (ten characters, no colon) gets T00:00:00 appended, so the parsing
            // and time-of-day logic below sees a full timestamp at midnight.
            if (!Reservation.Date.Contains(":") && Reservation.Date.Length == 10)
                Reservation.Date += "T00:00:00";

            var hasReservationsToday =
                ReservationService.HasReservationsForDate(AppUtils.ParseTxDate(Reservation.Date));
            // Any configured area counts. A null result from GetAreas makes hasAreas false.
            var hasAreas = AppUtils.TxSettings.GetAreas()?.Any() == true;

            var patterns = new List<int?>
            {
                ValreFen.Components.Controls.SeriesPatternControl.days_on_week,
                ValreFen.Components.Controls.SeriesPatternControl.days_on_month
            };

            // The yes/no question appears only when the date already has reservations, SeriesIsSet
            // returns false, neither week nor month mode is chosen, the booking is flagged as a
            // series and no areas exist. In every other case IsPartOfSeries is cleared, so the
            // series branch below needs this dialog without a NO answer. The exception is when
            // this block throws before assigning, which leaves the flag as it was.
            if (hasReservationsToday && await SeriesIsSet() == false &&
                !patterns.Contains(SeriesPatternControl?.toggle) && Reservation.IsPartOfSeries == true &&
                !hasAreas)
            {
                var option =
                    await AppUtils.TxDialogInternal.ShowYesNo(L["Confirmation"], L["Res_Series_Question"]);

                // Only an explicit NO clears the flag. Any other answer keeps the booking in the
                // series.
                if (option == TxDialog.Option.NO)
                    Reservation.IsPartOfSeries = false;
            }
            else
            {
                Reservation.IsPartOfSeries = false;
            }
        }
        catch (Exception)
        {
        }

        #endregion

        // Stops before anything is written when tables must be picked by hand, the table control
        // is present and not in add mode, and no table was parsed from its selection. The user
        // gets a hint toast instead.
        if (IsManualSelectionRequired && TableAreaControl != null && !TableAreaControl.IsAddMode &&
            TableAreaControl.ParsedSelectedTables.Count == 0)
        {
            await AppUtils.ShowToast(L["Hint"], L["Res_SelectTableHint"],
                AppUtils.ToastType.Info);
            return false;
        }

        try
        {
            // A blank Message is stored as null, but only when the note read by
            // HiddenFieldReservationService is empty too.
            if (string.IsNullOrEmpty(HiddenFieldReservationService.GetReservationNote(Reservation))
                && string.IsNullOrWhiteSpace(Reservation.Message))
                Reservation.Message = null;

            // The existing internal GUID is kept. A booking without one gets a fresh GUID, which
            // the series records below use as their Guid.
            var guid_internal = Reservation.GuidInternal ?? Guid.NewGuid().ToString();

            var changedMajor = false;
            // Each confirming save advances the status by exactly one step, Requested to Approved
            // or Approved to Confirmed. Any other status is left alone, and changedMajor stays
            // false here.
            if (confirm_after_save)
            {
                if (Reservation.Status == ResReservation.StatusEnum.Requested)
                {
                    Reservation.Status = ResReservation.StatusEnum.Approved;
                    changedMajor = true;
                }
                else if (Reservation.Status == ResReservation.StatusEnum.Approved)
                {
                    Reservation.Status = ResReservation.StatusEnum.Confirmed;
                    changedMajor = true;
                }
            }

            // Without a status step, a change counts as major when there is no original or when
            // seats, status, table or date differ. The date is compared as text: the parsed date
            // formatted yyyy-MM-ddTHH:mm:ss is compared ordinally against the original string. So
            // an original stored with milliseconds or a zone suffix counts as changed. An
            // unparsable date is compared raw, and a null original date counts as empty.
            if (!changedMajor)
            {
                var parsedDate = AppUtils.ParseTxDate(Reservation.Date);
                changedMajor = originalReservation == null ||
                               originalReservation.Seats != Reservation.Seats ||
                               originalReservation.Status != Reservation.Status ||
                               originalReservation.Table != Reservation.Table ||
                               !(originalReservation.Date ?? "")
                                   .Equals(parsedDate.HasValue
                                       ? parsedDate.Value.ToString("yyyy-MM-ddTHH:mm:ss")
                                       : Reservation.Date, StringComparison.Ordinal);
            }

            // Copies the series settings from SeriesPatternControl into the shared fields. In
            // month mode the pattern is monthPattern, and in week mode it is the weekday bitmask
            // days_week_selection. With neither mode, a series keeps its current seriesPattern and
            // takes only the range, while a single booking clears the pattern.
            if (SeriesPatternControl!.toggle == ValreFen.Components.Controls.SeriesPatternControl.days_on_month)
            {
                seriesPattern = SeriesPatternControl.monthPattern;
                seriesStartDate = SeriesPatternControl.seriesStartDate;
                seriesEndDate = SeriesPatternControl.seriesEndDate;
            }
            else if (SeriesPatternControl.toggle == ValreFen.Components.Controls.SeriesPatternControl.days_on_week)
            {
                seriesPattern = SeriesPatternControl.days_week_selection;
                seriesStartDate = SeriesPatternControl.seriesStartDate;
                seriesEndDate = SeriesPatternControl.seriesEndDate;
            }
            else
            {
                if (Reservation.IsPartOfSeries == true)
                {
                    seriesStartDate = SeriesPatternControl.seriesStartDate;
                    seriesEndDate = SeriesPatternControl.seriesEndDate;
                }
                else
                {
                    seriesPattern = null;
                }
            }

            // The edited date is the first entry, written as the generated dates are, so the set
            // below keeps its day once; it goes through the same weekday filter.
            var editedDate = AppUtils.ParseTxDate(Reservation.Date);
            var dates = new List<string>
            {
                editedDate.HasValue
                    ? $"{editedDate.Value:yyyy-MM-dd}T{editedDate.Value.TimeOfDay}.000Z"
                    : Reservation.Date ?? ""
            };

            // In the series branch, each date becomes its own new reservation, and all of them are
            // gathered in one ResReservationSeries record.
            if (Reservation.IsPartOfSeries == true)
            {
                var resSeries = new ResReservationSeries
                {
                    Guid = guid_internal,
                    Title = (Reservation.Title ?? "").Replace("[", "").Replace("]", "")
                };

                // Dates are generated only for a new booking (no Id) that has a series start;
                // otherwise only the edited date is saved. Both bounds and Reservation.Date must
                // parse, or .Value throws and the outer catch reports a save error.
                if (dates.Count == 1 && Reservation.Id == null && seriesStartDate != null)
                {
                    var loadedDate = AppUtils.ParseTxDate(Reservation.Date);
                    var start = AppUtils.ParseTxDate(seriesStartDate)!.Value.Date;
                    var end = AppUtils.ParseTxDate(seriesEndDate)!.Value.Date;
                    var timeOfDay = loadedDate!.Value.TimeOfDay;
                    // Walks every day from start to end inclusive at the edited time of day; a
                    // time of 19:30 makes each entry end in T19:30:00.000Z. A day is skipped when
                    // any entry of dateTimesToIgnore shares its first ten characters (the
                    // yyyy-MM-dd part), whatever that entry's time. Each ignored entry must be at
                    // least ten characters long, or the range operator throws.
                    var cur = start;
                    while (cur <= end)
                    {
                        var dateStr = $"{cur:yyyy-MM-dd}T{timeOfDay}.000Z";
                        if (dateTimesToIgnore.All(d => d[..10].CompareTo(dateStr[..10]) != 0))
                            dates.Add(dateStr);
                        cur = cur.AddDays(1);
                    }

                    // When the pattern equals CyclusWeekDays, only Monday to Friday are kept. Any
                    // other value is read as a bitmask: Saturday 4, Sunday 8, Monday 16, and so on
                    // up to Friday 256.
                    if (seriesPattern == (int)ValreFen.Components.Controls.SeriesPatternControl.CyclusWeekDays)
                    {
                        dates = dates.Where(d =>
                        {
                            var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                            return weekday != DayOfWeek.Saturday && weekday != DayOfWeek.Sunday;
                        }).ToList();
                    }
                    else
                    {
                        // For example, 80 is 16 + 64, so only Mondays and Wednesdays remain. A
                        // null seriesPattern makes each (seriesPattern & n) null, and null != 0 is
                        // true, so every day passes. A pattern with none of these bits removes
                        // every date, the edited one included.
                        dates = dates.Where(d =>
                        {
                            var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                            return (weekday == DayOfWeek.Saturday && (seriesPattern & 4) != 0) ||
                                   (weekday == DayOfWeek.Sunday && (seriesPattern & 8) != 0) ||
                                   (weekday == DayOfWeek.Monday && (seriesPattern & 16) != 0) ||
                                   (weekday == DayOfWeek.Tuesday && (seriesPattern & 32) != 0) ||
                                   (weekday == DayOfWeek.Wednesday && (seriesPattern & 64) != 0) ||
                                   (weekday == DayOfWeek.Thursday && (seriesPattern & 128) != 0) ||
                                   (weekday == DayOfWeek.Friday && (seriesPattern & 256) != 0);
                        }).ToList();
                    }
                }

                foreach (var date in dates)
                {
                    // Every copy gets Id null, so each is created as a new reservation. Each also
                    // gets an empty Email, the title without square brackets and IsPartOfSeries
                    // set to true. The other guest and booking fields are copied from the edited
                    // reservation.
                    var newReservation = new ResReservation
                    {
                        Id = null,
                        Date = date,
                        Email = "",
                        Title = (Reservation.Title ?? "").Replace("[", "").Replace("]", ""),
                        Table = Reservation.Table,
                        Seats = Reservation.Seats,
                        Name = Reservation.Name,
                        Status = Reservation.Status,
                        Duration = Reservation.Duration,
                        Area = Reservation.Area,
                        GuestArrival = Reservation.GuestArrival,
                        GuestMobile = Reservation.GuestMobile,
                        GuestFamilyName = Reservation.GuestFamilyName,
                        GuestGivenName = Reservation.GuestGivenName,
                        GuestMessage = Reservation.GuestMessage,
                        Message = Reservation.Message,
                        Notification = Reservation.Notification,
                        GuestLocale = Reservation.GuestLocale,
                        GuestSalutation = Reservation.GuestSalutation,
                        GuestPhone = Reservation.GuestPhone,
                        Cover = Reservation.Cover,
                        GuestLanguage = Reservation.GuestLanguage,
                        Offer = Reservation.Offer,
                        Color = Reservation.Color,
                        GuestColor = Reservation.GuestColor,
                        GuestIcon = Reservation.GuestIcon,
                        GuestIconColor = Reservation.GuestIconColor,
                        IsPartOfSeries = true,
                        GuestPaymentCompleted = Reservation.GuestPaymentCompleted,
                        SendReminder = Reservation.SendReminder
                    };

                    resSeries.reservations.Add(newReservation);

                    // A copy made from a booking without GuestArrival is marked NOT_ON_CHART in
                    // its Extras.
                    if (Reservation.GuestArrival == null)
                    {
                        newReservation.Extras ??= new List<string>();
                        newReservation.Extras.Add("NOT_ON_CHART");
                    }
                }

                // The series record stores the mode constants with their data. The weekday mask is
                // stored only in week mode (0 otherwise), while monthPattern is stored whatever
                // the mode.
                resSeries.days_on_week =
                    (int)ValreFen.Components.Controls.SeriesPatternControl.days_on_week;
                resSeries.days_on_week_mask =
                    SeriesPatternControl.toggle ==
                    ValreFen.Components.Controls.SeriesPatternControl.days_on_week
                        ? SeriesPatternControl.days_week_selection
                        : 0;

                resSeries.cycles_weekdays =
                    (int)ValreFen.Components.Controls.SeriesPatternControl.days_on_month;
                // In month mode the edited reservation itself is marked with the CyclusWeekDays
                // pattern.
                if (SeriesPatternControl.toggle ==
                    ValreFen.Components.Controls.SeriesPatternControl.days_on_month)
                    Reservation.SeriesPattern =
                        ValreFen.Components.Controls.SeriesPatternControl.CyclusWeekDays;

                resSeries.seriesStartDate = AppUtils.ParseTxDate(seriesStartDate);
                resSeries.seriesEndDate = AppUtils.ParseTxDate(seriesEndDate);
                resSeries.CyclusWeekDays = SeriesPatternControl.monthPattern;

                // The set drops dates whose strings are exactly equal.
                await SaveData(new HashSet<string>(dates), resSeries);
            }
            else
            {
                // A new booking has no stored copy to fetch. For a stored one, a null answer aborts
                // the save before anything is written.
                resNew = Reservation.Id == null
                    ? new ResReservation()
                    : await AppUtils.ApiCall(() => reservationApi.GetReservationAsync(Reservation.Id.Value));

                if (resNew == null)
                {
                    await AppUtils.ShowToast(L["Reservation"], L["Database_Error"],
                        AppUtils.ToastType.Info);
                    return false;
                }

                // When the stored copy has no linked guest contact but the form has a given or
                // family name, a contact record is built from the guest fields and stored before
                // the booking. Its note is GuestMessage, or Message when that is null.
                if ((resNew.Guest == null || resNew.Guest.Id == null) &&
                    (!string.IsNullOrEmpty(Reservation.GuestGivenName) ||
                     !string.IsNullOrEmpty(Reservation.GuestFamilyName)))
                {
                    var ttest = new ObveVik.Api.ContactsApi();
                    var contact = new ResContactStore
                    {
                        GivenName = Reservation.GuestGivenName,
                        GreetingName = Reservation.GuestGivenName,
                        FamilyName = Reservation.GuestFamilyName,
                        SalutationType = Reservation.GuestSalutation,
                        Language = Reservation.GuestLocale,
                        Notification = Reservation.Notification,
                        Email = Reservation.Email,
                        Mobile = Reservation.GuestMobile,
                        Note = Reservation.GuestMessage ?? Reservation.Message,
                        Phone = Reservation.GuestPhone,
                        ReservationId = null
                    };

                    ResContactChange? contactResult = null;
                    try
                    {
                        contactResult = await AppUtils.ApiCall(() => ttest.StoreContactAsync(contact));
                    }
                    catch
                    {
                        // ignore contact store errors
                    }
                }

                // A duration of zero or less is raised to 1, so 0 becomes 1 and 3 stays 3.
                Reservation.Duration = Reservation.Duration > 0 ? Reservation.Duration : 1;
                var seriesDates = new List<string>();

                // The mode is read again for the paths that are not series. With neither mode,
                // seriesPattern and the range keep the values they already had.
                if (SeriesPatternControl!.toggle ==
                    ValreFen.Components.Controls.SeriesPatternControl.days_on_month)
                {
                    seriesPattern = SeriesPatternControl.monthPattern;
                    seriesStartDate = SeriesPatternControl.seriesStartDate;
                    seriesEndDate = SeriesPatternControl.seriesEndDate;
                }
                else if (SeriesPatternControl.toggle ==
                         ValreFen.Components.Controls.SeriesPatternControl.days_on_week)
                {
                    seriesPattern = SeriesPatternControl.days_week_selection;
                    seriesStartDate = SeriesPatternControl.seriesStartDate;
                    seriesEndDate = SeriesPatternControl.seriesEndDate;
                }

                // There are three ways to save. A stored booking with series members rebuilds the
                // series; a stored booking without members saves its own date; a new booking
                // expands the range into single bookings.
                if (Reservation.Id != null && seriesReservations.Count > 0)
                {
                    try
                    {
                        seriesDates.Clear();

                        ResReservationSeries resSeriesUpdate;
                        // A series with one member whose start equals its end shrinks to a series
                        // covering just the edited date and stops counting as a series. A longer
                        // range keeps its start and end. Both variants store CyclusWeekDays in
                        // both day fields and zero month data.
                        if (seriesReservations.Count == 1)
                        {
                            if (AppUtils.ParseTxDate(seriesStartDate)!.Value ==
                                AppUtils.ParseTxDate(seriesEndDate)!.Value)
                            {
                                resSeriesUpdate = new ResReservationSeries
                                {
                                    Guid = guid_internal,
                                    Title = (Reservation.Title ?? "").Replace("[", "").Replace("]", ""),
                                    days_on_week =
                                        (int)ValreFen.Components.Controls.SeriesPatternControl
                                            .CyclusWeekDays,
                                    days_on_week_mask =
                                        (int)ValreFen.Components.Controls.SeriesPatternControl
                                            .CyclusWeekDays,
                                    cycles_weekdays = 0,
                                    CyclusWeekDays = 0,
                                    seriesStartDate = AppUtils.ParseTxDate(Reservation.Date),
                                    seriesEndDate = AppUtils.ParseTxDate(Reservation.Date)
                                };
                                Reservation.IsPartOfSeries = false;
                            }
                            else
                            {
                                resSeriesUpdate = new ResReservationSeries
                                {
                                    Guid = guid_internal,
                                    Title = (Reservation.Title ?? "").Replace("[", "").Replace("]", ""),
                                    days_on_week =
                                        (int)ValreFen.Components.Controls.SeriesPatternControl
                                            .CyclusWeekDays,
                                    days_on_week_mask =
                                        (int)ValreFen.Components.Controls.SeriesPatternControl
                                            .CyclusWeekDays,
                                    cycles_weekdays = 0,
                                    CyclusWeekDays = 0,
                                    seriesStartDate = AppUtils.ParseTxDate(seriesStartDate),
                                    seriesEndDate = AppUtils.ParseTxDate(seriesEndDate)
                                };
                            }

                            // The member on the original date is replaced by the edited date, and
                            // the other members keep theirs. resOriginal must be set here. Dates
                            // are compared as parsed values, so two string forms of the same
                            // instant still match.
                            foreach (var resSeries in seriesReservations)
                                if (AppUtils.ParseTxDate(resSeries.Date) == AppUtils.ParseTxDate(resOriginal!.Date))
                                    seriesDates.Add(Reservation.Date);
                                else
                                    seriesDates.Add(resSeries.Date);

                            // The range is then expanded and filtered as for a new series, and the
                            // weekday filter also applies to the carried-over member dates.
                            var ndate = AppUtils.ParseTxDate(Reservation.Date);
                            var start = AppUtils.ParseTxDate(seriesStartDate)!.Value.Date;
                            var end = AppUtils.ParseTxDate(seriesEndDate)!.Value.Date;
                            var timeOfDay = ndate!.Value.TimeOfDay;
                            var cur = start;
                            while (cur <= end)
                            {
                                var dateStr = $"{cur:yyyy-MM-dd}T{timeOfDay}.000Z";
                                if (dateTimesToIgnore.All(d => d[..10].CompareTo(dateStr[..10]) != 0))
                                    seriesDates.Add(dateStr);
                                cur = cur.AddDays(1);
                            }

                            if (seriesPattern ==
                                (int)ValreFen.Components.Controls.SeriesPatternControl.CyclusWeekDays)
                            {
                                seriesDates = seriesDates.Where(d =>
                                {
                                    var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                                    return weekday != DayOfWeek.Saturday && weekday != DayOfWeek.Sunday;
                                }).ToList();
                            }
                            else
                            {
                                seriesDates = seriesDates.Where(d =>
                                {
                                    var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                                    return (weekday == DayOfWeek.Saturday && (seriesPattern & 4) != 0) ||
                                           (weekday == DayOfWeek.Sunday && (seriesPattern & 8) != 0) ||
                                           (weekday == DayOfWeek.Monday && (seriesPattern & 16) != 0) ||
                                           (weekday == DayOfWeek.Tuesday && (seriesPattern & 32) != 0) ||
                                           (weekday == DayOfWeek.Wednesday && (seriesPattern & 64) != 0) ||
                                           (weekday == DayOfWeek.Thursday && (seriesPattern & 128) != 0) ||
                                           (weekday == DayOfWeek.Friday && (seriesPattern & 256) != 0);
                                }).ToList();
                            }
                        }
                        else
                        {
                            // With several members, the dates come only from the range and
                            // pattern, and the members' current dates are not carried over. The
                            // record gets the full mode data, as a new series does.
                            var reservationDate = AppUtils.ParseTxDate(Reservation.Date);
                            var start = AppUtils.ParseTxDate(seriesStartDate)!.Value.Date;
                            var end = AppUtils.ParseTxDate(seriesEndDate)!.Value.Date;
                            var timeOfDay = reservationDate!.Value.TimeOfDay;
                            var cur = start;
                            while (cur <= end)
                            {
                                var dateStr = $"{cur:yyyy-MM-dd}T{timeOfDay}.000Z";
                                if (dateTimesToIgnore.All(d => d[..10].CompareTo(dateStr[..10]) != 0))
                                    seriesDates.Add(dateStr);
                                cur = cur.AddDays(1);
                            }

                            if (seriesPattern ==
                                (int)ValreFen.Components.Controls.SeriesPatternControl.CyclusWeekDays)
                            {
                                seriesDates = seriesDates.Where(d =>
                                {
                                    var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                                    return weekday != DayOfWeek.Saturday && weekday != DayOfWeek.Sunday;
                                }).ToList();
                            }
                            else
                            {
                                seriesDates = seriesDates.Where(d =>
                                {
                                    var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                                    return (weekday == DayOfWeek.Saturday && (seriesPattern & 4) != 0) ||
                                           (weekday == DayOfWeek.Sunday && (seriesPattern & 8) != 0) ||
                                           (weekday == DayOfWeek.Monday && (seriesPattern & 16) != 0) ||
                                           (weekday == DayOfWeek.Tuesday && (seriesPattern & 32) != 0) ||
                                           (weekday == DayOfWeek.Wednesday && (seriesPattern & 64) != 0) ||
                                           (weekday == DayOfWeek.Thursday && (seriesPattern & 128) != 0) ||
                                           (weekday == DayOfWeek.Friday && (seriesPattern & 256) != 0);
                                }).ToList();
                            }

                            resSeriesUpdate = new ResReservationSeries
                            {
                                Guid = guid_internal,
                                Title = (Reservation.Title ?? "").Replace("[", "").Replace("]", ""),
                                days_on_week =
                                    (int)ValreFen.Components.Controls.SeriesPatternControl.days_on_week,
                                days_on_week_mask =
                                    SeriesPatternControl.toggle ==
                                    ValreFen.Components.Controls.SeriesPatternControl.days_on_week
                                        ? SeriesPatternControl.days_week_selection
                                        : 0,
                                cycles_weekdays =
                                    (int)ValreFen.Components.Controls.SeriesPatternControl.days_on_month,
                                CyclusWeekDays = SeriesPatternControl.monthPattern,
                                seriesStartDate = AppUtils.ParseTxDate(seriesStartDate),
                                seriesEndDate = AppUtils.ParseTxDate(seriesEndDate)
                            };
                        }

                        // A failure in the series update shows a toast and ends the save with false.
                        await SaveData(new HashSet<string>(seriesDates), resSeriesUpdate);
                        // The success hint appears only after SaveData returned without throwing.
                        await AppUtils.ShowToast(L["Info"], L["Res_SeriesHintUpdated"],
                            AppUtils.ToastType.Info);
                    }
                    catch (Exception ex)
                    {
                        await AppUtils.ShowToast(L["Error"], $"{L["Series"]}: {ex.Message}",
                            AppUtils.ToastType.Info);
                        return false;
                    }
                }
                else if (Reservation.Id != null && seriesReservations.Count == 0)
                {
                    // A stored booking outside a series saves its own date string unchanged, and
                    // only when it parses. Otherwise SaveData gets an empty set and a null series.
                    var ndate = AppUtils.ParseTxDate(Reservation.Date);
                    if (ndate != null) seriesDates.Add(Reservation.Date);
                    await SaveData(new HashSet<string>(seriesDates), null);
                }
                else
                {
                    // For a new single booking with both range bounds parsed, every day from start
                    // to end at the edited time is added, without the dateTimesToIgnore check the
                    // series paths use. If either bound is missing, the list stays empty. The same
                    // weekday filter follows, and a null pattern lets every day through.
                    seriesDates.Clear();
                    var ndate = AppUtils.ParseTxDate(Reservation.Date);
                    var start = AppUtils.ParseTxDate(seriesStartDate);
                    var end = AppUtils.ParseTxDate(seriesEndDate);

                    if (start != null && end != null)
                    {
                        var timeOfDay = ndate!.Value.TimeOfDay;
                        var cur = start.Value.Date;
                        while (cur <= end.Value.Date)
                        {
                            seriesDates.Add($"{cur:yyyy-MM-dd}T{timeOfDay}.000Z");
                            cur = cur.AddDays(1);
                        }
                    }

                    if (seriesPattern ==
                        (int)ValreFen.Components.Controls.SeriesPatternControl.CyclusWeekDays)
                    {
                        seriesDates = seriesDates.Where(d =>
                        {
                            var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                            return weekday != DayOfWeek.Saturday && weekday != DayOfWeek.Sunday;
                        }).ToList();
                    }
                    else
                    {
                        seriesDates = seriesDates.Where(d =>
                        {
                            var weekday = AppUtils.ParseTxDate(d)!.Value.DayOfWeek;
                            return (weekday == DayOfWeek.Saturday && (seriesPattern & 4) != 0) ||
                                   (weekday == DayOfWeek.Sunday && (seriesPattern & 8) != 0) ||
                                   (weekday == DayOfWeek.Monday && (seriesPattern & 16) != 0) ||
                                   (weekday == DayOfWeek.Tuesday && (seriesPattern & 32) != 0) ||
                                   (weekday == DayOfWeek.Wednesday && (seriesPattern & 64) != 0) ||
                                   (weekday == DayOfWeek.Thursday && (seriesPattern & 128) != 0) ||
                                   (weekday == DayOfWeek.Friday && (seriesPattern & 256) != 0);
                        }).ToList();
                    }

                    await SaveData(new HashSet<string>(seriesDates), null);
                }
            }

            // A non-empty Date is enough for success. Without one, success needs a title, a major
            // change and a positive duration; otherwise the user is told details are missing.
            if (!string.IsNullOrEmpty(Reservation.Date) |
                (!string.IsNullOrEmpty(Reservation.Title) && changedMajor &&
                 Reservation.Duration > 0))
                return true;

            await AppUtils.ShowToast(L["Reservation"], L["Details_missing"],
                AppUtils.ToastType.Info);
            return false;
        }
        catch (Exception ex)
        {
            // Any exception in the save ends here with its message in a toast and false as the
            // result. That includes a failed parse behind a null-forgiving .Value.
            await AppUtils.ShowToast(L["Error"], $"{L["Res_SaveError"]}: {ex.Message}",
                AppUtils.ToastType.Info);
            return false;
        }
    }
}
