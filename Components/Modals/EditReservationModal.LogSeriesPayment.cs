/*
 * Adds three actions to the reservation edit modal: loading the reservation's change log, removing
 * one occurrence from a recurring series, and opening the reservation's payment. Each action
 * returns early unless the modal's Reservation has an Id, and each reports failures through a
 * toast instead of throwing. Removal reloads seriesReservations after the server call and rebuilds
 * seriesDates and the series start and end dates from them.
 */
using Blazored.LocalStorage;
using Markdig;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using QRCoder;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

public partial class EditReservationModal : ComponentBase
{
    public async Task LoadReservationLog()
    {
        // The lifted comparison is false for a null Reservation or a null Id, so both return here,
        // as does an Id of 0 or less.
        if (!(Reservation?.Id > 0)) return;

        // The flag is set and a render requested before the await, so the loading state shows
        // while the request runs; the finally block clears it on success and failure alike.
        isLoading = true;
        StateHasChanged();

        try
        {
            var api = new ReservationsApi();
            // A null result becomes an empty list, so the log is not left null after the call.
            ReservationLog = await AppUtils.ApiCall(() =>
                api.GetReservationLogAsync(Reservation.Id!.Value)) ?? [];
        }
        catch (Exception ex)
        {
            ReservationLog = [];
            await AppUtils.ShowToast("Log", $"Log konnte nicht geladen werden: {ex.Message}",
                AppUtils.ToastType.Info);
        }
        finally
        {
            isLoading = false;
            StateHasChanged();
        }
    }

    private async Task RemoveFromSeries(ResReservation res)
    {
        if (res.Id == null) return;

        var option = await AppUtils.TxDialogInternal.ShowYesNo(L["Res_RemoveFromSeriesTitle"],
            $"{L["Res_RemoveFromSeriesMessage"]} {FormatSeriesDate(res.Date)}?",
            L["Res_YesRemove"], L["Cancel"], "");

        // Any answer other than yes leaves the reservation untouched.
        if (option != TxDialog.Option.YES) return;

        try
        {
            // Servers that pass this ApiSupports check get a decline request; others get a cancel
            // call.
            if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6))
            {
                var api = new ReservationsApi();
                await api.DeclineReservationAsync(new ReqDecline { DoNotCreateSeries = false },
                    res.Id!.Value);
            }
            else
            {
                var api = new ReservationsApi();
                await api.CancelReservationAsync(res.Id!.Value, null, null, null, false);
            }

            var resDate = AppUtils.ParseTxDate(res.Date);
            // Only the cached reservations for the removed occurrence's date are invalidated, and
            // an unparsable date skips this step.
            if (resDate != null) ReservationService.InvalidateReservationsCache(resDate);

            if (Reservation?.Id > 0)
            {
                await LoadSeries(Reservation.Id!.Value);
                seriesDates.Clear();
                foreach (var resSeries in seriesReservations)
                {
                    var d = AppUtils.ParseTxDate(resSeries.Date);
                    if (d != null) seriesDates.Add(d.Value);
                }

                // With no dates left, the previous start and end dates are kept.
                if (seriesDates.Count > 0)
                {
                    seriesStartDate = seriesDates.Min();
                    seriesEndDate = seriesDates.Max();
                }

                // For example, removing one reservation from a series of three leaves two, so the
                // series flag stays; once one or none remains, the flag is cleared.
                if (seriesReservations.Count <= 1)
                    Reservation.IsPartOfSeries = false;
            }

            await AppUtils.ShowToast(L["Res_Series"], L["Res_RemovedFromSeries"],
                AppUtils.ToastType.Info);
            StateHasChanged();
        }
        catch (Exception ex)
        {
            await AppUtils.ShowToast(L["Error"], $"{L["Res_RemoveError"]}: {ex.Message}",
                AppUtils.ToastType.Info);
        }
    }

    private async Task OpenPayment()
    {
        if (Reservation?.Id == null) return;

        // A failed login check ends the action without a toast.
        if (!await AppUtils.EnsureLoggedInAsync(null)) return;

        try
        {
            var paymentApi = new PaymentApi();
            var payment = await AppUtils.ApiCall(() =>
                paymentApi.GetReservationPaymentAsync(Reservation!.Id!.Value, true, false));

            // A null payment is not treated as an error: it shows an info toast instead of the
            // modal.
            if (payment != null)
                await paymentModal.Show(payment);
            else
                await AppUtils.ShowToast(L["Info"], L["Res_NoPaymentFound"],
                    AppUtils.ToastType.Info);
        }
        catch (Exception ex)
        {
            await AppUtils.ShowToast(L["Error"],
                $"{L["Res_PaymentLoadError"]}: {ex.Message}", AppUtils.ToastType.Info);
        }
    }
}
