/*
 * Renders a minus and a plus button that only raise OnMinus and OnPlus. The value they step, and
 * any bounds on it, are kept by the parent, which re-renders this control with new titles or a new
 * DisabledMinus.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValreFen.Components.Controls;

/// <summary>
/// A pair of minus/plus buttons that step a value kept by the parent (day, time, persons).
/// </summary>
public class TxPlusMinus : ComponentBase
{
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? MinusTitle { get; set; }
    [Parameter] public string? PlusTitle { get; set; }
    [Parameter] public bool DisabledMinus { get; set; }
    [Parameter] public EventCallback OnMinus { get; set; }
    [Parameter] public EventCallback OnPlus { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tx-plusminus " + Class);
        builder.OpenElement(2, "button");
        builder.AddAttribute(3, "type", "button");
        builder.AddAttribute(4, "class", "btn btn-icon tx-minus");
        builder.AddAttribute(5, "title", MinusTitle);
        // Only the minus side can be disabled. The plus button has no disabled state, so an upper
        // limit must be enforced in the parent's OnPlus.
        builder.AddAttribute(6, "disabled", DisabledMinus);
        // Clicks pass straight to the parent's callback, with no arguments and no checks here.
        builder.AddAttribute(7, "onclick", OnMinus);
        builder.AddMarkupContent(8, "<i class=\"mdi mdi-minus\"></i>");
        builder.CloseElement();
        builder.OpenElement(9, "button");
        builder.AddAttribute(10, "type", "button");
        builder.AddAttribute(11, "class", "btn btn-icon tx-plus");
        builder.AddAttribute(12, "title", PlusTitle);
        builder.AddAttribute(13, "onclick", OnPlus);
        builder.AddMarkupContent(14, "<i class=\"mdi mdi-plus\"></i>");
        builder.CloseElement();
        builder.CloseElement();
    }
}
