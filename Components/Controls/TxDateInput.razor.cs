/*
 * Shows the chosen date on a button, formatted by AppUtils, or the localized PleaseSelect text
 * when there is none, and opens a TxDatePicker under it on click. The picker starts at the chosen
 * date or today and is limited by MinDate and MaxDate. Picking a date sets SelectedDate, closes
 * the picker and then raises OnDateChanged, while cancel only closes it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

/// <summary>
/// Date field: a button shows the selected date and toggles a TxDatePicker. A picked date is set
/// locally and reported through OnDateChanged.
/// </summary>
public class TxDateInput : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    [Parameter] public string? Label { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public DateTime? SelectedDate { get; set; }
    [Parameter] public EventCallback<DateTime> OnDateChanged { get; set; }
    [Parameter] public DateTime? MinDate { get; set; }
    [Parameter] public DateTime? MaxDate { get; set; }

    /// <summary>
    /// Whether the picker is rendered. Only this component changes it, and each handler's
    /// completion re-renders the component.
    /// </summary>
    private bool ShowDatePicker;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "form-field " + Class);

        if (!string.IsNullOrEmpty(Label))
        {
            builder.OpenElement(2, "label");
            builder.AddContent(3, Label);
            builder.CloseElement();
        }

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "dateinput-container");
        builder.OpenElement(6, "button");
        builder.AddAttribute(7, "type", "button");
        builder.AddAttribute(8, "class", "btn");
        // A false value makes Blazor leave the disabled attribute out entirely.
        builder.AddAttribute(9, "disabled", Disabled);
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleDatePicker));
        builder.AddMarkupContent(11, "<i class=\"mdi mdi-calendar\"></i>");
        builder.OpenElement(12, "span");
        builder.AddAttribute(13, "class", "dateinput-text");
        builder.AddContent(14, SelectedDate.HasValue ? AppUtils.FormatUserDate(SelectedDate.Value) : L["PleaseSelect"]);
        builder.CloseElement();
        builder.CloseElement();

        if (ShowDatePicker)
        {
            builder.OpenComponent<TxDatePicker>(15);
            // Without a selection the picker opens on today's date.
            builder.AddComponentParameter(16, "InitialDate", SelectedDate ?? DateTime.Today);
            builder.AddComponentParameter(17, "OnDateSelected", EventCallback.Factory.Create<DateTime>(this, OnDateSelected));
            // Cancel only hides the picker. SelectedDate and OnDateChanged are left untouched.
            builder.AddComponentParameter(18, "OnCancel", EventCallback.Factory.Create(this, () => ShowDatePicker = false));
            builder.AddComponentParameter(19, "MinDate", MinDate);
            builder.AddComponentParameter(20, "MaxDate", MaxDate);
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private void ToggleDatePicker()
    {
        // A disabled field never opens the picker, even if a click event arrives.
        if (!Disabled) ShowDatePicker = !ShowDatePicker;
    }

    private async Task OnDateSelected(DateTime date)
    {
        // The parameter is overwritten locally so the button shows the pick at once. A later
        // parent render that passes its own SelectedDate replaces this value.
        SelectedDate = date;
        ShowDatePicker = false;
        await OnDateChanged.InvokeAsync(date);
    }
}
