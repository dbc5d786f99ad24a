/*
 * Code-behind for a modal that shows one payment and lets the user capture it, refund it or email
 * its invoice through PaymentApi. Show stores the payment and loads the employee list that
 * GetUserName reads, then returns whatever MBase.Show yields. Capture and refund call
 * MBase.SetResult(true) on success. Each action returns early when the payment has no reservation
 * id. It wraps its request in IsLoading.Begin so the loading state lasts for the whole call, and
 * reports the outcome with toasts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

public partial class PaymentModal
{
    #region Parameter

    /// <summary>
    /// Invoked by OnOpenReservation with the reservation id it receives.
    /// </summary>
    [Parameter]
    public EventCallback<int> OnOpenReservationRequested { get; set; }

    /// <summary>
    /// Raised only after a successful capture or refund, just before the modal result is set;
    /// sending an invoice never raises it.
    /// </summary>
    [Parameter]
    public EventCallback OnPaymentChanged { get; set; }

    #endregion

    #region Fields

    readonly PaymentApi api = new PaymentApi();
    /// <summary>
    /// Replaced on every Show. Until that load finishes it is empty, so GetUserName falls back to
    /// the generic label.
    /// </summary>
    List<ResEmployee> Employees = new();

    #endregion

    #region Inject

    [Inject]
    IJSRuntime JS { get; set; }

    [Inject]
    LocalizationService L { get; set; }

    [Inject]
    AppUtils AppUtils { get; set; }

    #endregion

    #region Variables

    ModalBase<bool> MBase;
    /// <summary>
    /// Created in OnInitialized with StateHasChanged as its callback, so starting or ending a load
    /// rerenders the component.
    /// </summary>
    LoadMonitor IsLoading;
    ResPayment CurrentPayment;

    #endregion

    protected override void OnInitialized()
        => IsLoading = new LoadMonitor(StateHasChanged);

    public async Task<bool> Show(ResPayment payment)
    {
        CurrentPayment = payment;
        // Awaited before the modal opens, so the names are available when the payment is first
        // rendered.
        Employees = await AppUtils.GetEmployeesAsync(false);
        return await MBase.Show();
    }

    async Task CapturePayment()
    {
        // The null-conditional covers both a missing payment and a payment without a reservation
        // id.
        if (CurrentPayment?.ReservationId == null)
            return;

        // Any answer other than YES, including closing the dialog, cancels the capture.
        TxDialog.Option result = await AppUtils.TxDialogInternal.ShowYesNo(
            L["Payments_CaptureTitle"],
            L["Payments_CaptureConfirm"],
            L["Payments_Capture"],
            L["Cancel"],
            "");

        if (result != TxDialog.Option.YES)
            return;

        using (IsLoading.Begin())
        {
            try
            {
                ResPaymentCapture res = await AppUtils.ApiCall(async () =>
                    await api.CapturePaymentAsync(CurrentPayment.ReservationId));

                // A null response ends the action with no toast and leaves the modal open.
                if (res != null)
                {
                    await AppUtils.ShowToast(
                        L["Success"],
                        $"{L["Amount"]} {res.CapturedAmount} {L["Payments_Captured"]}. {res.Message}",
                        AppUtils.ToastType.Info);

                    await OnPaymentChanged.InvokeAsync();
                    // Runs after the parent has been notified, so the caller of Show receives true
                    // only once that notification is done.
                    MBase.SetResult(true);
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }
    }

    async Task RefundPayment()
    {
        if (CurrentPayment?.ReservationId == null)
            return;

        TxDialog.Option result = await AppUtils.TxDialogInternal.ShowYesNo(
            L["Payments_RefundTitle"],
            L["Payments_RefundConfirm"],
            L["Payments_Refund"],
            L["Cancel"],
            "btn btn-warning");

        if (result != TxDialog.Option.YES)
            return;

        using (IsLoading.Begin())
        {
            try
            {
                Res? res = await AppUtils.ApiCall(async () =>
                    await api.RefundPaymentAsync(CurrentPayment.ReservationId));

                // Comparing with true treats a null Success as failure. The error toast uses the
                // server message when there is one and the localized fallback otherwise.
                if (res != null && res.Success == true)
                {
                    await AppUtils.ShowToast(
                        L["Success"],
                        L["Payments_RefundSuccess"],
                        AppUtils.ToastType.Info);

                    await OnPaymentChanged.InvokeAsync();
                    MBase.SetResult(true);
                }
                else
                {
                    await AppUtils.ShowToast(
                        L["Error"],
                        res?.ErrorMessage ?? L["Payments_RefundFailed"],
                        AppUtils.ToastType.Info);
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }
    }

    async Task SendInvoice()
    {
        if (CurrentPayment?.ReservationId == null)
            return;

        using (IsLoading.Begin())
        {
            try
            {
                // Unlike capture and refund, a successful send neither notifies the parent nor
                // sets a result, so the modal stays open.
                Res? res = await AppUtils.ApiCall(async () =>
                    await api.SendInvoicePaymentAsync(CurrentPayment.ReservationId));

                if (res != null && res.Success == true)
                {
                    await AppUtils.ShowToast(
                        L["Success"],
                        L["Payments_InvoiceSent"],
                        AppUtils.ToastType.Info);
                }
                else
                {
                    await AppUtils.ShowToast(
                        L["Error"],
                        res?.ErrorMessage ?? L["Payments_SendFailed"],
                        AppUtils.ToastType.Info);
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }
    }

    string GetUserName(int userId)
    {
        ResEmployee? employee = Employees.FirstOrDefault(e => e.Id == userId);
        // Trim drops the separating space when one part is empty; for example, Lastname "A" and
        // Firstname "" give "A".
        return employee != null
            ? $"{employee.Lastname} {employee.Firstname}".Trim()
            : $"User {userId}";
    }

    async Task OnOpenReservation(int reservationId)
    {
        await OnOpenReservationRequested.InvokeAsync(reservationId);
    }

    async Task CopyPaymentId()
    {
        // Null, empty or whitespace-only ids skip the copy entirely.
        if (string.IsNullOrWhiteSpace(CurrentPayment?.PaymentId))
            return;

        try
        {
            // Uses the browser Clipboard API through JS interop. Any failure, such as denied
            // permission, is swallowed below, so no toast appears.
            await JS.InvokeVoidAsync(
                "navigator.clipboard.writeText",
                CurrentPayment.PaymentId);

            await AppUtils.ShowToast(
                L["Success"],
                L["Widget_Copied"],
                AppUtils.ToastType.Info);
        }
        catch
        {
            // Silent fail for clipboard errors
        }
    }
}
