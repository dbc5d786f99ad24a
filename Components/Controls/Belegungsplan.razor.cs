/*
 * Draws a day's occupancy plan: one row per table grouped by room, time slots across, a bar per
 * reservation, and a waiting-list area below. OnInitializedAsync loads settings, rooms and the
 * visible time window. On each parameter set, OnParametersSetAsync reloads locks and online limits
 * when the day changes, takes or fetches the reservations into a local copy, and rebuilds the view
 * model with BuildVM. Clicks, drags and drops become selections or move commands, and swaps save
 * both reservations before rebuilding and notifying the page. A highlight request is kept until
 * after the next render, when the plan scrolls to that bar.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ObveVik.Model;


namespace ValreFen.Components.Controls;
//----------------------------------------------------------------------------------------
[Route("/belegungsplan")]
public partial class Belegungsplan : ComponentBase, IAsyncDisposable
{
//----------------------------------------------------------------------------------------
private                         IEnumerable<ObveVik.Model.ResReservation> _lastReservationsRef;
    /// <summary>
    /// Plain reference-type field with no modifier, so it is private by default; it is created once
    /// here and never reassigned in this part of the class.
    /// </summary>
    ValreFen.Utils.LoadMonitor    IsLoading = new();
    private ObveVik.Model.AdminSettings? adminSettings;
    /// <summary>
    /// Nullable because the reference is only created later; when set, it should be disposed along
    /// with the component.
    /// </summary>
    private Microsoft.JSInterop.DotNetObjectReference<Belegungsplan>? selfRef;
    
    /// <summary>
    /// Both fields default to zero until a booking id is assigned.
    /// </summary>
    private int                          pendingFlashId, lastFlashed;
    /// <summary>
    /// Last HighlightReservationIdFromList seen, so a scroll is requested only when the parameter
    /// changes, not on every parameter set.
    /// </summary>
    private int lastReceivedHighlightId;

    private bool isLoadingValidation = false;
    private bool validationLoaded    = false;
//----------------------------------------------------------------------------------------
    private ContextMenu ctxMenu      = new ContextMenu();
    /// <summary>
    /// Day the locks, limits and fetched reservations belong to; null makes the first parameter set
    /// load them.
    /// </summary>
    private DateTime? lastDate       = null;
    
    // Meta data
    private int totalRestaurantCapacity = 0;
    /// <summary>
    /// Day of the last BuildVM run.
    /// </summary>
    private DateTime? lastBuiltDate;
    private int lastMeasuredColCount = 0;
    private bool isLeftColumnCollapsed = false;

//----------------------------------------------------------------------------------------
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;
    [Inject] private ReservationService ReservationService { get; set; } = null!;

    /// <summary>
    /// Only the date part is used for loading and comparisons.
    /// </summary>
    [Parameter] public DateTime Date { get; set; } = DateTime.Today;
    /// <summary>The day's reservations; without them (the plan opened on its own route) the plan
    /// loads the day itself.</summary>
    [Parameter] public IEnumerable<ResReservation>? Reservations { get; set; }
    /// <summary>
    /// A change to a positive id makes the plan scroll to that reservation's bar after the next
    /// render.
    /// </summary>
    [Parameter] public int HighlightReservationIdFromList { get; set; }
    [Parameter] public EventCallback<(ResReservation, MouseEventArgs, bool, string)> OnShowContextMenu { get; set; }
    [Parameter] public EventCallback<ResReservation> OnEditRequested { get; set; }
    [Parameter] public EventCallback<ResReservation> OnCancelRequested { get; set; }
    [Parameter] public EventCallback<ResReservation> OnWalkinRequested { get; set; }
    [Parameter] public EventCallback<ResReservation> OnWalkoutRequested { get; set; }
    [Parameter] public EventCallback OnReload { get; set; }
    [Parameter] public EventCallback<ResReservation> OnReservationPatched { get; set; }

    /// <summary>Row key of the waiting list; table rows are keyed by the table id.</summary>
    private const string WAITING_KEY = "waitinglist";
    /// <summary>
    /// Each column covers 15 minutes, so a window of 9:00 to 24:00 gives 60 columns.
    /// </summary>
    private const int SlotMinutes = 15;
    /// <summary>
    /// Bar widths and offsets are slot counts times this; an 8-slot bar is 192 px wide.
    /// </summary>
    private const int SlotWidthPx = 24;
    /// <summary>
    /// Height of one waiting-list track; track 2 sits at 60 px.
    /// </summary>
    private const int RowHeightPx = 30;

    /// <summary>
    /// One table row of the plan; ExtId is the table id and serves as the row key.
    /// </summary>
    private sealed class TableRow
    {
        public string ExtId = "";
        public ResTable Table = null!;
        public List<BlockVM> Blocks = new();
    }

    private sealed class RoomRow
    {
        public ResRoom Room = null!;
        public List<TableRow> Tables = new();
    }

    /// <summary>
    /// From is the time of slot 0, TimeSlots holds the column labels, and WaitingTracks counts the
    /// stacked waiting-list tracks.
    /// </summary>
    private sealed class PlanVM
    {
        public TimeSpan From = TimeSpan.FromHours(9);
        public List<string> TimeSlots = new();
        public List<RoomRow> Rooms = new();
        public List<BlockVM> WaitingBlocks = new();
        public int WaitingTracks = 1;
    }

    /// <summary>
    /// Cells chosen at one time slot; active only with a slot and at least one cell.
    /// </summary>
    private sealed class SelectionState
    {
        public int? TimeSlot;
        public List<(string extId, int slot)> Cells = new();
        public bool IsActive => TimeSlot != null && Cells.Count > 0;
    }

    /// <summary>
    /// Reservation waiting for the click that moves it; Role is "main" or "alt".
    /// </summary>
    private sealed class MoveState
    {
        public ResReservation? Reservation;
        public string? FromExtId;
        public string Role = "main";
        public bool IsActive => Reservation != null;
    }

    private PlanVM vm = new();
    private SelectionState selection = new();
    private MoveState moveState = new();
    /// <summary>
    /// Rebuilt by BuildVM from the rooms' tables that have an id.
    /// </summary>
    private Dictionary<string, ResTable> tableByExtId = new();
    private List<ResRoom> rooms = new();
    /// <summary>
    /// Local working copy of the day's reservations; BuildVM lays out exactly this list.
    /// </summary>
    private List<ResReservation> source = new();
    private List<ResOnlinelock> locks = new();
    private List<OnlineLimit> onlineLimits = new();
    /// <summary>The block being dragged and the slot within it that the pointer holds.</summary>
    private (BlockVM Block, string FromExtId, int GrabSlot)? drag;

    protected override async Task OnInitializedAsync()
    {
        // The monitor gets StateHasChanged, so it can re-render when loading starts and ends.
        IsLoading = new ValreFen.Utils.LoadMonitor(StateHasChanged);
        using (IsLoading.Begin())
        {
            adminSettings = await AppUtils.GetAdminSettingsAsync();
            rooms = (await AppUtils.GetRoomsAsync())?.Rooms ?? new List<ResRoom>();
            var defaults = await AppUtils.GetTimeDefaultsAsync();
            // A missing or unparsable ShowFrom falls back to 9:00; ShowTo must parse and lie after
            // From, else the window ends at 24:00. With "11:00" and "10:00" the window is 11:00 to
            // 24:00, 52 slots.
            var from = TimeSpan.TryParse(defaults?.ShowFrom, out var f) ? f : TimeSpan.FromHours(9);
            var to = TimeSpan.TryParse(defaults?.ShowTo, out var t) && t > from ? t : TimeSpan.FromHours(24);
            vm.From = from;
            // The end itself is excluded, so a window ending at 24:00 has a last label of 23:45.
            for (var slot = from; slot < to; slot += TimeSpan.FromMinutes(SlotMinutes))
                vm.TimeSlots.Add(new DateTime(slot.Ticks).ToString("HH:mm"));
            // Seats of all tables in all rooms; a table without MaxCapacity counts as 0.
            totalRestaurantCapacity = rooms.SelectMany(r => r.Tables ?? new List<ResTable>()).Sum(t => t.MaxCapacity ?? 0);
        }
    }

    protected override async Task OnParametersSetAsync()
    {
        // Only a change of day triggers these reloads, not a change of time.
        if (lastDate != Date.Date)
        {
            lastDate = Date.Date;
            await RefreshLocksAsync();
            await RefreshOnlineLimitsAsync();
            // The plan fetches the day itself only when the page gives no list.
            if (Reservations == null)
                source = await ReservationService.GetReservationsForDateAsync(Date.Date);
        }
        // The page hands in a new list after every load; the plan keeps its own copy so a move
        // can show at once.
        if (Reservations != null && !ReferenceEquals(Reservations, _lastReservationsRef))
        {
            // Same list instance as last time: source is kept, so local changes survive a plain
            // re-render.
            _lastReservationsRef = Reservations;
            source = Reservations.ToList();
        }
        // Rebuilt on every parameter set, even when nothing changed.
        BuildVM();
        if (HighlightReservationIdFromList != lastReceivedHighlightId)
        {
            lastReceivedHighlightId = HighlightReservationIdFromList;
            pendingFlashId = HighlightReservationIdFromList;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // lastFlashed ensures each requested id is scrolled to once, not on every later render.
        if (pendingFlashId > 0 && pendingFlashId != lastFlashed)
        {
            lastFlashed = pendingFlashId;
            await ScrollToReservation(pendingFlashId);
        }
    }

    public ValueTask DisposeAsync()
    {
        // Null-conditional, since the reference may never have been created.
        selfRef?.Dispose();
        return ValueTask.CompletedTask;
    }

    #region view model

    /// <summary>
    /// Slot index of a time, or fallback when it does not parse. With From 9:00, "19:30" gives
    /// 630/15 = 42, "19:40" floors to 42, and "00:30" (before 9:00 and 6:00) becomes 24:30, giving
    /// 62. A time before From but at 6:00 or later gives a negative slot.
    /// </summary>
    private int SlotOf(string? time, int fallback)
    {
        if (!TimeSpan.TryParse(time, out var t)) return fallback;
        // An end at midnight or past it belongs after the last slot of the day.
        if (t < vm.From && t < TimeSpan.FromHours(6)) t += TimeSpan.FromDays(1);
        return (int)Math.Floor((t - vm.From).TotalMinutes / SlotMinutes);
    }

    /// <summary>
    /// Inverse of SlotOf; negative slots become 0 and the result wraps at midnight, so slot 60 from
    /// 9:00 reads "00:00".
    /// </summary>
    private string SlotTime(int slot) =>
        new DateTime(vm.From.Add(TimeSpan.FromMinutes(SlotMinutes * Math.Max(0, slot))).Ticks % TimeSpan.TicksPerDay).ToString("HH:mm");

    /// <summary>
    /// The end is at least one slot after the start; (42, 42) gives ("19:30", "19:45").
    /// </summary>
    private (string start, string end) ConvertGridColumnsToTimeRange(int startSlot, int endSlot) =>
        (SlotTime(startSlot), SlotTime(Math.Max(endSlot, startSlot + 1)));

    private BlockVM MakeBlock(ResReservation r, string role, int top)
    {
        // An unparsable start lands on slot 0 and an unparsable end on start + 8, two hours later.
        int start = Math.Max(0, SlotOf(r.StartTime, 0));
        // The end is clipped to the last column and kept at least one slot after the start.
        int end = Math.Min(vm.TimeSlots.Count, Math.Max(start + 1, SlotOf(r.EndTime, start + 8)));
        // Over-capacity counts adults and children, while the shown Pax is adults only. Four
        // adults and two children on two 2-seat tables gives 6 > 4, flagged; a capacity of 0 never
        // flags.
        int pax = (r.NumPeople ?? 0) + (r.NumChildren ?? 0);
        int capacity = (role == "alt" ? r.TablesAlternative : r.Tables)?.Sum(t => t.MaxCapacity ?? 0) ?? 0;
        var name = r.Contact?.LastName ?? "";
        return new BlockVM
        {
            Res = r,
            ResId = r.Id ?? 0,
            GroupKey = (r.Id ?? 0).ToString(),
            Role = role,
            Label = name,
            Title = $"{r.StartTime}-{r.EndTime} {name} ({r.NumPeople})",
            Pax = r.NumPeople ?? 0,
            IsOverCap = capacity > 0 && pax > capacity,
            HasAlternative = role == "main" && (r.TablesAlternative?.Count ?? 0) > 0,
            IsAlternativeOf = role == "alt",
            HotelRooms = r.HotelRoomIds?.Count > 0 ? string.Join(", ", r.HotelRoomIds) : null,
            ColStart = start + 1,
            ColEnd = end + 1,
            LeftPx = start * SlotWidthPx,
            TopPx = top,
            WidthPx = (end - start) * SlotWidthPx,
        };
    }

    /// <summary>
    /// Lays out the day: one row per table of every room with a bar per reservation (and per
    /// alternative table), and the waiting list below, stacked in tracks so bars do not overlap.
    /// </summary>
    private void BuildVM()
    {
        // Fresh maps on every build, so tables removed from a room vanish from the plan.
        tableByExtId = new();
        vm.Rooms = new();
        var rowByTable = new Dictionary<string, TableRow>();
        foreach (var room in rooms)
        {
            var roomRow = new RoomRow { Room = room };
            foreach (var table in room.Tables ?? new List<ResTable>())
            {
                // A table without an id cannot be keyed and gets no row.
                if (table.Id == null) continue;
                var row = new TableRow { ExtId = table.Id, Table = table };
                tableByExtId[table.Id] = table;
                rowByTable[table.Id] = row;
                roomRow.Tables.Add(row);
            }
            vm.Rooms.Add(roomRow);
        }

        vm.WaitingBlocks = new();
        var trackEnds = new List<int>();
        // Canceled reservations are left out; ordering by start lets the first-fit stacking below
        // work left to right.
        foreach (var r in source.Where(r => !r.Type.IsCanceled()).OrderBy(r => r.StartTime))
        {
            bool placed = false;
            // A bar goes on every main and alternative table present in the plan, but only a main
            // table counts as placed.
            foreach (var (tables, role) in new[] { (r.Tables, "main"), (r.TablesAlternative, "alt") })
                foreach (var t in tables ?? new List<ResTable>())
                    if (t.Id != null && rowByTable.TryGetValue(t.Id, out var row))
                    {
                        row.Blocks.Add(MakeBlock(r, role, 0));
                        placed |= role == "main";
                    }
            // The waiting list gets reservations with no main table in the plan, plus every
            // waiting-list reservation even when seated.
            if (placed && !r.Type.IsWaitingList()) continue;

            var block = MakeBlock(r, "main", 0);
            // First fit: the first track whose last bar ends at or before this start. With A in
            // columns 5–9 and B in 7–11, B opens track 1, and C in 9–12 fits back on track 0.
            int track = trackEnds.FindIndex(e => e <= block.ColStart);
            if (track < 0) { track = trackEnds.Count; trackEnds.Add(0); }
            trackEnds[track] = block.ColEnd;
            block.Track = track;
            block.TopPx = track * RowHeightPx;
            vm.WaitingBlocks.Add(block);
        }
        // At least one track, so the waiting area keeps a height when empty.
        vm.WaitingTracks = Math.Max(1, trackEnds.Count);
        lastBuiltDate = Date.Date;
    }

    private ResReservation? FindReservation(int resId) => source.FirstOrDefault(r => r.Id == resId);

    /// <summary>
    /// Replaces the entry with the same id or appends it; null or id-less input is ignored.
    /// </summary>
    private void UpdateReservationInSource(ResReservation? res)
    {
        if (res?.Id == null) return;
        int idx = source.FindIndex(r => r.Id == res.Id);
        if (idx >= 0) source[idx] = res; else source.Add(res);
    }

    #endregion
    #region selection and move mode

    private void ClearSelection() => selection = new SelectionState();

    private void ExitMoveMode() => moveState = new MoveState();

    private async Task OnGridCellClicked(string extId, int slot, MouseEventArgs e)
    {
        // A click on a cell already in the selection (same slot and table) goes straight through
        // to OnCellClick.
        bool inSelection = selection.IsActive && selection.TimeSlot == slot && selection.Cells.Any(c => c.extId == extId);
        if (!inSelection)
        {
            // Ctrl/Shift add a table at the same time; a plain click starts a new selection.
            if ((e.CtrlKey || e.ShiftKey || e.MetaKey) && selection.IsActive && selection.TimeSlot == slot)
                selection.Cells.Add((extId, slot));
            else
                selection = new SelectionState { TimeSlot = slot, Cells = { (extId, slot) } };
            // Outside move mode the first click only selects; a click on the selection books it.
            if (!moveState.IsActive) return;
        }
        // Reached in move mode, or when the selection itself is clicked, with the plan's date and
        // the clicked table.
        await OnCellClick(Date, ("", 0), 0, extId);
    }

    /// <summary>The dragged wrapper sits at the track's start, so the offset counts from slot 0.</summary>
    private void OnBlockDragStart(BlockVM block, string fromExtId, DragEventArgs e) =>
        drag = (block, fromExtId, Math.Max(0, (int)(e.OffsetX / SlotWidthPx) - (block.ColStart - 1)));

    /// <summary>
    /// Drop on a row at a slot: moves the dragged bar there keeping its length. Ctrl adds the
    /// table, Alt makes it an alternative, Shift takes the source table away; a drop on another
    /// reservation swaps the two.
    /// </summary>
    private async Task OnDropAt(string toExtId, int slot, DragEventArgs e, int? swapTargetResId = null)
    {
        // drag is cleared before any await, so a second drop event finds nothing and returns.
        if (drag is not { } d) return;
        drag = null;
        int length = d.Block.ColEnd - d.Block.ColStart;
        // The grabbed slot is subtracted so the bar keeps its position under the pointer. Grabbed
        // at GrabSlot 2 and dropped on slot 20, it starts at 18 and keeps its length.
        int start = Math.Max(0, slot - d.GrabSlot);
        await HandleReservationMove(new ReservationMoveCommand
        {
            ResId = d.Block.ResId,
            FromTableId = d.FromExtId,
            ToTableId = toExtId,
            ToStartSlot = start,
            ToEndSlot = start + length,
            Role = d.Block.Role,
            IsExtend = e.CtrlKey || e.MetaKey,
            IsAlternative = e.AltKey,
            IsRemove = e.ShiftKey,
            SwapTargetResId = swapTargetResId != d.Block.ResId ? swapTargetResId : null,
        });
    }

    /// <summary>
    /// Swaps only the main tables of two reservations and saves both, first A, then B.
    /// </summary>
    private async Task<MoveResult> HandleSwap(int resId, int targetResId)
    {
        var a = FindReservation(resId);
        var b = FindReservation(targetResId);
        if (a == null || b == null) return new MoveResult(false, L["Bp_ReservationNotFound"]);
        try
        {
            (a.Tables, b.Tables) = (b.Tables, a.Tables);
            var savedA = await ReservationService.SaveReservationAsync(a);
            var savedB = await ReservationService.SaveReservationAsync(b);
            // Saved copies replace the local entries; a null result changes nothing.
            UpdateReservationInSource(savedA);
            UpdateReservationInSource(savedB);
            BuildVM();
            // Goes through InvokeAsync so the re-render runs on the component's dispatcher.
            await InvokeAsync(StateHasChanged);
            if (savedA != null) await OnReservationPatched.InvokeAsync(savedA);
            if (savedB != null) await OnReservationPatched.InvokeAsync(savedB);
            return new MoveResult(true, null, savedA);
        }
        catch (Exception ex)
        {
            await AppUtils.ShowToast(L["Error"], string.Format(L["Bp_MoveFailed"], ex.Message), AppUtils.ToastType.Info);
            // Asks the page to reload so the plan can show the stored state again.
            await OnReload.InvokeAsync();
            return new MoveResult(false, ex.Message);
        }
    }

    #endregion
    #region called by the reservations page

    /// <summary>
    /// Clears selection, move mode, drag and both flash ids, so the same reservation can be
    /// highlighted again; it does not re-render.
    /// </summary>
    public void ResetState()
    {
        ClearSelection();
        ExitMoveMode();
        drag = null;
        pendingFlashId = lastFlashed = 0;
    }

    public void ClearSelectionPublic()
    {
        ClearSelection();
        StateHasChanged();
    }

    /// <summary>
    /// Rebuilds from the current local copy without loading anything.
    /// </summary>
    public void UpdateStatus()
    {
        BuildVM();
        StateHasChanged();
    }

    /// <summary>
    /// Only re-renders; the bar geometry in pixels does not depend on the window size.
    /// </summary>
    public Task HandleWindowResize()
    {
        StateHasChanged();
        return Task.CompletedTask;
    }

    public async Task RefreshLocksAsync()
    {
        // Reload forced past any cache; a null result becomes an empty list.
        locks = await ReservationService.GetLocksForDateAsync(Date.Date, forceReload: true) ?? new List<ResOnlinelock>();
        StateHasChanged();
    }

    public async Task RefreshOnlineLimitsAsync()
    {
        onlineLimits = await AppUtils.GetOnlineLimitsAsync(Date.Date) ?? new List<OnlineLimit>();
        StateHasChanged();
    }

    /// <summary>
    /// Drops every local entry with this id, then rebuilds the plan.
    /// </summary>
    public Task RemoveReservation(int resId)
    {
        source.RemoveAll(r => r.Id == resId);
        BuildVM();
        StateHasChanged();
        return Task.CompletedTask;
    }

    public async Task ScrollToReservation(int resId)
    {
        try
        {
            // Targets the bar's element id "bp-res-{id}" and centers it in view.
            await JS.InvokeVoidAsync("TxUiHelper.scrollToIdInstant", $"bp-res-{resId}", "center");
        }
        catch
        {
            // Scrolling is a convenience; a missing element is not an error.
        }
    }

    /// <summary>
    /// The next click on a cell moves the reservation's tables (or its alternative tables for
    /// role "alt") to the clicked table.
    /// </summary>
    public Task StartMoveMode(ResReservation r, string? fromExtId, string role)
    {
        // The selection is cleared, so the next cell click is taken as the move target.
        ClearSelection();
        moveState = new MoveState { Reservation = r, FromExtId = fromExtId, Role = role };
        StateHasChanged();
        return Task.CompletedTask;
    }

    #endregion
}
