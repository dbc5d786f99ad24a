/*
 * Shows a dropdown whose trigger button displays the label and icon of the option matching Value,
 * and opens a TxSelectPopup<T> below it. Clicking the button flips IsOpen, and the popup exists in
 * the render tree only while IsOpen is true. The popup reports back through three callbacks:
 * OnChoose reports the value and closes, OnActionChoose reports it and stays open, and OnCancel
 * just closes. Value is never assigned here; choices go out through ValueChanged, so the trigger
 * text changes only after the parent passes the new Value back in. The button's id, fixed at
 * initialization, is the anchor the popup positions against.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ValreFen.Components.Controls;

public class TxSelect<T> : ComponentBase
{
    [Inject] private IJSRuntime JS { get; set; } = null!;

    [Parameter] public string? Id { get; set; }
    [Parameter] public string? Label { get; set; }
    [Parameter] public string? Title { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public string? Style { get; set; }
    [Parameter] public string? ButtonStyle { get; set; }
    [Parameter] public string? LabelClass { get; set; }
    [Parameter] public string? SelectClass { get; set; }
    [Parameter] public string Placeholder { get; set; } = "";
    [Parameter] public bool ButtonIconOnly { get; set; }
    [Parameter] public string? PlaceholderIcon { get; set; }
    [Parameter] public string EmptyLabel { get; set; } = "";

    [Parameter] public IEnumerable<SelectOption<T>>? Options { get; set; }
    [Parameter] public T? Value { get; set; }
    [Parameter] public EventCallback<T> ValueChanged { get; set; }

    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool ShowEmptyOption { get; set; }
    [Parameter] public bool ShowSearch { get; set; }

    const string CssScope = "b-tquw48bpn7";

    /// <summary>
    /// Drives both aria-expanded on the trigger and whether the popup component is rendered.
    /// </summary>
    bool IsOpen;
    /// <summary>
    /// Must equal the trigger button's id, because the popup receives it as AnchorId and FocusAsync
    /// looks the button up by it.
    /// </summary>
    string _anchorId = "";

    protected override void OnInitialized()
    {
        // Uses Id when given, otherwise generates one such as "txsel-anchor-" plus 32 hex digits.
        // It is set only once, so a later change to Id does not move the anchor.
        _anchorId = !string.IsNullOrEmpty(Id) ? Id : $"txsel-anchor-{Guid.NewGuid():N}";
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-field " + Class);
        builder.AddAttribute(2, "style", Style);
        builder.AddAttribute(3, "title", Title);
        builder.AddAttribute(4, CssScope);

        if (!string.IsNullOrEmpty(Label))
        {
            builder.OpenElement(5, "label");
            builder.AddAttribute(6, "class", LabelClass);
            builder.AddAttribute(7, CssScope);
            builder.AddContent(8, Label);
            builder.CloseElement();
        }

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "tx-select-container");
        builder.AddAttribute(11, CssScope);

        builder.OpenElement(12, "button");
        builder.AddAttribute(13, "type", "button");
        builder.AddAttribute(14, "id", _anchorId);
        builder.AddAttribute(15, "class", "btn tx-select-trigger " + SelectClass);
        builder.AddAttribute(16, "style", ButtonStyle);
        builder.AddAttribute(17, "disabled", Disabled);
        builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        builder.AddAttribute(19, "aria-haspopup", "listbox");
        builder.AddAttribute(20, "aria-expanded", IsOpen ? "true" : "false");
        builder.AddAttribute(21, CssScope);

        // Icon-only mode needs a resolved icon; without one the button falls back to showing the
        // label.
        if (ButtonIconOnly && !string.IsNullOrWhiteSpace(CurrentIcon))
        {
            builder.OpenElement(22, "i");
            builder.AddAttribute(23, "class", "mdi " + CurrentIcon + " tx-select-icon-only");
            builder.AddAttribute(24, CssScope);
            builder.CloseElement();
        }
        else
        {
            if (!string.IsNullOrWhiteSpace(CurrentIcon))
            {
                builder.OpenElement(25, "i");
                builder.AddAttribute(26, "class", "mdi " + CurrentIcon + " tx-select-icon");
                builder.AddAttribute(27, CssScope);
                builder.CloseElement();
            }

            builder.OpenElement(28, "span");
            builder.AddAttribute(29, "class", "tx-select-value");
            builder.AddAttribute(30, CssScope);
            builder.AddContent(31, CurrentLabel);
            builder.CloseElement();
        }

        builder.AddMarkupContent(32, $"<i class=\"mdi mdi-menu-down tx-select-caret\" {CssScope}></i>");
        builder.CloseElement();

        // While closed no popup is rendered, so any state held inside the popup is gone on the
        // next open.
        if (IsOpen)
        {
            builder.OpenComponent<TxSelectPopup<T>>(33);
            builder.AddComponentParameter(34, "AnchorId", _anchorId);
            builder.AddComponentParameter(35, "Options", Options);
            builder.AddComponentParameter(36, "Value", Value);
            builder.AddComponentParameter(37, "Placeholder", Placeholder);
            builder.AddComponentParameter(38, "ShowSearch", ShowSearch);
            builder.AddComponentParameter(39, "ShowEmptyOption", ShowEmptyOption);
            builder.AddComponentParameter(40, "EmptyLabel", EmptyLabel);
            // Each callback is bound to this component, so invoking it from the popup re-renders
            // the select.
            builder.AddComponentParameter(41, "OnChoose", EventCallback.Factory.Create<T>(this, OnChoose));
            builder.AddComponentParameter(42, "OnActionChoose", EventCallback.Factory.Create<T>(this, OnActionChoose));
            builder.AddComponentParameter(43, "OnCancel", EventCallback.Factory.Create(this, Close));
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    /// Ustawia fokus na przycisku rozwijania listy.
    public async Task FocusAsync()
    {
        // Serializing the id produces a quoted, escaped JavaScript string literal, so the id is
        // embedded in the evaluated script as a string.
        await JS.InvokeVoidAsync("eval", $"document.getElementById({JsonSerializer.Serialize(_anchorId)})?.focus()");
    }

    string CurrentLabel
    {
        get
        {
            // The default of T counts as no selection. For example, with T = int a Value of 0
            // shows the placeholder even if an option has Value 0.
            if (Value is not null && !EqualityComparer<T>.Default.Equals(Value, default!))
            {
                var match = Options?.FirstOrDefault(o => EqualityComparer<T>.Default.Equals(o.Value, Value));
                // An option's label wins; if no option matches, the value's own text is shown, and
                // an empty string if that is null.
                return match?.Label ?? Convert.ToString(Value) ?? "";
            }
            // Placeholder defaults to an empty string, so the button shows no text unless a
            // placeholder is set; " --- " appears only when Placeholder is null.
            return Placeholder ?? " --- ";
        }
    }

    string? CurrentIcon
    {
        get
        {
            if (Value is not null && !EqualityComparer<T>.Default.Equals(Value, default!))
            {
                var match = Options?.FirstOrDefault(o => EqualityComparer<T>.Default.Equals(o.Value, Value));
                // A matching option with no icon, or no matching option, gives null, and then no
                // icon element is rendered.
                return match?.Icon;
            }
            return PlaceholderIcon;
        }
    }

    void Toggle()
    {
        // A disabled select never opens, even though the button itself is also disabled.
        if (!Disabled) IsOpen = !IsOpen;
    }

    void Close() => IsOpen = false;

    /// <summary>
    /// Reports the choice before closing, so the parent receives the value first and the popup is
    /// then removed.
    /// </summary>
    async Task OnChoose(T newValue)
    {
        await ValueChanged.InvokeAsync(newValue);
        Close();
    }

    async Task OnActionChoose(T newValue)
    {
        // Zmienia wartość bez zamykania popupu.
        await ValueChanged.InvokeAsync(newValue);
        StateHasChanged();
    }
}
