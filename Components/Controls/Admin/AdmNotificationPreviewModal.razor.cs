/*
 * Displays a notification preview in a modal: ShowAsync stores the email HTML, the SMS text and
 * whether to show the SMS, then opens the modal, and CloseAsync closes it.
 */
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmNotificationPreviewModal : ComponentBase
    {
        private ModalBase<bool> MBase = null!;

        private string EmailHtml = "";
        private string SmsText = "";
        private bool ShowSms = true;

        [Inject] private LocalizationService L { get; set; } = null!;

        public async Task ShowAsync(string emailHtml, string smsText, bool showSms = true)
        {
            // Null inputs become empty strings, so the markup never receives null.
            EmailHtml = emailHtml ?? "";
            SmsText = smsText ?? "";
            ShowSms = showSms;

            await MBase.Show();
        }

        private async Task CloseAsync() => await MBase.Close();
    }
}
