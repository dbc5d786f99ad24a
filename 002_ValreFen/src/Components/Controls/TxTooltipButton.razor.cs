using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace ValreFen.Components.Controls
{
    /// <summary>
    /// Icon button that toggles a tip panel. A full-screen overlay, rendered while the tip is open,
    /// closes it on any outside click.
    /// </summary>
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
        [Parameter] public bool AllowHtml { get; set; } = false;
        private bool showTip;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            if (showTip)
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "tx-tip-overlay");
                __builder.AddAttribute(2, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Hide));
                __builder.AddAttribute(3, "b-83fhlomwb4");
                __builder.CloseElement();
            }
            __builder.OpenElement(4, "span");
            __builder.AddAttribute(5, "class", "tx-tip-wrap");
            // Clicks inside the wrapper do not reach the overlay, so clicking the tip itself does
            // not close it.
            __builder.AddEventStopPropagationAttribute(6, "onclick", true);
            __builder.AddAttribute(7, "b-83fhlomwb4");
            __builder.OpenElement(8, "button");
            __builder.AddAttribute(9, "type", "button");
            __builder.AddAttribute(10, "class", "btn btn-icon " + (Class));
            __builder.AddAttribute(11, "title", Title);
            __builder.AddAttribute(12, "aria-label", AriaLabel);
            // The trailing border rule comes after the caller's Style, so it wins over any
            // border-width set there.
            __builder.AddAttribute(13, "style", $"{Style}; border-width:0");
            __builder.AddAttribute(14, "disabled", Disabled);
            __builder.AddAttribute(15, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Toggle));
            __builder.AddAttribute(16, "b-83fhlomwb4");
            if (!string.IsNullOrWhiteSpace(Icon))
            {
                __builder.OpenElement(17, "i");
                __builder.AddAttribute(18, "class", "mdi " + (Icon));
                __builder.AddAttribute(19, "style", IconStyle);
                __builder.AddAttribute(20, "b-83fhlomwb4");
                __builder.CloseElement();
            }
            __builder.AddContent(21, ChildContent);
            __builder.CloseElement();
            // With empty Text, Toggle still sets showTip and shows the overlay, but no panel
            // appears.
            if (showTip && !string.IsNullOrWhiteSpace(Text))
            {
                __builder.OpenElement(22, "div");
                __builder.AddAttribute(23, "class", "tx-tip");
                __builder.AddAttribute(24, "role", "tooltip");
                __builder.AddAttribute(25, "b-83fhlomwb4");
                __builder.OpenElement(26, "button");
                __builder.AddAttribute(27, "type", "button");
                __builder.AddAttribute(28, "class", "tx-tip-close");
                __builder.AddAttribute(29, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Hide));
                __builder.AddAttribute(30, "b-83fhlomwb4");
                __builder.AddMarkupContent(31, "<i class=\"mdi mdi-close\" b-83fhlomwb4></i>");
                __builder.CloseElement();
                if (AllowHtml)
                {
                    // Text is inserted as raw markup without encoding, so with AllowHtml any HTML
                    // in Text reaches the page as it is.
                    __builder.AddContent(32, (MarkupString)Text);
                }
                else
                {
                    __builder.AddContent(33, Text);
                }
                __builder.CloseElement();
            }

            __builder.CloseElement();
        }

        private async Task Toggle()
        {
            showTip = !showTip;
            // Runs after the flip, so the OnClick handler sees the new tip state, and a re-render
            // follows when it completes.
            if (OnClick.HasDelegate)
            {
                await OnClick.InvokeAsync();
            }
        }

        private void Hide()
        {
            showTip = false;
        }
    }
}
