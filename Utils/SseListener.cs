/*
 * Start runs RunAsync on the thread pool, so every event is raised from that background task. Each
 * pass of the loop opens one streaming GET and lets ReadEventsAsync read it until it ends or
 * fails, then waits and reconnects. ReadEventsAsync sets _lastEventId and _retryMs, which the next
 * pass uses. Dispose cancels the one token that stops both.
 */
using System.Net.Http.Headers;
using System.Text;

namespace ValreFen.Utils;

/// <summary>
/// Liest den Server-Sent-Events-Strom des Basismoduls (GET {basePath}/events) und meldet jedes
/// Ereignis als (Ereignistyp, JSON-Daten). Bricht die Verbindung ab, wird nach der vom Server
/// gesendeten "retry"-Zeit (Standard 3 s) neu verbunden, mit Last-Event-ID.
/// </summary>
public class SseListener : IDisposable
{
    public const string EventsPath = "/events";

    public event EventHandler<(string eventType, string jsonData)>? OnData;
    public event EventHandler? OnConnected;
    public event EventHandler? OnReconnected;
    public event EventHandler? OnDisconnected;

    public bool IsConnected { get; private set; }

    private readonly CancellationTokenSource _cts = new();
    private HttpClient? _client;
    private int _retryMs = 3000;
    private string? _lastEventId;
    private bool _everConnected;

    public void Start(string basePath, Dictionary<string, string> apiKeys, Dictionary<string, string> headers)
    {
        // The timeout is infinite, so only the token or a failing connection ends a request that
        // streams for hours.
        _client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        var url = basePath.TrimEnd('/') + EventsPath;
        _ = Task.Run(() => RunAsync(url, apiKeys, headers, _cts.Token));
    }

    private async Task RunAsync(string url, Dictionary<string, string> apiKeys, Dictionary<string, string> headers, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                foreach (var h in headers.Concat(apiKeys))
                    request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("text/event-stream"));
                // After the stream has sent an id, every later connection carries it so the server
                // can resume from there.
                if (_lastEventId != null)
                    request.Headers.TryAddWithoutValidation("Last-Event-ID", _lastEventId);

                // ResponseHeadersRead returns once the headers arrive instead of buffering a body
                // that does not end.
                using var response = await _client!.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, ct);
                response.EnsureSuccessStatusCode();
                using var stream = await response.Content.ReadAsStreamAsync(ct);
                using var reader = new StreamReader(stream, Encoding.UTF8);

                // Set only after a success status and an open stream; a failed attempt leaves it
                // false.
                IsConnected = true;
                (_everConnected ? OnReconnected : OnConnected)?.Invoke(this, EventArgs.Empty);
                _everConnected = true;

                // Returns when the server closes the stream; the loop then reports the disconnect
                // and retries.
                await ReadEventsAsync(reader, ct);
            }
            catch (Exception) when (!ct.IsCancellationRequested)
            {
                // Verbindung fehlgeschlagen oder abgebrochen: unten neu verbinden
            }
            catch (Exception)
            {
                break;
            }

            // OnDisconnected follows only a connection that was made, and not when Dispose caused
            // the end.
            if (IsConnected)
            {
                IsConnected = false;
                if (!ct.IsCancellationRequested)
                    OnDisconnected?.Invoke(this, EventArgs.Empty);
            }

            // _retryMs may have been changed by a "retry" field of the last stream.
            try { await Task.Delay(_retryMs, ct); }
            catch (OperationCanceledException) { break; }
        }
    }

    /// <summary>
    /// Ein Ereignis endet mit einer Leerzeile; mehrere "data:"-Zeilen werden mit "\n" verbunden,
    /// Zeilen mit ":" am Anfang sind Kommentare. Ohne "event:" ist der Typ "message".
    /// </summary>
    private async Task ReadEventsAsync(StreamReader reader, CancellationToken ct)
    {
        string? eventType = null;
        var data = new StringBuilder();
        // Kept apart from data.Length, so "data:" with an empty value still makes an event whose
        // data is an empty string.
        var hasData = false;

        while (await reader.ReadLineAsync(ct) is { } line)
        {
            if (line.Length == 0)
            {
                if (hasData)
                    OnData?.Invoke(this, (eventType ?? "message", data.ToString()));
                eventType = null;
                data.Clear();
                hasData = false;
                continue;
            }
            if (line[0] == ':') continue;

            var colon = line.IndexOf(':');
            var field = colon < 0 ? line : line[..colon];
            // Example: "event: EvtNote" gives field "event" and value "EvtNote", with only one
            // leading space dropped; a line without a colon is a field with an empty value.
            var value = colon < 0 ? "" : line[(colon + 1)..];
            if (value.StartsWith(' ')) value = value[1..];

            switch (field)
            {
                case "event": eventType = value; break;
                case "data":
                    if (hasData) data.Append('\n');
                    data.Append(value);
                    hasData = true;
                    break;
                case "id": _lastEventId = value; break;
                case "retry":
                    if (int.TryParse(value, out var ms) && ms >= 0) _retryMs = ms;
                    break;
            }
        }
    }

    public void Dispose()
    {
        // Cancelling the token ends a pending send, line read or Task.Delay in RunAsync; a second
        // Dispose returns here.
        if (_cts.IsCancellationRequested) return;
        _cts.Cancel();
        IsConnected = false;
        _client?.Dispose();
    }
}
