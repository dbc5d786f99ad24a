/*
 * Frames routed pages that use the default layout with a tab title, a toggleable sidebar menu, a
 * header with two section outlets, the page body, a footer outlet and a modal outlet, plus shared
 * dialogs, a guided tour and a what's-new modal. The layout cascades itself to descendants, so
 * pages can reach its public members. HasFooter decides whether the footer shows. It is set from
 * the routed page in OnParametersSet and from the target URL when navigation begins. After the
 * first render the layout loads localization, restores the stored window mode and may open the
 * what's-new modal.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using ValreFen.Components.Controls;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Services;

namespace ValreFen.Components.Layout;

public class MainLayout : LayoutComponentBase, IDisposable {
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private IFullscreenService FullscreenService { get; set; } = null!;
    [Inject] private Microsoft.JSInterop.IJSRuntime JS { get; set; } = null!;
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;
    
    /// <summary>
    /// Handle for the location-changing handler registered in OnInitialized; disposing the layout
    /// disposes it, removing the handler.
    /// </summary>
    private IDisposable registration;
    /// <summary>
    /// Drives the footer-show/footer-hide class on the page div; reset to false on each parameter
    /// set.
    /// </summary>
    public bool HasFooter { get; set; } = false;
    /// <summary>
    /// Filled by reference capture during rendering, so it is only usable from OnAfterRenderAsync
    /// onward.
    /// </summary>
    private WhatsNewModal whatsNewModal;

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => {
            // The tab title shows "<name> - Selretor" when a gastronomy is selected, otherwise just
            // "Selretor".
            var gastronomyName = App.Current.SelectedGastronomy?.Name;
            titleBuilder.AddContent(2, !string.IsNullOrEmpty(gastronomyName) ? gastronomyName + " - Selretor" : "Selretor");
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n");
        // Cascades this layout instance to all content below, including the routed page, so
        // descendants can call ToggleMenu, CloseMenu or set HasFooter.
        builder.OpenComponent<CascadingValue<MainLayout>>(4);
        builder.AddComponentParameter(5, "Value", this);
        builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(content => {
            content.OpenElement(7, "div");
            // Example: menu open and HasFooter true give the class "page menu-open footer-show".
            content.AddAttribute(8, "class", "page " + (menuOpen ? "menu-open" : "menu-closed") + " " + (HasFooter ? "footer-show" : "footer-hide"));
            content.AddAttribute(9, "b-4o0snugg8n");
            // The overlay exists only while the menu is open; clicking it closes the menu.
            if (menuOpen) {
                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "overlay");
                content.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseMenu));
                content.AddAttribute(13, "b-4o0snugg8n");
                content.CloseElement();
            }
            content.OpenElement(14, "div");
            content.AddAttribute(15, "class", "sidebar");
            content.AddAttribute(16, "b-4o0snugg8n");
            content.OpenComponent<NavMenu>(17);
            content.AddComponentParameter(18, "OnToggleMenu", EventCallback.Factory.Create(this, ToggleMenu));
            content.CloseComponent();
            content.CloseElement();
            content.AddMarkupContent(19, "\r\n\r\n        ");
            content.OpenElement(20, "main");
            content.AddAttribute(21, "b-4o0snugg8n");
            content.OpenElement(22, "div");
            content.AddAttribute(23, "class", "header-bar");
            content.AddAttribute(24, "b-4o0snugg8n");
            content.OpenElement(25, "div");
            content.AddAttribute(26, "class", "header-group");
            content.AddAttribute(27, "b-4o0snugg8n");
            content.OpenElement(28, "button");
            content.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleMenu));
            content.AddAttribute(30, "class", "header-button");
            content.AddAttribute(31, "b-4o0snugg8n");
            content.AddMarkupContent(32, "<i class=\"fa-solid fa-bars\" b-4o0snugg8n></i>");
            content.CloseElement();
            content.AddMarkupContent(33, "\r\n                    ");
            // Section outlets let pages place content into the header, footer and modal area
            // through SectionContent with a matching name.
            content.OpenComponent<SectionOutlet>(34);
            content.AddComponentParameter(35, "SectionName", "top-bar-left");
            content.CloseComponent();
            content.CloseElement();
            content.AddMarkupContent(36, "\r\n                ");
            content.OpenElement(37, "div");
            content.AddAttribute(38, "class", "header-group");
            content.AddAttribute(39, "b-4o0snugg8n");
            content.OpenComponent<SectionOutlet>(40);
            content.AddComponentParameter(41, "SectionName", "top-bar-right");
            content.CloseComponent();
            content.CloseElement();
            content.CloseElement();
            content.AddMarkupContent(42, "\r\n\r\n            ");
            content.OpenElement(43, "div");
            content.AddAttribute(44, "class", "main-content");
            content.AddAttribute(45, "b-4o0snugg8n");
            content.AddContent(46, Body);
            content.CloseElement();
            content.AddMarkupContent(47, "\r\n\r\n            ");
            content.OpenElement(48, "div");
            content.AddAttribute(49, "class", "main-footer");
            content.AddAttribute(50, "b-4o0snugg8n");
            content.OpenComponent<SectionOutlet>(51);
            content.AddComponentParameter(52, "SectionName", "main-footer");
            content.CloseComponent();
            content.CloseElement();
            content.AddMarkupContent(53, "\r\n\r\n            ");
            content.OpenComponent<SectionOutlet>(54);
            content.AddComponentParameter(55, "SectionName", "modal-root");
            content.CloseComponent();
            content.CloseElement();
            content.AddMarkupContent(56, "\r\n        \r\n        ");
            content.OpenComponent<TxDialog>(57);
            // Dialog instances are stored on AppUtils at each render, overwriting whatever another
            // layout stored there.
            content.AddComponentReferenceCapture(58, value => AppUtils.TxDialogInternal = (TxDialog)value);
            content.CloseComponent();
            content.AddMarkupContent(59, "\r\n        ");
            content.OpenComponent<TxLoginDialog>(60);
            content.AddComponentReferenceCapture(61, value => AppUtils.TxLoginDialogInternal = (TxLoginDialog)value);
            content.CloseComponent();
            content.AddMarkupContent(62, "\r\n        \r\n        ");
            content.OpenComponent<GuidedTour>(63);
            content.CloseComponent();
            content.AddMarkupContent(64, "\r\n        \r\n        ");
            content.OpenComponent<WhatsNewModal>(65);
            content.AddComponentReferenceCapture(66, value => whatsNewModal = (WhatsNewModal)value);
            content.CloseComponent();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
    
    protected override void OnInitialized() {
        registration = NavigationManager.RegisterLocationChangingHandler(OnLocationChanging);

        base.OnInitialized();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender) {
        if (firstRender) {
            // Everything here runs after the first render only, when JS interop is available and
            // whatsNewModal has been captured.
            await L.InitializeAsync();

            if (FullscreenService.IsSupported) {
                // The stored value may be a bool string: "true" becomes fullscreen and "false"
                // normal; null or any unknown value ends as WindowMode.Normal.
                var mode = await JS.InvokeAsync<string>("localStorage.getItem", "fullscreenMode");
                if (mode == "true") mode = "fullscreen";
                else if (mode == "false") mode = "normal";

                var windowMode = mode switch {
                    "fullscreen" => WindowMode.Fullscreen,
                    "maximized" => WindowMode.Maximized,
                    _ => WindowMode.Normal,
                };
                
                FullscreenService.SetWindowMode(windowMode);
            }

            // Shows the what's-new modal only when it reports it should; the closing
            // StateHasChanged redraws after localization and modal state change.
            if (await whatsNewModal.ShouldShowAsync()) {
                await whatsNewModal.Show();
            }
            
            StateHasChanged();
        }
    }

    protected override void OnParametersSet()
    {
        // Starts from false on every parameter set so a page without the flag never inherits the
        // previous page's footer.
        HasFooter = false;
        
        // The routed Body delegate targets the RouteView, whose RouteData names the page type. A
        // public static HasFooter field on that page turns the footer on, and a missing field or a
        // non-bool value leaves it off.
        if (Body?.Target is Microsoft.AspNetCore.Components.RouteView routeView) {
            var routeData = routeView.RouteData;
            var pageType = routeData.PageType;
            var fieldInfo = pageType.GetField("HasFooter");
            var value = fieldInfo?.GetValue(null);
            HasFooter = value is bool b && b;
        }
    }

    /// <summary>
    /// Whether the sidebar menu is open; toggled by the header button and by NavMenu through its
    /// OnToggleMenu callback.
    /// </summary>
    private bool menuOpen = false;

    /// <summary>
    /// Both menu methods call StateHasChanged so the layout redraws even when a descendant invokes
    /// them through the cascaded instance.
    /// </summary>
    public void ToggleMenu() {
        menuOpen = !menuOpen;
        StateHasChanged();
    }

    public void CloseMenu() {
        menuOpen = false;
        StateHasChanged();
    }    
    
    private ValueTask OnLocationChanging(LocationChangingContext context)
    {
        if (context.TargetLocation.IndexOf("/reservation") > 0) {
            HasFooter = true;
        }
        else {
            HasFooter = false;
        }
        
        return ValueTask.CompletedTask;
    }
    
    /// <summary>
    /// registration is null if the component is disposed before OnInitialized ran, hence the
    /// null-conditional call.
    /// </summary>
    void IDisposable.Dispose() => registration?.Dispose();
}
