using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

/// <summary>
/// Search field that reports each keystroke through ValueChanged and OnInputChanged, and reports an
/// explicit search (Enter or the magnifier button) through OnSearch.
/// </summary>
public class TxSearchInput : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;

    /// <summary>
    /// Set Id when a results popup is used: the popup uses it as its anchor, and ArrowDown only
    /// moves focus into the results when it is non-blank.
    /// </summary>
    [Parameter] public string? Id { get; set; }          // deterministyczne id pola -> anchor popupu
    [Parameter] public string Value { get; set; } = "";
    [Parameter] public EventCallback<string> ValueChanged { get; set; }

    // Oparta na wartości (filtrowanie na żywo) — po wpisaniu.
    [Parameter] public EventCallback<string?> OnInputChanged { get; set; }

    // Wyzwalane przyciskiem szkła lub Enter — czyli "kliknięcie wyszukiwania".
    [Parameter] public EventCallback OnSearch { get; set; }
    [Parameter] public EventCallback OnCleared { get; set; }
    [Parameter] public string Class { get; set; } = "";

    /// Odpal fokusowanie pola po pierwszym renderze — dla modali i stron,
    /// gdzie pole ma od razu zbierać wpisany tekst.
    [Parameter] public bool AutoFocus { get; set; }

    // --- Placeholder/wyszukiwanie ---
    /// Podpowiedź w polu — jeśli null, używane zostanie tłumaczenie "Search".
    [Parameter] public string? Placeholder { get; set; }

    /// Wyłącz wyszukanie (i czyszczenie) input.
    [Parameter] public bool Disabled { get; set; }

    /// Pole bez ramki.
    [Parameter] public bool InputBorderless { get; set; }

    /// Typ pola input; dla "number" odrzucane są wpisy niebędące liczbą całkowitą.
    [Parameter] public string InputType { get; set; } = "text";

    /// Pokaż ikonę lupy.
    [Parameter] public bool ShowIcon { get; set; } = true;

    /// Pokaż przycisk czyszczenia, gdy pole nie jest puste.
    [Parameter] public bool ShowClearButton { get; set; } = true;

    /// Pokaż przycisk wyszukania niezależnie od zawartości.
    [Parameter] public bool ShowSearchButton { get; set; }

    /// Gdy false, wyszukanie przy pustym polu jest zablokowane.
    [Parameter] public bool AllowEmptySearch { get; set; } = true;

    [Parameter] public string? SearchButtonAriaLabel { get; set; }

    /// <summary>
    /// The search hint falls back to the localized "Search" text only when Placeholder is null, so
    /// an empty string gives an empty hint.
    /// </summary>
    private string DisplayPlaceholder => Placeholder ?? L["Search"];

    private string DisplayAriaLabel => SearchButtonAriaLabel ?? L["Search"];

    /// <summary>
    /// Focus is queued only when AutoFocus changes from false to true, so a re-render with
    /// AutoFocus still true does not take focus back.
    /// </summary>
    protected override void OnParametersSet()
    {
        // Fokus ustawiamy po pierwszym renderze — JS interop nie działa w OnParametersSet.
        if (AutoFocus && !_lastAutoFocus)
            _pendingFocus = true;
        _lastAutoFocus = AutoFocus;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The flag is cleared before awaiting, so a render that happens during the focus call does
        // not run it a second time.
        if (_pendingFocus)
        {
            _pendingFocus = false;
            try { await _inputRef.FocusAsync(); }
            catch { /* element mógł zostać odłączony — ignorujemy */ }
        }
    }

    /// Odpal fokus z zewnątrz — np. z rodzica po otwarciu popupu.
    public async Task FocusAsync() => await _inputRef.FocusAsync();

    // ----- Logika renderu -----

    const string CssScope = "b-4ksn42yr9h";

    ElementReference _inputRef;
    bool _pendingFocus;
    bool _lastAutoFocus;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", Id);
        // The optional classes leave empty slots and extra spaces when they are off; that is
        // harmless in a class list.
        builder.AddAttribute(2, "class",
            $"tx-search-input {Class} {(ShowIcon ? "has-icon" : "")} {(ShowSearchButton ? "has-search" : "")} {(InputBorderless ? "borderless" : "")}");
        // The scope attribute must also be added to every element and markup string below, or the
        // component's scoped styles will not match them.
        builder.AddAttribute(3, CssScope);

        if (ShowIcon)
            builder.AddMarkupContent(4, $"<i class=\"mdi mdi-magnify search-icon\" {CssScope}></i>");

        builder.OpenElement(5, "input");
        builder.AddAttribute(6, "type", InputType);
        builder.AddAttribute(7, "value", Value);
        builder.AddAttribute(8, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInlineInput));
        builder.AddAttribute(9, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));
        builder.AddAttribute(10, "placeholder", DisplayPlaceholder);
        builder.AddAttribute(11, "disabled", Disabled);
        builder.AddAttribute(12, "autocomplete", "off");
        builder.AddAttribute(13, CssScope);
        builder.AddElementReferenceCapture(14, r => _inputRef = r);
        builder.CloseElement();

        // A value made only of whitespace hides the clear button, but Escape still clears it,
        // because Escape checks IsNullOrEmpty.
        if (!string.IsNullOrWhiteSpace(Value) && ShowClearButton)
        {
            builder.OpenElement(15, "button");
            builder.AddAttribute(16, "type", "button");
            builder.AddAttribute(17, "class", "clear-button");
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddAttribute(19, "aria-label", L["ClearField"]);
            builder.AddAttribute(20, CssScope);
            builder.AddMarkupContent(21, $"<i class=\"mdi mdi-close-circle-outline\" {CssScope}></i>");
            builder.CloseElement();
        }

        if (ShowSearchButton)
        {
            builder.OpenElement(22, "button");
            builder.AddAttribute(23, "type", "button");
            builder.AddAttribute(24, "class", "search-button");
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TriggerSearch));
            builder.AddAttribute(26, "aria-label", DisplayAriaLabel);
            builder.AddAttribute(27, "disabled", IsSearchDisabled);
            builder.AddAttribute(28, CssScope);
            builder.AddMarkupContent(29, $"<i class=\"mdi mdi-magnify\" {CssScope}></i>");
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// With AllowEmptySearch false, a value of only spaces counts as empty, which disables the
    /// button and makes Enter do nothing.
    /// </summary>
    bool IsSearchDisabled => Disabled || (!AllowEmptySearch && string.IsNullOrWhiteSpace(Value));

    /// Zmiana wartości przy wpisywaniu: dla typu number odrzuca wpisy niebędące liczbą całkowitą.
    async Task OnInlineInput(ChangeEventArgs e)
    {
        // A null event value becomes "", so Value is never null after typing.
        var raw = e.Value?.ToString() ?? "";

        // HTML walid[number] -> pole pusty jest valid, wpisany tekst nie jest.
        if (InputType == "number" && !string.IsNullOrWhiteSpace(raw) && !int.TryParse(raw, out _))
            return;

        // Value is set locally before the callbacks run, so the box keeps the typed text even when
        // the parent does not bind ValueChanged.
        Value = raw;
        await ValueChanged.InvokeAsync(Value);

        if (OnInputChanged.HasDelegate)
            await OnInputChanged.InvokeAsync(Value);
    }

    async Task HandleKeyDown(KeyboardEventArgs e)
    {
        // A disabled field ignores every key, including Enter, Escape and ArrowDown.
        if (Disabled) return;

        if (e.Key == "Enter")
        {
            await TriggerSearch();
        }
        else if (e.Key == "Escape" && !string.IsNullOrEmpty(Value))
        {
            await Clear();
        }
        else if (e.Key == "ArrowDown" && !string.IsNullOrWhiteSpace(Id))
        {
            await JS.InvokeVoidAsync("TxUiHelper.focusResultsOfAnchor", Id);
        }
    }

    /// Wyzwala wyszukanie (przycisk lupy lub Enter).
    /// Na urządzeniach dotykowych zdejmuje fokus, by schować klawiaturę ekranową.
    async Task TriggerSearch()
    {
        // The guard runs before the blur, so a search that is blocked leaves focus where it is.
        if (IsSearchDisabled) return;

        try
        {
            // The blur is wrapped in try because a JS failure must not stop OnSearch from being
            // raised.
            await JS.InvokeVoidAsync("eval", "if('ontouchstart' in window) document.activeElement?.blur()");
        }
        catch { /* błąd JS interop — ignorujemy */ }

        if (OnSearch.HasDelegate)
            await OnSearch.InvokeAsync();
    }

    async Task Clear()
    {
        if (Disabled) return;
        // Clear raises the same callbacks as typing, followed by OnCleared, so live filters reset
        // before the parent handles the clear.
        Value = "";
        await ValueChanged.InvokeAsync(Value);

        if (OnInputChanged.HasDelegate)
            await OnInputChanged.InvokeAsync(Value);

        if (OnCleared.HasDelegate)
            await OnCleared.InvokeAsync();
    }
}
