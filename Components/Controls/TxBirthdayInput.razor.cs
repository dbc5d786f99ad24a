/*
 * Text input for a date typed as dd.MM.yyyy that keeps the typed text apart from the bound
 * DateTime? Value. Typing only updates the text and the invalid flag unless CommitWhenValid is
 * set, in which case every parsable entry is pushed through ValueChanged at once. Enter or blur
 * commit a valid date, commit null for a blank field, or leave invalid text marked in place;
 * Escape restores the text from Value.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace ValreFen.Components.Controls;
public class TxBirthdayInput<TDate> : ComponentBase
{
    [Parameter] public string Label { get; set; }
    [Parameter] public string Placeholder { get; set; } = "dd.MM.yyyy";
    [Parameter] public string Class { get; set; }
    [Parameter] public string InputClass { get; set; }
    [Parameter] public bool Disabled { get; set; }

    [Parameter] public DateTime? Value { get; set; }
    [Parameter] public EventCallback<DateTime?> ValueChanged { get; set; }

    /// <summary>
    /// The initializer runs per instance, so each input gets its own id and the label's for
    /// attribute points at it.
    /// </summary>
    [Parameter] public string Id { get; set; } = $"txdate-{Guid.NewGuid():N}";

    [Parameter] public bool CommitWhenValid { get; set; } = false;

    private string text = "";
    private bool isInvalid = false;

    /// <summary>
    /// A fixed German culture with a fixed pattern makes parsing and display independent of the
    /// server's or browser's culture.
    /// </summary>
    private static readonly CultureInfo UiCulture = CultureInfo.GetCultureInfo("de-DE");
    private const string UiFmt = "dd.MM.yyyy";
    private const string IsoFmt = "yyyy-MM-dd";

    /// <summary>
    /// Text is replaced whenever it differs from Value's formatted form, which also overwrites
    /// partly typed text each time parameters are set again.
    /// </summary>
    protected override void OnParametersSet()
    {
        var expected = Value.HasValue ? Value.Value.ToString(UiFmt, UiCulture) : "";
        if (expected != text)
        {
            text = expected;
            isInvalid = false;
        }
    }

    private void OnInput(ChangeEventArgs e)
    {
        // A null event value becomes an empty string.
        text = e.Value?.ToString() ?? "";

        if (TryParseUser(text, out var dt))
        {
            isInvalid = false;
            // The callback is not awaited here; the handler continues without waiting for the
            // parent.
            if (CommitWhenValid)
                _ = ValueChanged.InvokeAsync(dt);
        }
        else
        {
            // Blank text counts as valid because it stands for no date, so only non-blank text
            // that fails to parse is flagged.
            isInvalid = !string.IsNullOrWhiteSpace(text);
        }
    }

    private async Task OnBlur(FocusEventArgs _) => await CommitIfValidOrKeepTextAsync();

    private async Task OnKeyDown(KeyboardEventArgs e)
    {
        if (e.Key == "Enter")
        {
            await CommitIfValidOrKeepTextAsync();
        }
        else if (e.Key == "Escape")
        {
            // Escape discards the typed text without invoking ValueChanged.
            text = Value.HasValue ? Value.Value.ToString(UiFmt, UiCulture) : "";
            isInvalid = false;
        }
    }

    private async Task CommitIfValidOrKeepTextAsync()
    {
        // After a successful commit the text is rewritten in canonical form, so surrounding spaces
        // are dropped and the field shows exactly what Value holds.
        if (TryParseUser(text, out var dt))
        {
            await ValueChanged.InvokeAsync(dt);
            text = dt.HasValue ? dt.Value.ToString(UiFmt, UiCulture) : "";
            isInvalid = false;
        }
        else
        {
            // Blank text commits null and clears the flag; non-blank unparsable text stays in the
            // field, marked invalid, and Value is left unchanged.
            isInvalid = !string.IsNullOrWhiteSpace(text);
            if (string.IsNullOrWhiteSpace(text))
            {
                await ValueChanged.InvokeAsync(null);
                isInvalid = false;
            }
        }
    }

    /// <summary>
    /// Returns true with null for blank input; otherwise the trimmed text must match dd.MM.yyyy
    /// exactly in de-DE, and any time part is dropped.
    /// </summary>
    private static bool TryParseUser(string s, out DateTime? dt)
    {
        dt = null;
        if (string.IsNullOrWhiteSpace(s)) return true;
        if (DateTime.TryParseExact(s.Trim(), UiFmt, UiCulture, DateTimeStyles.None, out var parsed))
        {
            dt = parsed.Date;
            return true;
        }
        return false;
    }
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-field " + Class);
        if (!string.IsNullOrEmpty(Label))
        {
            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "for", Id);
            builder.AddContent(4, Label);
            builder.CloseElement();
        }
        builder.OpenElement(5, "input");
        builder.AddAttribute(6, "id", Id);
        builder.AddAttribute(7, "type", "text");
        // input-invalid is appended only while isInvalid is set.
        builder.AddAttribute(8, "class", InputClass + " " + (isInvalid ? "input-invalid" : ""));
        builder.AddAttribute(9, "placeholder", Placeholder);
        builder.AddAttribute(10, "value", text);
        builder.AddAttribute(11, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
        builder.AddAttribute(12, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDown));
        builder.AddAttribute(13, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlur));
        // Blazor omits a false boolean attribute, so disabled appears in the markup only when
        // true.
        builder.AddAttribute(14, "disabled", Disabled);
        builder.CloseElement();
        builder.CloseElement();
    }
}
