/*
 * Loads the admin settings when the component starts and saves them back when the button is
 * clicked, showing a toast with the outcome. A LoadMonitor created in OnInitialized holds the busy
 * state for the whole component. The render reads it as a bool to show a spinner and to disable
 * the save button. Both the load and the save run inside one of its Begin scopes. OnInitialized
 * must run before OnInitializedAsync so that the monitor exists when the load starts, and the
 * framework calls them in that order.
 */
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmBasicSettings : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        /// <summary>
        /// Created in OnInitialized with StateHasChanged as its argument and read as a bool while
        /// rendering, so it is null before that point.
        /// </summary>
        private LoadMonitor IsLoading;
        /// <summary>
        /// Null until the load succeeds. It stays null if the load throws, and SaveAdminSettings
        /// then does nothing.
        /// </summary>
        private AdminSettings? adminSettings;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "block c2 header");
            builder.OpenElement(4, "h2");
            builder.AddAttribute(5, "class", "s1");
            builder.AddContent(6, L["BasicSettings_Title"]);
            // The spinner sits inside the h2, after the title, and is shown only while the monitor
            // reports loading.
            if (IsLoading)
            {
                builder.AddMarkupContent(7, "<span class=\"spinner small\" role=\"status\"></span>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n        ");
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "class", "btn btn-primary c2");
            builder.AddAttribute(11, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SaveAdminSettings));
            // Blocks the button while the monitor reports loading, during the initial load as well
            // as during a save.
            builder.AddAttribute(12, "disabled", (bool)IsLoading);
            builder.AddContent(13, L["Save"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override void OnInitialized()
        {
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            using (IsLoading.Begin())
            {
                try
                {
                    // A failure is not rethrown. It leaves adminSettings null and is shown as a
                    // toast carrying the exception message.
                    adminSettings = await AppUtils.GetAdminSettingsAsync(true);
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Error_Loading"], ex.Message, AppUtils.ToastType.Info);
                }
            }
        }

        private async Task SaveAdminSettings()
        {
            // There is nothing to save when the load failed or has not finished yet.
            if (adminSettings == null) return;
            using (IsLoading.Begin())
            {
                try
                {
                    // The arguments are positional, so each must line up with the order of the
                    // ReqAdminSettings constructor parameters. The null slots are sent as null and
                    // are not read from adminSettings.
                    var request = new ReqAdminSettings(adminSettings.ShowCompanyInReservationBar, adminSettings.ShowHotelRoomNrInReservationBar, adminSettings.ShowAppProviderInReservationBar, adminSettings.ShowPaymentInReservationBar, adminSettings.ShowBirthdayInInputArea, null, adminSettings.ShowHotelRoomsInInputArea, adminSettings.ShowChildrenChairsInInputArea, null, null, null, null, adminSettings.ShowCompanyInInputArea, adminSettings.EnableIdOnReservationListPrint, adminSettings.ShowCreatedDateOnList, adminSettings.InterfaceToCashRegisterSystem, adminSettings.NotCancelAlternativeOnCheckin, adminSettings.PaymentFunctionActive, adminSettings.EnableDragDropAutoAssign, adminSettings.AutoReloadRoomsEveryMinute, adminSettings.PrintFreeTablesOnListPrint, null, null, null, null, null, null, null, null, null, adminSettings.EnableReminder, adminSettings.ReminderIntervallConfirmation, adminSettings.ReminderIntervallReservationDate, adminSettings.AppendIcsFileOnConfirmation, adminSettings.EnableFeedback, adminSettings.FeedbackOnlyViaEmail, adminSettings.FeedbackOnlyToCheckedinRes, adminSettings.FeedbackTimeGap, null, adminSettings.OnlineGastroId, adminSettings.OnlineServerName, adminSettings.TimeZone, adminSettings.SendAdditionalNotificationToGoogle, adminSettings.SendCancellationByDefault, adminSettings.AutomaticOnlineLockFromTime, adminSettings.AutoAssignReservations, adminSettings.AutoAssignStrictRoomRequest, null, null, adminSettings.IgnoreCommentsOnAutoConfirm, null, null, null, null);
                    await AppUtils.SaveAdminSettingsAsync(request);
                    // Reached only when the save call did not throw.
                    await AppUtils.ShowToast(L["Success"], L["Settings_Saved"], AppUtils.ToastType.Info);
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Error_Saving"], ex.Message, AppUtils.ToastType.Info);
                }
            }
        }
    }
}
