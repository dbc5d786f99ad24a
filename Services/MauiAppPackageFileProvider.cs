using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using ValreFen.Components.Services;

namespace ValreFen.Services
{
    /// <summary>
    /// Liest Dateien aus den eingebetteten MAUI-Ressourcen (Raw).
    /// </summary>
    public class MauiAppPackageFileProvider : IAppPackageFileProvider
    {
        private readonly Assembly _assembly;

        /// <summary>
        /// Resources are read from the assembly that contains this type.
        /// </summary>
        public MauiAppPackageFileProvider()
        {
            _assembly = typeof(MauiAppPackageFileProvider).Assembly;
        }

        public Task<Stream?> OpenFileAsync(string path)
        {
            // Pfad normalisieren fuer Ressourcen-Namen
            
            // Windows-Backslashes zu Forward-Slashes
            var normalized = path.Replace("\\", "/");
            
            // Letzten Teil des Pfads extrahieren (Dateiname)
            var parts = normalized.Split('/', StringSplitOptions.None);
            var fileName = parts[^1];
            
            // Ressourcen-Namen aus den Verzeichnissen und dem Dateinamen bilden
            var manifestResourceName = $"ValreFen.Resources.Raw.{string.Join(".", parts[..^1]).Replace("-", "_")}.{fileName}";
            
            // Dashes are replaced only in the folder part, so "docs/user-guide/a.pdf" becomes
            // "ValreFen.Resources.Raw.docs.user_guide.a.pdf".
            var stream = _assembly.GetManifestResourceStream(manifestResourceName);
            
            // Fallback: gesamten Pfad als Ressourcen-Namen verwenden
            if (stream == null)
            {
                 // A path with no folder builds a name containing "..", so only this fallback can
                 // match it, e.g. "ValreFen.Resources.Raw.a.pdf".
                 stream = _assembly.GetManifestResourceStream("ValreFen.Resources.Raw." + path.Replace("/", ".").Replace("-", "_"));
                 if (stream == null && parts.Length == 1)
                 {
                     stream = _assembly.GetManifestResourceStream("ValreFen.Resources.Raw." + fileName);
                 }
            }

            // Returns null when neither name exists; otherwise the caller disposes the stream.
            return Task.FromResult(stream);
        }
    }
}
