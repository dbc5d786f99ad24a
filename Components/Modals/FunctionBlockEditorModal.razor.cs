/*
 * Blazor modal that edits a reservation's function blocks in place in one of three setups: a
 * single block, a tabbed list with a summary view, or a copy flow that clones blocks from another
 * reservation found by search. Each public Show method sets the mode flags and EditingBlock, takes
 * a JSON snapshot through SaveOriginalState, then awaits _modal.Show until the modal closes. When
 * the modal is cancelled, HandleBeforeCancel compares fresh JSON with that snapshot and offers to
 * apply or discard. While delete or sort mode is on, a tab click selects the tab for that mode
 * instead of switching to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public partial class FunctionBlockEditorModal : ComponentBase
    {
        /// <summary>
        /// Assigned by the markup reference; every open, close and result in this class goes
        /// through it.
        /// </summary>
        private ModalBase<bool> _modal = null!;

        /// <summary>
        /// Index into AllBlocks of the tab being edited; meaningful only while TabsMode is set.
        /// </summary>
        private int _activeTabIndex = 0;
        private bool _deleteMode = false;
        private bool _sortMode = false;
        private bool _copyMode = false;
        /// <summary>
        /// Copy flow starts at step 1; CopyStepBack returns here and drops the chosen source.
        /// </summary>
        private int _copyStep = 1;
        private string _copySearchQuery = "";
        private List<ResReservation>? _copySearchResults;
        private ResReservation? _copySelectedReservation;
        private List<ResFunctionBlock>? _copySourceBlocks;
        private HashSet<string> _copySelectedTypes = new();
        private bool _copySearching;
        /// <summary>
        /// One-shot timer recreated on each search keystroke so only the last input within 400 ms
        /// runs a search.
        /// </summary>
        private Timer? _copyDebounceTimer;
        /// <summary>
        /// Holds tab indices, not blocks, so it must be cleared whenever AllBlocks is reordered or
        /// shrunk.
        /// </summary>
        private HashSet<int> _blocksToDelete = new();
        /// <summary>
        /// -1 means no block is selected for moving; EnterSortMode replaces it with the active tab.
        /// </summary>
        private int _selectedSortIndex = -1;

        // Original state for change tracking
        private string? _originalBlockJson;
        /// <summary>
        /// JSON snapshots taken by SaveOriginalState; HasChanges and RestoreOriginalState compare
        /// against and rebuild from them.
        /// </summary>
        private string? _originalAllBlocksJson;
        /// <summary>
        /// When true, HandleBeforeCancel returns true at once; set by flows that close deliberately
        /// or already handled the data.
        /// </summary>
        private bool _skipChangeCheck = false;

        [Parameter] public List<string>? AvailableTimes { get; set; }
        [Parameter] public string? StartTime { get; set; }
        [Parameter] public string? EndTime { get; set; }
        [Parameter] public EventCallback<ResFunctionBlock> OnDelete { get; set; }
        [Parameter] public EventCallback OnPrint { get; set; }
        [Parameter] public EventCallback OnSendEmail { get; set; }
        [Parameter] public EventCallback<string> OnAddBlockType { get; set; }
        [Parameter] public string? ContactEmail { get; set; }

        [Inject] private IJSRuntime JS { get; set; } = null!;
        [Inject] private Services.LocalizationService L { get; set; } = null!;
        [Inject] private Services.AppUtils AppUtils { get; set; } = null!;

        /// <summary>
        /// Same instance the caller passed, so form edits change the caller's object directly.
        /// </summary>
        private ResFunctionBlock? EditingBlock { get; set; }
        private bool ShowSummary { get; set; }
        private bool ShowBlockSelector { get; set; }
        private ResFunctionBlockItem? _highlightedTimelineItem;

        // List of blocks (for tabs / summary)
        private List<ResFunctionBlock>? AllBlocks { get; set; }
        /// <summary>
        /// Decides whether HasChanges compares the single block or the whole AllBlocks list.
        /// </summary>
        private bool TabsMode { get; set; }

        /// <summary>
        /// Show modal for editing a block (simple mode without tabs)
        /// </summary>
        public async Task Show(ResFunctionBlock block)
        {
            // Resets list-related state left from any earlier tabbed opening before the snapshot
            // is taken.
            TabsMode = false;
            ShowSummary = false;
            AllBlocks = null;
            EditingBlock = block;
            _activeTabIndex = 0;

            // Save original state for change tracking
            SaveOriginalState();
            StateHasChanged();

            // Awaits until the modal closes; afterwards the reference is dropped, but the caller's
            // block keeps the edits.
            await _modal.Show();
            EditingBlock = null;
        }

        /// <summary>
        /// Show modal with tabs for all blocks
        /// </summary>
        public async Task ShowWithTabs(List<ResFunctionBlock> blocks, int startIndex = 0)
        {
            if (blocks.Count == 0) return;

            TabsMode = true;
            ShowSummary = false;
            AllBlocks = blocks;
            // Clamps only from above: startIndex 5 with 3 blocks opens tab 2.
            _activeTabIndex = Math.Min(startIndex, blocks.Count - 1);
            EditingBlock = blocks[_activeTabIndex];

            // Save original state for change tracking
            SaveOriginalState();
            StateHasChanged();

            // The caller's list is edited in place, so after this returns it holds any added,
            // removed or reordered blocks.
            await _modal.Show();
            EditingBlock = null;
            AllBlocks = null;
            TabsMode = false;
        }

        // ── Copy from Reservation ─────────────────────────────────────────

        /// <summary>
        /// Non-blocking show of summary — does NOT await modal close.
        /// Used when the caller wants to show a dialog on top of the modal.
        /// </summary>
        public void ShowSummaryNonBlocking(List<ResFunctionBlock> blocks)
        {
            TabsMode = false;
            ShowSummary = true;
            AllBlocks = blocks;
            EditingBlock = null;
            SaveOriginalState();
            StateHasChanged();
            // The Show task is discarded, so this returns at once and the caller learns nothing
            // about how the modal closed.
            _ = _modal.Show();
        }

        public async Task ShowCopyMode(List<ResFunctionBlock> targetBlocks)
        {
            // Resets every copy field so a previous search or selection does not carry over.
            _copyMode = true;
            _copyStep = 1;
            _copySearchQuery = "";
            _copySearchResults = null;
            _copySelectedReservation = null;
            _copySourceBlocks = null;
            _copySelectedTypes.Clear();
            _copySearching = false;
            AllBlocks = targetBlocks;
            TabsMode = true;
            ShowSummary = false;
            EditingBlock = null;
            // No snapshot is taken here; ConfirmCopy takes it once the clones are in the list, and
            // cancelling before that skips the prompt.
            _skipChangeCheck = true;   // Copy mode → skip property modification check
            StateHasChanged();
            await _modal.Show();
            EditingBlock = null;
        }

        private void OnCopySearchInputChanged(string query)
        {
            // Disposing the pending timer cancels a search scheduled by an earlier keystroke.
            _copyDebounceTimer?.Dispose();
            // Queries under two characters clear results instead of searching, so null results
            // mean nothing has been searched.
            if (string.IsNullOrWhiteSpace(query) || query.Length < 2)
            {
                _copySearchResults = null;
                _copySearching = false;
                StateHasChanged();
                return;
            }
            // The timer callback runs on a thread-pool thread, so InvokeAsync moves the search
            // back onto the renderer's context.
            _copyDebounceTimer = new Timer(_ =>
            {
                _ = InvokeAsync(ExecuteCopySearch);
            }, null, 400, Timeout.Infinite);
        }

        private async Task ExecuteCopySearch()
        {
            // Reads the query from the field, not from the timer's argument.
            if (string.IsNullOrWhiteSpace(_copySearchQuery)) return;
            _copySearching = true;
            _copySearchResults = null;
            StateHasChanged();
            var results = await AppUtils.ApiCall(() => new ObveVik.Api.ReservationsApi().SearchReservationsAsync(_copySearchQuery, true));
            // Keeps only reservations flagged with functions or already holding blocks; a null API
            // result becomes an empty list, which the view can tell apart from null.
            _copySearchResults = results?.Where(r => (r.HasFunction == true) || ((r.FunctionBlocks?.Count ?? 0) > 0)).ToList()
                                 ?? new List<ResReservation>();
            _copySearching = false;
            StateHasChanged();
        }

        private void ToggleCopyBlockType(string type)
        {
            // Remove returns false when the type was absent, so one call switches selection on or
            // off.
            if (!_copySelectedTypes.Remove(type)) _copySelectedTypes.Add(type);
            StateHasChanged();
        }

        private async Task ConfirmCopy()
        {
            if (_copySourceBlocks == null || AllBlocks == null) return;

            // Serializing and deserializing gives deep copies, so edits to the clones cannot reach
            // the source reservation's blocks.
            var json = System.Text.Json.JsonSerializer.Serialize(_copySourceBlocks);
            var clones = System.Text.Json.JsonSerializer.Deserialize<List<ResFunctionBlock>>(json);
            if (clones is null) return;

            int maxOrder = AllBlocks.Count;

            // Clear all data for block types that are NOT selected
            foreach (var b in clones)
            {
                // Clones are numbered after the existing blocks: with 3 targets, two clones get
                // sort orders 3 and 4.
                b.SortOrder = maxOrder++;

                // Unselected types are still added, but as empty shells that keep only type, title
                // and sort order.
                if (!_copySelectedTypes.Contains(b.Type))
                {
                    // Full clear
                    b.Data          = null;
                    b.Items         = null;
                    b.EventType     = null;
                    b.ExpectedGuests = null;
                    b.TotalAmount   = null;
                    b.IsPaid        = null;
                }
                else if (b.Type == "billing")
                {
                    // Billing block always gets a fresh payment slot
                    b.IsPaid        = false;
                    b.TotalAmount   = null;
                }
            }

            AllBlocks.AddRange(clones);
            _copyMode = false;
            _activeTabIndex = 0;
            EditingBlock = AllBlocks.FirstOrDefault();
            // The snapshot now includes the clones, so copied content alone does not count as a
            // change on close.
            SaveOriginalState();
            StateHasChanged();
        }

        private void CopyStepBack()
        {
            _copyStep = 1;
            _copySourceBlocks = null;
            _copySelectedReservation = null;
            _copySelectedTypes.Clear();
            StateHasChanged();
        }

        private void CancelCopyMode()
        {
            _copyMode = false;
            _skipChangeCheck = true;
            // Ends the modal with false, which the awaiting Show call returns to its caller.
            _modal.SetResult(false);
        }

        private string FormatCopyDate(string? dateString)
        {
            if (string.IsNullOrEmpty(dateString)) return "";
            // Parsable strings are shown as day.month.year; anything else is returned unchanged
            // rather than hidden.
            if (DateTime.TryParse(dateString, out var d)) return d.ToString("dd.MM.yyyy");
            return dateString;
        }

        private void SwitchToTab(int index)
        {
            // Out-of-range or list-less calls are ignored instead of throwing.
            if (AllBlocks == null || index < 0 || index >= AllBlocks.Count) return;
            ShowSummary = false;
            _activeTabIndex = index;
            EditingBlock = AllBlocks[index];
            StateHasChanged();
        }

        private void SwitchToSummary()
        {
            ShowSummary = true;
            EditingBlock = null;
            StateHasChanged();
        }

        private void HandleTabClick(int index)
        {
            if (_deleteMode)
            {
                // Toggles the tab's index in the delete set, mirroring ToggleCopyBlockType.
                if (_blocksToDelete.Contains(index))
                    _blocksToDelete.Remove(index);
                else
                    _blocksToDelete.Add(index);
                StateHasChanged();
            }
            else if (_sortMode)
            {
                _selectedSortIndex = index;
                StateHasChanged();
            }
            else
            {
                SwitchToTab(index);
            }
        }

        private void EnterDeleteMode()
        {
            _deleteMode = true;
            _blocksToDelete.Clear();
            StateHasChanged();
        }

        private void CancelDeleteMode()
        {
            _deleteMode = false;
            _blocksToDelete.Clear();
            StateHasChanged();
        }

        private async Task ConfirmDeleteSelected()
        {
            if (AllBlocks == null || !_blocksToDelete.Any())
            {
                return;
            }

            int count = _blocksToDelete.Count;
            // The localized message takes the count as its format argument; any answer other than
            // YES also leaves delete mode.
            if (await AppUtils.TxDialogInternal.ShowYesNo(
                L["Function_DeleteBlocksTitle"],
                string.Format(L["Function_DeleteBlocksMessage"], count),
                L["Delete"], L["Cancel"], "btn-danger")
                != TxDialog.Option.YES)
            {
                CancelDeleteMode();
                return;
            }

            // Remove from end (highest index first) to avoid shifting problems
            foreach (var idx in _blocksToDelete.OrderByDescending(i => i))
            {
                // Deleting highest first keeps lower indices valid: removing {1, 3} from 5 blocks
                // takes index 3 then 1.
                if (idx >= 0 && idx < AllBlocks.Count)
                    AllBlocks.RemoveAt(idx);
            }

            _deleteMode = false;
            _blocksToDelete.Clear();

            // Adjust active tab
            if (AllBlocks.Count == 0)
            {
                ShowSummary = true;
                EditingBlock = null;
            }
            else
            {
                // Clamps the previous active index to the shorter list; it is not shifted for
                // removed blocks before it.
                _activeTabIndex = Math.Min(_activeTabIndex, AllBlocks.Count - 1);
                EditingBlock = AllBlocks[_activeTabIndex];
            }

            StateHasChanged();
        }

        /// <summary>
        /// Index 0 cannot move up; the down check also needs a list and a non-last index.
        /// </summary>
        private bool CanMoveUp => _sortMode && _selectedSortIndex > 0;

        private bool CanMoveDown => _sortMode && _selectedSortIndex >= 0 && AllBlocks is not null && _selectedSortIndex < AllBlocks.Count - 1;

        private void EnterSortMode()
        {
            _sortMode = true;
            _selectedSortIndex = _activeTabIndex >= 0 ? _activeTabIndex : 0;
            StateHasChanged();
        }

        private void ExitSortMode()
        {
            _sortMode = false;
            _selectedSortIndex = -1;
            StateHasChanged();
        }

        private void MoveSelectedUp()
        {
            if (!CanMoveUp || AllBlocks == null) return;
            // Remove then insert one position earlier swaps the block with its upper neighbour.
            var selected = AllBlocks[_selectedSortIndex];
            AllBlocks.RemoveAt(_selectedSortIndex);
            AllBlocks.Insert(_selectedSortIndex - 1, selected);
            // SortOrder is rewritten from list positions so the stored order follows the visible
            // one.
            UpdateSortOrders();
            // The selection follows the moved block so repeated clicks keep moving it.
            _selectedSortIndex--;
            StateHasChanged();
        }

        private void MoveSelectedDown()
        {
            if (!CanMoveDown || AllBlocks == null) return;
            var selected = AllBlocks[_selectedSortIndex];
            AllBlocks.RemoveAt(_selectedSortIndex);
            AllBlocks.Insert(_selectedSortIndex + 1, selected);
            UpdateSortOrders();
            _selectedSortIndex++;
            StateHasChanged();
        }

        private void UpdateSortOrders()
        {
            if (AllBlocks == null) return;
            for (int i = 0; i < AllBlocks.Count; i++)
            {
                // Positions become 0-based sort orders, overwriting gaps or duplicates left by
                // copying or deletion.
                AllBlocks[i].SortOrder = i;
            }
        }

        private async Task DeleteAllBlocks()
        {
            if (AllBlocks == null || AllBlocks.Count == 0) return;

            if (await AppUtils.TxDialogInternal.ShowYesNo(
                L["Function_DeleteTitle"], L["Function_DeleteMessage"],
                L["Delete"], L["Cancel"], "btn-danger")
                != TxDialog.Option.YES) return;

            // Clears the caller's list itself, then closes with true and skips the unsaved-changes
            // prompt.
            AllBlocks.Clear();
            _skipChangeCheck = true;
            _modal.SetResult(true);
        }

        #region Change Tracking

        private void SaveOriginalState()
        {
            // Opening or copying re-arms the change check that closing flows may have turned off.
            _skipChangeCheck = false;
            // Snapshots are taken from whatever is set at that moment: summary mode stores only
            // the list, single mode only the block.
            _originalBlockJson = EditingBlock != null
                ? System.Text.Json.JsonSerializer.Serialize(EditingBlock)
                : null;
            _originalAllBlocksJson = AllBlocks != null
                ? System.Text.Json.JsonSerializer.Serialize(AllBlocks)
                : null;
        }

        /// <summary>
        /// An edit in the form turns the change check back on, so closing asks about it.
        /// </summary>
        private void MarkChanged() => _skipChangeCheck = false;

        private bool HasChanges()
        {
            // Single mode compares one block; otherwise the whole list, so added, removed or
            // reordered blocks count as changes too.
            if (EditingBlock != null && !TabsMode)
            {
                var current = System.Text.Json.JsonSerializer.Serialize(EditingBlock);
                return current != _originalBlockJson;
            }

            if (AllBlocks != null)
            {
                var current = System.Text.Json.JsonSerializer.Serialize(AllBlocks);
                return current != _originalAllBlocksJson;
            }

            // With neither a block nor a list there is nothing to lose.
            return false;
        }

        private async Task<bool> HandleBeforeCancel()
        {
            // Cancelling in copy mode only leaves copy mode and allows the close without comparing
            // anything.
            if (_copyMode)
            {
                _copyMode = false;
                return true;
            }

            if (_skipChangeCheck)
                return true;

            if (!HasChanges())
                return true;

            var result = await AppUtils.TxDialogInternal.ShowYesNo(
                L["Function_ApplyChanges"],
                L["Function_ChangesMessage"],
                L["Apply"],
                L["Discard"],
                "");

            // YES keeps the edits; NO rolls them back before allowing the close; any other result
            // returns false.
            if (result == TxDialog.Option.YES)
                return true;
            else if (result == TxDialog.Option.NO)
            {
                RestoreOriginalState();
                return true;
            }
            else
                return false;
        }

        private void RestoreOriginalState()
        {
            // Copies snapshot values back onto the existing objects, because the caller holds
            // references to them.
            if (EditingBlock != null && !string.IsNullOrEmpty(_originalBlockJson))
            {
                var original = System.Text.Json.JsonSerializer.Deserialize<ResFunctionBlock>(_originalBlockJson);
                if (original != null)
                {
                    EditingBlock.Title = original.Title;
                    EditingBlock.Type = original.Type;
                    EditingBlock.EventType = original.EventType;
                    EditingBlock.ExpectedGuests = original.ExpectedGuests;
                    EditingBlock.Data = original.Data;
                    EditingBlock.Items = original.Items;
                    EditingBlock.TotalAmount = original.TotalAmount;
                    EditingBlock.IsPaid = original.IsPaid;
                }
            }

            if (AllBlocks != null && !string.IsNullOrEmpty(_originalAllBlocksJson))
            {
                var originalList = System.Text.Json.JsonSerializer.Deserialize<List<ResFunctionBlock>>(_originalAllBlocksJson);
                if (originalList != null)
                {
                    // Restores by position and only over the shorter length; blocks added, removed
                    // or moved since the snapshot are not put back, and SortOrder is not restored.
                    for (int i = 0; i < AllBlocks.Count && i < originalList.Count; i++)
                    {
                        var current = AllBlocks[i];
                        var original = originalList[i];
                        current.Title = original.Title;
                        current.Type = original.Type;
                        current.EventType = original.EventType;
                        current.ExpectedGuests = original.ExpectedGuests;
                        current.Data = original.Data;
                        current.Items = original.Items;
                        current.TotalAmount = original.TotalAmount;
                        current.IsPaid = original.IsPaid;
                    }
                }
            }
        }

        #endregion

        public async Task Close()
        {
            // Purge empty blocks before closing so the caller never sees them
            AllBlocks?.RemoveAll(b => !Functions.FunctionBlockHelper.HasContent(b));
            // Skipping the check avoids a discard prompt when the purge itself altered the list.
            _skipChangeCheck = true;
            await _modal.Close();
        }

        private async Task DeleteBlock()
        {
            if (EditingBlock != null)
            {
                // Single mode leaves the removal to the parent through OnDelete, then closes.
                await OnDelete.InvokeAsync(EditingBlock);
                _skipChangeCheck = true; // Prevent HasChanges from flagging deletion as a change
                await _modal.Close();
            }
        }

        /// <summary>Deletes the currently viewed block with confirmation (tabs mode).</summary>
        private async Task DeleteCurrentBlock()
        {
            if (EditingBlock == null || AllBlocks == null) return;
            if (await AppUtils.TxDialogInternal.ShowYesNo(
                    L["Function_DeleteBlockTitle"],
                    L["Function_DeleteBlockMessage"],
                    L["Delete"], L["Cancel"], "btn-danger")
                != TxDialog.Option.YES) return;

            // The index is read before removal so the next block takes the same tab: deleting tab
            // 2 of 3 opens tab 1.
            var idx = AllBlocks.IndexOf(EditingBlock);
            AllBlocks.Remove(EditingBlock);

            if (AllBlocks.Count == 0)
            {
                ShowSummary = true;
                EditingBlock = null;
            }
            else
            {
                _activeTabIndex = Math.Min(idx, AllBlocks.Count - 1);
                EditingBlock = AllBlocks[_activeTabIndex];
            }
            StateHasChanged();
        }

        private bool CanSendEmail => !string.IsNullOrEmpty(ContactEmail);

        /// <summary>
        /// Lists only types not yet in AllBlocks; with no list, Any yields null, which is not true,
        /// so every type is offered.
        /// </summary>
        private IEnumerable<KeyValuePair<string, Functions.FunctionConfig.BlockTypeInfo>> AvailableBlockTypes =>
            Functions.FunctionConfig.BlockTypes.Where(bt =>            
                AllBlocks?.Any(b => b.Type == bt.Key) != true);

        private void ShowAddBlockSelector()
        {
            ShowBlockSelector = true;
            StateHasChanged();
        }

        private void CancelBlockSelector()
        {
            ShowBlockSelector = false;
            StateHasChanged();
        }

        private async Task SelectBlockType(string blockType)
        {
            ShowBlockSelector = false;

            // Tabs mode appends and opens the block here; in other modes the parent creates it
            // through OnAddBlockType.
            if (AllBlocks != null && TabsMode)
            {
                // Create new block directly in the list
                var newBlock = Functions.FunctionBlockHelper.CreateBlock(blockType, AllBlocks.Count, null);
                AllBlocks.Add(newBlock);
                _activeTabIndex = AllBlocks.Count - 1;
                EditingBlock = newBlock;
                ShowSummary = false;
                StateHasChanged();
            }
            else
            {
                await OnAddBlockType.InvokeAsync(blockType);
            }
        }

        private async Task PrintSummary()
        {
            await OnPrint.InvokeAsync();
        }

        private async Task SendEmail()
        {
            await OnSendEmail.InvokeAsync();
        }

        // === Timeline Time Options ===

        private List<Controls.SelectOption<string>> TimelineTimeOptions =>
            Functions.FunctionConfig.GetTimelineTimeOptions(AvailableTimes, StartTime, EndTime);

        // === Event Type Options ===

        private List<Controls.SelectOption<string>> EventTypeOptions =>
            Functions.FunctionConfig.GetEventTypeOptions(L);

        // === Current block data accessors ===

        private string GetBlockDataLocal(string key)
        {
            // Empty string and false stand in for missing values when no block is open, so
            // bindings never see a null block.
            if (EditingBlock == null) return "";
            return Functions.FunctionBlockHelper.GetBlockData(EditingBlock, key);
        }

        private void SetBlockDataLocal(string key, string value)
        {
            if (EditingBlock != null)
            {
                Functions.FunctionBlockHelper.SetBlockData(EditingBlock, key, value);
            }
        }

        private bool? GetBlockBoolLocal(string key)
        {
            if (EditingBlock == null) return false;
            return Functions.FunctionBlockHelper.GetBlockBool(EditingBlock, key);
        }

        private void SetBlockBoolLocal(string key, bool? value)
        {
            if (EditingBlock != null)
            {
                Functions.FunctionBlockHelper.SetBlockBool(EditingBlock, key, value);
            }
        }

        // === Item management ===

        private async Task AddBlockItem()
        {
            if (EditingBlock == null) return;
            Functions.FunctionBlockHelper.AddEmptyItem(EditingBlock);
            StateHasChanged();

            // Auto-focus the new row's first dropdown after DOM update
            await Task.Delay(50);
            // Only these item-list types have a container to search; for any other type no focus
            // is set.
            var selector = EditingBlock.Type switch
            {
                "timeline"  => ".fn-timeline-list",
                "menu"      => ".fn-menu",
                "drinks"    => ".fn-drinks",
                "equipment" => ".fn-equipment",
                _ => null
            };
            if (selector != null)
            {
                // The script focuses the last dropdown trigger in the container, which is the row
                // just added.
                await JS.InvokeVoidAsync("eval", $@"
                (function() {{
                    var triggers = document.querySelectorAll('{selector} .tx-select-trigger');
                    if (triggers.length > 0) triggers[triggers.length - 1].focus();
                }})()
            ");
            }
        }

        private void RemoveBlockItem(ResFunctionBlockItem item)
        {
            // Null-conditional calls make this a no-op when no block or item list exists.
            EditingBlock?.Items?.Remove(item);
            StateHasChanged();
        }

        private async Task OnTimelineTimeChanged(ResFunctionBlockItem item, string? newValue)
        {
            var items = EditingBlock?.Items;
            if (items == null) return;

            // Empty times sort as "zzz" so they rank after filled ones; ranks are taken before and
            // after the change, and the list itself is not reordered.
            int sortedPos = items.OrderBy(i => string.IsNullOrEmpty(i.Value) ? "zzz" : i.Value)
                                 .ToList().IndexOf(item);
            item.Value = newValue ?? "";
            int newSorted = items.OrderBy(i => string.IsNullOrEmpty(i.Value) ? "zzz" : i.Value)
                                 .ToList().IndexOf(item);

            // Only a change of rank highlights the row: changing the second of 09:00 and 12:00 to
            // 08:00 moves it from 1 to 0 and highlights it for 1.2 s.
            if (sortedPos != newSorted)
            {
                _highlightedTimelineItem = item;
                StateHasChanged();
                await Task.Delay(1200);
                _highlightedTimelineItem = null;
                StateHasChanged();
            }
        }

        // === Total Calculation ===

        private double GetItemsTotalLocal()
        {
            // Totals come from FunctionBlockHelper; the grand total covers all of AllBlocks, not
            // just the open block.
            return Functions.FunctionBlockHelper.GetItemsTotal(EditingBlock);
        }

        private double GetGrandTotalLocal()
        {
            return Functions.FunctionBlockHelper.GetGrandTotal(AllBlocks);
        }

        // === Dropdown option lists ===

        private List<Controls.SelectOption<string>> SetupStyleOptions =>
            Functions.FunctionConfig.GetSetupStyleOptions(L);

        private List<Controls.SelectOption<string>> MenuCourseOptions =>
            Functions.FunctionConfig.GetMenuCourseOptions(L);

        private List<Controls.SelectOption<string>> DrinkCategoryOptions =>
            Functions.FunctionConfig.GetDrinkCategoryOptions(L);

        private List<Controls.SelectOption<string>> PaymentMethodOptions =>
            Functions.FunctionConfig.GetPaymentMethodOptions(L);
    }
}
