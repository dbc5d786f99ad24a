using ValreFen.Components.Helper;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Services;

/// <summary>
/// Service für Reservierungs-Aktionen (Check-In, Check-Out, Undo, etc.).
/// </summary>
public class ReservationActionService
{
    private readonly AppUtils _appUtils;
    private readonly ReservationService _reservationService;

    public ReservationActionService(AppUtils appUtils, ReservationService reservationService)
    {
        _appUtils = appUtils;
        _reservationService = reservationService;
    }

    /// <summary>
    /// Check-In ausführen (Hauptreservation)
    /// </summary>
    public Task<ActionResult> CheckInAsync(int reservationId)
    {
        // Every action goes through ExecuteChangeAsync, so failures and exceptions come back as an
        // unsuccessful ActionResult instead of being thrown.
        return ExecuteChangeAsync(async () =>
        {
            var api = new ReservationsApi();
            return await api.WalkinReservationAsync(reservationId, null);
        });
    }

    /// <summary>
    /// Check-In mit Wechselreservation
    /// </summary>
    public Task<ActionResult> CheckInAlternativeAsync(int? alternativeReservationId)
    {
        // A null ID is rejected locally without any API call, returning a failed result with a
        // fixed message.
        if (alternativeReservationId == null)
        {
            return Task.FromResult(new ActionResult(false, null, null, "No alternative reservation ID"));
        }

        return ExecuteChangeAsync(async () =>
        {
            var api = new ReservationsApi();
            return await api.WalkinReservationAsync(alternativeReservationId, null);
        });
    }

    /// <summary>
    /// Check-Out ausführen
    /// </summary>
    public Task<ActionResult> CheckOutAsync(int reservationId)
    {
        return ExecuteChangeAsync(async () =>
        {
            var api = new ReservationsApi();
            return await api.WalkoutReservationAsync(reservationId);
        });
    }

    /// <summary>
    /// Check-In rückgängig machen
    /// </summary>
    public Task<ActionResult> UndoCheckInAsync(int reservationId)
    {
        return ExecuteChangeAsync(async () =>
        {
            var api = new ReservationsApi();
            // Undo uses the same walk-in call as check-in, with the second argument "true" instead
            // of null.
            return await api.WalkinReservationAsync(reservationId, "true");
        });
    }

    /// <summary>
    /// Check-Out rückgängig machen
    /// </summary>
    public Task<ActionResult> UndoCheckOutAsync(int reservationId)
    {
        // Undoing a check-out issues exactly the same request as undoing a check-in.
        return UndoCheckInAsync(reservationId);
    }

    /// <summary>
    /// Führt eine API-Call aus und gibt das Ergebnis zurück
    /// </summary>
    private async Task<ActionResult> ExecuteChangeAsync(Func<Task<ResReservationChange>> apiCall)
    {
        try
        {
            // Success requires a non-null result whose Success is true; a null result yields a
            // failure with a null error message.
            var result = await _appUtils.ApiCall(apiCall);
            if (result?.Success == true)
            {
                if (result.Reservation != null)
                {
                    // Cache für das Datum invalidieren, damit Daten frisch geladen werden
                    var resDate = _appUtils.ParseTxDate(result.Reservation.Date);
                    // If the reservation date cannot be parsed, no cache is invalidated, but the
                    // call still counts as a success.
                    if (resDate != null)
                    {
                        _reservationService.InvalidateReservationsCache(resDate.Value);
                    }
                }

                return new ActionResult(true, null, result.Reservation, null);
            }
            return new ActionResult(false, null, null, result?.ErrorMessage);
        }
        catch (Exception ex)
        {
            return new ActionResult(false, null, null, ex.Message);
        }
    }

    /// <summary>
    /// Prüft ob Check-In möglich ist (Gast noch nicht angekommen)
    /// </summary>
    public bool CanCheckIn(ResReservation r)
    {
        // Guests who have arrived, are done or are no-shows cannot be checked in again.
        if (!r.StatusGuest.IsNotStartedOrLate()) return false;
        
        // Nur für Reservierungen mit Tischen
        if ((r.Tables?.Count ?? 0) == 0) return false;
        
        // Check-In nicht mehr als 1 Stunde vor der Reservierungszeit erlaubt
        var now = DateTime.Now;
        // If the date and start time do not parse, the one-hour window is skipped and check-in is
        // allowed. Example: start 19:00 permits check-in from 18:00 onward.
        if (DateTime.TryParse(r.Date + " " + r.StartTime, out var resStartTime))
        {
            if (now < resStartTime.AddHours(-1)) return false;
        }
        
        return true;
    }

    /// <summary>
    /// Prüft ob Check-In mit Wechselreservation möglich ist
    /// </summary>
    public bool CanCheckInAlternative(ResReservation r)
    {
        if (!r.StatusGuest.IsNotStartedOrLate()) return false;
        if ((r.TablesAlternative?.Count ?? 0) == 0) return false;
        
        var now = DateTime.Now;
        // Same one-hour rule as CanCheckIn, but only the alternative tables must exist.
        if (DateTime.TryParse(r.Date + " " + r.StartTime, out var resStartTime))
        {
            if (now < resStartTime.AddHours(-1)) return false;
        }
        
        return true;
    }

    /// <summary>
    /// Prüft ob Check-Out möglich ist
    /// </summary>
    public bool CanCheckOut(ResReservation r)
    {
        return r.StatusGuest.IsGuestStatus(GuestStatus.Arrived);
    }

