/*
 * A Blazor modal for creating, editing, deleting and test-printing a print profile, which is a
 * chosen and ordered subset of the caller's Columns dictionary. ShowAsync loads the profile from
 * the admin API when given an id. It merges the saved entries with Columns into ColumnItems and
 * opens the modal. The body renders ColumnItems as draggable checkbox rows, and HandleReorder
 * keeps their Order values in step with list position. SaveAsync and TestPrintAsync both read the
 * enabled rows of ColumnItems, so every edit lives there until saved. MBase is captured during
 * rendering, so the component must render once before ShowAsync, Cancel or the save and delete
 * paths run.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Model;
using static ValreFen.Components.Modals.TxDialog;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditPrintProfileModal : ComponentBase
{
    /// <summary>
    /// Available print columns key = PrintColumnId, value = column name.
    /// Must be provided by the caller.
    /// </summary>
    [Parameter]
    public Dictionary<int, string> Columns { get; set; } = new();

    /// <summary>
    /// Raised after a successful create or update, with the profile the API returned, once the
    /// modal result has already been set.
    /// </summary>
    [Parameter] public EventCallback<ResAdminListPrintProfile> OnSaved { get; set; }
    /// <summary>
    /// Raised after a successful delete, with the id of the profile that was removed.
    /// </summary>
    [Parameter] public EventCallback<int> OnDeleted { get; set; }

    [Inject] private LocalizationService L { get; set; }
    [Inject] private AppUtils AppUtils { get; set; }
    [Inject] private IJSRuntime JS { get; set; }

    // -----------------------------------------------------------------
    // private state
    // -----------------------------------------------------------------
    private ModalBase<ResAdminListPrintProfile> MBase;
    /// <summary>
    /// A placeholder with every value null until ShowAsync replaces it; ModalTitle and the name
    /// input read from it.
    /// </summary>
    private ResAdminListPrintProfile Model = new(null, null, null, null);
    private readonly ObveVik.Api.AdminApi adminApi = new();

    /// <summary>Null = new profile, set = edit profile with this id</summary>
    private int? EditingId = null;

    /// <summary>
    /// Example: editing a profile named "Kitchen" gives the localized edit caption followed by ":
    /// Kitchen", while a new profile shows only the new-profile caption.
    /// </summary>
    private string ModalTitle
        => EditingId.HasValue
            ? $"{L["PrintProfiles_EditProfile"]}: {Model.ProfileName}"
            : L["PrintProfiles_NewProfile"];

    // Column ordering state (drag-and-drop)
    private List<ColumnItem> ColumnItems = new();
    // Row data for the test print
    private List<Dictionary<int, object>> TestRows = new();
    // Ordered view of selected columns used only during test print
    private List<ColumnItem> TestColumns = new();
    /// <summary>
    /// Switches the body between the editor and the print area; only TestPrintAsync sets it to
    /// true, and it resets it afterwards.
    /// </summary>
    private bool IsTestPrinting = false;

    /// <summary>
    /// On screen the print area is always hidden. When printing, every other element is made
    /// invisible, and the print area is pinned to the top-left with a 15px margin, with bordered
    /// table cells.
    /// </summary>
    private const string PrintStyles = @"<style>@media screen {
        .print-area {
            display: none !important;
        }
    }

 
    @media print {
        /* 1) Browser‑Header/Footers und Seitenränder resetten */
        html, body {
            margin: 0 !important;
            padding: 0 !important;
            height: auto !important;
        }

        @page {
            margin: 0;
        }
        /* 2) Unsichtbar machen, nur .print-area sichtbar */
        body * {
            visibility: hidden !important;
        }

        .print-area,
        .print-area * {
            visibility: visible !important;
        }
        /* 3) .print-area full‑bleed ganz oben festpinnen */
        .print-area {
            position: fixed !important;
            top: 0 !important;
            left: 0 !important;
            width: calc(100% - 30px) !important;
            margin: 15px !important;
            padding: 0px !important;
        }
            /* 4) Tisch‑Styling */
            .print-area table {
                border-collapse: collapse !important;
                width: 100% !important;
            }

            .print-area th,
            .print-area td {
                border: 1px solid #333 !important;
                padding: 4px !important;
                text-align: left !important;
            }
    }
