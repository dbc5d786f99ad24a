using System.Net;
using System.Net.Sockets;

namespace ValreFen.Utils;

/// <summary>
/// Looks up the Basismodul of the selected connection: resolves the host name the REST client calls
/// (https://{relay_user}.{relay_host}) to its addresses. A lookup still running is cancelled by the
/// next one and by Dispose.
/// </summary>
public class BasismodulFinder : IDisposable
{
    private CancellationTokenSource? _cts;

    /// <returns>True when the host name resolves to at least one address.</returns>
    public async Task<bool> TryDiscoverAsync(string relay_user, string relay_host)
    {
        _cts?.Cancel();
        var cts = _cts = new CancellationTokenSource();
        try
        {
            var addresses = await Dns.GetHostAddressesAsync($"{relay_user}.{relay_host}", cts.Token);
            return addresses.Length > 0;
        }
        catch (Exception e) when (e is SocketException or OperationCanceledException or ArgumentException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        _cts?.Cancel();
        _cts = null;
    }
}
