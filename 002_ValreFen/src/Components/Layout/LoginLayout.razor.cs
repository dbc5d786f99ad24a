using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;

namespace ValreFen.Components.Layout {

    public class LoginLayout : LayoutComponentBase {
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder) {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "page");
            // The "b-…" attributes are CSS isolation scope ids. They must match the scoped
            // stylesheet or the layout styles will not apply.
            __builder.AddAttribute(2, "b-9cpoz9levh");
            __builder.OpenElement(3, "main");
            __builder.AddAttribute(4, "b-9cpoz9levh");
            __builder.AddContent(5, Body);
            __builder.CloseElement();
            __builder.AddMarkupContent(6, "\n    ");
            __builder.OpenComponent<TxDialog>(7);
            // Both dialogs register themselves with AppUtils, so shared code can open them while
            // this layout is active.
            __builder.AddComponentReferenceCapture(8, value => AppUtils.TxDialogInternal = (TxDialog)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(9, "\n    ");
            __builder.OpenComponent<TxLoginDialog>(10);
            __builder.AddComponentReferenceCapture(11, value => AppUtils.TxLoginDialogInternal = (TxLoginDialog)value);
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender) {
            if (firstRender) {
                // This runs after the first render because JS interop is not available while
                // prerendering. StateHasChanged then redraws the layout with the loaded texts.
                await L.InitializeAsync();
                StateHasChanged();
            }
        }    
        }
}
