extern alias basismodul;
using Bunit;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using ObveVik.Api;
using ObveVik.Client;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using Xunit;
using Stub = basismodul::Basismodul;

// The components call the API through the one static Configuration.Default, as in the app.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValreFen.Tests;

/// <summary>
/// A job test's world: the Basismodul replacement on loopback, the app built as the MAUI host
/// builds it (App.Current), signed in to the replacement's gastronomy, and bUnit with the services
/// that MauiProgram registers. A step finds its element and acts inside a wait (or an InvokeAsync):
/// bUnit runs a wait's check on the renderer's thread, so no render from a server answer comes in
/// between and leaves the action on an element that was replaced.
/// </summary>
public abstract class AppTestContext : BunitContext, IAsyncLifetime
{
    protected const string Key = "test-key";
    protected WebApplication Server = null!;
    protected Stub.Store Store = null!;
    protected LocalizationService L = null!;
    protected AppUtils AppUtils => Services.GetRequiredService<AppUtils>();

    // The pages load from a real server; a busy machine (CI) may need more than bUnit's default
    // second. bUnit's waits block their thread while RestSharp 106 waits on pool threads, so the
    // pool starts with enough of them.
    static AppTestContext()
    {
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        ThreadPool.SetMinThreads(64, 64);
    }

    private static readonly Lazy<App> app = new(() => { ValreFen.MauiHost.Program.CreateApp(); return App.Current!; });

    /// <summary>Start options of the replacement for a test class; its gateway stand-in stays off, messages stay queued.</summary>
    protected virtual string[] ServerArgs => [];

    public virtual async Task InitializeAsync()
    {
        Server = Stub.Server.Create(["--urls", "http://127.0.0.1:0", "--api-key", Key, "--gateway-delay", "0", .. ServerArgs], out Store);
        await Server.StartAsync();
        var config = new Configuration { BasePath = Server.Urls.First() };
        config.AddApiKey("x-api-key", Key);
        var gastronomy = (await new GastronomiesApi(config).GetGastronomiesAsyncWithHttpInfo()).Data.First();
        config.AddApiKey("x-gastro-id", gastronomy.Id);
        // A host started by another test made its own App the current one.
        Microsoft.Maui.Controls.Application.Current = app.Value;
        await app.Value.SetAuthConfiguration("basismodul", "dev.localhost", gastronomy, config);
        // As the sign-in does: the app takes the paths of the API version the server reports.
        AppInstance.Shared.ApiVersion = app.Value.ApiVersion = Version.Parse((await new VersionApi(config).GetVersionAsync()).Version);

        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddAppServices();
        L = Services.GetRequiredService<LocalizationService>();
        await L.InitializeAsync();
    }

    /// <summary>The app's dialog, where errors and questions go.</summary>
    protected IRenderedComponent<TxDialog> RenderDialog()
    {
        var dialog = Render<TxDialog>();
        AppUtils.TxDialogInternal = dialog.Instance;
        return dialog;
    }

    async Task IAsyncLifetime.DisposeAsync()
    {
        await base.DisposeAsync();
        await Server.DisposeAsync();
    }
}
