/*
 * Lets the user pick a list print profile, a page orientation and whether to include the note of
 * the day, then turns the given reservations into a standalone HTML page and passes it to the
 * JavaScript function TxUiHelper.printHtml. Show stores the day's data and loads profiles, column
 * names, rooms and hotel units before opening the dialog, because BuildHtml and CellText read all
 * of them. Each profile column resolves through ColumnNames to a lowercase key, and CellHtml and
 * CellText map that key to a value of the reservation; an unknown key gives an empty cell.
 * Reservation text is HTML-encoded through Enc, and markup is added only for bold last names.
 */
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Controls;
using ValreFen.Components.Controls.Admin;
using ValreFen.Components.Services;

namespace ValreFen.Components.Modals
{
    /// <summary>
    /// Prints the reservation list of a day with the columns of a list print profile (set up in
    /// the admin print profiles), in portrait or landscape, optionally with the note of the day.
    /// </summary>
    public class PrintReservationListModal : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; } = null!;
        [Inject] private IJSRuntime JS { get; set; } = null!;

        private ModalBase<bool> MBase = null!;
        private readonly AdminApi adminApi = new();

        /// <summary>
        /// Set by each call to Show and read only when the HTML is built.
        /// </summary>
        private DateTime Date;
        private List<ResReservation> Reservations = new();
        private string? NoteText;

        private List<ResAdminListPrintProfile> Profiles = new();
        /// <summary>
        /// Maps a print column id to its name; BuildHtml turns that name into the key matched in
        /// CellHtml and CellText.
        /// </summary>
        private Dictionary<int, string> ColumnNames = new();
        private ResRoomList? RoomList;
        private List<ResHotelUnit> HotelUnits = new();
        /// <summary>
        /// Kept across openings; Show replaces it with the first profile only when it is null or no
        /// longer among the loaded profiles.
        /// </summary>
        private int? SelectedProfileId;
        private string Orientation = "portrait";
        /// <summary>
        /// Nullable because TxCheckbox binds a bool?; only true prints the note. It starts as true
        /// and keeps the user's choice between openings.
        /// </summary>
        private bool? IncludeNote = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<bool>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddAttribute(2, "Header", (RenderFragment)(header => header.AddContent(3, L["Print_List"])));
            builder.AddAttribute(4, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(5, "div");
                body.AddAttribute(6, "class", "block c4");
                body.OpenComponent<TxSelect<int?>>(7);
                body.AddComponentParameter(8, "Label", L["Print_SelectProfile"]);
                body.AddComponentParameter(9, "Class", "s4");
                // Options are rebuilt on every render from Profiles, in the order Show sorted
                // them.
                body.AddComponentParameter(10, "Options", (IEnumerable<SelectOption<int?>>)Profiles
                    .Select(p => new SelectOption<int?>(p.Id, p.ProfileName)).ToList());
                body.AddComponentParameter(11, "Value", SelectedProfileId);
                body.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<int?>(this, v => SelectedProfileId = v));
                body.CloseComponent();
                body.OpenComponent<TxSelect<string>>(13);
                body.AddComponentParameter(14, "Label", L["Print_Orientation"]);
                body.AddComponentParameter(15, "Class", "s4");
                body.AddComponentParameter(16, "Options", (IEnumerable<SelectOption<string>>)new List<SelectOption<string>>
                {
                    new("portrait", L["Print_Orientation_Portrait"]),
                    new("landscape", L["Print_Orientation_Landscape"])
                });
                body.AddComponentParameter(17, "Value", Orientation);
                // A null selection falls back to portrait, so the @page rule in BuildHtml always
                // gets a size.
                body.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<string>(this, v => Orientation = v ?? "portrait"));
                body.CloseComponent();
                // The checkbox appears only when there is a note; BuildHtml checks NoteText again,
                // so a stored true alone never prints an empty note.
                if (!string.IsNullOrWhiteSpace(NoteText))
                {
                    body.OpenComponent<TxCheckbox>(19);
                    body.AddComponentParameter(20, "Label", L["Print_Note"]);
                    body.AddComponentParameter(21, "Class", "s4");
                    body.AddComponentParameter(22, "Value", IncludeNote);
                    body.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<bool?>(this, v => IncludeNote = v));
                    body.CloseComponent();
                }
                body.CloseElement();
            }));
            builder.AddAttribute(24, "Footer", (RenderFragment)(footer =>
            {
                footer.OpenElement(25, "div");
                footer.AddAttribute(26, "class", "modal-footer-left");
                footer.CloseElement();
                footer.OpenElement(27, "div");
                footer.AddAttribute(28, "class", "modal-footer-right");
                footer.OpenElement(29, "button");
                footer.AddAttribute(30, "class", "btn");
                footer.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.Close()));
                footer.AddContent(32, L["Cancel"]);
                footer.CloseElement();
                footer.OpenElement(33, "button");
                footer.AddAttribute(34, "class", "btn btn-primary");
                // Disabled while no profile is chosen, which is the case when no profiles were
                // loaded.
                footer.AddAttribute(35, "disabled", SelectedProfileId == null);
                footer.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrintAsync));
                footer.AddMarkupContent(37, "<i class=\"mdi mdi-printer\"></i> ");
                footer.AddContent(38, L["Print_PrintList"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(39, value => MBase = (ModalBase<bool>)value);
            builder.CloseComponent();
        }

        /// <summary>Opens the dialog for the reservations the list shows and the note of the day.</summary>
        public async Task Show(DateTime date, List<ResReservation> reservations, string? noteText)
        {
            Date = date;
            // A null list becomes empty, which prints a table with headers only.
            Reservations = reservations ?? new();
            NoteText = noteText;

            // Profiles without an Order sort last through int.MaxValue; OrderBy is stable, so ties
            // keep the order the server returned.
            Profiles = (await AppUtils.ApiCall(async () => await adminApi.GetAdminListPrintProfilesAsync()) ?? new())
                .OrderBy(p => p.Order ?? int.MaxValue).ToList();
            // Columns without an id are dropped; ToDictionary throws if two columns share an id,
            // and a null name maps to an empty string.
            ColumnNames = (await AppUtils.ApiCall(async () => await adminApi.GetAdminListPrintColumnsAsync()) ?? new())
                .Where(c => c.Id.HasValue)
                .ToDictionary(c => c.Id!.Value, c => c.PrintColumnName ?? "");
            // Reloaded on every opening; the rooms feed the "rooms" column and the hotel units
            // feed "hotel_room_nr".
            RoomList = await AppUtils.GetRoomsAsync();
            HotelUnits = await AppUtils.GetHotelUnitsAsync() ?? new();
            // The last profile stays chosen between prints while it still exists.
            if (SelectedProfileId == null || Profiles.All(p => p.Id != SelectedProfileId))
                SelectedProfileId = Profiles.FirstOrDefault()?.Id;

            // Re-renders so the dialog body shows the freshly loaded options before it opens.
            StateHasChanged();
            await MBase.Show();
        }

        private async Task PrintAsync()
        {
            var profile = Profiles.FirstOrDefault(p => p.Id == SelectedProfileId);
            if (profile == null) return;
            // Only after the print call returns is true set as the dialog's result.
            await JS.InvokeVoidAsync("TxUiHelper.printHtml", BuildHtml(profile));
            MBase.SetResult(true);
        }

        /// <summary>
        /// Null becomes an empty string, so callers can pass optional fields directly.
        /// </summary>
        private static string Enc(string? s) => WebUtility.HtmlEncode(s ?? "");

        /// <summary>The list as an HTML page: one column per profile entry, one row per reservation.</summary>
        private string BuildHtml(ResAdminListPrintProfile profile)
        {
            // Entries without a column id are skipped, and an id missing from ColumnNames yields
            // an empty key, which prints as an empty column. Names are lowercased and trimmed, so
            // " Start_Time" becomes "start_time" and matches the key in CellText.
            var columns = (profile.Columns ?? new())
                .Where(c => c.PrintColumnId.HasValue)
                .OrderBy(c => c.Order ?? int.MaxValue)
                .Select(c => ColumnNames.TryGetValue(c.PrintColumnId!.Value, out var n) ? n.ToLowerInvariant().Trim() : "")
                .ToList();

            var sb = new StringBuilder();
            // The chosen orientation goes straight into the @page rule; for example, "landscape"
            // gives size:A4 landscape.
            sb.Append("<!DOCTYPE html><html><head><meta charset='utf-8'><style>")
              .Append($"@page{{size:A4 {Orientation};margin:12mm}}body{{font-family:sans-serif;font-size:9pt;margin:0}}")
              .Append(".header{display:flex;justify-content:space-between;border-bottom:2px solid #333;margin-bottom:8px}")
              .Append("h1{font-size:13pt;margin:0 0 4px}.note{margin:6px 0;white-space:pre-wrap}")
              .Append("table{border-collapse:collapse;width:100%}th,td{border:1px solid #333;padding:3px 5px;text-align:left;vertical-align:top;white-space:pre-line}th{background:#eee}.tables{min-width:20mm}")
              .Append("</style></head><body>");
            // A missing gastronomy name prints as empty before the dash, and the print time is the
            // local time in a fixed day.month.year format.
            sb.Append("<div class='header'><h1>")
              .Append(Enc(App.Current?.SelectedGastronomy?.Name)).Append(" — ")
              .Append(Enc(L["Print_ReservationsFor"] + " " + AppUtils.FormatUserDate(Date)))
              .Append("</h1><div>").Append(DateTime.Now.ToString("dd.MM.yyyy HH:mm")).Append("</div></div>");
            // The explicit comparison with true is needed because IncludeNote is a bool?; the note
            // keeps its line breaks through pre-wrap.
            if (IncludeNote == true && !string.IsNullOrWhiteSpace(NoteText))
                sb.Append("<div class='note'><b>").Append(Enc(L["Note"])).Append(":</b> ").Append(Enc(NoteText)).Append("</div>");

            sb.Append("<table><thead><tr>");
            // The tables column gets a class with a minimum width; headers are translated from the
            // lowercase key.
            foreach (var col in columns) sb.Append(col == "tables" ? "<th class='tables'>" : "<th>").Append(Enc(AdmPrintProfiles.TranslateColumnName(L, col))).Append("</th>");
            sb.Append("</tr></thead><tbody>");
            foreach (var r in Reservations)
            {
                sb.Append("<tr>");
                // CellHtml returns HTML that is already encoded, so it is appended as it is.
                foreach (var col in columns) sb.Append("<td>").Append(CellHtml(col, r)).Append("</td>");
                sb.Append("</tr>");
            }
            sb.Append("</tbody></table></body></html>");
            return sb.ToString();
        }

        /// <summary>A cell as HTML: the last name bold in every column that shows it, other texts encoded.</summary>
        private string CellHtml(string column, ResReservation r)
        {
            var c = r.Contact;
            // Both name parts are encoded before the bold tag is added; a reservation without a
            // contact gives just a space and an empty bold element.
            string name = $"{Enc(c?.FirstName)} <b>{Enc(c?.LastName)}</b>";
            // Only the three name columns carry markup; every other key goes through CellText and
            // is encoded as a whole.
            return column switch
            {
                "name" => name,
                "salutation_name" => $"{Enc(c?.Salutation)} {name}",
                "lastname" => $"<b>{Enc(c?.LastName)}</b>",
                _ => Enc(CellText(column, r))
            };
        }

        private string CellText(string column, ResReservation r)
        {
            var c = r.Contact;
            // Built for every cell because both "flags" and "comment_flags" use it.
            string flags = string.Join(", ", r.Flags?.Select(f => f.Label) ?? Enumerable.Empty<string>());
            // "rooms" lists each room holding any of the reservation's tables, matched by id;
            // "hotel_room_nr" compares each hotel room's id as a string with HotelRoomIds;
            // "comment_flags" joins the note and the flags that are not blank, so a note "Window"
            // and flags "VIP" give "Window · VIP".
            return column switch
            {
                "duration" => Duration(r),
                "start_time" => r.StartTime ?? "",
                "end_time" => r.EndTime ?? "",
                "tables" => string.Join(", ", r.Tables?.Select(t => t.Name) ?? Enumerable.Empty<string>()),
                "rooms" => string.Join(", ", (RoomList?.Rooms ?? new())
                    .Where(room => room.Tables?.Any(t => r.Tables?.Any(rt => rt.Id == t.Id) == true) == true)
                    .Select(room => room.Name)),
                "preferred_room" => string.Join(", ", r.RoomPreference?.Select(p => p.Name) ?? Enumerable.Empty<string>()),
                "comment" => r.Note ?? "",
                "pax" => r.NumPeople?.ToString() ?? "",
                "email" => c?.Email ?? "",
                "mobil" => $"{c?.MobileAreaCode} {c?.MobileNationalNumber}".Trim(),
                "hotel_room_nr" => string.Join(", ", HotelUnits.SelectMany(u => u.HotelRooms ?? new())
                    .Where(h => r.HotelRoomIds?.Contains(h.Id?.ToString()) == true)
                    .Select(h => h.HotelRoomName)),
                "created_date" => r.CreatedAt ?? "",
                "reservation_id" => r.Id?.ToString() ?? "",
                "status" => r.StatusGuest ?? "",
                "flags" => flags,
                "contact_note" => c?.Note ?? "",
                "company" => c?.CompanyName ?? "",
                "firstname" => c?.FirstName ?? "",
                "date" => AppUtils.ParseTxDate(r.Date) is DateTime d ? AppUtils.FormatUserDate(d) : r.Date ?? "",
                "comment_flags" => string.Join(" · ", new[] { r.Note, flags }.Where(s => !string.IsNullOrWhiteSpace(s))),
                _ => ""
            };
        }

        private static string Duration(ResReservation r)
        {
            // If either time cannot be parsed as a TimeSpan, the cell is empty.
            if (!TimeSpan.TryParse(r.StartTime, out var start) || !TimeSpan.TryParse(r.EndTime, out var end)) return "";
            // A reservation that ends after midnight wraps into the next day.
            var length = end >= start ? end - start : end + TimeSpan.FromDays(1) - start;
            // For 22:30 to 01:15, end is earlier than start, so the length is 01:15 plus one day
            // minus 22:30, which prints as "2:45"; equal times print "0:00".
            return length.ToString(@"h\:mm");
        }
    }
}
