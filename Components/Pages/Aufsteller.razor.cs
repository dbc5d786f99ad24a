/*
 * Shows the devices returned by AppUtils.GetAufstellerAsync as a sortable, filterable table, with
 * summary counts, a multi-row selection and modals for ordering, repairing and assigning devices.
 * Content goes into named SectionContent regions (top bar, modal root, footer) as well as the page
 * body. Loading fills aufstellerList, and ApplyFilterAndSort then derives filteredList from it
 * using searchTerm, filterBy and sortBy. Every change to those three fields must be followed by
 * ApplyFilterAndSort, because the table renders only filteredList. The selection is a set of
 * device ids that survives filtering and drives the footer actions, which open captured modal
 * references and may reload the list afterwards.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Controls;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Model;

namespace ValreFen.Components.Pages;

[Route("/aufsteller")]
public class Aufsteller : ComponentBase
{
    /// <summary>
    /// Attribute name added to every rendered element so the component's scoped CSS rules match.
    /// The raw markup strings below repeat the same literal, so changing this value means changing
    /// each of those strings as well.
    /// </summary>
    private const string Scope = "b-xstflgd4s6";

    public static bool HasFooter = true;

    [Inject]
    private LocalizationService L { get; set; } = default!;

    [Inject]
    private AppUtils AppUtils { get; set; } = default!;

    /// <summary>
    /// Created in OnInitialized, which Blazor runs before OnInitializedAsync and before the first
    /// render, so it exists before LoadAufsteller calls Begin and before BuildRenderTree tests it
    /// as a bool.
    /// </summary>
    private LoadMonitor IsLoading;
    /// <summary>
    /// These three are filled by the reference captures in the modal section, so they stay null
    /// until that section has rendered once.
    /// </summary>
    private OrderAufstellerModal orderModal;
    private RepairAufstellerModal repairModal;
    private AssignAufstellerModal assignModal;

    /// <summary>
    /// The full device list as last loaded. The stat counts and the empty-state check read this
    /// list, not the filtered one.
    /// </summary>
    private List<TableReservatonSign> aufstellerList = [];
    /// <summary>
    /// Derived view of aufstellerList after search, battery filter and sort. It is rebuilt only by
    /// ApplyFilterAndSort.
    /// </summary>
    private List<TableReservatonSign> filteredList = [];
    private string searchTerm = "";
    /// <summary>
    /// Must match one of the Value strings in SortOptions. An unrecognised value leaves the list in
    /// the order the service returned it.
    /// </summary>
    private string sortBy = "battery";
    private string filterBy = "all";

    /// <summary>
    /// Holds device ids rather than objects, so a selection survives a reload for any device whose
    /// id is unchanged. Devices with a null id are all stored under the empty string and share one
    /// entry.
    /// </summary>
    private HashSet<string> selectedAufsteller = [];

    private string AufstellerInfoText => L["Auf_InfoText"];

    /// <summary>
    /// Rebuilt on each read, so labels follow the current localization. The Value strings are the
    /// keys that ApplyFilterAndSort compares against.
    /// </summary>
    private List<SelectOption<string>> SortOptions => 
    [
        new SelectOption<string> { Value = "battery", Label = L["Auf_SortBatteryAsc"] },
        new SelectOption<string> { Value = "battery_desc", Label = L["Auf_SortBatteryDesc"] },
        new SelectOption<string> { Value = "signal", Label = L["Auf_SortSignalAsc"] },
        new SelectOption<string> { Value = "signal_desc", Label = L["Auf_SortSignalDesc"] },
        new SelectOption<string> { Value = "name", Label = L["Auf_SortName"] },
        new SelectOption<string> { Value = "id", Label = L["Auf_SortId"] }
    ];

    /// <summary>
    /// Values "critical", "low" and "ok" map to the battery thresholds in ApplyFilterAndSort. "all"
    /// has no branch there, so it applies no filter.
    /// </summary>
    private List<SelectOption<string>> FilterOptions =>
    [
        new SelectOption<string> { Value = "all", Label = L["All"] },
        new SelectOption<string> { Value = "critical", Label = L["Auf_FilterCritical"] },
        new SelectOption<string> { Value = "low", Label = L["Auf_FilterLow"] },
        new SelectOption<string> { Value = "ok", Label = L["Auf_FilterOk"] }
    ];

    /// <summary>
    /// Sequence numbers must stay constant for each source position so Blazor's diff can match
    /// frames between renders. Rows in the foreach reuse the same numbers on each pass and, without
    /// keys, are matched by position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Header: title and loading indicator
        builder.OpenComponent<SectionContent>(0);
        // SectionContent renders its child content wherever a SectionOutlet with the same name is
        // placed, so these headers appear in the layout's top bar rather than inside the page
        // container.
        builder.AddComponentParameter(1, "SectionName", "top-bar-left");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenElement(3, "div");
            header.AddAttribute(4, "class", "header-group");
            header.AddAttribute(5, Scope);
            header.OpenElement(6, "h1");
            header.AddAttribute(7, Scope);
            header.AddContent(8, L["Auf_Title"]);
            header.CloseElement();
            // Testing the monitor as a bool relies on the LoadMonitor type's own conversion.
            if (IsLoading)
                header.AddMarkupContent(9, "<p class=\"spinner small\" role=\"status\" b-xstflgd4s6></p>");
            header.CloseElement();
        }));
        builder.CloseComponent();

        // Header: order and refresh buttons
        builder.OpenComponent<SectionContent>(10);
        builder.AddComponentParameter(11, "SectionName", "top-bar-right");
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenElement(13, "button");
            header.AddAttribute(14, "class", "header-button");
            // The callback is bound to this component, so Blazor re-renders the page after the
            // handler's task completes.
            header.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowOrderModal));
            header.AddAttribute(16, "title", L["Auf_Order"]);
            header.AddAttribute(17, Scope);
            header.AddMarkupContent(18, "<i class=\"mdi mdi-cart-outline\" b-xstflgd4s6></i>");
            header.CloseElement();

            header.OpenElement(19, "button");
            header.AddAttribute(20, "class", "header-button");
            // Always forces a reload, the same as the initial load.
            header.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => LoadAufsteller(true)));
            header.AddAttribute(22, "title", L["Refresh"]);
            header.AddAttribute(23, Scope);
            header.AddMarkupContent(24, "<i class=\"mdi mdi-refresh\" b-xstflgd4s6></i>");
            header.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "page-container");
        builder.AddAttribute(27, Scope);

        // The page body has three states checked in order: loading, no devices at all, and the
        // device view. A filter that matches nothing still falls into the device view, which shows
        // the no-results text.
        if (IsLoading)
        {
            builder.OpenElement(28, "p");
            builder.AddAttribute(29, Scope);
            builder.AddContent(30, L["Loading"]);
            builder.AddContent(31, "...");
            builder.CloseElement();
        }
        else if (aufstellerList.Count == 0)
        {
            // Empty state
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "empty-state");
            builder.AddAttribute(34, Scope);
            builder.AddMarkupContent(35, "<div class=\"empty-state-icon\" b-xstflgd4s6><i class=\"mdi mdi-signal-cellular-outline\" b-xstflgd4s6></i></div>");

            builder.OpenElement(36, "h2");
            builder.AddAttribute(37, Scope);
            builder.AddContent(38, L["Auf_NoDevices"]);
            builder.CloseElement();

            builder.OpenElement(39, "p");
            builder.AddAttribute(40, Scope);
            builder.AddContent(41, L["Auf_Description"]);
            builder.CloseElement();

            builder.OpenElement(42, "button");
            builder.AddAttribute(43, "class", "btn btn-primary btn-lg");
            builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowOrderModal));
            builder.AddAttribute(45, Scope);
            builder.AddMarkupContent(46, "<i class=\"mdi mdi-cart-outline\" b-xstflgd4s6></i> ");
            builder.AddContent(47, L["Auf_OrderNow"]);
            builder.CloseElement();

            builder.OpenElement(48, "a");
            builder.AddAttribute(49, "href", "https://device-info.example");
            builder.AddAttribute(50, "target", "_blank");
            builder.AddAttribute(51, "class", "info-link");
            builder.AddAttribute(52, Scope);
            builder.AddMarkupContent(53, "<i class=\"mdi mdi-open-in-new\" b-xstflgd4s6></i> ");
            builder.AddContent(54, L["Auf_LearnMore"]);
            builder.CloseElement();

            builder.CloseElement();
        }
        else
        {
            // Stats
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "stats-row");
            builder.AddAttribute(57, Scope);

            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "stat-card");
            builder.AddAttribute(60, Scope);
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "stat-value");
            builder.AddAttribute(63, Scope);
            // Counts come from the unfiltered list, so the cards do not change with search or
            // filter.
            builder.AddContent(64, aufstellerList.Count);
            builder.CloseElement();
            builder.OpenElement(65, "div");
            builder.AddAttribute(66, "class", "stat-label");
            builder.AddAttribute(67, Scope);
            builder.AddContent(68, L["Auf_Total"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "stat-card warning");
            builder.AddAttribute(71, Scope);
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "stat-value");
            builder.AddAttribute(74, Scope);
            // This counts only the 20–49 percent band. The "low" filter option also includes
            // critical devices below 20, so the card and the filtered row count can differ.
            builder.AddContent(75, GetLowBatteryCount());
            builder.CloseElement();
            builder.OpenElement(76, "div");
            builder.AddAttribute(77, "class", "stat-label");
            builder.AddAttribute(78, Scope);
            builder.AddContent(79, L["Auf_Low"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "stat-card danger");
            builder.AddAttribute(82, Scope);
            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "stat-value");
            builder.AddAttribute(85, Scope);
            builder.AddContent(86, GetCriticalBatteryCount());
            builder.CloseElement();
            builder.OpenElement(87, "div");
            builder.AddAttribute(88, "class", "stat-label");
            builder.AddAttribute(89, Scope);
            builder.AddContent(90, L["Auf_Critical"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // Filters
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "filter-row");
            builder.AddAttribute(93, Scope);

            builder.OpenComponent<TxSelect<string>>(94);
            builder.AddComponentParameter(95, "Label", L["Auf_Sort"]);
            builder.AddComponentParameter(96, "Options", (IEnumerable<SelectOption<string>>)SortOptions);
            builder.AddComponentParameter(97, "Value", sortBy);
            // Sort, filter and search each update their field and then rebuild filteredList
            // themselves; the selects do not write the fields directly.
            builder.AddComponentParameter(98, "ValueChanged", EventCallback.Factory.Create<string>(this, OnSortChanged));
            builder.AddComponentParameter(99, "Class", "filter-select");
            builder.CloseComponent();

            builder.OpenComponent<TxSelect<string>>(100);
            builder.AddComponentParameter(101, "Label", L["Filter"]);
            builder.AddComponentParameter(102, "Options", (IEnumerable<SelectOption<string>>)FilterOptions);
            builder.AddComponentParameter(103, "Value", filterBy);
            builder.AddComponentParameter(104, "ValueChanged", EventCallback.Factory.Create<string>(this, OnFilterChanged));
            builder.AddComponentParameter(105, "Class", "filter-select");
            builder.CloseComponent();

            builder.OpenElement(106, "div");
            builder.AddAttribute(107, "style", "align-self:end");
            builder.AddAttribute(108, Scope);
            builder.OpenComponent<TxSearchInput>(109);
            builder.AddComponentParameter(110, "Value", searchTerm);
            // Each value change re-runs the whole filter and sort pipeline with the new term.
            builder.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) =>
            {
                searchTerm = v;
                ApplyFilterAndSort();
            }));
            builder.AddComponentParameter(112, "Placeholder", L["Auf_SearchPlaceholder"]);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            if (filteredList.Count > 0)
            {
                // Device table
                builder.OpenElement(113, "table");
                builder.AddAttribute(114, Scope);

                builder.OpenElement(115, "thead");
                builder.AddAttribute(116, Scope);
                builder.OpenElement(117, "tr");
                builder.AddAttribute(118, Scope);
                builder.OpenElement(119, "th");
                builder.AddAttribute(120, Scope);
                builder.AddContent(121, L["Table"]);
                builder.CloseElement();
                builder.AddMarkupContent(122, "<th class=\"hide-mobile\" b-xstflgd4s6>ID</th>");
                builder.OpenElement(123, "th");
                builder.AddAttribute(124, Scope);
                builder.AddContent(125, L["Auf_Battery"]);
                builder.CloseElement();
                builder.OpenElement(126, "th");
                builder.AddAttribute(127, Scope);
                builder.AddContent(128, L["Auf_Signal"]);
                builder.CloseElement();
                builder.OpenElement(129, "th");
                builder.AddAttribute(130, "class", "hide-tablet");
                builder.AddAttribute(131, Scope);
                builder.AddContent(132, L["Auf_LastSeen"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(133, "tbody");
                builder.AddAttribute(134, Scope);
                foreach (var item in filteredList)
                {
                    // Percent and signal strength are computed per row on each render through
                    // AppUtils. The same helpers drive filtering and sorting, so what is displayed
                    // always agrees with how rows were ordered.
                    var percent = ConvertMvToPercent(item.BatteryLevel);
                    var strength = GetSignalStrength(item.RssiToDevice);
                    var isSelected = selectedAufsteller.Contains(item.AufstellerId ?? "");

                    builder.OpenElement(135, "tr");
                    // A click anywhere on the row toggles its id in the selection. The re-render
                    // after the click applies or removes row-selected.
                    builder.AddAttribute(136, "class", "clickable-row " + (isSelected ? "row-selected" : ""));
                    builder.AddAttribute(137, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleSelection(item)));
                    builder.AddAttribute(138, Scope);

                    builder.OpenElement(139, "td");
                    builder.AddAttribute(140, Scope);
                    builder.AddContent(141, item.TableName);
                    builder.CloseElement();

                    builder.OpenElement(142, "td");
                    builder.AddAttribute(143, "class", "hide-mobile");
                    builder.AddAttribute(144, Scope);
                    builder.AddContent(145, item.AufstellerId);
                    builder.CloseElement();

                    // Battery
                    builder.OpenElement(146, "td");
                    builder.AddAttribute(147, Scope);
                    builder.OpenElement(148, "div");
                    builder.AddAttribute(149, "class", "battery-container");
                    builder.AddAttribute(150, Scope);
                    builder.OpenElement(151, "div");
                    builder.AddAttribute(152, "class", "battery-bar");
                    builder.AddAttribute(153, Scope);
                    builder.OpenElement(154, "div");
                    // Class and fill width come from the same percent. For example, 35 gives class
                    // "warning" and width "35%".
                    builder.AddAttribute(155, "class", "battery-fill " + GetBatteryClass(percent));
                    builder.AddAttribute(156, "style", "width: " + percent + "%");
                    builder.AddAttribute(157, Scope);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(158, "span");
                    builder.AddAttribute(159, "class", "battery-text");
                    builder.AddAttribute(160, Scope);
                    builder.AddContent(161, percent);
                    builder.AddContent(162, "%");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    // Signal
                    builder.OpenElement(163, "td");
                    builder.AddAttribute(164, "class", "cell-signal");
                    // The tooltip shows the raw RSSI in dBm, or the not-reachable text for null or
                    // 0.
                    builder.AddAttribute(165, "title", GetRssiDisplay(item.RssiToDevice));
                    builder.AddAttribute(166, Scope);
                    builder.OpenElement(167, "div");
                    builder.AddAttribute(168, "class", "signal-container");
                    builder.AddAttribute(169, Scope);
                    // Strength 0 shows the offline icon. Otherwise four bars are drawn and the
                    // first `strength` of them get "active", so strength 2 lights bars one and
                    // two.
                    if (strength == 0)
                    {
                        builder.AddMarkupContent(170, "<i class=\"mdi mdi-wifi-off signal-offline\" b-xstflgd4s6></i>");
                    }
                    else
                    {
                        builder.OpenElement(171, "div");
                        builder.AddAttribute(172, "class", "signal-bars");
                        builder.AddAttribute(173, Scope);
                        builder.OpenElement(174, "div");
                        builder.AddAttribute(175, "class", "signal-bar " + (strength >= 1 ? "active" : ""));
                        builder.AddAttribute(176, Scope);
                        builder.CloseElement();
                        builder.OpenElement(177, "div");
                        builder.AddAttribute(178, "class", "signal-bar " + (strength >= 2 ? "active" : ""));
                        builder.AddAttribute(179, Scope);
                        builder.CloseElement();
                        builder.OpenElement(180, "div");
                        builder.AddAttribute(181, "class", "signal-bar " + (strength >= 3 ? "active" : ""));
                        builder.AddAttribute(182, Scope);
                        builder.CloseElement();
                        builder.OpenElement(183, "div");
                        builder.AddAttribute(184, "class", "signal-bar " + (strength >= 4 ? "active" : ""));
                        builder.AddAttribute(185, Scope);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(186, "td");
                    builder.AddAttribute(187, "class", "hide-tablet");
                    builder.AddAttribute(188, Scope);
                    // Relative time text from FormatLastSeen. The column is hidden on tablet
                    // widths by the hide-tablet class.
                    builder.AddContent(189, FormatLastSeen(item.LastSeen));
                    builder.CloseElement();

                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(190, "p");
                builder.AddAttribute(191, "style", "color: var(--muted); padding: 20px 0;");
                builder.AddAttribute(192, Scope);
                builder.AddContent(193, L["Auf_NoResults"]);
                builder.CloseElement();
            }
        }

        builder.CloseElement();

        // Modals
        builder.OpenComponent<SectionContent>(194);
        // All three modals are rendered on every pass so their references exist before any button
        // handler calls Show on them.
        builder.AddComponentParameter(195, "SectionName", "modal-root");
        builder.AddAttribute(196, "ChildContent", (RenderFragment)(modals =>
        {
            modals.OpenComponent<OrderAufstellerModal>(197);
            // The capture callback stores the live component instance. The Show methods below call
            // into that instance.
            modals.AddComponentReferenceCapture(198, value => orderModal = (OrderAufstellerModal)value);
            modals.CloseComponent();

            modals.OpenComponent<RepairAufstellerModal>(199);
            modals.AddComponentReferenceCapture(200, value => repairModal = (RepairAufstellerModal)value);
            modals.CloseComponent();

            modals.OpenComponent<AssignAufstellerModal>(201);
            modals.AddComponentReferenceCapture(202, value => assignModal = (AssignAufstellerModal)value);
            modals.CloseComponent();
        }));
        builder.CloseComponent();

        // Footer: info and selection actions
        builder.OpenComponent<SectionContent>(203);
        builder.AddComponentParameter(204, "SectionName", "main-footer");
        builder.AddAttribute(205, "ChildContent", (RenderFragment)(footer =>
        {
            footer.OpenElement(206, "div");
            footer.AddAttribute(207, "class", "aufsteller-footer");
            footer.AddAttribute(208, Scope);

            footer.OpenComponent<TxTooltipButton>(209);
            footer.AddComponentParameter(210, "AllowHtml", true);
            // AllowHtml is set, so the localized info text is rendered as markup.
            footer.AddComponentParameter(211, "Text", AufstellerInfoText);
            footer.CloseComponent();

            // Selection actions appear only while at least one id is selected. The count shows the
            // number of selected ids, including ids currently hidden by the filter.
            if (selectedAufsteller.Count > 0)
            {
                footer.OpenElement(212, "div");
                footer.AddAttribute(213, "style", "justify-self:start");
                footer.AddAttribute(214, Scope);
                footer.OpenElement(215, "span");
                footer.AddAttribute(216, "class", "footer-selection-text");
                footer.AddAttribute(217, Scope);
                footer.AddContent(218, selectedAufsteller.Count);
                footer.AddContent(219, " x");
                footer.CloseElement();
                footer.OpenElement(220, "span");
                footer.AddAttribute(221, "class", "footer-selection-text hide-mobile");
                footer.AddAttribute(222, Scope);
                footer.AddContent(223, L["Auf_Selected"]);
                footer.CloseElement();
                footer.CloseElement();

                footer.OpenElement(224, "div");
                footer.AddAttribute(225, "class", "footer-actions");
                footer.AddAttribute(226, Scope);

                footer.OpenElement(227, "button");
                footer.AddAttribute(228, "class", "btn btn-primary");
                footer.AddAttribute(229, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAssignModalForSelected));
                footer.AddAttribute(230, "title", L["Auf_Assign"]);
                footer.AddAttribute(231, Scope);
                footer.AddMarkupContent(232, "<i class=\"mdi mdi-table-chair\" b-xstflgd4s6></i>");
                footer.OpenElement(233, "span");
                footer.AddAttribute(234, "class", "hide-tablet");
                footer.AddAttribute(235, Scope);
                footer.AddContent(236, L["Auf_Assign"]);
                footer.CloseElement();
                footer.CloseElement();

                footer.OpenElement(237, "button");
                footer.AddAttribute(238, "class", "btn btn-primary");
                footer.AddAttribute(239, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowRepairModalForSelected));
                footer.AddAttribute(240, "title", L["Auf_Repair"]);
                footer.AddAttribute(241, Scope);
                footer.AddMarkupContent(242, "<i class=\"mdi mdi-wrench\" b-xstflgd4s6></i>");
                footer.OpenElement(243, "span");
                footer.AddAttribute(244, "class", "hide-tablet");
                footer.AddAttribute(245, Scope);
                footer.AddContent(246, L["Auf_Repair"]);
                footer.CloseElement();
                footer.CloseElement();

                footer.OpenElement(247, "button");
                footer.AddAttribute(248, "class", "btn btn-primary");
                footer.AddAttribute(249, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearSelection));
                footer.AddAttribute(250, "title", L["Auf_ClearSelection"]);
                footer.AddAttribute(251, Scope);
                footer.AddMarkupContent(252, "<i class=\"mdi mdi-close\" b-xstflgd4s6></i>");
                footer.CloseElement();

                footer.CloseElement();
            }

            footer.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs synchronously before OnInitializedAsync. Passing StateHasChanged lets the monitor
    /// trigger renders as loading begins and ends.
    /// </summary>
    protected override void OnInitialized()
    {
        IsLoading = new LoadMonitor(StateHasChanged);
    }

    protected override async Task OnInitializedAsync()
    {
        // The first load always bypasses any cached data.
        await LoadAufsteller(forceReload: true);
    }

    /// <summary>
    /// The using scope keeps the loading flag set for the whole fetch and ends it even when the
    /// fetch throws. On failure a toast shows the exception message and both lists are emptied,
    /// which makes the page show the empty state.
    /// </summary>
    private async Task LoadAufsteller(bool forceReload = true)
    {
        using (IsLoading.Begin())
        {
            try
            {
                aufstellerList = await AppUtils.GetAufstellerAsync(forceReload);
                ApplyFilterAndSort();
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], string.Format(L["Auf_LoadError"], ex.Message), AppUtils.ToastType.Info);
                aufstellerList = [];
                filteredList = [];
            }
        }
    }

    /// <summary>
    /// Runs three stages in order: search, then battery filter, then sort. Sorting last means it
    /// works on the already reduced sequence, and the lazy query is only materialised at the final
    /// ToList.
    /// </summary>
    private void ApplyFilterAndSort()
    {
        var result = aufstellerList.AsEnumerable();

        // Apply search
        if (!string.IsNullOrWhiteSpace(searchTerm))
        {
            // Both the term and the fields are lower-cased, so matching is case-insensitive
            // substring matching. A null name or id simply fails that side of the OR.
            var term = searchTerm.ToLower();
            result = result.Where(a =>
                (a.TableName?.ToLower().Contains(term) ?? false) ||
                (a.AufstellerId?.ToLower().Contains(term) ?? false));
        }

        // Apply battery filter
        if (filterBy == "critical")
            result = result.Where(a => ConvertMvToPercent(a.BatteryLevel) < 20);
        else if (filterBy == "low")
            result = result.Where(a => ConvertMvToPercent(a.BatteryLevel) < 50);
        else if (filterBy == "ok")
            result = result.Where(a => ConvertMvToPercent(a.BatteryLevel) >= 50);

        // Apply sorting
        if (sortBy == "battery")
            result = result.OrderBy(a => ConvertMvToPercent(a.BatteryLevel));
        else if (sortBy == "battery_desc")
            result = result.OrderByDescending(a => ConvertMvToPercent(a.BatteryLevel));
        else if (sortBy == "signal")
            result = result.OrderBy(a => GetSignalStrength(a.RssiToDevice));
        else if (sortBy == "signal_desc")
            result = result.OrderByDescending(a => GetSignalStrength(a.RssiToDevice));
        else if (sortBy == "name")
            result = result.OrderBy(a => a.TableName);
        else if (sortBy == "id")
            result = result.OrderBy(a => a.AufstellerId);

        filteredList = result.ToList();
    }

    /// <summary>
    /// A null from the select falls back to the default battery sort.
    /// </summary>
    private void OnSortChanged(string value)
    {
        sortBy = value ?? "battery";
        ApplyFilterAndSort();
    }

    /// <summary>
    /// A null falls back to "all", which disables battery filtering.
    /// </summary>
    private void OnFilterChanged(string value)
    {
        filterBy = value ?? "all";
        ApplyFilterAndSort();
    }

    // Stat helpers
    private int GetLowBatteryCount() => aufstellerList.Count(a => { var p = ConvertMvToPercent(a.BatteryLevel); return p >= 20 && p < 50; });
    /// <summary>
    /// Uses the same below-20 threshold as the "critical" filter, so this card equals the critical
    /// filter's row count when no search term is set.
    /// </summary>
    private int GetCriticalBatteryCount() => aufstellerList.Count(a => ConvertMvToPercent(a.BatteryLevel) < 20);

    // Battery conversion helpers
    private int ConvertMvToPercent(int? mV) => AppUtils.GetAufstellerBatteryPercent(mV);

    /// <summary>
    /// Same cut points as the filters: 50 and above is "good", 20 to 49 is "warning", below 20 is
    /// "critical". A percent of exactly 20 maps to "warning".
    /// </summary>
    private string GetBatteryClass(int percent)
    {
        if (percent >= 50) return "good";
        if (percent >= 20) return "warning";
        return "critical";
    }

    // Signal helpers
    private int GetSignalStrength(int? rssi) => AppUtils.GetAufstellerSignalStrength(rssi);

    /// <summary>
    /// Both null and 0 count as unreachable. Any other value is printed as is, so -67 becomes "-67
    /// dBm".
    /// </summary>
    private string GetRssiDisplay(int? rssi)
    {
        if (!rssi.HasValue || rssi.Value == 0) return L["Auf_NotReachable"];
        return $"{rssi.Value} dBm";
    }

    // Time formatting
    private string FormatLastSeen(string? lastSeen)
    {
        // Null or empty gives the localized unknown text. A string that does not parse is returned
        // unchanged.
        if (string.IsNullOrEmpty(lastSeen)) return L["Unknown"];

        // Parsing uses the current culture, and the result is compared with local DateTime.Now.
        if (DateTime.TryParse(lastSeen, out var dt))
        {
            var now = DateTime.Now;
            var diff = now - dt;

            // Buckets are checked from smallest to largest, and each count is truncated. For
            // example, 90 minutes ago gives TotalMinutes 90, which fails the first two checks,
            // then TotalHours 1.5 is below 24, so it shows hours-ago with 1. A timestamp in the
            // future has a negative diff and shows just-now.
            if (diff.TotalMinutes < 1) return L["Auf_JustNow"];
            if (diff.TotalMinutes < 60) return string.Format(L["Auf_MinutesAgo"], (int)diff.TotalMinutes);
            if (diff.TotalHours < 24) return string.Format(L["Auf_HoursAgo"], (int)diff.TotalHours);
            if (diff.TotalDays < 7) return string.Format(L["Auf_DaysAgo"], (int)diff.TotalDays);

            // Seven days or more falls back to an absolute day.month.year hours:minutes stamp.
            return dt.ToString("dd.MM.yyyy HH:mm");
        }

        return lastSeen;
    }

    /// <summary>
    /// Tells the modal whether any devices exist, and the result's IsReorder picks the wording. A
    /// null result shows no toast; otherwise the toast is filled with order type, quantity and
    /// material.
    /// </summary>
    private async Task ShowOrderModal()
    {
        var hasDevices = aufstellerList.Count > 0;
        var result = await orderModal.Show(hasDevices);
        if (result != null)
        {
            // Show confirmation after order request is processed
            var orderType = result.IsReorder ? L["Auf_Reorder"] : L["Auf_FirstOrder"];
            await AppUtils.ShowToast(L["Auf_RequestSent"], string.Format(L["Auf_OrderConfirmation"], orderType, result.Quantity, result.Material), AppUtils.ToastType.Info);
        }
    }

    /// <summary>
    /// Adds the id if absent and removes it if present. The EventCallback re-render shows the
    /// change, so no StateHasChanged call is needed here.
    /// </summary>
    private void ToggleSelection(TableReservatonSign item)
    {
        var id = item.AufstellerId ?? "";
        if (selectedAufsteller.Contains(id)) selectedAufsteller.Remove(id);
        else selectedAufsteller.Add(id);
    }

    private void ClearSelection() => selectedAufsteller.Clear();

    /// <summary>
    /// Builds the list from filteredList, so selected devices that the current search or filter
    /// hides are not passed to the modals.
    /// </summary>
    private List<TableReservatonSign> GetSelectedItems()
        => filteredList.Where(a => selectedAufsteller.Contains(a.AufstellerId ?? "")).ToList();

    /// <summary>
    /// Does nothing with an empty selection. A non-null result shows a toast with its count and
    /// clears the selection, but the list is not reloaded.
    /// </summary>
    private async Task ShowRepairModalForSelected()
    {
        if (selectedAufsteller.Count == 0) return;

        var result = await repairModal.Show(GetSelectedItems());
        if (result != null)
        {
            await AppUtils.ShowToast(L["Auf_RepairRequestSent"], string.Format(L["Auf_RepairConfirmation"], result.Count), AppUtils.ToastType.Info);
            ClearSelection();
        }
    }

    /// <summary>
    /// Only a non-empty result counts as a saved assignment. In that case the selection is cleared
    /// and the list is reloaded with forceReload so the table shows the new assignments.
    /// </summary>
    private async Task ShowAssignModalForSelected()
    {
        if (selectedAufsteller.Count == 0) return;

        var result = await assignModal.Show(GetSelectedItems());
        if (result != null && result.Count > 0)
        {
            await AppUtils.ShowToast(L["Auf_AssignmentSaved"], string.Format(L["Auf_AssignmentConfirmation"], result.Count), AppUtils.ToastType.Info);
            ClearSelection();
            await LoadAufsteller(forceReload: true);
        }
    }
}
