/*
 * Loads hotel units with their rooms through AdminApi, keeps one unit selected, and lists either
 * that unit's rooms or, while search text is present, matching rooms from every unit. Creating or
 * editing goes through two modal components, and any non-null modal result triggers a full reload.
 * Drag reordering renumbers Order locally, redraws at once, then sends the moved item to the API,
 * reloading if the call returns null. LoadUnitsAsync is the one place that replaces Units from the
 * server and repairs selectedUnitId.
 */
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public partial class AdmHotelUnits : ComponentBase
{
    List<ResAdminHotelUnit> Units = new();
    Utils.LoadMonitor IsLoading;
    bool? IsUnitSortMode { get; set; } = false;
    AdmEditHotelUnitModal unitModal;
    AdmEditHotelRoomModal roomModal;
    int? selectedUnitId;
    string SearchText { get; set; } = "";

    [Inject] private LocalizationService L { get; set; }
    [Inject] private AppUtils AppUtils { get; set; }

    protected override void OnInitialized()
    {
        // Built here because Blazor runs OnInitialized before OnInitializedAsync, and
        // LoadUnitsAsync needs this monitor.
        IsLoading = new Utils.LoadMonitor(StateHasChanged);
    }

    protected override async Task OnInitializedAsync()
    {
        await LoadUnitsAsync();
    }

    async Task LoadUnitsAsync()
    {
        using (IsLoading.Begin())
        {
            // A null API result becomes an empty list. Units without Order sort after ordered
            // ones, ties by name: Orders 2, null, 0 give 0, 2, null.
            Units = (await AppUtils.ApiCall(async () =>
            {
                var api = new AdminApi();
                return await api.GetAdminHotelUnitsAsync();
            }))?.OrderBy(u => u.Order ?? int.MaxValue).ThenBy(u => u.UnitName).ToList() ?? [];

            // Picks the first unit when nothing is selected, and falls back to the first unit (or
            // null if none remain) when the selected Id is gone after a reload.
            if (!selectedUnitId.HasValue && Units.Any()) selectedUnitId = Units.First().Id;
            if (selectedUnitId.HasValue && !Units.Any(u => u.Id == selectedUnitId.Value))
                selectedUnitId = Units.FirstOrDefault()?.Id;
        }
    }

    ResAdminHotelUnit? SelectedUnit => Units.FirstOrDefault(u => u.Id == selectedUnitId);

    List<ResAdminHotelUnit> SortedUnits =>
        Units.OrderBy(u => u.Order ?? int.MaxValue).ThenBy(u => u.UnitName).ToList();

    bool IsSearching => !string.IsNullOrWhiteSpace(SearchText);

    List<ResAdminHotelRoom> FilteredRooms
    {
        get
        {
            if (IsSearching)
            {
                // Case-insensitive substring match on room names across all units. Rooms with a
                // null name never match, and hits are ordered by unit Order then room Order.
                var search = SearchText.Trim().ToLowerInvariant();
                return Units
                    .SelectMany(u => (u.HotelRooms ?? []).Select(r => new { Unit = u, Room = r }))
                    .Where(x => x.Room.HotelRoomName?.ToLowerInvariant().Contains(search) == true)
                    .OrderBy(x => x.Unit.Order ?? int.MaxValue)
                    .ThenBy(x => x.Room.Order ?? int.MaxValue)
                    .Select(x => x.Room)
                    .ToList()!;
            }
            return (SelectedUnit?.HotelRooms ?? []).OrderBy(r => r.Order ?? int.MaxValue)
                .ThenBy(r => r.HotelRoomName).ToList();
        }
    }

    string? GetUnitNameForRoom(ResAdminHotelRoom room)
    {
        // Outside search every listed room belongs to the selected unit, so no unit label is
        // needed. During search, the first unit holding a room with the same Id is used.
        if (!IsSearching) return null;
        return Units.FirstOrDefault(u => u.HotelRooms?.Any(r => r.Id == room.Id) == true)?.UnitName;
    }

    /// <summary>
    /// Units without an Id are left out, so every option has a value.
    /// </summary>
    List<SelectOption<int?>> UnitSelectOptions =>
        Units.Where(u => u.Id.HasValue)
            .OrderBy(u => u.Order ?? int.MaxValue)
            .ThenBy(u => u.UnitName)
            .Select(u => new SelectOption<int?>(u.Id, u.UnitName, null, null))
            .ToList();

    async Task NewUnit()
    {
        var result = await unitModal.Show(null);
        if (result != null) await LoadUnitsAsync();
    }

    async Task EditUnit(ResAdminHotelUnit unit)
    {
        var result = await unitModal.Show(unit);
        if (result != null) await LoadUnitsAsync();
    }

    async Task NewRoom()
    {
        // The new room is prefilled with the selected unit's Id and an empty name.
        var result = await roomModal.Show(new ResAdminHotelRoom(null, selectedUnitId, null, ""));
        if (result != null) await LoadUnitsAsync();
    }

    async Task EditRoom(ResAdminHotelRoom room)
    {
        var result = await roomModal.Show(room);
        if (result != null) await LoadUnitsAsync();
    }

    async Task HandleUnitReorder((int oldIndex, int newIndex) args)
    {
        // SortedUnits builds a new list, so Units stays untouched until reassigned. Every unit
        // gets Order 0..n-1: moving index 2 to 0 in [A,B,C] yields C=0, A=1, B=2.
        var list = SortedUnits;
        var item = list[args.oldIndex];
        list.RemoveAt(args.oldIndex);
        list.Insert(args.newIndex, item);
        for (int i = 0; i < list.Count; i++) list[i].Order = i;
        Units = list;
        StateHasChanged();

        // Only the moved unit is sent. A null result shows a toast, and the reload replaces the
        // local order with server data.
        var api = new AdminApi();
        if (item.Id.HasValue)
        {
            var req = new ReqAdminHotelUnit(null, null);
            req.UnitName = item.UnitName;
            req.Order = item.Order;
            var result = await AppUtils.ApiCall(async () =>
                await api.UpdateAdminHotelUnitAsync(req, item.Id.Value.ToString()));
            if (result == null)
            {
                await AppUtils.ShowToast(L["Error_Moving"], L["Unknown_Error"], AppUtils.ToastType.Info);
                await LoadUnitsAsync();
            }
        }
    }

    async Task HandleRoomReorder((int oldIndex, int newIndex) args)
    {
        // Indexes refer to FilteredRooms, so they match whatever list is currently displayed,
        // searched or not.
        var list = FilteredRooms;
        var item = list[args.oldIndex];
        list.RemoveAt(args.oldIndex);
        list.Insert(args.newIndex, item);
        for (int i = 0; i < list.Count; i++) list[i].Order = i;

        // Replacing the selected unit's rooms makes the new order render before the API call
        // returns.
        if (SelectedUnit != null) SelectedUnit.HotelRooms = list;
        StateHasChanged();

        var api = new AdminApi();
        if (item.Id.HasValue)
        {
            var req = new ReqAdminHotelRoom(null, null, null);
            // The update request carries UnitId and name along with the new Order.
            req.UnitId = item.UnitId;
            req.HotelRoomName = item.HotelRoomName;
            req.Order = item.Order;
            var result = await AppUtils.ApiCall(async () =>
                await api.UpdateAdminHotelRoomAsync(req, item.Id.Value.ToString()));
            if (result == null)
            {
                await AppUtils.ShowToast(L["Error_Moving"], L["Unknown_Error"], AppUtils.ToastType.Info);
                await LoadUnitsAsync();
            }
        }
    }
}
