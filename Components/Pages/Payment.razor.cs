/*
 * A Blazor page at /payments that lists payments within a date window, narrows them by search text
 * in memory, and opens modals for a payment or its reservation. The loading monitor is created in
 * OnInitialized, which Blazor runs before OnInitializedAsync. OnInitializedAsync then checks the
 * login, sets the default window and loads. Date changes query the API again, while search changes
 * only re-render, because FilteredPayments recomputes from paymentsList on every access.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using ValreFen.Components.Modals;
using ValreFen.Utils;
using ValreFen.Components.Services;
using ValreFen.Components.Helper;
using ObveVik.Model;
using ObveVik.Api;

namespace ValreFen.Components.Pages
{
    [Route("/payments")]
    public partial class Payment : ComponentBase
    {

        [Inject] LocalizationService L { get; set; }
        [Inject] AppUtils AppUtils { get; set; }
        [Inject] NavigationManager NavigationManager { get; set; }




        PaymentModal paymentModal;

        List<ResPayment> paymentsList = new List<ResPayment>();

        readonly PaymentApi api = new PaymentApi();

        private string SearchText = "";

        LoadMonitor IsLoading;

        DateTime? FromDate;
        DateTime? ToDate;

        /// <summary>Returns the filtered payment list based on the current search term.</summary>
        private List<ResPayment> FilteredPayments => ApplyFilter();

        EditReservationModal editReservationModal;

        protected override async Task OnInitializedAsync()
        {
            bool isLoggedIn = await AppUtils.EnsureLoggedInAsync();

            if (!isLoggedIn)
            {
                // When not logged in, the page returns before dates are set, so no load is
                // attempted.
                NavigationManager.NavigateTo("/reservations", forceLoad: false);
                return;
            }

            // The default window runs from one day back to 90 days ahead.
            FromDate = DateTime.Today.AddDays(-1);
            ToDate = DateTime.Today.AddDays(90);

            await LoadPayments();
        }

        protected override void OnInitialized()
        {
            // This must exist before LoadPayments calls Begin, which the Blazor call order
            // ensures.
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        /// <summary>Called by TxDateInput when the user picks a fromDate.</summary>
        private async Task OnFromDateChanged(DateTime date)
        {
            FromDate = date;
            // Keeps the range ordered: a from-date of the 5th with a to-date of the 3rd sets both
            // to the 5th.
            if (ToDate.HasValue && FromDate > ToDate)
            {
                ToDate = FromDate;
            }
            await LoadPayments();
        }

        private async Task OnToDateChanged(DateTime date)
        {
            ToDate = date;
            // Mirrors OnFromDateChanged: a to-date before the from-date pulls the from-date back
            // to match.
            if (FromDate.HasValue && ToDate < FromDate)
            {
                FromDate = ToDate;
            }
            await LoadPayments();
        }

        /// <summary>Called by TxSearchInput on every debounced text change.</summary>
        private void OnSearchChanged(string value)
        {
            SearchText = value;
            // No API call here, because filtering happens on the next render.
            StateHasChanged();
        }

        private List<ResPayment> ApplyFilter()
        {
            if (paymentsList == null) return new List<ResPayment>();

            if (string.IsNullOrWhiteSpace(SearchText))
                return paymentsList;

            var search = SearchText.ToLower().Trim();
            // The search term is lowercased and trimmed, and so are the fields it is compared
            // with, so matching ignores case. ReservationId is matched as digits, so "12" matches
            // 112 and 1205.
            return paymentsList.Where(p =>
                p.ReservationId?.ToString().Contains(search) == true ||
                p.Reservation?.Contact?.LastName?.ToLower().Contains(search) == true ||
                p.Reservation?.Contact?.FirstName?.ToLower().Contains(search) == true ||
                p.PaymentId?.ToLower().Contains(search) == true ||
                p.PaymentStatus?.ToLower().Contains(search) == true
            ).ToList();
        }


        private async Task LoadPayments()
        {
              // The handle is disposed when the method returns, after the finally block.
              using var _ = IsLoading.Begin();

              try
                {
                    // An unset date is sent to the API as null.
                    string? fromDateStr = FromDate.HasValue ? AppUtils.FormatTxDate(FromDate.Value) : null;
                    string? toDateStr = ToDate.HasValue ? AppUtils.FormatTxDate(ToDate.Value) : null;

                    var payments = await AppUtils.ApiCall(async () =>
                        await api.GetPaymentsAsync(fromDateStr, toDateStr));

                    // A null result becomes an empty list, so the filter and sort still work.
                    paymentsList = payments ?? new List<ResPayment>();

                    // Sort by ReservationId descending: newest reservations first.
                    paymentsList = paymentsList
                        .OrderByDescending(p => p.ReservationId)
                        .ToList();
                }
                catch
                {
                    // On failure, paymentsList keeps its previous contents.
                    await AppUtils.ShowToast(L["Error"], L["Pay_LoadError"], AppUtils.ToastType.Info);
                }
                finally
                {
                    StateHasChanged();
                }
        }

        private async Task ViewPaymentClicked(ResPayment payment)
        {
            bool isLoggedIn = await AppUtils.EnsureLoggedInAsync();
            // Returns without opening the modal if the login check fails.
            if (!isLoggedIn) return;

            await paymentModal.Show(payment);
            await LoadPayments(); // Refresh payments after modal closes
        }

        private async Task HandleOpenReservation(int reservationId)
        {
            ReservationsApi reservationsApi = new ReservationsApi();
            // The reservation is fetched fresh by id, and the payment list is not reloaded
            // afterwards.
            ResReservation reservation = await AppUtils.ApiCall(async () => await reservationsApi.ReservationAsync(reservationId));
            await editReservationModal.Show(reservation);
        }
    }
}
