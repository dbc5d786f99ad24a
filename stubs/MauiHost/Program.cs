// The MAUI platform's part, and no more, on a machine where no MAUI platform (iOS, Mac Catalyst)
// runs: it builds the app through MauiProgram as a platform would, has App create its window, and
// asks the BlazorWebView on that window's page to serve the app on the --urls address, where a
// browser shows it.
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;

namespace ValreFen.MauiHost;

public static class Program
{
    public static async Task Main(string[] args)
    {
        var web = await StartAsync(args);
        await web.WaitForShutdownAsync();
    }

    public static async Task<WebApplication> StartAsync(string[] args)
    {
        var (mauiApp, window) = CreateApp();
        var webView = window.Page!.GetVisualTreeDescendants().OfType<BlazorWebView>().Single();

        // The application name picks this program's static web assets (blazor.web.js) also when
        // StartAsync runs inside another process, such as the tests.
        return await webView.StartAsync(mauiApp.Services,
            [.. args, "--applicationName", typeof(Program).Assembly.GetName().Name!]);
    }

    /// <summary>Builds the app through MauiProgram and has App create its window.</summary>
    public static (MauiApp MauiApp, Window Window) CreateApp()
    {
        // MAUI dispatches changes of bound values through the platform's dispatcher.
        DispatcherProvider.SetCurrent(new HostDispatcherProvider());
        PlatformInfo.Install(typeof(App).Assembly);

        var mauiApp = MauiProgram.CreateMauiApp();
        var app = mauiApp.Services.GetRequiredService<IApplication>();
        return (mauiApp, (Window)app.CreateWindow(new ActivationState(new MauiContext(mauiApp.Services))));
    }

    private sealed class HostDispatcherProvider : IDispatcherProvider
    {
        private readonly HostDispatcher _dispatcher = new();

        public IDispatcher GetForCurrentThread() => _dispatcher;
    }

    // There is no UI thread here: work runs on the calling thread, delayed work on the thread pool.
    private sealed class HostDispatcher : IDispatcher
    {
        public bool IsDispatchRequired => false;

        public bool Dispatch(Action action)
        {
            action();
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => action());
            return true;
        }

        public IDispatcherTimer CreateTimer() => throw new NotSupportedException("This host has no dispatcher timer.");
    }
}
