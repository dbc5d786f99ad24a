/*
 * Admin page that lists print profiles, lets the user search and drag them into a new order, and
 * opens an edit modal to create, change or delete one. On initialization it loads the print
 * columns, which become translated titles for the modal, and then the profiles. Each render shows
 * the toolbar, then either an empty-state message or a sortable table built from the filtered
 * view, and finally the modal placed into the "modal-root" section. Reordering writes the new
 * Order values back through the API, and the modal's save and delete callbacks update the local
 * list in place.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin {
    public class AdmPrintProfiles : ComponentBase {
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        /// <summary>
        /// Maps a print column's Id to its translated title. It is filled once in
        /// OnInitializedAsync and handed to the modal as its Columns parameter.
        /// </summary>
        private Dictionary<int, string> ColumnsSelect = new();
        /// <summary>
        /// The full, unfiltered profile list. Display order comes from each profile's Order in
        /// FilteredProfiles, not from its position here.
        /// </summary>
        private List<ResAdminListPrintProfile> Profiles = new();

        private readonly AdminApi adminApi = new();
        private string searchFilter = "";

        /// <summary>
        /// Set by the component reference capture inside the section content. The toolbar and row
        /// clicks call ShowAsync on it, with null for a new profile or with a profile Id to edit
        /// that profile.
        /// </summary>
        private AdmEditPrintProfileModal editModal;

        // ── Övers. kolumnnamn ────────────────────────────────────────────────────

        /// <summary>Column title of a print column name; the printed reservation list uses it too.</summary>
        internal static string TranslateColumnName(LocalizationService L, string name) => name.ToLowerInvariant().Trim() switch {
            "duration" => L["Print_Col_Duration"],
            "start_time" => L["Print_Col_Start"],
            "end_time" => L["Print_Col_End"],
            "tables" => L["Tables"],
            "rooms" => L["Rooms"],
            "preferred_room" => L["Res_RoomPreference"],
            "comment" => L["Comment"],
            "name" => L["Name"],
            "pax" => L["Persons"],
            "email" => L["Email"],
            "mobil" => L["Phone"],
            "hotel_room_nr" => L["Print_Col_RoomNr"],
            "created_date" => L["Print_Col_Created"],
            "reservation_id" => L["Print_Col_ResNr"],
            "status" => L["Status"],
            "flags" => L["Flags"],
            "contact_note" => L["Print_Col_ContactNote"],
            "company" => L["Company"],
            "firstname" => L["FirstName"],
            "lastname" => L["LastName"],
            "date" => L["Date"],
            "salutation_name" => L["Salutation"] + " + " + L["Name"],
            "comment_flags" => L["Comment"] + " + Flags",
            _ => name
        };

        // ── Rendering ────────────────────────────────────────────────────────────

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-toolbar");
            builder.OpenComponent<TxSearchInput>(3);
            builder.AddComponentParameter(4, "Placeholder", L["Search"]);
            builder.AddComponentParameter(5, "ShowIcon", true);
            builder.AddComponentParameter(6, "ShowClearButton", true);
            builder.AddComponentParameter(7, "Value", searchFilter);
            // The callback only stores the text. Because it is created with this component as
            // receiver, the component re-renders and FilteredProfiles is evaluated again with the
            // new filter.
            builder.AddComponentParameter(8, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => { searchFilter = value; }));
            builder.CloseComponent();
            builder.OpenComponent<TxAddButton>(10);
            builder.AddComponentParameter(11, "Text", L["PrintProfiles_New"]);
            builder.AddComponentParameter(12, "OnClick",
                EventCallback.Factory.Create(this, () => editModal.ShowAsync(null)));
            builder.CloseComponent();
            builder.CloseElement();

            // The empty-state message appears only when there are no profiles at all. A search
            // that matches nothing still shows the table header with no rows.
            if (!FilteredProfiles.Any() && string.IsNullOrWhiteSpace(searchFilter)) {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "page-empty");
                builder.AddMarkupContent(16, "<i class=\"mdi mdi-printer\"></i>");
                builder.OpenElement(17, "p");
                builder.AddContent(19, L["PrintProfiles_Empty"]);
                builder.CloseElement();
                builder.CloseElement();
            } else {
                builder.OpenElement(20, "table");
                builder.OpenElement(22, "thead");
                builder.OpenElement(24, "tr");
                builder.AddMarkupContent(26, "<th class=\"col-drag\"></th>");
                builder.OpenElement(27, "th");
                builder.AddContent(29, L["Name"]);
                builder.CloseElement();
                builder.AddMarkupContent(30, "<th></th>");
                builder.CloseElement();
                builder.CloseElement();
                // Items is a fresh list on every render, so the (from, to) indices sent to
                // OnUpdate refer to positions in the filtered, sorted view.
                builder.OpenComponent<SortableList<ResAdminListPrintProfile>>(32);
                builder.AddComponentParameter(33, "Items", FilteredProfiles);
                builder.AddComponentParameter(34, "OnUpdate",
                    EventCallback.Factory.Create<(int, int)>(this, HandleReorder));
                builder.AddComponentParameter(35, "Handle", ".drag-handle");
                builder.AddComponentParameter(36, "SortableItemTemplate", (RenderFragment<ResAdminListPrintProfile>)(p => row => {
                    row.OpenElement(37, "tr");
                    row.AddAttribute(38, "onclick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => editModal.ShowAsync(p.Id)));
                    // Keying rows by Id lets the diff follow a row when the order changes.
                    row.SetKey(p.Id);
                    row.OpenElement(40, "td");
                    row.AddAttribute(41, "class", "handle-cell");
                    row.OpenElement(43, "button");
                    row.AddAttribute(44, "class", "drag-handle btn btn-nobg btn-ghost");
                    row.AddAttribute(45, "title", L["DragDrop_Title"]);
                    // Stops a click on the drag handle from reaching the row's onclick, so
                    // grabbing a row does not open the edit modal.
                    row.AddEventStopPropagationAttribute(46, "onclick", true);
                    row.AddMarkupContent(48, "<i class=\"fa fa-grip-vertical\"></i>");
                    row.CloseElement();
                    row.CloseElement();
                    row.OpenElement(50, "td");
                    row.AddContent(52, p.ProfileName);
                    row.CloseElement();
                    row.AddMarkupContent(54, "<td class=\"td-icons\"><i class=\"mdi mdi-chevron-right\"></i></td>");
                    row.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // The modal is rendered outside both branches so that editModal is captured whether or
            // not any profiles exist.
            builder.OpenComponent<SectionContent>(55);
            builder.AddComponentParameter(56, "SectionName", "modal-root");
            builder.AddComponentParameter(57, "ChildContent", (RenderFragment)(modal => {
                modal.OpenComponent<AdmEditPrintProfileModal>(58);
                modal.AddComponentParameter(59, "Columns", ColumnsSelect);
                modal.AddComponentParameter(60, "OnSaved",
                    EventCallback.Factory.Create<ResAdminListPrintProfile>(this, OnProfileSaved));
                modal.AddComponentParameter(61, "OnDeleted",
                    EventCallback.Factory.Create<int>(this, OnProfileDeleted));
                modal.AddComponentReferenceCapture(62, value => editModal = (AdmEditPrintProfileModal)value);
                modal.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // ── Lifecycle ────────────────────────────────────────────────────────────

        protected override async Task OnInitializedAsync() {
            // A null API result is treated as an empty list.
            List<ResAdminListPrintColumn> allColumns = await AppUtils.ApiCall(async () =>
                await adminApi.GetAdminListPrintColumnsAsync());
            // Columns without an Id are skipped. TranslateColumnName trims the name and compares
            // it case-insensitively, so " Start_Time " gets the Print_Col_Start title. Unknown
            // names, including the "" used for a null name, are returned unchanged.
            ColumnsSelect = (allColumns ?? new())
                .Where(c => c.Id.HasValue)
                .ToDictionary(c => c.Id!.Value, c => TranslateColumnName(L, c.PrintColumnName ?? ""));

            List<ResAdminListPrintProfile> profiles = await AppUtils.ApiCall(async () =>
                await adminApi.GetAdminListPrintProfilesAsync());
            Profiles = profiles ?? new();
        }

        /// <summary>
        /// Matches are case-insensitive substrings of ProfileName, and profiles without a name
        /// match only an empty filter. A null Order sorts last as int.MaxValue, and ties keep their
        /// order from Profiles.
        /// </summary>
        private List<ResAdminListPrintProfile> FilteredProfiles =>
            Profiles.Where(p => string.IsNullOrWhiteSpace(searchFilter) ||
                p.ProfileName?.Contains(searchFilter, StringComparison.OrdinalIgnoreCase) == true)
            .OrderBy(p => p.Order ?? int.MaxValue)
            .ToList();

        /// <summary>
        /// The moved and target profiles are looked up in the filtered view and then moved within
        /// the full sorted list, so hidden profiles keep their places. For example, with A,B,C and
        /// a drag from 0 to 2, removing A gives B,C and inserting after C gives B,C,A. A drag from
        /// 2 to 0 removes C and inserts it before A, giving C,A,B.
        /// </summary>
        private async Task HandleReorder((int fromIdx, int toIdx) args) {
            if (args.fromIdx == args.toIdx) return;
            List<ResAdminListPrintProfile> view = FilteredProfiles;
            ResAdminListPrintProfile moved = view[args.fromIdx];
            ResAdminListPrintProfile target = view[args.toIdx];
            List<ResAdminListPrintProfile> list = Profiles.OrderBy(p => p.Order ?? int.MaxValue).ToList();
            list.Remove(moved);
            list.Insert(list.IndexOf(target) + (args.toIdx > args.fromIdx ? 1 : 0), moved);
            Profiles = list;
            // Every profile gets an Order equal to its index in the full list. Only profiles
            // whose Order changed are saved.
            for (int i = 0; i < list.Count; i++) {
                ResAdminListPrintProfile prof = list[i];
                // Profiles whose index already equals their Order need no request.
                if (prof.Order == i) continue;
                // Order is set locally before saving. If the request fails, the local value stays
                // and only a toast reports the error.
                prof.Order = i;

                // The update resends the name and columns unchanged along with the new Order.
                ReqAdminListPrintProfile req = new(prof.ProfileName, prof.Order, prof.Columns);
                ResAdminListPrintProfileChange resp = await AppUtils.ApiCall(async () =>
                    await adminApi.UpdateAdminListPrintProfileAsync(req, prof.Id!.Value.ToString()));
                // The loop continues after a failed save, so the remaining profiles are still
                // updated.
                if (resp?.Success != true)
                    await AppUtils.ShowToast(L["Error"], resp?.ErrorMessage ?? L["Saving_Failed"]);
            }
        }

        // ── Radera ───────────────────────────────────────────────────────────────

        private async Task DeleteProfileAsync(int? id) {
            // A null Id does nothing, and no dialog is shown.
            if (id is null) return;
            ResAdminListPrintProfile prof = Profiles.FirstOrDefault(p => p.Id == id);
            // The profile name is HTML-encoded before it is added to the confirmation text.
            TxDialog.Option confirm = await AppUtils.TxDialogInternal.ShowYesNo(
                L["PrintProfiles_Delete"],
                L["PrintProfiles_DeleteConfirm"] + " (" + System.Net.WebUtility.HtmlEncode(prof?.ProfileName) + ")",
                L["Delete"], L["Cancel"], "btn-danger");
            // Any answer other than YES, including closing the dialog, cancels the deletion.
            if (confirm != TxDialog.Option.YES) return;

            Res resp = await AppUtils.ApiCall(async () =>
                await adminApi.DeleteAdminListPrintProfileAsync(id.Value));
            // The profile is removed locally only when the server reports success. Otherwise it
            // stays in the list and an error toast is shown.
            if (resp?.Success == true)
                Profiles.RemoveAll(p => p.Id == id);
            else
                await AppUtils.ShowToast(L["Error"], resp?.ErrorMessage ?? L["Deleting_Failed"]);
        }

        /// <summary>
        /// The modal has already deleted the profile, so only the local copy is dropped here.
        /// </summary>
        private void OnProfileDeleted(int id) {
            Profiles.RemoveAll(p => p.Id == id);
        }

        /// <summary>
        /// A saved profile replaces the entry with the same Id, or is appended if it is new. Its
        /// place in the table then follows from its Order.
        /// </summary>
        private void OnProfileSaved(ResAdminListPrintProfile prof) {
            int idx = Profiles.FindIndex(p => p.Id == prof.Id);
            if (idx >= 0) Profiles[idx] = prof;
            else Profiles.Add(prof);
        }
    }
}
