/*
 * Renders one danger-styled button whose tooltip and text are both the localized Delete string.
 * Its click goes straight to the parent's OnClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

/// <summary>
/// Red delete button with a trash icon and the localized "Delete" text, used in modal footers.
/// </summary>
public class TxDeleteButton : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;

    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    [Parameter] public bool Disabled { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "btn btn-danger tx-delete-button");
        // When Disabled is true the browser suppresses clicks, so OnClick is not raised. When it
        // is false, the attribute is dropped.
        builder.AddAttribute(3, "disabled", Disabled);
        builder.AddAttribute(4, "title", L["Delete"]);
        // The callback is passed as given and receives the MouseEventArgs of the click.
        builder.AddAttribute(5, "onclick", OnClick);
        builder.AddMarkupContent(6, "<i class=\"mdi mdi-delete-outline\"></i>");
        builder.OpenElement(7, "span");
        builder.AddContent(8, L["Delete"]);
        builder.CloseElement();
        builder.CloseElement();
    }
}
