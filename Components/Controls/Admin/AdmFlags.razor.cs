/*
 * Renders the admin flag list as a searchable table whose rows can be dragged to change their
 * order, with an edit modal placed in a shared "modal-root" section. Flags and notification
 * templates are loaded once at initialisation into FlagList and TemplateList. Every displayed row
 * comes from ReorderFlagList, which filters by nameFilter and sorts by Order. Saving from the
 * modal, or a reorder accepted by the server, replaces FlagList with the flag list returned in the
 * reply. TemplateList supplies the template names shown in the table and is also handed to the
 * modal.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmFlags : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute on each element built in code; the literal markup strings
        /// repeat the same token, so both must change together.
        /// </summary>
        private const string CssScope = "b-gcdl9rmp9w";

        [Inject]
        private LocalizationService L { get; set; } = null!;

        [Inject]
        private AppUtils AppUtils { get; set; } = null!;

        /// <summary>
        /// Created directly rather than injected, so each component instance gets its own API
        /// client.
        /// </summary>
        private AdminApi AdminApi = new();

        private List<ResAdminFlag> FlagList = new();
        private List<ResAdminNotificationTemplate> TemplateList = new();

        private string nameFilter = "";

        /// <summary>
        /// Set in OnInitialized with StateHasChanged as its callback; it is tested as a bool in
        /// BuildRenderTree and used as a disposable scope in LoadFlags.
        /// </summary>
        private ValreFen.Utils.LoadMonitor IsLoading = null!;

        /// <summary>
        /// Filled by the reference capture inside the modal-root section content and only usable
        /// after that content has rendered.
        /// </summary>
        private AdmEditFlagModal flagModal = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The integer arguments are the render-tree sequence numbers the diffing uses; each
            // call site keeps its own fixed number, so they must not be computed or reused when
            // the markup is edited.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-toolbar");
            builder.AddAttribute(2, CssScope);
            builder.OpenComponent<TxSearchInput>(3);
            builder.AddComponentParameter(4, "ShowIcon", true);
            builder.AddComponentParameter(5, "Placeholder", L["Flags_Search"]);
            builder.AddComponentParameter(6, "ShowClearButton", true);
            builder.AddComponentParameter(7, "Value", nameFilter);
            // Writing nameFilter is enough to filter, because the EventCallback re-renders this
            // component and ReorderFlagList is recomputed on each read.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => nameFilter = value));
            builder.CloseComponent();
            builder.OpenComponent<TxAddButton>(10);
            builder.AddComponentParameter(11, "Text", L["Flags_Add"]);
            builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create(this, () => ShowFlagModal(null)));
            builder.CloseComponent();
            builder.CloseElement();

            // While loading, the spinner replaces the table; the empty message also appears when a
            // search filters out every flag, not only when there are none.
            if (IsLoading)
            {
                builder.AddMarkupContent(13, "<div class=\"page-loading\" b-gcdl9rmp9w><span class=\"spinner\" b-gcdl9rmp9w></span></div>");
            }
            else if (!ReorderFlagList.Any())
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "page-empty");
                builder.AddAttribute(16, CssScope);
                builder.AddMarkupContent(17, "<i class=\"mdi mdi-flag-outline\" b-gcdl9rmp9w></i>");
                builder.OpenElement(18, "p");
                builder.AddAttribute(19, CssScope);
                builder.AddContent(20, L["Flags_Empty"]);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(21, "table");
                builder.AddAttribute(22, CssScope);
                builder.OpenElement(23, "thead");
                builder.AddAttribute(24, CssScope);
                builder.OpenElement(25, "tr");
                builder.AddAttribute(26, CssScope);
                builder.AddMarkupContent(27, "<th class=\"col-drag\" b-gcdl9rmp9w></th>");
                builder.OpenElement(28, "th");
                builder.AddAttribute(29, CssScope);
                builder.AddContent(30, L["Name"]);
                builder.CloseElement();
                builder.OpenElement(32, "th");
                builder.AddAttribute(33, "class", "hide-mobile");
                builder.AddAttribute(34, CssScope);
                builder.AddContent(35, L["Template"]);
                builder.CloseElement();
                builder.AddMarkupContent(36, "<th b-gcdl9rmp9w></th>");
                builder.CloseElement();
                builder.CloseElement();

                // SortableList reports moves as indices into the Items list passed here, which is
                // the filtered and sorted view, not FlagList itself.
                builder.OpenComponent<SortableList<ResAdminFlag>>(38);
                builder.AddComponentParameter(39, "Items", ReorderFlagList);
                builder.AddComponentParameter(40, "OnUpdate", EventCallback.Factory.Create<(int oldIndex, int newIndex)>(this, HandleReorder));
                builder.AddComponentParameter(41, "Handle", ".drag-handle");
                builder.AddComponentParameter(42, "SortableItemTemplate", (RenderFragment<ResAdminFlag>)(flag => rowBuilder =>
                {
                    rowBuilder.OpenElement(43, "tr");
                    rowBuilder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowFlagModal(flag)));
                    rowBuilder.AddAttribute(45, CssScope);
                    // Keying rows by flag id lets the diff move the existing row elements after a
                    // reorder instead of rewriting their contents.
                    rowBuilder.SetKey(flag.Id);

                    rowBuilder.OpenElement(46, "td");
                    rowBuilder.AddAttribute(47, "class", "handle-cell");
                    rowBuilder.AddAttribute(48, CssScope);
                    rowBuilder.OpenElement(49, "button");
                    rowBuilder.AddAttribute(50, "type", "button");
                    rowBuilder.AddAttribute(51, "class", "drag-handle btn btn-nobg btn-ghost");
                    rowBuilder.AddAttribute(52, "title", L["DragDrop_Title"]);
                    rowBuilder.AddAttribute(53, "aria-label", L["DragDrop_Row"]);
                    rowBuilder.AddAttribute(54, CssScope);
                    rowBuilder.AddMarkupContent(55, "<i class=\"fa fa-grip-vertical\" b-gcdl9rmp9w></i>");
                    rowBuilder.CloseElement();
                    rowBuilder.CloseElement();

                    rowBuilder.OpenElement(57, "td");
                    rowBuilder.AddAttribute(58, CssScope);
                    rowBuilder.OpenElement(59, "i");
                    // A null Active counts as inactive, giving the off icon and a struck-through
                    // label.
                    rowBuilder.AddAttribute(60, "class", "mdi " + (flag.Active.GetValueOrDefault() ? "mdi-flag" : "mdi-flag-off-outline"));
                    rowBuilder.AddAttribute(61, "style", "color:" + flag.Color + "; margin-right:8px;");
                    rowBuilder.AddAttribute(62, CssScope);
                    rowBuilder.CloseElement();
                    rowBuilder.AddMarkupContent(63, " ");
                    rowBuilder.OpenElement(64, "span");
                    rowBuilder.AddAttribute(65, "style", flag.Active.GetValueOrDefault() ? "" : "text-decoration: line-through;");
                    rowBuilder.AddAttribute(66, CssScope);
                    rowBuilder.AddContent(67, flag.Label);
                    rowBuilder.CloseElement();
                    rowBuilder.CloseElement();

                    rowBuilder.OpenElement(69, "td");
                    rowBuilder.AddAttribute(70, "class", "hide-mobile");
                    rowBuilder.AddAttribute(71, CssScope);
                    rowBuilder.AddContent(72, GetFlagOptionText(flag));
                    rowBuilder.CloseElement();

                    rowBuilder.AddMarkupContent(74, "<td class=\"td-icons\" b-gcdl9rmp9w><i class=\"mdi mdi-chevron-right\" b-gcdl9rmp9w></i></td>");
                    rowBuilder.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // The modal is rendered into the "modal-root" section declared elsewhere, so it sits
            // outside this table's markup while its parameters still come from this component.
            builder.OpenComponent<SectionContent>(75);
            builder.AddComponentParameter(76, "SectionName", "modal-root");
            builder.AddComponentParameter(77, "ChildContent", (RenderFragment)(modalBuilder =>
            {
                modalBuilder.OpenComponent<AdmEditFlagModal>(78);
                modalBuilder.AddComponentParameter(79, "Templates", TemplateList);
                modalBuilder.AddComponentParameter(80, "OnChanged", EventCallback.Factory.Create<ResAdminFlagChange>(this, OnFlagChanged));
                modalBuilder.AddComponentReferenceCapture(81, value => flagModal = (AdmEditFlagModal)value);
                modalBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            // OnInitialized runs before OnInitializedAsync, so the monitor exists before LoadFlags
            // opens its scope and before the first render reads it.
            IsLoading = new ValreFen.Utils.LoadMonitor(StateHasChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadFlags();
        }

        private async Task LoadFlags()
        {
            // Both requests run inside one loading scope, so the table appears only after flags
            // and templates have both arrived.
            using (IsLoading.Begin())
            {
                // 1. Carica i flag
                var result = await AppUtils.ApiCall(async () =>
                {
                    return await AdminApi.GetAdminFlagsAsync();
                });
                // A null result from the wrapped call becomes an empty list, which renders the
                // empty-state message.
                FlagList = result ?? new List<ResAdminFlag>();

                // 2. Carica i template per leggere LinkedTemplateId e associare il nome
                var templates = await AppUtils.ApiCall(async () =>
                {
                    return await AdminApi.GetAdminNotificationTemplatesAsync();
                });
                TemplateList = templates ?? new List<ResAdminNotificationTemplate>();
            }
        }

        private async Task OnFlagChanged(ResAdminFlagChange change)
        {
            // Only a successful change that carries a flag list replaces FlagList; any other reply
            // leaves the current list as it is.
            if (change != null && change.Success.GetValueOrDefault() && change.Flags != null)
            {
                FlagList = change.Flags;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Flags without an Order sort after all ordered ones via int.MaxValue; with a non-blank
        /// filter, flags with a null Label are dropped, and matching ignores case.
        /// </summary>
        private List<ResAdminFlag> ReorderFlagList
        {
            get
            {
                return (FlagList ?? new List<ResAdminFlag>())
                    .Where(f => string.IsNullOrWhiteSpace(nameFilter) || (f.Label?.Contains(nameFilter, StringComparison.OrdinalIgnoreCase) ?? false))
                    .OrderBy(f => f.Order ?? int.MaxValue)
                    .ToList();
            }
        }

        /// <summary>
        /// Example with flags A, B, C, D holding Order 0 to 3 and no filter: a drag from index 3 to
        /// 1 gives A, D, B, C locally. ReorderFlagList is read again before D changes, so it is
        /// still A, B, C, D and the target is B. D then receives Order 1, equal to B's index.
        /// </summary>
        private async Task HandleReorder((int oldIndex, int newIndex) args)
        {
            // Reading the property yields a fresh list, so the remove and insert below do not
            // alter FlagList's order.
            var list = ReorderFlagList;
            var moved = list[args.oldIndex];
            list.RemoveAt(args.oldIndex);
            list.Insert(args.newIndex, moved);
            // Only the moved flag gets its new Order, set to the position in the full ordered list
            // of the flag it displaced in the view; the other flags keep their stored Order, and
            // the server reply in FlagList is what replaces the local list afterwards.
            var target = ReorderFlagList[args.newIndex];
            moved.Order = (FlagList ?? new List<ResAdminFlag>()).OrderBy(f => f.Order ?? int.MaxValue).ToList().IndexOf(target);
            StateHasChanged();

            // The request repeats all of the moved flag's fields, with only Order changed.
            var req = new ReqAdminFlag(
                moved.Label,
                moved.Color,
                moved.Active,
                moved.Order,
                moved.SendFlagName,
                moved.LinkedTemplateId
            );

            var result = await AppUtils.ApiCall(async () =>
            {
                // Assumes the flag being moved already has an Id; only saved flags come back from
                // the server with one.
                return await AdminApi.UpdateAdminFlagAsync(req, moved.Id!.Value);
            });

            if (result?.Success == true && result.Flags != null)
                FlagList = result.Flags;
            else
                await AppUtils.ShowToast(L["Error_Moving"], result?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
        }

        private async Task ShowFlagModal(ResAdminFlag? flag)
        {
            // Waits until the modal is closed; a null flag opens it for adding a new flag, as the
            // toolbar's add button does.
            var result = await flagModal.Show(flag);
            if (result != null && result.Success.GetValueOrDefault() && result.Flags != null)
            {
                FlagList = result.Flags;
            }
        }

        /// <summary>
        /// Examples: SendFlagName false or null gives an empty cell; true with LinkedTemplateId 0
        /// or null gives the flag-name text; true with an id missing from TemplateList gives the
        /// unknown-template text.
        /// </summary>
        private string GetFlagOptionText(ResAdminFlag flag)
        {
            if (flag.SendFlagName != true)
                return "";

            // Se è attivo il nome ma non c'è template associato (valore 0 o null)
            if (!flag.LinkedTemplateId.HasValue || flag.LinkedTemplateId <= 0)
                return L["Flags_FlagName"];

            // Cerca il template corrispondente per Id
            var template = TemplateList.FirstOrDefault(t => t.Id == flag.LinkedTemplateId);
            // TemplateList is loaded after FlagList, so a lookup made before that call finishes
            // finds no template.
            return template?.TemplateName ?? L["Flags_UnknownTemplate"];
        }
    }
}
