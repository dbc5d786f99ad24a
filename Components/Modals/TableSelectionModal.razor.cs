/*
 * Renders a modal for picking a reservation's preferred tables, alternative tables and preferred
 * rooms, and hands the choice back to the caller. Show loads the reservation's current selections,
 * the room list and the occupied table Ids into the component's fields, then awaits the captured
 * ModalBase until it yields a result. BuildRenderTree builds the modal by hand and passes it body
 * and footer fragments that draw three tab panels from those same fields. Clicks toggle entries in
 * the selection lists and re-render. SaveClicked sorts both table lists by room-list order,
 * rejects tables that appear in both lists, and sets the result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

public class TableSelectionModal : ComponentBase
{
    /// <summary>
    /// Value returned to the caller awaiting Show; RoomPreference holds room Ids rather than room
    /// objects.
    /// </summary>
    public class TableSelectionResult
    {
        public List<ResTable> Tables { get; set; } = [];
        public List<ResTable> TablesAlternative { get; set; } = [];
        public List<string> RoomPreference { get; set; } = [];
    }
    [Inject] private LocalizationService L { get; set; }
    [Inject] private AppUtils AppUtils { get; set; }
    private List<ResRoom> Rooms  { get; set; } = [];
    private List<ResTable> Tables { get; set; } = [];
    private List<ResTable> TablesAlternative { get; set; } = [];
    private List<string> RoomPreference { get; set; } = [];
    private string ReservationDate { get; set; } = "";
    public string StartTime { get; set; } = "";
    public string EndTime { get; set; } = "";
    private string activeTab = "tables";
    /// <summary>
    /// Assigned only by the reference capture in BuildRenderTree, so Show and the Cancel button
    /// rely on the modal having rendered at least once.
    /// </summary>
    public ModalBase<TableSelectionResult> MBase;
    /// <summary>
    /// Ids of tables reported as occupied for the reservation's date and time; GetTableClass marks
    /// these tables unavailable.
    /// </summary>
    private List<string> UnavailableTableIds = [];
    public int? ExcludedReservationId { get; set; }
    /// <summary>
    /// Computed in Show as adults plus children and shown after the capacity sums in the tab
    /// labels.
    /// </summary>
    public int RequiredNumSeats { get; set; }

    /// <summary>
    /// Attribute name added without a value to every element, so the component's scoped stylesheet
    /// rules match them.
    /// </summary>
    private const string CssScope = "b-z0v9fsm0e0";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<TableSelectionResult>>(0);
        builder.AddComponentParameter(1, "Class", "modal--lg");
        builder.AddComponentParameter(2, "Style", "min-height:60vH");
        builder.AddAttribute(3, "Header", (RenderFragment)(header => header.AddContent(0, L["TableSelection_Title"])));
        builder.AddAttribute(4, "Body", (RenderFragment)BuildBody);
        builder.AddAttribute(5, "Footer", (RenderFragment)BuildFooter);
        builder.AddComponentReferenceCapture(6, value => MBase = (ModalBase<TableSelectionResult>)value);
        builder.CloseComponent();
        builder.OpenComponent<SectionContent>(7);
        builder.AddComponentParameter(8, "SectionName", "modal-footer");
        builder.CloseComponent();
    }

    private void BuildBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "ul");
        builder.AddAttribute(1, "class", "tab-menu");
        builder.AddAttribute(2, CssScope);
        // The label sets the summed MaxCapacity of the selected tables against the required seats:
        // tables of 4 and 2 seats for 5 people read "(6/5)".
        BuildTabButton(builder, 3, "tables", $"{L["Tables"]} ({Tables?.Sum(t => t.MaxCapacity)}/{RequiredNumSeats})");
        BuildTabButton(builder, 4, "alternative", $"{L["TableSelection_Alternative"]} ({TablesAlternative?.Sum(t => t.MaxCapacity)}/{RequiredNumSeats})");
        BuildTabButton(builder, 5, "roompreference", L["TableSelection_RoomPreference"]);
        builder.CloseElement();

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "tab-content");
        builder.AddAttribute(8, CssScope);
        // Both panels use the same builder with the two lists swapped, so a table chosen in one
        // list shows as unavailable in the other panel.
        BuildTablePanel(builder, 9, "tables", "btn table-button ", Tables, TablesAlternative, ToggleTableSelection);
        BuildTablePanel(builder, 10, "alternative", "btn table-button table-button-alt ", TablesAlternative, Tables, ToggleTableAlternativeSelection);
        BuildRoomPreferencePanel(builder, 11);
        builder.CloseElement();
    }

    private void BuildTabButton(RenderTreeBuilder builder, int sequence, string tab, string text)
    {
        // The region gives each call its own range of sequence numbers, so the inner numbers that
        // start at 0 don't collide with the caller's numbers or with the other tab buttons.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "li");
        builder.AddAttribute(1, "class", "tab-menu-item");
        builder.AddAttribute(2, "role", "presentation");
        builder.AddAttribute(3, CssScope);
        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "class", "btn tab-menu-button " + (activeTab == tab ? "active" : ""));
        builder.AddAttribute(6, "type", "button");
        // The lambda captures this call's tab, and the callback is bound to this component, so a
        // click re-renders it with the new active tab.
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchTab(tab)));
        builder.AddAttribute(8, CssScope);
        builder.AddContent(9, text);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void BuildTablePanel(RenderTreeBuilder builder, int sequence, string tab, string buttonClass, List<ResTable> main, List<ResTable> others, Action<ResTable> toggle)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tab-content-panel " + (activeTab == tab ? "active" : ""));
        builder.AddAttribute(2, "id", tab + "-content");
        builder.AddAttribute(3, CssScope);
        // Every panel draws all rooms; only the active panel gets the "active" class, so CSS
        // decides which panel is visible.
        foreach (var room in Rooms)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "room-section");
            builder.AddAttribute(6, CssScope);
            builder.OpenElement(7, "h6");
            builder.AddAttribute(8, CssScope);
            builder.AddContent(9, room.Name);
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "table-container");
            builder.AddAttribute(12, CssScope);
            foreach (var table in room.Tables)
            {
                builder.OpenElement(13, "button");
                // buttonClass ends in a space, so the classes from GetTableClass join as separate
                // class names.
                builder.AddAttribute(14, "class", buttonClass + GetTableClass(table, main, others));
                // Each foreach iteration has its own table variable, so every button toggles the
                // table it displays.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => toggle(table)));
                builder.AddAttribute(16, CssScope);
                builder.OpenElement(17, "span");
                builder.AddAttribute(18, "class", "table-name");
                builder.AddAttribute(19, CssScope);
                builder.AddContent(20, table.Name);
                builder.CloseElement();
                builder.OpenElement(21, "span");
                builder.AddAttribute(22, "class", "table-capacity");
                builder.AddAttribute(23, CssScope);
                builder.AddContent(24, table.MaxCapacity);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void BuildRoomPreferencePanel(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tab-content-panel " + (activeTab == "roompreference" ? "active" : ""));
        builder.AddAttribute(2, "id", "roompreference-content");
        builder.AddAttribute(3, CssScope);
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "room-section");
        builder.AddAttribute(6, CssScope);
        // An h6 holding only a non-breaking space stands in the place of the room heading that the
        // table panels draw.
        builder.AddMarkupContent(7, "<h6 " + CssScope + ">&nbsp;</h6>");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "table-container");
        builder.AddAttribute(10, CssScope);
        foreach (var room in Rooms)
        {
            // RoomPreference stores room Ids, so membership is tested with room.Id.
            var isSelected = RoomPreference?.Contains(room.Id) ?? false;
            builder.OpenElement(11, "button");
            builder.AddAttribute(12, "class", "btn table-button-orange " + (isSelected ? "selected" : ""));
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleRoomPreferenceSelection(room.Id)));
            builder.AddAttribute(14, CssScope);
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "table-name");
            builder.AddAttribute(17, CssScope);
            builder.AddContent(18, room.Name);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void BuildFooter(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"modal-footer-left\" " + CssScope + "></div>");
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "modal-footer-right");
        builder.AddAttribute(3, CssScope);
        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "type", "button");
        builder.AddAttribute(6, "class", "btn");
        // Cancel calls the captured ModalBase's Close instead of SetResult.
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MBase.Close));
        builder.AddAttribute(8, CssScope);
        builder.AddContent(9, L["Cancel"]);
        builder.CloseElement();
        builder.OpenElement(10, "button");
        builder.AddAttribute(11, "type", "button");
        builder.AddAttribute(12, "class", "btn btn-primary");
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveClicked));
        builder.AddAttribute(14, CssScope);
        builder.AddContent(15, L["OK"]);
        builder.CloseElement();
        builder.CloseElement();
    }

    public async Task<TableSelectionResult> Show(ResReservation res, string initialTab = "tables")
    {
        activeTab = initialTab;
        // Null lists on the reservation become empty lists first, so the toggles and the capacity
        // sums always get a list.
        Tables = (res.Tables ?? new List<ResTable>()).Copy();
        TablesAlternative = (res.TablesAlternative ?? new List<ResTable>()).Copy();
        RoomPreference = res.RoomPreference?.Select(info => info.Id)?.ToList() ?? [];
        ReservationDate = res.Date ?? "";
        StartTime = res.StartTime;
        EndTime = res.EndTime;
        ExcludedReservationId = res.Id;
        // A missing count counts as zero: 4 adults and no children value give 4 seats.
        RequiredNumSeats = (res.NumPeople ?? 0) + (res.NumChildren ?? 0);
        // Rooms must be filled before the body renders, because every panel loops over them.
        Rooms = (await AppUtils.GetRoomsAsync()).Rooms;
        await FetchUnavailableTables();
        // The returned task completes when the ModalBase yields a result, which SaveClicked
        // supplies through SetResult.
        return await MBase.Show();
    }

    private void SwitchTab(string tab)
    {
        activeTab = tab;
    }

    private async Task FetchUnavailableTables()
    {
        try {
            // The reservation's own Id is passed as the excluded reservation when asking which
            // tables are occupied.
            var availibilityInfo = await AppUtils.ApiCall(async () => {
                var reservationsApi = new ReservationsApi();
                return await reservationsApi.TableAvailibilityAsync(StartTime, EndTime, ReservationDate, ExcludedReservationId);
            });
            if (availibilityInfo != null && availibilityInfo.TableIdsOccupied != null)
            {
                // The list is replaced only when the response carries one.
                UnavailableTableIds = availibilityInfo.TableIdsOccupied;
            }
        }
        catch (Exception ex) {
            // A failure is logged by its message and not rethrown, so Show still opens the modal
            // with whatever UnavailableTableIds holds.
            await AppUtils.LogError(ex.Message);
        }
    }

    private async Task SaveClicked()
    {
        // Both selections are sorted by the order of the tables in the room list. A table that is
        // selected both as preferred and as alternative table is reported as an error.
        var roomList = await AppUtils.GetRoomsAsync();
        // Flattens every room's tables into a single Id list, in room order and then in table
        // order, to serve as the sort key.
        var AllTableIds = roomList.Rooms.SelectMany(r => r.Tables).Select(t => t.Id).ToList();        
        // With room order [a, b, c, d], a selection of [d, b] becomes [b, d]. An Id missing from
        // the list gets IndexOf -1 and sorts first.
        Tables = Tables.OrderBy(t => AllTableIds.IndexOf(t.Id)).ToList();
        TablesAlternative = TablesAlternative.OrderBy(t => AllTableIds.IndexOf(t.Id)).ToList();
        var conflictingTables = new List<string>();
        // Conflicts are matched by Id, whereas the toggles rely on List.Contains and the equality
        // of ResTable.
        foreach (var alt in TablesAlternative)
        {
            if (Tables.Any(t => t.Id == alt.Id))
            {
                conflictingTables.Add(alt.Name);
            }
        }
        if (conflictingTables.Count > 0)
        {            
            // The message lists the names of the conflicting tables, for example "(T1, T4)", after
            // the localized error text.
            await AppUtils.TxDialogInternal.ShowMessage(L["Error"], L["TableSelection_DuplicateError"]+" ("+string.Join(", ", conflictingTables)+")");
            // Returns without setting a result, so the selection can still be changed.
            return;
        }
        // The result hands over the component's own list instances, not new lists.
        MBase.SetResult(new TableSelectionResult
        {
            Tables = Tables,
            TablesAlternative = TablesAlternative,
            RoomPreference = RoomPreference
        });
    }

    private void ToggleTableSelection(ResTable table)
    {
        // Contains and Remove use ResTable's equality, so a table loaded from the reservation
        // matches a room-list table only if that equality treats the two as equal.
        if (Tables.Contains(table))
        {
            Tables.Remove(table);
        }
        else
        {
            Tables.Add(table);
        }
    }

    private void ToggleTableAlternativeSelection(ResTable table)
    {
        if (TablesAlternative.Contains(table))
        {
            TablesAlternative.Remove(table);
        }
        else
        {
            TablesAlternative.Add(table);
        }
    }
    
    private void ToggleRoomPreferenceSelection(string RoomId)
    {
        if (RoomPreference.Contains(RoomId))
        {
            RoomPreference.Remove(RoomId);
        }
        else
        {
            RoomPreference.Add(RoomId);
        }
    }

    private string GetTableClass(ResTable Table, List<ResTable> Main, List<ResTable> Others)
    {
        // Main is the list the panel edits and Others is the opposite list. A table in Others
        // counts as unavailable even when it is not occupied.
        var isMain = Main?.Contains(Table) ?? false;
        var isOther = Others?.Contains(Table) ?? false;
        var isUnavailable = (UnavailableTableIds?.Any(tid => tid == Table.Id) ?? false) || isOther;
        var availClass = isUnavailable ? "unavailable" : "available";
        // A null entry joins as an empty string, so an unselected table yields "available " or
        // "unavailable ", and a selected free table yields "available selected".
        var classes = new[] { availClass, isMain ? "selected" : null };
        return string.Join(" ", classes);
    }
}
