/*
 * Builds the whole editor modal with RenderTreeBuilder calls: BuildRenderTree hands a header, the
 * body (RenderEditorBody) and the footer (RenderFooter) to a ModalBase<bool>. The body and footer
 * read state flags to decide what to draw: copy mode and its step, TabsMode, _deleteMode,
 * _sortMode, ShowBlockSelector, ShowSummary and EditingBlock. Every input's change handler writes
 * straight into the current ResFunctionBlock or one of its items and then calls MarkChanged. Small
 * helpers wrap their output in regions, so they number their frames from 0 and can be reused at
 * any sequence. The summary tab and the copy preview both use RenderBlockSummary, so a block reads
 * the same in each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Controls;
using ValreFen.Components.Functions;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public partial class FunctionBlockEditorModal
    {
        /// <summary>
        /// Renders one ModalBase&lt;bool&gt; with a fixed large-size class and id. The header, body
        /// and footer are passed as RenderFragment parameters, so the modal calls back into this
        /// component's methods whenever it renders those slots.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<bool>>(0);
            builder.AddComponentParameter(1, "Class", "modal--lg");
            builder.AddComponentParameter(2, "id", "function-block-editor");
            // AddComponentParameter takes the value as object, and a method group has no type of
            // its own, so the explicit delegate casts here and on the fragment parameters are
            // needed for the code to compile. They also fix the delegate type the modal receives.
            builder.AddComponentParameter(3, "OnBeforeCancel", (Func<Task<bool>>)HandleBeforeCancel);
            builder.AddComponentParameter(4, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(5, "<i class=\"mdi mdi-clipboard-text-outline\"></i> ");
                // The block's own label is used only when a single block is being edited outside
                // tabs mode. In tabs mode, or when no block is being edited, the generic
                // "Function" title is shown, because the tab menu already shows which block is
                // open.
                header.AddContent(6, EditingBlock != null && !TabsMode ? FunctionConfig.GetBlockLabel(EditingBlock.Type, L) : L["Function"]);
            }));
            builder.AddComponentParameter(7, "Body", (RenderFragment)RenderEditorBody);
            builder.AddComponentParameter(8, "Footer", (RenderFragment)RenderFooter);
            // The capture sets _modal when the component instance is attached, which happens
            // during rendering. The field is therefore still null until the first render has
            // happened.
            builder.AddComponentReferenceCapture(9, value => _modal = (ModalBase<bool>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Left: going back or deleting, as the current mode allows. Right: the copy step's cancel
        /// and apply, or the summary's print and e-mail, then close.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            // In copy step 1 neither branch matches, so the left cell stays empty. With the
            // block-type selector open, no delete button appears either.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-footer-left");
            if (_copyMode && _copyStep == 2)
                AddFooterButton(builder, 2, "btn btn-secondary", "mdi-arrow-left", L["Back"], CopyStepBack);
            else if (!_copyMode && !ShowBlockSelector)
            {
                // The else-if order means at most one delete button is shown. Tabs mode deletes
                // the open block. Single-block mode offers deletion only when a parent bound
                // OnDelete. The summary offers deleting all blocks only when there is at least
                // one.
                if (TabsMode && !ShowSummary && EditingBlock != null)
                    AddFooterButton(builder, 3, "btn btn-danger", "mdi-delete-outline", L["Delete"], DeleteCurrentBlock);
                else if (!TabsMode && !ShowSummary && EditingBlock != null && OnDelete.HasDelegate)
                    AddFooterButton(builder, 4, "btn btn-danger", "mdi-delete-outline", L["Delete"], DeleteBlock);
                else if (ShowSummary && AllBlocks?.Count > 0)
                    AddFooterButton(builder, 5, "btn btn-danger", "mdi-delete-outline", L["Delete"], DeleteAllBlocks);
            }
            builder.CloseElement();

            // The right cell has two layouts: in copy mode, Cancel plus an optional Apply;
            // otherwise, optional Print and Email followed by Close.
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "modal-footer-right");
            if (_copyMode)
            {
                AddFooterButton(builder, 8, "btn btn-secondary", "mdi-close", L["Cancel"], CancelCopyMode);
                // Apply appears only in step 2 and only once at least one block type has been
                // ticked, so ConfirmCopy is never reachable with an empty selection.
                if (_copyStep == 2 && _copySelectedTypes.Any())
                    AddFooterButton(builder, 9, "btn btn-primary", "mdi-check", L["Apply"], ConfirmCopy);
            }
            else
            {
                // Print and Email need both the summary view and a bound parent callback. Email
                // additionally needs CanSendEmail.
                if (ShowSummary && OnPrint.HasDelegate)
                    AddFooterButton(builder, 10, "btn btn-secondary", "mdi-printer", L["Print"], PrintSummary);
                if (ShowSummary && CanSendEmail && OnSendEmail.HasDelegate)
                    AddFooterButton(builder, 11, "btn btn-secondary", "mdi-email-outline", L["Email"], SendEmail);
                // Close is drawn in every non-copy state, so the modal can always be left outside
                // copy mode.
                AddFooterButton(builder, 12, "btn btn-primary", "mdi-check", L["Close"], Close);
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Draws one footer button with an icon and label and wires its click to onClick. Creating
        /// the callback with this component as receiver means Blazor re-renders the component after
        /// the handler's task completes.
        /// </summary>
        private void AddFooterButton(RenderTreeBuilder builder, int sequence, string cssClass, string icon, string label, Func<Task> onClick)
        {
            // The region restarts numbering, so the inner frames can always use 0–5. The caller's
            // distinct sequence, for example 3 for tab delete and 12 for Close, keeps the buttons
            // apart when the set of visible buttons changes between renders.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", cssClass);
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddMarkupContent(4, "<i class=\"mdi " + icon + "\"></i> ");
            builder.AddContent(5, label);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps a synchronous handler into a Func&lt;Task&gt; that runs the action and returns
        /// Task.CompletedTask. This lets both kinds of handler share one drawing path.
        /// </summary>
        private void AddFooterButton(RenderTreeBuilder builder, int sequence, string cssClass, string icon, string label, Action onClick)
            => AddFooterButton(builder, sequence, cssClass, icon, label, () => { onClick(); return Task.CompletedTask; });

        /// <summary>
        /// Two independent if-chains run in order. The first picks what goes on top: copy search in
        /// step 1, the copy block list in step 2, or else the tab menu in tabs mode with blocks
        /// loaded. The second picks the main area: type selector, summary, or block editor. Both
        /// can therefore appear together, for example the tab menu above the editor.
        /// </summary>
        private void RenderEditorBody(RenderTreeBuilder builder)
        {
            if (_copyMode && _copyStep == 1)
            {
                RenderCopySearch(builder);
            }
            else if (_copyMode && _copyStep == 2)
            {
                RenderCopyBlockSelector(builder);
            }
            else if (TabsMode && AllBlocks != null)
            {
                RenderTabMenu(builder);
            }

            // Block type selector
            if (ShowBlockSelector)
            {
                RenderBlockTypeSelector(builder);
            }
            else if (ShowSummary && AllBlocks != null)
            {
                RenderSummary(builder);
            }
            else if (EditingBlock != null)
            {
                RenderBlockEditor(builder);
            }
        }

        /// <summary>
        /// Shows the search box and then one of three states. While _copySearching is set, a
        /// spinner is shown. An empty result list after a search shows a "no results" line.
        /// Otherwise each reservation is drawn as a clickable row. When _copySearchResults is null,
        /// meaning no search has been made yet, only the box is shown.
        /// </summary>
        private void RenderCopySearch(RenderTreeBuilder builder)
        {
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "copy-search-container");
            builder.OpenComponent<TxSearchInput>(102);
            builder.AddComponentParameter(103, "Placeholder", L["Function_CopySearch"]);
            builder.AddComponentParameter(104, "AutoFocus", true);
            builder.AddComponentParameter(105, "OnInputChanged", EventCallback.Factory.Create<string>(this, OnCopySearchInputChanged));
            builder.AddComponentParameter(106, "OnSearch", EventCallback.Factory.Create(this, ExecuteCopySearch));
            builder.AddComponentParameter(107, "Value", _copySearchQuery);
            // ValueChanged writes the typed text back into _copySearchQuery, so the Value passed
            // on the next render matches the box. Without it, a re-render would reset the input to
            // the old query.
            builder.AddComponentParameter(108, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _copySearchQuery = value));
            builder.CloseComponent();

            // The spinner replaces the result list entirely, so results from an earlier search are
            // hidden while a new search runs.
            if (_copySearching)
            {
                builder.AddMarkupContent(109, "<div class=\"page-loading\"><div class=\"spinner\"></div></div>");
            }
            else if (_copySearchResults != null && !_copySearchResults.Any())
            {
                builder.OpenElement(110, "div");
                builder.AddAttribute(111, "class", "copy-empty");
                builder.AddContent(112, L["Function_CopyNoResults"]);
                builder.CloseElement();
            }
            else if (_copySearchResults != null)
            {
                builder.OpenElement(113, "div");
                builder.AddAttribute(114, "class", "copy-results-table");
                foreach (var r in _copySearchResults)
                {
                    builder.OpenElement(115, "div");
                    builder.AddAttribute(116, "class", "copy-result-row");
                    // foreach gives each iteration its own r, so every row's click handler selects
                    // its own reservation rather than the last one listed.
                    builder.AddAttribute(117, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectCopyReservation(r)));

                    builder.OpenElement(118, "div");
                    builder.AddAttribute(119, "class", "copy-result-name");
                    // The name is built from two content frames. For last name "X" and first name
                    // "Y" it reads "X, Y". A missing first name leaves only "X", and a missing
                    // Contact leaves the cell empty apart from the optional company span.
                    builder.AddContent(120, r.Contact?.LastName ?? "");
                    builder.AddContent(121, r.Contact?.FirstName != null ? ", " + r.Contact.FirstName : "");
                    if (!string.IsNullOrEmpty(r.Contact?.CompanyName))
                    {
                        builder.OpenElement(122, "span");
                        builder.AddAttribute(123, "class", "copy-result-company");
                        builder.AddContent(124, r.Contact.CompanyName);
                        builder.CloseElement();
                    }
                    builder.CloseElement();

                    builder.OpenElement(125, "div");
                    builder.AddAttribute(126, "class", "copy-result-details");
                    builder.OpenElement(127, "span");
                    builder.AddContent(128, FormatCopyDate(r.Date));
                    builder.CloseElement();
                    // The person count is shown only when positive, so zero or negative counts
                    // leave just the date.
                    if (r.NumPeople > 0)
                    {
                        builder.OpenElement(129, "span");
                        builder.AddContent(130, r.NumPeople);
                        builder.AddContent(131, " ");
                        builder.AddContent(132, L["Persons"]);
                        builder.CloseElement();
                    }
                    builder.CloseElement();

                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Step 2 of copying: a header with the chosen reservation's last name and date, then every
        /// block of that reservation as a toggleable card with its summary. The date goes through
        /// the same FormatCopyDate as the search rows, and a null reservation falls back to empty
        /// text.
        /// </summary>
        private void RenderCopyBlockSelector(RenderTreeBuilder builder)
        {
            builder.OpenElement(200, "div");
            builder.AddAttribute(201, "class", "copy-block-selector");

            builder.OpenElement(202, "div");
            builder.AddAttribute(203, "class", "copy-selected-info");
            builder.AddMarkupContent(204, "<i class=\"mdi mdi-calendar\"></i> ");
            builder.OpenElement(205, "span");
            builder.AddContent(206, _copySelectedReservation?.Contact?.LastName ?? "");
            builder.CloseElement();
            builder.AddMarkupContent(207, " ");
            builder.OpenElement(208, "span");
            builder.AddAttribute(209, "class", "muted");
            builder.AddContent(210, FormatCopyDate(_copySelectedReservation?.Date));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(211, "div");
            builder.AddAttribute(212, "class", "block-selector-title");
            builder.AddContent(213, L["Function_CopySelectBlocks"]);
            builder.CloseElement();

            builder.OpenElement(214, "div");
            builder.AddAttribute(215, "class", "copy-block-list");
            if (_copySourceBlocks != null)
            {
                foreach (var b in _copySourceBlocks)
                {
                    var type = b.Type;
                    // Selection is tracked by block type, not by block. If the source has two
                    // blocks of the same type, both cards show the same tick, and clicking either
                    // toggles that type for both.
                    bool selected = _copySelectedTypes.Contains(type);
                    builder.OpenElement(216, "div");
                    builder.AddAttribute(217, "class", "copy-block-item " + (selected ? "selected" : ""));
                    builder.AddAttribute(218, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleCopyBlockType(type)));

                    builder.OpenElement(219, "div");
                    builder.AddAttribute(220, "class", "summary-block-header");
                    builder.OpenElement(221, "i");
                    builder.AddAttribute(222, "class", "mdi " + (selected ? "mdi-checkbox-marked" : "mdi-checkbox-blank-outline") + " copy-checkbox");
                    builder.CloseElement();
                    builder.AddMarkupContent(223, " ");
                    builder.OpenElement(224, "i");
                    builder.AddAttribute(225, "class", "mdi " + FunctionConfig.GetBlockIcon(type));
                    builder.CloseElement();
                    builder.AddMarkupContent(226, " ");
                    builder.AddContent(227, FunctionConfig.GetBlockLabel(type, L));
                    if (!string.IsNullOrEmpty(b.Title))
                    {
                        builder.OpenElement(228, "span");
                        builder.AddAttribute(229, "class", "block-title");
                        builder.AddContent(230, "— " + b.Title);
                        builder.CloseElement();
                    }
                    builder.CloseElement();

                    builder.OpenElement(231, "div");
                    builder.AddAttribute(232, "class", "summary-block-content");
                    // Reusing RenderBlockSummary makes the preview show exactly the rows the
                    // summary tab would show for that block.
                    RenderBlockSummary(builder, b);
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Draws the read-only lines for one block, chosen by its type string. A type not listed
        /// here draws nothing. Each row gets its own region sequence (1–23) so rows can appear and
        /// disappear without confusing the diff. Rows inside loops reuse one sequence, which is how
        /// repeated content is numbered.
        /// </summary>
        private void RenderBlockSummary(RenderTreeBuilder builder, ResFunctionBlock block)
        {
            switch (block.Type)
            {
                case "info":
                    if (!string.IsNullOrEmpty(block.EventType))
                    {
                        AddSummaryRow(builder, 1, "summary-row", L["Function_Occasion"] + ": " + FunctionConfig.GetEventTypeLabel(block.EventType, L));
                    }
                    var guests = FunctionBlockHelper.GetBlockData(block, "expectedGuests");
                    if (!string.IsNullOrEmpty(guests))
                    {
                        AddSummaryRow(builder, 2, "summary-row", L["Function_Guests"] + ": " + guests);
                    }
                    var description = FunctionBlockHelper.GetBlockData(block, "description");
                    if (!string.IsNullOrEmpty(description))
                    {
                        AddSummaryRow(builder, 3, "summary-row muted", description);
                    }
                    break;
                case "timeline":
                    // Only entries with a time or a text are listed, sorted by the time string as
                    // text, so "09:30" comes before "10:00". A missing time concatenates as empty,
                    // giving " — text". Items being null is treated as an empty list.
                    foreach (var item in (block.Items ?? new List<ResFunctionBlockItem>()).Where(i => i.Value != null || i.Text != null).OrderBy(i => i.Value))
                    {
                        AddSummaryRow(builder, 4, "summary-row", item.Value + " — " + item.Text);
                    }
                    break;
                case "menu":
                    AddPricedSummaryRows(builder, 5, block, key => FunctionConfig.GetMenuCourseLabel(key, L), L["Function_SubtotalMenu"]);
                    break;
                case "drinks":
                    AddPricedSummaryRows(builder, 6, block, key => FunctionConfig.GetDrinkCategoryLabel(key, L), L["Function_SubtotalDrinks"]);
                    break;
                case "equipment":
                    // Only items with text are listed. IsChecked must be exactly true for ✓; false
                    // and null both show ○. A quantity "3" appends " (×3)", and an empty quantity
                    // appends nothing.
                    foreach (var item in (block.Items ?? new List<ResFunctionBlockItem>()).Where(i => i.Text != null))
                    {
                        var checkIcon = item.IsChecked == true ? "✓" : "○";
                        var qty = string.IsNullOrEmpty(item.Value) ? "" : $" (×{item.Value})";
                        AddSummaryRow(builder, 7, "summary-row", checkIcon + " " + item.Text + qty);
                    }
                    break;
                case "setup":
                    var setupStyle = FunctionBlockHelper.GetBlockData(block, "setupStyle");
                    if (!string.IsNullOrEmpty(setupStyle))
                    {
                        AddSummaryRow(builder, 8, "summary-row", L["Function_Setup"] + ": " + FunctionConfig.GetSetupStyleLabel(setupStyle, L));
                    }
                    var tableCount = FunctionBlockHelper.GetBlockData(block, "tableCount");
                    if (!string.IsNullOrEmpty(tableCount))
                    {
                        AddSummaryRow(builder, 9, "summary-row", L["Tables"] + ": " + tableCount);
                    }
                    break;
                case "decoration":
                    var theme = FunctionBlockHelper.GetBlockData(block, "theme");
                    if (!string.IsNullOrEmpty(theme))
                    {
                        AddSummaryRow(builder, 10, "summary-row", L["Function_Theme"] + ": " + theme);
                    }
                    // GetBlockBool's result is compared with true, so a missing flag and false
                    // both hide the flowers line.
                    if (FunctionBlockHelper.GetBlockBool(block, "flowers") == true)
                    {
                        AddSummaryRow(builder, 11, "summary-row", L["Function_Flowers"]);
                    }
                    break;
                case "notes":
                    var notes = FunctionBlockHelper.GetBlockData(block, "notes");
                    if (!string.IsNullOrEmpty(notes))
                    {
                        AddSummaryRow(builder, 12, "summary-row muted", notes);
                    }
                    break;
                case "billing":
                    // TotalAmount is nullable. A null amount compares as not greater than 0, so
                    // the row is skipped, which means the ?. below always has a value. With N2 an
                    // amount of 1234.5 prints as "1,234.50 €" under an en-US culture; the
                    // separators follow the current culture.
                    if (block.TotalAmount > 0)
                    {
                        builder.OpenElement(13, "div");
                        builder.AddAttribute(14, "class", "summary-row price-row");
                        builder.OpenElement(15, "span");
                        builder.AddContent(16, L["Function_TotalAmount"] + ":");
                        builder.CloseElement();
                        builder.AddMarkupContent(17, " ");
                        builder.OpenElement(18, "span");
                        builder.AddAttribute(19, "class", "price");
                        builder.AddContent(20, block.TotalAmount?.ToString("N2") + " €");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // Deposit is shown as the raw stored text, while the payment method key is
                    // turned into a localized label first.
                    var deposit = FunctionBlockHelper.GetBlockData(block, "deposit");
                    if (!string.IsNullOrEmpty(deposit))
                    {
                        AddSummaryRow(builder, 21, "summary-row", L["Function_Deposit"] + ": " + deposit);
                    }
                    var paymentMethod = FunctionBlockHelper.GetBlockData(block, "paymentMethod");
                    if (!string.IsNullOrEmpty(paymentMethod))
                    {
                        AddSummaryRow(builder, 22, "summary-row", L["Function_Payment"] + ": " + FunctionConfig.GetPaymentMethodLabel(paymentMethod, L));
                    }
                    if (block.IsPaid == true)
                    {
                        AddSummaryRow(builder, 23, "summary-row paid", "✓ " + L["Function_Paid"]);
                    }
                    break;
            }
        }

        /// <summary>
        /// Emits one div with the given class and plain text. The region lets every caller pass its
        /// own sequence while the inner frames stay numbered 0–2.
        /// </summary>
        private static void AddSummaryRow(RenderTreeBuilder builder, int sequence, string cssClass, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddContent(2, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Lists priced items for menu and drinks. Each row shows the label for the item's key, its
        /// text, an optional quantity, and a row price when the unit price is positive. A subtotal
        /// line follows the rows. Items without text are skipped.
        /// </summary>
        private void AddPricedSummaryRows(RenderTreeBuilder builder, int sequence, ResFunctionBlock block, Func<string, string> getLabel, string subtotalLabel)
        {
            builder.OpenRegion(sequence);
            foreach (var item in (block.Items ?? new List<ResFunctionBlockItem>()).Where(i => i.Text != null))
            {
                var label = getLabel(item.ItemKey);
                var qty = string.IsNullOrEmpty(item.Value) ? "" : $" (×{item.Value})";
                // Row price is the unit price times the quantity parsed as an integer, and falls
                // back to 1 when parsing fails. For example, price 12.5 with "4" gives 50.00; with
                // "" or "2.5" it gives 12.50. A null price counts as 0.
                double rowPrice = (item.ItemPrice ?? 0) * (int.TryParse(item.Value, out int quantity) ? quantity : 1);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "summary-row price-row");
                builder.OpenElement(2, "span");
                builder.AddContent(3, label + ": " + item.Text + qty);
                builder.CloseElement();
                // A null or zero price is not greater than 0, so such rows show no price span even
                // though rowPrice was computed.
                if (item.ItemPrice > 0)
                {
                    builder.OpenElement(4, "span");
                    builder.AddAttribute(5, "class", "price");
                    builder.AddContent(6, rowPrice.ToString("N2") + " €");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            // The subtotal comes from FunctionBlockHelper.GetItemsTotal rather than from the
            // rowPrice values above. It is drawn only when positive.
            double subtotal = FunctionBlockHelper.GetItemsTotal(block);
            if (subtotal > 0)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "summary-subtotal");
                builder.AddContent(9, subtotalLabel + ": " + subtotal.ToString("N2") + " €");
                builder.CloseElement();
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws the tab strip: one tab per block, then an Overview tab outside delete and sort
        /// modes, then an action cell. The same tab button is styled by mode: active, has-content,
        /// marked-delete or marked-sort.
        /// </summary>
        private void RenderTabMenu(RenderTreeBuilder builder)
        {
            builder.OpenElement(300, "ul");
            builder.AddAttribute(301, "class", "tab-menu function-tabs");
            for (int idx = 0; idx < AllBlocks.Count; idx++)
            {
                // A for loop's idx is one variable shared by all iterations, so lambdas capturing
                // it would all see its final value, AllBlocks.Count. The copy gives each tab its
                // own index; for example, the third tab calls HandleTabClick(2).
                var capturedIdx = idx;
                var b = AllBlocks[idx];
                // No block tab is highlighted while the summary is open or while deleting or
                // sorting. In those states the tabs act as checkboxes or radio buttons instead.
                bool isActive = !ShowSummary && !_deleteMode && !_sortMode && _activeTabIndex == capturedIdx;
                bool hasContent = FunctionBlockHelper.HasContent(b);
                // Delete mode can mark many tabs through the _blocksToDelete index set. Sort mode
                // marks at most the one tab at _selectedSortIndex.
                bool isMarkedForDelete = _deleteMode && _blocksToDelete.Contains(capturedIdx);
                bool isMarkedForSort = _sortMode && _selectedSortIndex == capturedIdx;

                builder.OpenElement(302, "li");
                builder.AddAttribute(303, "class", "tab-menu-item");
                builder.OpenElement(304, "button");
                builder.AddAttribute(305, "type", "button");
                builder.AddAttribute(306, "class", "tab-menu-button " + (isActive ? "active" : "") + " " + (hasContent ? "has-content" : "") + " " + (isMarkedForDelete ? "marked-delete" : "") + " " + (isMarkedForSort ? "marked-sort" : ""));
                builder.AddAttribute(307, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleTabClick(capturedIdx)));
                builder.AddAttribute(308, "title", FunctionConfig.GetBlockLabel(b.Type, L));
                string icon;
                // The icon reflects the mode: a checkbox in delete mode, a radio button in sort
                // mode, and the block type's own icon otherwise.
                if (_deleteMode)
                {
                    icon = isMarkedForDelete ? "mdi-checkbox-marked" : "mdi-checkbox-blank-outline";
                }
                else if (_sortMode)
                {
                    icon = isMarkedForSort ? "mdi-radiobox-marked" : "mdi-radiobox-blank";
                }
                else
                {
                    icon = FunctionConfig.GetBlockIcon(b.Type);
                }
                builder.OpenElement(309, "i");
                builder.AddAttribute(310, "class", "mdi " + icon);
                builder.CloseElement();
                builder.OpenElement(311, "span");
                builder.AddAttribute(312, "class", "tab-label");
                builder.AddContent(313, FunctionConfig.GetBlockLabel(b.Type, L));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The Overview tab is hidden during delete and sort modes, so clicks can only mark or
            // select block tabs.
            if (!_deleteMode && !_sortMode)
            {
                builder.OpenElement(314, "li");
                builder.AddAttribute(315, "class", "tab-menu-item");
                builder.OpenElement(316, "button");
                builder.AddAttribute(317, "type", "button");
                builder.AddAttribute(318, "class", "tab-menu-button " + (ShowSummary ? "active" : ""));
                builder.AddAttribute(319, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToSummary));
                builder.AddAttribute(320, "title", L["Function_Summary"]);
                builder.AddMarkupContent(321, "<i class=\"mdi mdi-clipboard-check-outline\"></i> ");
                builder.OpenElement(322, "span");
                builder.AddAttribute(323, "class", "tab-label");
                builder.AddContent(324, L["Function_Overview"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The last item holds mode-specific actions. Delete mode shows confirm and cancel.
            // Sort mode shows up, down and done. Normal mode shows add (only when OnAddBlockType
            // is bound), sort (needs at least two blocks) and delete-mode entry (needs at least
            // one block).
            builder.OpenElement(325, "li");
            builder.AddAttribute(326, "class", "tab-menu-item tab-menu-actions");
            if (_deleteMode)
            {
                builder.OpenElement(327, "button");
                builder.AddAttribute(328, "type", "button");
                builder.AddAttribute(329, "class", "tab-action-btn delete-confirm");
                builder.AddAttribute(330, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmDeleteSelected));
                builder.AddAttribute(331, "title", L["Delete"]);
                // A false boolean value makes Blazor omit the disabled attribute, so confirm is
                // clickable only while at least one tab is marked.
                builder.AddAttribute(332, "disabled", !_blocksToDelete.Any());
                builder.AddMarkupContent(333, "<i class=\"mdi mdi-check\"></i>");
                builder.CloseElement();
                builder.AddMarkupContent(334, " ");
                builder.OpenElement(335, "button");
                builder.AddAttribute(336, "type", "button");
                builder.AddAttribute(337, "class", "tab-action-btn");
                builder.AddAttribute(338, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelDeleteMode));
                builder.AddAttribute(339, "title", L["Cancel"]);
                builder.AddMarkupContent(340, "<i class=\"mdi mdi-close\"></i>");
                builder.CloseElement();
            }
            else if (_sortMode)
            {
                builder.OpenElement(341, "button");
                builder.AddAttribute(342, "type", "button");
                builder.AddAttribute(343, "class", "tab-action-btn");
                builder.AddAttribute(344, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveSelectedUp));
                // CanMoveUp and CanMoveDown are evaluated on each render, so the arrows enable and
                // disable as the selected tab moves.
                builder.AddAttribute(345, "disabled", !CanMoveUp);
                builder.AddAttribute(346, "title", L["MoveUp"]);
                builder.AddMarkupContent(347, "<i class=\"mdi mdi-arrow-up\"></i>");
                builder.CloseElement();
                builder.AddMarkupContent(348, " ");
                builder.OpenElement(349, "button");
                builder.AddAttribute(350, "type", "button");
                builder.AddAttribute(351, "class", "tab-action-btn");
                builder.AddAttribute(352, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveSelectedDown));
                builder.AddAttribute(353, "disabled", !CanMoveDown);
                builder.AddAttribute(354, "title", L["MoveDown"]);
                builder.AddMarkupContent(355, "<i class=\"mdi mdi-arrow-down\"></i>");
                builder.CloseElement();
                builder.AddMarkupContent(356, " ");
                builder.OpenElement(357, "button");
                builder.AddAttribute(358, "type", "button");
                builder.AddAttribute(359, "class", "tab-action-btn");
                builder.AddAttribute(360, "style", "background: var(--primary); color: white;");
                builder.AddAttribute(361, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExitSortMode));
                builder.AddAttribute(362, "title", L["Done"]);
                builder.AddMarkupContent(363, "<i class=\"mdi mdi-check\"></i>");
                builder.CloseElement();
            }
            else
            {
                if (OnAddBlockType.HasDelegate)
                {
                    builder.OpenElement(364, "button");
                    builder.AddAttribute(365, "type", "button");
                    builder.AddAttribute(366, "class", "tab-action-btn");
                    builder.AddAttribute(367, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAddBlockSelector));
                    builder.AddAttribute(368, "title", L["Function_AddBlock"]);
                    builder.AddMarkupContent(369, "<i class=\"mdi mdi-plus\"></i>");
                    builder.CloseElement();
                }
                if (AllBlocks.Count > 1)
                {
                    builder.OpenElement(370, "button");
                    builder.AddAttribute(371, "type", "button");
                    builder.AddAttribute(372, "class", "tab-action-btn");
                    builder.AddAttribute(373, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EnterSortMode));
                    builder.AddAttribute(374, "title", L["Function_Sort"]);
                    builder.AddMarkupContent(375, "<i class=\"mdi mdi-sort\"></i>");
                    builder.CloseElement();
                }
                if (AllBlocks.Count > 0)
                {
                    builder.OpenElement(376, "button");
                    builder.AddAttribute(377, "type", "button");
                    builder.AddAttribute(378, "class", "tab-action-btn");
                    builder.AddAttribute(379, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, EnterDeleteMode));
                    builder.AddAttribute(380, "title", L["Function_DeleteBlocks"]);
                    builder.AddMarkupContent(381, "<i class=\"mdi mdi-delete-outline\"></i>");
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Lists every entry of AvailableBlockTypes as a clickable tile using the entry's own Icon
        /// and the localized label for its key. A message appears when there are none. The Cancel
        /// button is always drawn, so the selector can be left even when it is empty.
        /// </summary>
        private void RenderBlockTypeSelector(RenderTreeBuilder builder)
        {
            builder.OpenElement(400, "div");
            builder.AddAttribute(401, "class", "block-selector");
            builder.OpenElement(402, "div");
            builder.AddAttribute(403, "class", "block-selector-title");
            builder.AddContent(404, L["Function_AddBlock"]);
            builder.CloseElement();

            builder.OpenElement(405, "div");
            builder.AddAttribute(406, "class", "block-selector-grid");
            foreach (var blockType in AvailableBlockTypes)
            {
                // The key is copied to a local before the lambda so each tile's click passes its
                // own type to SelectBlockType.
                var type = blockType.Key;
                builder.OpenElement(407, "div");
                builder.AddAttribute(408, "class", "block-selector-item");
                builder.AddAttribute(409, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectBlockType(type)));
                builder.OpenElement(410, "i");
                builder.AddAttribute(411, "class", "mdi " + blockType.Value.Icon);
                builder.CloseElement();
                builder.AddMarkupContent(412, " ");
                builder.OpenElement(413, "span");
                builder.AddContent(414, FunctionConfig.GetBlockLabel(type, L));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            // The empty message sits after the still-rendered grid div, which is then simply
            // empty.
            if (!AvailableBlockTypes.Any())
            {
                builder.OpenElement(415, "div");
                builder.AddAttribute(416, "class", "block-selector-empty");
                builder.AddContent(417, L["Function_AllBlockTypesExist"]);
                builder.CloseElement();
            }

            builder.OpenElement(418, "button");
            builder.AddAttribute(419, "type", "button");
            builder.AddAttribute(420, "class", "btn btn-secondary");
            builder.AddAttribute(421, "style", "margin-top: 16px;");
            builder.AddAttribute(422, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelBlockSelector));
            builder.AddContent(423, L["Cancel"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Lists every block that has content as a clickable card that opens its tab, then a grand
        /// total when it is positive. Blocks without content are left out of the list.
        /// </summary>
        private void RenderSummary(RenderTreeBuilder builder)
        {
            builder.OpenElement(500, "div");
            builder.AddAttribute(501, "class", "summary-container");
            for (int boIdx = 0; boIdx < AllBlocks.Count; boIdx++)
            {
                var boContent = AllBlocks[boIdx];
                var capturedBlockIdx = boIdx;
                // Skipped blocks still advance boIdx, so the captured index stays the block's
                // position in AllBlocks. If block 1 is empty, the second card shown opens tab 2.
                if (FunctionBlockHelper.HasContent(boContent))
                {
                    builder.OpenElement(502, "div");
                    builder.AddAttribute(503, "class", "summary-block");
                    builder.AddAttribute(504, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchToTab(capturedBlockIdx)));

                    builder.OpenElement(505, "div");
                    builder.AddAttribute(506, "class", "summary-block-header");
                    builder.OpenElement(507, "i");
                    builder.AddAttribute(508, "class", "mdi " + FunctionConfig.GetBlockIcon(boContent.Type));
                    builder.CloseElement();
                    builder.AddMarkupContent(509, " ");
                    builder.AddContent(510, FunctionConfig.GetBlockLabel(boContent.Type, L));
                    if (!string.IsNullOrEmpty(boContent.Title))
                    {
                        builder.OpenElement(511, "span");
                        builder.AddAttribute(512, "class", "block-title");
                        builder.AddContent(513, "— " + boContent.Title);
                        builder.CloseElement();
                    }
                    builder.AddMarkupContent(514, "<i class=\"mdi mdi-pencil btn-edit-indicator\"></i>");
                    builder.CloseElement();

                    builder.OpenElement(515, "div");
                    builder.AddAttribute(516, "class", "summary-block-content");
                    RenderBlockSummary(builder, boContent);
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }

            // Grand total
            double grandTotal = GetGrandTotalLocal();
            // GetGrandTotalLocal is computed once per render, and a zero or negative total hides
            // the total section.
            if (grandTotal > 0)
            {
                builder.OpenElement(517, "div");
                builder.AddAttribute(518, "class", "summary-total");
                builder.OpenElement(519, "div");
                builder.AddAttribute(520, "class", "total-row");
                builder.OpenElement(521, "span");
                builder.AddAttribute(522, "class", "total-label");
                builder.AddContent(523, L["Function_GrandTotal"]);
                builder.CloseElement();
                builder.AddMarkupContent(524, " ");
                builder.OpenElement(525, "span");
                builder.AddAttribute(526, "class", "total-amount");
                builder.AddContent(527, grandTotal.ToString("N2") + " €");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the edit form for EditingBlock by its type; the caller has already checked that
        /// EditingBlock is not null. Each case uses its own sequence range (600s–730s) so switching
        /// block type replaces the form cleanly. Unknown types show a notice instead of a form.
        /// </summary>
        private void RenderBlockEditor(RenderTreeBuilder builder)
        {
            switch (EditingBlock.Type)
            {
                case "info":
                    builder.OpenElement(600, "div");
                    builder.AddAttribute(601, "class", "block");
                    builder.OpenComponent<TxInput<string>>(602);
                    builder.AddComponentParameter(603, "Class", "s2");
                    builder.AddComponentParameter(604, "Label", L["Function_EventTitle"]);
                    builder.AddComponentParameter(605, "Value", EditingBlock.Title);
                    builder.AddComponentParameter(606, "ValueChanged", EventCallback.Factory.Create<string>(this, val => EditingBlock.Title = val));
                    builder.CloseComponent();
                    builder.OpenComponent<TxSelect<string>>(607);
                    builder.AddComponentParameter(608, "Class", "s2");
                    builder.AddComponentParameter(609, "Label", L["Function_Occasion"]);
                    builder.AddComponentParameter(610, "Options", EventTypeOptions);
                    builder.AddComponentParameter(611, "ShowEmptyOption", true);
                    builder.AddComponentParameter(612, "Value", EditingBlock.EventType);
                    // The occasion select offers an empty option, so the event type can be cleared
                    // back to no value.
                    builder.AddComponentParameter(613, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { EditingBlock.EventType = val; MarkChanged(); }));
                    builder.CloseComponent();
                    // Keyed data fields read and write block data through GetBlockDataLocal and
                    // SetBlockDataLocal. The summary reads "expectedGuests" and "description" by
                    // the same keys through FunctionBlockHelper.GetBlockData, so renaming a key
                    // here hides it from the summary.
                    AddDataInput(builder, 614, "s4", L["Function_ExpectedGuests"], "expectedGuests");
                    AddDataTextArea(builder, 615, L["Description"], 3, "description");
                    builder.CloseElement();
                    break;
                case "timeline":
                    builder.OpenElement(620, "div");
                    builder.AddAttribute(621, "class", "fn-timeline-list");
                    builder.OpenElement(622, "div");
                    builder.AddAttribute(623, "class", "fn-timeline-header");
                    AddGridHeader(builder, 624, L["Function_Time"]);
                    AddGridHeader(builder, 625, L["Description"]);
                    builder.AddMarkupContent(626, "<div class=\"fn-header\"></div>");
                    builder.CloseElement();
                    // Rows are re-sorted by their time text on every render, so a changed time
                    // moves the row on the next render. Unlike the summary, entries with neither
                    // time nor text are still shown, so a freshly added empty row can be filled
                    // in.
                    foreach (var item in (EditingBlock.Items ?? new List<ResFunctionBlockItem>()).OrderBy(i => i.Value))
                    {
                        var currentItem = item;
                        // The highlight is matched by object identity, so it follows the moved
                        // item to its new row position rather than staying at a fixed index.
                        bool isHighlightedItem = ReferenceEquals(currentItem, _highlightedTimelineItem);
                        builder.OpenElement(627, "div");
                        builder.AddAttribute(628, "class", "fn-timeline-row " + (isHighlightedItem ? "timeline-highlight" : ""));
                        builder.OpenComponent<TxSelect<string>>(629);
                        builder.AddComponentParameter(630, "Options", TimelineTimeOptions);
                        builder.AddComponentParameter(631, "ShowEmptyOption", true);
                        builder.AddComponentParameter(632, "Value", currentItem.Value);
                        // Changing the time can reorder the rows; OnTimelineTimeChanged re-renders
                        // at once and highlights a row that moved.
                        builder.AddComponentParameter(633, "ValueChanged", EventCallback.Factory.Create<string>(this, async val => { MarkChanged(); await OnTimelineTimeChanged(currentItem, val); }));
                        builder.CloseComponent();
                        builder.AddMarkupContent(634, " ");
                        builder.OpenComponent<TxInput<string>>(635);
                        builder.AddComponentParameter(636, "Value", currentItem.Text);
                        // Text edits write into the captured item itself, so the change lands in
                        // the block's Items list without any index lookup.
                        builder.AddComponentParameter(637, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { currentItem.Text = val; MarkChanged(); }));
                        builder.CloseComponent();
                        builder.AddMarkupContent(638, " ");
                        AddItemDeleteButton(builder, 639, currentItem);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    AddAddItemButton(builder, 640, L["Function_AddTimepoint"]);
                    break;
                case "menu":
                    // Menu and drinks use the same grid builder, differing only in CSS class, key
                    // options and header texts. Their different outer sequences (650 and 651) make
                    // a switch between the two build a fresh grid.
                    RenderKeyedItemGrid(builder, 650, "fn-grid fn-menu", MenuCourseOptions,
                        L["Function_Course"], L["Function_DishDescription"], L["Function_Qty"], L["Function_AddMenuItem"]);
                    break;
                case "drinks":
                    RenderKeyedItemGrid(builder, 651, "fn-grid fn-drinks", DrinkCategoryOptions,
                        L["Function_Category"], L["Function_Drink"], L["Function_Amount"], L["Function_AddDrink"]);
                    break;
                case "equipment":
                    builder.OpenElement(660, "div");
                    builder.AddAttribute(661, "class", "fn-grid fn-equipment");
                    builder.AddMarkupContent(662, "<div class=\"fn-header\"></div>");
                    AddGridHeader(builder, 663, L["Function_Equipment"]);
                    AddGridHeader(builder, 664, L["Function_Qty"]);
                    AddGridHeader(builder, 665, L["Function_Price"]);
                    builder.AddMarkupContent(666, "<div class=\"fn-header\"></div>");
                    // Cells are emitted flat with no row wrapper. Each item adds five cells in
                    // header order: checkbox, text, quantity, price and delete. Five header cells
                    // match them: a blank cell, equipment, quantity, price and a blank cell.
                    foreach (var item in EditingBlock.Items ?? new List<ResFunctionBlockItem>())
                    {
                        var currentItem = item;
                        builder.OpenComponent<TxCheckbox>(667);
                        builder.AddComponentParameter(668, "Value", currentItem.IsChecked);
                        builder.AddComponentParameter(669, "ValueChanged", EventCallback.Factory.Create<bool?>(this, val => { currentItem.IsChecked = val; MarkChanged(); }));
                        builder.CloseComponent();
                        builder.OpenComponent<TxInput<string>>(670);
                        builder.AddComponentParameter(671, "Value", currentItem.Text);
                        builder.AddComponentParameter(672, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { currentItem.Text = val; MarkChanged(); }));
                        builder.CloseComponent();
                        AddItemQuantityInput(builder, 673, currentItem);
                        AddItemPriceInput(builder, 674, currentItem);
                        AddItemDeleteButton(builder, 675, currentItem);
                    }
                    builder.CloseElement();
                    AddItemsTotal(builder, 676);
                    AddAddItemButton(builder, 677, L["Function_AddEquipment"]);
                    break;
                case "setup":
                    builder.OpenElement(680, "div");
                    builder.AddAttribute(681, "class", "block");
                    // A null CSS class is passed here, so these setup fields keep the input
                    // components' default class. The summary shows only setupStyle and tableCount
                    // of these keys.
                    AddDataSelect(builder, 682, null, L["Function_TableSetup"], SetupStyleOptions, "setupStyle");
                    AddDataInput(builder, 683, null, L["Function_TableCount"], "tableCount");
                    AddDataInput(builder, 684, null, L["Function_Seating"], "seatingArrangement");
                    AddDataTextArea(builder, 685, L["Function_SetupNotes"], 2, "setupNotes");
                    builder.CloseElement();
                    break;
                case "decoration":
                    builder.OpenElement(690, "div");
                    builder.AddAttribute(691, "class", "block");
                    AddDataInput(builder, 692, "s3", L["Function_ColorTheme"], "theme");
                    builder.OpenComponent<TxCheckbox>(693);
                    builder.AddComponentParameter(694, "Label", L["Function_Flowers"]);
                    // The flowers flag is stored as a nullable bool in block data. The summary
                    // line appears only when it is exactly true.
                    builder.AddComponentParameter(695, "Value", GetBlockBoolLocal("flowers"));
                    builder.AddComponentParameter(696, "ValueChanged", EventCallback.Factory.Create<bool?>(this, val => { SetBlockBoolLocal("flowers", val); MarkChanged(); }));
                    builder.CloseComponent();
                    AddDataTextArea(builder, 697, L["Function_DecorationDetails"], 3, "decorationNotes");
                    builder.CloseElement();
                    break;
                case "notes":
                    builder.OpenElement(700, "div");
                    builder.AddAttribute(701, "class", "block");
                    builder.OpenComponent<TxInput<string>>(702);
                    builder.AddComponentParameter(703, "Class", "s4");
                    builder.AddComponentParameter(704, "Label", L["Title"]);
                    builder.AddComponentParameter(705, "Value", EditingBlock.Title);
                    builder.AddComponentParameter(706, "ValueChanged", EventCallback.Factory.Create<string>(this, val => EditingBlock.Title = val));
                    builder.CloseComponent();
                    AddDataTextArea(builder, 707, L["Notes"], 5, "notes");
                    builder.CloseElement();
                    break;
                case "billing":
                    builder.OpenElement(710, "div");
                    builder.AddAttribute(711, "class", "block");
                    AddDataInput(builder, 712, "s2", L["Function_BillingAddress"], "billingAddress");
                    AddDataSelect(builder, 713, "s2", L["Function_PaymentMethod"], PaymentMethodOptions, "paymentMethod");
                    AddDataInput(builder, 714, null, L["Function_Deposit"], "deposit");
                    builder.OpenComponent<TxInput<string>>(715);
                    builder.AddComponentParameter(716, "Label", L["Function_TotalAmountEuro"]);
                    // The total is shown through FormatPrice and stored through ParsePrice on
                    // change, so what the user types is turned into the nullable amount that the
                    // billing summary compares with 0.
                    builder.AddComponentParameter(717, "Value", FunctionBlockHelper.FormatPrice(EditingBlock.TotalAmount));
                    builder.AddComponentParameter(718, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { EditingBlock.TotalAmount = FunctionBlockHelper.ParsePrice(val); MarkChanged(); }));
                    builder.CloseComponent();
                    builder.OpenComponent<TxCheckbox>(719);
                    builder.AddComponentParameter(720, "Class", "s2");
                    builder.AddComponentParameter(721, "Label", L["Function_Paid"]);
                    builder.AddComponentParameter(722, "Value", EditingBlock.IsPaid);
                    builder.AddComponentParameter(723, "ValueChanged", EventCallback.Factory.Create<bool?>(this, val => { EditingBlock.IsPaid = val; MarkChanged(); }));
                    builder.CloseComponent();
                    AddDataTextArea(builder, 724, L["Function_BillingNotes"], 2, "billingNotes");
                    builder.CloseElement();
                    break;
                default:
                    builder.OpenElement(730, "div");
                    builder.AddAttribute(731, "class", "muted");
                    builder.AddContent(732, L["Function_UnknownBlockType"]);
                    builder.CloseElement();
                    break;
            }
        }

        /// <summary>
        /// Draws a five-column grid: four header cells for key, text, quantity and price, and a
        /// blank one for the delete column. Then, for each item, a key select, a one-row textarea,
        /// quantity, price and delete. The sum and the add button follow after the grid. The outer
        /// region lets every inner frame use fixed numbers 0–23.
        /// </summary>
        private void RenderKeyedItemGrid(RenderTreeBuilder builder, int sequence, string gridClass, IEnumerable<SelectOption<string>> keyOptions,
            string keyHeader, string textHeader, string quantityHeader, string addLabel)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", gridClass);
            AddGridHeader(builder, 2, keyHeader);
            AddGridHeader(builder, 3, textHeader);
            AddGridHeader(builder, 4, quantityHeader);
            AddGridHeader(builder, 5, L["Function_Price"]);
            builder.AddMarkupContent(6, "<div class=\"fn-header\"></div>");
            foreach (var item in EditingBlock.Items ?? new List<ResFunctionBlockItem>())
            {
                var currentItem = item;
                builder.OpenComponent<TxSelect<string>>(7);
                builder.AddComponentParameter(8, "Options", keyOptions);
                builder.AddComponentParameter(9, "ShowEmptyOption", true);
                builder.AddComponentParameter(10, "Value", currentItem.ItemKey);
                builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { currentItem.ItemKey = val; MarkChanged(); }));
                builder.CloseComponent();
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "form-field");
                // A plain textarea is used instead of an input component. Its value is bound by
                // hand below.
                builder.OpenElement(14, "textarea");
                builder.AddAttribute(15, "rows", "1");
                builder.AddAttribute(16, "class", "fn-textarea");
                builder.AddAttribute(17, "value", BindConverter.FormatValue(currentItem.Text));
                // CreateBinder turns the change event's value into a string and passes it to the
                // setter, which stores it and calls MarkChanged. Because it listens to onchange,
                // the text is stored when the field commits, not on each keystroke.
                builder.AddAttribute(18, "onchange", EventCallback.Factory.CreateBinder(this, (string val) => { currentItem.Text = val; MarkChanged(); }, currentItem.Text));
                // Marks value as the attribute the browser changes itself, so the renderer keeps
                // it in step with what the user typed. This is the same arrangement @bind sets up.
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
                AddItemQuantityInput(builder, 19, currentItem);
                AddItemPriceInput(builder, 20, currentItem);
                AddItemDeleteButton(builder, 21, currentItem);
            }
            builder.CloseElement();
            AddItemsTotal(builder, 22);
            AddAddItemButton(builder, 23, addLabel);
            builder.CloseRegion();
        }

        private static void AddGridHeader(RenderTreeBuilder builder, int sequence, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fn-header");
            builder.AddContent(2, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws a text input bound to one key of the block's data. Each edit is stored under that
        /// key and then MarkChanged is called. The key is captured by the lambda, so every field
        /// writes only its own entry.
        /// </summary>
        private void AddDataInput(RenderTreeBuilder builder, int sequence, string cssClass, string label, string key)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TxInput<string>>(0);
            // The Class parameter is added only when a class was given, so a null leaves the
            // component's own default in place rather than passing null.
            if (cssClass != null)
            {
                builder.AddComponentParameter(1, "Class", cssClass);
            }
            builder.AddComponentParameter(2, "Label", label);
            builder.AddComponentParameter(3, "Value", GetBlockDataLocal(key));
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { SetBlockDataLocal(key, val); MarkChanged(); }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same as AddDataInput but draws a select with an empty option, so a chosen value can be
        /// cleared.
        /// </summary>
        private void AddDataSelect(RenderTreeBuilder builder, int sequence, string cssClass, string label, IEnumerable<SelectOption<string>> options, string key)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TxSelect<string>>(0);
            if (cssClass != null)
            {
                builder.AddComponentParameter(1, "Class", cssClass);
            }
            builder.AddComponentParameter(2, "Label", label);
            builder.AddComponentParameter(3, "Options", options);
            builder.AddComponentParameter(4, "ShowEmptyOption", true);
            builder.AddComponentParameter(5, "Value", GetBlockDataLocal(key));
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { SetBlockDataLocal(key, val); MarkChanged(); }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Text areas always span the full width (class s4). The caller picks only the label, the
        /// row count and the data key.
        /// </summary>
        private void AddDataTextArea(RenderTreeBuilder builder, int sequence, string label, int rows, string key)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TxTextArea>(0);
            builder.AddComponentParameter(1, "Class", "s4");
            builder.AddComponentParameter(2, "Label", label);
            builder.AddComponentParameter(3, "Rows", rows);
            builder.AddComponentParameter(4, "Value", GetBlockDataLocal(key));
            builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { SetBlockDataLocal(key, val); MarkChanged(); }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Quantity is kept as the item's Value string and edited in a number field. The summary
        /// turns it into a multiplier with int.TryParse, so a decimal entry counts as 1 there.
        /// </summary>
        private void AddItemQuantityInput(RenderTreeBuilder builder, int sequence, ResFunctionBlockItem item)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TxInput<string>>(0);
            builder.AddComponentParameter(1, "Type", "number");
            builder.AddComponentParameter(2, "Value", item.Value);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, val => { item.Value = val; MarkChanged(); }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The price uses a raw text input with inputmode decimal, which asks mobile keyboards for
        /// a numeric pad while still allowing a decimal comma or point. The shown text comes from
        /// FormatPrice.
        /// </summary>
        private void AddItemPriceInput(RenderTreeBuilder builder, int sequence, ResFunctionBlockItem item)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-field");
            builder.OpenElement(2, "input");
            builder.AddAttribute(3, "type", "text");
            builder.AddAttribute(4, "inputmode", "decimal");
            builder.AddAttribute(5, "value", FunctionBlockHelper.FormatPrice(item.ItemPrice));
            // The change value is read from the event, and a missing value is passed to ParsePrice
            // as null; the parsed result replaces ItemPrice.
            builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => { item.ItemPrice = FunctionBlockHelper.ParsePrice(e.Value?.ToString()); MarkChanged(); }));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddItemDeleteButton(RenderTreeBuilder builder, int sequence, ResFunctionBlockItem item)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", "btn-icon btn-danger");
            // tabindex -1 takes the delete button out of keyboard tab order, so tabbing moves from
            // one row's inputs to the next row's without stopping on delete.
            builder.AddAttribute(3, "tabindex", "-1");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveBlockItem(item)));
            builder.AddMarkupContent(5, "<i class=\"mdi mdi-delete\"></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows the block's item sum under the grid only when it is positive. The region is opened
        /// only in that branch, so nothing at all is emitted for a zero total.
        /// </summary>
        private void AddItemsTotal(RenderTreeBuilder builder, int sequence)
        {
            double total = GetItemsTotalLocal();
            if (total > 0)
            {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "fn-total");
                // The custom "0.00" format uses no thousands separator, unlike N2 in the summary:
                // 1234.5 prints here as "1234.50", while the summary shows "1,234.50" under an
                // en-US culture.
                builder.AddContent(2, L["Function_Sum"] + ": " + total.ToString("0.00") + " €");
                builder.CloseElement();
                builder.CloseRegion();
            }
        }

        /// <summary>
        /// Draws the small add button under a block's item list. Its click calls AddBlockItem, so
        /// the new item's kind follows whatever block is being edited.
        /// </summary>
        private void AddAddItemButton(RenderTreeBuilder builder, int sequence, string label)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", "btn btn-secondary btn-sm");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddBlockItem));
            builder.AddMarkupContent(4, "<i class=\"mdi mdi-plus\"></i> ");
            builder.AddContent(5, label);
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
