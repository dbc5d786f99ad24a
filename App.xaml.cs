/*
 * Holds app-wide session state for a MAUI application: the chosen gastronomy, relay user and host,
 * remote endpoint and a per-launch client id. SetAuthConfiguration stores these values, makes the
 * given configuration the default, passes them to the shared instance, turns on keep-alive, runs
 * discovery and then raises AuthChanged. On window resume it records the time, raises AppResumed
 * and repeats discovery once relay values are set.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System.Text.Json;
using Microsoft.Maui.Storage;
using ValreFen.Utils;

namespace ValreFen;

public partial class App : Application
{
    public static Version RequiredApiVersion = new Version(1, 1, 3, 5);

    public static App? Current => Application.Current as App;
    public int? CurrentUserId { get; set; }
    public bool? MustLogin { get; set; }
    public bool IsForceUser { get; set; }
    public Version? ApiVersion { get; set; }
    public event EventHandler? AuthChanged;
    public event EventHandler? AppResumed;
    public DateTime? ResumedAt { get; private set; }
    /// <summary>
    /// True for less than three seconds after the last resume: 2.5 seconds after gives true, 3
    /// seconds gives false.
    /// </summary>
    public bool IsJustResumed => ResumedAt.HasValue &&
        (DateTime.Now - ResumedAt.Value).TotalSeconds < 3;
    public string CountryCode { get; set; } = "AT";
    public string SelectedRelayUser = "";
    public string SelectedRelayHost = "";
    public string SelectedRemoteEndpoint = "";
    /// <summary>
    /// Generated anew for each App instance.
    /// </summary>
    public Guid ClientId = Guid.NewGuid();
    public ObveVik.Model.ResGastronomy SelectedGastronomy = new ObveVik.Model.ResGastronomy();

    private BasismodulFinder _basismodulFinder;
    public App()
    {
        InitializeComponent();
        _basismodulFinder = new BasismodulFinder();
    }

    protected override Window CreateWindow(IActivationState? activationState)
    {
        var window = new Window(new MainPage());
        window.Resumed += async (s, e) =>
        {
            ResumedAt = DateTime.Now;
            AppResumed?.Invoke(this, EventArgs.Empty);
            // Both values stay empty until SetAuthConfiguration runs, so no discovery happens on
            // resume before that.
            if(!string.IsNullOrEmpty(SelectedRelayUser) && !string.IsNullOrEmpty(SelectedRelayHost))
            {
                await _basismodulFinder.TryDiscoverAsync(SelectedRelayUser, SelectedRelayHost);
            }
        };
        window.Destroying += (s, e) => Cleanup();
        return window;
    }

    private static void Cleanup()
    {
        // Static, so it reaches the finder through Current; if Current is not an App, nothing is
        // disposed.
        Current?._basismodulFinder?.Dispose();
    }

    public async Task SetAuthConfiguration(string relay_user, string relay_host, ObveVik.Model.ResGastronomy SelectedGastronomy, ObveVik.Client.Configuration config)
    {      
        // Publishes the name as an application resource under this key.
        Application.Current.Resources["SelectedGastronomyName"] = SelectedGastronomy.Name;
        this.SelectedGastronomy = SelectedGastronomy;
        SelectedRelayUser = relay_user;
        SelectedRelayHost = relay_host;
        SelectedRemoteEndpoint = config.BasePath;
        ObveVik.Client.Configuration.Default = config;

        await AppInstance.Shared.SetAuthConfiguration(relay_user, relay_host, SelectedGastronomy, config);

        config.ApiClient.RestClient.ConfigureWebRequest(r => { r.KeepAlive = true; });
        if(_basismodulFinder != null)
        {
            await _basismodulFinder.TryDiscoverAsync(relay_user, relay_host);
        }

        // Raised only after discovery has been awaited, so handlers run after it.
        AuthChanged?.Invoke(this, new EventArgs());
    }
}
