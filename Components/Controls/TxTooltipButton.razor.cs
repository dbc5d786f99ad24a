/*
 * Icon button that opens a tooltip panel showing Text; the panel closes through its close button
 * or a click on the overlay drawn while it is open. A single showTip flag drives both the overlay
 * and the panel. Toggle flips the flag and then calls the caller's OnClick, and Hide clears it.
 * Clicks inside the wrapper span stop propagating, so using the button or the panel does not also
 * trigger click handlers on ancestor elements.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace ValreFen.Components.Controls
{
    public class TxTooltipButton : ComponentBase
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public string Text { get; set; } = "";
        [Parameter] public string Icon { get; set; } = "mdi-information-outline";
        [Parameter] public string IconStyle { get; set; } = "";
        [Parameter] public string Class { get; set; } = "";
        [Parameter] public string Style { get; set; } = "";
        [Parameter] public EventCallback OnClick { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string AriaLabel { get; set; } = "Info";
        [Parameter] public bool Disabled { get; set; } = false;
        /// <summary>
        /// When true, Text is rendered as raw HTML through MarkupString. Otherwise it is encoded as
        /// plain text.
        /// </summary>
        [Parameter] public bool AllowHtml { get; set; } = false;
        private bool showTip;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // The overlay is drawn whenever showTip is set, even when a blank Text means no panel
            // appears.
            if (showTip)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "tx-tip-overlay");
                builder.AddAttribute(2, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Hide));
                builder.AddAttribute(3, "b-83fhlomwb4");
                builder.CloseElement();
            }
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "tx-tip-wrap");
            builder.AddEventStopPropagationAttribute(6, "onclick", true);
            builder.AddAttribute(7, "b-83fhlomwb4");
            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "type", "button");
            // Class is appended after the fixed btn btn-icon classes.
            builder.AddAttribute(10, "class", "btn btn-icon " + (Class));
            builder.AddAttribute(11, "title", Title);
            builder.AddAttribute(12, "aria-label", AriaLabel);
            // Example: an empty Style gives ; border-width:0 as the style value.
            builder.AddAttribute(13, "style", $"{Style}; border-width:0");
            builder.AddAttribute(14, "disabled", Disabled);
            builder.AddAttribute(15, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Toggle));
            builder.AddAttribute(16, "b-83fhlomwb4");
            // A blank Icon renders no i element, leaving only ChildContent inside the button.
            if (!string.IsNullOrWhiteSpace(Icon))
            {
                builder.OpenElement(17, "i");
                builder.AddAttribute(18, "class", "mdi " + (Icon));
                builder.AddAttribute(19, "style", IconStyle);
                builder.AddAttribute(20, "b-83fhlomwb4");
                builder.CloseElement();
            }
            builder.AddContent(21, ChildContent);
            builder.CloseElement();
            // The panel needs both the open flag and non-blank Text.
            if (showTip && !string.IsNullOrWhiteSpace(Text))
            {
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "tx-tip");
                builder.AddAttribute(24, "role", "tooltip");
                builder.AddAttribute(25, "b-83fhlomwb4");
                builder.OpenElement(26, "button");
                builder.AddAttribute(27, "type", "button");
                builder.AddAttribute(28, "class", "tx-tip-close");
                builder.AddAttribute(29, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Hide));
                builder.AddAttribute(30, "b-83fhlomwb4");
                builder.AddMarkupContent(31, "<i class=\"mdi mdi-close\" b-83fhlomwb4></i>");
                builder.CloseElement();
                if (AllowHtml)
                {
                    builder.AddContent(32, (MarkupString)Text);
                }
                else
                {
                    builder.AddContent(33, Text);
                }
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        private async Task Toggle()
        {
            // The flag flips before OnClick is awaited, so the callback runs on both opening and
            // closing.
            showTip = !showTip;
            if (OnClick.HasDelegate)
            {
                await OnClick.InvokeAsync();
            }
        }

        private void Hide()
        {
            // Called from both the overlay and the panel's close button. Unlike Toggle, it never
            // calls OnClick.
            showTip = false;
        }
    }
}
