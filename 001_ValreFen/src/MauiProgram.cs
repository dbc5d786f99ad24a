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
        builder.Services.AddBlazoredLocalStorage();

        // One instance per app: the window, the scanner, the package files and the one event stream.
        builder.Services.AddSingleton<IFullscreenService, FullscreenService>();
        builder.Services.AddSingleton<IQrScannerService, QrScannerService>();
        builder.Services.AddSingleton<IAppPackageFileProvider, MauiAppPackageFileProvider>();
        builder.Services.AddSingleton<SseEventService>();

        // These use the page's JS runtime or navigation, which live in the BlazorWebView's scope;
        // a BlazorWebView keeps one scope for its whole life, so each is still one per app.
        builder.Services.AddScoped<LocalizationService>();
        builder.Services.AddScoped<ILocalizationService>(sp => sp.GetRequiredService<LocalizationService>());
        builder.Services.AddScoped<AppUtils>();
        builder.Services.AddScoped<GastronomyStorage>();
        builder.Services.AddScoped<ReservationService>();
        builder.Services.AddScoped<ReservationActionService>();
        builder.Services.AddScoped<HelpService>();
        builder.Services.AddScoped<TourService>();
        builder.Services.AddScoped<ModalStackService>();

        return builder.Build();
    }
}
