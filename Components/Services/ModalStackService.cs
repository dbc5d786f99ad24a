using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;

namespace ValreFen.Components.Services;

/// <summary>
/// Stapel der offenen Modale. Wechselt die Seite (z.B. über den Zurück-Button), während Modale
/// offen sind, werden sie von oben nach unten geschlossen, damit keines über der neuen Seite
/// stehen bleibt.
/// </summary>
public class ModalStackService : IDisposable
{
    private readonly List<IModalInstance> _stack = new();
    private NavigationManager? _navigationManager;
    private string? _currentPath;

    public void Initialize(NavigationManager navigationManager)
    {
        if (_navigationManager != null) return;
        _navigationManager = navigationManager;
        _currentPath = PathOf(navigationManager.Uri);
        navigationManager.LocationChanged += OnLocationChanged;
    }

    public void Register(IModalInstance modal)
    {
        _stack.Remove(modal);
        _stack.Add(modal);
    }

    public void Unregister(IModalInstance modal)
    {
        _stack.Remove(modal);
    }

    private async void OnLocationChanged(object? sender, LocationChangedEventArgs e)
    {
        // Only a change of page counts; query changes (e.g. ?tour=) leave the modals open.
        var path = PathOf(e.Location);
        if (path == _currentPath) return;
        _currentPath = path;

        foreach (var modal in _stack.AsEnumerable().Reverse().ToList())
        {
            try { await modal.CloseAsync(viaBackButton: true); }
            catch (Exception) { /* Modal bereits entfernt */ }
        }
    }

    private static string PathOf(string uri) => new Uri(uri).AbsolutePath;

    public void Dispose()
    {
        if (_navigationManager != null)
            _navigationManager.LocationChanged -= OnLocationChanged;
    }
}
