/*
 * Shows a disconnection banner only after an SSE disconnect has lasted DisconnectDelayMs, 40
 * seconds, with no connect or reconnect event in between. Each disconnect cancels the pending
 * timer and starts a new one, while connect and reconnect cancel the timer and hide the banner at
 * once. A startup grace flag keeps the banner hidden until the first connect event or the first
 * full-length disconnect. Dispose stops the handlers and the timer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

public class ConnectionStatusBanner : ComponentBase, IDisposable
{
    private const string CssScope = "b-6v39rfd1nz";

    [Inject]
    private LocalizationService L { get; set; } = default!;
    [Inject]
    private AppUtils AppUtils { get; set; } = default!;

    private bool _isSseConnected = true;
    /// <summary>
    /// While this is true, the banner stays hidden even if the initial state is disconnected. A
    /// reconnect event does not clear it.
    /// </summary>
    private bool _startupGracePeriod = true;
    private bool _disposed;
    private CancellationTokenSource? _disconnectDelayCts;

    private const int DisconnectDelayMs = 40000;

    private bool ShowBanner => !_isSseConnected && !_startupGracePeriod;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!ShowBanner) return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "connection-status-banner disconnected");
        builder.AddAttribute(2, CssScope);
        builder.AddMarkupContent(3, $"<i class=\"mdi mdi-cloud-off-outline\" {CssScope}></i> ");
        builder.OpenElement(4, "span");
        builder.AddAttribute(5, CssScope);
        builder.AddContent(6, L["Connection_NoSseConnection"]);
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnInitialized()
    {
        _isSseConnected = AppUtils.IsSseConnected;

        AppUtils.OnSseDisconnected += OnSseDisconnected;
        AppUtils.OnSseReconnected += OnSseReconnected;
        AppUtils.OnSseConnected += OnSseConnected;
    }

    /// <summary>
    /// Declared async void because it is an event handler. Cancellation exceptions from the delay
    /// end it silently.
    /// </summary>
    private async void OnSseDisconnected(object? sender, EventArgs e)
    {
        if (_disposed) return;
        
        // Only the most recent disconnect's timer can ever show the banner.
        _disconnectDelayCts?.Cancel();
        _disconnectDelayCts = new CancellationTokenSource();

        try
        {
            await Task.Delay(DisconnectDelayMs, _disconnectDelayCts.Token);

            // The component may have been disposed while the delay was running.
            if (_disposed) return;

            _isSseConnected = false;
            _startupGracePeriod = false;
            // InvokeAsync moves the re-render onto the renderer's context, because the event may
            // arrive from elsewhere.
            await InvokeAsync(StateHasChanged);
        }
        catch (TaskCanceledException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    private async void OnSseReconnected(object? sender, EventArgs e)
    {
        if (_disposed) return;
        // An outage shorter than the delay therefore never shows the banner.
        _disconnectDelayCts?.Cancel();
        _isSseConnected = true;
        try
        {
            await InvokeAsync(StateHasChanged);
        }
        catch
        {
        }
    }

    private async void OnSseConnected(object? sender, EventArgs e)
    {
        if (_disposed) return;
        _disconnectDelayCts?.Cancel();
        _isSseConnected = true;
        _startupGracePeriod = false;
        try
        {
            await InvokeAsync(StateHasChanged);
        }
        catch
        {
        }
    }

    public void Dispose()
    {
        // Set first, so handlers that are already running return before touching the component.
        _disposed = true;
        _disconnectDelayCts?.Cancel();
        _disconnectDelayCts?.Dispose();
        AppUtils.OnSseDisconnected -= OnSseDisconnected;
        AppUtils.OnSseReconnected -= OnSseReconnected;
        AppUtils.OnSseConnected -= OnSseConnected;
    }
}
