using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValreFen.Components.Controls;

/// <summary>
/// Checkbox with its label. Value is nullable: null shows unchecked, and a click reports true or
/// false. The box shows the Value its owner holds, so a change the owner refuses is undone.
/// </summary>
public class TxCheckbox : ComponentBase
{
    [Parameter] public string Id { get; set; } = $"txcheck-{Guid.NewGuid():N}";
    [Parameter] public string? Label { get; set; }
    /// <summary>Tooltip of the checkbox and its label.</summary>
    [Parameter] public string? Titel { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Style { get; set; }
    [Parameter] public bool Disabled { get; set; }

    [Parameter] public bool? Value { get; set; }
    [Parameter] public EventCallback<bool?> ValueChanged { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-field tx-checkbox " + Class);
        builder.AddAttribute(2, "style", Style);
        builder.AddAttribute(3, "title", Titel);
        builder.OpenElement(4, "label");
        builder.AddAttribute(5, "for", Id);
        builder.AddAttribute(6, "class", "checkbox-label" + (Disabled ? " disabled" : ""));
        builder.OpenElement(7, "input");
        builder.AddAttribute(8, "id", Id);
        builder.AddAttribute(9, "type", "checkbox");
        builder.AddAttribute(10, "checked", Value == true);
        builder.AddAttribute(11, "disabled", Disabled);
        builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();
        builder.OpenElement(13, "span");
        builder.AddContent(14, Label);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task OnChange(ChangeEventArgs e)
    {
        await ValueChanged.InvokeAsync(e.Value is bool b ? b : bool.TryParse(e.Value?.ToString(), out var p) && p);
    }
}
