/*
 * Routes requests to page components. The Router scans the assembly holding MainLayout plus any
 * assemblies placed in RouteAssemblyProvider. It renders a matched page in a RouteView with
 * MainLayout as the default layout, then moves focus to the page's first h1.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Reflection;
using ValreFen.Components.Layout;

namespace ValreFen.Components;

public static class RouteAssemblyProvider {
    /// <summary>
    /// Read each time Routes renders, so assemblies must be assigned before then for their pages to
    /// be routable; null adds none.
    /// </summary>
    public static IEnumerable<Assembly>? AdditionalAssemblies { get; set; }
}

public class Routes : ComponentBase {
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Microsoft.AspNetCore.Components.Routing.Router>(0);
        __builder.AddComponentParameter(1, "AppAssembly", typeof(MainLayout).Assembly);
        __builder.AddComponentParameter(2, "AdditionalAssemblies", (IEnumerable<Assembly>?)RouteAssemblyProvider.AdditionalAssemblies);
        __builder.AddAttribute(3, "Found", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.RouteData>)((routeData) => __builder2 => {
            __builder2.OpenComponent<Microsoft.AspNetCore.Components.RouteView>(4);
            __builder2.AddComponentParameter(5, "RouteData", routeData);
            __builder2.AddComponentParameter(6, "DefaultLayout", typeof(MainLayout));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(7, "\n        ");
            // After each navigation, focus moves to the first element matching the h1 selector.
            __builder2.OpenComponent<Microsoft.AspNetCore.Components.Routing.FocusOnNavigate>(8);
            __builder2.AddComponentParameter(9, "RouteData", routeData);
            __builder2.AddComponentParameter(10, "Selector", "h1");
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