</style>";

    // -----------------------------------------------------------------
    // Layout
    // -----------------------------------------------------------------
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The style block is emitted on every render ahead of the modal, so the print rules are
        // present whenever window.print runs.
        builder.AddMarkupContent(0, PrintStyles);
        builder.OpenComponent<ModalBase<ResAdminListPrintProfile>>(1);
        builder.AddAttribute(2, "Class", "modal--md");
        builder.AddAttribute(3, "Header", (RenderFragment)(header => header.AddContent(4, ModalTitle)));
        builder.AddAttribute(5, "Body", (RenderFragment)BuildBody);
        builder.AddAttribute(75, "Footer", (RenderFragment)BuildFooter);
        // MBase stays null until this capture runs on the first render, which is why ShowAsync
        // cannot open the modal before then.
        builder.AddComponentReferenceCapture(100, reference => MBase = (ModalBase<ResAdminListPrintProfile>)reference);
        builder.CloseComponent();
    }

    private void BuildBody(RenderTreeBuilder builder)
    {
        // Editor (hidden while test printing)
        builder.OpenElement(6, "div");
        // Blazor writes the boolean hidden attribute when the value is true and omits it when
        // false, so the editor disappears during a test print.
        builder.AddAttribute(7, "hidden", IsTestPrinting);

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "block c4");
        builder.OpenComponent<TxInput<string>>(10);
        builder.AddAttribute(11, "Label", L["PrintProfiles_ProfileName"]);
        builder.AddAttribute(12, "Class", "s2");
        builder.AddAttribute(13, "Value", Model.ProfileName);
        // Typing writes straight into Model.ProfileName, which both the modal title and the save
        // request read.
        builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Model.ProfileName = value; }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(16, "table");
        builder.AddAttribute(17, "class", "table-wrapper s4");
        builder.OpenElement(18, "thead");
        builder.OpenElement(19, "tr");
        builder.AddMarkupContent(20, "<th class=\"col-order\"></th>");
        builder.OpenElement(21, "th");
        builder.AddContent(22, L["Active"]);
        builder.CloseElement();
        builder.OpenElement(24, "th");
        builder.AddAttribute(25, "style", "width:100%");
        builder.AddContent(26, L["Name"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<SortableList<ColumnItem>>(28);
        builder.AddAttribute(29, "Items", ColumnItems);
        // SortableList reports (oldIndex, newIndex) after a drop; HandleReorder applies the move
        // to ColumnItems.
        builder.AddAttribute(30, "OnUpdate", EventCallback.Factory.Create<(int, int)>(this, HandleReorder));
        builder.AddAttribute(31, "Handle", ".drag-handle");
        builder.AddAttribute(32, "SortableItemTemplate", (RenderFragment<ColumnItem>)(item => row =>
        {
            row.OpenElement(33, "tr");
            // Keying rows by ColumnId lets the diff move existing row elements after a reorder
            // instead of rebinding them by position.
            row.SetKey(item.ColumnId);

            row.OpenElement(34, "td");
            row.AddAttribute(35, "class", "handle-cell");
            row.OpenElement(36, "button");
            row.AddAttribute(37, "class", "drag-handle btn btn-nobg btn-ghost");
            row.AddAttribute(38, "style", "border-width:0");
            row.AddAttribute(39, "title", L["DragDrop_Title"]);
            row.AddMarkupContent(40, "<i class=\"fa fa-grip-vertical\"></i>");
            row.CloseElement();
            row.CloseElement();

            row.OpenElement(42, "td");
            row.OpenComponent<TxCheckbox>(43);
            row.AddAttribute(44, "Label", "");
            // A null Enabled is shown as unchecked.
            row.AddAttribute(45, "Value", (bool?)item.Enabled.GetValueOrDefault());
            // The checkbox mutates the shared ColumnItem in place; a null value counts as
            // disabled, because SaveAsync and TestPrintAsync keep only Enabled == true.
            row.AddAttribute(46, "ValueChanged", EventCallback.Factory.Create<bool?>(this, v => { item.Enabled = v; }));
            row.AddAttribute(47, "Class", "s2");
            row.CloseComponent();
            row.CloseElement();

            row.OpenElement(49, "td");
            // Disabled columns have their name rendered muted.
            row.AddAttribute(50, "class", item.Enabled.GetValueOrDefault() ? "" : "text-muted");
            row.AddContent(51, item.ColumnName);
            row.CloseElement();

            row.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Print area (only visible while test printing)
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "print-area");
        // Hidden in the DOM unless test printing, on top of the screen media rule that hides it
        // anyway.
        builder.AddAttribute(55, "hidden", !IsTestPrinting);

        builder.OpenElement(56, "div");
        builder.AddAttribute(57, "class", "hflex");
        builder.AddAttribute(58, "style", "display:flex; justify-content: space-between; flex-wrap:nowrap");
        builder.OpenElement(59, "div");
        // Null-conditional access renders an empty cell when no app or gastronomy is selected.
        builder.AddContent(60, App.Current?.SelectedGastronomy?.Name);
        builder.CloseElement();
        builder.OpenElement(62, "div");
        // The localized format string receives the current local time as its first argument.
        builder.AddContent(63, string.Format(L["PrintProfiles_PrintedAt"], DateTime.Now));
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(65, "table");
        builder.OpenElement(66, "thead");
        builder.OpenElement(67, "tr");
        foreach (var col in TestColumns)
        {
            builder.OpenElement(68, "th");
            builder.AddContent(69, col.ColumnName);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(71, "tbody");
        foreach (var testRow in TestRows)
        {
            builder.OpenElement(72, "tr");
            // Only columns with an id are rendered, matching the keys TestPrintAsync puts into
            // each row dictionary, so the indexer finds every key.
            foreach (var col in TestColumns.Where(c => c.ColumnId.HasValue))
            {
                builder.OpenElement(73, "td");
                builder.AddContent(74, testRow[col.ColumnId.Value]);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(76, "div");
        builder.AddAttribute(77, "class", "modal-footer-left");
        builder.OpenElement(78, "button");
        builder.AddAttribute(79, "class", "btn btn-secondary");
        builder.AddAttribute(80, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TestPrintAsync));
        builder.AddMarkupContent(81, "<i class=\"fa fa-print\"></i> ");
        builder.AddContent(82, L["PrintProfiles_TestPrint"]);
        builder.CloseElement();
        // Delete is offered only when editing, since a new profile has no id to delete.
        if (EditingId.HasValue)
        {
            builder.OpenElement(83, "button");
            builder.AddAttribute(84, "class", "btn btn-danger");
            builder.AddAttribute(85, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAsync));
            builder.AddMarkupContent(86, "<i class=\"mdi mdi-delete-outline\"></i> ");
            builder.AddContent(87, L["Delete"]);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(89, "div");
        builder.AddAttribute(90, "class", "modal-footer-right");
        builder.OpenElement(91, "button");
        builder.AddAttribute(92, "class", "btn");
        builder.AddAttribute(93, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddContent(94, L["Cancel"]);
        builder.CloseElement();
        builder.OpenElement(96, "button");
        builder.AddAttribute(97, "class", "btn btn-primary");
        builder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAsync));
        builder.AddContent(99, L["Save"]);
        builder.CloseElement();
        builder.CloseElement();
    }

    // -----------------------------------------------------------------
    // Public entry point – call this to open the modal
    // id == null  →  new profile
    // id != null  →  edit existing profile
    // -----------------------------------------------------------------
    public async Task ShowAsync(int? id)
    {
        // Resetting the test-print flag ensures the modal always reopens showing the editor.
        EditingId = id;
        IsTestPrinting = false;

        if (id.HasValue)
        {
            // The full profile list is fetched and searched locally; no single-profile lookup is
            // used here.
            List<ResAdminListPrintProfile> profiles = await AppUtils.ApiCall(async () =>
                await adminApi.GetAdminListPrintProfilesAsync());

            // First throws InvalidOperationException when no profile has this id.
            var profile = profiles.First(p => p.Id == id.Value);

            // ToList gives Model its own Columns list instead of the fetched profile's collection.
            Model = new ResAdminListPrintProfile(
                profile.Id,
                profile.ProfileName,
                profile.Order,
                profile.Columns.ToList()  // MUST clone!
            );
        }
        else
        {
            // An empty list rather than null, so the Any and FirstOrDefault lookups that build
            // ColumnItems have something to search.
            Model = new ResAdminListPrintProfile(null, null, null, new List<ResAdminListPrintEntry>());
        }

        // Build ColumnItems from the available dictionary, reflecting existing selection + order
        ColumnItems = Columns
            .Select(kv => new ColumnItem
            {
                ColumnId = kv.Key,
                ColumnName = kv.Value,
                Enabled = Model.Columns.Any(e => e.PrintColumnId == kv.Key),
                Order = Model.Columns
                    .FirstOrDefault(e => e.PrintColumnId == kv.Key)?.Order ?? int.MaxValue
            })
            // Already selected columns come first (sorted by their saved order),
            // then the rest in their original order
            .OrderBy(ci => ci.Order)
            .ToList();

        // At this point ColumnItems lists saved columns first, by their saved Order. Unsaved ones
        // get int.MaxValue, and because OrderBy is stable they keep the dictionary's enumeration
        // order. Example: with Columns keys 1, 3 and 7 and saved entries {7: 0, 3: 1}, the rows
        // come out as 7, 3, 1, and only 1 is unchecked.
        await MBase.Show();
    }

    // Called by SortableList when a drag finishes
    private Task HandleReorder((int oldIndex, int newIndex) args)
    {
        // Example: with rows A, B, C, D, moving from 0 to 2 removes A to give B, C, D, then
        // inserts it at 2 to give B, C, A, D. Orders are then rewritten as 0 to 3 so that they
        // match positions.
        var item = ColumnItems[args.oldIndex];
        ColumnItems.RemoveAt(args.oldIndex);
        ColumnItems.Insert(args.newIndex, item);
        // Renumber Order after reorder
        for (int i = 0; i < ColumnItems.Count; i++)
            ColumnItems[i].Order = i;
        // The work is synchronous; a completed task satisfies the EventCallback signature.
        return Task.CompletedTask;
    }

    private void Cancel()
    {
        // Closing with a null result signals that nothing changed; neither callback is raised.
        MBase.SetResult(null);
    }

    /// <summary>Save or update the profile</summary>
    private async Task SaveAsync()
    {
        // Build the Columns list from the enabled columns, in the current display order
        Model.Columns = ColumnItems
            .Where(ci => ci.Enabled == true)
            .Select(ci => new ResAdminListPrintEntry(ci.ColumnId, ci.Order))
            .ToList();

        // Model.Columns now holds only the checked rows, each paired with its row's current Order
        // value.
        var req = new ReqAdminListPrintProfile(
            Model.ProfileName,
            Model.Order,
            Model.Columns
        );

        ResAdminListPrintProfileChange change;

        // An existing profile is updated by its id passed as a string; otherwise a new one is
        // created.
        if (EditingId.HasValue)
        {
            change = await AppUtils.ApiCall(async () =>
                await adminApi.UpdateAdminListPrintProfileAsync(req, EditingId.Value.ToString()));
        }
        else
        {
            change = await AppUtils.ApiCall(async () =>
                await adminApi.CreateAdminListPrintProfileAsync(req));
        }

        // Success must be exactly true and a profile must come back. The modal closes with that
        // profile before OnSaved runs, while on failure it stays open and only a toast is shown.
        if (change.Success == true && change.PrintProfile != null)
        {
            await AppUtils.ShowToast(L["Success"], L["PrintProfiles_Saved"], AppUtils.ToastType.Info);
            MBase.SetResult(change.PrintProfile);
            await OnSaved.InvokeAsync(change.PrintProfile);
        }
        else
        {
            // The server's message is shown when present, else a localized fallback.
            await AppUtils.ShowToast(L["Error"],
                change.ErrorMessage ?? L["Unknown_Error"],
                AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// Delete the current profile.
    /// Only available when editing an existing profile (EditingId is set).
    /// Shows a confirmation dialog before calling the API.
    /// </summary>
    private async Task DeleteAsync()
    {
        if (!EditingId.HasValue)
            return;  // Should not happen because we show the button only when editing, but just in case

        // The profile name is HTML-encoded before it is placed in the confirmation text, so markup
        // in a name is shown as text.
        TxDialog.Option answer = await AppUtils.TxDialogInternal.ShowYesNo(
            L["PrintProfiles_Delete"],
            $"{L["PrintProfiles_DeleteConfirm"]} ({System.Net.WebUtility.HtmlEncode(Model.ProfileName)})",
            L["Delete"],
            L["Cancel"],
            "btn-danger");

        // Any answer other than YES, including dismissing the dialog, leaves the profile
        // untouched.
        if (answer != Option.YES) return;

        Res deleteRes = await AppUtils.ApiCall(async () =>
            await adminApi.DeleteAdminListPrintProfileAsync(EditingId.Value));

        // A null response is treated as failure, as is any Success value other than true.
        if (deleteRes != null && deleteRes.Success == true)
        {
            // The modal closes with a null result, then OnDeleted receives the id that was
            // deleted.
            MBase.SetResult(null);
            await OnDeleted.InvokeAsync(EditingId.Value);
        }
        else
        {
            await AppUtils.ShowToast(L["Error"],
                deleteRes?.ErrorMessage ?? L["Deleting_Failed"],
                AppUtils.ToastType.Info);
        }
    }

    // -----------------------------------------------------------------
    // Test print
    // -----------------------------------------------------------------
    private async Task TestPrintAsync()
    {
        // Snapshot enabled columns in their sorted order
        TestColumns = ColumnItems
            .Where(ci => ci.Enabled == true)
            .OrderBy(ci => ci.Order)
            .Select(ci => new ColumnItem
            {
                ColumnId = ci.ColumnId,
                ColumnName = ci.ColumnName,
                Enabled = true,
                Order = ci.Order
            })
            .ToList();

        // Generate 5 dummy rows: each cell = "ColumnName i"
        TestRows = Enumerable.Range(1, 5)
            .Select(i => TestColumns
                .Where(col => col.ColumnId.HasValue)
                .ToDictionary(
                    col => col.ColumnId.Value,
                    col => (object)$"{col.ColumnName} {i}"))
            .ToList();

        // Make the print area visible (hidden via CSS when IsTestPrinting = false)
        // then trigger the browser print dialog or pdf download
        IsTestPrinting = true;
        // TestColumns is a copied snapshot of the checked rows sorted by Order. TestRows holds
        // five dictionaries keyed by column id. Example: a column named Price yields "Price 1"
        // through "Price 5". This render swaps the editor out for the filled print area.
        StateHasChanged();
        // The short pause gives the browser time to apply the render before the print dialog
        // captures the page.
        await Task.Delay(50);
        await JS.InvokeVoidAsync("window.print");
        // The editor is restored after the print call returns.
        IsTestPrinting = false;
        StateHasChanged();
    }

    /// <summary>
    /// Mutable row state shared by the sortable list, the checkbox callbacks, saving and test
    /// printing; TestPrintAsync works on copies, so its snapshot is independent of later edits.
    /// </summary>
    public class ColumnItem
    {
        public int? ColumnId;
        public bool? Enabled;
        /// <summary>
        /// Before any drag, unsaved columns carry int.MaxValue here; HandleReorder rewrites it to
        /// the list position.
        /// </summary>
        public int Order;
        public string ColumnName = "";
    }
}
