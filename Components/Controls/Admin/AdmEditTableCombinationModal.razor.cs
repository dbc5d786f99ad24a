/*
 * Modal editor for a table combination: a set of at least two tables in one room, with a person
 * range and a priority. Show fills Combo, RoomId, SelectedIds and the priority fields from either
 * a blank record or an existing one, then opens the ModalBase captured during rendering. The
 * hand-built render tree writes input changes back into those fields, and Toggle recomputes the
 * capacity sums as tables are picked. Save, SaveAndNew and DeleteConfirmed send Combo to AdminApi,
 * show failures as toasts and raise OnSaved on success.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ObveVik.Model;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
namespace ValreFen.Components.Controls.Admin;

public class AdmEditTableCombinationModal : ComponentBase
{
    /// <summary>
    /// Raised after each successful create, update or delete, so the parent can reload its data.
    /// </summary>
    [Parameter] public EventCallback OnSaved { get; set; }

    /// <summary>
    /// Named priority presets for the dropdown; Show and Save convert between these keys and the
    /// stored number. For example, "medium" is stored as 50.
    /// </summary>
    private readonly Dictionary<string, int> PriorityMap = new()
{
    { "zero",      0 },
    { "very-low", 35 },
    { "low",      40 },
    { "medium",   50 },
    { "high",     60 },
    { "very-high",65 }
};
    private IEnumerable<string> PriorityItems => PriorityMap.Keys;
    /// <summary>
    /// Builds the dropdown text as the localized name plus the number, so a user switching to the
    /// number box sees the same value. Unknown keys are shown as they are.
    /// </summary>
    private string PriorityLabel(string key) => key switch
    {
        "zero" => L["Tables_Priority_None"] + " (0)",
        "very-low" => L["Tables_Priority_VeryLow"] + " (35)",
        "low" => L["Tables_Priority_Low"] + " (40)",
        "medium" => L["Tables_Priority_Medium"] + " (50)",
        "high" => L["Tables_Priority_High"] + " (60)",
        "very-high" => L["Tables_Priority_VeryHigh"] + " (65)",
        _ => key
    };
    /// <summary>
    /// Reloads the table buttons for the current RoomId, sorted by Order. It also clears the
    /// selection, because ids picked in another room would not match any button here.
    /// </summary>
    private void LoadRoomTables()
    {
        CurrentRoomTables = allRooms.FirstOrDefault(r => r.Id == RoomId)?.Tables?
                               .OrderBy(t => t.Order).ToList()
                            ?? new();
        SelectedIds.Clear();
    }


    #region Fields
    /// <summary>
    /// One API client per modal instance, shared by all three save and delete paths.
    /// </summary>
    private ObveVik.Api.AdminApi AdminApi = new();
    List<ObveVik.Model.ResAdminRoom> allRooms = new();

    /// <summary>
    /// The request object that every input writes into. It is replaced wholesale by Show and after
    /// SaveAndNew, so nothing should keep a reference to an old instance.
    /// </summary>
    ObveVik.Model.ReqAdminTableCombination Combo = new();

    private List<ObveVik.Model.ResAdminTable> CurrentRoomTables = new();

    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    /// <summary>
    /// Filled by the reference capture in BuildRenderTree. It is null until the first render, so
    /// Show must not be called before the component has rendered.
    /// </summary>
    private ValreFen.Components.Modals.ModalBase<bool> MBase;
    /// <summary>
    /// Id of the most recently created combination, set only by SaveAndNew and read through
    /// GetScrollComboId.
    /// </summary>
    private int? scrollToComboIdAfterSave;

    /// <summary>
    /// Null means Save creates a new record; otherwise Save updates the record with this id.
    /// </summary>
    private int? ComboId;
    private bool IsNew;
    /// <summary>
    /// True shows the preset dropdown bound to PriorityKey; false shows a number box bound to
    /// Combo.Priority.
    /// </summary>
    private bool UseSelect;
    private string PriorityKey;
    /// <summary>
    /// Ids of the table buttons that are switched on. The type is nullable to match the table
    /// model's Id, but Toggle never adds null.
    /// </summary>
    private HashSet<int?> SelectedIds = new();
    #endregion

    /// <summary>
    /// Added as an empty attribute on every element below so that the component's scoped CSS
    /// selectors match them.
    /// </summary>
    private const string CssScope = "b-hpieujh8io";

    /// <summary>
    /// Sequence numbers are fixed literals because Blazor's diffing pairs frames by sequence
    /// number. They must stay unique and unchanged across renders, including across the header,
    /// body and footer fragments.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<bool>>(0);
        builder.AddComponentParameter(1, "Class", "modal--sm");
        builder.AddAttribute(2, "Header", (RenderFragment)(header =>
            header.AddContent(3, IsNew ? L["Combinations_NewCombination"] : L["Combinations_EditCombination"])));
        builder.AddAttribute(4, "Body", (RenderFragment)BuildBody);
        builder.AddAttribute(69, "Footer", (RenderFragment)BuildFooter);
        builder.AddComponentReferenceCapture(89, value => MBase = (ModalBase<bool>)value);
        builder.CloseComponent();
    }

    private void BuildBody(RenderTreeBuilder body)
    {
        body.OpenElement(5, "div");
        body.AddAttribute(6, "class", "block c4");
        body.AddAttribute(7, CssScope);

        // The room picker goes through OnRoomChangedAsync rather than setting RoomId directly, so
        // that the table list and the selection are reloaded for the new room.
        body.OpenComponent<TxSelect<int?>>(8);
        body.AddComponentParameter(9, "Label", L["Room"]);
        body.AddComponentParameter(10, "Options", (IEnumerable<SelectOption<int?>>)RoomOptions);
        body.AddComponentParameter(11, "Value", RoomId);
        body.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, OnRoomChangedAsync));
        body.AddComponentParameter(13, "Class", "s2");
        body.CloseComponent();

        body.OpenElement(15, "div");
        body.AddAttribute(16, "class", "form-field c1 s4");
        body.AddAttribute(17, CssScope);
        body.OpenElement(18, "label");
        body.AddAttribute(19, CssScope);
        body.AddContent(20, L["Tables"]);
        body.CloseElement();
        body.OpenElement(22, "div");
        body.AddAttribute(23, "class", "combination-grid");
        body.AddAttribute(24, CssScope);
        // Each table is a toggle button whose "active" class reflects SelectedIds. The loop
        // variable is captured per iteration, so each click toggles its own table.
        if (CurrentRoomTables.Any())
        {
            foreach (var tbl in CurrentRoomTables)
            {
                body.OpenElement(25, "button");
                body.AddAttribute(26, "class", "combination-toggle-button " + (SelectedIds.Contains(tbl.Id) ? "active" : ""));
                body.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Toggle(tbl.Id)));
                body.AddAttribute(28, CssScope);
                body.AddContent(29, tbl.Name);
                body.CloseElement();
            }
        }
        else
        {
            body.OpenElement(30, "div");
            body.AddAttribute(31, "class", "info-box");
            body.AddAttribute(32, CssScope);
            body.AddContent(33, L["Combinations_NoTablesInRoom"]);
            body.CloseElement();
        }
        body.CloseElement();
        body.CloseElement();

        body.OpenComponent<TxInput<int?>>(35);
        body.AddComponentParameter(36, "Label", L["Tables_MinPersons"]);
        body.AddComponentParameter(37, "Type", "number");
        body.AddComponentParameter(38, "Class", "c1 s2");
        // These bindings show whatever Toggle last computed, but the user can still overwrite the
        // values by hand afterwards.
        body.AddComponentParameter(39, "Value", Combo.MinCapacity);
        body.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Combo.MinCapacity = value; }));
        body.CloseComponent();

        body.OpenComponent<TxInput<int?>>(42);
        body.AddComponentParameter(43, "Label", L["Tables_MaxPersons"]);
        body.AddComponentParameter(44, "Type", "number");
        body.AddComponentParameter(45, "Class", "c3 s2");
        body.AddComponentParameter(46, "Value", Combo.MaxCapacity);
        body.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Combo.MaxCapacity = value; }));
        body.CloseComponent();

        // Only one priority input exists at a time. Switching modes keeps both PriorityKey and
        // Combo.Priority, and Save decides which of them wins.
        if (UseSelect)
        {
            body.OpenComponent<TxSelect<string>>(48);
            body.AddComponentParameter(49, "Label", L["RoomsAndTables_Priority"]);
            body.AddComponentParameter(50, "Options", (IEnumerable<SelectOption<string>>)PriorityOptions);
            body.AddComponentParameter(51, "Class", "c1 s3");
            body.AddComponentParameter(52, "Value", PriorityKey);
            body.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { PriorityKey = value; }));
            body.CloseComponent();
        }
        else
        {
            body.OpenComponent<TxInput<int?>>(54);
            body.AddComponentParameter(55, "Label", L["Tables_PriorityNumber"]);
            body.AddComponentParameter(56, "Type", "number");
            body.AddComponentParameter(57, "Class", "c1 s3");
            body.AddComponentParameter(58, "Value", Combo.Priority);
            body.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => { Combo.Priority = value; }));
            body.CloseComponent();
        }

        body.OpenElement(60, "button");
        body.AddAttribute(61, "class", "btn c4");
        body.AddAttribute(62, "style", "height:40px;align-self:end;");
        body.AddAttribute(63, "title", "Toggle Input");
        // Flips between dropdown and number entry. The icon shows the mode the button switches to.
        body.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { UseSelect = !UseSelect; }));
        body.AddAttribute(65, CssScope);
        body.OpenElement(66, "i");
        body.AddAttribute(67, "class", "fa " + (UseSelect ? "fa-keyboard" : "fa-list"));
        body.AddAttribute(68, CssScope);
        body.CloseElement();
        body.CloseElement();

        body.CloseElement();
    }

    private void BuildFooter(RenderTreeBuilder footer)
    {
        footer.OpenElement(70, "div");
        footer.AddAttribute(71, "class", "modal-footer-left");
        footer.AddAttribute(72, CssScope);
        // Delete is offered only for existing records, since there is no id to delete yet.
        if (!IsNew)
        {
            footer.OpenComponent<TxDeleteButton>(73);
            footer.AddComponentParameter(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteConfirmed));
            footer.CloseComponent();
        }
        footer.CloseElement();

        footer.OpenElement(76, "div");
        footer.AddAttribute(77, "class", "modal-footer-right");
        footer.AddAttribute(78, CssScope);
        // "Create and new" appears only in create mode, because SaveAndNew always calls the create
        // endpoint.
        if (IsNew)
        {
            footer.OpenElement(79, "button");
            footer.AddAttribute(80, "class", "btn btn-primary");
            footer.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndNew));
            footer.AddAttribute(82, CssScope);
            footer.AddContent(83, L["CreateAndNew"]);
            footer.CloseElement();
        }
        footer.OpenElement(84, "button");
        footer.AddAttribute(85, "class", "btn btn-primary");
        footer.AddAttribute(86, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
        footer.AddAttribute(87, CssScope);
        footer.AddContent(88, IsNew ? L["Create"] : L["Save"]);
        footer.CloseElement();
        footer.CloseElement();
    }

    public int? GetScrollComboId() => scrollToComboIdAfterSave;
    /// <summary>
    /// If preselectRoomId is given but matches no room, selectedRoom is null and the table list is
    /// empty. If it is omitted, the first room is used.
    /// </summary>
    public async Task Show(
        ObveVik.Model.ResAdminTableCombination? existing,
        List<ObveVik.Model.ResAdminRoom> allRoomsParam,
        int? preselectRoomId = null)
    {
        allRooms = allRoomsParam;
        var selectedRoom = preselectRoomId is null
          ? allRooms.FirstOrDefault()
          : allRooms.FirstOrDefault(r => r.Id == preselectRoomId);
        CurrentRoomTables = selectedRoom?.Tables?.OrderBy(t => t.Order).ToList() ?? new();
        // ── New: no existing record provided ──────────────────────────────
        if (existing is null)
        {
            IsNew = true;
            ComboId = null;
            Combo = new ObveVik.Model.ReqAdminTableCombination
            {
                Priority = 50,
                Active = true
            };
            RoomId = selectedRoom?.Id;
            Combo.RoomId = selectedRoom?.Id;
            UseSelect = true;
            // Preset key whose value is 50, which is "medium" here.
            PriorityKey = PriorityMap.First(kv => kv.Value == 50).Key;
            SelectedIds.Clear();
        }
        else
        {
            IsNew = false;
            ComboId = existing.Id;

            RoomId = selectedRoom?.Id;
            Combo.RoomId = selectedRoom?.Id;
            Combo = new ObveVik.Model.ReqAdminTableCombination
            {
                RoomId = selectedRoom?.Id,
                MinCapacity = existing.MinCapacity,
                MaxCapacity = existing.MaxCapacity,
                Priority = existing.Priority,
                Active = existing.Active
            };
            // A missing priority is treated as 50. Exact preset values open in dropdown mode.
            // Anything else, such as 45, opens in number mode showing 45, with PriorityKey
            // defaulting to "medium".
            int existingPriority = existing.Priority ?? 50;
            UseSelect = PriorityMap.ContainsValue(existingPriority);
            PriorityKey = !UseSelect
                ? PriorityMap.First(kv => kv.Value == 50).Key
                : PriorityMap.First(kv => kv.Value == existingPriority).Key;
            // The selection comes from the existing record's tables. Only ids that also appear in
            // CurrentRoomTables are drawn as buttons.
            SelectedIds = existing.Tables?.Select(t => t.Id).ToHashSet() ?? new();
        }

        await MBase.Show();
    }

    /// <summary>
    /// Adds the id, or removes it if it was already present, then sets the person range to the sum
    /// over all selected tables. Missing values count as 0. For example, tables with min 2/max 4
    /// and min 2/max 6 give a range of 4–10.
    /// </summary>
    void Toggle(int? id)
    {
        if (id == null) return;
        if (!SelectedIds.Add(id)) SelectedIds.Remove(id);

        // Pre-fill min/max from selected tables
        var selected = CurrentRoomTables.Where(t => t.Id != null && SelectedIds.Contains(t.Id));
        Combo.MinCapacity = selected.Sum(t => t.MinCapacity ?? 0);
        Combo.MaxCapacity = selected.Sum(t => t.MaxCapacity ?? 0);
    }

    async Task Save()
    {
        // A room and at least two tables are required; otherwise the request is not sent.
        if (Combo.RoomId is null || SelectedIds.Count < 2)
        {
            await AppUtils.ShowToast(L["Error"],
                L["Combinations_MinTwoTables"],
                ValreFen.Components.Services.AppUtils.ToastType.Info);
            return;
        }

        Combo.TableIds = SelectedIds.ToList();

        // Only resolve priority from dropdown — text box has
        // @bind-Value on Combo.Priority directly and is already correct
        if (UseSelect && PriorityMap.TryGetValue(PriorityKey, out var mapped))
            Combo.Priority = mapped;
        else if (!UseSelect && Combo.Priority is null)
            Combo.Priority = 50;
        // else: text box path — leave Combo.Priority untouched

        var result = ComboId == null
            ? await AppUtils.ApiCall(() => AdminApi.CreateAdminTableCombinationAsync(Combo))
            : await AppUtils.ApiCall(() => AdminApi.UpdateAdminTableCombinationAsync(Combo, ComboId.Value));

        if (result is { Success: true })
        {
            // Completes the modal with true, so whoever awaits ModalBase sees a successful result.
            MBase.SetResult(true);
            if (OnSaved.HasDelegate) await OnSaved.InvokeAsync();
        }
        else
            await AppUtils.ShowToast(L["Error"], result?.ErrorMessage ?? L["Unknown_Error"],
                ValreFen.Components.Services.AppUtils.ToastType.Info);
    }
    /// <summary>
    /// Creates the record and keeps the modal open for another entry in the same room. SetResult is
    /// not called, so the caller's awaited result stays pending.
    /// </summary>
    async Task SaveAndNew()
    {
        if (Combo.RoomId is null || SelectedIds.Count < 2)
        {
            await AppUtils.ShowToast(L["Error"],
                L["Combinations_MinTwoTables"],
                ValreFen.Components.Services.AppUtils.ToastType.Info);
            return;
        }

        Combo.TableIds = SelectedIds.ToList();
        // Only the dropdown value is mapped here. In number mode, Combo.Priority is sent as typed.
        if (UseSelect && PriorityMap.TryGetValue(PriorityKey, out var mapped))
            Combo.Priority = mapped;

        var result = await AdminApi.CreateAdminTableCombinationAsync(Combo);

        if (result is { Success: true })
        {
            if (OnSaved.HasDelegate) await OnSaved.InvokeAsync();
            // Runs after OnSaved, and reads whatever allRooms holds at that point.
            scrollToComboIdAfterSave = FindNewCombinationId();
            var lastRoomId = Combo.RoomId;
            ComboId = null;
            Combo = new ObveVik.Model.ReqAdminTableCombination
            {
                RoomId = lastRoomId,
                Priority = 50,
                Active = true
            };
            UseSelect = true;
            PriorityKey = PriorityMap.First(kv => kv.Value == 50).Key;
            RoomId = lastRoomId;
            // Reloads the same room's tables and clears the selection, ready for the next
            // combination.
            LoadRoomTables();
        }
        else
            await AppUtils.ShowToast(L["Error"], result?.ErrorMessage ?? L["Unknown_Error"],
                ValreFen.Components.Services.AppUtils.ToastType.Info);
    }

    /// <summary>
    /// Returns the highest combination id in the current room, taken as the newest one. For
    /// example, ids 3, 7 and 5 give 7; with no room or no combinations it returns null.
    /// </summary>
    private int? FindNewCombinationId()
    {
        var room = allRooms.FirstOrDefault(r => r.Id == Combo.RoomId);
        return room?.TableCombinations?
            .OrderByDescending(c => c.Id)
            .FirstOrDefault()?.Id;
    }

    async Task DeleteConfirmed()
    {
        // The guard mirrors the footer, which shows the delete button only when IsNew is false.
        if (!IsNew && ComboId != null)
        {
            var option = await AppUtils.TxDialogInternal.ShowYesNo(
                L["Combinations_DeleteCombination"],
                L["Combinations_DeleteConfirm"],
                L["Delete"],
                L["Cancel"],
                "btn-danger");

            // The record is deleted only after an explicit YES; any other answer leaves everything
            // unchanged.
            if (option == ValreFen.Components.Modals.TxDialog.Option.YES)
            {
                var del = await AppUtils.ApiCall(() => AdminApi.DeleteAdminTableCombinationAsync(ComboId.Value));
                if (del?.Success == true)
                {
                    MBase.SetResult(true);
                    if (OnSaved.HasDelegate) await OnSaved.InvokeAsync();
                }
                else
                    await AppUtils.ShowToast(L["Error"],
                        del?.ErrorMessage ?? L["Unknown_Error"],
                        ValreFen.Components.Services.AppUtils.ToastType.Info);
            }
        }
    }

    private int? _roomId;
    private int? RoomId
    {
        get => _roomId;
        set
        {
            _roomId = value;
        }
    }
    /// <summary>
    /// Set while a table reload is queued, so that several room changes in quick succession queue
    /// only one reload.
    /// </summary>
    private bool _applyRoomChangeScheduled = false;

    /// <summary>
    /// The room id is stored at once. The reload is deferred through the renderer and a
    /// one-millisecond delay, and by the time LoadRoomTables runs it reads the latest RoomId, even
    /// if further changes arrived meanwhile.
    /// </summary>
    private async Task OnRoomChangedAsync(int? newId)
    {
        _roomId = newId;
        Combo.RoomId = newId;
        if (_applyRoomChangeScheduled) return;
        _applyRoomChangeScheduled = true;
        await InvokeAsync(async () =>
        {
            await Task.Delay(1);
            LoadRoomTables();
            _applyRoomChangeScheduled = false;
            StateHasChanged();
        });
    }
    /// <summary>
    /// Rebuilt on every render from allRooms, so it always reflects the list passed to Show.
    /// </summary>
    private List<SelectOption<int?>> RoomOptions =>
        allRooms.Select(r => new SelectOption<int?>(r.Id, r.Name)).ToList();
    private List<SelectOption<string>> PriorityOptions =>
    PriorityMap.Select(kv =>
        new SelectOption<string>(kv.Key, PriorityLabel(kv.Key))).ToList();
}
