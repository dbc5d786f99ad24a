/*
 * Drives a modal dialog that confirms, rejects or reminds for one reservation and lets the user
 * pick the notification channels (email, SMS), optionally with edited texts. A caller awaits Show,
 * which works out which channels are possible from the contact and admin settings, preselects
 * channels, resets the editing state and then awaits the ModalBase until it returns. The body is
 * built by hand with RenderTreeBuilder. Ticking the edit checkbox loads the notification text for
 * the current action, fills the Quill email editor and the SMS textarea with previews from the
 * API, and sets up template context menus; the SMS menu calls back from JavaScript. When the modal
 * yields true, Show packs the chosen channels and any custom or function-sheet-extended email HTML
 * into a ReqConfirmation; otherwise it returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;
using Microsoft.JSInterop;

namespace ValreFen.Components.Modals
{
    /// <summary>
    /// Implements IDisposable only to release the DotNetObjectReference handed to JavaScript for
    /// the SMS template menu.
    /// </summary>
    public class ConfirmReservationModal : ComponentBase, IDisposable
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        /// <summary>
        /// Created lazily the first time the SMS context menu is set up, then reused for later
        /// loads. Dispose releases it.
        /// </summary>
        private DotNetObjectReference<ConfirmReservationModal> _dotNetRef;
        /// <summary>
        /// Captured from the rendered ModalBase. Show, the Cancel button and SendConfirmation all
        /// call through it, so Show only works once the component has rendered at least once.
        /// </summary>
        private ModalBase<bool> MBase;
        /// <summary>
        /// Captured only while the edit section is shown with email available. Otherwise it stays
        /// null (or keeps the last instance), so every use checks it first.
        /// </summary>
        private QuillEditorComponent emailQuillRef;
        
        // Templates for Quill dropdowns
        private List<ResNotificationTemplate> NotificationTemplates = new();
        /// <summary>
        /// Both option lists are rebuilt in LoadTemplatesAsync from NotificationTemplates. The
        /// email list feeds the Quill context menu and the SMS list goes to the JavaScript textarea
        /// menu.
        /// </summary>
        private List<QuillEditorComponent.TemplateOption> EmailTemplateOptions = new();
        private List<QuillEditorComponent.TemplateOption> SmsTemplateOptions = new();
        
        /// <summary>
        /// Starts as an empty reservation with an empty contact, so the first render before Show
        /// can read NumPeople and contact fields without a null reference.
        /// </summary>
        private ResReservation Reservation { get; set; } = new ResReservation
        {
            Contact = new ResContact()
        };
        
        /// <summary>
        /// Confirm and IsReminder together pick the header, the send button label and the
        /// notification type used for template lookup. IsReminder takes precedence over Confirm
        /// everywhere.
        /// </summary>
        private bool Confirm;
        private bool IsReminder;
        
        /// <summary>
        /// Set once per Show. Email needs a non-empty contact email. SMS needs admin permission
        /// plus both mobile parts.
        /// </summary>
        private bool CanSendEmail;
        private bool CanSendSms;
        /// <summary>
        /// Nullable because TxCheckbox binds bool?. The code always compares with == true, so null
        /// counts as unchecked.
        /// </summary>
        private bool? WantsToSendEmail = false;
        private bool? WantsToSendSms = false;
        private bool? WantsToEditTexts = false; // Checkbox to show editors
        private bool? WantsToIncludeFunctionSheet = false; // Checkbox to include function in email
        /// <summary>
        /// True only while LoadTemplatesAsync is fetching. It switches the edit section to a
        /// spinner and disables the send button.
        /// </summary>
        private bool IsLoadingTemplates = false;
        
        // Editable content
        private string EmailSubject = "";
        private string EmailText = "";
        /// <summary>
        /// Holds the textarea contents, which are returned as custom SMS text only when editing is
        /// enabled.
        /// </summary>
        private string SmsText = "";
        
        // Function sheet content
        private string FunctionSheetHtml = "";
        /// <summary>
        /// HasFunctionSheet decides whether the include-function checkbox is offered.
        /// TemplatesLoaded keeps LoadTemplatesAsync from running again within one Show, and Show
        /// clears it on every call.
        /// </summary>
        private bool HasFunctionSheet = false;
        private bool TemplatesLoaded = false;

        private const string Styles = """
<style>
    .confirm-message-section {
        margin-top: 10px;
        animation: slideDown 0.2s ease-out;
    }
    
    @keyframes slideDown {
        from { opacity: 0; max-height: 0; }
        to { opacity: 1; max-height: 500px; }
    }
    
    .confirm-message-section .form-field {
        margin-bottom: 10px;
    }
    
    .confirm-message-section textarea {
        width: 100%;
        min-height: 150px;
        resize: vertical;
        border: 1px solid var(--gray-300);
        border-radius: var(--input-border-radius);
        padding: 5px;
        font-family: roboto;
        line-height: 1.4;
    }
    
    .confirm-message-section .quill-editor {
        min-height: 150px;
        background: white;
    }
    
    .loading-text {
        display: flex;
        align-items: center;
        gap: 10px;
        padding: 20px;
        color: var(--text-muted);
    }
    
    .edit-section-header {
        font-weight: 500;
        margin-bottom: 8px;
        color: var(--text-muted);
        font-size: 0.85em;
    }
</style>

""";

        /// <summary>
        /// Send is blocked only while the edit section is open and still loading templates, so a
        /// half-filled editor cannot be submitted. With editing off, sending is always possible.
        /// </summary>
        private bool IsSendDisabled => WantsToEditTexts == true && IsLoadingTemplates;

        // ==================== LAYOUT ====================

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The style block goes out as raw markup ahead of the modal. Sequence numbers are
            // fixed literals, as Blazor diffing requires, and stay distinct across body and
            // footer.
            builder.AddMarkupContent(0, Styles);
            builder.OpenComponent<ModalBase<bool>>(1);
            builder.AddComponentParameter(2, "Class", "modal--md");
            builder.AddAttribute(3, "Header", (RenderFragment)(header =>
                header.AddContent(4, IsReminder ? L["Confirm_SendReminder"] : Confirm ? L["Confirm_ConfirmReservation"] : L["Confirm_RejectReservation"])));
            builder.AddAttribute(5, "Body", (RenderFragment)BuildBody);
            builder.AddAttribute(90, "Footer", (RenderFragment)BuildFooter);
            // Reassigns MBase on every render, so it always points at the live ModalBase instance.
            builder.AddComponentReferenceCapture(106, value => MBase = (ModalBase<bool>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders the contact name, the party size and start time, the channel checkboxes, and,
        /// when editing is on, either a loading spinner or the editors for each available channel.
        /// </summary>
        private void BuildBody(RenderTreeBuilder body)
        {
            body.OpenElement(6, "h3");
            body.AddContent(7, Reservation.Contact?.Salutation);
            body.AddContent(8, " ");
            body.AddContent(9, Reservation.Contact?.LastName);
            body.AddContent(10, " ");
            body.AddContent(11, Reservation.Contact?.FirstName);
            body.CloseElement();

            body.OpenElement(13, "div");
            body.AddAttribute(14, "style", "margin-top: 10px; color: var(--text-muted); font-size: 0.9em;");
            body.AddContent(15, (object)Reservation.NumPeople);
            body.AddContent(16, " ");
            body.AddContent(17, L["Persons"]);
            body.AddMarkupContent(18, "  · ");
            body.AddContent(19, Reservation.StartTime);
            body.AddContent(20, " ");
            body.AddContent(21, L["Clock"]);
            body.CloseElement();

            body.OpenElement(23, "div");
            body.AddAttribute(24, "style", "display: flex; flex-direction: column; gap: 10px; margin-top: 20px;");

            // Each channel checkbox appears only if that channel is possible. It is locked when
            // the other channel is not possible, because the only available channel must stay
            // selected.
            if (CanSendEmail)
            {
                body.OpenComponent<TxCheckbox>(25);
                body.AddComponentParameter(26, "Value", WantsToSendEmail);
                // The handler can refuse an uncheck (see OnEmailCheckChanged), so the checkbox may
                // stay ticked after a click.
                body.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<bool?>(this, OnEmailCheckChanged));
                body.AddComponentParameter(28, "Disabled", !CanSendSms);
                body.AddComponentParameter(29, "Label", $"{L["Email"]} {L["Confirm_To"]} {Reservation.Contact?.Email}");
                body.AddComponentParameter(30, "Titel", CanSendSms ? L["Confirm_SendEmail"] : L["Confirm_SendEmailRequired"]);
                body.CloseComponent();
            }

            if (CanSendSms)
            {
                body.OpenComponent<TxCheckbox>(31);
                body.AddComponentParameter(32, "Value", WantsToSendSms);
                body.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<bool?>(this, OnSmsCheckChanged));
                body.AddComponentParameter(34, "Disabled", !CanSendEmail);
                body.AddComponentParameter(35, "Label", $"SMS {L["Confirm_To"]} {Reservation.Contact?.MobileAreaCode} {Reservation.Contact?.MobileNationalNumber}");
                body.AddComponentParameter(36, "Titel", CanSendEmail ? L["Confirm_SendSms"] : L["Confirm_SendSmsRequired"]);
                body.CloseComponent();
            }

            // The function-sheet option requires both a sheet passed to Show and an email address,
            // since the sheet is only ever appended to the email.
            if (HasFunctionSheet && CanSendEmail)
            {
                body.OpenComponent<TxCheckbox>(37);
                body.AddComponentParameter(38, "Value", WantsToIncludeFunctionSheet);
                body.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<bool?>(this, (bool? v) => WantsToIncludeFunctionSheet = v));
                body.AddComponentParameter(40, "Label", L["Confirm_IncludeFunction"]);
                body.AddComponentParameter(41, "Titel", L["Confirm_IncludeFunctionTooltip"]);
                body.CloseComponent();
            }

            // The edit toggle is hidden when neither channel is possible, which also keeps the
            // editors and the template load out of reach in that case.
            if (CanSendEmail || CanSendSms)
            {
                body.OpenElement(42, "div");
                body.AddAttribute(43, "style", "margin-top: 10px;");
                body.OpenComponent<TxCheckbox>(44);
                body.AddComponentParameter(45, "Value", WantsToEditTexts);
                body.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<bool?>(this, OnEditTextsChanged));
                body.AddComponentParameter(47, "Label", L["Confirm_EditTexts"]);
                body.AddComponentParameter(48, "Titel", L["Confirm_EditTextsTooltip"]);
                body.CloseComponent();
                body.CloseElement();
            }

            if (WantsToEditTexts == true)
            {
                body.OpenElement(49, "div");
                body.AddAttribute(50, "class", "confirm-message-section");

                // While templates load, the spinner replaces both editors. The Quill editor is
                // therefore not created until IsLoadingTemplates turns false.
                if (IsLoadingTemplates)
                {
                    body.OpenElement(51, "div");
                    body.AddAttribute(52, "class", "loading-text");
                    body.AddMarkupContent(53, "<span class=\"spinner small\"></span>");
                    body.OpenElement(54, "span");
                    body.AddContent(55, L["Confirm_LoadingTemplates"]);
                    body.CloseElement();
                    body.CloseElement();
                }
                else
                {
                    if (CanSendEmail)
                    {
                        body.OpenElement(56, "div");
                        body.AddAttribute(57, "class", "edit-section-header");
                        body.AddContent(58, L["Confirm_EmailMessage"]);
                        body.CloseElement();

                        body.OpenElement(60, "div");
                        body.AddAttribute(61, "class", "form-field");
                        body.OpenComponent<QuillEditorComponent>(62);
                        body.AddComponentParameter(63, "EditorId", "confirm-email-editor");
                        // InitialHtml is whatever EmailText holds at render time.
                        // LoadTemplatesAsync also pushes EmailText in explicitly once the editor
                        // has initialised.
                        body.AddComponentParameter(64, "InitialHtml", EmailText);
                        // Keeps EmailText in step with user edits. Show nevertheless reads the
                        // final email HTML from the editor itself through GetHtmlForEmailAsync.
                        body.AddComponentParameter(65, "OnContentChanged", EventCallback.Factory.Create<string>(this, (string html) => EmailText = html));
                        body.AddComponentParameter(66, "Minimal", false);
                        body.AddComponentParameter(67, "Style", "min-height: 150px;");
                        body.AddComponentParameter(68, "ContextMenuTemplates", EmailTemplateOptions);
                        // The editor reports the chosen template id and the cursor index as a
                        // tuple, which OnEmailTemplateInsert uses to place the preview text.
                        body.AddComponentParameter(69, "OnTemplateInsertRequested", EventCallback.Factory.Create<(int, int)>(this, OnEmailTemplateInsert));
                        body.AddComponentReferenceCapture(70, value => emailQuillRef = (QuillEditorComponent)value);
                        body.CloseComponent();
                        body.CloseElement();
                    }

                    if (CanSendSms)
                    {
                        body.OpenElement(71, "div");
                        body.AddAttribute(72, "class", "edit-section-header");
                        body.AddAttribute(73, "style", CanSendEmail ? "margin-top: 20px;" : "");
                        body.AddContent(74, L["Confirm_SmsMessage"]);
                        body.CloseElement();

                        body.OpenElement(76, "div");
                        body.AddAttribute(77, "class", "form-field");
                        body.OpenElement(78, "textarea");
                        // This id is the handle that LoadTemplatesAsync passes to
                        // QuillInterop.initTextareaContextMenu. Both must match for the SMS menu
                        // to attach.
                        body.AddAttribute(79, "id", "sms-textarea");
                        body.AddAttribute(80, "class", "form-control");
                        body.AddAttribute(81, "rows", "4");
                        // value plus an onchange binder plus SetUpdatesAttributeName is the
                        // hand-written form of @bind. SmsText updates on change rather than on
                        // each keystroke, so the character count below refreshes when the textarea
                        // loses focus.
                        body.AddAttribute(82, "value", BindConverter.FormatValue(SmsText));
                        body.AddAttribute(83, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => SmsText = value, SmsText));
                        body.SetUpdatesAttributeName("value");
                        body.CloseElement();
                        body.CloseElement();

                        body.OpenElement(85, "div");
                        body.AddAttribute(86, "style", "font-size: 0.8em; color: var(--text-muted); text-align: right;");
                        // Counts characters of SmsText, or 0 when it is null. Text inserted from a
                        // template is counted at once because StateHasChanged follows the insert.
                        body.AddContent(87, (object)(SmsText?.Length ?? 0));
                        body.AddContent(88, " ");
                        body.AddContent(89, L["Characters"]);
                        body.CloseElement();
                    }
                }

                body.CloseElement();
            }

            body.CloseElement();
        }

        private void BuildFooter(RenderTreeBuilder footer)
        {
            // An empty left block keeps the footer layout, with both buttons in the right-hand
            // block.
            footer.AddMarkupContent(91, "<div class=\"modal-footer-left\"></div>");
            footer.OpenElement(92, "div");
            footer.AddAttribute(93, "class", "modal-footer-right");

            footer.OpenElement(94, "button");
            footer.AddAttribute(95, "type", "button");
            footer.AddAttribute(96, "class", "btn");
            // Cancel closes the modal without SetResult(true), so Show does not build a
            // confirmation from it.
            footer.AddAttribute(97, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.Close()));
            footer.AddContent(98, L["Cancel"]);
            footer.CloseElement();

            footer.OpenElement(100, "button");
            footer.AddAttribute(101, "type", "button");
            footer.AddAttribute(102, "class", "btn btn-primary");
            footer.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendConfirmation));
            // Blazor drops the disabled attribute when the bound value is false, so the button is
            // only disabled while IsSendDisabled is true.
            footer.AddAttribute(104, "disabled", IsSendDisabled);
            // Button caption follows the same precedence as the header: Send for a reminder,
            // otherwise Confirm or Reject.
            footer.AddContent(105, IsReminder ? L["Send"] : Confirm ? L["Confirm"] : L["Reject"]);
            footer.CloseElement();

            footer.CloseElement();
        }

        /// <summary>
        /// Ignores an attempt to clear email while SMS is possible but not selected, so at least
        /// one channel stays chosen. If SMS is impossible, the checkbox is disabled and the handler
        /// is not needed for that case.
        /// </summary>
        private void OnEmailCheckChanged(bool? value)
        {
            // Example: CanSendSms true, SMS unticked, user unticks email → the return leaves
            // WantsToSendEmail true. With SMS ticked, the uncheck goes through.
            if (CanSendSms && value == false && WantsToSendSms != true)
                return;
            WantsToSendEmail = value;
        }

        /// <summary>
        /// Mirror of OnEmailCheckChanged: clearing SMS is refused while email is possible but not
        /// selected.
        /// </summary>
        private void OnSmsCheckChanged(bool? value)
        {
            if (CanSendEmail && value == false && WantsToSendEmail != true)
                return;
            WantsToSendSms = value;
        }

        /// <summary>
        /// Prepares all modal state for one reservation, awaits the dialog, and returns null unless
        /// the modal yields true. Only SendConfirmation sets that result.
        /// </summary>
        public async Task<ReqConfirmation> Show(ResReservation res, bool confirm, string functionSheetHtml = null, bool reminderOnly = false)
        {
            Confirm = confirm;
            IsReminder = reminderOnly;
            Reservation = res;
            // A contact without an email (or without a contact) disables the email channel for
            // this call.
            CanSendEmail = !String.IsNullOrEmpty(res.Contact?.Email);

            // Check if SMS is enabled in admin settings
            var adminSettings = await AppUtils.GetAdminSettingsAsync();
            // Missing admin settings count as SMS enabled; the mobile area code and national
            // number must still both be present.
            CanSendSms = (adminSettings?.EnableSmsNotifications ?? true) &&
                         !String.IsNullOrEmpty(res.Contact?.MobileAreaCode) &&
                         !String.IsNullOrEmpty(res.Contact?.MobileNationalNumber);
            
            // Preselect based on customer's notification preference
            var preference = res.NotificationPreference?.ToLowerInvariant() ?? "";
            // The preference is matched by substring after lower-casing. An empty or missing
            // preference selects email. Example: "Email,SMS" gives "email,sms", which wants both
            // channels.
            bool wantsEmail = String.IsNullOrEmpty(preference) || preference.Contains("email");
            bool wantsSms = preference.Contains("sms");
            
            // A preferred channel is only preselected if it is actually possible.
            WantsToSendEmail = CanSendEmail && wantsEmail;
            WantsToSendSms = CanSendSms && wantsSms;
            
            // Fallback: if nothing selected but both available, select what's possible
            if (WantsToSendEmail != true && WantsToSendSms != true)
            {
                // Fallback order is email first. Example: preference "sms" but no mobile number
                // gives no selection, so email is ticked if an address exists. If neither channel
                // is possible, both stay false.
                if (CanSendEmail) WantsToSendEmail = true;
                else if (CanSendSms) WantsToSendSms = true;
            }
            
            // Clears editing state from any earlier Show so that templates reload and stale texts
            // are not returned.
            WantsToEditTexts = false;
            WantsToIncludeFunctionSheet = false;
            TemplatesLoaded = false;
            EmailSubject = "";
            EmailText = "";
            SmsText = "";
            FunctionSheetHtml = functionSheetHtml ?? "";
            // HasFunctionSheet tests the argument, while FunctionSheetHtml keeps the same value
            // with null turned into "".
            HasFunctionSheet = !String.IsNullOrEmpty(functionSheetHtml);

            // Awaits until the modal completes. All checkbox and editor state is read after the
            // user acts, not at the moment Show was called.
            if (await MBase.Show())
            {
                string emailHtml = null;
                string smsText = null;

                if (WantsToEditTexts == true)
                {
                    // Get HTML content from Quill editor
                    if (WantsToSendEmail == true && emailQuillRef != null)
                    {
                        // The editor supplies its own email-ready HTML here. Without a captured
                        // editor, emailHtml stays null and the default text applies.
                        emailHtml = await emailQuillRef.GetHtmlForEmailAsync();
                    }
                    if (WantsToSendSms == true)
                    {
                        // SMS text is taken only when SMS is selected. An edited text for an
                        // unselected channel is dropped.
                        smsText = SmsText;
                    }
                }

                // Only use custom text if user wants to edit texts
                string customEmail = null;
                string customSms = null;
                
                if (WantsToEditTexts == true)
                {
                    // With editing off, both custom texts stay null, which leaves the default
                    // wording to whatever consumes ReqConfirmation.
                    customEmail = emailHtml;
                    customSms = smsText;
                }

                // Append function sheet to email if requested
                if (WantsToIncludeFunctionSheet == true && 
                    HasFunctionSheet && 
                    WantsToSendEmail == true && 
                    !String.IsNullOrEmpty(FunctionSheetHtml))
                {
                    // If no custom email text, fetch the default template first
                    if (customEmail == null)
                    {
                        // Reuses the loaded preview when templates were fetched but editing is off
                        // now; otherwise it fetches the default. That fetch can return null, and
                        // C# treats null as empty in the + below, so the email then holds only the
                        // function section.
                        customEmail = TemplatesLoaded ? EmailText : await LoadDefaultEmailTemplateAsync();
                    }
                    
                    // Example: customEmail "<p>Hi</p>" becomes
                    // "<p>Hi</p><br><br><hr><h3>Function</h3>" followed by the sheet HTML.
                    var functionSection = "<br><br><hr><h3>Function</h3>" + FunctionSheetHtml;
                    customEmail = customEmail + functionSection;
                }
                
                // Channel flags turn null into false. confirm carries the Confirm flag even for
                // reminders.
                return new ReqConfirmation(
                    confirm: Confirm,
                    sms: WantsToSendSms == true,
                    email: WantsToSendEmail == true,
                    smsText: customSms,
                    emailText: customEmail
                );
            }
            // Returned whenever the modal result is not true.
            return null;
        }

        // ==================== TEXT EDITING METHODS ====================

        private async Task OnEditTextsChanged(bool? value)
        {
            // Stored before loading so the edit section renders right away. The spinner appears
            // once LoadTemplatesAsync sets its flag.
            WantsToEditTexts = value;
            
            // Load templates when user first enables editing
            if (value == true && !TemplatesLoaded)
            {
                // Runs only on the first enable within a Show. Turning editing off and on again
                // keeps the texts already edited.
                await LoadTemplatesAsync();
            }
        }

        /// <summary>
        /// Loads the notification text for the current action and language, fills EmailText and
        /// SmsText with previews for this reservation, builds the template menus, then feeds the
        /// rendered editors. It does nothing without a reservation id.
        /// </summary>
        private async Task LoadTemplatesAsync()
        {
            if (Reservation?.Id == null) return;

            IsLoadingTemplates = true;
            // Rerenders so the spinner shows and send is disabled during the awaits below.
            StateHasChanged();

            try
            {
                var resApi = new ReservationsApi();
                // Notification type comes from the flags: a reminder gives 3, otherwise Confirm
                // gives 0 and reject gives 2. LoadDefaultEmailTemplateAsync uses the same mapping.
                int notificationType = IsReminder ? 3 : (Confirm ? 0 : 2);
                
                // Get language from reservation/contact
                int languageId = await GetLanguageIdFromReservation();

                // Load template for notification type
                var texts = await AppUtils.ApiCall(() => resApi.GetNotificationTextsAsync());
                // Prefers a text matching both type and language, then any text of that type. If
                // none exists, the previews stay empty and the editors open blank.
                var template = texts?
                    .FirstOrDefault(t => t.Type == notificationType && t.Language == languageId)
                    ?? texts?.FirstOrDefault(t => t.Type == notificationType);

                if (template != null)
                {
                    // Get preview with placeholders replaced - for both email and SMS
                    var (emailPreview, smsPreview) = await ValreFen.Components.Helper.NotificationPreviewHelper.GetPreviewTexts(
                        resApi, 
                        languageId, 
                        template.EmailText ?? "", 
                        template.SmsText ?? "", 
                        Reservation.Id.Value);

                    EmailSubject = template.EmailSubject ?? "";
                    
                    // Normalize HTML to email-safe format
                    EmailText = EmailHtmlNormalizer.ToEmailSafe(emailPreview ?? "");
                    
                    SmsText = smsPreview ?? "";
                }

                // Load all notification templates for dropdown menu
                try
                {
                    // The template list has its own try, so a failure here leaves only the menus
                    // empty and does not discard the previews loaded above.
                    var allTemplates = await AppUtils.ApiCall(() => resApi.GetNotificationTemplatesAsync());
                    // Options only include active templates that have at least one non-empty email
                    // (or SMS) text, ordered by Order. A missing id becomes 0, and a missing name
                    // falls back to the localized word plus the id.
                    NotificationTemplates = allTemplates ?? new List<ResNotificationTemplate>();
                    
                    // Build template options for Email dropdown (filter active templates with email text)
                    EmailTemplateOptions = NotificationTemplates?
                        .Where(t => t.Active == true && 
                                    t.TemplateTexts != null && 
                                    t.TemplateTexts.Any(tt => !string.IsNullOrEmpty(tt.EmailText)))
                        .OrderBy(t => t.Order)
                        .Select(t => new QuillEditorComponent.TemplateOption 
                        { 
                            Id = t.Id ?? 0, 
                            Name = t.TemplateName ?? ($"{L["Template"]} {t.Id}")
                        })
                        .ToList() ?? new List<QuillEditorComponent.TemplateOption>();
                    
                    // Build template options for SMS dropdown (filter active templates with SMS text)
                    SmsTemplateOptions = NotificationTemplates?
                        .Where(t => t.Active == true && 
                                    t.TemplateTexts != null && 
                                    t.TemplateTexts.Any(tt => !string.IsNullOrEmpty(tt.SmsText)))
                        .OrderBy(t => t.Order)
                        .Select(t => new QuillEditorComponent.TemplateOption 
                        { 
                            Id = t.Id ?? 0, 
                            Name = t.TemplateName ?? ($"{L["Template"]} {t.Id}")
                        })
                        .ToList() ?? new List<QuillEditorComponent.TemplateOption>();
                }
                catch (Exception) 
                {
                    NotificationTemplates = new List<ResNotificationTemplate>();
                    EmailTemplateOptions = new List<QuillEditorComponent.TemplateOption>();
                    SmsTemplateOptions = new List<QuillEditorComponent.TemplateOption>();
                }
                
                // TemplatesLoaded is set only on this success path. After an error it stays false,
                // so ticking edit again retries the load.
                TemplatesLoaded = true;
                IsLoadingTemplates = false;
                // This render creates the Quill editor and the textarea, since the spinner branch
                // is now skipped.
                StateHasChanged();

                // Wait for Quill to render, then set content and init context menu
                await Task.Delay(100);

                // Set Quill content via component (if email editor is shown)
                if (emailQuillRef != null)
                {
                    // Waits for the JavaScript editor to initialise before pushing content.
                    // Setting it earlier could leave the editor empty.
                    await emailQuillRef.WaitForInitAsync();
                    await emailQuillRef.SetContentAsync(EmailText);
                    
                    // Init context menu for templates
                    if (EmailTemplateOptions.Any())
                    {
                        await emailQuillRef.InitContextMenuAsync(EmailTemplateOptions);
                    }
                }

                // Initialize SMS textarea context menu
                if (CanSendSms && SmsTemplateOptions.Any())
                {
                    // ??= creates the reference only once per component, so repeated loads hand
                    // JavaScript the same object, which Dispose later releases.
                    _dotNetRef ??= DotNetObjectReference.Create(this);
                    // Options are projected to lower-case id and name properties for the
                    // JavaScript side.
                    var smsOptions = SmsTemplateOptions.Select(t => new { id = t.Id, name = t.Name }).ToArray();
                    await JS.InvokeVoidAsync("QuillInterop.initTextareaContextMenu", "sms-textarea", _dotNetRef, smsOptions);
                }
            }
            catch (Exception ex)
            {
                // Any failure shows a toast and clears the loading flag so the user can still
                // send, or untick and retick to retry.
                await AppUtils.ShowToast(L["Error"], L["Confirm_TemplateLoadError"] + ": " + ex.Message, AppUtils.ToastType.Info);
                IsLoadingTemplates = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Called when user selects a template from the context menu in Quill Email Editor.
        /// Inserts HTML at cursor.
        /// </summary>
        private async Task OnEmailTemplateInsert((int id, int index) args)
        {
            // Requires a reservation and a captured email editor. Without either, the request is
            // dropped silently.
            var (templateId, index) = args;
            if (Reservation?.Id == null || emailQuillRef == null) return;

            var template = NotificationTemplates?.FirstOrDefault(t => t.Id == templateId);
            int languageId = await GetLanguageIdFromReservation();
            
            // Picks the template text in the reservation's language, else the first text of that
            // template. An unknown id leaves both null and nothing is inserted.
            var templateText = template?.TemplateTexts?.FirstOrDefault(tt => tt.Language == languageId) 
                               ?? template?.TemplateTexts?.FirstOrDefault();
            
            if (templateText != null && !string.IsNullOrEmpty(templateText.EmailText))
            {
                try
                {
                    var resApi = new ReservationsApi();
                    // The API fills placeholders for this reservation. The email message type and
                    // Email = true select the email rendering.
                    var preview = await AppUtils.ApiCall(() => resApi.GetTextPreviewAsync(new ReqTextPreview
                    {
                        ReservationId = Reservation.Id,
                        MessageType = ReqTextPreview.MessageTypeEnum.Item0, // Email
                        Email = true,
                        Language = languageId,
                        Message = templateText.EmailText
                    }));
                    
                    if (!string.IsNullOrEmpty(preview?.Message))
                    {
                        // Inserts at the index the editor reported, not at the current selection,
                        // because the menu may have moved focus.
                        await emailQuillRef.InsertHtmlAtAsync(preview.Message, index);
                    }
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Error"], L["Confirm_TemplateInsertError"] + ": " + ex.Message, AppUtils.ToastType.Info);
                }
            }
        }

        /// <summary>
        /// Called from JavaScript when user selects a template in the SMS textarea context menu.
        /// </summary>
        [JSInvokable]
        public async Task OnSmsTemplateSelected(int templateId, int index)
        {
            // Same lookup as the email version, but it splices into SmsText instead of calling an
            // editor, then rerenders so the textarea shows the result.
            if (Reservation?.Id == null) return;

            var template = NotificationTemplates?.FirstOrDefault(t => t.Id == templateId);
            int languageId = await GetLanguageIdFromReservation();
            
            var templateText = template?.TemplateTexts?.FirstOrDefault(tt => tt.Language == languageId) 
                               ?? template?.TemplateTexts?.FirstOrDefault();
            
            if (templateText != null && !string.IsNullOrEmpty(templateText.SmsText))
            {
                try
                {
                    var resApi = new ReservationsApi();
                    var preview = await AppUtils.ApiCall(() => resApi.GetTextPreviewAsync(new ReqTextPreview
                    {
                        ReservationId = Reservation.Id,
                        MessageType = ReqTextPreview.MessageTypeEnum.Item1, // SMS
                        Email = false,
                        Language = languageId,
                        Message = templateText.SmsText
                    }));
                    
                    if (!string.IsNullOrEmpty(preview?.Message))
                    {
                        // The index is capped at the text length. Example: SmsText "Hello", index
                        // 9 → cap 5, so the preview is appended. With index 2 it goes between "He"
                        // and "llo". A null SmsText yields "" for both halves.
                        string before = SmsText?.Substring(0, Math.Min(index, SmsText?.Length ?? 0)) ?? "";
                        string after = SmsText?.Substring(Math.Min(index, SmsText?.Length ?? 0)) ?? "";
                        SmsText = before + preview.Message + after;
                        // Needed because this runs from a JavaScript call and not from a Blazor
                        // event, so no render would follow by itself.
                        StateHasChanged();
                    }
                }
                catch (Exception ex)
                {
                    await AppUtils.ShowToast(L["Error"], L["Confirm_TemplateInsertError"] + ": " + ex.Message, AppUtils.ToastType.Info);
                }
            }
        }

        /// <summary>
        /// Mirrors the template lookup of LoadTemplatesAsync but returns only the normalized email
        /// preview. Every failure, including a reservation without an id, is swallowed and ends in
        /// null.
        /// </summary>
        private async Task<string> LoadDefaultEmailTemplateAsync()
        {
            try
            {
                var resApi = new ReservationsApi();
                int notificationType = IsReminder ? 3 : (Confirm ? 0 : 2);
                int languageId = await GetLanguageIdFromReservation();

                var texts = await AppUtils.ApiCall(() => resApi.GetNotificationTextsAsync());
                var template = texts?
                    .FirstOrDefault(t => t.Type == notificationType && t.Language == languageId)
                    ?? texts?.FirstOrDefault(t => t.Type == notificationType);

                if (template != null)
                {
                    var (emailPreview, _) = await ValreFen.Components.Helper.NotificationPreviewHelper.GetPreviewTexts(
                        resApi, 
                        languageId, 
                        template.EmailText ?? "", 
                        template.SmsText ?? "", 
                        Reservation.Id.Value);

                    return ValreFen.Components.Helper.EmailHtmlNormalizer.ToEmailSafe(emailPreview ?? "");
                }
            }
            catch { }
            
            return null;
        }

        /// <summary>
        /// Resolves the contact's language in two steps: the salutation matched case-insensitively
        /// in the salutation list gives a language code, and that code matched case-insensitively
        /// against the languages gives an id.
        /// </summary>
        private async Task<int> GetLanguageIdFromReservation()
        {
            var salutation = Reservation?.Contact?.Salutation;
            
            if (!string.IsNullOrEmpty(salutation))
            {
                var salutations = await AppUtils.GetSalutationsAsync();
                var matchingSalutation = salutations?.FirstOrDefault(s => 
                    s.Salutation?.Equals(salutation, StringComparison.OrdinalIgnoreCase) == true);
                
                if (matchingSalutation?.LanguageCode != null)
                {
                    var languages = await AppUtils.GetLanguagesAsync();
                    var lang = languages?.FirstOrDefault(l => 
                        l.Language?.Equals(matchingSalutation.LanguageCode, StringComparison.OrdinalIgnoreCase) == true);
                    
                    // Any break in that chain (no salutation, no match, no code, no language, no
                    // id) falls through to the default below.
                    if (lang?.Id != null) return lang.Id.Value;
                }
            }
            
            var allLanguages = await AppUtils.GetLanguagesAsync();
            // The default is the first language's id, or 1 when the list is empty or unavailable.
            return allLanguages?.FirstOrDefault()?.Id ?? 1;
        }

        // ==================== SEND METHOD ====================

        private void SendConfirmation()
        {
            // Completes the pending MBase.Show() with true, which is the only path on which Show
            // builds a ReqConfirmation.
            MBase.SetResult(true);
        }

        public void Dispose()
        {
            // Null-conditional because the reference exists only if an SMS template menu was ever
            // set up.
            _dotNetRef?.Dispose();
        }
    }
}
