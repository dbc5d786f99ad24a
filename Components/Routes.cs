/*
 * Builds in C# a Router that finds routable components in two assemblies. A matched route is
 * rendered through RouteView with MainLayout as the default layout, and FocusOnNavigate then moves
 * focus to the page heading.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace ValreFen.Components;

public class Routes : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The integer on each Open and Add call is a sequence number that Blazor uses to diff
        // render trees, so each call site keeps a fixed value.
        builder.OpenComponent<Router>(0);
        builder.AddComponentParameter(1, nameof(Router.AppAssembly), typeof(Layout.MainLayout).Assembly);
        // Routable components are also looked up in the assembly that contains MauiProgram.
        builder.AddComponentParameter(2, nameof(Router.AdditionalAssemblies), new[] { typeof(MauiProgram).Assembly });
        builder.AddComponentParameter(3, nameof(Router.Found), (RenderFragment<RouteData>)(routeData => content =>
        {
            content.OpenComponent<RouteView>(4);
            content.AddComponentParameter(5, nameof(RouteView.RouteData), routeData);
            content.AddComponentParameter(6, nameof(RouteView.DefaultLayout), typeof(Layout.MainLayout));
            content.CloseComponent();
            content.AddMarkupContent(7, "\n        ");
            content.OpenComponent<FocusOnNavigate>(8);
            content.AddComponentParameter(9, nameof(FocusOnNavigate.RouteData), routeData);
            // After each navigation, focus moves to the first element matching the CSS selector
            // h1.
            content.AddComponentParameter(10, nameof(FocusOnNavigate.Selector), "h1");
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
