/*
 * Renders the admin page for the online booking widget's settings and saves every edit to the
 * server on its own after a pause. BuildRenderTree draws three tabs: general settings, integration
 * links and language-specific texts. The render helpers bind each input to a field of
 * widgetSettings. Edits go through OnSettingChanged or OnTextSettingChanged, which start one of
 * two separate 1500 ms debounce timers. General settings are saved under widgetLanguage with the
 * text fields left null. Texts are saved under selectedTextLanguage with every other field left
 * null, so the two kinds of save never overwrite each other's fields.
 */
#nullable disable

using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public class AdmWidget : ComponentBase, IDisposable
{
    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private LocalizationService L { get; set; }

    [Inject]
    private AppUtils AppUtils { get; set; }

    private AdminApi api = new AdminApi();
    /// <summary>
    /// Created in OnInitialized, which Blazor runs before OnInitializedAsync, so LoadData can
    /// always call Begin on it; the info box shows a small spinner while it reports loading.
    /// </summary>
    private LoadMonitor IsLoading;
    private AdminSettings adminSettings;
    private AdminWidgetSettings widgetSettings;
    /// <summary>
    /// The widget's frontend language, edited through languageOptions; it is also the language
    /// argument every general-settings save is sent with, and it is refreshed from each save
    /// response.
    /// </summary>
    private int? widgetLanguage;
    private bool showSaveIndicator = false;
    /// <summary>
    /// Holds one of the three tab keys compared in BuildRenderTree; any other value renders no tab
    /// content at all.
    /// </summary>
    private string activeTab = "general"; // "general", "integration", "texte"

    // Country code options
    private List<SelectOption<string>> countryCodeOptions = new()
    {
        new("AT", "Österreich (AT)"),
        new("DE", "Deutschland (DE)"),
        new("CH", "Schweiz (CH)"),
        new("IT", "Italien (IT)")
    };

    // Language options for Frontend settings
    private List<SelectOption<int?>> languageOptions = new()
    {
        new(0, "Deutsch"),
        new(1, "English")
    };

    // Language options for text languages
    private List<(int Value, string Label)> textLanguageOptions = new()
    {
        (0, "Deutsch"),
        (1, "English")
    };
    /// <summary>
    /// Language whose texts the text fields currently hold; it starts at 0 because LoadData fetches
    /// widget settings with language 0.
    /// </summary>
    private int selectedTextLanguage = 0; // Der Sprachcode für Text-Bearbeitung
    /// <summary>
    /// While true, OnTextLanguageChanged ignores further language clicks, so only one text load
    /// runs at a time.
    /// </summary>
    private bool isLoadingTexts = false; // Lade-Flag

    // Flag um Änderungen zu erkennen die ausgelöst werden etc
    private bool _hasTextChanges = false;

    // Debounce
    private CancellationTokenSource _debounceTokenSource;
    /// <summary>
    /// Kept apart from the general-settings timer so a text edit never cancels a pending general
    /// save, and the reverse.
    /// </summary>
    private CancellationTokenSource _textDebounceTokenSource;
    /// <summary>
    /// Shared by both debounce timers: a save runs only once 1500 ms pass with no further edit of
    /// the same kind.
    /// </summary>
    private const int DebounceMs = 1500;
    /// <summary>
    /// Set on every general edit and cleared only after a save gets a non-null response; Dispose
    /// uses it to flush an unsaved edit.
    /// </summary>
    private bool _hasPendingChanges = false;

    // Dropdown options
    private List<SelectOption<int?>> timeslotOptions = new()
    {
        new(1, "15 Min."),
        new(2, "30 Min."),
        new(4, "60 Min.")
    };

    /// <summary>
    /// Values are in seconds and labels in hours and minutes, e.g. m = 90 gives value 5400 and
    /// label "1 Std. 30 Min.", while m = 30 gives 1800 and "30 Min.".
    /// </summary>
    private List<SelectOption<int?>> durationOptions = new List<int> { 30, 60, 90, 120, 150, 180, 240, 300 }.Select(m => new SelectOption<int?>(m * 60, m >= 60 ? $"{m / 60} Std." + (m % 60 > 0 ? $" {m % 60} Min." : "") : $"{m} Min.")).ToList();

    /// <summary>
    /// Builds 48 steps of 30 minutes from 30 minutes to 24 hours, stored as seconds; i = 3 gives 90
    /// minutes, value 5400 and label "1 Std. 30 Min.".
    /// </summary>
    private List<SelectOption<int?>> leadTimeOptions = Enumerable.Range(1, 48).Select(i =>
    {
        int minutes = i * 30;
        int seconds = minutes * 60;
        string label = minutes >= 60
            ? $"{minutes / 60} Std." + (minutes % 60 > 0 ? $" {minutes % 60} Min." : "")
            : $"{minutes} Min.";
        return new SelectOption<int?>(seconds, label);
    }).ToList();

    /// <summary>
    /// Whole hours from 0 to 48 stored as seconds; i = 0 gives value 0 labelled "Keine", and i = 5
    /// gives 18000 labelled "5 Std.".
    /// </summary>
    private List<SelectOption<int?>> cancellationLeadTimeOptions = Enumerable.Range(0, 49).Select(i =>
        new SelectOption<int?>(i * 60 * 60, i == 0 ? "Keine" : $"{i} Std.")).ToList();

    // Scoped CSS attribute
    private const string Scope = "b-b7986lj9kf";

    /// <summary>
    /// Always emits the section content and the info box, then returns early with a spinner until
    /// both settings objects exist, or with a warning if the online connection data is missing;
    /// only after that does it render the active tab.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sends the save indicator into the page's "top-bar-right" section instead of this
        // component's own markup; the fragment is re-evaluated on each render, so the icon shows
        // and hides with showSaveIndicator.
        builder.OpenComponent<SectionContent>(0);
        builder.AddComponentParameter(1, "SectionName", "top-bar-right");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content =>
        {
            if (showSaveIndicator)
                content.AddMarkupContent(3, $"<div class=\"save-indicator\" {Scope}><div class=\"save-indicator-inner\" {Scope}><i class=\"mdi mdi-content-save\" {Scope}></i></div></div>");
        }));
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "info-box");
        builder.AddAttribute(6, Scope);
        builder.AddMarkupContent(7, $"<i class=\"mdi mdi-information-outline\" {Scope}></i>\n");
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, Scope);
        builder.AddContent(10, L["Widget_Tooltip"]);
        builder.CloseElement();
        if (IsLoading)
            builder.AddMarkupContent(11, $"<span class=\"spinner small\" {Scope}></span>");
        builder.CloseElement();

        // LoadData always replaces null results with new objects, so this branch covers only the
        // time before loading finishes.
        if (adminSettings == null || widgetSettings == null)
        {
            builder.AddMarkupContent(12, $"<div class=\"loading-container\" {Scope}><span class=\"spinner\" {Scope}></span></div>");
            return;
        }

        // Without both the gastronomy id and the server name, WidgetUrl would be incomplete, so no
        // tab is shown at all.
        if (string.IsNullOrEmpty(adminSettings.OnlineGastroId) || string.IsNullOrEmpty(adminSettings.OnlineServerName))
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "info-box warning");
            builder.AddAttribute(15, Scope);
            builder.AddMarkupContent(16, $"<i class=\"mdi mdi-alert-circle-outline\" {Scope}></i>\n");
            builder.OpenElement(17, "span");
            builder.AddAttribute(18, Scope);
            builder.AddContent(19, L["Widget_NotConfigured"]);
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        // Tabs
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "tab-menu");
        builder.AddAttribute(22, "style", "margin-bottom: 16px;");
        builder.AddAttribute(23, Scope);
        RenderTabButton(builder, "general", L["Widget_Tab_General"]);
        builder.AddMarkupContent(24, "\n");
        RenderTabButton(builder, "integration", L["Widget_Tab_Integration"]);
        builder.AddMarkupContent(25, "\n");
        RenderTabButton(builder, "texte", L["Widget_Tab_Texte"]);
        builder.CloseElement();

        // Each tab branch closes its own wrapper div and every block it opened before returning,
        // since OpenBlock leaves its div open.
        if (activeTab == "general")
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "adm-narrow");
            builder.AddAttribute(28, Scope);

            OpenBlock(builder, L["Widget_TimeSettings"]);
            RenderSelect(builder, widgetSettings.TimeslotInterval, v => widgetSettings.TimeslotInterval = v, L["Widget_TimeslotInterval"], timeslotOptions);
            RenderSelect(builder, widgetSettings.DefaultDuration, v => widgetSettings.DefaultDuration = v, L["Widget_DefaultDuration"], durationOptions);
            RenderSelect(builder, widgetSettings.LeadTime, v => widgetSettings.LeadTime = v, L["Widget_LeadTime"], leadTimeOptions);
            RenderSelect(builder, widgetSettings.CancellationLeadTime, v => widgetSettings.CancellationLeadTime = v, L["Widget_CancellationLeadTime"], cancellationLeadTimeOptions);
            builder.CloseElement();

            RenderDivider(builder);

            OpenBlock(builder, L["Widget_BookingSettings"]);
            RenderNumberInput(builder, widgetSettings.MaxGroupSize, v => widgetSettings.MaxGroupSize = v, L["Widget_MaxGroupSize"]);
            RenderNumberInput(builder, widgetSettings.DisplayedMonths, v => widgetSettings.DisplayedMonths = v, L["Widget_DisplayedMonths"]);
            RenderNumberInput(builder, widgetSettings.ReservationPeriodDays, v => widgetSettings.ReservationPeriodDays = v, L["Widget_ReservationPeriodDays"]);
            builder.CloseElement();

            RenderDivider(builder);

            OpenBlock(builder, L["Widget_FormFields"]);
            RenderCheckbox(builder, widgetSettings.ShowFirstname, v => widgetSettings.ShowFirstname = v, L["Widget_ShowFirstname"]);
            RenderCheckbox(builder, widgetSettings.FirstnameMandatory, v => widgetSettings.FirstnameMandatory = v, L["Widget_FirstnameMandatory"]);
            RenderCheckbox(builder, widgetSettings.PhoneMandatory, v => widgetSettings.PhoneMandatory = v, L["Widget_PhoneMandatory"]);
            RenderCheckbox(builder, widgetSettings.ShowBirthday, v => widgetSettings.ShowBirthday = v, L["Widget_ShowBirthday"]);
            RenderCheckbox(builder, widgetSettings.ShowRoomPreference, v => widgetSettings.ShowRoomPreference = v, L["Widget_ShowRoomPreference"]);
            RenderCheckbox(builder, widgetSettings.RoomPreferenceMandatory, v => widgetSettings.RoomPreferenceMandatory = v, L["Widget_RoomPreferenceMandatory"]);
            RenderCheckbox(builder, widgetSettings.ShowDuration, v => widgetSettings.ShowDuration = v, L["Widget_ShowDuration"]);
            RenderCheckbox(builder, widgetSettings.ShowConfirmSms, v => widgetSettings.ShowConfirmSms = v, L["Widget_ShowConfirmSms"]);
            builder.CloseElement();

            RenderDivider(builder);

            OpenBlock(builder, L["Widget_ChildrenSettings"]);
            RenderCheckbox(builder, widgetSettings.ShowChildren, v => widgetSettings.ShowChildren = v, L["Widget_ShowChildren"]);
            RenderNumberInput(builder, widgetSettings.ChildrenAge, v => widgetSettings.ChildrenAge = v, L["Widget_ChildrenAge"]);
            builder.CloseElement();

            RenderDivider(builder);

            OpenBlock(builder, L["Widget_OtherSettings"]);
            RenderSelect(builder, widgetLanguage, v => widgetLanguage = v, L["Widget_Language"], languageOptions);
            RenderSelect(builder, widgetSettings.DefaultCountryCode, v => widgetSettings.DefaultCountryCode = v, L["Widget_DefaultCountryCode"], countryCodeOptions);
            RenderCheckbox(builder, widgetSettings.GoogleActive, v => widgetSettings.GoogleActive = v, L["Widget_GoogleActive"]);
            builder.CloseElement();

            builder.CloseElement();
            return;
        }

        if (activeTab == "integration")
        {
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "adm-narrow");
            builder.AddAttribute(31, Scope);

            OpenBlock(builder, L["Widget_Tab_Integration"]);
            RenderCopyRow(builder, L["Widget_DirectLink"], WidgetUrl);
            RenderCopyRow(builder, L["Widget_EmbedCode"], EmbedCode);
            builder.CloseElement();

            builder.CloseElement();
            return;
        }

        if (activeTab == "texte")
        {
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "adm-narrow");
            builder.AddAttribute(34, Scope);

            // Language switch for texts
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "language-tabs");
            builder.AddAttribute(37, Scope);
            // Each iteration gets its own lang variable, so every button's click lambda passes its
            // own language value.
            foreach (var lang in textLanguageOptions)
            {
                builder.OpenElement(38, "button");
                builder.AddAttribute(39, "type", "button");
                builder.AddAttribute(40, "class", "btn " + (selectedTextLanguage == lang.Value ? "btn-primary" : "btn-secondary"));
                builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnTextLanguageChanged(lang.Value)));
                builder.AddAttribute(42, Scope);
                builder.AddContent(43, lang.Label);
                builder.CloseElement();
            }
            if (isLoadingTexts)
                builder.AddMarkupContent(44, $"<span class=\"spinner small\" style=\"margin-left: 8px;\" {Scope}></span>");
            builder.CloseElement();

            RenderDivider(builder);

            // A null heading makes OpenBlock skip the h3; these blocks take their titles from the
            // separate RenderHeading calls.
            OpenBlock(builder, null);
            // Text areas route through OnTextSettingChanged, so these fields are saved per text
            // language rather than with the general settings.
            RenderTextArea(builder, true, widgetSettings.WatchInformationText, v => widgetSettings.WatchInformationText = v, L["Widget_WatchInformationText"], 3);
            RenderTextArea(builder, true, widgetSettings.CalendarInformationText, v => widgetSettings.CalendarInformationText = v, L["Widget_CalendarInformationText"], 3);
            RenderTextArea(builder, false, widgetSettings.CommentPlaceholderText, v => widgetSettings.CommentPlaceholderText = v, L["Widget_CommentPlaceholderText"], 2);
            builder.CloseElement();

            RenderDivider(builder);
            RenderHeading(builder, L["Widget_ConfirmationTexts"]);

            OpenBlock(builder, null);
            RenderTextArea(builder, true, widgetSettings.NotConfirmedText, v => widgetSettings.NotConfirmedText = v, L["Widget_NotConfirmedText"], 3);
            RenderTextArea(builder, true, widgetSettings.ConfirmedText, v => widgetSettings.ConfirmedText = v, L["Widget_ConfirmedText"], 3);
            builder.CloseElement();

            RenderDivider(builder);
            RenderHeading(builder, L["Widget_PaymentTexts"]);

            OpenBlock(builder, null);
            RenderTextArea(builder, true, widgetSettings.PaymentText, v => widgetSettings.PaymentText = v, L["Widget_PaymentText"], 3);
            RenderTextArea(builder, true, widgetSettings.PaymentNoticeText, v => widgetSettings.PaymentNoticeText = v, L["Widget_PaymentNoticeText"], 3);
            RenderTextArea(builder, false, widgetSettings.PaymentBillingAddress, v => widgetSettings.PaymentBillingAddress = v, L["Widget_PaymentBillingAddress"], 3);
            builder.CloseElement();

            builder.CloseElement();
        }
    }

    /// <summary>
    /// The click callback is bound to this component, so Blazor re-renders after activeTab changes
    /// and the new tab appears without an explicit StateHasChanged.
    /// </summary>
    private void RenderTabButton(RenderTreeBuilder builder, string tab, string label)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", "btn tab-menu-button " + (activeTab == tab ? "active" : ""));
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => activeTab = tab));
        builder.AddAttribute(3, Scope);
        builder.AddContent(4, label);
        builder.CloseElement();
    }

    // Opens a "block c4" container; the caller closes it
    private void OpenBlock(RenderTreeBuilder builder, string heading)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "block c4");
        builder.AddAttribute(2, Scope);
        if (heading != null)
        {
            builder.OpenElement(3, "h3");
            builder.AddAttribute(4, "class", "s4");
            builder.AddAttribute(5, Scope);
            builder.AddContent(6, heading);
            builder.CloseElement();
        }
    }

    private void RenderHeading(RenderTreeBuilder builder, string text)
    {
        builder.OpenElement(0, "h3");
        builder.AddAttribute(1, Scope);
        builder.AddContent(2, text);
        builder.CloseElement();
    }

    private void RenderDivider(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, $"<div class=\"divider\" {Scope}></div>");
    }

    /// <summary>
    /// Shared by all dropdowns; the setter lambda writes the chosen value into widgetSettings or
    /// widgetLanguage, and OnSettingChanged then starts the general debounce.
    /// </summary>
    private void RenderSelect<T>(RenderTreeBuilder builder, T value, Action<T> setter, string label, IEnumerable<SelectOption<T>> options)
    {
        builder.OpenComponent<TxSelect<T>>(0);
        builder.AddComponentParameter(1, "Value", value);
        // The setter must run before TriggerAutoSave so the debounced save reads the new value
        // from widgetSettings.
        builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<T>(this, v => OnSettingChanged(() => setter(v))));
        builder.AddComponentParameter(3, "Label", label);
        builder.AddComponentParameter(4, "Options", options);
        builder.AddComponentParameter(5, "Class", "s2");
        builder.CloseComponent();
    }

    /// <summary>
    /// Like RenderSelect but for nullable integers; a cleared number field passes null to the
    /// setter.
    /// </summary>
    private void RenderNumberInput(RenderTreeBuilder builder, int? value, Action<int?> setter, string label)
    {
        builder.OpenComponent<TxInput<int?>>(0);
        builder.AddComponentParameter(1, "Type", "number");
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => OnSettingChanged(() => setter(v))));
        builder.AddComponentParameter(4, "Label", label);
        builder.AddComponentParameter(5, "Class", "s2");
        builder.CloseComponent();
    }

    private void RenderCheckbox(RenderTreeBuilder builder, bool? value, Action<bool?> setter, string label)
    {
        builder.OpenComponent<TxCheckbox>(0);
        builder.AddComponentParameter(1, "Value", value);
        builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool?>(this, v => OnSettingChanged(() => setter(v))));
        builder.AddComponentParameter(3, "Label", label);
        builder.AddComponentParameter(4, "Class", "s2");
        builder.CloseComponent();
    }

    /// <summary>
    /// Only passes ShowToolbar when it is wanted, so text areas without it get the component's
    /// default.
    /// </summary>
    private void RenderTextArea(RenderTreeBuilder builder, bool showToolbar, string value, Action<string> setter, string label, int rows)
    {
        builder.OpenComponent<TxTextArea>(0);
        if (showToolbar)
            builder.AddComponentParameter(1, "ShowToolbar", true);
        builder.AddComponentParameter(2, "Value", value);
        // Unlike the other inputs, this marks _hasTextChanges and uses the text debounce, which
        // saves under selectedTextLanguage.
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, v => OnTextSettingChanged(() => setter(v))));
        builder.AddComponentParameter(4, "Label", label);
        builder.AddComponentParameter(5, "Class", "s4");
        builder.AddComponentParameter(6, "Rows", rows);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders a read-only value in a code element next to a copy button; the click lambda captures
    /// the text computed at render time.
    /// </summary>
    private void RenderCopyRow(RenderTreeBuilder builder, string label, string text)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "s4");
        builder.AddAttribute(2, Scope);
        builder.OpenElement(3, "label");
        builder.AddAttribute(4, Scope);
        builder.AddContent(5, label);
        builder.CloseElement();
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "url-row");
        builder.AddAttribute(8, Scope);
        builder.OpenElement(9, "code");
        builder.AddAttribute(10, Scope);
        builder.AddContent(11, text);
        builder.CloseElement();
        builder.AddMarkupContent(12, "\n");
        builder.OpenElement(13, "button");
        builder.AddAttribute(14, "type", "button");
        builder.AddAttribute(15, "class", "btn btn-icon");
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CopyToClipboard(text)));
        builder.AddAttribute(17, Scope);
        builder.AddMarkupContent(18, $"<i class=\"mdi mdi-content-copy\" {Scope}></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        // The monitor gets StateHasChanged so it can re-render the component when loading starts
        // and ends.
        IsLoading = new LoadMonitor(StateHasChanged);
    }

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
    }

    /// <summary>
    /// Fetches admin settings and widget settings (language 0) at the same time and waits for both,
    /// then fills in empty objects for null results, so the render tree never stays on the spinner
    /// after a failed call.
    /// </summary>
    private async Task LoadData()
    {
        using (IsLoading.Begin())
        {
            var adminTask = AppUtils.ApiCall(async () =>
            {
                var response = await AppUtils.GetAdminSettingsAsync();
                return response ?? new AdminSettings();
            });

            var widgetTask = AppUtils.ApiCall(async () =>
            {
                return await api.GetAdminWidgetSettingsAsync(0);
            });

            // Both tasks are already running; awaiting them afterwards only reads the finished
            // results.
            await Task.WhenAll(adminTask, widgetTask);

            adminSettings = await adminTask;
            var widgetResponse = await widgetTask;
            // A null response leaves default settings and language 0, so the page still renders
            // its inputs.
            widgetSettings = widgetResponse?.Settings ?? new AdminWidgetSettings();
            widgetLanguage = widgetResponse?.Language ?? 0;
        }
    }

    /// <summary>
    /// Applies the edit to local state at once; saving is deferred to the debounced AutoSaveAsync.
    /// </summary>
    private void OnSettingChanged(Action setter)
    {
        setter();
        TriggerAutoSave();
    }

    /// <summary>
    /// The flag is what AutoSaveTextsAsync, OnTextLanguageChanged and Dispose check before sending
    /// texts.
    /// </summary>
    private void OnTextSettingChanged(Action setter)
    {
        setter();
        _hasTextChanges = true;
        TriggerTextAutoSave();
    }

    // Text language changed
    private async Task OnTextLanguageChanged(int newLanguage)
    {
        // Clicking the active language, or any language while a load is running, does nothing.
        if (newLanguage == selectedTextLanguage || isLoadingTexts)
            return;

        int previousLanguage = selectedTextLanguage;
        // The new language is set and the spinner shown before any awaiting, so the buttons update
        // at once and further clicks are blocked.
        selectedTextLanguage = newLanguage;
        isLoadingTexts = true;
        StateHasChanged();

        // Cancel pending debounce and save texts for previous language before switching
        _textDebounceTokenSource?.Cancel();
        // SaveTextsForLanguageAsync reads the text fields synchronously before its first await, so
        // the old language's texts are captured here, before the load below overwrites them; the
        // pending text debounce is cancelled first so it cannot save those texts under the new
        // language.
        if (_hasTextChanges)
        {
            _ = SaveTextsForLanguageAsync(previousLanguage);
            _hasTextChanges = false;
        }

        // Load texts for the new language
        var response = await AppUtils.ApiCall(async () =>
        {
            // selectedTextLanguage already holds the new language at this point.
            return await api.GetAdminWidgetSettingsAsync(selectedTextLanguage);
        });

        // If the load fails, the previous language's texts stay in the fields while the new
        // language is selected.
        if (response?.Settings != null)
        {
            // Update only the text fields, keep other settings
            widgetSettings.WatchInformationText = response.Settings.WatchInformationText;
            widgetSettings.CalendarInformationText = response.Settings.CalendarInformationText;
            widgetSettings.CommentPlaceholderText = response.Settings.CommentPlaceholderText;
            widgetSettings.NotConfirmedText = response.Settings.NotConfirmedText;
            widgetSettings.ConfirmedText = response.Settings.ConfirmedText;
            widgetSettings.PaymentText = response.Settings.PaymentText;
            widgetSettings.PaymentNoticeText = response.Settings.PaymentNoticeText;
            widgetSettings.PaymentBillingAddress = response.Settings.PaymentBillingAddress;
        }

        // Cleared even when the load failed, so the language buttons work again.
        isLoadingTexts = false;
        StateHasChanged();
    }

    /// <summary>
    /// Saves texts for a specific language (used when switching languages to prevent loss)
    /// </summary>
    private async Task SaveTextsForLanguageAsync(int language)
    {
        // Copying the fields into locals keeps the request independent of later changes to
        // widgetSettings, such as the next language's texts being loaded.
        if (widgetSettings == null) return;

        // Store current text values (they're already in widgetSettings)
        string watchInfo = widgetSettings.WatchInformationText;
        string calInfo = widgetSettings.CalendarInformationText;
        string comment = widgetSettings.CommentPlaceholderText;
        string notConf = widgetSettings.NotConfirmedText;
        string conf = widgetSettings.ConfirmedText;
        string payment = widgetSettings.PaymentText;
        string payNotice = widgetSettings.PaymentNoticeText;
        string billingAddr = widgetSettings.PaymentBillingAddress;

        // Create request with only text fields
        var req = new ReqAdminWidgetSettings(
            null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null,
            watchInfo, calInfo, comment, notConf, conf, payment, payNotice, billingAddr);

        // Save to the specified language
        await AppUtils.ApiCall(async () =>
        {
            // Sent under the language passed in, not selectedTextLanguage, which has already moved
            // on by the time this runs.
            return await api.UpdateAdminWidgetSettingsAsync(req, language);
        });
    }

    // Debounced auto-save for general settings
    private void TriggerAutoSave()
    {
        // The newest edit wins: each call cancels the previous timer, so edits at 0 ms and 1000 ms
        // produce a single save near 2500 ms.
        _hasPendingChanges = true;
        _debounceTokenSource?.Cancel();
        _debounceTokenSource = new CancellationTokenSource();
        var token = _debounceTokenSource.Token;

        // The delay runs off the render thread; InvokeAsync brings AutoSaveAsync back onto the
        // component's dispatcher so it can touch state and re-render.
        _ = Task.Run(async () =>
        {
            try
            {
                // A cancelled token makes Task.Delay throw TaskCanceledException, which is
                // swallowed so a superseded timer ends quietly.
                await Task.Delay(DebounceMs, token);
                await InvokeAsync(AutoSaveAsync);
            }
            catch (TaskCanceledException) { }
        });
    }

    // Debounced auto-save for texts
    private void TriggerTextAutoSave()
    {
        // Same debounce pattern as TriggerAutoSave, but with its own token source and
        // AutoSaveTextsAsync as the target.
        _textDebounceTokenSource?.Cancel();
        _textDebounceTokenSource = new CancellationTokenSource();
        var token = _textDebounceTokenSource.Token;

        _ = Task.Run(async () =>
        {
            try
            {
                await Task.Delay(DebounceMs, token);
                await InvokeAsync(AutoSaveTextsAsync);
            }
            catch (TaskCanceledException) { }
        });
    }

    /// <summary>
    /// Sends all 25 general fields in the order the ReqAdminWidgetSettings constructor expects,
    /// with the eight text positions null, so texts are never saved under widgetLanguage by this
    /// path.
    /// </summary>
    private async Task AutoSaveAsync()
    {
        // Guards against a save triggered before LoadData has filled widgetSettings.
        if (widgetSettings == null) return;

        // Create request without text fields (they are language-dependent)
        var req = new ReqAdminWidgetSettings(
            widgetSettings.TimeslotInterval,
            widgetSettings.MaxGroupSize,
            widgetSettings.DisplayedMonths,
            widgetSettings.DefaultDuration,
            widgetSettings.LeadTime,
            widgetSettings.CancellationLeadTime,
            widgetSettings.ReservationPeriodDays,
            widgetSettings.PrimaryColor,
            widgetSettings.Theme,
            widgetSettings.FirstnameMandatory,
            widgetSettings.PhoneMandatory,
            widgetSettings.RoomPreferenceMandatory,
            widgetSettings.ShowRoomPreference,
            widgetSettings.ShowBirthday,
            widgetSettings.ShowChildren,
            widgetSettings.ChildrenAge,
            widgetSettings.ShowBabies,
            widgetSettings.BabiesAge,
            widgetSettings.ShowConfirmSms,
            widgetSettings.ShowFirstname,
            widgetSettings.GoogleActive,
            widgetSettings.GoogleAsynchronous,
            widgetSettings.ShowDuration,
            widgetSettings.TableAllocationMode,
            widgetSettings.DefaultCountryCode,
            // Text fields are NOT sent in general settings - they are sent separately
            null, null, null, null, null, null, null, null);

        var response = await AppUtils.ApiCall(async () =>
        {
            // The widget language selected on the general tab is the language parameter for this
            // save, so changing that dropdown goes to the server through this call.
            return await api.UpdateAdminWidgetSettingsAsync(req, widgetLanguage ?? 0);
        });

        if (response != null)
        {
            // Clearing the flag only on a non-null response keeps an unsaved edit marked for
            // Dispose to retry.
            _hasPendingChanges = false;
            // Keep local edits — don't overwrite with potentially stale server response
            var localWatch = widgetSettings.WatchInformationText;
            var localCal = widgetSettings.CalendarInformationText;
            var localComment = widgetSettings.CommentPlaceholderText;
            var localNotConf = widgetSettings.NotConfirmedText;
            var localConf = widgetSettings.ConfirmedText;
            var localPayment = widgetSettings.PaymentText;
            var localPayNotice = widgetSettings.PaymentNoticeText;
            var localBillingAddr = widgetSettings.PaymentBillingAddress;
            // The server's settings replace the local ones, but the eight text fields are put back
            // from the locals so text edits still waiting on their own debounce are not lost.
            widgetSettings = response.Settings ?? widgetSettings;
            widgetSettings.WatchInformationText = localWatch;
            widgetSettings.CalendarInformationText = localCal;
            widgetSettings.CommentPlaceholderText = localComment;
            widgetSettings.NotConfirmedText = localNotConf;
            widgetSettings.ConfirmedText = localConf;
            widgetSettings.PaymentText = localPayment;
            widgetSettings.PaymentNoticeText = localPayNotice;
            widgetSettings.PaymentBillingAddress = localBillingAddr;
            widgetLanguage = response.Language;
            await ShowSaveIndicatorAsync();

            // After the indicator has finished, reloads any iframe under #widget-preview with the
            // current WidgetUrl; serializing the URL to JSON turns it into a quoted JavaScript
            // string literal.
            await JS.InvokeVoidAsync("eval", $"var f = document.querySelector('#widget-preview iframe'); if(f) f.src = {JsonSerializer.Serialize(WidgetUrl)};");
        }
    }

    private async Task AutoSaveTextsAsync()
    {
        // Without the flag set there is nothing to send, so a timer that fires after a language
        // switch or a previous save does no request.
        if (widgetSettings == null || !_hasTextChanges) return;

        // Create request with only text fields
        var req = new ReqAdminWidgetSettings(
            null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null,
            widgetSettings.WatchInformationText,
            widgetSettings.CalendarInformationText,
            widgetSettings.CommentPlaceholderText,
            widgetSettings.NotConfirmedText,
            widgetSettings.ConfirmedText,
            widgetSettings.PaymentText,
            widgetSettings.PaymentNoticeText,
            widgetSettings.PaymentBillingAddress);

        // Cleared before the request so an edit made while it is in flight sets the flag again and
        // gets its own save.
        _hasTextChanges = false;
        var response = await AppUtils.ApiCall(async () =>
        {
            // Uses the language whose texts are currently being edited, independent of
            // widgetLanguage.
            return await api.UpdateAdminWidgetSettingsAsync(req, selectedTextLanguage);
        });

        if (response != null)
        {
            await ShowSaveIndicatorAsync();
        }
    }

    /// <summary>
    /// Callers await this, so AutoSaveAsync and AutoSaveTextsAsync finish only after the icon has
    /// shown for 2500 ms and been hidden again.
    /// </summary>
    private async Task ShowSaveIndicatorAsync()
    {
        showSaveIndicator = true;
        StateHasChanged();
        await Task.Delay(2500);
        showSaveIndicator = false;
        StateHasChanged();
    }

    /// <summary>
    /// TrimEnd drops a trailing slash from the server name so the path joins with a single slash;
    /// with null admin settings both parts become empty strings.
    /// </summary>
    private string WidgetUrl => $"{adminSettings?.OnlineServerName?.TrimEnd('/')}/index.php?txfe_gastronomie={adminSettings?.OnlineGastroId}";

    /// <summary>
    /// Builds the iframe snippet around WidgetUrl with full width, 800 px height and payment
    /// permission.
    /// </summary>
    private string EmbedCode => $"<iframe src=\"{WidgetUrl}\" style=\"width:100%; height:800px; border:none;\" allow=\"payment\"></iframe>";

    /// <summary>
    /// Any exception from the browser clipboard call ends in the catch, which shows the failure
    /// toast instead.
    /// </summary>
    private async Task CopyToClipboard(string text)
    {
        try
        {
            await JS.InvokeVoidAsync("navigator.clipboard.writeText", text);
            await AppUtils.ShowToast(L["Success"], L["Widget_Copied"], AppUtils.ToastType.Info);
        }
        catch
        {
            await AppUtils.ShowToast(L["Error"], L["Widget_CopyFailed"], AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// Cancels both timers first so no delayed save fires after disposal, then starts any save
    /// still outstanding without awaiting it.
    /// </summary>
    public void Dispose()
    {
        _debounceTokenSource?.Cancel();
        _debounceTokenSource?.Dispose();
        _textDebounceTokenSource?.Cancel();
        _textDebounceTokenSource?.Dispose();
        // Each flag is checked separately, so general settings and texts are both flushed when
        // both have unsaved edits.
        if (_hasPendingChanges)
            _ = AutoSaveAsync();
        if (_hasTextChanges)
            _ = AutoSaveTextsAsync();
    }
}
