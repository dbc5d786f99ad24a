/*
 * Renders a list of reservations as an HTML table by building the Blazor render tree by hand, one
 * row per reservation with status colour, times, guest, table and hotel-room chips, notes and icon
 * badges. OnInitializedAsync loads admin settings and a table-to-room lookup once, while
 * OnParametersSet copies the incoming reservations into a list and rebuilds the hotel-room lookup,
 * so rows can read both without per-row searching. After the table element first renders,
 * OnAfterRenderAsync hands it and a .NET object reference to JavaScript helpers, which can call
 * back to report width changes and swipes. Row clicks, context clicks, swipes and highlight expiry
 * reach the parent through event callbacks, and DisposeAsync detaches the width observer and
 * releases the object reference.
 */
using System.Net;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Pages
{
    /// <summary>
    /// Overrides BuildRenderTree directly instead of using Razor markup, and implements
    /// IAsyncDisposable so teardown can await the JavaScript cleanup call.
    /// </summary>
    public class ReservationTable : LayoutComponentBase, IAsyncDisposable
    {
        [Parameter]
        public IEnumerable<ResReservation> Reservations { get; set; } = [];

        /// <summary>
        /// When this matches a row's id, that row gets the just-updated class; about 1200 ms after
        /// a new positive id is seen, OnHighlightCleared is raised with null so the parent can
        /// reset it.
        /// </summary>
        [Parameter]
        public int? HighlightReservationIdFromPlan { get; set; }

        [Parameter]
        public EventCallback<int?> OnHighlightCleared { get; set; }
        
        /// <summary>
        /// Raised on right-click with the reservation, the mouse event, the value false and the
        /// fixed page string "main".
        /// </summary>
        [Parameter]
        public EventCallback<(ResReservation res, MouseEventArgs e, bool nested, string page)> OnReservationContextSelected { get; set; }

        [Parameter]
        public EventCallback<ResReservation> OnReservationSelected { get; set; }

        [Parameter]
        public EventCallback OnReload { get; set; }

        [Parameter]
        public DateTime? SelectedDate { get; set; }

        /// <summary>
        /// Receives the reservation id and action forwarded by OnSwipeActionJs; nothing is sent
        /// when the parent bound no handler.
        /// </summary>
        [Parameter]
        public EventCallback<(int resId, string action)> OnSwipeAction { get; set; }

        [Parameter]
        public bool LightMode { get; set; }  // Skip JSInterop interaction effects when used under window.print()

        /// <summary>
        /// Filled by the element reference capture when the table renders; its Id stays null until
        /// then, which OnAfterRenderAsync and DisposeAsync use to tell whether the table was ever
        /// rendered.
        /// </summary>
        ElementReference tableElement;
        /// <summary>
        /// Created once in OnAfterRenderAsync; being non-null marks that the JavaScript helpers
        /// were set up, and it is disposed in DisposeAsync.
        /// </summary>
        DotNetObjectReference<ReservationTable>? dotnetRef;
        /// <summary>
        /// Set from JavaScript width reports; when true the notes column is left out and room and
        /// flag chip texts are shortened.
        /// </summary>
        bool isNarrow = false;
        /// <summary>
        /// Last highlight id for which a clearing timer was started, so each new id starts one
        /// timer instead of one per render; the timer resets it only if it still holds that id.
        /// </summary>
        int? lastHighlightedId = null;
        
        [Inject] private ReservationActionService ActionService { get; set; } = default!;
        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;
        [Inject] private IJSRuntime JS { get; set; } = default!;
        [Parameter] public bool AutoScrollToNext { get; set; } = true;

        /// <summary>
        /// Loaded once in OnInitializedAsync; while it is null, no app provider label is shown.
        /// </summary>
        AdminSettings _adminSettings = null;
        /// <summary>
        /// Snapshot of Reservations taken in OnParametersSet; null or empty selects the placeholder
        /// instead of the table.
        /// </summary>
        List<ResReservation> _reservationsList;

        // Caches: avoid recalculating per-row in render tree
        Dictionary<string, (string Short, string Full)> _hotelRoomCache; // roomId → (display, tooltip)
        /// <summary>
        /// Built once at initialization, unlike the hotel room cache, which is rebuilt on every
        /// parameter set.
        /// </summary>
        Dictionary<string, (string RoomName, int RoomTableCount)> _tableToRoomCache; // tableId → (roomName, roomTableCount)

        // Scoped CSS attribute of this component's stylesheet
        private const string CssScope = "b-ksyrz923vp";

        // Number of table chips shown before the rest is collapsed into a "+n" chip
        private const int MaxTableChips = 8;
        
        /// <summary>
        /// Every element gets the CssScope attribute by hand because render trees and raw markup
        /// built in C# don't receive the scoped-CSS attribute automatically; without it the
        /// component's scoped styles would not match these elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // With no reservations, only a placeholder is rendered and no table element is
            // captured. The JS helpers are set up after the first render that has the table.
            if (_reservationsList == null || _reservationsList.Count == 0)
            {
                builder.OpenElement(0, "p");
                builder.AddAttribute(1, "class", "text-muted");
                builder.AddAttribute(2, CssScope);
                builder.OpenElement(3, "em");
                builder.AddAttribute(4, CssScope);
                builder.AddContent(5, L["ResTable_NoReservations"]);
                builder.CloseElement();
                builder.CloseElement();
                return;
            }

            // A hidden tooltip container, starting with display:none, is emitted as a sibling just
            // before the table.
            builder.AddMarkupContent(10, $"<div class=\"tx-tooltip res-tooltip\" style=\"display:none;\" {CssScope}></div>");

            builder.OpenElement(11, "table");
            builder.AddAttribute(12, "class", "res-table");
            builder.AddAttribute(13, CssScope);
            builder.AddElementReferenceCapture(14, value => tableElement = value);

            builder.OpenElement(15, "colgroup");
            builder.AddAttribute(16, CssScope);
            builder.AddMarkupContent(17, $"<col class=\"col-status\" {CssScope}><col class=\"col-time\" {CssScope}><col {CssScope}>");
            // This column exists only when not narrow, matching the notes cell that
            // BuildReservationRow leaves out in narrow mode: five columns when wide, four when
            // narrow.
            if (!isNarrow)
                builder.AddMarkupContent(18, $"<col class=\"hide-tablet\" {CssScope}>");
            builder.AddMarkupContent(19, $"<col {CssScope}>");
            builder.CloseElement();

            builder.OpenElement(20, "tbody");
            builder.AddAttribute(21, CssScope);
            foreach (var r in _reservationsList)
                BuildReservationRow(builder, r);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Sequence numbers restart inside each row; since every row comes from the same code path,
        /// the diff can still line up elements and attributes across rows and renders.
        /// </summary>
        private void BuildReservationRow(RenderTreeBuilder builder, ResReservation r)
        {
            // A reservation without an Id is treated as id 0 for the element id, the data
            // attribute, the highlight check and the key.
            int resId = r.Id.GetValueOrDefault();
            string swipeAction = GetSwipeAction(r);
            string statusColor = ColorHelper.GetStatusColor(r.StatusGuest, r.IsOnlineReservation, r.NotificationSent, r.IsRequest);
            bool justUpdated = HighlightReservationIdFromPlan == resId;
            bool hasNote = !string.IsNullOrEmpty(r.Note);
            bool hasContactNote = !string.IsNullOrEmpty(r.Contact?.Note);

            string appProvider = null;
            // Example: with the setting on, a ReservationSource of "Web" is shown later as a chip;
            // an empty source with the Google provider id gives "Google" and later the Google
            // icon; any other case shows nothing.
            if (_adminSettings?.ShowAppProviderInReservationBar == true)
            {
                appProvider = !string.IsNullOrWhiteSpace(r.ReservationSource)
                    ? r.ReservationSource
                    : (r.AppProviderId == Controls.BpBlock.GoogleAppProviderId ? "Google" : null);
            }

            builder.OpenElement(0, "tr");
            builder.AddAttribute(1, "id", "res-row-" + resId);
            builder.AddAttribute(2, "class", "reservation " + (justUpdated ? "just-updated" : "") + " " + (swipeAction != null ? "swipeable" : ""));
            builder.AddAttribute(3, "data-swipe-action", swipeAction ?? "");
            builder.AddAttribute(4, "data-res-id", resId);
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowReservation(r)));
            builder.AddAttribute(6, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => ShowReservationContext(r, e)));
            // Suppresses the browser's own context menu so only the parent's handler reacts to the
            // right-click.
            builder.AddEventPreventDefaultAttribute(7, "oncontextmenu", true);
            builder.AddAttribute(8, CssScope);
            // Keying by reservation id lets the diff move existing rows when the list is reordered
            // or filtered rather than rewriting rows in place.
            builder.SetKey(resId);

            // Status color
            builder.OpenElement(10, "td");
            builder.AddAttribute(11, "class", "status-bg " + statusColor);
            builder.AddAttribute(12, "style", "padding:0 0 5px 0;");
            builder.AddAttribute(13, CssScope);
            builder.CloseElement();

            // Time
            string guestStatus = (r.StatusGuest ?? "").Trim().ToLowerInvariant();
            // StatusGuest is compared trimmed and lowercased, so " Arrived " also counts; arrived
            // or done strikes the start time, and only done also strikes the end time.
            bool startStruck = guestStatus == "arrived" || guestStatus == "done";
            builder.OpenElement(20, "td");
            builder.AddAttribute(21, "class", "col-time");
            builder.AddAttribute(22, CssScope);
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "res-table-td-grid");
            builder.AddAttribute(25, CssScope);
            builder.OpenElement(26, "span");
            builder.AddAttribute(27, "style", "font-weight:600;" + (startStruck ? "text-decoration:line-through;color:var(--gray-400);" : ""));
            builder.AddAttribute(28, CssScope);
            builder.AddContent(29, r.StartTime);
            builder.CloseElement();
            builder.OpenElement(30, "span");
            builder.AddAttribute(31, "style", "color: var(--gray-400);" + (guestStatus == "done" ? "text-decoration:line-through;" : ""));
            builder.AddAttribute(32, CssScope);
            builder.AddContent(33, r.EndTime);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Guest, tables and hotel rooms
            builder.OpenElement(40, "td");
            builder.AddAttribute(41, "class", "col-name");
            builder.AddAttribute(42, CssScope);
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "res-table-td-grid");
            builder.AddAttribute(45, CssScope);
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "guest-name");
            builder.AddAttribute(48, CssScope);
            builder.AddContent(49, r.Contact?.Title);
            builder.AddContent(50, " ");
            builder.AddContent(51, r.Contact?.LastName);
            builder.AddContent(52, " ");
            builder.AddContent(53, r.Contact?.FirstName);
            builder.CloseElement();
            if (!string.IsNullOrEmpty(r.Contact?.CompanyName))
            {
                builder.OpenElement(54, "div");
                builder.AddAttribute(55, "class", "guest-company");
                builder.AddAttribute(56, CssScope);
                builder.AddContent(57, r.Contact.CompanyName);
                builder.CloseElement();
            }
            builder.CloseElement();

            // Assigned tables use sequence numbers 60 to 73 and alternative tables 80 to 93, so
            // the two chip rows never share sequence numbers.
            if (r.Tables?.Count > 0)
                BuildTableChips(builder, 60, r.Tables, "chip chip--table", null);
            if (r.TablesAlternative?.Count > 0)
                BuildTableChips(builder, 80, r.TablesAlternative, "chip chip--alt", "margin-top:2px;");

            if (r.HotelRoomIds?.Count > 0)
            {
                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "class", "chips-row");
                builder.AddAttribute(102, "style", "margin-top:2px;");
                builder.AddAttribute(103, CssScope);
                foreach (var roomId in r.HotelRoomIds)
                {
                    // A room id missing from the cache falls back to the id itself as both label
                    // and tooltip.
                    var (shortName, fullName) = GetHotelRoomCached(roomId);
                    builder.OpenElement(104, "span");
                    builder.AddAttribute(105, "class", "chip chip--hotelroom");
                    builder.AddAttribute(106, "title", fullName);
                    builder.AddAttribute(107, CssScope);
                    builder.AddContent(108, shortName);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            // Notes
            if (!isNarrow)
            {
                // This cell is left out in narrow mode, matching the column dropped from the
                // colgroup; it carries the same HTML tooltip as the icons cell, under a different
                // data attribute.
                builder.OpenElement(110, "td");
                builder.AddAttribute(111, "class", "hide-tablet notes-cell");
                builder.AddAttribute(112, "data-tooltip-truncated", GetRowTooltip(r));
                builder.AddAttribute(113, CssScope);
                if (hasContactNote || hasNote)
                {
                    // Example: with both notes present the class is "line-clamp-split has-contact
                    // has-note has-both"; the contact note comes first, then a line break, then
                    // the reservation note.
                    string noteClass = "line-clamp-split"
                        + (hasContactNote ? " has-contact" : "")
                        + (hasNote ? " has-note" : "")
                        + (hasContactNote && hasNote ? " has-both" : "");
                    builder.OpenElement(114, "div");
                    builder.AddAttribute(115, "class", noteClass);
                    builder.AddAttribute(116, CssScope);
                    if (hasContactNote)
                    {
                        builder.OpenElement(117, "span");
                        builder.AddAttribute(118, "class", "note-contact");
                        builder.AddAttribute(119, CssScope);
                        builder.AddContent(120, r.Contact?.Note);
                        builder.CloseElement();
                    }
                    if (hasContactNote && hasNote)
                        builder.AddMarkupContent(121, $"<br {CssScope}>");
                    if (hasNote)
                    {
                        builder.OpenElement(122, "span");
                        builder.AddAttribute(123, "class", "note-other");
                        builder.AddAttribute(124, CssScope);
                        builder.AddContent(125, r.Note);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            // Icons, party size, room preferences and flags
            builder.OpenElement(130, "td");
            // Holds the HTML built by GetRowTooltip as a plain attribute value.
            builder.AddAttribute(131, "data-tooltip", GetRowTooltip(r));
            builder.AddAttribute(132, CssScope);
            builder.OpenElement(133, "div");
            builder.AddAttribute(134, "class", "res-table-td-grid");
            builder.AddAttribute(135, CssScope);
            builder.OpenElement(136, "span");
            builder.AddAttribute(137, "class", "icons-row");
            builder.AddAttribute(138, CssScope);

            // Two message icons share a glyph and differ by colour: primary for the reservation
            // note, red for the contact note.
            if (hasNote)
                builder.AddMarkupContent(140, $"<span class=\"fa-regular fa-message\" style=\"color:var(--primary)\" {CssScope}></span>");
            if (hasContactNote)
                builder.AddMarkupContent(141, $"<span class=\"fa-regular fa-message\" style=\"color:red;\" {CssScope}></span>");
            if (r.IsRequest == true)
                builder.AddMarkupContent(142, $"<span style=\"color:red;font-weight:bold;\" {CssScope}>A</span>");
            if (r.IsOnlineReservation == true)
            {
                builder.OpenElement(143, "span");
                builder.AddAttribute(144, "class", "mdi mdi-cloud-outline");
                // The cloud icon uses the primary colour once a notification was sent and a fixed
                // blue before that.
                builder.AddAttribute(145, "style", "color:" + (r.NotificationSent == true ? "var(--primary)" : "#3498DB"));
                builder.AddAttribute(146, CssScope);
                builder.CloseElement();
            }
            if (r.NotificationSent == true)
                builder.AddMarkupContent(147, $"<span class=\"fa fa-check\" style=\"color:var(--primary);\" {CssScope}></span>");
            if (r.ReservationReconfirmed == true)
                builder.AddMarkupContent(148, $"<span class=\"mdi mdi-check-decagram\" style=\"color:var(--primary);\" {CssScope}></span>");
            // Only reservations that require payment get a card icon: plain when deposited, an
            // orange clock variant while still pending.
            if (r.PaymentRequired == true)
            {
                if (r.PaymentDeposited == true)
                    builder.AddMarkupContent(149, $"<i class=\"mdi mdi-credit-card-outline\" {CssScope}></i>");
                else
                    builder.AddMarkupContent(150, $"<i class=\"mdi mdi-credit-card-clock-outline\" style=\"color: darkorange;\" {CssScope}></i>");
            }
            // Series markers are exclusive, with start taking precedence over last and last over
            // part, so at most one is shown.
            if (r.IsStartOfSeries == true)
                builder.AddMarkupContent(151, $"<i class=\"fa fa-play\" {CssScope}></i>");
            else if (r.IsLastOfSeries == true)
                builder.AddMarkupContent(152, $"<i class=\"fa fa-forward-fast\" {CssScope}></i>");
            else if (r.IsPartOfSeries == true)
                builder.AddMarkupContent(153, $"<i class=\"fa fa-forward\" {CssScope}></i>");
            if (r.HasFunction == true)
                builder.AddMarkupContent(154, $"<i class=\"mdi mdi-clipboard-text-outline\" {CssScope}></i>");
            if (appProvider != null)
            {
                // Decided by the provider id, not by appProvider's text, so a Google reservation
                // shows the icon even when ReservationSource held text.
                if (r.AppProviderId == Controls.BpBlock.GoogleAppProviderId)
                {
                    builder.AddMarkupContent(155, $"<i class=\"mdi mdi-google\" {CssScope}></i>");
                }
                else
                {
                    builder.OpenElement(156, "span");
                    builder.AddAttribute(157, "class", "chip chip--appprovider");
                    builder.AddAttribute(158, CssScope);
                    builder.AddContent(159, appProvider);
                    builder.CloseElement();
                }
            }

            builder.OpenElement(160, "span");
            builder.AddAttribute(161, "class", "badge");
            builder.AddAttribute(162, "style", "color:var(--text-color);");
            builder.AddAttribute(163, CssScope);
            builder.AddContent(164, r.NumPeople);
            // Children are appended only when there are any: 4 people and 2 children render as "4
            // | 2", 4 people and no children as "4".
            builder.AddContent(165, r.NumChildren > 0 ? $" | {r.NumChildren}" : "");
            builder.CloseElement();
            builder.CloseElement();

            if (r.RoomPreference?.Count > 0)
            {
                builder.OpenElement(170, "div");
                builder.AddAttribute(171, "class", "chips-row");
                builder.AddAttribute(172, "style", "justify-content: end;");
                builder.AddAttribute(173, CssScope);
                foreach (var room in r.RoomPreference)
                {
                    // A room preference without a name is shown by its Id.
                    string roomName = string.IsNullOrEmpty(room.Name) ? room.Id : room.Name;
                    builder.OpenElement(174, "span");
                    builder.AddAttribute(175, "class", "chip chip--room");
                    builder.AddAttribute(176, CssScope);
                    // In narrow mode names longer than five characters are cut to five, so
                    // "Terrace" becomes "Terra".
                    builder.AddContent(177, isNarrow && roomName.Length > 5 ? roomName.Substring(0, 5) : roomName);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            if (r.Flags?.Count > 0)
            {
                builder.OpenElement(180, "div");
                builder.AddAttribute(181, "class", "chips-row");
                builder.AddAttribute(182, "style", "justify-content: end;");
                builder.AddAttribute(183, CssScope);
                foreach (var flag in r.Flags)
                {
                    string label = flag.Label ?? "";
                    builder.OpenElement(184, "span");
                    builder.AddAttribute(185, "class", "chip flag-chip");
                    // The flag's Color string is used as the left border colour as given.
                    builder.AddAttribute(186, "style", "border-left: 3px solid " + flag.Color + ";");
                    builder.AddAttribute(187, CssScope);
                    // A null label counts as empty; in narrow mode labels are cut to their first
                    // three characters.
                    builder.AddContent(188, isNarrow && label.Length > 3 ? label.Substring(0, 3) : label);
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            // Closes the icons grid, the icons cell and the row, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders at most MaxTableChips chips; with more labels than that, the last slot becomes a
        /// "+n" chip whose title lists the hidden labels. Example: 10 labels give shown 7, so seven
        /// chips plus "+3"; exactly 8 labels show all eight with no overflow chip. Sequence numbers
        /// are offsets from seq, and seq+2 stays reserved even when no style is added so the later
        /// offsets never shift.
        /// </summary>
        private void BuildTableChips(RenderTreeBuilder builder, int seq, List<ResTable> tables, string chipClass, string rowStyle)
        {
            var labels = GetTableChipLabels(tables);
            int count = labels.Count;
            int shown = count > MaxTableChips ? MaxTableChips - 1 : MaxTableChips;

            builder.OpenElement(seq, "div");
            builder.AddAttribute(seq + 1, "class", "chips-row");
            if (rowStyle != null)
                builder.AddAttribute(seq + 2, "style", rowStyle);
            builder.AddAttribute(seq + 3, CssScope);
            for (int i = 0; i < Math.Min(count, shown); i++)
            {
                builder.OpenElement(seq + 4, "span");
                builder.AddAttribute(seq + 5, "class", chipClass);
                builder.AddAttribute(seq + 6, CssScope);
                builder.AddContent(seq + 7, labels[i].Label);
                builder.CloseElement();
            }
            if (count > shown)
            {
                builder.OpenElement(seq + 8, "span");
                builder.AddAttribute(seq + 9, "class", chipClass);
                builder.AddAttribute(seq + 10, "title", string.Join(", ", labels.Skip(shown).Select(l => l.Label)));
                builder.AddAttribute(seq + 11, CssScope);
                builder.AddContent(seq + 12, "+");
                builder.AddContent(seq + 13, count - shown);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// A render that happens while these loads are awaited still sees _reservationsList as null
        /// and shows the placeholder, because OnParametersSet runs only after initialization
        /// finishes.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _adminSettings = await AppUtils.GetAdminSettingsAsync();
            await BuildTableToRoomCache();
        }

        protected override void OnParametersSet()
        {
            // Copying to a list gives rendering a stable collection that is enumerated once per
            // render; a null parameter leaves the list null and selects the placeholder.
            _reservationsList = Reservations?.ToList();
            // Rebuilt on each parameter set, so changes in AppUtils.CachedHotelUnits appear the
            // next time the parent passes parameters.
            BuildHotelRoomCache();
        }

        /// <summary>
        /// Maps each hotel room id string to its room name, or the id when unnamed, plus a tooltip
        /// of unit name, a dash and room name; the first occurrence of an id wins, and a null
        /// CachedHotelUnits leaves the map empty.
        /// </summary>
        private void BuildHotelRoomCache()
        {
            _hotelRoomCache = new Dictionary<string, (string, string)>();
            var units = AppUtils.CachedHotelUnits;
            if (units == null) return;
            foreach (var unit in units)
            {
                if (unit.HotelRooms == null) continue;
                foreach (var room in unit.HotelRooms)
                {
                    var key = room.Id?.ToString();
                    if (key != null && !_hotelRoomCache.ContainsKey(key))
                    {
                        _hotelRoomCache[key] = (room.HotelRoomName ?? key, unit.UnitName + " – " + room.HotelRoomName);
                    }
                }
            }
        }

        private (string Short, string Full) GetHotelRoomCached(string roomId)
        {
            if (_hotelRoomCache != null && _hotelRoomCache.TryGetValue(roomId, out var cached))
                return cached;
            return (roomId, roomId);
        }
        
        /// <summary>
        /// A null result means the row gets no swipeable class and an empty data-swipe-action
        /// attribute.
        /// </summary>
        private string GetSwipeAction(ResReservation r) => ActionService.GetSwipeAction(r);

        private static string GetOverflowTooltip(IList<ResTable> tables, int skip)
        {
            if (tables.Count <= skip) return "";
            var names = new List<string>(tables.Count - skip);
            for (int i = skip; i < tables.Count; i++)
                names.Add(tables[i].Name);
            return String.Join(", ", names);
        }

        /// <summary>
        /// Maps each table id to its room's display name (name, else id, else empty) and the number
        /// of tables in that room; a table id listed in several rooms keeps the last room's values.
        /// </summary>
        private async Task BuildTableToRoomCache()
        {
            _tableToRoomCache = new Dictionary<string, (string, int)>();
            var storedRooms = await AppUtils.GetRoomsAsync();
            if (storedRooms?.Rooms == null) return;
            foreach (var room in storedRooms.Rooms)
            {
                if (room.Tables == null) continue;
                int roomTableCount = room.Tables.Count;
                foreach (var table in room.Tables)
                {
                    if (table.Id != null)
                        _tableToRoomCache[table.Id] = (room.Name ?? room.Id ?? "", roomTableCount);
                }
            }
        }

        // Returns display labels for table chips, showing the room name instead of its tables where all tables of a room are selected
        private List<(string Label, bool IsRoom)> GetTableChipLabels(List<ResTable> tables)
        {
            // With no tables or an empty lookup, each table is labelled by its own name and
            // nothing is grouped.
            if (tables == null || tables.Count == 0 || _tableToRoomCache == null || _tableToRoomCache.Count == 0)
                return tables?.Select(t => (t.Name ?? "", false)).ToList() 
                       ?? new List<(string, bool)>();

            // Group tables by room, tracking count and room total
            var roomGroups = new Dictionary<string, (int SelectedCount, int RoomTotal)>();
            var noRoomTables = new List<ResTable>();
            var roomTables = new Dictionary<string, List<ResTable>>();

            // Tables are grouped by room name, counting how many of each room's tables this
            // reservation uses and keeping them in order for the fallback labels.
            foreach (var t in tables)
            {
                if (t.Id != null && _tableToRoomCache.TryGetValue(t.Id, out var roomInfo))
                {
                    if (!roomGroups.ContainsKey(roomInfo.RoomName))
                    {
                        roomGroups[roomInfo.RoomName] = (0, roomInfo.RoomTableCount);
                        roomTables[roomInfo.RoomName] = new List<ResTable>();
                    }
                    // The tuple is written back whole because a value tuple stored in a dictionary
                    // can't be changed in place; the selected count grows by one per table.
                    roomGroups[roomInfo.RoomName] = (roomGroups[roomInfo.RoomName].SelectedCount + 1, roomInfo.RoomTableCount);
                    roomTables[roomInfo.RoomName].Add(t);
                }
                else
                {
                    noRoomTables.Add(t);
                }
            }

            var result = new List<(string, bool)>();

            foreach (var (roomName, (selectedCount, roomTotal)) in roomGroups)
            {
                // A room collapses to its name only when all of its tables are selected and it has
                // more than one table. Example: a room of 4 tables with all 4 selected yields one
                // room label; 3 of 4 yields three table names; a one-table room always shows the
                // table name.
                if (selectedCount >= roomTotal && roomTotal > 1)
                    result.Add((roomName, true));
                else
                    foreach (var t in roomTables[roomName])
                        result.Add((t.Name ?? "", false));
            }

            // Tables whose room is unknown are appended after all room-derived labels.
            foreach (var t in noRoomTables)
                result.Add((t.Name ?? "", false));

            return result;
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // =====================================================
            // ContainerQuery: Track table width for truncation
            // =====================================================
            if (dotnetRef == null && tableElement.Id != null && !LightMode)
            {
                // Runs once, on the first render after the table element is captured, and is
                // skipped in LightMode; it hands the table and the object reference to the width
                // observer, long-touch, swipe-row and row-tooltip helpers in that order. A failure
                // is written to the console and not retried, because dotnetRef is already set.
                try
                {
                    dotnetRef = DotNetObjectReference.Create(this);
                    await JS.InvokeVoidAsync("TxUiHelper.observeContainerWidth", tableElement, dotnetRef, "OnContainerResized");
                    await JS.InvokeVoidAsync("TxUiHelper.enableLongTouch", tableElement);
                    await JS.InvokeVoidAsync("TxUiHelper.initSwipeRows", tableElement, dotnetRef);
                    await JS.InvokeVoidAsync("TxUiHelper.initRowTooltip", tableElement);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error setting up table helpers: {ex.Message}");
                }
            }
            // Returning here also skips the highlight timer, so in LightMode OnHighlightCleared is
            // never raised.
            if (LightMode) return; // UI interaction not relevant in print view
            await TryAutoScrollToNextReservation();
                
            // Highlight logic
            if (HighlightReservationIdFromPlan.HasValue && HighlightReservationIdFromPlan.Value > 0)
            {
                // The timer starts only when the id differs from the last one handled, so repeated
                // renders with the same id don't stack timers.
                if (HighlightReservationIdFromPlan != lastHighlightedId)
                {
                    var highlightId = HighlightReservationIdFromPlan.Value;
                    lastHighlightedId = highlightId;

                    // Runs outside the render flow: after 1200 ms, if no newer highlight replaced
                    // this one and the parent listens, InvokeAsync returns to the component's
                    // dispatcher to reset lastHighlightedId and notify the parent with null.
                    _ = Task.Run(async () =>
                    {
                        await Task.Delay(1200);
                        if (lastHighlightedId == highlightId && OnHighlightCleared.HasDelegate)
                        {
                            await InvokeAsync(async () =>
                            {
                                lastHighlightedId = null;
                                await OnHighlightCleared.InvokeAsync(null);
                            });
                        }
                    });
                }
            }
        }

        // =====================================================
        // JSInvokable Range - Called from JavaScript
        // =====================================================
        [JSInvokable]
        public void OnContainerResized(double width)
        {
            // Narrow means a reported width strictly between 0 and 1000, so 999.5 is narrow while
            // 1000 and 0 are not. A re-render is requested only when the state flips, and through
            // InvokeAsync because the call arrives from JavaScript.
            bool newIsNarrow = width < 1000 && width > 0;
            if (isNarrow != newIsNarrow)
            {
                isNarrow = newIsNarrow;
                InvokeAsync(StateHasChanged);
            }
        }

        [JSInvokable]
        public async Task OnSwipeActionJs(int resId, string action)
        {
            if (OnSwipeAction.HasDelegate)
                await OnSwipeAction.InvokeAsync((resId, action));
        }

        /// <summary>
        /// Bound to each row's click, passing that row's reservation to the parent.
        /// </summary>
        private void ShowReservation(ResReservation reservation) => OnReservationSelected.InvokeAsync(reservation);

        private void ShowReservationContext(ResReservation reservation, MouseEventArgs e)
        {
            // The false and "main" values are fixed for every context click from this table.
            OnReservationContextSelected.InvokeAsync((reservation, e, false, "main"));
        }
         
        private Task TryAutoScrollToNextReservation()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the HTML tooltip shown for a reservation row.
        /// </summary>
        private string GetRowTooltip(ResReservation r)
        {
            // Every value from the reservation and every text looked up through L is HTML-encoded
            // before insertion; newlines in notes are turned into br tags after encoding, so line
            // breaks survive while the note text stays escaped.
            var sb = new System.Text.StringBuilder();
            sb.Append("<div class=\"bpt-block\">");

            // Encoding null gives null, which concatenates as empty, so a missing contact produces
            // a single space that trims to empty and skips the name line.
            var name = (WebUtility.HtmlEncode(r.Contact?.LastName) + " " + WebUtility.HtmlEncode(r.Contact?.FirstName)).Trim();
            if (!string.IsNullOrWhiteSpace(name))
                sb.Append($"<div><b>{name}</b></div>");

            if (!string.IsNullOrWhiteSpace(r.Contact?.Note))
            {
                var note = WebUtility.HtmlEncode(r.Contact.Note).Replace("\n", "<br>");
                sb.Append($"<div class=\"bpt-guest-note\">{WebUtility.HtmlEncode(L["ResTable_Contact"])}: {note}</div>");
            }

            if (!string.IsNullOrWhiteSpace(r.Note))
            {
                var resNote = WebUtility.HtmlEncode(r.Note).Replace("\n", "<br>");
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_Reservation"])}: {resNote}</div>");
            }

            // Blank labels are filtered out before joining; if all are blank an empty div is still
            // appended, because the check is on the flags list itself.
            if (r.Flags?.Any() == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(string.Join(", ", r.Flags.Select(f => f.Label).Where(l => !string.IsNullOrWhiteSpace(l))))}</div>");
            if (r.RoomPreference?.Any() == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["Res_RoomPreference"])}: {WebUtility.HtmlEncode(string.Join(", ", r.RoomPreference.Select(rp => string.IsNullOrEmpty(rp.Name) ? rp.Id : rp.Name)))}</div>");
            if (r.IsRequest == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_Request"])}</div>");
            if (r.IsOnlineReservation == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_OnlineReservation"])}</div>");
            if (r.NotificationSent == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_ConfirmationSent"])}</div>");
            if (r.ReservationReconfirmed == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_Reconfirmed"])}</div>");
            // The waiting line appears only when payment is required and not yet deposited,
            // matching the orange card icon in the row.
            if (r.PaymentRequired == true && r.PaymentDeposited != true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_WaitingForCard"])}</div>");
            if (r.IsStartOfSeries == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_FirstOfSeries"])}</div>");
            else if (r.IsLastOfSeries == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_LastOfSeries"])}</div>");
            else if (r.IsPartOfSeries == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_SeriesReservation"])}</div>");
            if (r.HasFunction == true)
                sb.Append($"<div>{WebUtility.HtmlEncode(L["ResTable_Function"])}</div>");
  
            sb.Append("</div>");
            return sb.ToString();
        }
        
        public async ValueTask DisposeAsync()
        {
            try
            {
                // The observer is detached only if the table was ever captured; any exception from
                // the call is swallowed so disposal still goes on to release dotnetRef, after
                // which JavaScript can no longer call back into this instance.
                if (tableElement.Id != null)
                    await JS.InvokeVoidAsync("TxUiHelper.unobserveContainerWidth", tableElement);
            }
            catch { }
            dotnetRef?.Dispose();
        }
    }
}
