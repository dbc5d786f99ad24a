/*
 * A Blazor modal for writing a message to a reservation's contact and sending it by email, by SMS
 * or both. ShowAsync takes the reservation, works out which channels the contact details and admin
 * settings allow, preselects channels from the notification preference, loads the active
 * notification templates and then shows the modal. Picking a template fills both texts with
 * server-rendered previews. The editor context menus insert a single rendered template at the
 * cursor; the SMS one reaches this class from JavaScript through a DotNetObjectReference. Send
 * mails the email text, sends the SMS through the reservation confirmation call, and sets the
 * modal result to true only if every chosen channel reports success.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public class SendMessageModal : ComponentBase, IDisposable
    {
        /// <summary>
        /// Emitted ahead of the modal on every render, so these rules apply to whatever markup the
        /// body renders inside the send-message-section and loading containers.
        /// </summary>
        private const string StyleMarkup =
            "<style>\r\n" +
            "    .send-message-section {\r\n" +
            "        margin-top: 10px;\r\n" +
            "    }\r\n\r\n" +
            "    .send-message-section .form-field {\r\n" +
            "        margin-bottom: 10px;\r\n" +
            "    }\r\n\r\n" +
            "    .send-message-section textarea {\r\n" +
            "        width: 100%;\r\n" +
            "        min-height: 120px;\r\n" +
            "        resize: vertical;\r\n" +
            "        border: 1px solid var(--gray-300);\r\n" +
            "        border-radius: var(--input-border-radius);\r\n" +
            "        padding: 5px;\r\n" +
            "        font-family: roboto;\r\n" +
            "        line-height: 1.4;\r\n" +
            "    }\r\n\r\n" +
            "    .send-message-section .quill-editor {\r\n" +
            "        min-height: 150px;\r\n" +
            "        background: white;\r\n" +
            "    }\r\n\r\n" +
            "    .loading-text {\r\n" +
            "        display: flex;\r\n" +
            "        align-items: center;\r\n" +
            "        gap: 10px;\r\n" +
            "        padding: 20px;\r\n" +
            "        color: var(--text-muted);\r\n" +
            "    }\r\n\r\n" +
            "    .edit-section-header {\r\n" +
            "        font-weight: 500;\r\n" +
            "        margin-bottom: 8px;\r\n" +
            "        color: var(--text-muted);\r\n" +
            "        font-size: 0.85em;\r\n" +
            "    }\r\n\r\n" +
            "    .template-select {\r\n" +
            "        margin-bottom: 15px;\r\n" +
            "    }\r\n" +
            "</style>\r\n\r\n";

        /// <summary>
        /// Created on the first SMS context-menu setup and reused after that, so JavaScript can
        /// call OnSmsTemplateInsert; it is released in Dispose.
        /// </summary>
        private DotNetObjectReference<SendMessageModal>? _dotNetRef;
        /// <summary>
        /// Set by the reference capture at the end of BuildRenderTree, so it is only usable after
        /// the first render; ShowAsync and the footer buttons depend on that.
        /// </summary>
        private ModalBase<bool> MBase { get; set; } = null!;

        [Inject] private IJSRuntime JS { get; set; } = null!;
        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; } = null!;

        /// <summary>
        /// Starts as a placeholder with an empty Contact so the header and summary can render
        /// before ShowAsync supplies the real reservation.
        /// </summary>
        private ResReservation Reservation { get; set; } = new ()
        {
            Contact = new()
        };

        /// <summary>
        /// Holds only active templates in Order sequence once loaded; the select, the template
        /// lookups and both option lists are built from it.
        /// </summary>
        private List<ResNotificationTemplate> NotificationTemplates = new();
        /// <summary>
        /// Only templates with at least one non-empty email text are listed, so the email context
        /// menu never offers a template with nothing to insert.
        /// </summary>
        private List<QuillEditorComponent.TemplateOption> EmailTemplateOptions = [];
        private List<QuillEditorComponent.TemplateOption> SmsTemplateOptions = [];
        private QuillEditorComponent? emailQuillRef;

        /// <summary>
        /// Nullable because TxCheckbox binds a bool?; all reads go through GetValueOrDefault or an
        /// explicit comparison with true, so null behaves like unchecked.
        /// </summary>
        private bool? WantsToSendEmail = false;
        private bool? WantsToSendSms = false;
        /// <summary>
        /// Set in ShowAsync from the contact data (and for SMS the admin setting); they decide
        /// which checkboxes and editors exist at all.
        /// </summary>
        private bool CanSendEmail;
        private bool CanSendSms;

        private string EmailText = "";
        private string SmsText = "";

        /// <summary>
        /// Example: email checked with text "Hi" and SMS unchecked gives false, so Send is enabled;
        /// checking SMS while SmsText is still empty turns it back to true.
        /// </summary>
        private bool IsSendDisabled =>
            IsLoadingTemplates ||
            (!WantsToSendEmail.GetValueOrDefault() && !WantsToSendSms.GetValueOrDefault()) ||
            (WantsToSendEmail.GetValueOrDefault() && string.IsNullOrWhiteSpace(EmailText)) ||
            (WantsToSendSms.GetValueOrDefault() && string.IsNullOrWhiteSpace(SmsText));

        private bool IsLoadingTemplates;
        /// <summary>
        /// Null means no template chosen; OnTemplateSelected returns without changing the texts in
        /// that case.
        /// </summary>
        private int? SelectedTemplateId;

        /// <summary>
        /// Sequence numbers are fixed per source position so the Blazor diff can match elements
        /// across renders; they must stay unique and unchanged when editing this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, StyleMarkup);
            builder.OpenComponent<ModalBase<bool>>(1);
            builder.AddComponentParameter(2, "Class", "modal--md");
            builder.AddAttribute(3, "Header", (RenderFragment)(header =>
            {
                header.AddContent(4, L["Message_SendMessage"]);
            }));
            builder.AddAttribute(5, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(6, "h3");
                body.AddContent(7, Reservation.Contact?.Salutation);
                body.AddContent(8, " ");
                body.AddContent(9, Reservation.Contact?.LastName);
                body.AddContent(10, " ");
                body.AddContent(11, Reservation.Contact?.FirstName);
                body.CloseElement();
                body.AddMarkupContent(12, "\r\n\r\n        ");

                body.OpenElement(13, "div");
                body.AddAttribute(14, "style", "margin-top: 10px; color: var(--text-muted); font-size: 0.9em;");
                body.AddContent(15, Reservation.NumPeople);
                body.AddContent(16, " ");
                body.AddContent(17, L["Persons"]);
                body.AddMarkupContent(18, " · ");
                body.AddContent(19, Reservation.StartTime);
                body.AddContent(20, " ");
                body.AddContent(21, L["Clock"]);
                body.CloseElement();
                body.AddMarkupContent(22, "\r\n\r\n        ");

                body.OpenElement(23, "div");
                body.AddAttribute(24, "style", "display: flex; flex-direction: column; gap: 10px; margin-top: 20px;");
                // Each checkbox is disabled when the other channel is unavailable, so a single
                // possible channel stays selected and cannot be unchecked; the tooltip then shows
                // the "required" text.
                if (CanSendEmail)
                {
                    body.OpenComponent<TxCheckbox>(25);
                    body.AddComponentParameter(26, "Value", WantsToSendEmail);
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
                body.CloseElement();
                body.AddMarkupContent(37, "\r\n\r\n        ");

                body.OpenElement(38, "div");
                body.AddAttribute(39, "class", "send-message-section");
                if (IsLoadingTemplates)
                {
                    body.OpenElement(40, "div");
                    body.AddAttribute(41, "class", "loading-text");
                    body.AddMarkupContent(42, "<span class=\"spinner small\"></span>\r\n                    ");
                    body.OpenElement(43, "span");
                    body.AddContent(44, L["Confirm_LoadingTemplates"]);
                    body.CloseElement();
                    body.CloseElement();
                }
                else
                {
                    // The template picker appears only after loading has finished and at least one
                    // active template exists.
                    if (NotificationTemplates.Any())
                    {
                        body.OpenElement(45, "div");
                        body.AddAttribute(46, "class", "template-select");
                        body.OpenComponent<TxSelect<int?>>(47);
                        body.AddComponentParameter(48, "Label", L["Message_SelectTemplate"]);
                        body.AddComponentParameter(49, "Value", SelectedTemplateId);
                        // Assigns first and then loads the previews, because OnTemplateSelected
                        // reads SelectedTemplateId.
                        body.AddComponentParameter(50, "ValueChanged", EventCallback.Factory.Create<int?>(this, async value =>
                        {
                            SelectedTemplateId = value;
                            await OnTemplateSelected();
                        }));
                        body.AddAttribute(51, "ChildContent", (RenderFragment)(options =>
                        {
                            options.OpenElement(52, "option");
                            // Entry for sending without a template; picking it does not clear
                            // texts already written.
                            options.AddAttribute(53, "value");
                            options.AddContent(54, L["Message_NoTemplate"]);
                            options.CloseElement();
                            foreach (var template in NotificationTemplates)
                            {
                                options.OpenElement(55, "option");
                                options.AddAttribute(56, "value", template.Id);
                                options.AddContent(57, template.TemplateName);
                                options.CloseElement();
                            }
                        }));
                        body.CloseComponent();
                        body.CloseElement();
                    }

                    // The editor is created only while email is both allowed and checked, so
                    // emailQuillRef can be null and every use of it is guarded.
                    if (WantsToSendEmail.GetValueOrDefault() && CanSendEmail)
                    {
                        body.OpenElement(58, "div");
                        body.AddAttribute(59, "class", "edit-section-header");
                        body.AddContent(60, L["Confirm_EmailMessage"]);
                        body.CloseElement();
                        body.AddMarkupContent(61, "\r\n                    ");
                        body.OpenElement(62, "div");
                        body.AddAttribute(63, "class", "form-field");
                        body.OpenComponent<QuillEditorComponent>(64);
                        body.AddComponentParameter(65, "EditorId", "send-email-editor");
                        body.AddComponentParameter(66, "InitialHtml", EmailText);
                        // Keeps EmailText in step with the editor, which IsSendDisabled and the
                        // fallback text in Send both read.
                        body.AddComponentParameter(67, "OnContentChanged", EventCallback.Factory.Create<string>(this, html =>
                        {
                            EmailText = html;
                        }));
                        body.AddComponentParameter(68, "Minimal", false);
                        body.AddComponentParameter(69, "Style", "min-height: 150px;");
                        body.AddComponentParameter(70, "ContextMenuTemplates", EmailTemplateOptions);
                        // The editor reports the chosen template id and the cursor position as a
                        // tuple; OnEmailTemplateInsert renders that template and inserts it there.
                        body.AddComponentParameter(71, "OnTemplateInsertRequested", EventCallback.Factory.Create<(int, int)>(this, OnEmailTemplateInsert));
                        body.AddComponentReferenceCapture(72, value => emailQuillRef = (QuillEditorComponent)value);
                        body.CloseComponent();
                        body.CloseElement();
                    }

                    if (WantsToSendSms.GetValueOrDefault() && CanSendSms)
                    {
                        body.OpenElement(73, "div");
                        body.AddAttribute(74, "class", "edit-section-header");
                        // The extra top margin separates the SMS header from the email editor only
                        // when that editor is shown above it.
                        body.AddAttribute(75, "style", WantsToSendEmail.GetValueOrDefault() && CanSendEmail ? "margin-top: 15px;" : "");
                        body.AddContent(76, L["Confirm_SmsMessage"]);
                        body.CloseElement();
                        body.AddMarkupContent(77, "\r\n                    ");
                        body.OpenElement(78, "div");
                        body.AddAttribute(79, "class", "form-field");
                        body.OpenElement(80, "textarea");
                        // Fixed id that LoadTemplatesAsync passes to the JavaScript context-menu
                        // setup, so both must change together.
                        body.AddAttribute(81, "id", "send-sms-textarea");
                        body.AddAttribute(82, "class", "form-control");
                        body.AddAttribute(83, "rows", "4");
                        body.AddAttribute(84, "value", BindConverter.FormatValue(SmsText));
                        // Manual two-way binding: onchange writes SmsText when the textarea loses
                        // focus, and SetUpdatesAttributeName tells the renderer the element itself
                        // updates "value".
                        body.AddAttribute(85, "onchange", EventCallback.Factory.CreateBinder<string>(this, value => SmsText = value, SmsText));
                        body.SetUpdatesAttributeName("value");
                        body.CloseElement();
                        body.CloseElement();
                        body.AddMarkupContent(86, "\r\n                    ");
                        body.OpenElement(87, "div");
                        body.AddAttribute(88, "style", "font-size: 0.8em; color: var(--text-muted); text-align: right;");
                        // Count of characters in SmsText; it follows the bound value, so it
                        // refreshes on change rather than on every keystroke.
                        body.AddContent(89, SmsText?.Length ?? 0);
                        body.AddContent(90, " ");
                        body.AddContent(91, L["Characters"]);
                        body.CloseElement();
                    }
                }
                body.CloseElement();
            }));
            builder.AddAttribute(92, "Footer", (RenderFragment)(footer =>
            {
                footer.AddMarkupContent(93, "<div class=\"modal-footer-left\"></div>\r\n        ");
                footer.OpenElement(94, "div");
                footer.AddAttribute(95, "class", "modal-footer-right");
                footer.OpenElement(96, "button");
                footer.AddAttribute(97, "type", "button");
                footer.AddAttribute(98, "class", "btn");
                // Cancel only closes the modal; the value returned by ShowAsync is then whatever
                // ModalBase yields for a close.
                footer.AddAttribute(99, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.Close()));
                footer.AddContent(100, L["Cancel"]);
                footer.CloseElement();
                footer.AddMarkupContent(101, "\r\n            ");
                footer.OpenElement(102, "button");
                footer.AddAttribute(103, "type", "button");
                footer.AddAttribute(104, "class", "btn btn-primary");
                // The button is disabled whenever IsSendDisabled is true, so Send is not triggered
                // from here while a chosen channel has empty text or loading is still running.
                footer.AddAttribute(105, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Send));
                footer.AddAttribute(106, "disabled", IsSendDisabled);
                footer.AddContent(107, L["Send"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(108, value => MBase = (ModalBase<bool>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Blocks unchecking email when SMS is possible but not checked, so at least one channel
        /// stays selected. Example: email on, SMS off, user clears email, the call returns and the
        /// checkbox keeps its bound value true.
        /// </summary>
        private void OnEmailCheckChanged(bool? value)
        {
            if (CanSendSms && value == false && WantsToSendSms != true)
                return;

            WantsToSendEmail = value;
        }

        /// <summary>
        /// Mirror of OnEmailCheckChanged: SMS can only be cleared when email is unavailable or
        /// already checked.
        /// </summary>
        private void OnSmsCheckChanged(bool? value)
        {
            if (CanSendEmail && value == false && WantsToSendEmail != true)
                return;

            WantsToSendSms = value;
        }

        /// <summary>
        /// Zeigt das Modal an und lädt alle verfügbaren Templates
        /// </summary>
        public async Task<bool> ShowAsync(ResReservation res)
        {
            // Stored first because the render tree and every template and send method read the
            // reservation from this property.
            Reservation = res;

            CanSendEmail = !string.IsNullOrEmpty(res.Contact?.Email);
            var settings = await AppUtils.GetAdminSettingsAsync();
            // A missing settings object or a null flag counts as enabled; only an explicit false
            // turns SMS off, besides a missing area code or national number.
            CanSendSms = settings?.EnableSmsNotifications != false &&
                        !string.IsNullOrEmpty(res.Contact?.MobileAreaCode) &&
                        !string.IsNullOrEmpty(res.Contact?.MobileNationalNumber);

            // Matching is by substring on the lowercased preference. Example: "Email,SMS" becomes
            // "email,sms" and selects both; an empty or missing preference counts as email.
            var pref = res.NotificationPreference?.ToLowerInvariant() ?? "";
            bool hasEmail = string.IsNullOrEmpty(pref) || pref.Contains("email");
            bool hasSms = pref.Contains("sms");

            WantsToSendEmail = CanSendEmail && hasEmail;
            WantsToSendSms = CanSendSms && hasSms;

            // If the preference chose no available channel, email is preferred and SMS is used
            // only when there is no address. Example: preference "sms" without a mobile number
            // falls back to email.
            if (WantsToSendEmail != true && WantsToSendSms != true)
            {
                if (CanSendEmail)
                    WantsToSendEmail = true;
                else if (CanSendSms)
                    WantsToSendSms = true;
            }

            // Texts and template choice are reset each time the modal opens, so nothing from the
            // previous reservation carries over.
            EmailText = "";
            SmsText = "";
            SelectedTemplateId = null;

            await LoadTemplatesAsync();

            // Templates are loaded before the modal is shown, and the returned task completes only
            // when ModalBase delivers its result.
            return await MBase.Show();
        }

        /// <summary>
        /// With no reservation id the method returns at once, before the loading flag is set and
        /// before any template list is refreshed.
        /// </summary>
        private async Task LoadTemplatesAsync()
        {
            if (Reservation?.Id == null)
                return;

            IsLoadingTemplates = true;
            // Renders the spinner before the network call so the loading state is visible while
            // the request runs.
            StateHasChanged();

            try
            {
                var resApi = new ReservationsApi();

                try
                {
                    // A failing call here is swallowed by the inner catch and leaves all three
                    // lists empty without a message; the outer catch only reports later failures,
                    // such as the context-menu setup.
                    NotificationTemplates = await AppUtils.ApiCall(() 
                        => resApi.GetNotificationTemplatesAsync()) ?? [];
                    // Templates whose Active is null count as inactive and are dropped.
                    NotificationTemplates = NotificationTemplates
                        .Where(t => t.Active == true)
                        .OrderBy(t => t.Order)
                        .ToList();

                    EmailTemplateOptions = NotificationTemplates
                        .Where(t => t.TemplateTexts?.Any(tt => !string.IsNullOrEmpty(tt.EmailText)) == true)
                        .Select(t => new QuillEditorComponent.TemplateOption
                        {
                            Id = t.Id ?? 0,
                            Name = t.TemplateName ?? $"{L["Template"]} {t.Id}"
                        })
                        .ToList();

                    SmsTemplateOptions = NotificationTemplates
                        .Where(t => t.TemplateTexts?.Any(tt => !string.IsNullOrEmpty(tt.SmsText)) == true)
                        .Select(t => new QuillEditorComponent.TemplateOption
                        {
                            Id = t.Id ?? 0,
                            Name = t.TemplateName ?? $"{L["Template"]} {t.Id}"
                        })
                        .ToList();
                }
                catch (Exception)
                {
                    NotificationTemplates = [];
                    EmailTemplateOptions = [];
                    SmsTemplateOptions = [];
                }

                // The flag is cleared before the menus are attached so the editor and textarea are
                // rendered again and can receive them.
                IsLoadingTemplates = false;
                StateHasChanged();

                // Gives the re-render queued by StateHasChanged a chance to run, so emailQuillRef
                // is captured and the textarea exists before JavaScript is called.
                await Task.Delay(100);

                if (emailQuillRef != null && EmailTemplateOptions.Any())
                {
                    // The editor must finish its own initialisation before it can take the
                    // context-menu options.
                    await emailQuillRef.WaitForInitAsync();
                    await emailQuillRef.InitContextMenuAsync(EmailTemplateOptions);
                }

                // Depends on CanSendSms rather than the checkbox, so the setup runs even when the
                // SMS textarea is not currently rendered.
                if (CanSendSms && SmsTemplateOptions.Any())
                {
                    _dotNetRef ??= DotNetObjectReference.Create(this);
                    var templates = SmsTemplateOptions
                        .Select(t => new { id = t.Id, name = t.Name })
                        .ToArray();

                    await JS.InvokeVoidAsync(
                        "QuillInterop.initTextareaContextMenu",
                        "send-sms-textarea",
                        _dotNetRef,
                        templates
                    );
                }
            }
            catch (Exception ex)
            {
                // Shown as an info toast; the flag is cleared again so the spinner does not stay
                // up after a failure.
                await AppUtils.ShowToast(L["Error"], L["Confirm_TemplateLoadError"] + ": " + ex.Message, AppUtils.ToastType.Info);
                IsLoadingTemplates = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Resolves the contact's language code to a language id by a case-insensitive match on the
        /// language list. Example: code "DE" matches an entry "de" and returns its id; a missing
        /// code, no match or a match without id returns 1.
        /// </summary>
        private async Task<int> GetLanguageIdFromReservation()
        {
            int defaultLanguage = 1;

            var langCode = Reservation?.Contact?.LanguageCode;
            if (!string.IsNullOrEmpty(langCode))
            {
                var allLanguages = await AppUtils.GetLanguagesAsync();
                var resLanguage = allLanguages.FirstOrDefault(l => 
                    string.Equals(l.Language, langCode, StringComparison.OrdinalIgnoreCase));
                if (resLanguage?.Id != null)
                    return resLanguage.Id.Value;
            }

            return defaultLanguage;
        }

        /// <summary>
        /// Fills both texts from the selected template, preferring the text for the contact's
        /// language and otherwise the template's first text, rendered for this reservation by the
        /// preview helper.
        /// </summary>
        private async Task OnTemplateSelected()
        {
            if (!SelectedTemplateId.HasValue || Reservation?.Id == null)
                return;

            var template = NotificationTemplates.FirstOrDefault(t => t.Id == SelectedTemplateId);
            if (template == null)
                return;

            try
            {
                int languageId = await GetLanguageIdFromReservation();
                var templateText = template.TemplateTexts?.FirstOrDefault(tt => tt.Language == languageId)
                                  ?? template.TemplateTexts?.FirstOrDefault();

                if (templateText == null)
                    return;

                var (previewEmail, previewSms) = await NotificationPreviewHelper.GetPreviewTexts(
                    new ReservationsApi(), languageId,
                    templateText.EmailText ?? "",
                    templateText.SmsText ?? "",
                    Reservation.Id.Value);

                // The preview replaces whatever the user typed; the email HTML passes through the
                // normalizer first.
                EmailText = ValreFen.Components.Helper.EmailHtmlNormalizer.ToEmailSafe(previewEmail ?? "");
                SmsText = previewSms ?? "";

                // Pushes the new HTML into a live editor, because the editor was created with its
                // earlier InitialHtml.
                if (emailQuillRef != null)
                    await emailQuillRef.SetContentAsync(EmailText);

                StateHasChanged();
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], L["Confirm_TemplateLoadError"] + ": " + ex.Message, AppUtils.ToastType.Info);
            }
        }

        /// <summary>
        /// Runs when the email editor's context menu asks for a template; it renders only that
        /// template's email text for this reservation and inserts the result at the reported cursor
        /// position.
        /// </summary>
        private async Task OnEmailTemplateInsert((int templateId, int cursorPosition) args)
        {
            if (Reservation?.Id == null || emailQuillRef == null)
                return;

            var template = NotificationTemplates.FirstOrDefault(t => t.Id == args.templateId);

            int languageId = await GetLanguageIdFromReservation();
            var templateText = template?.TemplateTexts?.FirstOrDefault(tt => tt.Language == languageId)
                              ?? template?.TemplateTexts?.FirstOrDefault();
            // Stops silently when the template is unknown or has no email text for either the
            // chosen or the fallback language.
            if (string.IsNullOrEmpty(templateText?.EmailText))
                return;

            try
            {
                var api = new ReservationsApi();
                var preview = await AppUtils.ApiCall(() => api.GetTextPreviewAsync(
                    new ReqTextPreview
                    {
                        ReservationId = Reservation.Id,
                        MessageType = ReqTextPreview.MessageTypeEnum.Item0,
                        Email = true,
                        Language = languageId,
                        Message = templateText.EmailText
                    }));

                if (!string.IsNullOrEmpty(preview?.Message))
                {
                    // The editor does the insertion; EmailText is updated through its
                    // OnContentChanged callback.
                    await emailQuillRef.InsertHtmlAtAsync(preview.Message, args.cursorPosition);
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], L["Confirm_TemplateInsertError"] + ": " + ex.Message, AppUtils.ToastType.Info);
            }
        }

        /// <summary>
        /// Called from JavaScript through _dotNetRef when a template is picked in the SMS
        /// textarea's context menu; it must stay public and keep this name and signature for the
        /// interop call.
        /// </summary>
        [JSInvokable]
        public async Task OnSmsTemplateInsert(int templateId, int cursorPosition)
        {
            if (Reservation?.Id == null)
                return;

            var template = NotificationTemplates.FirstOrDefault(t => t.Id == templateId);

            int languageId = await GetLanguageIdFromReservation();
            var templateText = template?.TemplateTexts?.FirstOrDefault(tt => tt.Language == languageId)
                              ?? template?.TemplateTexts?.FirstOrDefault();
            if (string.IsNullOrEmpty(templateText?.SmsText))
                return;

            try
            {
                var api = new ReservationsApi();
                var preview = await AppUtils.ApiCall(() => api.GetTextPreviewAsync(
                    new ReqTextPreview
                    {
                        ReservationId = Reservation.Id,
                        MessageType = ReqTextPreview.MessageTypeEnum.Item0,
                        Email = false,
                        Language = languageId,
                        Message = templateText.SmsText
                    }));

                if (!string.IsNullOrEmpty(preview?.Message))
                {
                    // Inserts at the cursor only when the position lies inside the current text.
                    // Example: SmsText "Hello" (length 5) with cursor 2 gives "He" + preview +
                    // "llo"; cursor 9 or -1 appends at the end.
                    if (cursorPosition >= 0 && cursorPosition <= (SmsText?.Length ?? 0))
                        SmsText = (SmsText ?? "").Insert(cursorPosition, preview.Message);
                    else
                        SmsText = (SmsText ?? "") + preview.Message;

                    // Needed because the call comes from JavaScript, outside a Blazor event
                    // handler, so no re-render happens on its own.
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], L["Confirm_TemplateInsertError"] + ": " + ex.Message, AppUtils.ToastType.Info);
            }
        }

        /// <summary>
        /// Sends each checked, allowed channel with non-empty text, email first; a failed email
        /// does not stop the SMS attempt, and both error texts are collected.
        /// </summary>
        private async Task Send()
        {
            if (Reservation?.Id == null)
                return;

            try
            {
                var messagesApi = new MessagesApi();
                // Despite the name, this flag turns false on either channel's failure and decides
                // between the success and error toast.
                bool emailSuccess = true;
                string? errorMessage = null;

                // E-Mail senden
                if (WantsToSendEmail == true && CanSendEmail && !string.IsNullOrWhiteSpace(EmailText))
                {
                    var finalEmailText = EmailText;
                    // Prefers the editor's email-ready HTML and falls back to EmailText when no
                    // editor is rendered.
                    if (emailQuillRef != null)
                        finalEmailText = await emailQuillRef.GetHtmlForEmailAsync();

                    // The subject is always the localized default subject; only the body comes
                    // from the modal.
                    var result = await AppUtils.ApiCall(() => messagesApi.SendMailAsync(new ReqSendMail
                    {
                        RecipientEmail = Reservation.Contact?.Email,
                        Subject = L["Message_DefaultSubject"],
                        Text = finalEmailText
                    }));

                    // A null result or any result whose Success is not true counts as failure,
                    // using the server message when one is given.
                    if (result is not { Success: true })
                    {
                        emailSuccess = false;
                        errorMessage = result?.ErrorMessage ?? L["Message_EmailSendFailed"];
                    }
                }

                // SMS senden
                if (WantsToSendSms == true && CanSendSms && !string.IsNullOrWhiteSpace(SmsText))
                {
                    var resApi = new ReservationsApi();
                    // SMS goes out through the reservation confirmation call, which also confirms
                    // the reservation. Passing true for overrideExistingText sends the composed
                    // text instead of the stored one.
                    var confirmation = new ReqConfirmation(
                        sendSmsNotification: true,
                        confirmReservation: true,
                        overrideExistingText: true,
                        textSms: SmsText
                    );

                    var result = await AppUtils.ApiCall(() => resApi.ConfirmReservationAsync(
                        confirmation,
                        Reservation.Id.Value));

                    if (result is not { Success: true })
                    {
                        emailSuccess = false;
                        // Joins with a newline, so when both channels fail the toast shows the
                        // email error above the SMS error.
                        errorMessage = (errorMessage != null ? errorMessage + "\n" : "") + 
                                      (result?.ErrorMessage ?? L["Message_SmsSendFailed"]);
                    }
                }

                if (emailSuccess)
                {
                    await AppUtils.ShowToast(L["Success"], L["Message_Sent"], AppUtils.ToastType.Info);
                    // Only a full success sets the result; on failure the modal stays open so the
                    // user can retry or cancel.
                    MBase.SetResult(true);
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], errorMessage ?? L["Message_SendFailed"], AppUtils.ToastType.Info);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown during sending, including while reading the editor HTML, end
                // in an error toast and leave the modal open.
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }

        public void Dispose()
        {
            // Releases the interop reference so JavaScript can no longer call into this component
            // once it is gone.
            _dotNetRef?.Dispose();
        }
    }
}
