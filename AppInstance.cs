using ObveVik.Client;
using ObveVik.Model;

namespace ValreFen;

/// <summary>
/// Gemeinsamer Zustand der angemeldeten Verbindung für die Bibliothek (ohne Zugriff auf App).
/// </summary>
public class AppInstance
{
    public static AppInstance Shared { get; } = new AppInstance();

    /// <summary>
    /// API-Version des verbundenen Basismoduls; null solange keine Verbindung geprüft wurde.
    /// </summary>
    public Version? ApiVersion { get; set; }

    public string RelayUser { get; private set; } = "";
    public string RelayHost { get; private set; } = "";
    public ResGastronomy? Gastronomy { get; private set; }
    public Configuration? Configuration { get; private set; }

    public Task SetAuthConfiguration(string relay_user, string relay_host, ResGastronomy gastronomy, Configuration config)
    {
        RelayUser = relay_user;
        RelayHost = relay_host;
        Gastronomy = gastronomy;
        Configuration = config;
        return Task.CompletedTask;
    }
}
