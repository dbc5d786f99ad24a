/*
 * Lays out the pre-login screen. The routed page body sits inside a page/main wrapper, followed by
 * the two shared dialog components, whose instances are written onto AppUtils while rendering.
 * After the first render it initializes localization and renders again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;

namespace ValreFen.Components.Layout {

    public class LoginLayout : LayoutComponentBase {
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page");
            builder.AddAttribute(2, "b-9cpoz9levh");
            builder.OpenElement(3, "main");
            builder.AddAttribute(4, "b-9cpoz9levh");
            builder.AddContent(5, Body);
            builder.CloseElement();
            builder.AddMarkupContent(6, "\n    ");
            builder.OpenComponent<TxDialog>(7);
            // Each render stores the live dialog instance on AppUtils, the same slot MainLayout
            // fills, so whichever layout is active supplies it.
            builder.AddComponentReferenceCapture(8, value => AppUtils.TxDialogInternal = (TxDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(9, "\n    ");
            builder.OpenComponent<TxLoginDialog>(10);
            builder.AddComponentReferenceCapture(11, value => AppUtils.TxLoginDialogInternal = (TxLoginDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender) {
            if (firstRender) {
                // Runs only after the first render; the extra StateHasChanged redraws the layout
                // once localization is loaded.
                await L.InitializeAsync();
                StateHasChanged();
            }
        }    
        }
}
