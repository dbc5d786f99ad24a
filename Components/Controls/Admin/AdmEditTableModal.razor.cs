/*
 * Renders a Blazor modal that creates, edits or deletes one table through AdminApi, building its
 * markup by hand in BuildRenderTree. Show must run after the first render, because MBase is only
 * assigned by the reference capture made while rendering. Show loads the settings and, if the
 * cash-register interface is on, the external tables; it then fills Table, IsNew, TableId and the
 * priority state, and opens the modal. The input callbacks write straight into Table. Save,
 * SaveAndNew and Delete send Table or TableId to the API. On success they invoke OnSaved, and Save
 * and Delete also set the modal result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditTableModal : ComponentBase
{
    private readonly AdminApi AdminApi = new();
    /// <summary>
    /// Named priority levels and their numeric values. The dropdown options come from the keys, and
    /// saving maps the chosen key back to its number. The values are distinct, so the reverse
    /// lookups with First(kv.Value == x) match exactly one key. The lookups for 50 always succeed
    /// because "medium" is present.
    /// </summary>
    private readonly Dictionary<string, int> PriorityMap = new()

{ { "zero", 0 }, { "very-low", 35 }, { "low", 40 }, { "medium", 50 }, { "high", 60 }, { "very-high", 65 } };

    /// <summary>
    /// Filled only by Show when the cash-register interface is active. Each key is an external
    /// table Id as a string, and each value is the label shown in the dropdown.
    /// </summary>
    private Dictionary<string, string> ExternalTableOptions = [];

    // Shown only when the interface-to-cash-register-system is active
    private bool InterfaceToCashRegisterSystemActive;

    /// <summary>
    /// The request object the inputs edit in place. Show and SaveAndNew replace it with a fresh
    /// instance instead of clearing fields.
    /// </summary>
    private ObveVik.Model.ReqAdminTable Table = new(null, null, null, null, null, null, null, null);

    /// <summary>
    /// Null while creating. Update and Delete both depend on it, so an edit session needs it set
    /// from existing.Id.
    /// </summary>
    private int? TableId;
    // ModalBase used for comfortable show/hide from Parent (MBase.Show())

    private ValreFen.Components.Modals.ModalBase<bool> MBase = default!;
    /// <summary>
    /// Switches the header text, disables the Active checkbox, decides which footer buttons appear
    /// and lets Enter trigger SaveAndNew.
    /// </summary>
    private bool IsNew;

    /// <summary>
    /// Only written to Table.Priority at save time, and only while UseSelect is true.
    /// </summary>
    private string PriorityKey = "medium";

    // Priority as dropdown (true) or as numeric input (false)
    private bool UseSelect;

    private TxInput<string> nameInputRef = default!;

    // Room options
    [Parameter]
    public Dictionary<int, string> RoomOptions { get; set; } = [];

    // If parent provides a callback to get informed about saving
    [Parameter]
    public EventCallback OnSaved { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    [Inject]
    private LocalizationService L { get; set; } = default!;

    // Wrapper-Services
    [Inject]
    private AppUtils AppUtils { get; set; } = default!;

    #region Layout

    /// <summary>
    /// Header, Body and Footer are passed as RenderFragments, so each render of this component
    /// redraws them from the current field values.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ValreFen.Components.Modals.ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", "modal--sm");
        builder.AddAttribute(2, "Header", (RenderFragment)(header =>
            header.AddContent(3, IsNew ? L["Tables_NewTable"] : L["Tables_EditTable"])));
        builder.AddAttribute(4, "Body", (RenderFragment)BuildBody);
        builder.AddAttribute(67, "Footer", (RenderFragment)BuildFooter);
        // MBase is assigned here after rendering, and Show and the save paths depend on it.
        builder.AddComponentReferenceCapture(83, reference => MBase = (ValreFen.Components.Modals.ModalBase<bool>)reference);
        builder.CloseComponent();
    }

    private void BuildBody(RenderTreeBuilder body)
    {
        body.OpenElement(5, "div");
        body.AddAttribute(6, "class", "block c4");
        // Keydown events from any field bubble up to this div, so pressing Enter in any input of a
        // new table runs HandleKeyDown.
        body.AddAttribute(7, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDown));

        // Room
        body.OpenComponent<TxSelect<int?>>(8);
        body.AddComponentParameter(9, "Label", L["Room"]);
        body.AddComponentParameter(10, "Options", RoomOptionsList);
        body.AddComponentParameter(11, "Value", Table.RoomId);
        // Room changes go through OnRoomChangedAsync, which sets RoomId and forces a re-render.
        body.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnRoomChangedAsync));
        body.AddComponentParameter(13, "Class", "s4");
        body.CloseComponent();

        // Name
        body.OpenComponent<TxInput<string>>(15);
        // SaveAndNew focuses the name field through this DOM id with JS, not through nameInputRef.
        body.AddComponentParameter(16, "Id", "table-name");
        body.AddComponentParameter(17, "Label", L["Name"]);
        body.AddComponentParameter(18, "Class", "s4");
        body.AddComponentParameter(19, "Value", Table.Name);
        body.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Table.Name = value));
        body.AddComponentReferenceCapture(21, reference => nameInputRef = (TxInput<string>)reference);
        body.CloseComponent();

        // Capacity
        body.OpenComponent<TxInput<int?>>(23);
        body.AddComponentParameter(24, "Label", L["Tables_MinPersons"]);
        body.AddComponentParameter(25, "Type", "number");
        body.AddComponentParameter(26, "Class", "c1 s2");
        body.AddComponentParameter(27, "Value", Table.MinCapacity);
        body.AddComponentParameter(28, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Table.MinCapacity = value));
        body.CloseComponent();

        body.OpenComponent<TxInput<int?>>(30);
        body.AddComponentParameter(31, "Label", L["Tables_MaxPersons"]);
        body.AddComponentParameter(32, "Type", "number");
        body.AddComponentParameter(33, "Class", "c3 s2");
        body.AddComponentParameter(34, "Value", Table.MaxCapacity);
        body.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Table.MaxCapacity = value));
        body.CloseComponent();

        // Priority
        if (UseSelect)
        {
            // The dropdown changes only PriorityKey. Table.Priority keeps its old value until Save
            // or SaveAndNew maps the key.
            body.OpenComponent<TxSelect<string>>(36);
            body.AddComponentParameter(37, "Label", L["RoomsAndTables_Priority"]);
            body.AddComponentParameter(38, "Options", PriorityOptions);
            body.AddComponentParameter(39, "Class", "c1 s3");
            body.AddComponentParameter(40, "Value", PriorityKey);
            body.AddComponentParameter(41, "ValueChanged", EventCallback.Factory.Create<string>(this, value => PriorityKey = value));
            body.CloseComponent();
        }
        else
        {
            // The numeric input writes Table.Priority directly. If the user switches back to the
            // dropdown, saving overwrites this number with the mapped key value.
            body.OpenComponent<TxInput<int?>>(42);
            body.AddComponentParameter(43, "Label", L["Tables_PriorityNumber"]);
            body.AddComponentParameter(44, "Type", "number");
            body.AddComponentParameter(45, "Class", "c1 s3");
            body.AddComponentParameter(46, "Value", Table.Priority);
            body.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Table.Priority = value));
            body.CloseComponent();
        }

        body.OpenElement(48, "button");
        body.AddAttribute(49, "class", "btn c4");
        body.AddAttribute(50, "style", "height:40px;align-self:end;");
        body.AddAttribute(51, "title", "Toggle Input");
        // Flipping UseSelect re-renders the body with the other priority control. The icon shows
        // the mode you would switch to: a keyboard while the dropdown is shown, a list while the
        // number field is shown.
        body.AddAttribute(52, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UseSelect = !UseSelect));
        body.OpenElement(53, "i");
        body.AddAttribute(54, "class", "fa " + (UseSelect ? "fa-keyboard" : "fa-list"));
        body.CloseElement();
        body.CloseElement();

        // External table
        if (InterfaceToCashRegisterSystemActive)
        {
            // Present only when Show found the cash-register interface enabled. Otherwise
            // ExternalTableId keeps the value copied from the existing table.
            body.OpenComponent<TxSelect<string>>(55);
            body.AddComponentParameter(56, "Label", L["Tables_ExternalTable"]);
            body.AddComponentParameter(57, "Options", ExternalTableOptionsList);
            body.AddComponentParameter(58, "Class", "s4");
            body.AddComponentParameter(59, "Value", Table.ExternalTableId);
            body.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Table.ExternalTableId = value));
            body.CloseComponent();
        }

        body.OpenComponent<TxCheckbox>(61);
        body.AddComponentParameter(62, "Label", L["Active"]);
        // New tables cannot be made inactive here, because Show and SaveAndNew start them with
        // Active = true.
        body.AddComponentParameter(63, "Disabled", IsNew);
        body.AddComponentParameter(64, "Class", "s2");
        body.AddComponentParameter(65, "Value", Table.Active);
        body.AddComponentParameter(66, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => Table.Active = value));
        body.CloseComponent();

        body.CloseElement();
    }

    private void BuildFooter(RenderTreeBuilder footer)
    {
        footer.OpenElement(68, "div");
        footer.AddAttribute(69, "class", "modal-footer-left");
        if (!IsNew)
        {
            // Delete is offered only for existing tables. Delete itself also checks IsNew and
            // TableId.
            footer.OpenComponent<TxDeleteButton>(70);
            footer.AddComponentParameter(71, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Delete));
            footer.CloseComponent();
        }
        footer.CloseElement();

        footer.OpenElement(73, "div");
        footer.AddAttribute(74, "class", "modal-footer-right");
        if (IsNew)
        {
            // Create-and-new is offered only in create mode. It keeps the modal open for the next
            // entry.
            footer.OpenElement(75, "button");
            footer.AddAttribute(76, "class", "btn btn-primary");
            footer.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndNew));
            footer.AddContent(78, L["CreateAndNew"]);
            footer.CloseElement();
        }

        footer.OpenElement(79, "button");
        footer.AddAttribute(80, "class", "btn btn-primary");
        footer.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        footer.AddContent(82, IsNew ? L["Create"] : L["Save"]);
        footer.CloseElement();
        footer.CloseElement();
    }

    #endregion Layout

    #region Helper

    /// <summary>
    /// A null RoomOptions gives an empty list. Each dictionary entry becomes one option, with the
    /// room id as value and the room name as label.
    /// </summary>
    private List<SelectOption<int?>> RoomOptionsList => [.. (RoomOptions ?? []).Select(kv => new SelectOption<int?>(kv.Key, kv.Value))];

    /// <summary>
    /// The labels come from PriorityLabel, which adds the number, so "high" shows as the localized
    /// text followed by "(60)".
    /// </summary>
    private List<SelectOption<string>> PriorityOptions => [.. PriorityMap.Select(kv => new SelectOption<string>(kv.Key, PriorityLabel(kv.Key)))];

    private List<SelectOption<string>> ExternalTableOptionsList => [.. (ExternalTableOptions ?? []).Select(kv => new SelectOption<string>(kv.Key, kv.Value))];

    #endregion Helper

    /// <summary>
    /// Opens the Modal and populates the Table for editing
    /// </summary>
    public async Task Show(ObveVik.Model.ResAdminTable? existing, Dictionary<int, string> rooms, int? preselectRoomId = null)
    {
        #region Setup

        // These rooms feed the room dropdown and give the fallback room for a new table.
        RoomOptions = rooms;

        // Enable interface to cash register system for editing table?
        var cfg = await AppUtils.GetAdminSettingsAsync(false);
        // If the settings are missing, the interface counts as inactive and the external-table
        // dropdown is hidden.
        InterfaceToCashRegisterSystemActive = cfg?.InterfaceToCashRegisterSystem ?? false;

        // Load external tables only when needed
        if (InterfaceToCashRegisterSystemActive)
        {
            // Load external tables – mark tables that are already in use
            var externalTablesRaw = await AppUtils.GetExternalTablesAsync(false);
            // All rooms are fetched with their tables so the code can see which external ids are
            // already linked to some internal table.
            var allRooms = await AppUtils.ApiCall(async () => await AdminApi.GetAdminRoomsAsync());

            // Set of external table IDs used internally
            var usedExternalIds = new HashSet<string>((allRooms ?? [])
                        .SelectMany(r => r.Tables ?? [])
                        .Where(t => !string.IsNullOrEmpty(t.ExternalTableId))
                        .Select(t => t.ExternalTableId!)
            );

            // Build dictionary: use Id as unique key
            var opts = new Dictionary<string, string>();
            // External tables without an Id still get distinct keys. The first one becomes
            // "unknown-1", the second "unknown-2", and so on.
            var unknownCounter = 0;
            // The options are sorted by room name, then Order, then table name, and are added to
            // the dictionary in that order.
            foreach (var e in externalTablesRaw.OrderBy(x => x.RoomName).ThenBy(x => x.Order).ThenBy(x => x.TableName))
            {
                var key = e.Id?.ToString() ?? string.Empty;

                if (string.IsNullOrEmpty(key))
                {
                    key = $"unknown-{++unknownCounter}";
                }

                // If two external entries share an Id, only the first one in sort order is kept.
                if (!opts.ContainsKey(key))
                {
                    var baseLabel = $"{e.RoomName} – {e.TableName}";
                    // A star marks ids that any internal table already uses, including the table
                    // being edited. Entries without an Id look up "", which is never in the set,
                    // so they are never starred.
                    var isUsed = usedExternalIds.Contains(e.Id?.ToString() ?? "");
                    if (isUsed)
                    {
                        baseLabel += " ★";
                    }

                    opts[key] = baseLabel;
                }
            }

            ExternalTableOptions = opts;
        }

        if (existing is null)
        {
            // Create mode starts with priority 50 and the preselected room. If none is given it
            // takes the first room key, or 0 when there are no rooms.
            IsNew = true;
            TableId = null;
            Table = new()
            { Active = true, Priority = 50, RoomId = preselectRoomId ?? RoomOptions.Keys.FirstOrDefault() };

            UseSelect = true; // Default: Dropdown for new
            // This resolves to "medium", the key whose value is 50.
            PriorityKey = PriorityMap.First(kv => kv.Value == 50).Key;
        }
        else
        {
            IsNew = false;
            TableId = existing.Id;
            // Every editable field is copied into a new request, so edits do not touch the
            // existing response object.
            Table = new()
            {
                RoomId = existing.RoomId,
                Name = existing.Name,
                MinCapacity = existing.MinCapacity,
                MaxCapacity = existing.MaxCapacity,
                Priority = existing.Priority,
                Active = existing.Active,
                Order = existing.Order,
                ExternalTableId = existing.ExternalTableId,
            };
            // The dropdown is used only when the stored priority is one of the mapped values. For
            // example, 60 selects "high", while 55 shows the number field and leaves PriorityKey
            // at "medium", which is then not applied on save.
            UseSelect = (existing.Priority.HasValue && PriorityMap.ContainsValue(existing.Priority.Value)); // When existing-priority is an entry to set as selected.
            PriorityKey = UseSelect
                ? PriorityMap.First(kv => kv.Value == existing.Priority!.Value).Key
                : PriorityMap.First(kv => kv.Value == 50).Key;
        }

        // The modal opens only after all state is set, so its first visible render shows the
        // loaded values.
        await MBase.Show();

        #endregion Setup
    }

    // ---------- Priority helper ----------

    private string PriorityLabel(string key)

        => key switch
        {
            "zero" => $"{L["Tables_Priority_None"]} (0)",
            "very-low" => $"{L["Tables_Priority_VeryLow"]} (35)",
            "low" => $"{L["Tables_Priority_Low"]} (40)",
            "medium" => $"{L["Tables_Priority_Medium"]} (50)",
            "high" => $"{L["Tables_Priority_High"]} (60)",
            "very-high" => $"{L["Tables_Priority_VeryHigh"]} (65)",
            _ => key
        };

    // ---------- Save/Delete ----------

    private async Task Save()
    {
        // Room and a non-blank name are required, and nothing is sent without them. The same check
        // guards SaveAndNew.
        if (Table.RoomId is null || string.IsNullOrWhiteSpace(Table.Name))
        {
            await AppUtils.ShowToast(L["Error"], L["Tables_RoomNameRequired"], AppUtils.ToastType.Info);
            return;
        }

        // Map selected entry to its priority value
        if (UseSelect && PriorityMap.TryGetValue(PriorityKey, out var mapped))
        {
            // For example, the key "very-low" becomes a priority of 35. In number mode the typed
            // value is sent unchanged.
            Table.Priority = mapped;
        }

        // Update needs TableId, which Show set for edit mode.
        var res = IsNew
                ? await AppUtils.ApiCall(async () => await AdminApi.CreateAdminTableAsync(Table))
                : await AppUtils.ApiCall(async () => await AdminApi.UpdateAdminTableAsync(Table, TableId!.Value));

        // A null response or a null Success both count as failure.
        if (res is not null && (res.Success ?? false))
        {
            // The modal result is set before OnSaved, so the parent's refresh sees a completed
            // save.
            MBase.SetResult(true);
            if (OnSaved.HasDelegate)
            {
                await OnSaved.InvokeAsync();
            }

            // Fetches the rooms again after saving so later reads of the cached room list see the
            // new state. The result is discarded.
            _ = await AppUtils.GetRoomsAsync();
        }
        else
        {
            // The server's message is shown when there is one, and a generic localized error
            // otherwise.
            await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// Combined save and new.
    /// Keeps the selected room and resets all other fields.
    /// </summary>
    private async Task SaveAndNew()
    {
        if (Table.RoomId is null || string.IsNullOrWhiteSpace(Table.Name))
        {
            await AppUtils.ShowToast(L["Error"], L["Tables_RoomNameRequired"], AppUtils.ToastType.Info);
            return;
        }

        if (UseSelect && PriorityMap.TryGetValue(PriorityKey, out var mapped))
        {
            Table.Priority = mapped;
        }

        var res = await AppUtils.ApiCall(async () => await AdminApi.CreateAdminTableAsync(Table));

        if (res is not null && (res.Success ?? false))
        {
            // Always generally trigger the overview to update
            if (OnSaved.HasDelegate)
            {
                await OnSaved.InvokeAsync();
            }

            // After a create, the room is the only field carried over to the next entry.
            var keptRoom = Table.RoomId;

            // Reset modal for new entry
            TableId = null;
            // This matches the create-mode defaults in Show: active, priority 50, "medium"
            // selected.
            Table = new() { Active = true, Priority = 50, RoomId = keptRoom };
            UseSelect = true;

            PriorityKey = PriorityMap.First(kv => kv.Value == 50).Key;

            // Load rooms – Redraw content
            _ = await AppUtils.GetRoomsAsync();
            // The forced render draws the cleared inputs. The short delay lets that render reach
            // the page before the name field with id "table-name" is focused.
            StateHasChanged();

            await Task.Delay(50);
            await JS.InvokeVoidAsync("focusElementById", "table-name");
        }
        else
        {
            await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// On "Enter" when new entry - open saveNew
    /// </summary>
    private async Task HandleKeyDown(KeyboardEventArgs e)
    {
        // Enter saves only in create mode. When editing an existing table, Enter does nothing.
        if (e.Key == "Enter" && IsNew)
        {
            await SaveAndNew();
        }
    }

    private async Task Delete()
    {
        // There is nothing to delete for an unsaved table.
        if (IsNew || TableId is null)
        {
            return;
        }

        // Query the affected data first
        var check = await AppUtils.ApiCall(() => AdminApi.DeleteAdminTableAsync(TableId.Value, true));
        // If the check call fails, the delete stops silently and no dialog is shown.
        if (check is null)
        {
            return;
        }

        // Summarize affected data
        var combCount = check.AffectedCombinations ?? 0;
        // Missing counts are shown as 0.
        var futureCount = check.AffectedReservations?.FutureReservationCount ?? 0;
        var totalCount = check.AffectedReservations?.ReservationCount ?? 0;

        var title = L["Tables_DeleteTable"];
        // The table name is HTML-encoded before it goes into the confirmation text.
        var msg =
            $"{L["RoomsAndTables_Combination"]}: {combCount}\n" +
            $"{L["Future"]}: {futureCount}\n" +
            $"{L["Reservations"]}: {totalCount}\n\n" +
            $"{L["Tables_DeleteConfirm"]} \"{System.Net.WebUtility.HtmlEncode(Table.Name)}\"?";

        var opt = await AppUtils.TxDialogInternal.ShowYesNo(title, msg,
                  L["Delete"], L["Cancel"], "btn-danger");

        // Any answer other than YES cancels the deletion.
        if (opt != TxDialog.Option.YES)
        {
            return;
        }

        // The earlier call passed true and only returned the affected counts. This call passes
        // false and carries out the deletion.
        var resp = await AppUtils.ApiCall(() =>
            AdminApi.DeleteAdminTableAsync(TableId!.Value, false));

        if (resp is not null && (resp.Success ?? false))
        {
            // After a successful delete the modal result is set and OnSaved is invoked, the same
            // as after a save.
            MBase.SetResult(true);

            if (OnSaved.HasDelegate)
            {
                await OnSaved.InvokeAsync();
            }
        }
        else
        {
            await AppUtils.ShowToast(L["Error"], resp?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
        }
    }

    private async Task OnRoomChangedAsync(int? newId)
    {
        await Task.Yield();

        // Only the room changes here. The other fields keep their values.
        Table.RoomId = newId;

        StateHasChanged();
    }
}
