using Blazored.LocalStorage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;
using ValreFen.Services;

namespace ValreFen;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();

        builder.Services.AddMauiBlazorWebView();
        builder.Services.AddAppServices();

        return builder.Build();
    }

    /// <summary>The services the components inject.</summary>
    public static IServiceCollection AddAppServices(this IServiceCollection services)
    {
        services.AddBlazoredLocalStorage();

        // One instance per app: the window, the scanner, the package files and the one event stream.
        services.AddSingleton<IFullscreenService, FullscreenService>();
        services.AddSingleton<IQrScannerService, QrScannerService>();
        services.AddSingleton<IAppPackageFileProvider, MauiAppPackageFileProvider>();
        services.AddSingleton<SseEventService>();

        // These use the page's JS runtime or navigation, which live in the BlazorWebView's scope;
        // a BlazorWebView keeps one scope for its whole life, so each is still one per app.
        services.AddScoped<LocalizationService>();
        services.AddScoped<ILocalizationService>(sp => sp.GetRequiredService<LocalizationService>());
        services.AddScoped<AppUtils>();
        services.AddScoped<GastronomyStorage>();
        services.AddScoped<ReservationService>();
        services.AddScoped<ReservationActionService>();
        services.AddScoped<HelpService>();
        services.AddScoped<TourService>();
        services.AddScoped<ModalStackService>();
        return services;
    }
}
