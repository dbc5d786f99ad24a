/*
 * Code-behind for an admin page that shows rooms with their tables and table combinations. Users
 * can pick a room, search tables across all rooms, reorder rooms and tables by drag and drop, and
 * open edit modals. LoadRooms fetches the rooms, sorts them and keeps selectedRoomId pointing at
 * an existing room. The computed properties then derive tables, combinations and dropdown options
 * from that shared rooms list. Reorder handlers renumber Order locally, re-render at once, send
 * only the moved item to the API, and reload everything if the call fails.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmRoomAndTables : ComponentBase
    {
        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private LocalizationService L { get; set; }

        [Inject]
        private AppUtils AppUtils { get; set; }

        private AdminApi AdminApi = new AdminApi();

        private bool? IsRoomSortMode { get; set; } = false;

        private List<ResAdminRoom> rooms = new();
        private string SearchText = "";


        /// <summary>
        /// Created in OnInitialized, which runs before OnInitializedAsync, so it already exists
        /// when LoadRooms first calls Begin.
        /// </summary>
        private LoadMonitor IsLoading;
        private AdmEditRoomModal roomModal;
        private AdmEditTableModal tableModal;
        private AdmEditTableCombinationModal combinationModal;
        /// <summary>
        /// Null means no room is chosen; LoadRooms fills it with the first room after sorting.
        /// </summary>
        private int? selectedRoomId;

        protected override void OnInitialized()
        {
            IsLoading = new(() => StateHasChanged());
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadRooms();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Any exception from the interop call is swallowed, so a failing script call does
                // not break the first render.
                try { await JS.InvokeVoidAsync("TxUiHelper.observeToolbarHeight"); } catch { }
            }
        }

        // --- Laden ---
        private async Task LoadRooms()
        {
            using (IsLoading.Begin())
            {
                // A null result from ApiCall becomes an empty list, so the LINQ below and every
                // computed property can rely on rooms not being null.
                rooms = await AppUtils.ApiCall(async () => await AdminApi.GetAdminRoomsAsync()) ?? new();
                // A null Order maps to int.MaxValue, so unordered rooms go last, with Name
                // breaking ties; for example, orders 2, null, 0 come out as 0, 2, null.
                rooms = rooms.OrderBy(r => r.Order ?? int.MaxValue).ThenBy(r => r.Name).ToList();

                // Automatisch den ersten Raum auswählen wenn noch keiner gewählt ist
                if (selectedRoomId == null && rooms.Any())
                    selectedRoomId = rooms.First().Id;

                // Sicherstellen dass die Auswahl noch gültig ist
                if (selectedRoomId.HasValue && !rooms.Any(r => r.Id == selectedRoomId))
                    selectedRoomId = rooms.FirstOrDefault()?.Id;
            }
        }

        // Der aktuell angezeigte Raum (für Wieder-Selektion nach Neuladen)
        private ResAdminRoom SelectedRoom => rooms.FirstOrDefault(r => r.Id == selectedRoomId);

        // --- Drag & Drop ---

        /// <summary>Räume für den Raum-Sort-Modus, sortiert nach room.order, dann nach Name.</summary>
        private List<ResAdminRoom> SortedRooms => rooms.OrderBy(r => r.Order ?? int.MaxValue).ThenBy(r => r.Name).ToList();

        /// <summary>
        /// SortedRooms is a new list holding the same room objects, so setting Order changes the
        /// rooms themselves. For example, with A, B, C, OldIndex 0 and NewIndex 2 give B, C, A with
        /// orders 0, 1, 2.
        /// </summary>
        private async Task HandleRoomReorder((int OldIndex, int NewIndex) args)
        {
            var list = SortedRooms;
            var moved = list[args.OldIndex];
            list.RemoveAt(args.OldIndex);
            list.Insert(args.NewIndex, moved);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Order = i;
            }
            rooms = list;
            StateHasChanged();

            // The request carries the moved room's fields with its renumbered Order; only this
            // room is sent.
            var req = new ReqAdminRoom { Name = moved.Name, ShortName = moved.ShortName, Active = moved.Active, IsOutside = moved.IsOutside, OnlineRoomRequestAvailible = moved.OnlineRoomRequestAvailible, Order = moved.Order };
            var res = await AppUtils.ApiCall(async () => await AdminApi.UpdateAdminRoomAsync(req, (int)moved.Id));

            // On failure, a reload from the server replaces the locally renumbered order.
            if (res == null || res.Success == false)
            {
                await AppUtils.ShowToast(L["Error_Moving"], res?.ErrorMessage ?? L["Unknown_Error"]);
                await LoadRooms();
            }
        }

        private bool IsSearching => !string.IsNullOrWhiteSpace(SearchText);

        // Sortierte Tische des aktuellen Raums (oder alle bei Suche)
        private List<ResAdminTable> FilteredTables
        {
            get
            {
                if (IsSearching)
                {
                    // Matching is a case-insensitive substring test on the trimmed text.
                    var search = SearchText.Trim().ToLowerInvariant();
                    // Tables without a name never match; results are grouped by room Order, then
                    // by table Order, with nulls last in both.
                    return rooms.SelectMany(r => (r.Tables ?? new List<ResAdminTable>()).Select(t => new { Room = r, Table = t }))
                        .Where(x => x.Table.Name?.ToLowerInvariant().Contains(search) == true)
                        .OrderBy(x => x.Room.Order ?? int.MaxValue).ThenBy(x => x.Table.Order ?? int.MaxValue)
                        .Select(x => x.Table)
                        .ToList();
                }
                return SelectedRoom?.Tables?.OrderBy(t => t.Order ?? int.MaxValue).ToList() ?? new List<ResAdminTable>();
            }
        }

        // Kombinationen des aktuellen Raums (oder alle bei Suche)
        private List<ResAdminTableCombination> FilteredCombinations
        {
            get
            {
                if (IsSearching)
                {
                    var search = SearchText.Trim().ToLowerInvariant();
                    // A combination matches when any of its tables' names contains the text; no
                    // sort is applied.
                    return rooms.SelectMany(r => r.TableCombinations ?? new List<ResAdminTableCombination>())
                        .Where(c => c.Tables?.Any(t => t.Name?.ToLowerInvariant().Contains(search) == true) == true)
                        .ToList();
                }
                return SelectedRoom?.TableCombinations?.ToList() ?? new List<ResAdminTableCombination>();
            }
        }

        // Raum-Name für einen Tisch im Suchmodus
        private string GetRoomNameForTable(ResAdminTable table) => IsSearching
            ? rooms.FirstOrDefault(r => r.Tables?.Any(t => t.Id == table.Id) == true)?.Name
            : null;

        // Raum-Select: nach order sortiert, Außenbereich als Hint
        private List<SelectOption<int?>> RoomSelectOptions => rooms.Where(r => r.Id.HasValue)
            .OrderBy(r => r.Order ?? int.MaxValue).ThenBy(r => r.Name)
            .Select(r => new SelectOption<int?>(r.Id, r.Name, r.IsOutside == true ? L["RoomsAndTables_Outside"] : null))
            .ToList();

        // Raum-Options für Tisch-Dropdown
        private Dictionary<int, string> RoomOptions => rooms.Where(r => r.Id.HasValue)
            .OrderBy(r => r.Order ?? int.MaxValue).ThenBy(r => r.Name)
            .ToDictionary(r => r.Id!.Value, r => r.Name ?? "");

        // --- Handlers ---
        private string FormatCapacity(int? min, int? max) => min == max ? $"{min} P." : $"{min}-{max} P.";
        private async Task NewRoom() => await roomModal.Show(null, rooms.Count);
        private async Task EditRoom(ResAdminRoom r) => await roomModal.Show(r, 0);
        /// <summary>
        /// Preselects the shown room, else the first room, else null when there are no rooms.
        /// </summary>
        private async Task NewTable() => await tableModal.Show(null, RoomOptions, selectedRoomId ?? rooms.FirstOrDefault()?.Id);
        private async Task EditTable(ResAdminTable t) => await tableModal.Show(t, RoomOptions);
        private async Task NewCombination() => await combinationModal.Show(null, rooms, selectedRoomId ?? rooms.FirstOrDefault()?.Id);
        private async Task EditCombination(ResAdminTableCombination c) => await combinationModal.Show(c, rooms, selectedRoomId);

        /// <summary>
        /// LoadRooms has already fixed the selection; a non-null newRoomId overrides it after the
        /// reload.
        /// </summary>
        private async Task OnRoomSaved(int? newRoomId)
        {
            await LoadRooms();
            // Neu angelegten Raum direkt auswählen
            if (newRoomId.HasValue)
            {
                selectedRoomId = newRoomId;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Same steps as HandleRoomReorder, applied to FilteredTables. For example, T1, T2, T3 with
        /// OldIndex 2 and NewIndex 0 become T3, T1, T2 with orders 0, 1, 2.
        /// </summary>
        private async Task HandleTableReorder((int OldIndex, int NewIndex) args)
        {
            var list = FilteredTables;
            var moved = list[args.OldIndex];
            list.RemoveAt(args.OldIndex);
            list.Insert(args.NewIndex, moved);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Order = i;
            }

            // Aktuellen Raum aktualisieren damit outer StateHasChanged nicht von Params überschrieben wird
            if (SelectedRoom is { } room) room.Tables = list;
            StateHasChanged();

            // Only the moved table is sent, with its new Order and its other fields copied
            // unchanged.
            var req = new ReqAdminTable { RoomId = moved.RoomId, Name = moved.Name, MinCapacity = moved.MinCapacity, MaxCapacity = moved.MaxCapacity, Priority = moved.Priority, Active = moved.Active, Order = moved.Order };
            var res = await AppUtils.ApiCall(async () => await AdminApi.UpdateAdminTableAsync(req, (int)moved.Id));

            // On failure, a reload from the server replaces the local table order.
            if (res == null || res.Success == false)
            {
                await AppUtils.ShowToast(L["Error_Moving"], res?.ErrorMessage ?? L["Unknown_Error"]);
                await LoadRooms();
            }
        }
    }
}
