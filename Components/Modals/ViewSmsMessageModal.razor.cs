/*
 * Shows one SMS message in a modal, lets the user delete it, and passes requests to open a linked
 * reservation or contact up to the parent. Show stores the given message and asks the server for
 * its delivery status if the message has an ID and no delivered time. It then awaits MBase.Show()
 * and returns that bool. Both server calls run inside an IsLoading.Begin() scope, and any
 * exception they throw is shown as a toast. The refresh writes its results into the message object
 * that the caller passed in.
 */
#nullable enable

using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Services;
using ValreFen.Utils;
using static ValreFen.Components.Modals.TxDialog;

namespace ValreFen.Components.Modals
{
    public partial class ViewSmsMessageModal
    {
        [Inject] LocalizationService L { get; set; } = null!;
        [Inject] AppUtils AppUtils { get; set; } = null!;

        [Parameter]
        public EventCallback<int> OnOpenReservationRequested { get; set; }

        [Parameter]
        public EventCallback<string> OnOpenContactRequested { get; set; }

        private readonly ObveVik.Api.MessagesApi api = new ObveVik.Api.MessagesApi();

        private ModalBase<bool> MBase = null!;
        private ObveVik.Model.ResSmsMessage? Msg;
        private LoadMonitor IsLoading = null!;

        protected override void OnInitialized()
        {
            // LoadMonitor is built here with StateHasChanged as its callback, so the Begin()
            // scopes in the later methods depend on initialization having run first.
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        public async Task<bool> Show(ObveVik.Model.ResSmsMessage msg)
        {
            Msg = msg;

            if (Msg?.MessageId is not null)
                await RefreshDeliverStatusAsync();

            return await MBase.Show();
        }

        private async Task RefreshDeliverStatusAsync()
        {
            // Once a delivered time is known, the status is not fetched again.
            if (Msg?.DeliveredTime is not null)
                return;

            using (IsLoading.Begin())
            {
                try
                {
                    var response = await AppUtils.ApiCall(() =>
                        api.GetSmsDeliverStatusAsync(Msg.MessageId!.Value));

                    // Msg is checked again after the await because Show can assign it a null
                    // message.
                    if (Msg is null || response is null)
                        return;

                    Msg.DeliverStatus = response.DeliverStatus;
                    Msg.DeliveredTime = response.DeliveredTime;
                    // ??= keeps any error message the message already has and only fills one in
                    // from the response when none exists.
                    Msg.ErrorMessage ??= response.ErrorMessage;

                    StateHasChanged();
                }
                catch (Exception ex)
                {
                    // The exception is caught here, so Show still opens the modal even when the
                    // status refresh fails.
                    await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
                }
            }
        }

        private async Task OnOpenReservation(int reservationId)
        {
            await OnOpenReservationRequested.InvokeAsync(reservationId);
        }

        private async Task OnOpenContact(string contactId)
        {
            await OnOpenContactRequested.InvokeAsync(contactId);
        }

        private async Task OnDelete()
        {
            if (Msg?.MessageId is null)
                return;

            var confirm = await AppUtils.TxDialogInternal.ShowYesNo(
                L["Messages_DeleteMessage"],
                L["Messages_DeleteFromOutbox"],
                L["Delete"],
                L["Cancel"],
                "btn btn-danger");

            if (confirm != Option.YES)
                return;

            using (IsLoading.Begin())
            {
                try
                {
                    var res = await AppUtils.ApiCall(() =>
                        api.DeleteMessageAsync(Msg.MessageId.Value));

                    // Success is compared with true, so a null Success is treated as a failure.
                    if (res is not null && res.Success == true)
                    {
                        await AppUtils.ShowToast(
                            L["Deleted"],
                            L["Messages_Deleted"],
                            AppUtils.ToastType.Info);

                        // Sets the modal's bool result to true, which marks a successful delete.
                        MBase.SetResult(true);
                    }
                    else
                    {
                        // The server's error message is used first, and the localized generic text
                        // is the fallback.
                        await AppUtils.ShowToast(
                            L["Error"],
                            res?.ErrorMessage ?? L["Messages_DeleteError"],
                            AppUtils.ToastType.Info);
                    }
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
                }
            }
        }
    }
}
