/*
 * Renders a message delivery status as an icon plus localized text inside a form field, or as a
 * bare icon with a tooltip when ShowLabel is false. Status is matched case-insensitively to choose
 * the text and the icon, and it also forms a "status-" CSS class. Title or ErrorMessage feed the
 * tooltip.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls
{
    public class TxMessageStatus : ComponentBase
    {
        private const string ScopeId = "b-h40o4o2cmj";

        [Inject] private LocalizationService L { get; set; }

        [Parameter] public string Status { get; set; }
        [Parameter] public string Label { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string ErrorMessage { get; set; }
        [Parameter] public bool ShowLabel { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The compact branch returns early and uses its own sequence numbers, 18 to 24, so
            // they never collide with the full layout's 0 to 17.
            if (!ShowLabel)
            {
                builder.OpenElement(18, "span");
                builder.AddAttribute(19, "class", "tx-status-icononly " + CssClass + " " + Class);
                builder.AddAttribute(20, "title", TitleOrText);
                builder.AddAttribute(21, ScopeId);
                builder.OpenElement(22, "i");
                builder.AddAttribute(23, "class", "mdi " + Icon);
                builder.AddAttribute(24, ScopeId);
                builder.CloseElement();
                builder.CloseElement();
                return;
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-field " + Class);
            builder.AddAttribute(2, ScopeId);

            if (!string.IsNullOrEmpty(Label))
            {
                builder.OpenElement(3, "label");
                builder.AddAttribute(4, ScopeId);
                builder.AddContent(5, Label);
                builder.CloseElement();
            }

            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "tx-status " + CssClass);
            builder.AddAttribute(8, "title", TitleOrText);
            builder.AddAttribute(9, ScopeId);

            builder.OpenElement(10, "i");
            builder.AddAttribute(11, "class", "mdi " + Icon);
            builder.AddAttribute(12, ScopeId);
            builder.CloseElement();
            builder.AddMarkupContent(13, "\r\n            ");

            builder.OpenElement(14, "span");
            builder.AddAttribute(15, "class", "tx-status-label");
            builder.AddAttribute(16, ScopeId);
            builder.AddContent(17, Text);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Title wins outright, and whitespace-only values count as absent. Otherwise an error
        /// message is appended to the status text: Status "bounce" with ErrorMessage "Mailbox full"
        /// gives the localized bounce text followed by ": Mailbox full".
        /// </summary>
        private string TitleOrText
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Title))
                    return Title;

                if (!string.IsNullOrWhiteSpace(ErrorMessage))
                    return Text + ": " + ErrorMessage;

                return Text;
            }
        }

        /// <summary>
        /// Both "delivery" and "delivered" map to the same delivered text. Null, or any status not
        /// listed, falls to the localized Unknown.
        /// </summary>
        private string Text => Status?.ToLowerInvariant() switch
        {
            "delivery" => L["MessageStatus_Delivered"],
            "bounce" => L["MessageStatus_Bounce"],
            "complaint" => L["MessageStatus_SpamComplaint"],
            "sent" => L["MessageStatus_Sent"],
            "delivered" => L["MessageStatus_Delivered"],
            "notdelivered" => L["MessageStatus_NotDelivered"],
            "buffered" => L["MessageStatus_Buffered"],
            _ => L["Unknown"]
        };

        /// <summary>
        /// Statuses not listed share the help-circle icon with "buffered", and "sent" uses the same
        /// icon as delivered.
        /// </summary>
        private string Icon => Status?.ToLowerInvariant() switch
        {
            "delivery" => "mdi-email-check",
            "delivered" => "mdi-email-check",
            "bounce" => "mdi-close-circle",
            "notdelivered" => "mdi-close-circle",
            "complaint" => "mdi-alert-decagram",
            "sent" => "mdi-email-check",
            "buffered" => "mdi-help-circle",
            _ => "mdi-help-circle"
        };

        /// <summary>
        /// Unlike Text and Icon, this uses any status as given. An unlisted status such as
        /// "Deferred" yields "status-deferred" while the text reads Unknown; only a null status
        /// becomes "status-unknown".
        /// </summary>
        private string CssClass => "status-" + (Status ?? "unknown").ToLowerInvariant();
    }
}
