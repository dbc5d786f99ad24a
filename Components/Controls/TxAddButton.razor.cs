/*
 * Renders a primary button with a plus icon and a text label, and forwards clicks to the OnClick
 * callback supplied by the parent. Id, CssClass and Disabled pass straight through to the button
 * element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

public class TxAddButton : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;

    [Parameter]
    public string? Id { get; set; }

    [Parameter]
    public string? Text { get; set; }

    [Parameter]
    public EventCallback OnClick { get; set; }

    [Parameter]
    public string? CssClass { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "id", Id);
        // CssClass is appended after the fixed classes; when it is null, the class string ends
        // with a trailing space.
        builder.AddAttribute(3, "class", "btn btn-primary tx-add-button " + CssClass);
        builder.AddAttribute(4, "disabled", Disabled);
        // Without Text, both the tooltip and the visible label fall back to the localized Add
        // string.
        builder.AddAttribute(5, "title", Text ?? L["Add"]);
        // Wraps OnClick so the mouse event arguments are dropped and the parent callback is
        // invoked with no argument.
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddMarkupContent(7, "<i class=\"mdi mdi-plus\"></i>");
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "class", "tx-add-text");
        builder.AddContent(10, Text ?? L["Add"]);
        builder.CloseElement();
        builder.CloseElement();
    }
}
