/*
 * Renders an admin panel of per-device preferences as a hand-built render tree and keeps each
 * choice in the browser through JS interop, mostly in localStorage. The fields start with fallback
 * defaults. After the first render, OnAfterRenderAsync initializes localization, builds the
 * localized option lists, reads the stored values, pushes the caching flags into AppUtils and
 * triggers one re-render. Each change handler turns blank input into that setting's default,
 * applies it where there is something to apply (language, theme, window mode, font size, AppUtils
 * flags), stores it and shows a saved toast. Every option list except the language list stays
 * empty until BuildLocalizedOptions runs, so the very first render shows those selects without
 * choices.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using ValreFen.Components.Services;
using ValreFen.Services;

namespace ValreFen.Components.Controls.Admin;

/// <summary>
/// Component for device-specific settings (local to this device, not stored on server).
/// </summary>
public class AdmDeviceSettings : ComponentBase
{
    #region Services

    [Inject]
    private IFullscreenService FullscreenService { get; set; } = null!;

    [Inject]
    private LocalizationService L { get; set; } = null!;

    [Inject]
    private AppUtils AppUtils { get; set; } = null!;

    [Inject]
    private Microsoft.JSInterop.IJSRuntime JS { get; set; } = null!;

    #endregion

    #region State

    /// <summary>
    /// Percentage of the base font size. The range input limits it to 75–150 in steps of 5. After
    /// the first render it is replaced by DeviceSettings.load, and after each change by the value
    /// that DeviceSettings.apply returns.
    /// </summary>
    private int FontSize = 100;

    // Select values
    private List<SelectOption<string>> languageOptions = LocalizationService.AvailableLanguages
        .Select(l => new SelectOption<string> { Value = l.Code, Label = l.DisplayName })
        .ToList();
    /// <summary>
    /// Shown until OnAfterRenderAsync reads L.CurrentLanguage, and used as the fallback when a
    /// blank language arrives. The language options above are built once when the field is
    /// initialized and are not rebuilt by BuildLocalizedOptions.
    /// </summary>
    private string languageValue = "de";

    /// <summary>
    /// Each default value here is also the fallback used on load when storage holds nothing, and in
    /// the handler when the select reports a blank value.
    /// </summary>
    private List<SelectOption<string>> themeOptions = new();
    private string themeValue = "system";

    private List<SelectOption<string>> fullscreenOptions = new();
    private string fullscreenValue = "normal";

    private List<SelectOption<string>> timeButtonDisplayOptions = new();
    private string timeButtonDisplayValue = "time";

    private List<SelectOption<string>> listPositionOptions = new();
    private string listPositionValue = "left";

    private List<SelectOption<string>> notePositionOptions = new();
    private string notePositionValue = "left";

    private List<SelectOption<string>> includeWalkinsOptions = new();
    private string includeWalkinsValue = "true";

    // Caching settings (device-local)
    private List<SelectOption<string>> cachingOptions = new();
    /// <summary>
    /// One Enabled/Disabled list is shared by all four caching selects. Each value is kept as the
    /// string "true" or "false" and becomes a bool for AppUtils only by comparison with "true", so
    /// any other stored string counts as disabled.
    /// </summary>
    private string cacheReservationsValue = "true";
    private string cacheNotesValue = "true";
    private string cacheLocksValue = "true";
    private string cacheLimitsValue = "true";

    #endregion

    #region Rendering

    /// <summary>
    /// Sequence numbers are fixed literals per position so the diff can match frames across
    /// renders. The fullscreen select keeps sequence 14 whether or not it is rendered.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Intro info box
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "info-box");
        builder.AddMarkupContent(2, "<i class=\"mdi mdi-information-outline\"></i>");
        builder.OpenElement(3, "span");
        builder.AddContent(4, L["DeviceSettings_Tooltip"]);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "settings-form");

        RenderSelect(builder, 12, L["DeviceSettings_Language"], null, languageOptions, languageValue, OnLanguageChanged);
        RenderSelect(builder, 13, L["DeviceSettings_Theme"], null, themeOptions, themeValue, OnThemeChanged);

        // When fullscreen is unsupported the select is left out, and OnAfterRenderAsync also skips
        // reading its stored value, so fullscreenValue stays "normal".
        if (FullscreenService.IsSupported)
        {
            RenderSelect(builder, 14, L["DeviceSettings_Fullscreen"], null, fullscreenOptions, fullscreenValue, OnFullscreenChanged);
        }

        // Font size
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "form-field");
        builder.OpenElement(22, "label");
        builder.AddContent(23, L["DeviceSettings_FontSize"]);
        builder.CloseElement();
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "range-row");
        builder.OpenElement(26, "input");
        builder.AddAttribute(27, "type", "range");
        builder.AddAttribute(28, "min", "75");
        builder.AddAttribute(29, "max", "150");
        builder.AddAttribute(30, "step", "5");
        builder.AddAttribute(31, "value", BindConverter.FormatValue(FontSize));
        // The binder parses the input's changed string into an int before the lambda runs.
        // ApplyFontSizeAsync then overwrites FontSize with whatever DeviceSettings.apply returns,
        // so a value adjusted on the JS side is the one shown.
        builder.AddAttribute(32, "onchange", EventCallback.Factory.CreateBinder(this, async (int value) =>
        {
            FontSize = value;
            await ApplyFontSizeAsync();
        }, FontSize));
        // Marks the onchange binding as updating the value attribute, so the renderer keeps the
        // slider's DOM value in step with FontSize on re-render.
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.OpenElement(33, "span");
        builder.AddAttribute(34, "class", "range-value");
        builder.AddContent(35, FontSize);
        builder.AddContent(36, "%");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(40, "<div class=\"divider\"></div>");

        RenderSelect(builder, 41, L["DeviceSettings_ListPosition"], L["DeviceSettings_ListPosition_Tooltip"], listPositionOptions, listPositionValue, OnListPositionChanged);
        RenderSelect(builder, 42, L["DeviceSettings_NotePosition"], null, notePositionOptions, notePositionValue, OnNotePositionChanged);

        builder.AddMarkupContent(43, "<div class=\"divider\"></div>");

        RenderSelect(builder, 44, L["DeviceSettings_Occupancy"], L["DeviceSettings_Occupancy_Tooltip"], timeButtonDisplayOptions, timeButtonDisplayValue, OnTimeButtonDisplayChanged);
        RenderSelect(builder, 45, L["DeviceSettings_ShowWalkins"], L["DeviceSettings_ShowWalkins_Tooltip"], includeWalkinsOptions, includeWalkinsValue, OnIncludeWalkinsChanged);

        builder.AddMarkupContent(46, "<div class=\"divider\"></div>");

        // Caching section
        builder.OpenElement(50, "h3");
        builder.AddContent(51, L["DeviceSettings_CachingSection"]);
        builder.CloseElement();
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "info-box small");
        builder.AddMarkupContent(54, "<i class=\"mdi mdi-information-outline\"></i>");
        builder.OpenElement(55, "span");
        builder.AddContent(56, L["DeviceSettings_Caching_Tooltip"]);
        builder.CloseElement();
        builder.CloseElement();

        RenderSelect(builder, 60, L["DeviceSettings_CacheReservations"], null, cachingOptions, cacheReservationsValue, OnCacheReservationsChanged);
        RenderSelect(builder, 61, L["DeviceSettings_CacheNotes"], null, cachingOptions, cacheNotesValue, OnCacheNotesChanged);
        RenderSelect(builder, 62, L["DeviceSettings_CacheLocks"], null, cachingOptions, cacheLocksValue, OnCacheLocksChanged);
        RenderSelect(builder, 63, L["DeviceSettings_CacheLimits"], null, cachingOptions, cacheLimitsValue, OnCacheLimitsChanged);

        builder.CloseElement();
    }

    /// <summary>
    /// Each select sits in its own region opened at the caller's sequence, so the inner numbers 0–5
    /// restart per call without colliding. Title is only passed when non-null. Because the
    /// ValueChanged callback is created with this component as receiver, the component re-renders
    /// after the handler's task completes.
    /// </summary>
    private void RenderSelect(RenderTreeBuilder builder, int sequence, string label, string? title,
        List<SelectOption<string>> options, string value, Func<string, Task> onChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TxSelect<string>>(0);
        builder.AddComponentParameter(1, "Label", label);
        if (title != null)
        {
            builder.AddComponentParameter(2, "Title", title);
        }
        builder.AddComponentParameter(3, "Options", (IEnumerable<SelectOption<string>>)options);
        builder.AddComponentParameter(4, "Value", value);
        builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, onChanged));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    #endregion

    #region Lifecycle

    /// <summary>
    /// Its work runs only once, after the first render, when JS interop calls can be made.
    /// Localization is initialized before BuildLocalizedOptions so that the labels use the loaded
    /// language.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender)
            return;

        await L.InitializeAsync();
        languageValue = L.CurrentLanguage;
        BuildLocalizedOptions();

        // On load the font size is applied with InvokeVoidAsync and any return value is ignored,
        // unlike ApplyFontSizeAsync, which keeps it.
        FontSize = await JS.InvokeAsync<int>("DeviceSettings.load");
        await JS.InvokeVoidAsync("DeviceSettings.apply", FontSize);

        // Theme
        var theme = await JS.InvokeAsync<string>("localStorage.getItem", "themeMode");
        // A missing or whitespace value resolves to "system", and Theme.applyStoredOr receives
        // this resolved value.
        themeValue = string.IsNullOrWhiteSpace(theme) ? "system" : theme;
        await JS.InvokeVoidAsync("Theme.applyStoredOr", themeValue);

        // Window mode
        if (FullscreenService.IsSupported)
        {
            var windowMode = await JS.InvokeAsync<string>("localStorage.getItem", "fullscreenMode");
            // Boolean strings are mapped to modes: stored "true" becomes "fullscreen" and "false"
            // becomes "normal". Here the mode is only reflected in the select; SetWindowMode is
            // not called during load.
            if (windowMode == "true")
            {
                windowMode = "fullscreen";
            }
            else if (windowMode == "false")
            {
                windowMode = "normal";
            }
            fullscreenValue = string.IsNullOrWhiteSpace(windowMode) ? "normal" : windowMode;
        }

        // List Position
        var listPosition = await JS.InvokeAsync<string>("localStorage.getItem", "listPosition");
        listPositionValue = string.IsNullOrWhiteSpace(listPosition) ? "left" : listPosition;

        // Note Position
        var notePosition = await JS.InvokeAsync<string>("localStorage.getItem", "notePosition");
        notePositionValue = string.IsNullOrWhiteSpace(notePosition) ? "left" : notePosition;

        // Time Button Display
        var timeButtonDisplay = await JS.InvokeAsync<string>("localStorage.getItem", "timeButtonDisplay");
        timeButtonDisplayValue = string.IsNullOrWhiteSpace(timeButtonDisplay) ? "time" : timeButtonDisplay;

        // Include Walk-ins
        var includeWalkins = await JS.InvokeAsync<string>("localStorage.getItem", "includeWalkins");
        includeWalkinsValue = string.IsNullOrWhiteSpace(includeWalkins) ? "true" : includeWalkins;

        // Caching settings
        cacheReservationsValue = await LoadCacheSetting("cacheReservations");
        cacheNotesValue = await LoadCacheSetting("cacheNotes");
        cacheLocksValue = await LoadCacheSetting("cacheLocks");
        cacheLimitsValue = await LoadCacheSetting("cacheLimits");

        // Apply caching settings to AppUtils
        AppUtils.CacheReservations = cacheReservationsValue == "true";
        AppUtils.CacheNotes = cacheNotesValue == "true";
        AppUtils.CacheLocks = cacheLocksValue == "true";
        AppUtils.CacheLimits = cacheLimitsValue == "true";

        // A single re-render after all values are loaded, because the select values changed
        // outside any event callback.
        StateHasChanged();
    }

    /// <summary>
    /// Each list is replaced with a new instance rather than edited in place. This runs on load and
    /// after a language change, so labels follow the current language while the value strings stay
    /// the same as the stored ones.
    /// </summary>
    private void BuildLocalizedOptions()
    {
        themeOptions = new List<SelectOption<string>>
        {
            new() { Value = "system", Label = L["DeviceSettings_Theme_System"] },
            new() { Value = "light", Label = L["DeviceSettings_Theme_Light"] },
            new() { Value = "dark", Label = L["DeviceSettings_Theme_Dark"] }
        };

        fullscreenOptions = new List<SelectOption<string>>
        {
            new() { Value = "normal", Label = L["DeviceSettings_Fullscreen_Windowed"] },
            new() { Value = "maximized", Label = L["DeviceSettings_Fullscreen_Maximized"] },
            new() { Value = "fullscreen", Label = L["DeviceSettings_Fullscreen_Full"] }
        };

        timeButtonDisplayOptions = new List<SelectOption<string>>
        {
            new() { Value = "time", Label = L["DeviceSettings_Occupancy_TimeOnly"] },
            new() { Value = "total", Label = L["DeviceSettings_Occupancy_Total"] },
            new() { Value = "arriving", Label = L["DeviceSettings_Occupancy_Arriving"] }
        };

        listPositionOptions = new List<SelectOption<string>>
        {
            new() { Value = "left", Label = L["Left"] },
            new() { Value = "right", Label = L["Right"] }
        };

        notePositionOptions = new List<SelectOption<string>>
        {
            new() { Value = "left", Label = L["Left"] },
            new() { Value = "right", Label = L["Right"] },
            new() { Value = "hidden", Label = L["Hidden"] }
        };

        includeWalkinsOptions = new List<SelectOption<string>>
        {
            new() { Value = "true", Label = L["Yes"] },
            new() { Value = "false", Label = L["No"] }
        };

        cachingOptions = new List<SelectOption<string>>
        {
            new() { Value = "true", Label = L["Enabled"] },
            new() { Value = "false", Label = L["Disabled"] }
        };
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// A blank value falls back to "de". The language is set before the options are rebuilt, so
    /// both the new labels and the toast text use the new language. The explicit StateHasChanged
    /// re-renders with the rebuilt lists.
    /// </summary>
    private async Task OnLanguageChanged(string newValue)
    {
        languageValue = string.IsNullOrWhiteSpace(newValue) ? "de" : newValue;
        await L.SetLanguageAsync(languageValue);
        BuildLocalizedOptions();
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
        StateHasChanged();
    }

    /// <summary>
    /// The theme is applied through Theme.set before it is stored, so the page changes even if the
    /// storage call throws afterwards.
    /// </summary>
    private async Task OnThemeChanged(string newValue)
    {
        themeValue = string.IsNullOrWhiteSpace(newValue) ? "system" : newValue;
        await JS.InvokeVoidAsync("Theme.set", themeValue);
        await JS.InvokeVoidAsync("localStorage.setItem", "themeMode", themeValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Unknown strings map to WindowMode.Normal, but the raw string is still stored. For example,
    /// "maximized" gives WindowMode.Maximized and stores "maximized".
    /// </summary>
    private async Task OnFullscreenChanged(string newValue)
    {
        fullscreenValue = string.IsNullOrWhiteSpace(newValue) ? "normal" : newValue;
        var mode = fullscreenValue switch
        {
            "fullscreen" => WindowMode.Fullscreen,
            "maximized" => WindowMode.Maximized,
            _ => WindowMode.Normal
        };
        FullscreenService.SetWindowMode(mode);
        await JS.InvokeVoidAsync("localStorage.setItem", "fullscreenMode", fullscreenValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Only stores the choice and confirms it; nothing else in this component reacts to it.
    /// </summary>
    private async Task OnTimeButtonDisplayChanged(string newValue)
    {
        timeButtonDisplayValue = string.IsNullOrWhiteSpace(newValue) ? "time" : newValue;
        await JS.InvokeVoidAsync("localStorage.setItem", "timeButtonDisplay", timeButtonDisplayValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Stores the side for the list, defaulting to "left"; no layout change is made here.
    /// </summary>
    private async Task OnListPositionChanged(string newValue)
    {
        listPositionValue = string.IsNullOrWhiteSpace(newValue) ? "left" : newValue;
        await JS.InvokeVoidAsync("localStorage.setItem", "listPosition", listPositionValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// "hidden" is accepted alongside "left" and "right" and is stored as is.
    /// </summary>
    private async Task OnNotePositionChanged(string newValue)
    {
        notePositionValue = string.IsNullOrWhiteSpace(newValue) ? "left" : newValue;
        await JS.InvokeVoidAsync("localStorage.setItem", "notePosition", notePositionValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Kept as the string "true" or "false", the same as the caching values, with "true" as the
    /// blank fallback.
    /// </summary>
    private async Task OnIncludeWalkinsChanged(string newValue)
    {
        includeWalkinsValue = string.IsNullOrWhiteSpace(newValue) ? "true" : newValue;
        await JS.InvokeVoidAsync("localStorage.setItem", "includeWalkins", includeWalkinsValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// FontSize comes from the value that DeviceSettings.apply returns, not from the slider's
    /// value.
    /// </summary>
    private async Task ApplyFontSizeAsync()
    {
        FontSize = await JS.InvokeAsync<int>("DeviceSettings.apply", FontSize);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Reads one caching key. Null, empty or whitespace returns "true", so a fresh device starts
    /// with caching enabled.
    /// </summary>
    private async Task<string> LoadCacheSetting(string key)
    {
        var value = await JS.InvokeAsync<string>("localStorage.getItem", key);
        return string.IsNullOrWhiteSpace(value) ? "true" : value;
    }

    /// <summary>
    /// The AppUtils flag is set before the value is stored, so the running app switches at once
    /// even if the localStorage call fails. The same order is used by the three handlers that
    /// follow.
    /// </summary>
    private async Task OnCacheReservationsChanged(string newValue)
    {
        cacheReservationsValue = string.IsNullOrWhiteSpace(newValue) ? "true" : newValue;
        AppUtils.CacheReservations = cacheReservationsValue == "true";
        await JS.InvokeVoidAsync("localStorage.setItem", "cacheReservations", cacheReservationsValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Same steps as the reservations handler, for the notes flag and the "cacheNotes" key.
    /// </summary>
    private async Task OnCacheNotesChanged(string newValue)
    {
        cacheNotesValue = string.IsNullOrWhiteSpace(newValue) ? "true" : newValue;
        AppUtils.CacheNotes = cacheNotesValue == "true";
        await JS.InvokeVoidAsync("localStorage.setItem", "cacheNotes", cacheNotesValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Same steps as the reservations handler, for the locks flag and the "cacheLocks" key.
    /// </summary>
    private async Task OnCacheLocksChanged(string newValue)
    {
        cacheLocksValue = string.IsNullOrWhiteSpace(newValue) ? "true" : newValue;
        AppUtils.CacheLocks = cacheLocksValue == "true";
        await JS.InvokeVoidAsync("localStorage.setItem", "cacheLocks", cacheLocksValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    /// <summary>
    /// Same steps as the reservations handler, for the limits flag and the "cacheLimits" key.
    /// </summary>
    private async Task OnCacheLimitsChanged(string newValue)
    {
        cacheLimitsValue = string.IsNullOrWhiteSpace(newValue) ? "true" : newValue;
        AppUtils.CacheLimits = cacheLimitsValue == "true";
        await JS.InvokeVoidAsync("localStorage.setItem", "cacheLimits", cacheLimitsValue);
        await AppUtils.ShowToast(L["Saved"], L["Settings_Saved"]);
    }

    #endregion
}
