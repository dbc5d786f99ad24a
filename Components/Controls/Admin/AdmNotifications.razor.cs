/*
 * Shows an admin page with one block for each notification type that has texts, plus checkboxes
 * and number inputs that edit notification-related fields of one shared AdminSettings object.
 * LoadData fetches the settings, keeps a JSON snapshot of them and derives the list of types from
 * the notification texts. RenderTypeOptions binds each control to a settings property, and each
 * change runs OnSettingChanged. That method waits until edits pause and then calls AutoSave, which
 * compares the settings with the snapshot, sends only this page's fields and refreshes the
 * snapshot. The per-type edit button opens a captured modal and reloads everything if the modal
 * reports a change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;

using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ValreFen.Utils;

using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmNotifications : ComponentBase, IDisposable
    {
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        /// <summary>
        /// Created by each component instance itself, not taken from dependency injection.
        /// </summary>
        private readonly AdminApi api = new();

        /// <summary>
        /// Created in OnInitialized and used both as a condition while rendering and through
        /// Begin(), whose scope ends with each using block.
        /// </summary>
        private LoadMonitor IsLoading;

        private AdminSettings adminSettings;
        /// <summary>
        /// JSON of the settings as last loaded or sent; HasChanges compares against it.
        /// </summary>
        private string originalAdminSettingsJson = "";

        /// <summary>
        /// Holds distinct type numbers found in the loaded texts, so each block is rendered once
        /// per type.
        /// </summary>
        private HashSet<int> AvailableTextTypes = new();
        /// <summary>
        /// Filled by the component reference capture in the modal-root section, so it stays null
        /// until that content has rendered.
        /// </summary>
        private AdmEditNotificationModal editModal;

        /// <summary>
        /// Replaced on every settings change; cancelling the previous source ends its pending wait.
        /// </summary>
        private CancellationTokenSource _debounceTokenSource;
        private const int DebounceMs = 1500;
        private bool showSaveIndicator = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Fills the layout's "top-bar-right" section so the save icon appears outside this
            // page's own markup.
            builder.OpenComponent<SectionContent>(0);
            builder.AddComponentParameter(1, "SectionName", "top-bar-right");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(topBar =>
            {
                if (showSaveIndicator)
                {
                    topBar.AddMarkupContent(3, "<div class=\"save-indicator\" b-h9j4g5dtdt><div class=\"save-indicator-inner\" b-h9j4g5dtdt><i class=\"mdi mdi-content-save\" b-h9j4g5dtdt></i></div></div>");
                }
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "page-toolbar");
            builder.AddAttribute(7, "b-h9j4g5dtdt");
            builder.AddMarkupContent(8, "<div b-h9j4g5dtdt></div>");
            if (IsLoading)
            {
                builder.AddMarkupContent(9, "<span class=\"spinner small\" b-h9j4g5dtdt></span>");
            }
            builder.CloseElement();

            // Picks one of three states: a full-page spinner while the first load has no types
            // yet, an empty message once loaded with none, otherwise the form. On a reload the
            // types are already known, so only the toolbar spinner shows.
            if (IsLoading && AvailableTextTypes.Count == 0)
            {
                builder.AddMarkupContent(10, "<div class=\"page-loading\" b-h9j4g5dtdt><span class=\"spinner\" b-h9j4g5dtdt></span></div>");
            }
            else if (AvailableTextTypes.Count == 0)
            {
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "page-empty");
                builder.AddAttribute(13, "b-h9j4g5dtdt");
                builder.AddMarkupContent(14, "<i class=\"mdi mdi-text-box-outline\" b-h9j4g5dtdt></i>\r\n        ");
                builder.OpenElement(15, "p");
                builder.AddAttribute(16, "b-h9j4g5dtdt");
                builder.AddContent(17, L["Notifications_Empty"]);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "settings-form");
                builder.AddAttribute(20, "b-h9j4g5dtdt");
                // Sorted ascending so the block order does not depend on HashSet enumeration
                // order.
                foreach (int type in AvailableTextTypes.OrderBy(t => t))
                {
                    // Invoice, payment and payment-reminder blocks are hidden while the payment
                    // feature is off or the settings are not loaded.
                    if (!IsPaymentFeatureEnabled && IsInvoiceOrPaymentType(type))
                        continue;

                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "notification-type-block");
                    builder.AddAttribute(23, "b-h9j4g5dtdt");

                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "notification-type-header");
                    builder.AddAttribute(26, "b-h9j4g5dtdt");
                    builder.OpenElement(27, "h3");
                    builder.AddAttribute(28, "b-h9j4g5dtdt");
                    builder.AddContent(29, NotificationTypeHelper.GetNotificationDisplayName(type));
                    builder.CloseElement();
                    builder.AddMarkupContent(30, "\r\n                    ");
                    builder.OpenElement(31, "button");
                    builder.AddAttribute(32, "class", "btn btn-icon");
                    builder.AddAttribute(33, "title", L["Notifications_EditText"]);
                    // Each foreach iteration has its own type variable, so every button opens the
                    // modal for its own block.
                    builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenTextTemplateModal(type)));
                    builder.AddAttribute(35, "b-h9j4g5dtdt");
                    builder.AddMarkupContent(36, "<i class=\"mdi mdi-text-box-edit\" b-h9j4g5dtdt></i>");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.AddMarkupContent(37, "\r\n                ");
                    // The options fragment numbers its frames from zero on its own, separate from
                    // this builder's sequence numbers.
                    builder.AddContent(38, RenderTypeOptions(type));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            builder.OpenComponent<SectionContent>(39);
            builder.AddComponentParameter(40, "SectionName", "modal-root");
            builder.AddAttribute(41, "ChildContent", (RenderFragment)(modalRoot =>
            {
                modalRoot.OpenComponent<AdmEditNotificationModal>(42);
                modalRoot.AddComponentReferenceCapture(43, value => editModal = (AdmEditNotificationModal)value);
                modalRoot.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            // Runs before OnInitializedAsync, so IsLoading exists before LoadData opens a scope on
            // it.
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadData();
        }

        private async Task LoadData()
        {
            using (IsLoading.Begin())
            {
                adminSettings = await AppUtils.ApiCall(async () => await api.GetAdminSettingsAsync());
                // The snapshot is taken right after loading, so HasChanges stays false until a
                // control changes a value.
                originalAdminSettingsJson = System.Text.Json.JsonSerializer.Serialize(adminSettings);

                // The inner ?? covers the API returning null; the outer ?? covers ApiCall itself
                // yielding null, so texts is never null here.
                List<ResAdminNotificationText> texts = await AppUtils.ApiCall(async () => await api.GetAdminNotificationTextsAsync(null) ?? new List<ResAdminNotificationText>()) ?? new();
                // Texts without a Type are skipped, and repeated types collapse into one entry.
                AvailableTextTypes = texts.Where(t => t.Type.HasValue).Select(t => t.Type!.Value).ToHashSet();
            }
        }

        private void OnSettingChanged()
        {
            // Each change restarts the wait. For example, edits at 0 ms and 1000 ms cancel the
            // first delay, so the save runs about 2500 ms after the first edit.
            _debounceTokenSource?.Cancel();
            _debounceTokenSource = new CancellationTokenSource();
            var token = _debounceTokenSource.Token;

            // The delay runs off the render flow, and InvokeAsync moves AutoSave back onto the
            // component's dispatcher. Cancelling the token makes Task.Delay throw
            // TaskCanceledException, which is caught so a superseded wait ends quietly.
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(DebounceMs, token);
                    await InvokeAsync(AutoSave);
                }
                catch (TaskCanceledException) { }
            });
        }

        /// <summary>
        /// Compares with true, so settings that are not loaded count as the feature being off.
        /// </summary>
        private bool IsPaymentFeatureEnabled => adminSettings?.PaymentFunctionActive == true;

        private bool IsInvoiceOrPaymentType(int type)
        {
            return type == (int)NotificationTypeHelper.Type.Invoice || type == (int)NotificationTypeHelper.Type.Payment || type == (int)NotificationTypeHelper.Type.PaymentReminder;
        }

        private bool HasChanges
        {
            get
            {
                if (adminSettings == null) return false;
                // Serializes the whole object, so a difference in any property counts as a change,
                // including properties this page does not send.
                string current = System.Text.Json.JsonSerializer.Serialize(adminSettings);
                return current != originalAdminSettingsJson;
            }
        }

        private async Task AutoSave()
        {
            // Returns early when values were changed and then set back before the delay ended,
            // because the JSON matches the snapshot again.
            if (!HasChanges || adminSettings == null) return;

            using (IsLoading.Begin())
            {
                // Positional constructor: the argument order must match its parameters exactly, so
                // a missing or extra null would shift every later value. Only the notification
                // settings edited here are filled in; every other position gets null.
                ReqAdminSettings req = new(
                    null, null, null, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null, null, null, null,
                    null, null, null, null, null, null, null, null, null, null,
                    adminSettings.EnableReminder,
                    adminSettings.ReminderIntervallConfirmation,
                    adminSettings.ReminderIntervallReservationDate,
                    adminSettings.AppendIcsFileOnConfirmation,
                    adminSettings.EnableFeedback,
                    adminSettings.FeedbackOnlyViaEmail,
                    adminSettings.FeedbackOnlyToCheckedinRes,
                    adminSettings.FeedbackTimeGap,
                    null, null, null, null,
                    adminSettings.SendAdditionalNotificationToGoogle,
                    adminSettings.SendCancellationByDefault,
                    null, null, null, null, null, null, null,
                    adminSettings.ConfirmationOfReceiptOnlyMail,
                    adminSettings.EnableConfirmationOfReceipt,
                    null
                );

                // Serialized before the await, so edits made while the request runs are not
                // recorded as saved and still differ from the snapshot afterwards.
                string sentJson = System.Text.Json.JsonSerializer.Serialize(adminSettings);
                await AppUtils.ApiCall(async () => await api.UpdateAdminSettingsAsync(req));

                // The snapshot is updated once the call returns, whatever ApiCall returned.
                originalAdminSettingsJson = sentJson;

                // Awaited inside the loading scope, so the toolbar spinner stays on until the
                // 2.5-second indicator is hidden.
                await ShowSaveIndicatorAsync();
            }
        }

        private async Task ShowSaveIndicatorAsync()
        {
            // Renders the top-bar save icon, then removes it after 2500 ms.
            showSaveIndicator = true;
            StateHasChanged();
            await Task.Delay(2500);
            showSaveIndicator = false;
            StateHasChanged();
        }


        public void Dispose()
        {
            // Stops any pending wait, so the debounced save cannot also fire after disposal.
            _debounceTokenSource?.Cancel();
            _debounceTokenSource?.Dispose();

            // Edits still inside the debounce window are sent here instead.
            if (HasChanges)
                AutoSave();
        }

        private async Task OpenTextTemplateModal(int type)
        {
            // Loads the texts fresh each time, so the modal sees the current server state rather
            // than the list from LoadData.
            List<ResAdminNotificationText> allTexts = await AppUtils.ApiCall(async () => await api.GetAdminNotificationTextsAsync(null) ?? new List<ResAdminNotificationText>());
            List<ResAdminNotificationText> itemTexts = allTexts.Where(t => t.Type == type).ToList();

            // Show returns true when the modal changed texts; LoadData then reloads both the
            // settings and the set of types.
            bool changed = await editModal.Show(type, itemTexts);
            if (changed)
            {
                await LoadData();
            }
        }

        private RenderFragment RenderTypeOptions(int type) => (builder) =>
        {
            // Renders no options until the settings are loaded.
            if (adminSettings == null) return;
            // Passed by reference so each helper continues the numbering. For example, with
            // confirmation of receipt on, the Request block uses 0–3 for the first checkbox and
            // 4–7 for the second.
            int seq = 0;

            switch (type)
            {
                case (int)NotificationTypeHelper.Type.Confirmation:
                    RenderCheckbox(() => adminSettings.AppendIcsFileOnConfirmation, v => adminSettings.AppendIcsFileOnConfirmation = v, L["Notifications_AttachIcs"], ref builder, ref seq);
                    RenderCheckbox(() => adminSettings.SendAdditionalNotificationToGoogle, v => adminSettings.SendAdditionalNotificationToGoogle = v, L["Notifications_SendToGoogle"], ref builder, ref seq);
                    break;

                case (int)NotificationTypeHelper.Type.Request:
                    RenderCheckbox(() => adminSettings.EnableConfirmationOfReceipt, v => adminSettings.EnableConfirmationOfReceipt = v, L["Notifications_SendConfirmation"], ref builder, ref seq);
                    // Dependent options appear only while the parent flag is exactly true; null
                    // counts as off.
                    if (adminSettings.EnableConfirmationOfReceipt == true)
                    {
                        RenderCheckbox(() => adminSettings.ConfirmationOfReceiptOnlyMail, v => adminSettings.ConfirmationOfReceiptOnlyMail = v, L["Notifications_EmailOnly"], ref builder, ref seq);
                    }
                    break;

                case (int)NotificationTypeHelper.Type.Reminder:
                    RenderCheckbox(() => adminSettings.EnableReminder, v => adminSettings.EnableReminder = v, L["Notifications_EnableReminder"], ref builder, ref seq);
                    // The two reminder interval inputs exist only while reminders are enabled.
                    if (adminSettings.EnableReminder == true)
                    {
                        RenderInput(() => adminSettings.ReminderIntervallConfirmation, v => adminSettings.ReminderIntervallConfirmation = v, L["Notifications_ConfirmationHours"], ref builder, ref seq);
                        RenderInput(() => adminSettings.ReminderIntervallReservationDate, v => adminSettings.ReminderIntervallReservationDate = v, L["Notifications_ReservationDateHours"], ref builder, ref seq);
                    }
                    break;

                case (int)NotificationTypeHelper.Type.Cancellation:
                    RenderCheckbox(() => adminSettings.SendCancellationByDefault, v => adminSettings.SendCancellationByDefault = v, L["Notifications_DefaultCancellation"], ref builder, ref seq);
                    break;

                case (int)NotificationTypeHelper.Type.Feedback:
                    RenderCheckbox(() => adminSettings.EnableFeedback, v => adminSettings.EnableFeedback = v, L["Notifications_EnableFeedback"], ref builder, ref seq);
                    if (adminSettings.EnableFeedback == true)
                    {
                        RenderCheckbox(() => adminSettings.FeedbackOnlyViaEmail, v => adminSettings.FeedbackOnlyViaEmail = v, L["Notifications_FeedbackEmailOnly"], ref builder, ref seq);
                        RenderCheckbox(() => adminSettings.FeedbackOnlyToCheckedinRes, v => adminSettings.FeedbackOnlyToCheckedinRes = v, L["Notifications_FeedbackCheckinOnly"], ref builder, ref seq);
                        RenderInput(() => adminSettings.FeedbackTimeGap, v => adminSettings.FeedbackTimeGap = v, L["Notifications_FeedbackDelay"], ref builder, ref seq);
                    }
                    break;
            }
        };

        /// <summary>
        /// Uses four sequence numbers per call: component, value, change callback and label.
        /// </summary>
        private void RenderCheckbox(Func<bool?> get, Action<bool?> set, string label, ref RenderTreeBuilder builder, ref int seq)
        {
            builder.OpenComponent<TxCheckbox>(seq++);
            builder.AddAttribute(seq++, "Value", get());
            // Writes the new value into adminSettings first, then schedules the debounced save
            // that picks it up.
            builder.AddAttribute(seq++, "ValueChanged", EventCallback.Factory.Create<bool?>(this, v => { set(v); OnSettingChanged(); }));
            builder.AddAttribute(seq++, "Label", label);
            builder.CloseComponent();
        }

        private void RenderInput(Func<int?> get, Action<int?> set, string label, ref RenderTreeBuilder builder, ref int seq)
        {
            // Same pattern as RenderCheckbox for nullable integer settings such as hours and the
            // feedback delay.
            builder.OpenComponent<TxInput<int?>>(seq++);
            builder.AddAttribute(seq++, "Value", get());
            builder.AddAttribute(seq++, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => { set(v); OnSettingChanged(); }));
            builder.AddAttribute(seq++, "Label", label);
            builder.CloseComponent();
        }
    }
}
