/*
 * Renders and auto-saves an admin page of reservation settings, mandatory guest fields and phone
 * area codes, all built by hand in BuildRenderTree. LoadData fills three collections from the API
 * and takes JSON snapshots of the settings and of a normalized copy of the mandatory fields. Each
 * checkbox or number edit changes the loaded objects directly and restarts a 1500 ms debounce,
 * after which AutoSave sends only the parts whose JSON differs from its snapshot. It then reloads
 * them and resets the snapshots. Area codes are saved at once on add, delete or drag reorder, and
 * the list is then fetched again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ValreFen.Components;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ValreFen.Components.Modals;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin {
    /// <summary>
    /// Subscribes to AppUtils.OnPhoneAreaCodesCacheUpdated in OnInitialized and unsubscribes in
    /// Dispose, so each instance must be disposed to leave no handler behind.
    /// </summary>
    public class AdmReservations : ComponentBase, IDisposable
    {
    [Inject] LocalizationService L { get; set; }
    [Inject] AppUtils AppUtils { get; set; }

    /// <summary>
    /// Added to every element rendered here, and repeated by hand inside each raw markup string, so
    /// all of them match the same scoped style rules.
    /// </summary>
    const string Scope = "b-ynjlnopnnl";
    /// <summary>
    /// Raw markup, so it has to carry the scope attribute itself.
    /// </summary>
    const string Divider = "<div class=\"divider\" b-ynjlnopnnl></div>";

    /// <summary>
    /// Created in OnInitialized with StateHasChanged; LoadData and AutoSave each hold one Begin()
    /// scope for their whole run, and the render code tests it as a bool to show spinners.
    /// </summary>
    LoadMonitor IsLoading;
    AdminSettings adminSettings;
    /// <summary>
    /// JSON of the settings as last loaded or saved; HasChanges and AutoSave compare the live
    /// object against it.
    /// </summary>
    string originalAdminSettingsJson = "";
    AdminApi adminapi = new AdminApi();

    List<ResMandatoryField> mandatoryFields;
    /// <summary>
    /// Snapshot of NormalizeMandatoryFields output, not of the list as shown, so sort order and
    /// null versus false do not count as edits.
    /// </summary>
    string originalMandatoryFieldsJson = "";

    /// <summary>
    /// Replaced on every edit; cancelling the old source drops the save that was still waiting.
    /// </summary>
    CancellationTokenSource _debounceTokenSource;
    const int DebounceMs = 1500;
    /// <summary>
    /// While true, BuildRenderTree puts a save icon into the top bar section.
    /// </summary>
    bool showSaveIndicator = false;

    #region Phone Area Codes
    /// <summary>
    /// Null until the first fetch ends; the render code shows a loading note instead of the table
    /// while it is null.
    /// </summary>
    List<ResAdminPhoneAreaCode> phoneAreaCodes;
    /// <summary>
    /// Toggled by the plus button in the area code header; reset after a successful add.
    /// </summary>
    bool showAddForm;
    string newAreaCodeLabel = "";
    string newAreaCodeCode = "";
    #endregion

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders;
    /// helper calls wrap their own frames in regions, so each helper takes only one number from
    /// this method.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        // Projects the save indicator into the section outlet named "top-bar-right", which lies
        // outside this component's own markup.
        builder.OpenComponent<SectionContent>(0);
        builder.AddComponentParameter(1, "SectionName", "top-bar-right");
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content => {
            if (showSaveIndicator)
                content.AddMarkupContent(3, "<div class=\"save-indicator\" b-ynjlnopnnl><div class=\"save-indicator-inner\" b-ynjlnopnnl><i class=\"mdi mdi-content-save\" b-ynjlnopnnl></i></div></div>");
        }));
        builder.CloseComponent();

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "info-box");
        builder.AddAttribute(6, Scope);
        builder.AddMarkupContent(7, "<i class=\"mdi mdi-information-outline\" b-ynjlnopnnl></i>\r\n    ");
        AddText(builder, 8, "span", L["Reservations_Tooltip"]);
        if (IsLoading)
            builder.AddMarkupContent(9, "<span class=\"spinner small\" b-ynjlnopnnl></span>");
        builder.CloseElement();

        // The full-page spinner appears only for the first load; during a later save adminSettings
        // is set, so the form stays visible and only the small spinner in the info box shows.
        if (IsLoading && adminSettings == null) {
            builder.AddMarkupContent(10, "<div class=\"page-loading\" b-ynjlnopnnl><span class=\"spinner\" b-ynjlnopnnl></span></div>");
            return;
        }
        // Reached when loading ended but no settings object was set, so nothing below it is
        // rendered.
        if (adminSettings == null) return;

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "settings-form");
        builder.AddAttribute(13, Scope);

        AddText(builder, 14, "h3", L["ReservationSettings_Confirm"]);
        AddCheckbox(builder, 15, L["ReservationSettings_AutoConfirm"], adminSettings.AutoConfirmReservations, v => adminSettings.AutoConfirmReservations = v);
        // Disables the dependent auto-confirm options while auto-confirm is off; a null value
        // counts as not off, so those options stay enabled.
        bool autoConfirmOff = adminSettings.AutoConfirmReservations == false;
        // Shown only when AppUtils reports support for ApiVersion_1_1_3_6; older backends never
        // see this option.
        if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6))
            AddCheckbox(builder, 16, L["ReservationSettings_ConfirmWaitingList"], adminSettings.ConfirmResInWaitingList, v => adminSettings.ConfirmResInWaitingList = v, adminSettings.AutoConfirmReservations == false);
        AddCheckbox(builder, 17, L["ReservationSettings_IgnoreComments"], adminSettings.IgnoreCommentsOnAutoConfirm, v => adminSettings.IgnoreCommentsOnAutoConfirm = v, autoConfirmOff);

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "hFlex");
        builder.AddAttribute(20, Scope);
        AddText(builder, 21, "span", L["ReservationSettings_MaxGroupSize"]);
        // The group size limit belongs to auto-confirm and is disabled with the other dependent
        // options.
        AddNumberInput(builder, 22, adminSettings.AutoConfirmGroupSize, v => adminSettings.AutoConfirmGroupSize = v, autoConfirmOff);
        AddText(builder, 23, "span", L["Persons"]);
        builder.CloseElement();
        builder.AddMarkupContent(24, Divider);

        AddText(builder, 25, "h3", L["ReservationSettings_Assign"]);
        AddCheckbox(builder, 26, L["ReservationSettings_AutoAssign"], adminSettings.AutoAssignReservations, v => adminSettings.AutoAssignReservations = v);
        bool autoAssignOff = adminSettings.AutoAssignReservations == false;
        AddCheckbox(builder, 27, L["ReservationSettings_StrictRoom"], adminSettings.AutoAssignStrictRoomRequest, v => adminSettings.AutoAssignStrictRoomRequest = v, autoAssignOff);
        AddCheckbox(builder, 28, L["ReservationSettings_IgnoreCommentsAssign"], adminSettings.IgnoreCommentsOnAutoAssign, v => adminSettings.IgnoreCommentsOnAutoAssign = v, autoAssignOff);
        builder.AddMarkupContent(29, Divider);

        AddText(builder, 30, "h3", L["ReservationSettings_Alternatives"]);
        AddCheckbox(builder, 31, L["ReservationSettings_KeepAlternatives"], adminSettings.NotCancelAlternativeOnCheckin, v => adminSettings.NotCancelAlternativeOnCheckin = v);
        builder.AddMarkupContent(32, Divider);

        // The reminder block is version-gated as a whole, its divider included.
        if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6)) {
            AddText(builder, 33, "h3", L["ReservationSettings_Reminders"]);
            AddCheckbox(builder, 34, L["ReservationSettings_ManualReminder"], adminSettings.EnableManualReminder, v => adminSettings.EnableManualReminder = v);
            builder.AddMarkupContent(35, Divider);
        }

        AddText(builder, 36, "h3", L["ReservationSettings_Bar"]);
        AddText(builder, 37, "div", L["ReservationSettings_BarHint"], "description");
        AddCheckbox(builder, 38, L["ReservationSettings_Company"], adminSettings.ShowCompanyInReservationBar, v => adminSettings.ShowCompanyInReservationBar = v);
        AddCheckbox(builder, 39, L["ReservationSettings_RoomNr"], adminSettings.ShowHotelRoomNrInReservationBar, v => adminSettings.ShowHotelRoomNrInReservationBar = v);
        AddCheckbox(builder, 40, L["ReservationSettings_AppProvider"], adminSettings.ShowAppProviderInReservationBar, v => adminSettings.ShowAppProviderInReservationBar = v);
        AddCheckbox(builder, 41, L["ReservationSettings_PaymentStatus"], adminSettings.ShowPaymentInReservationBar, v => adminSettings.ShowPaymentInReservationBar = v);
        if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6)) {
            AddCheckbox(builder, 42, L["ReservationSettings_OnlineSymbol"], adminSettings.ShowOnlineSymbolInReservationBar, v => adminSettings.ShowOnlineSymbolInReservationBar = v);
            AddCheckbox(builder, 43, L["ReservationSettings_Function"], adminSettings.ShowFunctionInReservationBar, v => adminSettings.ShowFunctionInReservationBar = v);
            AddCheckbox(builder, 44, L["ReservationSettings_Reconfirm"], adminSettings.ShowReconfirmInReservationBar, v => adminSettings.ShowReconfirmInReservationBar = v);
        }
        builder.AddMarkupContent(45, Divider);

        if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6)) {
            AddText(builder, 46, "h3", L["ReservationSettings_Belegungsplan"]);
            AddCheckbox(builder, 47, L["ReservationSettings_ShowTimeInTableCell"], adminSettings.ShowTimeInTableCell, v => adminSettings.ShowTimeInTableCell = v);
        }
        builder.AddMarkupContent(48, Divider);

        AddText(builder, 49, "h3", L["ReservationSettings_InputArea"]);
        AddText(builder, 50, "div", L["ReservationSettings_InputAreaHint"], "description");
        // Uses OnSalutationSettingChanged instead of the default save scheduling, so hiding
        // salutation can first offer to drop its mandatory flag.
        AddCheckbox(builder, 51, L["ReservationSettings_Salutation"], adminSettings.ShowSalutationInInputArea, v => adminSettings.ShowSalutationInInputArea = v, onChanged: OnSalutationSettingChanged);
        AddCheckbox(builder, 52, L["ReservationSettings_Company"], adminSettings.ShowCompanyInInputArea, v => adminSettings.ShowCompanyInInputArea = v);
        AddCheckbox(builder, 53, L["ReservationSettings_Birthday"], adminSettings.ShowBirthdayInInputArea, v => adminSettings.ShowBirthdayInInputArea = v);
        AddCheckbox(builder, 54, L["ReservationSettings_HotelRooms"], adminSettings.ShowHotelRoomsInInputArea, v => adminSettings.ShowHotelRoomsInInputArea = v);
        AddCheckbox(builder, 55, L["ReservationSettings_ChildrenChairs"], adminSettings.ShowChildrenChairsInInputArea, v => adminSettings.ShowChildrenChairsInInputArea = v);
        builder.AddMarkupContent(56, Divider);

        AddText(builder, 57, "h3", L["ReservationSettings_Functions"]);
        AddCheckbox(builder, 58, L["ReservationSettings_FunctionsActive"], adminSettings.FunctionFunctionActive, v => adminSettings.FunctionFunctionActive = v);
        builder.AddMarkupContent(59, Divider);

        AddText(builder, 60, "h3", L["ReservationSettings_Mandatory"]);
        AddText(builder, 61, "div", L["ReservationSettings_MandatoryHint"], "description");
        // Mandatory fields load after the settings in LoadData, so this placeholder can show while
        // the rest of the form is already filled.
        if (mandatoryFields == null) {
            builder.OpenElement(62, "p");
            builder.AddAttribute(63, Scope);
            builder.OpenElement(64, "em");
            builder.AddAttribute(65, Scope);
            builder.AddContent(66, L["ReservationSettings_MandatoryLoading"]);
            builder.CloseElement();
            builder.CloseElement();
        } else {
            // Each row binds to the list item itself; the lambdas change mf in place, and
            // HasChanges picks that up through the next JSON comparison.
            foreach (var mf in mandatoryFields) {
                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "mandatory-field");
                builder.AddAttribute(69, Scope);
                AddCheckbox(builder, 70, LabelFor(mf.FieldName), mf.Mandatory, v => mf.Mandatory = v);
                builder.OpenElement(71, "div");
                builder.AddAttribute(72, "class", "hFlex");
                builder.AddAttribute(73, Scope);
                AddText(builder, 74, "span", L["ReservationSettings_FromPersons"]);
                AddNumberInput(builder, 75, mf.MandatoryFromPax, v => mf.MandatoryFromPax = v);
                AddText(builder, 76, "span", L["Persons"]);
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        builder.AddMarkupContent(77, Divider);

        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", "area-code-header");
        builder.AddAttribute(80, Scope);
        AddText(builder, 81, "h3", L["ReservationSettings_PhoneAreaCode"]);
        // The add button appears only once the list has loaded.
        if (phoneAreaCodes != null) {
            builder.OpenElement(82, "button");
            builder.AddAttribute(83, "class", "btn btn-nobg btn-ghost");
            // Only flips the flag; the event callback triggers the rerender that shows or hides
            // the form.
            builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { showAddForm = !showAddForm; }));
            builder.AddAttribute(85, "title", L["ReservationSettings_PhoneAreaCodeAdd"]);
            builder.AddAttribute(86, Scope);
            builder.AddMarkupContent(87, "<i class=\"mdi mdi-plus\" b-ynjlnopnnl></i>");
            builder.CloseElement();
        }
        builder.CloseElement();

        if (phoneAreaCodes == null) {
            builder.OpenElement(88, "p");
            builder.AddAttribute(89, Scope);
            builder.OpenElement(90, "em");
            builder.AddAttribute(91, Scope);
            builder.AddContent(92, L["Loading"]);
            builder.AddContent(93, "...");
            builder.CloseElement();
            builder.CloseElement();
        } else {
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "area-code-list");
            builder.AddAttribute(96, Scope);
            // The inputs only update the two fields; nothing is sent until the Add button runs
            // AddAreaCode.
            if (showAddForm) {
                builder.OpenElement(97, "div");
                builder.AddAttribute(98, "class", "area-code-add-form");
                builder.AddAttribute(99, Scope);
                AddTextInput(builder, 100, L["Name"], newAreaCodeLabel, v => newAreaCodeLabel = v);
                AddTextInput(builder, 101, L["AreaCode"], newAreaCodeCode, v => newAreaCodeCode = v);
                builder.OpenElement(102, "button");
                builder.AddAttribute(103, "class", "btn btn-primary");
                builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAreaCode));
                // Disabled by the same IsValidAreaCode check that AddAreaCode repeats before it
                // sends anything.
                builder.AddAttribute(105, "disabled", !IsValidAreaCode);
                builder.AddAttribute(106, Scope);
                builder.AddMarkupContent(107, "<i class=\"mdi mdi-plus\" b-ynjlnopnnl></i> ");
                builder.AddContent(108, L["Add"]);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(109, "table");
            builder.AddAttribute(110, Scope);
            builder.OpenElement(111, "thead");
            builder.AddAttribute(112, Scope);
            builder.OpenElement(113, "tr");
            builder.AddAttribute(114, Scope);
            builder.AddMarkupContent(115, "<th class=\"col-drag\" b-ynjlnopnnl></th>");
            AddText(builder, 116, "th", L["Name"]);
            AddText(builder, 117, "th", L["AreaCode"]);
            builder.AddMarkupContent(118, "<th class=\"col-delete\" b-ynjlnopnnl></th>");
            builder.CloseElement();
            builder.CloseElement();

            // SortableList reports drags as a (from, to) index pair on the sorted list given as
            // Items; only elements matching ".drag-handle" start a drag.
            builder.OpenComponent<SortableList<ResAdminPhoneAreaCode>>(119);
            // A fresh sorted copy is built on each render, so the indexes from OnUpdate refer to
            // that order.
            builder.AddComponentParameter(120, "Items", ReorderAreaCodeList);
            builder.AddComponentParameter(121, "OnUpdate", EventCallback.Factory.Create<(int, int)>(this, HandleAreaCodeReorder));
            builder.AddComponentParameter(122, "Handle", ".drag-handle");
            // Each item is drawn by RenderAreaCodeRow with its own numbering, starting at 0.
            builder.AddComponentParameter(123, "SortableItemTemplate", (RenderFragment<ResAdminPhoneAreaCode>)(areaCode => row => RenderAreaCodeRow(row, areaCode)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// One table row per area code: drag handle, label with an optional default badge, code, and
    /// delete button.
    /// </summary>
    void RenderAreaCodeRow(RenderTreeBuilder builder, ResAdminPhoneAreaCode areaCode) {
        builder.OpenElement(0, "tr");
        // Keyed by Id so Blazor moves rows rather than reusing them by position after a reorder.
        builder.SetKey(areaCode.Id);
        builder.AddAttribute(1, Scope);

        builder.OpenElement(2, "td");
        builder.AddAttribute(3, "class", "handle-cell");
        builder.AddAttribute(4, Scope);
        builder.OpenElement(5, "button");
        builder.AddAttribute(6, "type", "button");
        builder.AddAttribute(7, "class", "drag-handle btn btn-nobg btn-ghost");
        builder.AddAttribute(8, "title", L["DragDrop_Title"]);
        builder.AddAttribute(9, "aria-label", L["DragDrop_Row"]);
        builder.AddAttribute(10, Scope);
        builder.AddMarkupContent(11, "<i class=\"fa fa-grip-vertical\" b-ynjlnopnnl></i>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(12, "td");
        builder.AddAttribute(13, Scope);
        builder.AddContent(14, areaCode.Label);
        // The badge shows for an explicit Order of 0 or for the first row after sorting; for
        // example with orders 3 and 5 the row with 3 gets it.
        if (areaCode.Order == 0 || areaCode.Id == ReorderAreaCodeList.FirstOrDefault()?.Id)
            builder.AddMarkupContent(15, "<span class=\"badge-default\" b-ynjlnopnnl>Standard</span>");
        builder.CloseElement();

        AddText(builder, 16, "td", areaCode.PhoneAreaCode);

        builder.OpenElement(17, "td");
        builder.AddAttribute(18, "class", "col-delete");
        builder.AddAttribute(19, Scope);
        builder.OpenComponent<TxDeleteButton>(20);
        // Captures this row's areaCode so the delete dialog and request name the right entry.
        builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteAreaCode(areaCode)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// The region gives the inner frames their own numbering starting at 0, so several calls with
    /// different outer sequences do not clash; the class attribute is added only when cssClass is
    /// given.
    /// </summary>
    void AddText(RenderTreeBuilder builder, int sequence, string tag, string text, string cssClass = null) {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, tag);
        if (cssClass != null) builder.AddAttribute(1, "class", cssClass);
        builder.AddAttribute(2, Scope);
        builder.AddContent(3, text);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Values are bool? so an unset setting can be shown as such; Disabled is passed only when a
    /// value is given, otherwise the TxCheckbox default applies.
    /// </summary>
    void AddCheckbox(RenderTreeBuilder builder, int sequence, string label, bool? value, Action<bool?> setValue, bool? disabled = null, Func<Task> onChanged = null) {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TxCheckbox>(0);
        builder.AddComponentParameter(1, "Label", label);
        if (disabled.HasValue) builder.AddComponentParameter(2, "Disabled", disabled.Value);
        builder.AddComponentParameter(3, "Value", value);
        // Writes the new value first, so the save check that follows sees it.
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<bool?>(this, async (bool? v) => {
            setValue(v);
            // A given onChanged replaces the default debounce call and must call OnSettingChanged
            // itself if a save is wanted.
            if (onChanged != null) await onChanged();
            else OnSettingChanged();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Same pattern as AddCheckbox for nullable integers: write the value, then restart the save
    /// debounce.
    /// </summary>
    void AddNumberInput(RenderTreeBuilder builder, int sequence, int? value, Action<int?> setValue, bool? disabled = null) {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TxInput<int?>>(0);
        builder.AddComponentParameter(1, "InputClass", "small");
        if (disabled.HasValue) builder.AddComponentParameter(2, "Disabled", disabled.Value);
        builder.AddComponentParameter(3, "Value", value);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? v) => {
            setValue(v);
            OnSettingChanged();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Unlike the other helpers this schedules no save; it only stores the typed text for
    /// AddAreaCode.
    /// </summary>
    void AddTextInput(RenderTreeBuilder builder, int sequence, string placeholder, string value, Action<string> setValue) {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TxInput<string>>(0);
        builder.AddComponentParameter(1, "Placeholder", placeholder);
        builder.AddComponentParameter(2, "Value", value);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Compares fresh JSON against the snapshots; a part that is still null is never treated as
    /// changed.
    /// </summary>
    bool HasChanges =>
        (adminSettings != null && JsonSerializer.Serialize(adminSettings) != originalAdminSettingsJson) ||
        (mandatoryFields != null && JsonSerializer.Serialize(NormalizeMandatoryFields(mandatoryFields)) != originalMandatoryFieldsJson);

    /// <summary>
    /// Set up before the async load so the render code can read IsLoading from the first render.
    /// </summary>
    protected override void OnInitialized() {
        IsLoading = new LoadMonitor(StateHasChanged);
        // Cache updates raised elsewhere in AppUtils refresh this page's area code list.
        AppUtils.OnPhoneAreaCodesCacheUpdated += OnPhoneAreaCodesUpdated;
    }

    protected override async Task OnInitializedAsync() => await LoadData();

    /// <summary>
    /// An async void event handler; InvokeAsync runs the fetch and rerender on the component's
    /// dispatcher, since the event may fire on another thread.
    /// </summary>
    async void OnPhoneAreaCodesUpdated() => await InvokeAsync(async () => {
        phoneAreaCodes = await AppUtils.ApiCall(() => adminapi.GetAdminPhoneAreaCodesAsync());
        StateHasChanged();
    });

    async Task LoadData() {
        // Disposing the scope at method end marks loading as done, including after an exception.
        using var _ = IsLoading.Begin();

        // A null response from the API becomes an empty AdminSettings, so the form still renders
        // with every value unset.
        adminSettings = await AppUtils.ApiCall(async () => {
            var s = await adminapi.GetAdminSettingsAsync();
            return s ?? new AdminSettings();
        });
        // Snapshot taken right after loading, so a freshly loaded page has no changes.
        originalAdminSettingsJson = JsonSerializer.Serialize(adminSettings);

        // Loads with true as the argument, sorts by label for display, then snapshots the
        // normalized form.
        mandatoryFields = (await AppUtils.GetMandatoryFieldsAsync(true))?.ToList() ?? new List<ResMandatoryField>();
        SortMandatoryFields();
        originalMandatoryFieldsJson = JsonSerializer.Serialize(NormalizeMandatoryFields(mandatoryFields));
        phoneAreaCodes = await AppUtils.ApiCall(() => adminapi.GetAdminPhoneAreaCodesAsync());
    }

    /// <summary>
    /// Debounce: each edit cancels the pending delay and starts a new one; for example three
    /// toggles 500 ms apart give a single save 1500 ms after the last toggle.
    /// </summary>
    void OnSettingChanged() {
        _debounceTokenSource?.Cancel();
        _debounceTokenSource = new CancellationTokenSource();
        var token = _debounceTokenSource.Token;
        // Runs off the render thread; InvokeAsync brings AutoSave back to the component's
        // dispatcher.
        _ = Task.Run(async () => {
            try {
                // A cancelled delay throws TaskCanceledException, which is caught so a replaced
                // save ends quietly.
                await Task.Delay(DebounceMs, token);
                await InvokeAsync(AutoSave);
            } catch (TaskCanceledException) { }
        });
    }

    /// <summary>
    /// Only asks when salutation has just been hidden while its mandatory field is set; answering
    /// No leaves it mandatory.
    /// </summary>
    async Task OnSalutationSettingChanged() {
        if (adminSettings?.ShowSalutationInInputArea == false) {
            var mandatoryField = mandatoryFields?.FirstOrDefault(m => m.FieldName == "salutation");
            if (mandatoryField?.Mandatory == true) {
                var confirm = await AppUtils.TxDialogInternal.ShowYesNo(
                    L["ReservationSettings_SalutationMandatoryTitle"],
                    L["ReservationSettings_SalutationMandatoryMessage"],
                    L["Yes"],
                    L["No"],
                    "");
                if (confirm == TxDialog.Option.YES)
                    mandatoryField.Mandatory = false;
            }
        }
        // The save is scheduled whatever the answer, so the hidden setting itself is always saved.
        OnSettingChanged();
    }

    /// <summary>
    /// Returns at once when nothing differs, so debounce ticks after a revert send no request.
    /// </summary>
    async Task AutoSave() {
        if (!HasChanges || adminSettings == null) return;

        using var _ = IsLoading.Begin();

        // Settings and mandatory fields are checked apart, so a change in one does not resend the
        // other.
        if (JsonSerializer.Serialize(adminSettings) != originalAdminSettingsJson) {
            // ReqAdminSettings takes positional arguments; null is passed in the positions this
            // page does not set, and AutomaticOnlineLockFromTime is sent back as it was loaded.
            var req = new ReqAdminSettings(
                adminSettings.ShowCompanyInReservationBar,
                adminSettings.ShowHotelRoomNrInReservationBar,
                adminSettings.ShowAppProviderInReservationBar,
                adminSettings.ShowPaymentInReservationBar,
                adminSettings.ShowBirthdayInInputArea,
                adminSettings.ShowSalutationInInputArea,
                adminSettings.ShowHotelRoomsInInputArea,
                adminSettings.ShowChildrenChairsInInputArea,
                adminSettings.EnableManualReminder,
                adminSettings.ShowFunctionInReservationBar,
                null,
                adminSettings.ShowReconfirmInReservationBar,
                adminSettings.ShowCompanyInInputArea,
                null, null, null,
                adminSettings.NotCancelAlternativeOnCheckin,
                null, null, null, null, null, null, null, null,
                null,
                null,
                adminSettings.FunctionFunctionActive,
                adminSettings.ShowTimeInTableCell,
                adminSettings.ShowOnlineSymbolInReservationBar,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                adminSettings.ConfirmResInWaitingList,
                null,
                null,
                null,
                null,
                null,
                adminSettings.AutomaticOnlineLockFromTime,
                adminSettings.AutoAssignReservations,
                adminSettings.AutoAssignStrictRoomRequest,
                adminSettings.IgnoreCommentsOnAutoAssign,
                adminSettings.AutoConfirmReservations,
                adminSettings.IgnoreCommentsOnAutoConfirm,
                adminSettings.AutoConfirmGroupSize
            );
            // JSON of what was sent, so edits made while awaiting the save or reload can be
            // detected afterwards.
            var sentSettingsJson = JsonSerializer.Serialize(adminSettings);
            await AppUtils.SaveAdminSettingsAsync(req);
            var reloadedSettings = await AppUtils.GetAdminSettingsAsync(true);
            // The reloaded object replaces the local one only if the user changed nothing during
            // the await; otherwise the newer local edits are kept.
            if (JsonSerializer.Serialize(adminSettings) == sentSettingsJson)
                adminSettings = reloadedSettings;
            // The baseline always becomes the reloaded state, so kept local edits still differ
            // from it and the next debounce saves them.
            originalAdminSettingsJson = JsonSerializer.Serialize(reloadedSettings);
        }

        if (mandatoryFields != null && JsonSerializer.Serialize(NormalizeMandatoryFields(mandatoryFields)) != originalMandatoryFieldsJson) {
            // Same send, reload and compare steps as for the settings, using the normalized form
            // for every comparison.
            var sentMandatoryJson = JsonSerializer.Serialize(NormalizeMandatoryFields(mandatoryFields));
            await AppUtils.SaveMandatoryFieldsAsync(mandatoryFields);
            var reloaded = await AppUtils.GetMandatoryFieldsAsync(true);
            var reloadedList = reloaded.ToList();
            originalMandatoryFieldsJson = JsonSerializer.Serialize(NormalizeMandatoryFields(reloadedList));
            // Swaps in the reloaded list only if no edit came in meanwhile, then sorts it by label
            // again for display.
            if (JsonSerializer.Serialize(NormalizeMandatoryFields(mandatoryFields)) == sentMandatoryJson) {
                mandatoryFields = reloadedList;
                SortMandatoryFields();
            }
        }

        // Runs after every save that got past the first check, even if only one part was sent.
        await ShowSaveIndicatorAsync();
    }

    /// <summary>
    /// Shows the icon for 2500 ms; the two StateHasChanged calls are needed because the flag
    /// changes outside any event callback.
    /// </summary>
    async Task ShowSaveIndicatorAsync()
    {
        showSaveIndicator = true;
        StateHasChanged();
        await Task.Delay(2500);
        showSaveIndicator = false;
        StateHasChanged();
    }

    /// <summary>
    /// Known field names map to localized labels; any other name is shown as it is, and null
    /// becomes an empty string.
    /// </summary>
    string LabelFor(string fieldName) => fieldName switch {
        "email" => L["ReservationSettings_MandatoryEmail"],
        "email_or_mobile_number" => L["ReservationSettings_MandatoryEmailOrMobile"],
        "firstname" => L["ReservationSettings_MandatoryFirstname"],
        "mobile_number" => L["ReservationSettings_MandatoryMobile"],
        "salutation" => L["ReservationSettings_MandatorySalutation"],
        _ => fieldName ?? ""
    };

    /// <summary>
    /// Orders the list by its shown label, so the display order follows the current language.
    /// </summary>
    void SortMandatoryFields() {
        if (mandatoryFields == null) return;
        mandatoryFields = mandatoryFields.OrderBy(f => LabelFor(f.FieldName)).ToList();
    }

    /// <summary>
    /// Sorts by field name with null as "" and maps Mandatory null to false, so two lists with the
    /// same fields in another order, or with null versus false, serialize the same.
    /// </summary>
    static IEnumerable<object> NormalizeMandatoryFields(IEnumerable<ResMandatoryField> list) =>
        list.OrderBy(f => f.FieldName ?? "").Select(f => new { f.Id, f.FieldName, Mandatory = f.Mandatory ?? false, f.MandatoryFromPax });

    #region Phone Area Codes

    /// <summary>
    /// Returns a new sorted list on each call; entries without an Order sort last, for example
    /// orders 2, null, 0 give 0, 2, null.
    /// </summary>
    List<ResAdminPhoneAreaCode> ReorderAreaCodeList =>
    (phoneAreaCodes ?? new List<ResAdminPhoneAreaCode>()).OrderBy(a => a.Order ?? int.MaxValue).ToList();

    /// <summary>
    /// Applies the move to a fresh sorted copy; only the moved entry's Order changes on the shared
    /// object, and only that entry is sent to the API.
    /// </summary>
    async Task HandleAreaCodeReorder((int from, int to) args) {
        var list = ReorderAreaCodeList;
        // For a drag from index 2 to 0, the third entry is taken out, put first and given Order 0.
        var moved = list[args.from];
        list.RemoveAt(args.from);
        list.Insert(args.to, moved);
        moved.Order = args.to;
        // Rerenders with the local change at once, before the API calls finish.
        StateHasChanged();

        var req = new ReqAdminPhoneAreaCode(
            phoneAreaCode: moved.PhoneAreaCode,
            label: moved.Label,
            order: moved.Order,
            isDefault: moved.IsDefault
        );
        await AppUtils.ApiCall(() => adminapi.UpdateAdminPhoneAreaCodeAsync(req, moved.Id.Value.ToString()));

        // The entry that is first after the move is then set as default by its area code.
        var first = list.FirstOrDefault();
        if (first != null) {
            var defaultReq = new ReqDefaultPhoneAreaCode(first.PhoneAreaCode);
            await AppUtils.ApiCall(() => adminapi.SetDefaultPhoneAreaCodeAsync(defaultReq));
        }
        // Refetches so the shown orders and default come from the server state.
        await ReloadAreaCodes();
    }

    /// <summary>
    /// A dialog showing label and code must return YES before anything is deleted.
    /// </summary>
    async Task DeleteAreaCode(ResAdminPhoneAreaCode areaCode) {
        if (await AppUtils.TxDialogInternal.ShowYesNo(
            areaCode.Label + " (" + areaCode.PhoneAreaCode + ")",
            $"{areaCode.Label} ({areaCode.PhoneAreaCode}) {L["Delete"]}?",
            L["Delete"], L["Cancel"], "btn-danger") != TxDialog.Option.YES) return;

        // Removed on the server first, then the list and the AppUtils cache are refreshed.
        await AppUtils.ApiCall(() => adminapi.DeleteAdminPhoneAreaCodeAsync(areaCode.Id.Value.ToString()));
        await ReloadAreaCodes();
    }

    /// <summary>
    /// Both fields must be non-blank and the trimmed code may hold only digits and '+'; "+49"
    /// passes, while "49 1" fails on its inner space.
    /// </summary>
    bool IsValidAreaCode => !string.IsNullOrWhiteSpace(newAreaCodeLabel) &&
                            !string.IsNullOrWhiteSpace(newAreaCodeCode) &&
                            newAreaCodeCode.Trim().All(c => char.IsDigit(c) || c == '+');

    async Task AddAreaCode() {
        if (!IsValidAreaCode) return;
        // Order is the current entry count; with orders 0 to n-1 already in use, the new entry
        // sorts last.
        var req = new ReqAdminPhoneAreaCode(
            phoneAreaCode: newAreaCodeCode.Trim(),
            label: newAreaCodeLabel.Trim(),
            order: phoneAreaCodes?.Count ?? 0,
            isDefault: null
        );
        await AppUtils.ApiCall(() => adminapi.CreateAdminPhoneAreaCodeAsync(req));
        // The inputs are cleared and the form closed only after the create call returns.
        newAreaCodeLabel = "";
        newAreaCodeCode = "";
        showAddForm = false;
        await ReloadAreaCodes();
    }

    /// <summary>
    /// Refetches the list for this page, then calls AppUtils.GetAreaCodesAsync with true, before
    /// rerendering.
    /// </summary>
    async Task ReloadAreaCodes() {
        phoneAreaCodes = await AppUtils.ApiCall(() => adminapi.GetAdminPhoneAreaCodesAsync());
        await AppUtils.GetAreaCodesAsync(true);
        StateHasChanged();
    }
    #endregion

    /// <summary>
    /// Unsubscribes from the cache event and cancels any waiting debounce so it cannot run after
    /// disposal.
    /// </summary>
    public void Dispose() {
        AppUtils.OnPhoneAreaCodesCacheUpdated -= OnPhoneAreaCodesUpdated;
        _debounceTokenSource?.Cancel();
        _debounceTokenSource?.Dispose();
        // Edits still waiting in the debounce window are saved by a last AutoSave call that
        // nothing awaits.
        if (HasChanges) _ = AutoSave();
    }
}
}
