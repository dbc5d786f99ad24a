/*
 * Provides a Blazor modal for creating or editing an admin notification template, with one email
 * text and one SMS text per language. ShowAsync loads the languages and admin settings, copies the
 * given template into the editable request object `current`, selects the lowest language id and
 * then awaits the modal's result. The render tree reads `current` and SelectedLanguageId, and the
 * tab buttons, editor callbacks and variable insertion write back into the text entry for the
 * selected language. Switching language, previewing and saving each first call
 * SaveEditorContentsAsync, which pulls the editors' content into `current`. Save creates or
 * updates through AdminApi and completes ShowAsync with true on success.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditNotificationTemplateModal : ComponentBase
{
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;
    /// <summary>
    /// One API client per component instance, used by both Preview and Save.
    /// </summary>
    private readonly AdminApi api = new();
    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so ShowAsync and Save can only use it
    /// after the component has rendered once.
    /// </summary>
    private ModalBase<bool> MBase = null!;
    private AdmNotificationPreviewModal previewModal = null!;
    /// <summary>
    /// Working copy that ShowAsync replaces on every open; Save sends only this object, never
    /// `original`.
    /// </summary>
    private ReqAdminNotificationTemplate? current = new();
    private string Title = "";
    private string InfoIconId { get; } = $"varhelp-{Guid.NewGuid():N}";
    private string PlaceholderBoxKey = Guid.NewGuid().ToString();
    private List<ResLanguage> Languages = new();
    private List<ResAdminTextVariable> Variables = new();
    /// <summary>
    /// Starts as true and is set again on each ShowAsync; it controls whether the SMS editor
    /// renders and is passed to the preview modal.
    /// </summary>
    private bool SmsEnabled = true;
    private ResAdminNotificationTemplate? original;
    /// <summary>
    /// Created in OnInitialized because it needs StateHasChanged, so it exists before any ShowAsync
    /// call.
    /// </summary>
    private LoadMonitor IsLoading = null!;

    /// <summary>
    /// The sequence numbers are fixed per source position for Blazor's diffing: 0–6 and 93–96 here,
    /// 7–69 in RenderBody and 71–92 in RenderFooter. The preview modal is a sibling of ModalBase,
    /// not part of its body.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", "modal--lg");
        builder.AddComponentParameter(2, "BodyOverflow", true);
        builder.AddComponentParameter(3, "Header", (RenderFragment)(header =>
        {
            header.AddContent(4, Title);
            // IsLoading is read as a bool here; ShowAsync wraps its loading calls in
            // IsLoading.Begin(), and the monitor was given StateHasChanged so the header can
            // re-render when that state changes.
            if (IsLoading)
                header.AddMarkupContent(5, "<span class=\"spinner small\" role=\"status\"></span>");
        }));
        builder.AddComponentParameter(6, "Body", (RenderFragment)RenderBody);
        builder.AddComponentParameter(70, "Footer", (RenderFragment)RenderFooter);
        builder.AddComponentReferenceCapture(93, value => MBase = (ModalBase<bool>)value);
        builder.CloseComponent();

        builder.OpenComponent<AdmNotificationPreviewModal>(95);
        builder.AddComponentReferenceCapture(96, value => previewModal = (AdmNotificationPreviewModal)value);
        builder.CloseComponent();
    }

    private void RenderBody(RenderTreeBuilder body)
    {
        body.OpenElement(7, "div");
        body.AddAttribute(8, "class", "block c4");

        body.OpenElement(9, "div");
        body.AddAttribute(10, "class", "s2");
        body.AddAttribute(11, "style", "justify-content:flex-start; flex-wrap:nowrap; display:flex; column-gap:15px;");

        body.OpenComponent<TxInput<string>>(12);
        body.AddComponentParameter(13, "Label", L["Templates_Name"]);
        body.AddComponentParameter(14, "Value", current.TemplateName);
        // Writes go straight into `current`, so the name survives language switches without any
        // extra copy step.
        body.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { current.TemplateName = value; }));
        body.CloseComponent();

        body.OpenComponent<TxCheckbox>(17);
        body.AddComponentParameter(18, "Label", L["Active"]);
        body.AddComponentParameter(19, "Value", current.Active);
        body.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => { current.Active = value; }));
        body.CloseComponent();
        body.CloseElement();

        body.OpenElement(22, "div");
        body.AddAttribute(23, "class", "form-field s2 right");
        body.OpenElement(24, "label");
        body.AddAttribute(25, "style", "text-align:start");
        body.AddContent(26, L["Language"]);
        body.CloseElement();

        body.OpenElement(28, "div");
        body.AddAttribute(29, "class", "tab-menu");
        // The foreach variable is scoped per iteration, so each button's lambda selects its own
        // language id.
        foreach (var lang in Languages)
        {
            body.OpenElement(30, "button");
            body.AddAttribute(31, "class", "btn tab-menu-button " + (SelectedLanguageId == lang.Id ? "active" : ""));
            body.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectLanguage(lang.Id)));
            body.AddContent(33, lang.Language);
            body.CloseElement();
        }
        body.CloseElement();
        body.CloseElement();
        body.CloseElement();

        // The body renders one of three things: the editors, a "no text for this language" note,
        // or a "no language selected" note.
        if (SelectedLanguageId.HasValue)
        {
            // Texts are matched by language id, and the first match is used if several entries
            // share one id.
            var text = current.TemplateTexts?.FirstOrDefault(t => t.Language == SelectedLanguageId.Value);
            if (text != null)
            {
                body.OpenElement(34, "div");
                body.AddAttribute(35, "class", "block c4");
                body.AddAttribute(36, "style", "row-gap:0px;");

                body.OpenElement(37, "h3");
                body.AddContent(38, L["Templates_EmailText"]);
                body.CloseElement();

                body.OpenElement(40, "div");
                body.AddAttribute(41, "class", "s4");
                body.AddAttribute(42, "style", "margin-bottom:45px");
                body.OpenComponent<QuillEditorComponent>(43);
                body.AddComponentParameter(44, "Class", "quill-editor");
                body.AddComponentParameter(45, "EditorId", "notification-quill-editor");
                // This only seeds the editor; on a language switch, SwitchLanguageAsync pushes the
                // new texts into the existing editors through SetContentAsync.
                body.AddComponentParameter(46, "InitialHtml", text.EmailText ?? "");
                body.AddComponentParameter(47, "OnContentChanged", EventCallback.Factory.Create<string>(this, UpdateEmailText));
                body.AddComponentParameter(48, "Minimal", false);
                // Stays null until this branch has rendered; every later use of quillRef checks
                // for null.
                body.AddComponentReferenceCapture(49, value => quillRef = (QuillEditorComponent)value);
                body.CloseComponent();
                body.CloseElement();

                // With SMS disabled no SMS editor renders, and the entry's SmsText keeps whatever
                // value it already had.
                if (SmsEnabled)
                {
                    body.OpenElement(50, "h3");
                    body.AddAttribute(51, "style", "align-self:end;");
                    body.AddAttribute(52, "class", "s4 left");
                    body.AddContent(53, L["Templates_SmsText"]);
                    body.CloseElement();

                    body.OpenComponent<QuillEditorComponent>(55);
                    body.AddComponentParameter(56, "Class", "quill-editor s4");
                    body.AddComponentParameter(57, "EditorId", "notification-sms-editor");
                    body.AddComponentParameter(58, "InitialHtml", text.SmsText ?? "");
                    body.AddComponentParameter(59, "OnContentChanged", EventCallback.Factory.Create<string>(this, UpdateSmsHtml));
                    body.AddComponentParameter(60, "Minimal", true);
                    body.AddComponentReferenceCapture(61, value => quillSmsRef = (QuillEditorComponent)value);
                    body.CloseComponent();
                }

                body.CloseElement();
                // The early return keeps the fallback messages below from rendering next to the
                // editors.
                return;
            }

            body.OpenElement(62, "p");
            body.AddAttribute(63, "class", "s4");
            body.OpenElement(64, "em");
            body.AddContent(65, L["Templates_NoTextForLanguage"]);
            body.CloseElement();
            body.CloseElement();
            return;
        }

        body.OpenElement(66, "p");
        body.AddAttribute(67, "class", "s4");
        body.OpenElement(68, "em");
        body.AddContent(69, L["Templates_NoLanguageSelected"]);
        body.CloseElement();
        body.CloseElement();
    }

    private void RenderFooter(RenderTreeBuilder footer)
    {
        footer.OpenElement(71, "div");
        footer.AddAttribute(72, "class", "modal-footer-left");
        footer.OpenComponent<TxTooltipButton>(73);
        footer.AddComponentParameter(74, "Text", L["Templates_VariablesHint"]);
        footer.CloseComponent();
        footer.OpenComponent<TxPlaceholderInsertBox>(76);
        // The box gets the selected language id and reports each chosen variable through OnInsert
        // to InsertVariable.
        footer.AddComponentParameter(77, "LanguageId", SelectedLanguageId);
        footer.AddComponentParameter(78, "OnInsert", EventCallback.Factory.Create<string>(this, InsertVariable));
        footer.SetKey(PlaceholderBoxKey);
        footer.CloseComponent();
        footer.CloseElement();

        footer.OpenElement(80, "div");
        footer.AddAttribute(81, "class", "modal-footer-right");
        footer.OpenElement(82, "button");
        footer.AddAttribute(83, "class", "btn btn-secondary");
        footer.AddAttribute(84, "type", "button");
        footer.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Preview));
        footer.AddContent(86, L["Preview"]);
        footer.CloseElement();
        footer.OpenElement(88, "button");
        footer.AddAttribute(89, "class", "btn btn-primary");
        footer.AddAttribute(90, "type", "submit");
        // The button is declared as submit, but saving runs through the onclick callback.
        footer.AddAttribute(91, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        footer.AddContent(92, L["Save"]);
        footer.CloseElement();
        footer.CloseElement();
    }

    protected override void OnInitialized()
    {
        IsLoading = new LoadMonitor(StateHasChanged);
        base.OnInitialized();
    }

    /// <summary>
    /// Returns false without opening the modal when no languages load. Otherwise it awaits
    /// MBase.Show(), which Save completes with true through SetResult.
    /// </summary>
    public async Task<bool> ShowAsync(ResAdminNotificationTemplate? template)
    {
        Title = template == null ? L["Templates_New"] : L["Templates_Edit"];
        original = template;

        using (IsLoading.Begin())
        {
            Languages = await AppUtils.ApiCall(() => AppUtils.GetLanguagesAsync(false));

            if (Languages.Count == 0)
            {
                await AppUtils.ShowToast(
                    L["Error"],
                    L["Templates_NoLanguagesLoaded"],
                    AppUtils.ToastType.Info
                );

                return false;
            }

            var settings = await AppUtils.GetAdminSettingsAsync();
            // Only an explicit false disables SMS, so a null settings object or a null flag leaves
            // it on: null → enabled, true → enabled, false → disabled.
            SmsEnabled = settings?.EnableSmsNotifications != false;

            // This must run after Languages is loaded, because a new template gets one empty text
            // for each loaded language.
            current = CloneToReq(template);

            // Picks the smallest language id among the texts, e.g. texts for 3 and 1 select 1. A
            // template without texts leaves this null, so no variables load and the "no language
            // selected" note shows.
            SelectedLanguageId = current.TemplateTexts
                .OrderBy(t => t.Language)
                .FirstOrDefault()?.Language;

            if (SelectedLanguageId.HasValue)
                Variables = await AppUtils.ApiCall(() => AppUtils.GetTextVariablesAsync(SelectedLanguageId.Value, false));
        }

        // The modal is awaited outside the using block, so the loading scope has ended before the
        // dialog waits for the user.
        return await MBase.Show();
    }

    /// <summary>
    /// Builds fresh request objects so that edits never touch the response object passed in. An
    /// existing template keeps only the languages it already has texts for, and other language tabs
    /// show the "no text" note; null texts become an empty list.
    /// </summary>
    private ReqAdminNotificationTemplate CloneToReq(ResAdminNotificationTemplate? template)
    {
        if (template == null)
            return new ReqAdminNotificationTemplate()
            {
                Active = true,
                TemplateTexts = Languages.Select(l => new ReqAdminNotificationTemplateText()
                {
                    Language = l.Id,
                    EmailText = string.Empty,
                    SmsText = string.Empty
                }).ToList()
            };

        return new ReqAdminNotificationTemplate()
        {
            Id = template.Id,
            TemplateName = template.TemplateName,
            Active = template.Active,
            TemplateTexts = template.TemplateTexts?.Select(t => new ReqAdminNotificationTemplateText()
            {
                Language = t.Language,
                EmailText = t.EmailText,
                SmsText = t.SmsText
            }).ToList() ?? []
        };
    }

    /// <summary>
    /// Clicking the active tab returns early. Editor content is flushed before the id changes; in
    /// the other order, the old editor text would be written into the new language's entry.
    /// </summary>
    private async Task SelectLanguage(int? langId)
    {
        if (langId == SelectedLanguageId) return;

        await SaveEditorContentsAsync();

        SelectedLanguageId = langId;

        if (SelectedLanguageId.HasValue)
            Variables = await AppUtils.ApiCall(() => AppUtils.GetTextVariablesAsync(SelectedLanguageId.Value, false));

        // Reuses the existing editor instances and replaces their content with the newly selected
        // language's texts.
        await SwitchLanguageAsync();
    }

    /// <summary>
    /// Does nothing when no language is selected, when no entry exists for it, or for an editor
    /// that has not been captured yet.
    /// </summary>
    private async Task SwitchLanguageAsync()
    {
        if (!SelectedLanguageId.HasValue)
            return;

        var item = current.TemplateTexts?.FirstOrDefault(t => t.Language == SelectedLanguageId);
        if (item is null)
            return;

        if (quillRef is not null)
            await quillRef.SetContentAsync(item.EmailText ?? "");

        if (quillSmsRef is not null)
            await quillSmsRef.SetContentAsync(item.SmsText ?? "");
    }

    /// <summary>
    /// The email editor is saved as email-ready HTML and the SMS editor as text with placeholders;
    /// these stored forms are what Preview and Save send. This must run while SelectedLanguageId
    /// still names the language shown in the editors.
    /// </summary>
    private async Task SaveEditorContentsAsync()
    {
        if (!SelectedLanguageId.HasValue)
            return;

        var item = current.TemplateTexts?.FirstOrDefault(t => t.Language == SelectedLanguageId);
        if (item is null)
            return;

        if (quillRef is not null)
            item.EmailText = await quillRef.GetHtmlForEmailAsync();

        if (quillSmsRef is not null)
            item.SmsText = await quillSmsRef.GetContentWithPlaceholdersAsync();
    }

    // ===== Quill callbacks =====
    private void UpdateEmailText(string html)
    {
        if (!SelectedLanguageId.HasValue) return;

        var item = current.TemplateTexts?.FirstOrDefault(t => t.Language == SelectedLanguageId);
        if (item is not null) item.EmailText = html;
    }

    /// <summary>
    /// The argument is ignored; the text is re-read from the SMS editor with placeholders, or set
    /// to empty when that editor is not captured.
    /// </summary>
    private async Task UpdateSmsHtml(string _)
    {
        if (!SelectedLanguageId.HasValue) return;

        var item = current.TemplateTexts?.FirstOrDefault(t => t.Language == SelectedLanguageId);
        if (item is null) return;

        item.SmsText = quillSmsRef is not null
            ? await quillSmsRef.GetContentWithPlaceholdersAsync()
            : string.Empty;

        StateHasChanged();
    }




    // ----- Variable insertion
    private async Task InsertVariable(string variableName)
    {
        // Strips leading and trailing asterisks, e.g. "**Name**" becomes "Name"; a null name
        // becomes "".
        var cleaned = (variableName ?? "").Trim('*');

        // Prefer whichever editor currently has focus; fallback to email editor
        var emailFocused = quillRef is not null && await quillRef.HasFocusAsync();
        var smsFocused = quillSmsRef is not null && await quillSmsRef.HasFocusAsync();

        // The email editor receives the text when it has focus or when neither editor has focus;
        // the SMS editor receives it only when it alone has focus.
        if (emailFocused || (!emailFocused && !smsFocused))
        {
            if (quillRef is not null)
                await quillRef.InsertTextSmartAsync(cleaned);
        }
        else
        {
            if (quillSmsRef is not null)
                await quillSmsRef.InsertTextSmartAsync(cleaned);
        }

        // Reset placeholder box so user can pick another variable again
        PlaceholderBoxKey = Guid.NewGuid().ToString();

        // The re-render applies the new PlaceholderBoxKey.
        StateHasChanged();
    }

    // ----- Preview using shared helper
    private QuillEditorComponent? quillRef;
    private QuillEditorComponent? quillSmsRef;
    /// <summary>
    /// Editors are flushed first, so the preview reflects unsaved edits for the selected language
    /// only. Null preview results are shown as empty strings.
    /// </summary>
    private async Task Preview()
    {
        if (!SelectedLanguageId.HasValue) return;
        await SaveEditorContentsAsync();

        var item = current.TemplateTexts?.FirstOrDefault(t => t.Language == SelectedLanguageId);
        if (item is null) return;

        var (emailHtml, smsPlain) =
            await ValreFen.Components.Helper.NotificationPreviewHelper.GetAdminPreviewTexts(
                api,
                SelectedLanguageId.Value,
                item.EmailText ?? "",
                item.SmsText   ?? "",
                null
            );

        await previewModal.ShowAsync(
            emailHtml ?? string.Empty,
            smsPlain  ?? string.Empty,
            SmsEnabled
        );
    }






    /// <summary>
    /// Editor content is flushed before validation, so the name check and the API call see the
    /// latest texts. A present Id updates the template and a missing one creates it. On failure or
    /// an exception a toast shows and the modal stays open for correction.
    /// </summary>
    private async Task Save()
    {
        await SaveEditorContentsAsync();

        if (string.IsNullOrWhiteSpace(current.TemplateName))
        {
            await AppUtils.ShowToast(L["Error"], L["Templates_NameRequired"], AppUtils.ToastType.Info);
            return;
        }

        try
        {
            ResAdminNotificationTemplateChange? result;
            if (current.Id.HasValue)
            {
                // The id is copied to a local so the lambda captures a plain int rather than
                // reading current.Id later.
                var id = current.Id.Value;
                result = await AppUtils.ApiCall(() => api.UpdateAdminNotificationTemplateAsync(current, id));
            }
            else
            {
                result = await AppUtils.ApiCall(async () => await api.CreateAdminNotificationTemplateAsync(current));
            }

            if (result?.Success == true)
            {
                await AppUtils.ShowToast(L["Success"], L["Templates_Saved"], AppUtils.ToastType.Info);
                // Completes the pending MBase.Show() in ShowAsync with true.
                MBase.SetResult(true);
            }
            else
            {
                // Shows the server's error message when one is given, otherwise a generic
                // unknown-error text.
                await AppUtils.ShowToast(L["Error"], result?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
            }
        }
        catch (Exception ex)
        {
            await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// Null means no language tab is active; it drives rendering and every text lookup in the
    /// editor callbacks.
    /// </summary>
    private int? SelectedLanguageId;
}
