using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValreFen.Components.Controls;

/// <summary>
/// Labelled input field bound to Value. The typed text is converted to TItem (string, int?,
/// decimal?, ...) when the field changes; text that does not convert leaves Value unchanged.
/// </summary>
public class TxInput<TItem> : ComponentBase
{
    [Parameter] public string Id { get; set; } = $"txinput-{Guid.NewGuid():N}";
    [Parameter] public string? Label { get; set; }
    [Parameter] public string? LabelClass { get; set; }
    /// <summary>When set, the label is a link (e.g. tel: or mailto:).</summary>
    [Parameter] public string? LabelHref { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Style { get; set; }
    [Parameter] public string? InputClass { get; set; }
    [Parameter] public string Type { get; set; } = "text";
    [Parameter] public string? Step { get; set; }
    [Parameter] public string? Placeholder { get; set; }
    /// <summary>Unit or short hint shown after the field, e.g. "mm".</summary>
    [Parameter] public string? Hint { get; set; }
    /// <summary>Tooltip of the field.</summary>
    [Parameter] public string? Titel { get; set; }
    [Parameter] public bool Disabled { get; set; }

    [Parameter] public TItem? Value { get; set; }
    [Parameter] public EventCallback<TItem> ValueChanged { get; set; }

    /// <summary>
    /// A number field always carries invariant text ("12.5"); a text field shows and reads numbers
    /// in the app's German form ("12,5"), as TxBirthdayInput does with dates.
    /// </summary>
    private CultureInfo Culture => Type == "number" ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo("de-DE");

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-field " + Class);
        builder.AddAttribute(2, "style", Style);
        builder.AddAttribute(3, "title", Titel);

        if (!string.IsNullOrEmpty(Label))
        {
            builder.OpenElement(4, "label");
            builder.AddAttribute(5, "for", Id);
            builder.AddAttribute(6, "class", LabelClass);
            if (!string.IsNullOrEmpty(LabelHref))
            {
                builder.OpenElement(7, "a");
                builder.AddAttribute(8, "href", LabelHref);
                builder.AddContent(9, Label);
                builder.CloseElement();
            }
            else
            {
                builder.AddContent(10, Label);
            }
            builder.CloseElement();
        }

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "tx-input-container");
        builder.OpenElement(13, "input");
        builder.AddAttribute(14, "id", Id);
        builder.AddAttribute(15, "type", Type);
        builder.AddAttribute(16, "class", InputClass);
        builder.AddAttribute(17, "step", Step);
        builder.AddAttribute(18, "placeholder", Placeholder);
        builder.AddAttribute(19, "disabled", Disabled);
        builder.AddAttribute(20, "value", BindConverter.FormatValue(Value, Culture));
        builder.AddAttribute(21, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        if (!string.IsNullOrEmpty(Hint))
        {
            builder.OpenElement(22, "span");
            builder.AddAttribute(23, "class", "tx-input-hint");
            builder.AddContent(24, Hint);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    private async Task OnChange(ChangeEventArgs e)
    {
        var text = e.Value?.ToString();
        // An emptied numeric field means no value, not a parse error.
        if (string.IsNullOrEmpty(text) && typeof(TItem) != typeof(string))
        {
            Value = default;
            await ValueChanged.InvokeAsync(Value);
            return;
        }
        if (BindConverter.TryConvertTo<TItem>(text, Culture, out var v))
        {
            Value = v;
            await ValueChanged.InvokeAsync(v);
        }
    }
}
