namespace ValreFen.Components.Services;

/// <summary>
/// Provider für andere Assemblies, Zugriff auf App-Package ausserhalb von Wwwroot
/// </summary>
public interface IAppPackageFileProvider
{
    /// <summary>
    /// Gibt Dateien im AppPackage ausserhalb der Wwwroot zurück
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    Task<Stream> OpenFileAsync(string path);
}
