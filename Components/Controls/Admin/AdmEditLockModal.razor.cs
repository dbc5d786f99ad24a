/*
 * Shows a small modal where an admin enters two optional whole-number limits, one for incoming and
 * one for concurrent, and returns them as a SelectedLockTimes result. The render tree is built by
 * hand around a ModalBase, with header, body and footer fragments, and captures a reference to it
 * in MBase. ShowAsync clears both inputs and returns the task from MBase.Show. Cancel sets a null
 * result, and Apply validates the values and then sets the result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls.Admin;

public class AdmEditLockModal : ComponentBase
{
    /// <summary>
    /// Assigned by the reference capture during rendering, so ShowAsync and both buttons depend on
    /// the component having rendered at least once.
    /// </summary>
    private ModalBase<SelectedLockTimes> MBase = default!;

    /// <summary>
    /// Null means the field was left empty, and that null is passed through unchanged in the
    /// result.
    /// </summary>
    private int? IncomingValue;
    private int? ConcurrentValue;

    [Inject]
    private LocalizationService L { get; set; } = default!;

    [Inject]
    private AppUtils AppUtils { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ModalBase<SelectedLockTimes>>(0);
        builder.AddComponentParameter(1, "Class", "modal--sm");
        builder.AddAttribute(2, "Header", (RenderFragment)(header =>
        {
            header.AddContent(3, L["Locks_EditSelectedSlots"]);
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<TxInput<int?>>(5);
            body.AddComponentParameter(6, "Label", L["Locks_LimitIncoming"]);
            body.AddComponentParameter(7, "Type", "number");
            body.AddComponentParameter(8, "Step", "1");
            body.AddComponentParameter(9, "Class", "s2");
            body.AddComponentParameter(10, "Value", IncomingValue);
            // Writes each edit back into the field, so Save reads the current input without a
            // separate bind step.
            body.AddComponentParameter(11, "ValueChanged",
                EventCallback.Factory.Create<int?>(this, value => IncomingValue = value));
            body.CloseComponent();
            body.AddMarkupContent(12, "\r\n        ");
            body.OpenComponent<TxInput<int?>>(13);
            body.AddComponentParameter(14, "Label", L["Locks_LimitConcurrent"]);
            body.AddComponentParameter(15, "Type", "number");
            body.AddComponentParameter(16, "Step", "1");
            body.AddComponentParameter(17, "Class", "s2");
            body.AddComponentParameter(18, "Value", ConcurrentValue);
            body.AddComponentParameter(19, "ValueChanged",
                EventCallback.Factory.Create<int?>(this, value => ConcurrentValue = value));
            body.CloseComponent();
        }));
        builder.AddAttribute(20, "Footer", (RenderFragment)(footer =>
        {
            footer.AddMarkupContent(21, "<div class=\"modal-footer-left\"></div>\r\n        ");
            footer.OpenElement(22, "div");
            footer.AddAttribute(23, "class", "modal-footer-right");
            footer.OpenElement(24, "button");
            footer.AddAttribute(25, "class", "btn");
            footer.AddAttribute(26, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.SetResult(null)));
            footer.AddContent(27, L["Cancel"]);
            footer.CloseElement();
            footer.AddMarkupContent(28, "\r\n            ");
            footer.OpenElement(29, "button");
            footer.AddAttribute(30, "class", "btn btn-primary");
            footer.AddAttribute(31, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, Save));
            footer.AddContent(32, L["Apply"]);
            footer.CloseElement();
            footer.CloseElement();
        }));
        // Without this capture MBase stays unassigned, and ShowAsync or either button would fail.
        builder.AddComponentReferenceCapture(33, value => MBase = (ModalBase<SelectedLockTimes>)value);
        builder.CloseComponent();
    }

    public Task<SelectedLockTimes?> ShowAsync()
    {
        // Clears both values so entries from a previous opening do not reappear.
        IncomingValue = null;
        ConcurrentValue = null;
        return MBase.Show();
    }

    private async Task Save()
    {
        // The ordering check runs only when both values are present. Incoming 5 with concurrent 3
        // shows a toast and leaves the modal open. Incoming 3 with concurrent 5, or two equal
        // values, is accepted.
        if (IncomingValue.HasValue && ConcurrentValue.HasValue)
        {
            var incoming = IncomingValue;
            var concurrent = ConcurrentValue;

            if (incoming > concurrent)
            {
                await AppUtils.ShowToast(
                    L["Error"],
                    L["Locks_IncomingMustBeLessThanConcurrent"],
                    AppUtils.ToastType.Info);
                return;
            }
        }
        MBase.SetResult(new()
        {
            IncomingValue = IncomingValue,
            ConcurrentValue = ConcurrentValue
        });
    }

    /// <summary>
    /// Result returned to the caller, where a null property means that limit was left blank.
    /// </summary>
    public class SelectedLockTimes
    {
        public int? IncomingValue { get; set; }
        public int? ConcurrentValue { get; set; }
    }
}
