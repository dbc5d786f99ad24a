/*
 * A Blazor popup list for choosing one value of type T from Options, placed next to an anchor
 * element by JavaScript helpers and driven by mouse and keyboard. BuildRenderTree splits the
 * filtered options into a leading action group, a middle list that starts with an optional empty
 * entry, and a trailing action group. All rendered items share one numbering, so each element id
 * matches _activeIndex. OnParametersSet resets the highlight when the option count or Value
 * changes. OnAfterRenderAsync then places the popup, sets the highlight from the selected value
 * and refocuses the popup, while OnListKeyDown moves the highlight or makes a choice. A choice
 * goes to OnChoose or, for action options, to OnActionChoose; Escape and clicks on the backdrop go
 * to OnCancel.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Threading.Tasks;

namespace ValreFen.Components.Controls
{
    public class TxSelectPopup<T> : ComponentBase, IAsyncDisposable
    {
        #region Sistema UI y Referencias para Foco (Nuevas)
        [Inject] private IJSRuntime JS { get; set; } = default!;
        /// <summary>
        /// Ids are unique per instance, so several popups on one page do not clash, and the JS
        /// helpers find this popup and its list by these ids.
        /// </summary>
        private readonly string _popupId = $"txsel-pop-{Guid.NewGuid():N}";
        private readonly string _listId = $"txsel-list-{Guid.NewGuid():N}";
        /// <summary>
        /// Captured on the popup div, which has tabindex 0. It is focused after every render so key
        /// presses reach OnListKeyDown.
        /// </summary>
        private ElementReference _listRef; // Referencia para forzar el foco

        /// <summary>
        /// When not blank, Filtered keeps only options whose label contains the trimmed text,
        /// ignoring case.
        /// </summary>
        private string search = "";
        /// <summary>
        /// Position in the rendered numbering. 0 is the empty entry when ShowEmptyOption is on, and
        /// options follow from baseIndex in filtered order. -1 means no highlight yet;
        /// OnAfterRenderAsync then sets it from Value.
        /// </summary>
        private int _activeIndex = -1;
        /// <summary>
        /// True on the first render and after a parameter change, so the list centres the selection
        /// once. OnAfterRenderAsync clears it, and the keyboard handlers keep it false.
        /// </summary>
        private bool _centerSelectedNextRender = true;
        /// <summary>
        /// Characters typed close together, used for type-ahead. The MinValue timestamp makes the
        /// first key start with an empty buffer.
        /// </summary>
        private string _typeBuffer = "";
        private DateTime _typeBufferTs = DateTime.MinValue;
        private readonly TimeSpan _typeBufferReset = TimeSpan.FromMilliseconds(800);

        private const string ScopeAttribute = "b-4ze1ng3iu6";
        #endregion

        #region Parámetros
        [Parameter] public IEnumerable<SelectOption<T>>? Options { get; set; }
        [Parameter] public T? Value { get; set; }
        [Parameter] public string? Placeholder { get; set; }
        [Parameter] public bool ShowEmptyOption { get; set; } = false;
        [Parameter] public bool ShowSearch { get; set; } = false;
        [Parameter] public string EmptyLabel { get; set; } = "---";

        /// <summary>
        /// Falls back to "---" when the parameter is set to null, empty or whitespace.
        /// </summary>
        private string GetEmptyLabel()
        {
            if (!string.IsNullOrWhiteSpace(EmptyLabel)) return EmptyLabel;
            return "---";
        }

        /// <summary>
        /// Snapshot compared in OnParametersSet. The starting -1 makes the first call count as a
        /// change.
        /// </summary>
        private int _lastOptionsCount = -1;
        private T? _lastValue;

        [Parameter] public EventCallback<T?> OnChoose { get; set; }
        [Parameter] public EventCallback<T?> OnActionChoose { get; set; }
        [Parameter] public EventCallback OnCancel { get; set; }
        [Parameter] public string? AnchorId { get; set; }
        #endregion

        #region Renderizado
        /// <summary>
        /// Example: ShowEmptyOption is on and the filtered options are [A (action, no CssClass), B,
        /// C, D (CssClass "add-item")]. A goes to the top group, D to the bottom group, and B and C
        /// to the middle. The ids end in -i0 (empty entry), -i1 (A), -i2 (B), -i3 (C) and -i4 (D),
        /// which equals baseIndex plus each option's position in the filtered list.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tx-select-overlay");
            // A click on the backdrop outside the popup cancels.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
            builder.AddAttribute(3, ScopeAttribute);
            builder.CloseElement();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "id", _popupId);
            builder.AddAttribute(7, "class", "tx-select-modal popdown");
            builder.AddAttribute(8, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnListKeyDown));
            // Every keydown inside the popup has its browser default blocked and stops bubbling,
            // so arrows and Home/End do not scroll the page and keys act only through
            // OnListKeyDown.
            builder.AddEventPreventDefaultAttribute(9, "onkeydown", true);
            builder.AddEventStopPropagationAttribute(10, "onkeydown", true);
            builder.AddAttribute(11, "tabindex", "0");
            builder.AddAttribute(12, ScopeAttribute);
            builder.AddElementReferenceCapture(13, r => _listRef = r);

            var filtered = Filtered().ToList();
            // The top group is the leading run of action options with an empty CssClass. It ends
            // at the first option that fails either test.
            var topActions = filtered.TakeWhile(o => o.IsAction && string.IsNullOrEmpty(o.CssClass)).ToList();
            string[] bottomClasses = { "action-item", "add-item", "delete-item" };
            // The bottom group is the trailing run of what is left after the top group, counted
            // back from the end. Each option in it has a CssClass containing one of bottomClasses,
            // and IsAction is not required. The second Reverse restores the original order.
            var bottomActions = filtered.Skip(topActions.Count).Reverse()
                .TakeWhile(o => bottomClasses.Any(c => o.CssClass?.Contains(c) ?? false))
                .Reverse()
                .ToList();
            // The middle is everything between the two groups, so top, middle and bottom together
            // cover filtered once each and in order.
            var middle = filtered.Skip(topActions.Count)
                .Take(filtered.Count - topActions.Count - bottomActions.Count)
                .ToList();
            int baseIndex = ShowEmptyOption ? 1 : 0;

            if (topActions.Any())
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "tx-select-top");
                builder.AddAttribute(16, ScopeAttribute);
                for (int i = 0; i < topActions.Count; i++)
                {
                    var opt = topActions[i];
                    // Top items take indices from baseIndex, although they render above the list
                    // div that holds the empty entry at index 0.
                    RenderOption(builder, 17, opt, baseIndex + i, "action-item " + opt.CssClass);
                }
                builder.CloseElement();
            }

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "id", _listId);
            builder.AddAttribute(20, "class", "tx-select-list");
            builder.AddAttribute(21, "role", "listbox");
            builder.AddAttribute(22, ScopeAttribute);
            if (ShowEmptyOption)
            {
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "id", _listId + "-i0");
                // The empty entry shows as selected when Value equals default(T).
                builder.AddAttribute(25, "class", "tx-select-item " + (IsSelected(default) ? "selected" : null) + " " + (_activeIndex == 0 ? "active" : null));
                // The empty entry always reports default(T) through OnChoose, never through
                // OnActionChoose.
                builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Choose(default)));
                builder.AddAttribute(27, ScopeAttribute);
                builder.AddContent(28, GetEmptyLabel());
                builder.CloseElement();
            }
            for (int i = 0; i < middle.Count; i++)
            {
                var opt = middle[i];
                RenderOption(builder, 29, opt, baseIndex + topActions.Count + i, opt.CssClass);
            }
            builder.CloseElement();

            if (bottomActions.Any())
            {
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "tx-select-bottom");
                builder.AddAttribute(32, ScopeAttribute);
                for (int i = 0; i < bottomActions.Count; i++)
                {
                    var opt = bottomActions[i];
                    RenderOption(builder, 33, opt, baseIndex + topActions.Count + middle.Count + i,
                        (opt.IsAction ? "action-item" : null) + " " + opt.CssClass);
                }
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        private void RenderOption(RenderTreeBuilder builder, int sequence, SelectOption<T> opt, int index, string? extraClass)
        {
            // The region gives each option its own sequence-number space, so the inner numbers 0
            // to 13 do not clash across loop iterations.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", $"{_listId}-i{index}");
            builder.AddAttribute(2, "class", "tx-select-item " + (IsSelected(opt.Value) ? "selected" : null) + " " + (_activeIndex == index ? "active" : null) + " " + extraClass);
            builder.AddAttribute(3, "data-value", opt.Value?.ToString());
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChooseOption(opt)));
            builder.AddAttribute(5, ScopeAttribute);
            builder.OpenElement(6, "i");
            builder.AddAttribute(7, "class", "mdi " + opt.Icon + " tx-opt-icon");
            builder.AddAttribute(8, ScopeAttribute);
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n                ");
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "class", "tx-opt-label");
            builder.AddAttribute(12, ScopeAttribute);
            builder.AddContent(13, opt.Label);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
        #endregion

        #region Inner Parameter Sets
        /// <summary>
        /// Options.Count() walks the sequence on every parameter set. If the option count and Value
        /// are both unchanged, the highlight stays as it was, even when the options themselves
        /// differ.
        /// </summary>
        protected override void OnParametersSet()
        {
            int count = Options?.Count() ?? 0;

            bool changed = _lastOptionsCount != count || !EqualityComparer<T?>.Default.Equals(_lastValue, Value);
            if (changed)
            {
                _activeIndex = -1;
                _centerSelectedNextRender = true;

                _lastOptionsCount = count;
                _lastValue = Value;
            }
        }
        #endregion

        #region Render y Foco Forzado
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                // The popup is placed relative to AnchorId after every render, so it follows size
                // changes in its content.
                await JS.InvokeVoidAsync("TxUiHelper.place", AnchorId, _popupId, new
                {
                    margin = 6,
                    offset = 8,
                    minWidth = 160,
                    maxWidth = 400
                });
                await JS.InvokeVoidAsync("TxUiHelper.fitScrollableToViewport", _listId, new
                {
                    marginBottom = 12,
                    minHeight = 90,
                    maxHeight = 400,
                    center = _centerSelectedNextRender,
                    smooth = true
                });

                if (firstRender)
                {
                    // Auto-fit starts only once; DisposeAsync stops it with the same list id.
                    await JS.InvokeVoidAsync("TxUiHelper.autoFitStart", _listId, new
                    {
                        marginBottom = 12,
                        minHeight = 90,
                        maxHeight = 400,
                        center = false
                    });
                }

                // Example: ShowEmptyOption is on and Value matches filtered option 2, so
                // _activeIndex becomes 1 + 2 = 3. With no match it becomes 0, which is the empty
                // entry when shown and otherwise the first option. This assignment causes no
                // render, so the active class appears on the next render.
                if (_activeIndex < 0)
                {
                    var filtered = Filtered().ToList();
                    int baseIndex = ShowEmptyOption ? 1 : 0;
                    int sel = filtered.FindIndex(o => IsSelected(o.Value));

                    _activeIndex = sel >= 0
                        ? baseIndex + sel
                        : (ShowEmptyOption ? 0 : baseIndex);
                }

                // Refocusing after each render keeps keyboard input going to the popup.
                await _listRef.FocusAsync();
            }
            catch { }
            finally
            {
                // Clearing the flag in finally means centring happens at most once per reset, even
                // when a JS call throws.
                _centerSelectedNextRender = false;
            }
        }
        #endregion

        #region Keyboard Navigation
        /// <summary>
        /// Keys use the same numbering as rendering. Example: ShowEmptyOption is on and there are 3
        /// items, so allOptionsCount is 4 and the indices run 0 to 3. ArrowDown from -1 gives 0 and
        /// stops at 3; ArrowUp stops at 0.
        /// </summary>
        private async Task OnListKeyDown(KeyboardEventArgs e)
        {
            var items = Filtered().ToList();
            int allOptionsCount = items.Count + (ShowEmptyOption ? 1 : 0);
            if (allOptionsCount == 0) return;

            int baseIndex = ShowEmptyOption ? 1 : 0;

            switch (e.Key)
            {
                case "ArrowDown":
                    _activeIndex = Math.Min(_activeIndex + 1, allOptionsCount - 1);
                    _centerSelectedNextRender = false;
                    // Scrolls the newly highlighted element into view by its rendered id;
                    // StateHasChanged then moves the active class.
                    await JS.InvokeVoidAsync("TxUiHelper.scrollToIdInstant", $"{_listId}-i{_activeIndex}", "nearest");
                    StateHasChanged();
                    break;
                case "ArrowUp":
                    _activeIndex = Math.Max(_activeIndex - 1, 0);
                    _centerSelectedNextRender = false;
                    await JS.InvokeVoidAsync("TxUiHelper.scrollToIdInstant", $"{_listId}-i{_activeIndex}", "nearest");
                    StateHasChanged();
                    break;
                case "Home":
                    _activeIndex = 0;
                    _centerSelectedNextRender = false;
                    await JS.InvokeVoidAsync("TxUiHelper.scrollToIdInstant", $"{_listId}-i0", "nearest");
                    StateHasChanged();
                    break;
                case "End":
                    _activeIndex = allOptionsCount - 1;
                    _centerSelectedNextRender = false;
                    await JS.InvokeVoidAsync("TxUiHelper.scrollToIdInstant", $"{_listId}-i{_activeIndex}", "nearest");
                    StateHasChanged();
                    break;
                case "Enter":
                    if (ShowEmptyOption && _activeIndex == 0) { await Choose(default); break; }
                    // Maps back to an item. Example: index 3 with the empty entry shown gives
                    // items[2]. Out-of-range values, such as -1 when nothing is highlighted, do
                    // nothing.
                    int itemIndex = _activeIndex - baseIndex;
                    if (itemIndex < 0 || itemIndex >= items.Count) break;
                    await ChooseOption(items[itemIndex]);
                    break;
                case "Escape":
                    await OnCancel.InvokeAsync();
                    break;
                default:
                    if (IsTypeChar(e)) await HandleTypeAheadAsync(e.Key, items, baseIndex);
                    break;
            }
        }

        /// <summary>
        /// Only single printable characters without Ctrl, Alt or Meta count. Named keys such as
        /// "Tab" or "F1" have longer Key strings and are rejected.
        /// </summary>
        private static bool IsTypeChar(KeyboardEventArgs e)
        {
            if (e.CtrlKey || e.AltKey || e.MetaKey) return false;
            if (string.IsNullOrEmpty(e.Key) || e.Key.Length != 1) return false;
            return !char.IsControl(e.Key[0]);
        }

        private async Task HandleTypeAheadAsync(string key, List<SelectOption<T>> items, int baseIndex)
        {
            var now = DateTime.UtcNow;
            // A gap longer than _typeBufferReset (800 ms) starts a new buffer.
            if (now - _typeBufferTs > _typeBufferReset) _typeBuffer = "";
            _typeBufferTs = now;
            _typeBuffer += key;

            // First looks for the first item that matches the whole buffer, so typing "ba" quickly
            // jumps to a label starting with "ba".
            int matchIndex = items.FindIndex(o => MatchesLabelStart(o.Label, _typeBuffer));

            // If the same character is repeated, the highlight cycles through items starting with
            // it. Example: with labels Apple, Avocado and Banana and Apple highlighted, "aa"
            // matches no label, so the search starts after Apple and lands on Avocado. "aaa" finds
            // nothing after Avocado, wraps around and returns to Apple.
            if (matchIndex < 0 && _typeBuffer.Length > 1 && _typeBuffer.All(c => c == _typeBuffer[0]))
            {
                var first = _typeBuffer[0].ToString();
                // The floor of -1 makes the search start at the first item when the empty entry is
                // highlighted or nothing is.
                int from = Math.Max(_activeIndex - baseIndex, -1);
                matchIndex = items.FindIndex(from + 1, o => MatchesLabelStart(o.Label, first));
                if (matchIndex < 0) matchIndex = items.FindIndex(o => MatchesLabelStart(o.Label, first));
            }

            // The empty entry is only a fallback, used when no option matched the buffer.
            if (matchIndex < 0 && ShowEmptyOption && !string.IsNullOrWhiteSpace(EmptyLabel) && MatchesLabelStart(EmptyLabel, _typeBuffer)) _activeIndex = 0;
            if (matchIndex >= 0) _activeIndex = baseIndex + matchIndex;

            // Without a match the highlight stays where it was and is scrolled into view again;
            // while it is still -1, nothing happens.
            if (_activeIndex >= 0)
            {
                _centerSelectedNextRender = false;
                await JS.InvokeVoidAsync("TxUiHelper.scrollToIdInstant", $"{_listId}-i{_activeIndex}", "nearest");
                StateHasChanged();
            }
        }
        #endregion

        #region Text Normalization Helpers
        /// <summary>
        /// Example: "Línea" becomes "linea". FormD splits í into i plus a combining accent, the
        /// accent is dropped as a non-spacing mark, letters are lowercased invariantly, and the
        /// result is recomposed.
        /// </summary>
        private static string NormalizeForSearch(string? s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            var formD = s.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder(formD.Length);
            foreach (var ch in formD)
            {
                var uc = CharUnicodeInfo.GetUnicodeCategory(ch);
                if (uc != UnicodeCategory.NonSpacingMark)
                    sb.Append(char.ToLowerInvariant(ch));
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        private static string AlnumOnly(string? s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            var sb = new StringBuilder(s.Length);
            foreach (var ch in s)
                if (char.IsLetterOrDigit(ch)) sb.Append(ch);
            return sb.ToString();
        }

        private static string DigitsOnly(string? s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            var sb = new StringBuilder(s.Length);
            foreach (var ch in s)
                if (char.IsDigit(ch)) sb.Append(ch);
            return sb.ToString();
        }

        /// <summary>
        /// Both strings are compared after accent stripping and lowercasing. Only the letters and
        /// digits of the needle are used. It matches at the label start, at the start of any word,
        /// or as a prefix of the label's digits.
        /// </summary>
        private static bool MatchesLabelStart(string label, string needleRaw)
        {
            if (string.IsNullOrEmpty(label)) return false;

            var l = NormalizeForSearch(label);
            var n = NormalizeForSearch(needleRaw);

            var nAlnum = AlnumOnly(n);
            // A needle with no letters or digits, such as "-" or " ", never matches.
            if (string.IsNullOrEmpty(nAlnum)) return false;

            if (l.StartsWith(nAlnum, StringComparison.Ordinal)) return true;

            // Words are runs of letters and digits. Example: "linea 12-345" gives the words linea,
            // 12 and 345, so the needles "12" and "345" both match.
            int i = 0, len = l.Length;
            while (i < len)
            {
                while (i < len && !char.IsLetterOrDigit(l[i])) i++;
                if (i >= len) break;

                int start = i;
                while (i < len && char.IsLetterOrDigit(l[i])) i++;

                if (l.AsSpan(start, i - start).StartsWith(nAlnum.AsSpan(), StringComparison.Ordinal))
                    return true;
            }

            // Digits fallback: the needle "12345" matches "Línea 12-345", because the label's
            // digits are "12345" even though no single word starts with it.
            var lDigits = DigitsOnly(l);
            var nDigits = DigitsOnly(n);
            if (!string.IsNullOrEmpty(nDigits) && lDigits.StartsWith(nDigits, StringComparison.Ordinal))
                return true;

            return false;
        }

        private static bool WordStartsWith(string? text, string needleNorm)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(needleNorm)) return false;
            var hay = NormalizeForSearch(text);
            if (hay.StartsWith(needleNorm, StringComparison.Ordinal)) return true;

            int i = 0, len = hay.Length;
            while (i < len)
            {
                while (i < len && !char.IsLetterOrDigit(hay[i])) i++;
                if (i >= len) break;
                int start = i;
                while (i < len && char.IsLetterOrDigit(hay[i])) i++;
                if (hay.AsSpan(start, i - start).StartsWith(needleNorm.AsSpan(), StringComparison.Ordinal))
                    return true;
            }
            return false;
        }
        #endregion

        #region Helper Fetchers
        /// <summary>
        /// Stops the auto-fit started on the first render; any error from the JS call is ignored.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            try { await JS.InvokeVoidAsync("TxUiHelper.autoFitStop", _listId); } catch { }
        }
        /// <summary>
        /// Evaluated lazily, in Options order. A null Options yields nothing, and while filtering,
        /// options with a null Label are left out.
        /// </summary>
        private IEnumerable<SelectOption<T>> Filtered()
        {
            if (Options is null) yield break;
            if (string.IsNullOrWhiteSpace(search))
            {
                foreach (var o in Options) yield return o;
                yield break;
            }
            var needle = search.Trim();
            foreach (var o in Options.Where(o => o.Label?.Contains(needle, StringComparison.OrdinalIgnoreCase) == true))
                yield return o;
        }

        private bool IsSelected(T? v) => EqualityComparer<T?>.Default.Equals(Value, v);

        /// <summary>
        /// Action options report through OnActionChoose and all others through OnChoose.
        /// </summary>
        private async Task Choose(T? v, bool isAction = false)
        {
            if (isAction) await OnActionChoose.InvokeAsync(v);
            else await OnChoose.InvokeAsync(v);
        }

        private async Task ChooseOption(SelectOption<T> opt) => await Choose(opt.Value, opt.IsAction);
        #endregion
    }
}
