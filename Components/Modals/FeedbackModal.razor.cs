/*
 * A modal form sends feedback, feature requests or bug reports as an HTML mail to a fixed support
 * address. BuildRenderTree builds its markup by hand around a ModalBase<bool>, whose reference is
 * captured in MBase. Show resets the fields and returns the task from MBase.Show(); Send sets true
 * on it after a successful send, and Close sets false. The selected type drives the title, the
 * icon, the default subject and the subject prefix. Send adds gastronomy, user, app and device
 * details to the message and posts it through MessagesApi inside AppUtils.ApiCall.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ObveVik;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

public class FeedbackModal : ComponentBase
{
    /// <summary>
    /// The switch expressions below map any value outside these three members to the Feedback title
    /// and icon, and to an empty default subject.
    /// </summary>
    public enum FeedbackType
    {
        Feedback = 1,
        FeatureRequest = 2,
        Bug = 3
    }

    /// <summary>
    /// Every mail built by Send goes to this single recipient.
    /// </summary>
    private const string SupportEmail = "support@app-vendor.example";

    /// <summary>
    /// This is attached as a valueless attribute to every plain element rendered here, but not to
    /// the child components TxSelect and TxSaveButton.
    /// </summary>
    private const string CssScope = "b-lxffu304m9";

    [Inject] private LocalizationService L { get; set; } = default!;
    [Inject] private AppUtils AppUtils { get; set; } = default!;

    /// <summary>
    /// This is assigned by the reference capture during rendering, so Show and Close need the
    /// component to have rendered once.
    /// </summary>
    private ModalBase<bool> MBase = default!;

    private FeedbackType _feedbackType = FeedbackType.Feedback;
    private string _subject = "";
    private string _message = "";
    private string _replyEmail = "";

    /// <summary>
    /// Only the message is required, as marked by the star on its label; the subject and reply
    /// address may stay blank. The value is passed to the save button as HasChanges.
    /// </summary>
    private bool CanSend => !string.IsNullOrWhiteSpace(_message);

    /// <summary>
    /// Each RenderFragment lambda gets its own builder, so its sequence numbers restart at 0
    /// without clashing with those of other fragments. The numbers must stay constant across
    /// renders for diffing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", "modal--md");

        builder.AddAttribute(2, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(0, "i");
            header.AddAttribute(1, "class", "mdi " + GetTypeIcon());
            header.AddAttribute(2, CssScope);
            header.CloseElement();
            header.AddMarkupContent(3, " ");
            header.AddContent(4, GetTitle());
        }));

        builder.AddAttribute(3, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(0, "div");
            body.AddAttribute(1, "class", "feedback-form");
            body.AddAttribute(2, CssScope);

            // Typ
            body.OpenElement(3, "div");
            body.AddAttribute(4, "class", "form-group");
            body.AddAttribute(5, CssScope);
            body.OpenElement(6, "label");
            body.AddAttribute(7, CssScope);
            body.AddContent(8, L["Feedback_Type"]);
            body.CloseElement();
            body.OpenComponent<TxSelect<FeedbackType>>(9);
            body.AddComponentParameter(10, "Value", _feedbackType);
            // OnTypeChanged may also rewrite the subject, not just store the new type.
            body.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<FeedbackType>(this, OnTypeChanged));
            body.AddComponentParameter(12, "Options", (IEnumerable<SelectOption<FeedbackType>>)GetTypeOptions());
            body.CloseComponent();
            body.CloseElement();

            // Betreff
            body.OpenElement(13, "div");
            body.AddAttribute(14, "class", "form-group");
            body.AddAttribute(15, CssScope);
            body.OpenElement(16, "label");
            body.AddAttribute(17, CssScope);
            body.AddContent(18, L["Feedback_Subject"]);
            body.CloseElement();
            body.OpenElement(19, "input");
            body.AddAttribute(20, "type", "text");
            body.AddAttribute(21, "class", "form-control");
            body.AddAttribute(22, "placeholder", L["Feedback_SubjectPlaceholder"]);
            // These lines do by hand what @bind does: format the value, write it back in an
            // onchange binder, and mark "value" as an attribute the browser updates.
            body.AddAttribute(23, "value", BindConverter.FormatValue(_subject));
            body.AddAttribute(24, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _subject = value, _subject));
            body.SetUpdatesAttributeName("value");
            body.AddAttribute(25, CssScope);
            body.CloseElement();
            body.CloseElement();

            // Nachricht
            body.OpenElement(26, "div");
            body.AddAttribute(27, "class", "form-group");
            body.AddAttribute(28, CssScope);
            body.OpenElement(29, "label");
            body.AddAttribute(30, CssScope);
            body.AddContent(31, L["Feedback_Message"]);
            body.AddContent(32, " *");
            body.CloseElement();
            body.OpenElement(33, "textarea");
            body.AddAttribute(34, "class", "form-control");
            body.AddAttribute(35, "rows", "6");
            body.AddAttribute(36, "placeholder", L["Feedback_MessagePlaceholder"]);
            body.AddAttribute(37, "value", BindConverter.FormatValue(_message));
            // Because the binder listens to change rather than input, CanSend and the send button
            // follow the message only after the textarea loses focus.
            body.AddAttribute(38, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _message = value, _message));
            body.SetUpdatesAttributeName("value");
            body.AddAttribute(39, CssScope);
            body.CloseElement();
            body.CloseElement();

            // Antwort-Mail
            body.OpenElement(40, "div");
            body.AddAttribute(41, "class", "form-group");
            body.AddAttribute(42, CssScope);
            body.OpenElement(43, "label");
            body.AddAttribute(44, CssScope);
            body.AddContent(45, L["Feedback_ReplyEmail"]);
            body.CloseElement();
            body.OpenElement(46, "input");
            body.AddAttribute(47, "type", "email");
            body.AddAttribute(48, "class", "form-control");
            body.AddAttribute(49, "placeholder", L["Feedback_ReplyEmailPlaceholder"]);
            body.AddAttribute(50, "value", BindConverter.FormatValue(_replyEmail));
            body.AddAttribute(51, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => _replyEmail = value, _replyEmail));
            body.SetUpdatesAttributeName("value");
            body.AddAttribute(52, CssScope);
            body.CloseElement();
            body.OpenElement(53, "small");
            body.AddAttribute(54, "class", "form-hint");
            body.AddAttribute(55, CssScope);
            body.AddContent(56, L["Feedback_ReplyEmailHint"]);
            body.CloseElement();
            body.CloseElement();

            body.CloseElement();
        }));

        builder.AddAttribute(4, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenElement(0, "div");
            // The left footer area is rendered empty.
            footer.AddAttribute(1, "class", "modal-footer-left");
            footer.AddAttribute(2, CssScope);
            footer.CloseElement();

            footer.OpenElement(3, "div");
            footer.AddAttribute(4, "class", "modal-footer-right");
            footer.AddAttribute(5, CssScope);
            footer.OpenElement(6, "button");
            footer.AddAttribute(7, "class", "btn");
            // Cancel resolves the modal with false through Close.
            footer.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            footer.AddAttribute(9, CssScope);
            footer.AddContent(10, L["Cancel"]);
            footer.CloseElement();
            footer.OpenComponent<TxSaveButton>(11);
            footer.AddComponentParameter(12, "Text", L["Feedback_Send"]);
            footer.AddComponentParameter(13, "HasChanges", CanSend);
            // Send runs only through this button.
            footer.AddComponentParameter(14, "OnSave", EventCallback.Factory.Create(this, Send));
            footer.CloseComponent();
            footer.CloseElement();
        }));

        // The capture fires on render and stores the ModalBase instance that Show, Send and Close
        // drive.
        builder.AddComponentReferenceCapture(5, modal => MBase = (ModalBase<bool>)modal);
        builder.CloseComponent();
    }

    public Task<bool> Show(FeedbackType type = FeedbackType.Feedback)
    {
        // All fields are reset on each Show, so text from an earlier use does not carry over. The
        // subject is seeded with the default for the chosen type.
        _feedbackType = type;
        _subject = GetDefaultSubject(type);
        _message = "";
        _replyEmail = "";

        return MBase.Show();
    }

    private void OnTypeChanged(FeedbackType type)
    {
        // The subject is replaced only when it is blank or still equals one of the three defaults.
        // For example, switching from Feedback to Bug swaps an untouched "Feedback" default for
        // the Bug default, while a typed subject is kept.
        _feedbackType = type;

        // Betreff nur aktualisieren wenn noch der Standard-Betreff steht
        if (string.IsNullOrWhiteSpace(_subject) ||
            _subject == GetDefaultSubject(FeedbackType.Feedback) ||
            _subject == GetDefaultSubject(FeedbackType.FeatureRequest) ||
            _subject == GetDefaultSubject(FeedbackType.Bug))
        {
            _subject = GetDefaultSubject(type);
        }
    }

    /// <summary>
    /// Any value outside the three members yields an empty subject.
    /// </summary>
    private string GetDefaultSubject(FeedbackType type) => type switch
    {
        FeedbackType.Feedback       => L["Feedback_SubjectDefault_Feedback"],
        FeedbackType.FeatureRequest => L["Feedback_SubjectDefault_FeatureRequest"],
        FeedbackType.Bug            => L["Feedback_SubjectDefault_Bug"],
        _                           => ""
    };

    private string GetTitle() => _feedbackType switch
    {
        FeedbackType.Feedback       => L["Feedback_Title_Feedback"],
        FeedbackType.FeatureRequest => L["Feedback_Title_FeatureRequest"],
        FeedbackType.Bug            => L["Feedback_Title_Bug"],
        _                           => L["Feedback_Title_Feedback"]
    };

    private string GetTypeIcon() => _feedbackType switch
    {
        FeedbackType.Feedback       => "mdi-message-draw",
        FeedbackType.FeatureRequest => "mdi-lightbulb-outline",
        FeedbackType.Bug            => "mdi-bug-outline",
        _                           => "mdi-message-draw"
    };

    /// <summary>
    /// A new option list is created on every render.
    /// </summary>
    private List<SelectOption<FeedbackType>> GetTypeOptions() => new()
    {
        new(FeedbackType.Feedback,       L["Feedback_Type_Feedback"]),
        new(FeedbackType.FeatureRequest, L["Feedback_Type_FeatureRequest"]),
        new(FeedbackType.Bug,            L["Feedback_Type_Bug"])
    };

    private async Task Send()
    {
        try
        {
            // Gastronomie-Name und User-Name holen
            var gastro = await AppUtils.GetGastronomyAsync();
            // Missing gastronomy or user data falls back to placeholder text instead of failing.
            var gastroName = gastro?.Name ?? "Unbekannt";
            var gastroId = gastro?.Id?.ToString() ?? "?";
            var userName = await AppUtils.GetCurrentUserNameAsync() ?? "-";
            var appVersion = AppInfo.Current.VersionString;

            // Subject-Präfix
            var (prefix, typeLabel) = _feedbackType switch
            {
                FeedbackType.FeatureRequest => ("[Feature Request]", "Feature-Wunsch"),
                FeedbackType.Bug            => ("[Bug]", "Bug-Meldung"),
                _                           => ("[Feedback]", "Feedback")
            };

            // The type prefix always leads the subject; a blank subject leaves only the prefix and
            // a trailing space.
            var fullSubject = $"{prefix} {_subject}";

            // Body: Nachricht + Antwort-Mail + Systeminfo
            var replyEmailInfo = string.IsNullOrWhiteSpace(_replyEmail)
                ? ""
                : $"<br><b>Antwort an:</b> <a href=\"mailto:{System.Net.WebUtility.HtmlEncode(_replyEmail)}\">{System.Net.WebUtility.HtmlEncode(_replyEmail)}</a><br>";

            // The message is HTML-encoded before newlines become <br>. Reversing the order would
            // encode the inserted tags and show them as text.
            var htmlMessage = System.Net.WebUtility.HtmlEncode(_message).Replace("\n", "<br>");

            // The body consists of a bold heading with the type label and gastronomy name, the
            // message, the optional reply link, a rule, and a small block of user, gastronomy,
            // app-version and platform details.
            var fullMessage =
                $"<b>{typeLabel} von {gastroName}</b><br><br>" +
                $"{htmlMessage}<br>{replyEmailInfo}<br>" +
                $"<hr style=\"border:none;border-top:1px solid #ccc;margin:20px 0;\">" +
                $"<small style=\"color:#666;\">" +
                $"<b>Gesendet aus der Selretor App</b><br>" +
                $"Benutzer: {userName}<br>" +
                $"Gastronomie: {gastroName}<br>" +
                $"Gastro-ID: {gastroId}<br>" +
                $"App-Version: {appVersion}<br>" +
                $"Plattform: {DeviceInfo.Platform} ({DeviceInfo.VersionString})" +
                $"</small>";

            // E-Mail an Support senden
            var request = new ReqSendMail(
                subject: fullSubject,
                message: fullMessage,
                to: SupportEmail
            );

            // A null result from ApiCall sets no result and shows no toast, so the modal stays
            // open.
            var result = await AppUtils.ApiCall(() =>
            {
                // A new MessagesApi is created for each call.
                var messagesApi = new MessagesApi();
                return messagesApi.SendMailAsync(request); 
            });

            if (result != null)
            {
                await AppUtils.ShowToast(L["Feedback_Sent_Title"], L["Feedback_Sent_Message"]);
                // Setting true completes the task that Show returned.
                MBase.SetResult(true);
            }
        }
        catch (Exception ex)
        {
            // Fehler selbst melden → landet dann hoffentlich im Log
            await AppUtils.ShowToast(L["Error"], L["Feedback_SendError"]);
            // After the error toast and console line, the exception is rethrown to the caller of
            // Send. The modal stays open with no result set.
            Console.WriteLine($"Feedback send error: {ex.Message}");
            throw;
        }
    }

    private void Close()
    {
        // Setting false completes Show's task without sending anything.
        MBase.SetResult(false);
    }
}
