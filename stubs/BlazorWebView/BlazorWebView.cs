// Stand-in for the NuGet package Microsoft.AspNetCore.Components.WebView.Maui (BlazorWebView for
// .NET MAUI), which is not served here and needs a platform web view. It holds only what the app
// names: BlazorWebView with HostPage and RootComponents, RootComponent and AddMauiBlazorWebView.
// In place of a native web view, StartAsync serves the host page and its static files over HTTP
// on the given (loopback) address and renders the root components through ASP.NET Core's
// interactive server rendering, with the services the app registered; a browser shows the app.
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui", "Microsoft.AspNetCore.Components.WebView.Maui")]

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    public class BlazorWebView : View
    {
        /// <summary>Path of the host page, relative to the app's folder (wwwroot/index.html).</summary>
        public string? HostPage { get; set; }

        public RootComponentsCollection RootComponents { get; } = new();

        /// <summary>
        /// Serves this view on the addresses named in <paramref name="args"/> (--urls ...), with the
        /// services of <paramref name="appServices"/>, the provider the MAUI app was built with.
        /// </summary>
        public async Task<WebApplication> StartAsync(IServiceProvider appServices, string[] args)
        {
            var hostPage = Path.Combine(AppContext.BaseDirectory, HostPage ?? "wwwroot/index.html");
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = AppContext.BaseDirectory,
                WebRootPath = Path.GetDirectoryName(hostPage),
            });
            // _framework/blazor.web.js comes from the host program's static web assets.
            builder.WebHost.UseStaticWebAssets();
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddRazorComponents().AddInteractiveServerComponents();
            AddAppServices(builder.Services, appServices);
            builder.Services.AddSingleton(new HostPageContent(hostPage, RootComponents.ToList()));

            var app = builder.Build();
            app.UseStaticFiles();
            app.UseAntiforgery();
            app.MapRazorComponents<HostPageComponent>()
                .AddInteractiveServerRenderMode()
                .AddAdditionalAssemblies(RootComponents.Select(c => c.ComponentType!.Assembly).Distinct().ToArray());
            await app.StartAsync();
            return app;
        }

        // Every service the app registered, except those the web host registers itself. An app
        // singleton stays one instance: the web host hands out the app's own.
        private static void AddAppServices(IServiceCollection web, IServiceProvider appServices)
        {
            var present = web.Select(d => d.ServiceType).ToHashSet();
            var registered = appServices.GetRequiredService<RegisteredServices>().Services;
            foreach (var group in registered.Where(d => !present.Contains(d.ServiceType)).GroupBy(d => d.ServiceType))
            {
                var single = group.Count() == 1 ? group.First() : null;
                if (single is { Lifetime: ServiceLifetime.Singleton, IsKeyedService: false } && !single.ServiceType.IsGenericTypeDefinition)
                {
                    web.AddSingleton(single.ServiceType, _ => appServices.GetRequiredService(single.ServiceType));
                }
                else
                {
                    foreach (var d in group) web.Add(d);
                }
            }
        }
    }

    public class RootComponent
    {
        /// <summary>CSS selector of the host page element the component renders into ("#app").</summary>
        public string? Selector { get; set; }

        public Type? ComponentType { get; set; }
    }

    public class RootComponentsCollection : ObservableCollection<RootComponent>
    {
    }

    internal sealed record RegisteredServices(IServiceCollection Services);

    internal sealed record HostPageContent(string Path, List<RootComponent> RootComponents);
}

namespace Microsoft.Extensions.DependencyInjection
{
    using Microsoft.AspNetCore.Components.WebView.Maui;

    public static class BlazorWebViewServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the component services (NavigationManager, IJSRuntime, ...) and keeps the app's
        /// service list for the BlazorWebView's web host.
        /// </summary>
        public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services)
        {
            services.AddRazorComponents();
            services.AddSingleton(new RegisteredServices(services));
            return services;
        }
    }
}
