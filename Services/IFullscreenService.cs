/*
 * Window-control contract with support and state flags, a toggle, and a WindowMode whose default
 * value is Normal.
 */
namespace ValreFen.Services;

public interface IFullscreenService
{
    bool IsSupported { get; }
    bool IsFullscreen { get; }
    void Toggle();
    void SetFullscreen(bool fullscreen);
    void SetWindowMode(WindowMode mode);
}

public enum WindowMode
{
    Normal,
    Maximized,
    Fullscreen
}
