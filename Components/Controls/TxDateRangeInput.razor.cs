/*
 * Renders a labelled button that shows a summary of the date range and opens or closes a
 * TxDatePicker in range mode. A clear button appears when either date is set. The private
 * ShowDatePicker flag is the component's only state of its own: clicking the button flips it, and
 * a picker selection or cancel resets it. Chosen or cleared dates are written into StartDate and
 * EndDate, then reported through StartDateChanged, EndDateChanged and OnRangeChanged in that
 * order, so a parent can bind either end or listen to the pair.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls
{
    public class TxDateRangeInput : ComponentBase
    {
        private const string ScopeId = "b-2gzc01g375";

        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }
        
        [Parameter] public string Label { get; set; }
        [Parameter] public string Placeholder { get; set; }
        /// <summary>
        /// Used only when neither date is set; any non-null Placeholder takes the place of the
        /// localized default.
        /// </summary>
        private string DisplayPlaceholder => Placeholder ?? L["DateRange_SelectRange"];
        [Parameter] public string Class { get; set; }
        [Parameter] public string Style { get; set; }
        [Parameter] public bool Disabled { get; set; }
        [Parameter] public DateTime? StartDate { get; set; }
        [Parameter] public DateTime? EndDate { get; set; }
        
        // Two-way binding
        [Parameter] public EventCallback<DateTime?> StartDateChanged { get; set; }
        [Parameter] public EventCallback<DateTime?> EndDateChanged { get; set; }
        
        // Range change notification
        [Parameter] public EventCallback<(DateTime? StartDate, DateTime? EndDate)> OnRangeChanged { get; set; }

        [Parameter] public DateTime? MinDate { get; set; }
        [Parameter] public DateTime? MaxDate { get; set; }
        private bool ShowDatePicker = false;

        /// <summary>
        /// Sequence numbers belong to each source position, not to the order of rendering. The
        /// branches below therefore keep separate numbers, and these must stay stable for Blazor's
        /// diff to match elements across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-field " + Class);
            builder.AddAttribute(2, "style", Style);
            builder.AddAttribute(3, ScopeId);

            if (!string.IsNullOrEmpty(Label))
            {
                builder.OpenElement(4, "label");
                builder.AddAttribute(5, ScopeId);
                builder.AddContent(6, Label);
                builder.CloseElement();
            }

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "daterange-container");
            builder.AddAttribute(9, ScopeId);

            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "type", "button");
            builder.AddAttribute(12, "class", "btn");
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleDatePicker));
            builder.AddAttribute(14, "disabled", Disabled);
            builder.AddAttribute(15, ScopeId);
            builder.AddMarkupContent(16, "<i class=\"mdi mdi-calendar-range\" " + ScopeId + "></i>\r\n            ");

            builder.OpenElement(17, "span");
            builder.AddAttribute(18, "class", "daterange-text");
            builder.AddAttribute(19, ScopeId);
            // Computed before the text branches because the clear button further down shows
            // whenever at least one end is set, not only for a full range.
            bool hasAnyDate = StartDate.HasValue || EndDate.HasValue;
            // Four cases. With both dates the text is the two formatted dates joined by a dash.
            // With only a start date, the localized DateRange_From pattern is filled with the
            // formatted start as argument 0. With only an end date, DateRange_Until is filled the
            // same way. With neither date, the placeholder is shown.
            if (StartDate.HasValue && EndDate.HasValue)
            {
                builder.AddContent(20, AppUtils.FormatUserDate(StartDate.Value) + " – " + AppUtils.FormatUserDate(EndDate.Value));
            }
            else if (StartDate.HasValue)
            {
                builder.AddContent(21, string.Format(L["DateRange_From"], AppUtils.FormatUserDate(StartDate.Value)));
            }
            else if (EndDate.HasValue)
            {
                builder.AddContent(22, string.Format(L["DateRange_Until"], AppUtils.FormatUserDate(EndDate.Value)));
            }
            else
            {
                builder.AddContent(23, DisplayPlaceholder);
            }
            builder.CloseElement();

            if (hasAnyDate)
            {
                // This button sits inside the toggle button, which is only closed after it.
                builder.OpenElement(24, "button");
                builder.AddAttribute(25, "type", "button");
                builder.AddAttribute(26, "class", "daterange-clear");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearDates));
                // Stopping propagation keeps the click from bubbling to the surrounding toggle
                // button, so clearing does not also open or close the picker.
                builder.AddEventStopPropagationAttribute(28, "onclick", true);
                builder.AddAttribute(29, ScopeId);
                builder.AddMarkupContent(30, "<i class=\"mdi mdi-close\" " + ScopeId + "></i>");
                builder.CloseElement();
            }

            builder.CloseElement();

            if (ShowDatePicker)
            {
                // The picker is in the tree only while open. Removing it and adding it again gives
                // a new instance, seeded each time from the current dates.
                builder.OpenComponent<TxDatePicker>(31);
                builder.AddComponentParameter(32, "RangeMode", true);
                builder.AddComponentParameter(33, "InitialRangeStart", StartDate);
                builder.AddComponentParameter(34, "InitialRangeEnd", EndDate);
                // The calendar opens on the start date, else on the end date, else on today.
                builder.AddComponentParameter(35, "InitialDate", StartDate ?? EndDate ?? DateTime.Today);
                builder.AddComponentParameter(36, "OnRangeSelected", EventCallback.Factory.Create<(DateTime?, DateTime?)>(this, OnRangeSelection));
                builder.AddComponentParameter(37, "OnCancel", EventCallback.Factory.Create(this, OnDatePickerCancel));
                builder.AddComponentParameter(38, "MinDate", MinDate);
                builder.AddComponentParameter(39, "MaxDate", MaxDate);
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Assigns the parameters locally so the next render shows the new range before the parent
        /// passes it back, and closes the picker before any callback runs. The callbacks are
        /// awaited one after another, so a handler on OnRangeChanged runs only after the start and
        /// end callbacks have completed.
        /// </summary>
        private async Task OnRangeSelection((DateTime? StartDate, DateTime? EndDate) range)
        {
            StartDate = range.StartDate;
            EndDate = range.EndDate;
            ShowDatePicker = false;
            await StartDateChanged.InvokeAsync(StartDate);
            await EndDateChanged.InvokeAsync(EndDate);
            await OnRangeChanged.InvokeAsync(range);
        }

        private void ToggleDatePicker()
        {
            ShowDatePicker = !ShowDatePicker;
        }

        private void OnDatePickerCancel()
        {
            ShowDatePicker = false;
        }

        /// <summary>
        /// Leaves ShowDatePicker as it is, so an open picker stays open. Each single-date callback
        /// receives null, and OnRangeChanged receives the pair (null, null).
        /// </summary>
        private async Task ClearDates()
        {
            StartDate = null;
            EndDate = null;
            await StartDateChanged.InvokeAsync(null);
            await EndDateChanged.InvokeAsync(null);
            await OnRangeChanged.InvokeAsync((null, null));
        }
    }
}
