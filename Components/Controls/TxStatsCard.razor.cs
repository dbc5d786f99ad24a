/*
 * Renders a statistic card with a title, an icon, a formatted value, an optional footer and, while
 * Loading is true, a spinner overlay on top. FormattedValue turns Value into text by a fixed order
 * of precedence, and VariantClass adds a modifier class built from Variant.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValreFen.Components.Controls
{
    public class TxStatsCard<T> : ComponentBase
    {
        private const string ScopeAttribute = "b-p6rn13pnup";

        [Parameter] public string? Class { get; set; }
        [Parameter] public string? Style { get; set; }
        [Parameter] public string Title { get; set; } = "";
        [Parameter] public string Icon { get; set; } = "mdi-information-outline";
        [Parameter] public string IconColor { get; set; } = "inherit";
        [Parameter] public string? FooterText { get; set; }
        [Parameter] public string? Variant { get; set; }
        [Parameter] public bool Loading { get; set; }
        [Parameter] public T? Value { get; set; }
        [Parameter] public EventCallback<T?> ValueChanged { get; set; }
        [Parameter] public string? Format { get; set; }
        [Parameter] public Func<T?, string>? Formatter { get; set; }

        /// <summary>
        /// Example: Variant "success" gives "tx-statcard--success"; a blank Variant gives "".
        /// </summary>
        private string VariantClass => string.IsNullOrWhiteSpace(Variant) ? "" : $"tx-statcard--{Variant}";

        /// <summary>
        /// Formatter takes precedence over Format, and Format over plain ToString.
        /// </summary>
        private string FormattedValue
        {
            get
            {
                if (Formatter is not null)
                    return Formatter(Value);

                // Format applies only when Value implements IFormattable. Example: the decimal
                // 1234.5 with "N1" under an en-US culture gives "1,234.5". A string Value ignores
                // Format.
                if (Value is IFormattable f && !string.IsNullOrWhiteSpace(Format))
                    return f.ToString(Format, System.Globalization.CultureInfo.CurrentCulture);

                // A null Value with no Formatter shows an em dash.
                return Value?.ToString() ?? "—";
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // A null Class or Variant leaves just "tx-statcard" with trailing spaces.
            builder.AddAttribute(1, "class", "tx-statcard " + VariantClass + " " + Class);
            builder.AddAttribute(2, "style", Style);
            builder.AddAttribute(3, ScopeAttribute);

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "title");
            builder.AddAttribute(6, ScopeAttribute);
            builder.AddContent(7, Title);
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n    ");

            builder.OpenElement(9, "i");
            builder.AddAttribute(10, "class", "mdi " + Icon);
            builder.AddAttribute(11, "aria-hidden", "true");
            // IconColor goes into the inline CSS color; the default "inherit" takes the
            // surrounding text colour.
            builder.AddAttribute(12, "style", "color:" + IconColor);
            builder.AddAttribute(13, ScopeAttribute);
            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n    ");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "value");
            builder.AddAttribute(17, ScopeAttribute);
            builder.AddContent(18, FormattedValue);
            builder.CloseElement();

            // The footer div is rendered only for non-blank text.
            if (!string.IsNullOrWhiteSpace(FooterText))
            {
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "footer");
                builder.AddAttribute(21, ScopeAttribute);
                builder.AddContent(22, FooterText);
                builder.CloseElement();
            }

            if (Loading)
            {
                // The mask is added last inside the card, so it follows all the content. It is raw
                // markup, so ScopeAttribute is written into the HTML string by hand.
                builder.AddMarkupContent(23, $"<div class=\"tx-statcard__mask\" {ScopeAttribute}><span class=\"spinner\" {ScopeAttribute}></span></div>");
            }

            builder.CloseElement();
        }
    }
}
