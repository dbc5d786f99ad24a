/*
 * Shows the admin notification templates as a searchable, name-sorted table with create, edit and
 * delete actions. Templates are fetched through AdminApi during initialization into a list, and
 * the render reads that list through a filtered view driven by the search box. Creating and
 * editing both go through one modal, which is rendered into the 'modal-root' section and held by a
 * captured reference; whenever the modal reports a change, the list is fetched again. Deleting
 * first looks up flags linked to the template, asks for confirmation, unlinks those flags one by
 * one, and only then deletes the template and reloads.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

#pragma warning disable IL2087

namespace ValreFen.Components.Controls.Admin;

public class AdmNotificationTemplates : ComponentBase
{
    /// <summary>
    /// Added as an empty attribute on every element and inside the literal markup strings so the
    /// scoped stylesheet's selectors match; changing it here but not in those strings would leave
    /// some elements unstyled.
    /// </summary>
    private const string CssScope = "b-igw39psr3w";

    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    /// <summary>
    /// Constructed per component instance rather than injected; every template and flag request in
    /// this class goes through it.
    /// </summary>
    private readonly AdminApi api = new();

    /// <summary>
    /// Replaced as a whole by each LoadTemplates call and never edited in place; it starts empty so
    /// FilteredTemplates never enumerates null.
    /// </summary>
    private List<ResAdminNotificationTemplate> Templates = new();
    private string searchFilter = "";
    /// <summary>
    /// Assigned in OnInitialized, which Blazor runs before OnInitializedAsync and before the first
    /// render, so the null! placeholder is never read.
    /// </summary>
    private LoadMonitor IsLoading = null!;

    /// <summary>
    /// Set by the reference capture inside the section content during rendering; the create and
    /// edit handlers only run from clicks after a render, by which point it is assigned.
    /// </summary>
    private AdmEditNotificationTemplateModal editModal = null!;

    /// <summary>
    /// Recomputed on every access, so one render filters and sorts twice, once for Any and once for
    /// the loop. A blank or whitespace filter keeps every template; otherwise a case-insensitive
    /// substring match is required, e.g. 'wel' matches 'Welcome', and templates with a null name
    /// are dropped.
    /// </summary>
    private IEnumerable<ResAdminNotificationTemplate> FilteredTemplates =>
        Templates
            .Where(t => string.IsNullOrWhiteSpace(searchFilter)
                     || (t.TemplateName?.Contains(searchFilter, StringComparison.OrdinalIgnoreCase) ?? false))
            .OrderBy(t => t.TemplateName);

    /// <summary>
    /// Sequence numbers must stay literal constants per call site so the diff can match output
    /// across renders. Each row in the loop reuses 34 to 60, and 47 to 51 belong to the section
    /// block below, which is why the second cell jumps from 46 to 52.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-toolbar");
        builder.AddAttribute(2, CssScope);
        builder.OpenComponent<TxSearchInput>(3);
        builder.AddComponentParameter(4, "Placeholder", L["Search"]);
        builder.AddComponentParameter(5, "ShowIcon", true);
        builder.AddComponentParameter(6, "ShowClearButton", true);
        builder.AddComponentParameter(7, "Value", searchFilter);
        // An EventCallback bound to this component re-renders it after the handler runs, so each
        // change of the search value re-filters the table without an explicit StateHasChanged.
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchFilter = value));
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n    ");
        builder.OpenComponent<TxAddButton>(10);
        builder.AddComponentParameter(11, "Text", L["Templates_New"]);
        builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create(this, OpenCreateModal));
        builder.CloseComponent();
        builder.CloseElement();

        // The loading state takes priority over the empty state, so the empty message only appears
        // after a load has finished.
        if (IsLoading)
        {
            builder.AddMarkupContent(13, "<div class=\"page-loading\" b-igw39psr3w><span class=\"spinner\" b-igw39psr3w></span></div>");
        }
        else if (!FilteredTemplates.Any())
        {
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "page-empty");
            builder.AddAttribute(16, CssScope);
            builder.AddMarkupContent(17, "<i class=\"mdi mdi-email-outline\" b-igw39psr3w></i>\n        ");
            builder.OpenElement(18, "p");
            builder.AddAttribute(19, CssScope);
            builder.AddContent(20, L["Templates_Empty"]);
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
            builder.OpenElement(27, "th");
            builder.AddAttribute(28, CssScope);
            builder.AddContent(29, L["Name"]);
            builder.CloseElement();
            builder.AddMarkupContent(30, "\n                <th b-igw39psr3w></th>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n        ");
            builder.OpenElement(32, "tbody");
            builder.AddAttribute(33, CssScope);
            foreach (var t in FilteredTemplates)
            {
                // A null Active value counts as inactive, which selects the outlined close icon
                // and the muted colour below.
                var active = t.Active.GetValueOrDefault();
                builder.OpenElement(34, "tr");
                // The whole row opens the edit dialog; the delete button in the icon cell stops
                // its click from reaching the row.
                builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenEditModal(t)));
                builder.AddAttribute(36, CssScope);
                builder.OpenElement(37, "td");
                builder.AddAttribute(38, CssScope);
                builder.OpenElement(39, "i");
                builder.AddAttribute(40, "class", "mdi " + (active ? "mdi-check-circle" : "mdi-close-circle-outline"));
                builder.AddAttribute(41, "style", "margin-right:8px; color: " + (active ? "var(--success)" : "var(--muted-color)"));
                builder.AddAttribute(42, CssScope);
                builder.CloseElement();
                builder.AddMarkupContent(43, "\n                        ");
                builder.AddContent(44, t.TemplateName);
                builder.CloseElement();
                builder.AddMarkupContent(45, "\n                    ");
                builder.OpenElement(46, "td");
                builder.AddAttribute(52, "class", "td-icons");
                builder.AddAttribute(53, CssScope);
                builder.OpenElement(54, "button");
                builder.AddAttribute(55, "class", "btn btn-icon btn-sm btn-delete-subtle");
                builder.AddAttribute(56, "title", L["Delete"]);
                builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteTemplate(t)));
                // Without this, the click would also bubble up to the row and open the edit dialog
                // for the template being deleted.
                builder.AddEventStopPropagationAttribute(58, "onclick", true);
                builder.AddMarkupContent(59, "<i class=\"mdi mdi-delete-outline\" b-igw39psr3w></i>");
                builder.CloseElement();
                builder.AddMarkupContent(60, "<i class=\"mdi mdi-chevron-right\" b-igw39psr3w></i>");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        // Placed after the if/else so the dialog exists in the loading, empty and table states
        // alike, and its reference capture keeps editModal set whichever branch rendered.
        builder.OpenComponent<SectionContent>(47);
        builder.AddComponentParameter(48, "SectionName", "modal-root");
        builder.AddAttribute(49, "ChildContent", (RenderFragment)(modalBuilder =>
        {
            modalBuilder.OpenComponent<AdmEditNotificationTemplateModal>(50);
            modalBuilder.AddComponentReferenceCapture(51, value => editModal = (AdmEditNotificationTemplateModal)value);
            modalBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        // The monitor receives this component's StateHasChanged and must exist before
        // LoadTemplates calls Begin from OnInitializedAsync.
        IsLoading = new LoadMonitor(StateHasChanged);
    }

    protected override async Task OnInitializedAsync()
    {
        await LoadTemplates();
    }

    private async Task LoadTemplates()
    {
        // The disposable returned by Begin is held until the method returns, so it spans both the
        // request and the assignment of Templates.
        using var _ = IsLoading.Begin();
        // There are two fallbacks: the inner one covers a null response from the API and the outer
        // one a null from ApiCall, so Templates is never null afterwards.
        var list = await AppUtils.ApiCall(async () => await api.GetAdminNotificationTemplatesAsync() ?? new List<ResAdminNotificationTemplate>());
        Templates = list ?? new List<ResAdminNotificationTemplate>();
    }

    private async Task OpenCreateModal()
    {
        // Passing null asks the dialog for a new template; the list reloads only when ShowAsync
        // returns true, so a cancelled dialog triggers no request.
        if (await editModal.ShowAsync(null))
            await LoadTemplates();
    }

    private async Task OpenEditModal(ResAdminNotificationTemplate t)
    {
        if (await editModal.ShowAsync(t))
            await LoadTemplates();
    }

    private async Task DeleteTemplate(ResAdminNotificationTemplate t)
    {
        // A template without an Id is ignored, with no dialog or message.
        if (t.Id == null) return;
        var id = t.Id.Value;

        // Chequear si hay flags vinculados a esta plantilla
        var allFlags = await AppUtils.ApiCall(async () => await api.GetAdminFlagsAsync()) ?? new List<ResAdminFlag>();
        // All flags are fetched and matched locally by LinkedTemplateId, so the confirmation text
        // can name them before anything changes.
        var linkedFlags = allFlags
            .Where(f => f.LinkedTemplateId == id)
            .ToList();

        // Example: flags labelled 'Urgent' and one with no label and Id 7 give 'Urgent, Flag #7',
        // so the message ends with "'Welcome' (Urgent, Flag #7)".
        string? flagNames = linkedFlags.Any() ? string.Join(", ", linkedFlags.Select(f => f.Label ?? $"Flag #{f.Id}")) : null;
        string confirmTitle = linkedFlags.Any() ? L["Templates_DeleteLinked"] : L["Templates_Delete"];
        string confirmMsg = linkedFlags.Any()
            ? L["Templates_Delete"] + $": '{t.TemplateName}' ({flagNames})"
            : L["Templates_Delete"] + $": '{t.TemplateName}'?";

        var yesNo = await AppUtils.TxDialogInternal.ShowYesNo(confirmTitle, confirmMsg,
                          linkedFlags.Any() ? L["Templates_UnlinkAndDelete"] : L["Delete"],
                          L["Cancel"],
                          "btn btn-danger");
        // Any answer other than YES returns before any request changes data.
        if (yesNo != TxDialog.Option.YES) return;

        try
        {
            // Si hay flags vinculados, desvincularlos primero
            if (linkedFlags.Any())
            {
                foreach (var f in linkedFlags)
                {
                    // Rebuilds the request from the flag's current label, colour, active state,
                    // order and send name, passing null in the last position to drop the template
                    // link.
                    var req = new ReqAdminFlag(f.Label, f.Color, f.Active, f.Order, f.SendFlagName, null);        // sin plantilla
                    var flagResult = await AppUtils.ApiCall(async () => await api.UpdateAdminFlagAsync(req, f.Id!.Value));
                    // Stops at the first failed unlink: flags already unlinked stay unlinked, and
                    // the template is neither deleted nor reloaded.
                    if (flagResult?.Success != true)
                    {
                        await AppUtils.ShowToast(L["Error"], flagResult?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
                        return;
                    }
                }
            }

            // Reached either with no linked flags or after every linked flag was unlinked
            // successfully.
            var result = await AppUtils.ApiCall(async () => await api.DeleteAdminNotificationTemplateAsync(id));
            if (result?.Success == true)
            {
                await AppUtils.ShowToast(L["Deleted"], L["Templates_Deleted"], AppUtils.ToastType.Info);
                await LoadTemplates();
            }
            else
            {
                await AppUtils.ShowToast(L["Error"], result?.ErrorMessage ?? L["Unknown_Error"], AppUtils.ToastType.Info);
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the unlink or delete requests end up here as a toast with the
            // exception message; the list is not reloaded on this path.
            await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
        }
    }
}
