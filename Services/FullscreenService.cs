using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace ValreFen.Services;

/// <summary>
/// Window modes of the app's MAUI window. Only a desktop window (Mac Catalyst, Windows) with a
/// platform view can change its bounds; elsewhere, and on a host without a platform window,
/// IsSupported is false. Maximized and Fullscreen both fill the main display.
/// </summary>
public class FullscreenService : IFullscreenService
{
    private WindowMode _mode = WindowMode.Normal;
    private Rect? _normalBounds;

    private static Window? Window => Application.Current?.Windows.FirstOrDefault();

    public bool IsSupported =>
        (OperatingSystem.IsMacCatalyst() || OperatingSystem.IsWindows()) && Window?.Handler?.PlatformView != null;

    public bool IsFullscreen => _mode == WindowMode.Fullscreen;

    public void Toggle() => SetFullscreen(!IsFullscreen);

    public void SetFullscreen(bool fullscreen) => SetWindowMode(fullscreen ? WindowMode.Fullscreen : WindowMode.Normal);

    public void SetWindowMode(WindowMode mode)
    {
        var window = Window;
        if (!IsSupported || window == null) return;

        if (mode == WindowMode.Normal)
        {
            if (_normalBounds is Rect bounds)
            {
                window.X = bounds.X;
                window.Y = bounds.Y;
                window.Width = bounds.Width;
                window.Height = bounds.Height;
            }
        }
        else
        {
            // The normal bounds are kept from the last time the window left the normal mode.
            if (_mode == WindowMode.Normal)
            {
                _normalBounds = new Rect(window.X, window.Y, window.Width, window.Height);
            }
            var display = DeviceDisplay.Current.MainDisplayInfo;
            window.X = 0;
            window.Y = 0;
            window.Width = display.Width / display.Density;
            window.Height = display.Height / display.Density;
        }
        _mode = mode;
    }
}
