/*
 * A Blazor modal for editing the email subject, email body and SMS text of one notification type,
 * one entry per language. Show loads the languages and admin settings, picks the first language,
 * waits for the Quill editors to start, loads that language's entry into them and then awaits the
 * modal's result. Switching language first writes the editor contents back into EditTexts and only
 * then loads the next language's entry. Save does the same write-back, sends each entry to the
 * admin API in turn and resolves the modal with true. CurrentText is the buffer shared by the
 * subject input, the editor callbacks and EditTexts.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditNotificationModal : ComponentBase
{
    [Inject]
    IJSRuntime JS { get; set; } = null!;

    /// <summary>
    /// Built from a new Guid in "N" format (32 hex digits, no hyphens), so each instance gets its
    /// own id.
    /// </summary>
    private string InfoIconId { get; } = $"varhelp-{Guid.NewGuid():N}";

    [Inject]
    LocalizationService L { get; set; }

    /// <summary>
    /// Set by the reference capture when the modal renders. Show calls MBase.Show, so Show must not
    /// run before the first render.
    /// </summary>
    ModalBase<bool> MBase;

    /// <summary>
    /// Used as the render key of the placeholder box. InsertVariable replaces it after each insert,
    /// which makes Blazor throw the box away and build a new one, resetting its state.
    /// </summary>
    string PlaceholderBoxKey = Guid.NewGuid().ToString();

    List<ResLanguage> AvailableLanguages = new List<ResLanguage>();
    List<ResAdminNotificationText> EditTexts = new List<ResAdminNotificationText>();
    /// <summary>
    /// When SwitchLanguageAsync finds an existing entry, this is that same object from EditTexts,
    /// not a copy, so edits change the list entry directly.
    /// </summary>
    ResAdminNotificationText CurrentText = new ResAdminNotificationText(null, null, default, default, default);
    AdmNotificationPreviewModal previewModal;
    QuillEditorComponent quillRef;
    QuillEditorComponent quillSmsRef;
    int NotificationType;
    int? SelectedLanguage;
    /// <summary>
    /// Passed unchanged to the preview helper; nothing in this component changes it.
    /// </summary>
    int? PreviewReservationId = 0;
    string SelectedTab = "email";
    [Inject] AppUtils AppUtils { get; set; } = null!;
    /// <summary>
    /// Replaced in Show. A null settings object or a null flag leaves SMS on, because only an
    /// explicit false turns it off.
    /// </summary>
    bool SmsEnabled = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers are fixed per source position. Body uses 6–61 and the footer 63–83,
        // so the ranges do not overlap.
        builder.OpenComponent<ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", "modal--lg");
        builder.AddComponentParameter(2, "BodyOverflow", true);
        builder.AddAttribute(3, "Header", (RenderFragment)(header =>
        {
            // The header text is computed again on each render, so it follows NotificationType
            // after Show sets it.
            header.AddContent(4, GetNotificationName());
        }));
        builder.AddAttribute(5, "Body", (RenderFragment)RenderBody);
        builder.AddAttribute(62, "Footer", (RenderFragment)RenderFooter);
        builder.AddComponentReferenceCapture(84, value => MBase = (ModalBase<bool>)value);
        builder.CloseComponent();

        builder.OpenComponent<AdmNotificationPreviewModal>(86);
        builder.AddComponentReferenceCapture(87, value => previewModal = (AdmNotificationPreviewModal)value);
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder body)
    {
        body.OpenElement(6, "div");
        body.AddAttribute(7, "class", "block header");
        body.AddAttribute(8, "style", "top:-25px");

        body.OpenElement(9, "div");
        body.AddAttribute(10, "class", "form-field s1");
        body.OpenElement(11, "h3");
        body.AddContent(12, L["Notifications_EmailSubject"]);
        body.CloseElement();
        body.OpenElement(14, "input");
        body.AddAttribute(15, "type", "text");
        body.AddAttribute(16, "class", "form-control");
        // Two-way binding: the value is formatted from CurrentText and the change event writes
        // back into it. Because the binder reads the field when the event fires, it updates
        // whichever entry is current at that time.
        body.AddAttribute(17, "value", BindConverter.FormatValue(CurrentText.EmailSubject));
        body.AddAttribute(18, "onchange", EventCallback.Factory.CreateBinder(this, value => CurrentText.EmailSubject = value, CurrentText.EmailSubject));
        body.SetUpdatesAttributeName("value");
        body.CloseElement();
        body.CloseElement();

        body.OpenElement(20, "div");
        body.AddAttribute(21, "class", "form-field s1 right");
        body.OpenElement(22, "h3");
        body.AddAttribute(23, "style", "text-align:start");
        body.AddContent(24, L["Language"]);
        body.CloseElement();
        body.OpenElement(26, "div");
        body.AddAttribute(27, "class", "tab-menu");
        body.AddAttribute(28, "style", "flex-wrap:nowrap;");
        // One tab button per language. C# foreach gives each iteration its own lang variable, so
        // each click lambda passes its own Id.
        foreach (var lang in AvailableLanguages)
        {
            body.OpenElement(29, "button");
            body.AddAttribute(30, "class", "btn tab-menu-button " + (SelectedLanguage == lang.Id ? "active" : ""));
            body.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectLanguage(lang.Id)));
            body.AddContent(32, lang.Language);
            body.CloseElement();
        }
        body.CloseElement();
        body.CloseElement();
        body.CloseElement();

        body.OpenElement(34, "div");
        body.AddAttribute(35, "class", "block c4");
        body.AddAttribute(36, "style", "row-gap:0px;");
        body.OpenElement(37, "h3");
        body.AddContent(38, L["Notifications_EmailText"]);
        body.CloseElement();
        body.OpenElement(40, "div");
        body.AddAttribute(41, "class", "s4");
        body.AddAttribute(42, "style", "margin-bottom:45px");
        body.OpenComponent<QuillEditorComponent>(43);
        body.AddComponentParameter(44, "Class", "quill-editor");
        body.AddComponentParameter(45, "EditorId", "notification-quill-editor");
        // Only the starting content. Later language switches push text into the editor through
        // SetContentAsync.
        body.AddComponentParameter(46, "InitialHtml", CurrentText.EmailText ?? "");
        body.AddComponentParameter(47, "OnContentChanged", EventCallback.Factory.Create<string>(this, UpdateEmailText));
        body.AddComponentParameter(48, "Minimal", false);
        body.AddComponentReferenceCapture(49, value => quillRef = (QuillEditorComponent)value);
        body.CloseComponent();
        body.CloseElement();

        // When SMS is turned off the SMS editor is not rendered. The null checks on quillSmsRef
        // elsewhere cover the case where it never rendered.
        if (SmsEnabled)
        {
            body.OpenElement(50, "h3");
            body.AddAttribute(51, "style", "align-self:end;");
            body.AddAttribute(52, "class", "s4 left");
            body.AddContent(53, L["Notifications_SmsText"]);
            body.CloseElement();
            body.OpenComponent<QuillEditorComponent>(55);
            body.AddComponentParameter(56, "Class", "quill-editor s4");
            body.AddComponentParameter(57, "EditorId", "notification-sms-editor");
            body.AddComponentParameter(58, "InitialHtml", CurrentText.SmsText ?? "");
            body.AddComponentParameter(59, "OnContentChanged", EventCallback.Factory.Create<string>(this, UpdateSmsHtml));
            body.AddComponentParameter(60, "Minimal", true);
            body.AddComponentReferenceCapture(61, value => quillSmsRef = (QuillEditorComponent)value);
            body.CloseComponent();
        }
        body.CloseElement();
    }

    private void RenderFooter(RenderTreeBuilder footer)
    {
        footer.OpenElement(63, "div");
        footer.AddAttribute(64, "class", "modal-footer-left");
        footer.OpenComponent<TxTooltipButton>(65);
        footer.AddComponentParameter(66, "Class", "hide-mobile");
        footer.AddComponentParameter(67, "Text", L["Notifications_VariablesHint"]);
        footer.CloseComponent();
        footer.OpenComponent<TxPlaceholderInsertBox>(69);
        // Gives the placeholder box the selected language; this is null when no languages were
        // loaded.
        footer.AddComponentParameter(70, "LanguageId", SelectedLanguage);
        footer.AddComponentParameter(71, "OnInsert", EventCallback.Factory.Create<string>(this, InsertVariable));
        footer.SetKey(PlaceholderBoxKey);
        footer.CloseComponent();
        footer.CloseElement();

        footer.OpenElement(73, "div");
        footer.AddAttribute(74, "class", "modal-footer-right");
        footer.OpenElement(75, "button");
        footer.AddAttribute(76, "class", "btn btn-secondary");
        footer.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowPreview));
        footer.AddContent(78, L["Preview"]);
        footer.CloseElement();
        footer.OpenElement(80, "button");
        footer.AddAttribute(81, "class", "btn btn-primary");
        footer.AddAttribute(82, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        footer.AddContent(83, L["Save"]);
        footer.CloseElement();
        footer.CloseElement();
    }

    /// <summary>
    /// The list is copied, so adding entries does not change the caller's list, but existing
    /// entries are shared and are edited in place. Returns whatever result the modal is resolved
    /// with; Save sets true.
    /// </summary>
    public async Task<bool> Show(int type, List<ResAdminNotificationText> texts)
    {
        NotificationType = type;
        EditTexts = texts.ToList();
        AvailableLanguages = await AppUtils.GetLanguagesAsync(false);

        // An empty language list leaves this null, and SwitchLanguageAsync then returns without
        // loading anything.
        SelectedLanguage = AvailableLanguages.FirstOrDefault()?.Id;

        var settings = await AppUtils.GetAdminSettingsAsync(false);
        SmsEnabled = settings?.EnableSmsNotifications != false;

        await InitEditorsAsync();
        return await MBase.Show();
    }

    /// <summary>
    /// Waits for each rendered editor to finish starting before SetContentAsync is called on it,
    /// then loads the selected language's entry.
    /// </summary>
    private async Task InitEditorsAsync()
    {
        if (quillRef != null)
            await quillRef.WaitForInitAsync();

        if (quillSmsRef != null)
            await quillSmsRef.WaitForInitAsync();

        await SwitchLanguageAsync();
    }

    private void UpdateEmailText(string html)
    {
        CurrentText.EmailText = html;
    }

    private void UpdateSmsHtml(string html)
    {
        CurrentText.SmsText = html;
    }
    
    private Task ChangeTab(string tab)
    {
        SelectedTab = tab;

        return Task.CompletedTask;
    }

    /// <summary>
    /// Clicking the tab that is already active does nothing. The save must come before the switch,
    /// because SwitchLanguageAsync replaces both CurrentText and the editor contents.
    /// </summary>
    private async Task SelectLanguage(int? lang)
    {
        if (lang == SelectedLanguage)
            return;

        await SaveEditorContentsAsync();
        SelectedLanguage = lang;

        await InitEditorsAsync();
    }

    /// <summary>
    /// The email body is read as email-ready HTML and the SMS as text with placeholders, the same
    /// methods that ShowPreview uses.
    /// </summary>
    private async Task SaveEditorContentsAsync()
    {
        if (quillRef != null)
        {
            CurrentText.EmailText = await quillRef.GetHtmlForEmailAsync();
        }

        if (quillSmsRef != null)
        {
            CurrentText.SmsText = await quillSmsRef.GetContentWithPlaceholdersAsync();
        }

        // The entry is matched by CurrentText.Language. If CurrentText came from the list, this
        // finds CurrentText itself and the assignments below change nothing.
        var existingText = EditTexts.FirstOrDefault(t => t.Language == CurrentText.Language);
        if (existingText == null)
        {
            // Only a language that had no entry gets one here, as a separate object. Its Type
            // comes from CurrentText, which SwitchLanguageAsync set to NotificationType.
            EditTexts.Add(new ResAdminNotificationText(null, null, default, default, default)
            {
                Language = CurrentText.Language,
                Type = CurrentText.Type,
                EmailSubject = CurrentText.EmailSubject,
                EmailText = CurrentText.EmailText,
                SmsText = CurrentText.SmsText
            });
        }
        else
        {
            existingText.EmailSubject = CurrentText.EmailSubject;
            existingText.EmailText = CurrentText.EmailText;
            existingText.SmsText = CurrentText.SmsText;
        }
    }

    private async Task SwitchLanguageAsync()
    {
        if (!SelectedLanguage.HasValue)
            return;

        // Example: texts exist only for language 1 and language 2 is selected. A blank entry with
        // Language 2 becomes current, and it joins EditTexts only at the next switch or Save.
        CurrentText = EditTexts.FirstOrDefault(x => x.Language == SelectedLanguage.Value) ?? new ResAdminNotificationText(null, null, default, default, default)
        {
            Language = SelectedLanguage.Value,
            Type = NotificationType
        };

        if (quillRef != null)
        {
            await quillRef.SetContentAsync(CurrentText.EmailText ?? "");
        }

        if (quillSmsRef != null)
        {
            await quillSmsRef.SetContentAsync(CurrentText.SmsText ?? "");
        }
    }

    private async Task InsertVariable(string variableName)
    {
        // Strips leading and trailing asterisks, so "**Name**" becomes "Name".
        var cleaned = variableName.Trim('*');

        var emailFocused = quillRef != null && await quillRef.HasFocusAsync();
        var smsFocused = quillSmsRef != null && await quillSmsRef.HasFocusAsync();

        // The email editor gets the text when it has focus or when neither editor has focus. The
        // SMS editor gets it only when it alone has focus.
        if (emailFocused || (!emailFocused && !smsFocused))
        {
            if (quillRef != null)
            {
                await quillRef.InsertTextSmartAsync(cleaned);
            }
        }
        else if (quillSmsRef != null)
        {
            await quillSmsRef.InsertTextSmartAsync(cleaned);
        }

        PlaceholderBoxKey = Guid.NewGuid().ToString();
    }

    private string GetNotificationName()
    {
        return NotificationTypeHelper.GetNotificationDisplayName(NotificationType);
    }

    /// <summary>
    /// Every entry in EditTexts is sent, including unchanged ones. On the first failure a toast is
    /// shown and the method returns with the modal still open; entries sent before it stay saved.
    /// </summary>
    private async Task Save()
    {
        await SaveEditorContentsAsync();

        var api = new AdminApi();

        foreach (var text in EditTexts)
        {
            var req = new ReqAdminNotificationText(
                text.EmailSubject,
                text.EmailText,
                text.SmsText,
                text.Type,
                text.Language
            );

            var res = await AppUtils.ApiCall(async () => await api.UpdateAdminNotificationTextAsync(req));

            // A null response is treated as a failure, the same as Success being false.
            if (res?.Success != true)
            {
                await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                return;
            }
        }

        // Loads all notification texts again and keeps only this type's entries.
        var refreshedTexts = await api.GetAdminNotificationTextsAsync(null);
        EditTexts = refreshedTexts.Where(t => t.Type == NotificationType).ToList();

        // Resolves the awaited Show with true.
        MBase.SetResult(true);
    }

    /// <summary>
    /// Reads the current editor contents without writing them into CurrentText or EditTexts.
    /// Nothing happens when no language is selected.
    /// </summary>
    private async Task ShowPreview()
    {
        if (!SelectedLanguage.HasValue)
            return;

        string emailHtmlWithPlaceholders;
        if (quillRef != null)
        {
            emailHtmlWithPlaceholders = await quillRef.GetHtmlForEmailAsync();
        }
        else
        {
            emailHtmlWithPlaceholders = CurrentText.EmailText ?? "";
        }

        string smsTextWithPlaceholders;
        if (quillSmsRef != null)
        {
            smsTextWithPlaceholders = await quillSmsRef.GetContentWithPlaceholdersAsync();
        }
        else
        {
            smsTextWithPlaceholders = CurrentText.SmsText ?? "";
        }

        var api = new AdminApi();

        // The helper resolves the placeholders for the selected language against
        // PreviewReservationId and returns the email HTML and SMS text.
        var (emailHtml, smsText) = await AppUtils.ApiCall(async () =>
            await NotificationPreviewHelper.GetAdminPreviewTexts(
                api,
                SelectedLanguage.Value,
                emailHtmlWithPlaceholders,
                smsTextWithPlaceholders,
                PreviewReservationId))!;

        // The email HTML is normalized for email before it is passed to the preview modal,
        // together with the SMS flag.
        emailHtml = EmailHtmlNormalizer.ToEmailSafe(emailHtml);

        await previewModal.ShowAsync(emailHtml, smsText, SmsEnabled);
    }

}
