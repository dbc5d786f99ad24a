/*
 * Wraps one SSE listener connection and turns its raw (event type, JSON) pairs into typed events
 * that subscribers attach to. StartConnection reads the default API configuration, replaces any
 * existing listener, wires this class's handlers to a new one and starts it, while StopConnection
 * unwires and disposes it. Incoming data is routed by event-type name to the generic Dispatch,
 * which deserializes the JSON with Newtonsoft.Json and raises the matching event. Connection
 * changes are passed on as OnConnected, OnReconnected and OnDisconnected. A shared disposed flag
 * silences every handler and blocks restarting once Dispose has run.
 */
using Newtonsoft.Json;
using ValreFen.Utils;
using ObveVik.Client;
using ObveVik.Model;

namespace ValreFen.Components.Services
{
    /// <summary>
    /// Service für Server-Sent Events (SSE) Verbindung.
    /// Kapselt die SseListener-Logik und stellt Events über EventHandler bereit.
    /// </summary>
    public class SseEventService : IDisposable
    {
        // SSE Event-Felder
        private SseListener? listener;
        /// <summary>
        /// Set by Dispose and checked at the top of each handler, so callbacks that arrive during
        /// teardown raise nothing.
        /// </summary>
        private bool _disposed = false;
        
        // SSE Event-Handler (Server -> Client)
        public event EventHandler<EvtReservation>? OnEvtReservation;
        public event EventHandler<EvtReservationSeries>? OnEvtReservationSeries;
        public event EventHandler<EvtRoomsAndTables>? OnEvtRoomsAndTables;
        public event EventHandler<EvtOnlineLocks>? OnEvtOnlineLocks;
        public event EventHandler<EvtOnlineLimit>? OnEvtOnlineLimit;
        public event EventHandler<EvtOnlineCancellation>? OnEvtOnlineCancellation;
        public event EventHandler<EvtOnlineReservation>? OnEvtOnlineReservation;
        public event EventHandler<EvtNote>? OnEvtNote;
        public event EventHandler<EvtFlags>? OnEvtFlags;
        public event EventHandler<EvtSettings>? OnEvtSettings;
        public event EventHandler<EvtUserLogout>? OnEvtUserLogout;
        public event EventHandler<EvtEmployees>? OnEvtEmployees;
        public event EventHandler<EvtPhoneAreaCodes>? OnEvtPhoneAreaCodes;

        public event EventHandler? OnConnected;
        public event EventHandler? OnReconnected;
        public event EventHandler? OnDisconnected;

        /// <summary>
        /// Reports false when no listener exists, such as before StartConnection or after
        /// StopConnection.
        /// </summary>
        public bool IsConnected => listener?.IsConnected ?? false;

        public SseEventService()
        {
        }

        /// <summary>
        /// Startet SSE-Verbindung
        /// </summary>
        public void StartConnection()
        {
            if (_disposed) return;

            var cfg = Configuration.Default;
            // Without a base path the call returns before StopConnection, so any existing listener
            // keeps running.
            if (string.IsNullOrEmpty(cfg.BasePath)) return;
            
            // Stopping first means repeated calls replace the listener instead of leaving an old
            // one still raising events into this service.
            StopConnection();
            listener = new SseListener();
            listener.OnData += HandleSseEvent;
            listener.OnConnected += HandleConnected;
            listener.OnReconnected += HandleReconnected;
            listener.OnDisconnected += HandleDisconnected;
            // The API key and header dictionaries are passed as copies, so later changes to the
            // shared configuration do not reach the running listener.
            listener.Start(cfg.BasePath, new Dictionary<string, string>(cfg.ApiKey), new Dictionary<string, string>(cfg.DefaultHeader));
        }
        private void HandleSseEvent(object? source, (string eventType, string jsonData) args)
        {
            if (_disposed) return;

            try
            {
                // Event names not listed here fall through the switch without raising anything.
                switch (args.eventType)
                {
                    case "EvtKeepAlive": break; // Client ignores and just uses as keepalive mechanism
                    case "EvtReservation": Dispatch(args.jsonData, OnEvtReservation); break;
                    case "EvtReservationSeries": Dispatch(args.jsonData, OnEvtReservationSeries); break;
                    case "EvtRoomsAndTables": Dispatch(args.jsonData, OnEvtRoomsAndTables); break;
                    case "EvtOnlineLocks": Dispatch(args.jsonData, OnEvtOnlineLocks); break;
                    case "EvtOnlineLimit": Dispatch(args.jsonData, OnEvtOnlineLimit); break;
                    case "EvtOnlineCancellation": Dispatch(args.jsonData, OnEvtOnlineCancellation); break;
                    case "EvtOnlineReservation": Dispatch(args.jsonData, OnEvtOnlineReservation); break;
                    case "EvtNote": Dispatch(args.jsonData, OnEvtNote); break;
                    case "EvtFlags": Dispatch(args.jsonData, OnEvtFlags); break;
                    case "EvtSettings": Dispatch(args.jsonData, OnEvtSettings); break;
                    case "EvtUserLogout": Dispatch(args.jsonData, OnEvtUserLogout); break;
                    case "EvtEmployees": Dispatch(args.jsonData, OnEvtEmployees); break;
                    case "EvtPhoneAreaCodes": Dispatch(args.jsonData, OnEvtPhoneAreaCodes); break;
                }
            }
            catch (ObjectDisposedException) { /* Service wurde disposed, Event ignorieren */ }
            catch (Exception) { /* SSE-Event konnte nicht verarbeitet werden */ }
        }

        /// <summary>
        /// Skips deserializing entirely when nobody subscribes to the event. Parse errors and
        /// exceptions thrown by subscribers are both swallowed here, so they do not propagate back
        /// into the listener.
        /// </summary>
        private void Dispatch<T>(string json, EventHandler<T>? handler) where T : class
        {
            if (handler == null || _disposed) return;
            try
            {
                var o = JsonConvert.DeserializeObject<T>(json);
                // A JSON body of "null" deserializes to null and is dropped rather than raised.
                if (o != null) handler.Invoke(this, o);
            }
            catch (Exception) { /* SSE-Event JSON-Deserialisierung fehlgeschlagen */ }
        }

        private void HandleConnected(object? sender, EventArgs e)
        {
            if (_disposed) return;
            OnConnected?.Invoke(this, EventArgs.Empty);
        }

        private void HandleReconnected(object? sender, EventArgs e)
        {
            if (_disposed) return;
            OnReconnected?.Invoke(this, EventArgs.Empty);
        }

        private void HandleDisconnected(object? sender, EventArgs e)
        {
            if (_disposed) return;
            OnDisconnected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stoppt SSE-Verbindung
        /// </summary>
        public void StopConnection()
        {
            // Handlers are detached before Dispose so the old listener cannot call back into this
            // service while it shuts down; the method does nothing when no listener exists.
            if (listener == null) return;
            listener.OnData -= HandleSseEvent;
            listener.OnConnected -= HandleConnected;
            listener.OnReconnected -= HandleReconnected;
            listener.OnDisconnected -= HandleDisconnected;
            listener.Dispose();
            listener = null;
        }

        public void Dispose()
        {
            if (_disposed) return;
            // The flag is set before StopConnection so handlers fired during teardown already see
            // it, and a second Dispose returns at once.
            _disposed = true;
            
            StopConnection();
        }
    }
}
