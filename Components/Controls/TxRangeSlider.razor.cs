/*
 * Renders a two-handle integer range slider from two stacked HTML range inputs over a track, with
 * a highlighted band and value labels placed by percentages. ValueMin and ValueMax use null to
 * mean "at the bound", so a range covering Min to Max is reported as (null, null). The component
 * never assigns ValueMin or ValueMax itself: input events only raise ValueMinChanged and
 * ValueMaxChanged, and the handles and labels move once the parent passes the new values back.
 * Dragging one handle past the other swaps their roles instead of rejecting the value.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValreFen.Components.Controls
{
    public class TxRangeSlider : ComponentBase
    {
        private const string ScopeId = "b-9e1ix44s6y";

        [Parameter] public int Min { get; set; } = 0;
        [Parameter] public int Max { get; set; } = 100;
        [Parameter] public int Step { get; set; } = 1;
        
        [Parameter] public int? ValueMin { get; set; }  // null = Min
        [Parameter] public int? ValueMax { get; set; }  // null = Max

        [Parameter] public string Class { get; set; }
        
        [Parameter] public EventCallback<int?> ValueMinChanged { get; set; }
        [Parameter] public EventCallback<int?> ValueMaxChanged { get; set; }
        /// <summary>
        /// When set, turns each displayed value into its label text; otherwise the plain number is
        /// shown.
        /// </summary>
        [Parameter] public Func<int, string> FormatFunc { get; set; }

        private int CurrentMin => ValueMin ?? Min;
        private int CurrentMax => ValueMax ?? Max;
        /// <summary>
        /// Position of the low handle as a percentage of the track. For example, Min 0, Max 200 and
        /// a current minimum of 50 give 25. When Max is not above Min the division is skipped, and
        /// the handles sit at 0 and 100.
        /// </summary>
        private double MinPercent => Max > Min ? (CurrentMin - Min) / (double)(Max - Min) * 100 : 0;
        private double MaxPercent => Max > Min ? (CurrentMax - Min) / (double)(Max - Min) * 100 : 100;
        /// <summary>
        /// Min and Abs keep the band drawable even if the minimum lies above the maximum:
        /// percentages of 70 and 40 still give left 40 and width 30.
        /// </summary>
        private double LeftPercent => Math.Min(MinPercent, MaxPercent);
        private double RangeWidth => Math.Abs(MaxPercent - MinPercent);
        /// <summary>
        /// Below 15 percent of the track width the two labels would overlap, so a single combined
        /// "min – max" label is drawn at the band's center instead.
        /// </summary>
        private bool LabelsOverlap => RangeWidth < 15; // Percent width threshold
        private double CenterPercent => (MinPercent + MaxPercent) / 2;

        /// <summary>
        /// Invariant culture keeps a dot as the decimal separator in the CSS whatever the server
        /// culture is. At most two decimals are written, so 33.3333 becomes "33.33".
        /// </summary>
        private static string Pct(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "tx-range-slider " + Class);
            builder.AddAttribute(2, ScopeId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "tx-range-slider-track");
            builder.AddAttribute(5, ScopeId);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "tx-range-slider-range");
            builder.AddAttribute(8, "style", "left: " + Pct(LeftPercent) + "%; width: " + Pct(RangeWidth) + "%;");
            builder.AddAttribute(9, ScopeId);
            builder.CloseElement();

            if (LabelsOverlap)
            {
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "tx-range-slider-label tx-range-slider-label-combined");
                builder.AddAttribute(12, "style", "left: " + Pct(CenterPercent) + "%;");
                builder.AddAttribute(13, ScopeId);
                builder.AddContent(14, FormatValue(CurrentMin));
                builder.AddMarkupContent(15, " – ");
                builder.AddContent(16, FormatValue(CurrentMax));
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "tx-range-slider-label tx-range-slider-label-min");
                builder.AddAttribute(19, "style", "left: " + Pct(MinPercent) + "%;");
                builder.AddAttribute(20, ScopeId);
                builder.AddContent(21, FormatValue(CurrentMin));
                builder.CloseElement();
                builder.AddMarkupContent(22, "\r\n            ");
                builder.OpenElement(23, "div");
                builder.AddAttribute(24, "class", "tx-range-slider-label tx-range-slider-label-max");
                builder.AddAttribute(25, "style", "left: " + Pct(MaxPercent) + "%;");
                builder.AddAttribute(26, ScopeId);
                builder.AddContent(27, FormatValue(CurrentMax));
                builder.CloseElement();
            }

            builder.OpenElement(28, "input");
            builder.AddAttribute(29, "type", "range");
            builder.AddAttribute(30, "class", "tx-range-slider-input tx-range-slider-min");
            builder.AddAttribute(31, "min", Min);
            builder.AddAttribute(32, "max", Max);
            builder.AddAttribute(33, "step", Step);
            builder.AddAttribute(34, "value", CurrentMin);
            // oninput fires on every movement while dragging, not only on release, so the parent
            // is notified continuously.
            builder.AddAttribute(35, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnMinChange));
            builder.AddAttribute(36, ScopeId);
            builder.CloseElement();
            builder.AddMarkupContent(37, "\r\n        ");

            builder.OpenElement(38, "input");
            builder.AddAttribute(39, "type", "range");
            builder.AddAttribute(40, "class", "tx-range-slider-input tx-range-slider-max");
            builder.AddAttribute(41, "min", Min);
            builder.AddAttribute(42, "max", Max);
            builder.AddAttribute(43, "step", Step);
            builder.AddAttribute(44, "value", CurrentMax);
            builder.AddAttribute(45, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnMaxChange));
            builder.AddAttribute(46, ScopeId);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private string FormatValue(int value)
        {
            return FormatFunc != null ? FormatFunc(value) : value.ToString();
        }

        private async Task OnMinChange(ChangeEventArgs e)
        {
            // Non-numeric input is ignored, and parsed values are clamped into Min..Max.
            if (int.TryParse(e.Value?.ToString(), out int val))
            {
                 val = Math.Max(Min, Math.Min(val, Max));
                 // Crossing example with Min 0, Max 100 and a current maximum of 60. Dragging the
                 // low handle to 70 sends min 60 and max 70. Dragging it to 100 sends max null,
                 // because the top bound is represented as null.
                 if (val > CurrentMax)
                 {
                     // Handles crossed: the old max becomes the new min, the dragged value the new max
                     await ValueMinChanged.InvokeAsync(CurrentMax > Min ? CurrentMax : null);
                     await ValueMaxChanged.InvokeAsync(val < Max ? val : null);
                 }
                 else 
                 {
                     // A value equal to Min is sent as null, keeping the rule that null means the
                     // bound.
                     await ValueMinChanged.InvokeAsync(val > Min ? val : null);
                 }
            }
        }

        private async Task OnMaxChange(ChangeEventArgs e)
        {
             if (int.TryParse(e.Value?.ToString(), out int val))
            {
                 val = Math.Max(Min, Math.Min(val, Max));
                 // Mirror of OnMinChange: with a current minimum of 40, dragging the high handle
                 // to 10 sends max 40 and min 10.
                 if (val < CurrentMin)
                 {
                     // Handles crossed: the old min becomes the new max, the dragged value the new min
                     await ValueMaxChanged.InvokeAsync(CurrentMin < Max ? CurrentMin : null);
                     await ValueMinChanged.InvokeAsync(val > Min ? val : null);
                 }
                 else 
                 {
                     await ValueMaxChanged.InvokeAsync(val < Max ? val : null);
                 }
            }
        }
    }
}