    /// <summary>
    /// Prüft ob Undo Check-In möglich ist
    /// </summary>
    public bool CanUndoCheckIn(ResReservation r)
    {
        if (!r.StatusGuest.IsGuestStatus(GuestStatus.Arrived)) return false;
        
        var now = DateTime.Now;
        // Undo is allowed until the end time is reached; at exactly the end time it is refused. An
        // unparsable end time means no limit.
        if (DateTime.TryParse(r.Date + " " + r.EndTime, out var resEndTime))
        {
            if (now >= resEndTime) return false;
        }
        
        return true;
    }

    /// <summary>
    /// Prüft ob Undo Check-Out möglich ist
    /// </summary>
    public bool CanUndoCheckOut(ResReservation r)
    {
        if (!r.StatusGuest.IsGuestStatus(GuestStatus.Done)) return false;
        
        var now = DateTime.Now;
        if (DateTime.TryParse(r.Date + " " + r.EndTime, out var resEndTime))
        {
            if (now >= resEndTime) return false;
        }
        
        return true;
    }

    /// <summary>
    /// Prüft ob No-Show markiert werden kann
    /// </summary>
    public bool CanMarkNoShow(ResReservation r)
    {
        return r.StatusGuest.IsGuestStatus(GuestStatus.Late);
    }

    /// <summary>
    /// Prüft ob Swipe-Aktion für diese Reservierung verfügbar ist.
    /// </summary>
    public string? GetSwipeAction(ResReservation r)
    {
        // Check-in takes priority over check-out; the two cannot both apply, since they require
        // different guest states.
        if (CanCheckIn(r)) return "checkin";
        if (CanCheckOut(r)) return "checkout";
        return null;
    }

    /// <summary>
    /// Verschiebt Reservierung in Warteliste.
    /// </summary>
    public async Task<ActionResult> MoveToWaitingListAsync(ResReservation r)
    {
        try
        {
            // The reservation keeps its times, gets empty table lists, and the fifth flag is set;
            // an empty string stands in for missing times.
            var p = new ReservationService.MoveParams(r.StartTime ?? "", r.EndTime ?? "", new List<string>(), new List<string>(), true, false);
            var opts = new ReservationService.MoveOptions(false, false, null);
            var updated = await _reservationService.ApplyMoveAsync(r, p, opts);
            // The cache is updated in place here instead of being invalidated for the date.
            _reservationService.UpdateReservationInCache(updated);
            return new ActionResult(true, null, updated, null);
        }
        catch (Exception ex)
        {
            return new ActionResult(false, null, null, ex.Message);
        }
    }

    /// <summary>
    /// Annulation rückgängig machen: Type setzen + Tische zuweisen + speichern.
    /// </summary>
    public async Task<ActionResult> UndoCancellationAsync(ResReservation r, DateTime currentDate)
    {
        try
        {
            // With tables the reservation becomes a normal booking, without tables it goes to the
            // waiting list. The passed object is changed before the save, so it stays changed even
            // if the save fails.
            r.Type = ((r.Tables?.Count ?? 0) > 0 ? ReservationType.Reservation : ReservationType.WaitingList).ToApiString();
            var updated = await _reservationService.SaveReservationAsync(r, false, false);
            _reservationService.InvalidateReservationsCache(currentDate);
            return new ActionResult(true, null, updated, null);
        }
        catch (Exception ex)
        {
            return new ActionResult(false, null, null, ex.Message);
        }
    }

    /// <summary>
    /// Wechselbank als Haupttische setzen.
    /// </summary>
    public async Task<ActionResult> MakeAlternativeMainAsync(ResReservation r, DateTime currentDate)
    {
        try
        {
            // The list is copied before the alternative is cleared, so setting it as main later
            // does not depend on the cleared reference.
            var newMainTables = r.TablesAlternative?.ToList() ?? new List<ResTable>();
            r.TablesAlternative = null;
            // Two saves in this order: first the alternative is cleared, then the main tables are
            // replaced. If the second save fails, the first save has already taken effect.
            await _reservationService.SaveReservationAsync(r, false, false);
            r.Tables = newMainTables;
            var updated = await _reservationService.SaveReservationAsync(r, false, false);
            _reservationService.InvalidateReservationsCache(currentDate);
            return new ActionResult(true, null, updated, null);
        }
        catch (Exception ex)
        {
            return new ActionResult(false, null, null, ex.Message);
        }
    }

    /// <summary>
    /// Wechselbank entfernen.
    /// </summary>
    public async Task<ActionResult> RemoveAlternativeAsync(ResReservation r, DateTime currentDate)
    {
        try
        {
            r.TablesAlternative = null;
            var updated = await _reservationService.SaveReservationAsync(r, false, false);
            _reservationService.InvalidateReservationsCache(currentDate);
            return new ActionResult(true, null, updated, null);
        }
        catch (Exception ex)
        {
            return new ActionResult(false, null, null, ex.Message);
        }
    }

    /// <summary>
    /// Auto-Zuweisung von Tischen.
    /// </summary>
    public async Task<ActionResult> AutoAssignAsync(ResReservation r)
    {
        try
        {
            var result = await _reservationService.AutoAssignAsync(r, true);
            // A successful assignment that was not saved is reported as a failure.
            if (result.Success && result.Saved)
            {
                _reservationService.UpdateReservationInCache(r);
                // The success message lists the assigned main table names, separated by commas.
                var msg = string.Join(", ", result.Main.Select(t => t.Name));
                return new ActionResult(true, msg, r, null);
            }
            return new ActionResult(false, null, null, result.Error);
        }
        catch (Exception ex)
        {
            return new ActionResult(false, null, null, ex.Message);
        }
    }

    /// <summary>
    /// Result of a reservation change operation.
    /// </summary>
    public record ActionResult(bool Success, string? Message, ResReservation? Updated, string? ErrorMessage = null);
}
