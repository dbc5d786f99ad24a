/*
 * Lets the user pick a new table for each of several table reservation signs, then sends one
 * assignment request per sign. Show turns the given signs into AssignItem rows, sets the loading
 * flag, fills the table choices through LoadTables and then awaits the modal's result. The render
 * tree reads the shared items, tableSelectOptions and isLoadingTables fields, and each select
 * writes its choice back into its own row. SubmitAssignments posts the rows and passes back only
 * those whose request succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public class AssignAufstellerModal : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; } = null!;

        /// <summary>
        /// Set by the reference capture at the end of BuildRenderTree, so Show and
        /// SubmitAssignments can use it only after the first render.
        /// </summary>
        private ModalBase<List<AssignItem>> MBase = null!;

        /// <summary>
        /// One row per sign given to Show; Show rebuilds the list on each call, which also clears
        /// NewTableName values left from an earlier submit.
        /// </summary>
        private List<AssignItem> items = new();
        /// <summary>
        /// Shared by every row's select. The first entry has an empty value as the placeholder, so
        /// choosing it leaves the row unselected.
        /// </summary>
        private List<SelectOption<string>> tableSelectOptions = new();
        private bool isLoadingTables = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<List<AssignItem>>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddAttribute(2, "Header", (RenderFragment)(header =>
            {
                header.AddContent(3, L["Aufsteller_Assign"]);
                header.AddContent(4, " (");
                header.AddContent(5, items.Count);
                header.AddContent(6, ")");
            }));
            builder.AddAttribute(7, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(8, "div");
                body.AddAttribute(9, "class", "assign-container");
                // While tables load, the spinner replaces the list, so no select is shown with
                // partial options.
                if (isLoadingTables)
                {
                    body.OpenElement(10, "div");
                    body.AddAttribute(11, "class", "loading-tables");
                    body.AddMarkupContent(12, "<p class=\"smallspinner\" role=\"status\"></p>");
                    body.OpenElement(13, "span");
                    body.AddContent(14, L["Aufsteller_LoadingTables"]);
                    body.CloseElement();
                    body.CloseElement();
                }
                else
                {
                    body.OpenElement(15, "div");
                    body.AddAttribute(16, "class", "assign-items-list");
                    foreach (var item in items)
                    {
                        body.OpenComponent<TxSelect<string>>(17);
                        body.AddComponentParameter(18, "Label", $"{item.CurrentTableName} ({item.AufstellerId})");
                        body.AddComponentParameter(19, "Options", tableSelectOptions);
                        body.AddComponentParameter(20, "Value", item.SelectedTableId);
                        // A null value becomes an empty string, so a cleared select counts as
                        // unselected in CanSubmit. The lambda captures the loop's item, so each
                        // select updates only its own row.
                        body.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<string>(this, v => item.SelectedTableId = v ?? ""));
                        body.CloseComponent();
                    }
                    body.CloseElement();
                }
                body.CloseElement();
            }));
            builder.AddAttribute(22, "Footer", (RenderFragment)(footer =>
            {
                footer.OpenElement(23, "div");
                footer.AddAttribute(24, "class", "modal-footer-left");
                footer.OpenComponent<TxTooltipButton>(25);
                footer.AddComponentParameter(26, "AllowHtml", true);
                footer.AddComponentParameter(27, "Text", AssignInfoText);
                footer.CloseComponent();
                footer.CloseElement();
                footer.OpenElement(28, "div");
                footer.AddAttribute(29, "class", "modal-footer-right");
                footer.OpenElement(30, "button");
                footer.AddAttribute(31, "type", "button");
                footer.AddAttribute(32, "class", "btn btn-primary");
                footer.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitAssignments));
                footer.AddAttribute(34, "disabled", !CanSubmit);
                footer.AddMarkupContent(35, "<i class=\"mdi mdi-table-chair\"></i> ");
                footer.AddContent(36, L["Assign"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(37, component => MBase = (ModalBase<List<AssignItem>>)component);
            builder.CloseComponent();
        }

        private string AssignInfoText =>
            $"<b>{L["Aufsteller_Assign"]}</b><br><br>" +
            $"{L["Aufsteller_AssignInfo"]}<br><br>" +
            $"{L["Aufsteller_AssignMarker"]}";

        /// <summary>
        /// All is true for an empty list, so with zero rows the button is enabled; submitting then
        /// gets zero successes and shows the failure toast.
        /// </summary>
        private bool CanSubmit => !isLoadingTables && items.All(i => !string.IsNullOrEmpty(i.SelectedTableId));

        public async Task<List<AssignItem>> Show(List<TableReservatonSign> aufsteller)
        {
            items = aufsteller.Select(a => new AssignItem
            {
                AufstellerId = a.AufstellerId ?? "",
                CurrentTableName = a.TableName ?? L["Aufsteller_NotAssigned"],
                CurrentTableIdSelretor = a.TableIdSelretor,
                SelectedTableId = "",
                NewTableName = ""
            }).ToList();

            isLoadingTables = true;
            // Renders the spinner before the table load is awaited.
            StateHasChanged();

            try
            {
                // LoadTables catches its own errors, but the finally block still clears the
                // loading flag if an exception escapes, such as one from the toast in its catch
                // block.
                await LoadTables();
            }
            finally
            {
                isLoadingTables = false;
                StateHasChanged();
            }

            return await MBase.Show();
        }

        private async Task LoadTables()
        {
            try
            {
                var api = new RoomsAndTablesApi();
                var roomsResult = await api.GetRoomsAndTablesAsync();
                var aufstellerList = await AppUtils.GetAufstellerAsync(false);
                // Tables already holding a sign, matched by IdSelretor. Table.Id is the option
                // value, but the marker check uses IdSelretor.
                var linkedTableIds = aufstellerList.Where(a => a.TableIdSelretor.HasValue).Select(a => a.TableIdSelretor!.Value).ToHashSet();

                // Replaced only after both fetches return; if either throws, the options from
                // before stay, which on the first Show is an empty list.
                tableSelectOptions = new List<SelectOption<string>>
                {
                    new() { Value = "", Label = L["PleaseSelect"] }
                };

                if (roomsResult?.Rooms != null)
                {
                    foreach (var room in roomsResult.Rooms)
                    {
                        if (room.Tables != null)
                        {
                            foreach (var table in room.Tables)
                            {
                                // Example: a table with IdSelretor 7, when some sign has
                                // TableIdSelretor 7, gets the label "Terrace | T4  *"; without a
                                // match it reads "Terrace | T4 ". A table with a null IdSelretor
                                // is not marked.
                                var marker = table.IdSelretor.HasValue && linkedTableIds.Contains(table.IdSelretor.Value) ? " *" : "";
                                tableSelectOptions.Add(new SelectOption<string>
                                {
                                    Value = table.Id ?? "",
                                    Label = $"{room.Name} | {table.Name} {marker}"
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _ = ex;
                // The failure only shows a toast; Show still opens the modal afterwards with
                // whatever options are present.
                await AppUtils.ShowToast(L["Error"], L["Aufsteller_TablesLoadFailed"], AppUtils.ToastType.Info);
            }
        }

        private async Task SubmitAssignments()
        {
            // Repeats the button's condition, so no row is posted without a chosen table.
            if (!CanSubmit) return;

            var api = new AufstellerApi();
            int successCount = 0;

            // Requests run one at a time in row order, and a failing row does not stop the rest.
            foreach (var item in items)
            {
                try
                {
                    var request = new ReqAssignTableReservatonSign(item.AufstellerId, item.SelectedTableId);
                    await AppUtils.ApiCall(async () => await api.AssignTableReservationSignAsync(request));

                    var selectedOption = tableSelectOptions.FirstOrDefault(t => t.Value == item.SelectedTableId);
                    // Falls back to the raw table id if no option matches; since CanSubmit
                    // requires a non-empty id, a successful row always ends with a non-empty
                    // NewTableName.
                    item.NewTableName = selectedOption?.Label ?? item.SelectedTableId;

                    successCount++;
                }
                catch (Exception)
                {
                    // Individual assignment failure - continue with others
                }
            }

            if (successCount > 0)
            {
                // Rows whose request failed keep the empty NewTableName set in Show and are left
                // out. Example: three rows where the second fails give a result with the first and
                // third.
                MBase.SetResult(items.Where(i => !string.IsNullOrEmpty(i.NewTableName)).ToList());
            }
            else
            {
                // With no success no result is set, and the user sees the failure toast instead.
                await AppUtils.ShowToast(L["Error"], L["Aufsteller_AssignFailed"], AppUtils.ToastType.Info);
            }
        }

        public class AssignItem
        {
            public string AufstellerId { get; set; } = "";
            public string CurrentTableName { get; set; } = "";
            public int? CurrentTableIdSelretor { get; set; }
            public string SelectedTableId { get; set; } = "";
            public string NewTableName { get; set; } = "";
        }
    }
}
