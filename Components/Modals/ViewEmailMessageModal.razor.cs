/*
 * Shows one email message as a read-only modal, with its render tree built by hand through a
 * RenderTreeBuilder. A caller passes the message to Show, which stores it and then awaits the
 * modal's result. The header, body and footer fragments all read that stored message each time
 * they render. The reservation and contact buttons raise the parent's callbacks. For a message
 * with no sent time, the footer offers a delete: after a confirmation and a successful API call,
 * the modal completes with true. A LoadMonitor built with StateHasChanged drives the header
 * spinner while the delete runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

public class ViewEmailMessageModal : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;
    
    /// <summary>
    /// Raised with the message's reservation id when the reservation button is clicked; this
    /// component does not close the modal itself.
    /// </summary>
    [Parameter] public EventCallback<int> OnOpenReservationRequested { get; set; }
    /// <summary>
    /// Raised with the message's ContactId exactly as stored when the contact button is clicked.
    /// </summary>
    [Parameter] public EventCallback<string> OnOpenContactRequested { get; set; }
    
    /// <summary>
    /// Assigned by the reference capture at the end of BuildRenderTree; Show, the Close button and
    /// a successful delete all go through it.
    /// </summary>
    private ModalBase<bool> MBase = null!;
    /// <summary>
    /// Stays null until Show stores a message, and the body then renders only the could-not-load
    /// notice.
    /// </summary>
    private ResEmailMessage? Msg;
    /// <summary>
    /// Created in OnInitialized so that it exists before the header first tests it for the spinner.
    /// </summary>
    private LoadMonitor IsLoading = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Two-column grid for the detail fields, which becomes a single column at widths of 500px
        // or less.
        builder.AddMarkupContent(0, "<style>\r\n    .emailContainer {\r\n        display: grid;\r\n        grid-template-columns: 1fr 1fr;\r\n        align-items: center;\r\n        gap: 20px 50px;\r\n    }\r\n\r\n    @media (max-width: 500px) {\r\n        .emailContainer {\r\n            grid-template-columns: 1fr;\r\n            gap: 20px 20px;\r\n        }\r\n    }\r\n</style>\r\n\r\n");
        builder.OpenComponent<ModalBase<bool>>(1);
        builder.AddComponentParameter(2, "Class", "modal--md");
        builder.AddComponentParameter(3, "id", "view-email");
        builder.AddAttribute(4, "Header", (RenderFragment)(header =>
        {
            header.AddContent(5, L["Messages_EmailDetails"]);
            if (IsLoading)
            {
                header.AddMarkupContent(6, "<span class=\"spinner small\" role=\"status\" style=\"color:white\"></span>");
            }
        }));
        builder.AddAttribute(7, "Body", (RenderFragment)(body =>
        {
            // Without a message the body ends early, so none of the fields below read a null Msg.
            if (Msg == null)
            {
                body.OpenElement(8, "div");
                body.AddAttribute(9, "class", "muted");
                body.AddContent(10, L["Messages_CouldNotLoad"]);
                body.CloseElement();
                return;
            }

            body.OpenElement(11, "div");
            body.AddAttribute(12, "class", "emailContainer");

            body.OpenElement(13, "div");
            body.AddAttribute(14, "class", "form-field");
            body.OpenElement(15, "label");
            body.AddContent(16, L["Messages_ReservationId"]);
            body.CloseElement();
            body.AddMarkupContent(17, "\r\n                    ");
            body.OpenElement(18, "button");
            body.AddAttribute(19, "class", "btn btn-small");
            body.AddAttribute(20, "title", L["Messages_OpenReservation"]);
            // The handler reads ReservationId only when it has a value, so clicking the button
            // does nothing when the message has no reservation; the button is rendered
            // regardless.
            body.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Msg.ReservationId.HasValue ? OnOpenReservation(Msg.ReservationId.Value) : Task.CompletedTask));
            // The button text is the nullable id itself, so a message with no reservation renders
            // an empty button.
            body.AddContent(22, Msg.ReservationId);
            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(23, "\r\n\r\n                ");

            body.OpenElement(24, "div");
            body.AddAttribute(25, "class", "form-field");
            body.OpenElement(26, "label");
            body.AddContent(27, L["Contact"]);
            body.CloseElement();
            body.AddMarkupContent(28, "\r\n                    ");
            body.OpenElement(29, "button");
            body.AddAttribute(30, "class", "btn btn-small");
            body.AddAttribute(31, "title", L["Messages_OpenContact"]);
            body.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnOpenContact(Msg.ContactId)));
            body.AddContent(33, Msg.ContactName);
            body.CloseElement();
            body.CloseElement();
            body.AddMarkupContent(34, "\r\n\r\n                ");

            body.OpenComponent<TxInput<string>>(35);
            body.AddComponentParameter(36, "Label", L["Subject"]);
            body.AddComponentParameter(37, "Value", Msg.Subject);
            body.AddComponentParameter(38, "Disabled", true);
            body.CloseComponent();
            body.AddMarkupContent(39, "\r\n                ");

            body.OpenComponent<TxInput<string>>(40);
            body.AddComponentParameter(41, "Label", L["Recipient"]);
            body.AddComponentParameter(42, "Value", Msg.RecipientEmail);
            body.AddComponentParameter(43, "Disabled", true);
            body.CloseComponent();
            body.AddMarkupContent(44, "\r\n                ");

            body.OpenComponent<TxInput<string>>(45);
            body.AddComponentParameter(46, "Label", L["Messages_SentAt"]);
            // A blank SentTime shows the localized pending text. For example, both "" and "  "
            // show Messages_Pending rather than an empty field.
            body.AddComponentParameter(47, "Value", string.IsNullOrWhiteSpace(Msg.SentTime) ? L["Messages_Pending"] : Msg.SentTime);
            body.AddComponentParameter(48, "Disabled", true);
            body.CloseComponent();
            body.AddMarkupContent(49, "\r\n                ");

            body.OpenComponent<TxInput<string>>(50);
            body.AddComponentParameter(51, "Label", L["Messages_StatusReceivedAt"]);
            // DeliveredTime is shown as stored, with no fallback text when it is blank.
            body.AddComponentParameter(52, "Value", Msg.DeliveredTime);
            body.AddComponentParameter(53, "Disabled", true);
            body.CloseComponent();
            body.AddMarkupContent(54, "\r\n                ");

            body.OpenComponent<TxMessageStatus>(55);
            body.AddComponentParameter(56, "Label", L["Status"]);
            body.AddComponentParameter(57, "Status", Msg.DeliverStatus);
            body.CloseComponent();

            body.CloseElement();
            body.AddMarkupContent(58, "<div class=\"divider\"></div>\r\n            ");

            body.OpenElement(59, "h3");
            body.AddAttribute(60, "style", "margin-bottom:5px");
            body.AddContent(61, L["Message"]);
            body.AddContent(62, ":");
            body.CloseElement();

            // The error field appears only when ErrorMessage has non-whitespace text.
            if (!string.IsNullOrWhiteSpace(Msg.ErrorMessage))
            {
                body.OpenComponent<TxInput<string>>(63);
                body.AddComponentParameter(64, "Label", "Error");
                body.AddComponentParameter(65, "Value", Msg.ErrorMessage);
                body.AddComponentParameter(66, "Disabled", true);
                body.CloseComponent();
            }

            body.OpenComponent<EmailHtmlBlock>(67);
            // The message text is handed to EmailHtmlBlock as HTML rather than shown as a plain
            // value.
            body.AddComponentParameter(68, "Html", Msg.MessageText);
            body.CloseComponent();
        }));
        builder.AddAttribute(69, "Footer", (RenderFragment)(footer =>
        {
            footer.OpenElement(70, "div");
            footer.AddAttribute(71, "class", "modal-footer-left");
            // Delete is offered only for unsent messages. The test here is IsNullOrEmpty, while
            // the sent-at field uses IsNullOrWhiteSpace. So a SentTime of "  " shows as pending
            // but still hides the delete button.
            if (Msg != null && string.IsNullOrEmpty(Msg.SentTime))
            {
                footer.OpenComponent<TxDeleteButton>(72);
                footer.AddComponentParameter(73, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnDelete));
                footer.CloseComponent();
            }
            footer.CloseElement();
            footer.AddMarkupContent(74, "\r\n        ");
            footer.OpenElement(75, "div");
            footer.AddAttribute(76, "class", "modal-footer-right");
            footer.OpenElement(77, "button");
            footer.AddAttribute(78, "class", "btn");
            // Closing goes through the captured ModalBase, so the result Show receives comes from
            // ModalBase's own Close handling.
            footer.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MBase.Close));
            footer.AddContent(80, L["Close"]);
            footer.CloseElement();
            footer.CloseElement();
        }));
        // Stores the rendered ModalBase instance so that Show, Close and SetResult can reach it.
        builder.AddComponentReferenceCapture(81, value => MBase = (ModalBase<bool>)value);
        builder.CloseComponent();
    }
    
    protected override void OnInitialized()
    {
        IsLoading = new LoadMonitor(StateHasChanged);
    }
    
    /// <summary>
    /// Msg is set before awaiting the modal, so the first render of the body already sees the
    /// message. The task finishes only when the modal produces a result; a successful delete
    /// produces true.
    /// </summary>
    public async Task<bool> Show(ResEmailMessage msg)
    {
        Msg = msg;
        return await MBase.Show();
    }

    private async Task OnOpenReservation(int reservationId)
    {
        await OnOpenReservationRequested.InvokeAsync(reservationId);
    }

    private async Task OnOpenContact(string contactId)
    {
        await OnOpenContactRequested.InvokeAsync(contactId);
    }

    /// <summary>
    /// One API client per component instance, shared by every delete made from this modal.
    /// </summary>
    private readonly MessagesApi api = new();

    private async Task OnDelete()
    {
        // A missing message or message id ends the handler silently, before any dialog is shown.
        var id = Msg?.MessageId;
        if (id == null) return;

        // Nothing is deleted unless the user picks the YES option of this confirmation.
        var choice = await AppUtils.TxDialogInternal.ShowYesNo(
            L["Messages_DeleteMessage"],
            L["Messages_DeleteFromOutbox"],
            L["Delete"],
            L["Cancel"],
            "btn btn-danger");
        if (choice != TxDialog.Option.YES) return;

        // The loading scope lasts until the method returns, so the spinner also covers the toasts
        // shown below.
        using var _ = IsLoading.Begin();

        try
        {
            // The response may be null, and only an explicit Success of true counts as deleted.
            var res = await AppUtils.ApiCall(() => api.DeleteMessageAsync(id));
            if (res?.Success == true)
            {
                await AppUtils.ShowToast(L["Deleted"], L["Messages_Deleted"]);
                // Completes the pending Show call with true, which tells the caller the message is
                // gone.
                MBase.SetResult(true);
            }
            else
            {
                // Uses the server's error text when there is one; otherwise, as with a null
                // response, it falls back to the localized delete error.
                await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Messages_DeleteError"]);
            }
        }
        catch (Exception ex)
        {
            // An exception is reported only as a toast, and the modal stays open without a result.
            await AppUtils.ShowToast(L["Error"], ex.Message);
        }
    }
}
