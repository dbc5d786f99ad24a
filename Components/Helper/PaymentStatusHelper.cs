/*
 * Renders a payment status string as a Blazor span that holds an icon and a German label.
 * RenderStatus returns a delegate, and GetStatusParts picks the icon class, CSS class and text for
 * it.
 */
using Microsoft.AspNetCore.Components;

namespace ValreFen.Components.Helper
{
    public static class PaymentStatusHelper
    {
        public static RenderFragment RenderStatus(string status)
        {
            return builder =>
            {
                // The lookup runs each time the fragment renders, not once when RenderStatus is
                // called.
                var (iconClass, cssClass, statusText) = GetStatusParts(status);

                // Sequence numbers rise from 0 in a fixed order. The element structure never
                // branches, so each number always identifies the same frame between renders.
                int seq = 0;
                builder.OpenElement(seq++, "span");
                builder.AddAttribute(seq++, "class", $"payment-status {cssClass}");

                builder.OpenElement(seq++, "i");
                builder.AddAttribute(seq++, "class", $"mdi {iconClass}");
                builder.CloseElement();

                builder.AddContent(seq++, " ");
                builder.AddContent(seq++, statusText);

                builder.CloseElement();
            };
        }

        private static (string iconClass, string cssClass, string statusText) GetStatusParts(string status)
        {
            // Lowercasing makes matching case-insensitive, so "CAPTURED" gives "Eingezogen". An
            // unknown value such as "Pending" is shown verbatim, with its original casing.
            return status?.ToLower() switch
            {
                "captured" => ("mdi-credit-card-check-outline", "status-ok", "Eingezogen"),
                "released" => ("mdi-credit-card-refund-outline", "status-unknown", "Freigegeben"),
                "authorised" => ("mdi-credit-card-outline", "status-ok", "Hinterlegt"),
                "requested" => ("mdi-credit-card-clock-outline", "status-warn", "Angefordert"),
                "failed" => ("mdi-credit-card-remove-outline", "status-error", "Fehlgeschlagen"),
                "refunded" => ("mdi-credit-card-refund", "status-warn", "Rückerstattet"),
                "" or null => ("mdi-credit-card-outline", "status-unknown", "–"),
                _ => ("mdi-credit-card-outline", "status-unknown", status ?? "?")
            };
        }
    }
}
