using Blazored.LocalStorage;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Globalization;
using ValreFen.Components.Controls;
using ValreFen.Components.Modals;
using ValreFen.Helper;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;

namespace ValreFen.Components.Services
{
    public class AppUtils : IDisposable
    {
        private readonly IJSRuntime JS;
        private readonly NavigationManager navigationManager;
        private readonly SseEventService _sseService;
        private bool _disposed = false;
        public TxDialog TxDialogInternal;
        public TxLoginDialog TxLoginDialogInternal;
        private static int ZIndex = 10000;
        public static readonly string[] WeekdaysLong = new[] { "Montag", "Dienstag", "Mittwoch", "Donnerstag", "Freitag", "Samstag", "Sonntag" };
        public static readonly string[] WeekdaysShort = new[] { "Mo", "Di", "Mi", "Do", "Fr", "Sa", "So" };
        public static readonly Version ApiVersion_1_1_3_6 = new Version(1, 1, 3, 6);
        public static readonly Version ApiVersion_1_1_3_7 = new Version(1, 1, 3, 7);

        // --- Gecachte API-Daten ---
        private ResGastronomy CachedGastronomy;
        private ResRoomList CachedRoomList;
        private List<TableReservatonSign> CachedAufsteller;
        private Dictionary<int, TableReservatonSign> AufstellerByTableId;
        private List<ResSalutation> CachedSalutations;
        private ResPhoneAreaCodes CachedAreaCodes;
        private List<ResFlag> CachedFlags;
        private List<string> CachedAvailableTimes;
        private ResTimeDefaults CachedTimeDefaults;
        public List<ResHotelUnit> CachedHotelUnits;
        private List<ResLanguage> CachedLanguages;
        private Dictionary<int, List<ResAdminTextVariable>> CachedTextVariablesPerLanguage;
        private List<ResEmployee> CachedEmployees;
        private AdminSettings CachedAdminSettings;
        private List<ResAdminExtTable> CachedExternalTables;

        // --- Cache Settings ---
        public bool CacheReservations { get; set; } = true;
        public bool CacheNotes { get; set; } = true;
        public bool CacheLocks { get; set; } = true;
        public bool CacheLimits { get; set; } = true;

        // --- SSE: Datenänderungs-Events ---
        public event EventHandler<EvtReservation> OnEvtReservation { add { _sseService.OnEvtReservation += value; } remove { _sseService.OnEvtReservation -= value; } }
        public event EventHandler<EvtReservationSeries> OnEvtReservationSeries { add { _sseService.OnEvtReservationSeries += value; } remove { _sseService.OnEvtReservationSeries -= value; } }
        public event EventHandler<EvtRoomsAndTables> OnEvtRoomsAndTables { add { _sseService.OnEvtRoomsAndTables += value; } remove { _sseService.OnEvtRoomsAndTables -= value; } }
        public event EventHandler<EvtOnlineLocks> OnEvtOnlineLocks { add { _sseService.OnEvtOnlineLocks += value; } remove { _sseService.OnEvtOnlineLocks -= value; } }
        public event EventHandler<EvtOnlineLimit> OnEvtOnlineLimit { add { _sseService.OnEvtOnlineLimit += value; } remove { _sseService.OnEvtOnlineLimit -= value; } }
        public event EventHandler<EvtOnlineCancellation> OnEvtOnlineCancellation { add { _sseService.OnEvtOnlineCancellation += value; } remove { _sseService.OnEvtOnlineCancellation -= value; } }
        public event EventHandler<EvtOnlineReservation> OnEvtOnlineReservation { add { _sseService.OnEvtOnlineReservation += value; } remove { _sseService.OnEvtOnlineReservation -= value; } }
        public event EventHandler<EvtNote> OnEvtNote { add { _sseService.OnEvtNote += value; } remove { _sseService.OnEvtNote -= value; } }
        public event EventHandler<EvtFlags> OnEvtFlags { add { _sseService.OnEvtFlags += value; } remove { _sseService.OnEvtFlags -= value; } }
        public event EventHandler<EvtSettings> OnEvtSettings { add { _sseService.OnEvtSettings += value; } remove { _sseService.OnEvtSettings -= value; } }
        public event EventHandler<EvtUserLogout> OnEvtUserLogout { add { _sseService.OnEvtUserLogout += value; } remove { _sseService.OnEvtUserLogout -= value; } }
        public event EventHandler<EvtEmployees> OnEvtEmployees { add { _sseService.OnEvtEmployees += value; } remove { _sseService.OnEvtEmployees -= value; } }
        public event EventHandler<EvtPhoneAreaCodes> OnEvtPhoneAreaCodes { add { _sseService.OnEvtPhoneAreaCodes += value; } remove { _sseService.OnEvtPhoneAreaCodes -= value; } }

        // --- SSE: Verbindungs-Events ---
        public event EventHandler OnSseConnected { add { _sseService.OnConnected += value; } remove { _sseService.OnConnected -= value; } }
        public event EventHandler OnSseReconnected { add { _sseService.OnReconnected += value; } remove { _sseService.OnReconnected -= value; } }
        public event EventHandler OnSseDisconnected { add { _sseService.OnDisconnected += value; } remove { _sseService.OnDisconnected -= value; } }
        public bool IsSseConnected => _sseService.IsConnected;

        public void StartSse() => _sseService.StartConnection();
        public void StopSse() => _sseService.StopConnection();

        // --- Cached Online Limits ---
        private Dictionary<DateTime, List<OnlineLimit>> CachedOnlineLimits = new Dictionary<DateTime, List<OnlineLimit>>();

        public AppUtils(IJSRuntime JS, NavigationManager navigationManager, SseEventService sseService)
        {
            this.JS = JS;
            this.navigationManager = navigationManager;
            _sseService = sseService;

            // Cache-Invalidierung via SSE-Events (zentralisiert, statt in jedem Modul)
            _sseService.OnEvtFlags += OnEvtFlagsReceived;
            _sseService.OnEvtSettings += OnEvtSettingsReceived;
            _sseService.OnEvtRoomsAndTables += OnEvtRoomsAndTablesReceived;
            _sseService.OnEvtUserLogout += OnEvtUserLogoutReceived;
            _sseService.OnEvtEmployees += OnEvtEmployeesReceived;
            _sseService.OnEvtPhoneAreaCodes += OnEvtPhoneAreaCodesReceived;

            // Counts-Cache für Badges aktualisieren (Event → SSE Trigger → nur Count-Endpoint)
            _sseService.OnEvtOnlineCancellation += OnEvtOnlineCancellationForCounts;
            _sseService.OnEvtOnlineReservation += OnEvtOnlineReservationForCounts;
        }

        /// <summary>
        /// SSE Flags-Änderung → Flags Cache neu laden
        /// </summary>
        private async void OnEvtFlagsReceived(object sender, EvtFlags e)
        {
            if (_disposed) return;
            try { await GetFlagsAsync(forceReload: true); } catch (Exception) { }
        }

        public event Action OnSettingsCacheUpdated;

        /// <summary>
        /// SSE Settings-Änderung → Admin-Settings + Pflichtfelder Cache aktualisieren
        /// </summary>
        private async void OnEvtSettingsReceived(object sender, EvtSettings e)
        {
            if (_disposed) return;
            try
            {
                await GetAdminSettingsAsync(forceReload: true);
                // Admin settings are reloaded before mandatory fields, and listeners are told only
                // after both have finished.
                await GetMandatoryFieldsAsync(forceReload: true);
                OnSettingsCacheUpdated?.Invoke();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// SSE Employees-Änderung → Employees Cache aktualisieren
        /// </summary>
        private async void OnEvtEmployeesReceived(object sender, EvtEmployees _)
        {
            if (_disposed) return;
            try { await GetEmployeesAsync(forceReload: true); } catch (Exception) { }
        }


        public event Action OnPhoneAreaCodesCacheUpdated;

        /// <summary>
        /// SSE PhoneAreaCodes-Änderung → Area Codes Cache aktualisieren
        /// </summary>
        private async void OnEvtPhoneAreaCodesReceived(object sender, EvtPhoneAreaCodes _)
        {
            if (_disposed) return;
            try
            {
                await GetAreaCodesAsync(forceReload: true);
                OnPhoneAreaCodesCacheUpdated?.Invoke();
            }
            catch (Exception) { }
        }

        public event Action OnRoomsCacheUpdated;
        /// <summary>
        /// SSE RoomsAndTables-Änderung → Räume Cache aktualisieren
        /// </summary>
        private async void OnEvtRoomsAndTablesReceived(object sender, EvtRoomsAndTables _)
        {
            if (_disposed) return;
            try
            {
                // Listeners are notified even when ApiCall returned null, in which case the room
                // cache is now null.
                await GetRoomsAsync(forceReload: true);
                OnRoomsCacheUpdated?.Invoke();
            }
            catch (Exception) { }
        }
        public event Action<int> OnUnconfirmedCountUpdated;
        public event Action<int> OnCancellationCountUpdated;

        // --- Counts-Cache für Badges (aktualisiert durch SSE-Events) ---
        private int _cachedUnconfirmedCount = 0;
        private int _cachedCancellationCount = 0;

        /// <summary>
        /// SSE OnlineCancellation-Event → nur Count-Endpoint aufrufen, Badge aktualisieren
        /// </summary>
        private async void OnEvtOnlineCancellationForCounts(object sender, EvtOnlineCancellation e)
        {
            if (_disposed) return;
            try
            {
                var statsApi = new StatisticsApi();
                // A null count from the server is shown as 0.
                _cachedCancellationCount = await statsApi.OnlineCancellationCountAsync() ?? 0;
                OnCancellationCountUpdated?.Invoke(_cachedCancellationCount);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// SSE OnlineReservation-Event → nur Count-Endpoint aufrufen, Badge aktualisieren
        /// </summary>
        private async void OnEvtOnlineReservationForCounts(object sender, EvtOnlineReservation e)
        {
            if (_disposed) return;
            try
            {
                var statsApi = new StatisticsApi();
                _cachedUnconfirmedCount = await statsApi.UnconfirmedOnlineCountAsync() ?? 0;
                OnUnconfirmedCountUpdated?.Invoke(_cachedUnconfirmedCount);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Initiale Count-Synchronisation: holt beide Werte parallel (2 unabhängige Requests).
        /// </summary>
        public async Task<(int unconfirmed, int cancellations)> GetUnconfirmedCountsAsync()
        {
            var statsApi = new StatisticsApi();

            // Both requests start before either is awaited, so they run concurrently.
            var unconfirmedTask = statsApi.UnconfirmedOnlineCountAsync();
            var cancellationTask = statsApi.OnlineCancellationCountAsync();

            // If either request fails this throws, and neither cached count is updated.
            await Task.WhenAll(unconfirmedTask, cancellationTask);

            _cachedUnconfirmedCount = await unconfirmedTask ?? 0;
            _cachedCancellationCount = await cancellationTask ?? 0;

            return (_cachedUnconfirmedCount, _cachedCancellationCount);
        }

        /// <summary>
        /// SSE UserLogout-Event → Token prüfen, ggf. Benutzer ausloggen.
        /// </summary>
        private void OnEvtUserLogoutReceived(object sender, EvtUserLogout e)
        {
            if (_disposed) return;

            try
            {
                // Ohne angemeldeten Benutzer gibt es nichts abzumelden
                if (App.Current.CurrentUserId == null) return;

                // Aktueller Token aus der Config holen
                var currentToken = Configuration.Default.ApiKey.TryGetValue("x-auth-token", out var t) ? t : null;


                // Prüfen ob dieser Benutzer betroffen ist
                var isOwnChange = e.ClientId != null && Guid.TryParse(e.ClientId, out var clientId) && clientId == App.Current.ClientId;
                var sameToken = !string.IsNullOrEmpty(e.Token) && e.Token == currentToken;

                if (isOwnChange && sameToken)
                {
                    // Benutzer ist betroffen → ausloggen
                    App.Current.CurrentUserId = null;
                    App.Current.MustLogin = true;

                    // Event für UI-Update auslösen
                    if (!_disposed)
                    {
                        OnUserChanged?.Invoke();
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Event wird ausgelöst, wenn der aktuelle Benutzer geändert wird
        /// </summary>
        public event Action OnUserChanged;

        public void Dispose()
        {
            // Guard makes Dispose idempotent; the flag also stops handlers that were already
            // running from continuing.
            if (_disposed) return; // Bereits disposed, doppelten Aufruf ignorieren
            _disposed = true;

            // SSE-Event-Handler entfernen um Memory Leaks zu verhindern
            _sseService.OnEvtFlags -= OnEvtFlagsReceived;
            _sseService.OnEvtSettings -= OnEvtSettingsReceived;
            _sseService.OnEvtRoomsAndTables -= OnEvtRoomsAndTablesReceived;
            _sseService.OnEvtUserLogout -= OnEvtUserLogoutReceived;
            _sseService.OnEvtEmployees -= OnEvtEmployeesReceived;
            _sseService.OnEvtPhoneAreaCodes -= OnEvtPhoneAreaCodesReceived;
            _sseService.OnEvtOnlineCancellation -= OnEvtOnlineCancellationForCounts;
            _sseService.OnEvtOnlineReservation -= OnEvtOnlineReservationForCounts;
        }

        /// <summary>
        /// Zeigt einen Toast an.
        /// TypeScript-Signatur: showToast(title, message, type)
        /// </summary>
        /// <param name="title">Der Titel des Toasts</param>
        /// <param name="message">Die anzuzeigende Nachricht</param>
        /// <param name="type">Der Toast-Typ (Info, Success, Error, Warning)</param>
        public async Task ShowToast(string title, string message, ToastType type = ToastType.Info)
        {
            // The JavaScript side gets the type in lowercase, e.g. "error".
            await JS.InvokeVoidAsync("ShowToast", title, message, type.ToString().ToLower());
        }
        /// <summary>
        /// Zeigt einen Tooltip neben eine Element an.
        /// TypeScript-Signatur: showTooltip(iconId, message)
        /// </summary>
        /// <param name="IconId">Die ID des Elements, dass den Tooltip auslöst</param>
        /// <param name="Message">Die anzuzeigende Nachricht</param>
        public async Task ShowTooltip(string IconId, string Message)
        {
            await JS.InvokeVoidAsync("ShowTooltip", IconId, Message);
        }
        /// <summary>
        /// Schreibt eine Fehlermeldung in die Browser console.
        /// TypeScript-Signatur: log(...args)
        /// </summary>
        /// <param name="Message">Die anzuzeigende Nachricht</param>
        public async Task LogError(string Message)
        {
            await JS.InvokeVoidAsync("console.log", Message);
        }

        /// <summary>
        /// Formatiert ein DateTime in SelretorDate Format (yyyy-MM-dd)
        /// </summary>
        public string FormatTxDate(DateTime TxDate)
        {
            return TxDate.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Parsed einen String im SelretorDate Format (yyyy-MM-dd) in ein DateTime
        /// </summary>
        public DateTime? ParseTxDate(string DateString)
        {
            if (DateString == null) return null;
            // Accepts three formats in order: yyyy-MM-dd, yyyy-MM-dd HH:mm:ss and dd.MM.yyyy;
            // anything else, including empty strings, gives null.
            if (!DateTime.TryParseExact(DateString, "yyyy-MM-dd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                if (!DateTime.TryParseExact(DateString, "yyyy-MM-dd HH:mm:ss",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                {
                    if (!DateTime.TryParseExact(DateString, "dd.MM.yyyy",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    {
                        return null;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Parsed einen String im SelretorDate Format oder gibt Fallback zurück
        /// </summary>
        public DateTime ParseTxDate(string DateString, DateTime Fallback)
        {
            if (DateString == null) return Fallback;
            if (!DateTime.TryParseExact(DateString, "yyyy-MM-dd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                if (!DateTime.TryParseExact(DateString, "yyyy-MM-dd HH:mm:ss",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                {
                    if (!DateTime.TryParseExact(DateString, "dd.MM.yyyy",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    {
                        return Fallback;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Formatiert eine TimeOnly in SelretorTime Format (HH:mm)
        /// </summary>
        public string FormatTxTime(TimeOnly TxTime)
        {
            return TxTime.ToString("HH:mm");
        }

        /// <summary>
        /// Parsed einen String im SelretorTime Format (HH:mm) in eine TimeOnly
        /// </summary>
        public TimeOnly? ParseTxTime(string TimeString)
        {
            if (TimeString == null) return null;
            if (!TimeOnly.TryParseExact(TimeString, "HH:mm",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Parsed einen String im SelretorTime Format oder gibt Fallback zurück
        /// </summary>
        public TimeOnly ParseTxTime(string TimeString, TimeOnly Fallback)
        {
            if (TimeString == null) return Fallback;
            if (!TimeOnly.TryParseExact(TimeString, "HH:mm",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return Fallback;
            }
            return result;
        }

        /// <summary>
        /// Formatiert ein DateTime in das UserDate Format dd.MM.yyyy
        /// </summary>
        public string FormatUserDate(DateTime UserDate)
        {
            return UserDate.ToString("dd.MM.yyyy");
        }

        /// <summary>
        /// Parsed einen String im UserDate Format (dd.MM.yyyy) in ein DateTime
        /// </summary>
        public DateTime? ParseUserDate(string DateString)
        {
            if (DateString == null) return null;
            if (!DateTime.TryParseExact(DateString, "dd.MM.yyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Formatiert eine TimeOnly in das UserTime Format HH:mm
        /// </summary>
        public string FormatUserTime(TimeOnly UserTime)
        {
            return UserTime.ToString("HH:mm");
        }

        /// <summary>
        /// Parsed einen String im UserTime Format (HH:mm) in eine TimeOnly
        /// </summary>
        public TimeOnly? ParseUserTime(string TimeString)
        {
            if (TimeString == null) return null;
            if (!TimeOnly.TryParseExact(TimeString, "HH:mm",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Generiert eine Liste von TimeOnly-Werten von From bis To in angegebenen Minuten-Schritten
        /// </summary>
        /// <param name="From">Startzeit</param>
        /// <param name="To">Endzeit (exklusiv)</param>
        /// <param name="MinuteStep">Schrittweite in Minuten</param>
        /// <returns>Liste von TimeOnly-Werten</returns>
        public List<TimeOnly> GenerateTimeSteps(TimeOnly From, TimeOnly To, int MinuteStep = 15)
        {
            var result = new List<TimeOnly>();
            var current = From;
            TimeOnly? previous = null;

            // To is exclusive: From 10:00, To 11:00, step 15 yields 10:00, 10:15, 10:30, 10:45. If
            // From is not earlier than To the list stays empty.
            while (current < To)
            {
                // TimeOnly wraps at midnight, so stepping 23:45 + 15 gives 00:00; this check stops
                // the loop when the value moves backwards instead of cycling past To forever.
                if (previous != null && current < previous.Value)
                    break; // 24h-Limit erreicht (z.B. 00:00 → 00:15)

                result.Add(current);
                previous = current;
                current = current.AddMinutes(MinuteStep);
            }

            return result;
        }

        /// <summary>
        /// Gibt den ausgeschriebenen Wochentagsnamen für einen DayOfWeek-Wert zurück
        /// </summary>
        /// <param name="day">1=Montag ... 7=Sonntag (ObveVik API numeric)</param>
        /// <returns>Deutscher Wochentagsname oder "?"</returns>
        public string GetWeekdayLong(int day)
        {
            // Values outside 1..7 give "?" instead of throwing.
            if (day < 1 || day > 7) return "?";
            return WeekdaysLong[day - 1];
        }

        /// <summary>
        /// Gibt den verkürzten Wochentagsnamen für einen DayOfWeek-Wert zurück
        /// </summary>
        /// <param name="day">1=Montag ... 7=Sonntag (ObveVik API numeric)</param>
        /// <returns>Deutscher Wochentagsname verkürzt oder "?"</returns>
        public string GetWeekdayShort(int day)
        {
            if (day < 1 || day > 7) return "?";
            return WeekdaysShort[day - 1];
        }

        /// <summary>
        /// Gibt den ausgeschriebenen Wochentagsnamen für ein DateTime zurück
        /// </summary>
        public string GetWeekdayLong(DateTime dt)
        {
            int day = (int)dt.DayOfWeek;
            // DayOfWeek counts Sunday as 0; the API numbering runs 1=Monday to 7=Sunday.
            if (day == 0) day = 7; // Sonntag → 7
            return GetWeekdayLong(day);
        }

        /// <summary>
        /// Gibt den verkürzten Wochentagsnamen für ein DateTime zurück
        /// </summary>
        public string GetWeekdayShort(DateTime dt)
        {
            int day = (int)dt.DayOfWeek;
            if (day == 0) day = 7;
            return GetWeekdayShort(day);
        }

        /// <summary>
        /// Formatiert ein DateTime als "Wochentag Datum" (z.B. "Mo 15.01.2025")
        /// </summary>
        public string FormatDateWithWeekday(DateTime date, bool shortName = true)
        {
            return (shortName ? GetWeekdayShort(date) : GetWeekdayLong(date)) + " " + FormatUserDate(date);
        }

        /// <summary>
        /// Gibt eine aufsteigende ZIndex. Wird vor allen anderen gesetzt, wenn es im Vordergrund gebracht werden soll
        /// </summary>
        public int NextZIndex()
        {
            // Static, so the counter is shared by all instances and only grows; it is not
            // thread-safe.
            return ++ZIndex;
        }

        /// <summary>
        /// Wrapper für API-Aufrufe mit Retry-Logik und Login-Dialog-Fallback.
        /// Führt func aus; verlangt der Server eine Anmeldung, wird der Login-Dialog gestartet und
        /// die gleiche Operation erneut versucht. Bei anderen Fehlern wird angeboten,
        /// erneut zu versuchen.
        /// 
        /// Wenn TxDialogInternal nicht verfügbar ist, wird bei einem Fehler
        /// der Standardwert zurückgegeben.
        /// </summary>
        public async Task<T> ApiCall<T>(Func<Task<T>> func)
        {
            // Fallback: Wenn TxDialogInternal nicht verfügbar, Fehler ohne Dialog abfangen
            if (TxDialogInternal == null)
            {
                try
                {
                    return await func();
                }
                catch (Exception)
                {
                    return default;
                }
            }

            // Retry-Logik mit Login-Dialog
            int numTries = 0;
            // Loops until func succeeds, returns early for server error, login, forbidden or 404,
            // or the user declines the retry dialog.
            while (true)
            {
                numTries++;
                try
                {
                    return await func();
                }
                catch (ApiException e)
                {
                    bool isInternalError = false;
                    bool mustLogin = false;
                    bool isForbidden = false;

                    // Any parse failure (non-JSON body, wrong value types) leaves the flags false,
                    // which treats the error as a connection problem.
                    try
                    {
                        // Versuche JSON zu parsen
                        dynamic content;
                        // Missing error content is parsed as an empty object, so all flags stay
                        // false and the call falls through to the 404 and retry handling.
                        var errorContent = e.ErrorContent?.ToString() ?? "{}";
                        content = JObject.Parse(errorContent);

                        isInternalError = (bool?)content["is_internal_error"] ?? false;
                        mustLogin = (bool?)content["request_login"] ?? false;
                        isForbidden = ((string)content["error_message"] ?? "") == "permission_insufficient";
                    }
                    catch
                    {
                        // Fallback: ignorieren
                    }

                    if (isInternalError)
                    {
                        // Internal server errors are not retried; the caller receives default(T).
                        await TxDialogInternal.ShowMessage("Serverfehler", "Ein interner Serverfehler ist aufgetreten. Bitte versuchen Sie es später erneut.");
                        return default;
                    }

                    if (mustLogin)
                    {
                        // Login-Dialog erzwingen
                        App.Current.MustLogin = true;
                        // Setting MustLogin before the dialog makes EnsureLoggedInAsync require a
                        // login from now on even if permissions had said otherwise.
                        var loginResult = await DoLoginWithResult("Bitte melden Sie sich an.");
                        if (loginResult == LoginResult.Success)
                        {
                            // Wieder versuchen nach erfolgreichem Login
                            numTries = 0;
                            continue;
                        }
                        return default;
                    }

                    if (isForbidden)
                    {
                        // 403 - Berechtigung verweigert
                        // Name nur ermitteln, wenn die Mitarbeiter bereits im Cache sind (kein weiterer API-Aufruf)
                        var actUserName = CachedEmployees != null ? await GetCurrentUserNameAsync() : null;
                        var user = !string.IsNullOrEmpty(actUserName) ? " (" + actUserName + ")" : "";
                        await TxDialogInternal.ShowMessage("Keine Berechtigung", "Der aktuelle Benutzer" + user + " hat keine ausreichende Berechtigung für diese Funktion.");
                        return default;
                    }

                    // 404 = Ressource nicht gefunden (z.B. gelöschte Reservierung) → still zurückgeben
                    if (e.ErrorCode == 404)
                        return default;

                    // Netzwerk-/Verbindungsfehler: erste Wiederholung stumm nach kurzer Pause.
                    // Ab zweitem Versuch den Wiederholungs-Dialog anzeigen.
                    if (numTries <= 1)
                    {
                        await Task.Delay(150);
                    }
                    else if (App.Current.IsJustResumed)
                    {
                        // Direkt nach Wake aus Standby: mehr Wartezeit bevor erneut angezeigt wird
                        await Task.Delay(500);
                    }
                    else
                    {
                        var retry = await TxDialogInternal.ShowYesNo(
                            "Verbindungsfehler",
                            "Fehler bei der Kommunikation mit dem Server. Bitte prüfen Sie Ihre Internetverbindung.",
                            "Erneut versuchen",
                            "Abbrechen");
                        if (retry != TxDialog.Option.YES) break;
                    }
                }
            }

            return default;
        }

        public enum LoginResult
        {
            Success,
            Failed,
            Logout
        }

        public enum ToastType
        {
            Info,
            Success,
            Error,
            Warning
        }

        /// <summary>
        /// Zeigt den Benutzer Login-Dialog an und meldet einen Benutzer an
        /// </summary>
        public async Task<LoginResult> DoLoginWithResult(string? message = null)
        {
            if (TxLoginDialogInternal == null)
                return LoginResult.Failed;

            try
            {
                var resLogin = await TxLoginDialogInternal.Show(message);

                // Choosing logout in the login dialog is an explicit logout, which clears the user
                // even if one was logged in.
                if (resLogin.Option == TxLoginDialog.Option.LOGOUT)
                {
                    // Abmelden
                    Configuration.Default.ApiKey.Remove("x-auth-token");
                    App.Current.CurrentUserId = null;
                    OnUserChanged?.Invoke();
                    return LoginResult.Logout;
                }

                if (string.IsNullOrEmpty(resLogin.Token))
                    return LoginResult.Failed;

                // Token in Config setzen
                Configuration.Default.ApiKey["x-auth-token"] = resLogin.Token;

                App.Current.CurrentUserId = resLogin.UserId;
                OnUserChanged?.Invoke(); // Header-Menu aktualisieren mit Benutzernamen
                return LoginResult.Success;
            }
            catch (Exception)
            {
                return LoginResult.Failed;
            }
        }
        /// <summary>
        /// Zeigt den Benutzer Login-Dialog an und meldet einen Benutzer an - Version mit bool-Rückgabewert
        /// </summary>
        public async Task<bool> DoLogin(string? message = null)
        {
            var result = await DoLoginWithResult(message);
            return result == LoginResult.Success;
        }

        /// <summary>
        /// Stellt sicher, dass ein Benutzer eingeloggt ist, bevor eine Aktion ausgeführt wird.
        /// Berücksichtigt das MustLogin-Flag.
        /// </summary>
        /// <param name="message">Optionaler Text für den Login-Dialog, falls er angezeigt wird</param>
        /// <returns>True wenn eingeloggt werden kann, false wenn Login benötigt wird aber abgelehnt wurde</returns>
        public async Task<bool> EnsureLoggedInAsync(string? message = null)
        {
            // Wenn bereits ein Benutzer eingeloggt ist, ist keine Anmeldung nötig
            if (App.Current.CurrentUserId != null)
                return true;

            if (App.Current.MustLogin == false)
                return true;

            // Wenn MustLogin unbekannt ist, wird ohne Anmeldung fortgefahren
            if (App.Current.MustLogin == null)
                return true;

            // Zeige Login-Dialog
            return await DoLoginWithResult(message ?? "Für diese Aktion ist eine Anmeldung erforderlich.") == LoginResult.Success;
        }

        /// <summary>
        /// Holt einige defaults ab - z.B. am Anfang des Programms oder nach einem erfolgreichen Login.
        /// </summary>
        public async Task ReloadDefaults()
        {
            // API-Berechtigungen laden (must_login Flag)
            await LoadApiPermissionsAsync();

            await GetRoomsAsync(forceReload: true);
            await GetSalutationsAsync(forceReload: true);
            await GetAreaCodesAsync(forceReload: true);
            await GetFlagsAsync(forceReload: true);
            await GetTimeDefaultsAsync(forceReload: true);
            await GetTimeSlotsAsync(forceReload: true);
            await GetAdminSettingsAsync(forceReload: true);
            // Each reload goes through ApiCall, so a failure can show dialogs in sequence; the
            // calls run one after another, never in parallel.
            await GetMandatoryFieldsAsync(forceReload: true);
            await GetGastronomyAsync(forceReload: true);
            await GetHotelUnitsAsync(forceReload: true);
            // Reads the gastronomy already loaded just above and stores the code for holiday
            // lookup; GetHolidaysAsync uses App.Current.CountryCode, so it depends on this having
            // run.
            var countryCode = await GetCountryCodeAsync();
            App.Current.CountryCode = countryCode;
        }

        /// <summary>
        /// Ruft die API-Berechtigungen ab (must_login, user_id).
        /// </summary>
        public static async Task LoadApiPermissionsAsync()
        {
            try
            {
                var config = Configuration.Default;
                var apiClient = config.ApiClient;
                var headers = new Dictionary<string, string>();

                // Only non-empty keys are sent as headers; the request is built by hand so it
                // bypasses the generated API wrappers.
                if (!string.IsNullOrEmpty(config.GetApiKeyWithPrefix("x-api-key")))
                    headers["x-api-key"] = config.GetApiKeyWithPrefix("x-api-key");
                if (!string.IsNullOrEmpty(config.GetApiKeyWithPrefix("x-gastro-id")))
                    headers["x-gastro-id"] = config.GetApiKeyWithPrefix("x-gastro-id");
                if (!string.IsNullOrEmpty(config.GetApiKeyWithPrefix("x-auth-token")))
                    headers["x-auth-token"] = config.GetApiKeyWithPrefix("x-auth-token");

                var resp = await apiClient.CallApiAsync(
                    "/apipermissions",
                    Method.GET,
                    new List<KeyValuePair<string, string>>(),
                    null,
                    headers,
                    new Dictionary<string, string>(),
                    new Dictionary<string, FileParameter>(),
                    new Dictionary<string, string>(),
                    "application/json"
                ) as IRestResponse;

                // Anything other than 200 leaves MustLogin, IsForceUser and CurrentUserId
                // unchanged.
                if (resp != null && resp.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = JsonConvert.DeserializeObject<ResApiPermission>(resp.Content);
                    if (result != null)
                    {
                        App.Current.MustLogin = result.MustLogin ?? false;
                        App.Current.IsForceUser = result.ForceUser ?? false;
                        // A forced user is applied only when the server also sends a user id;
                        // otherwise the current user stays as it was.
                        if (result.ForceUser ?? false)
                        {
                            if (result.UserId != null)
                                App.Current.CurrentUserId = result.UserId;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Fehler ignorieren, App kann ohne diese Angaben funktionieren
            }
        }

        /// <summary>
        /// Löscht alle Caches - inkl. Cached API-Daten.
        /// </summary>
        public void ClearAllCaches()
        {
            // AppUtils-Caches
            CachedSalutations = null;
            CachedAreaCodes = null;
            CachedFlags = null;
            CachedAvailableTimes = null;
            CachedTimeDefaults = null;
            CachedHotelUnits = null;
            CachedLanguages = null;
            CachedTextVariablesPerLanguage = null;

            // API-Daten Caches
            CachedEmployees = null;
            CachedAdminSettings = null;
            CachedExternalTables = null;
            cachedMandatoryFields = null;
            CachedGastronomy = null;
            CachedHolidaysByYear.Clear();
            CachedOnlineLimits.Clear();
            CachedAufsteller = null;
            AufstellerByTableId = null;

            // TxDatePicker Cache auch löschen
            Controls.TxDatePicker.ClearCache();
        }

        /// <summary>
        /// Ruft die aktuell konfigurierte Gastronomie ab. Daten werden im Cache gehalten
        /// </summary>
        /// <returns>den Wert Gastronomie Daten</returns>
        public async Task<ResGastronomy> GetGastronomyAsync(bool forceReload = false)
        {
            if (CachedGastronomy == null || forceReload)
            {
                var api = new ConfigApi();
                CachedGastronomy = await ApiCall(async () =>
                {
                    return await api.GetGastronomyAsync();
                });
            }
            return CachedGastronomy;
        }

        /// <summary>
        /// Ruft Online-Limits für ein bestimmtes Datum ab (gecached).
        /// Cached Online-Limits werden bis zur Invalidierung vorgehalten.
        /// </summary>
        /// <param name="date">Das Datum für das Limits abgerufen werden sollen</param>
        /// <param name="forceReload">True um Cache zu überspringen und neu zu laden</param>
        /// <returns>Liste der Online-Limits für das angegebene Datum</returns>
        public async Task<List<OnlineLimit>> GetOnlineLimitsAsync(DateTime date, bool forceReload = false)
        {
            var dateKey = date.Date;

            // With CacheLimits off every call goes to the server, but the result is still written
            // into the cache below.
            if (!forceReload && CacheLimits && CachedOnlineLimits.TryGetValue(dateKey, out var cached))
            {
                return cached;
            }

            try
            {
                var api = new ReservationsApi();
                var dateStr = FormatTxDate(date);
                var limits = await ApiCall(async () =>
                {
                    return await api.GetOnlineLimitsAsync(dateStr);
                });
                // A failed call stores an empty list, so later calls return it from the cache
                // until invalidated or force-reloaded.
                CachedOnlineLimits[dateKey] = limits ?? new List<OnlineLimit>();
                return CachedOnlineLimits[dateKey];
            }
            catch (Exception)
            {
                return new List<OnlineLimit>();
            }
        }

        /// <summary>
        /// Invalidiert den Online-Limits-Cache für alle oder einen bestimmten Datumsbereich.
        /// </summary>
        public void InvalidateOnlineLimitsCache(DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Ohne Bereich: Cache komplett leeren
            if (fromDate == null && toDate == null)
            {
                CachedOnlineLimits.Clear();
                return;
            }
            // Nur Daten im Bereich entfernen
            var keysToRemove = CachedOnlineLimits.Keys
                .Where(d => (fromDate == null || d >= fromDate.Value.Date) &&
                            (toDate == null || d <= toDate.Value.Date))
                .ToList();
            foreach (var key in keysToRemove)
                CachedOnlineLimits.Remove(key);
        }

        /// <summary>
        /// Holt den 2-Buchstaben Ländercode aus dem Admin-Gastronomie-Datensatz.
        /// </summary>
        /// <returns>Ländercode (z.B. "AT", "DE", "CH") oder "AT" als Fallback</returns>
        public async Task<string> GetCountryCodeAsync()
        {
            var gastro = await GetGastronomyAsync(forceReload: false);
            // Falls back to "AT" when no gastronomy was loaded or its country name is not in the
            // list.
            return GetCountryCode(gastro?.Country) ?? "AT";
        }

        /// <summary>
        /// Ruft die Feiertage für ein Jahr ab
        /// </summary>
        /// <param name="year">Jahr</param>
        /// <param name="forceReload">True wenn neu geladen werden soll</param>
        /// <returns>Feiertage mit Namen</returns>
        private Dictionary<int, Dictionary<DateTime, string>> CachedHolidaysByYear = new Dictionary<int, Dictionary<DateTime, string>>();
        public Task<Dictionary<DateTime, string>> GetHolidaysAsync(int year, bool forceReload = false)
        {
            // Holidays are computed locally per year and country; a changed CountryCode is not
            // picked up for years already cached unless forceReload is set.
            if (!CachedHolidaysByYear.ContainsKey(year) || forceReload)
            {
                CachedHolidaysByYear[year] = HolidayHelper.GetHolidayWithNames(year, App.Current.CountryCode);
            }

            // Returned as a completed Task so callers can await it like the server-backed getters.
            return Task.FromResult(CachedHolidaysByYear[year]);
        }

        /// <summary>
        /// Ruft die aktuell konfigurierte Raumliste ab. Daten werden im Cache gehalten
        /// </summary>
        /// <param name="forceReload">True wenn die Liste neu geladen werden soll</param>
        /// <returns>den Wert konfigurierte Räume</returns>
        public async Task<ResRoomList> GetRoomsAsync(bool forceReload = false)
        {
            if (CachedRoomList == null || forceReload)
            {
                var result = await ApiCall(async () =>
                {
                    var roomsApi = new RoomsAndTablesApi();
                    return await roomsApi.GetRoomsAndTablesAsync();
                });
                CachedRoomList = result;
            }

            return CachedRoomList;
        }

        /// <summary>
        /// Gibt die Gesamtkapazität für einen Raum zurück
        /// </summary>
        /// <param name="RoomIdSelretor">Interne ID des Raums</param>
        /// <returns>Summe der Plätze aller Tische im Raum, 0 wenn nicht gefunden</returns>
        public int GetRoomCapacity(int RoomIdSelretor)
        {
            // Reads only the cached room list and never loads it; before GetRoomsAsync has run the
            // capacity is 0.
            if (CachedRoomList?.Rooms == null || CachedRoomList.Rooms.Count == 0)
                return 0;

            var room = CachedRoomList.Rooms.FirstOrDefault(r => r.IdSelretor == RoomIdSelretor);
            if (room == null)
                return 0;

            // Tables without a MaxCapacity count as 0 seats; this throws if a found room has
            // Tables null.
            return room.Tables.Sum(table => table.MaxCapacity ?? 0);
        }

        /// <summary>
        /// Sucht die Raum-ID anhand einer Tisch-ID
        /// </summary>
        /// <param name="tableId">Die ID des Tisches</param>
        /// <returns>Die Raum-ID des Tisches, null wenn nicht gefunden</returns>
        public string GetRoomIdForTable(string tableId)
        {
            // Like GetRoomCapacity this only searches the cache; a missing cache returns null, the
            // same as an unknown table.
            if (CachedRoomList?.Rooms == null) return null;
            foreach (var room in CachedRoomList.Rooms)
            {
                if (room.Tables?.Any(t => t.Id == tableId) == true)
                    return room.Id;
            }
            return null;
        }

        public event Action OnAufstellerChanged;

        /// <summary>
        /// Ruft alle Aufsteller-Zustände ab (gecacht).
        /// </summary>
        public async Task<List<TableReservatonSign>> GetAufstellerAsync(bool forceReload = false)
        {
            if (CachedAufsteller == null || forceReload)
            {
                try
                {
                    var api = new AufstellerApi();
                    // Called directly, not through ApiCall, so failures neither show dialogs nor
                    // retry; they fall into the catch below.
                    var signs = await api.GetTableReservationSignsAsync() ?? new List<TableReservatonSign>();
                    // Ensure max one sign per table: dedupe by TableIdSelretor
                    CachedAufsteller = signs
                        .Where(a => a.TableIdSelretor.HasValue)
                        .GroupBy(a => a.TableIdSelretor.Value)
                        .Select(g => g.First())
                        .ToList();
                    AufstellerByTableId = CachedAufsteller
                        .Where(a => a.TableIdSelretor.HasValue)
                        .ToDictionary(a => a.TableIdSelretor.Value, a => a);                    OnAufstellerChanged?.Invoke();
                }
                catch (Exception) 
                {
                    // On failure earlier cached data is kept; only a cache that never loaded
                    // becomes empty, so callers never receive null.
                    if (CachedAufsteller == null) CachedAufsteller = new List<TableReservatonSign>();
                    if (AufstellerByTableId == null) AufstellerByTableId = new Dictionary<int, TableReservatonSign>();
                }
            }
            return CachedAufsteller ?? new List<TableReservatonSign>();
        }

        /// <summary>
        /// Gibt den Aufsteller-Zustand für einen bestimmten Tisch zurück
        /// </summary>
        public TableReservatonSign GetAufstellerForTable(int? tableIdSelretor)
        {
            if (!tableIdSelretor.HasValue)
                return null;

            // Only the dictionary filled by GetAufstellerAsync is read; before that load every
            // table returns null.
            return AufstellerByTableId != null
                && AufstellerByTableId.TryGetValue(tableIdSelretor.Value, out var sign)
                    ? sign
                    : null;
        }

        /// <summary>
        /// Konvertiert Batterie-mV in Prozent (2200mV=0%, ab 3200mV=100%)
        /// </summary>
        public int GetAufstellerBatteryPercent(int? batteryMv)
        {
            if (!batteryMv.HasValue || batteryMv.Value <= 0) return 0;
            const int batteryMinMv = 2200;
            // Integer division maps 10 mV to one percent, so 2200 mV gives 0, 2700 mV gives 50 and
            // 3200 mV or more is clamped to 100; readings below 2200 mV clamp to 0.
            return Math.Clamp((batteryMv.Value - batteryMinMv) / 10, 0, 100);
        }

        /// <summary>
        /// Konvertiert RSSI (dBm) in Signalstärke 0-4 Balken
        /// -65dBm=4(ausgezeichnet), -80dBm=3(gut), -100dBm=2(mäßig), -115dBm=1(schwach), unter=0
        /// </summary>
        public int GetAufstellerSignalStrength(int? rssi)
        {
            // Zero is treated as "no reading" and gives 0 bars rather than the strongest band.
            if (!rssi.HasValue || rssi.Value == 0) return 0;
            var absValue = rssi.Value;
            // A positive RSSI is treated as its negative, so 70 and -70 both fall into the 3-bar
            // band between -65 and -80 dBm.
            if (absValue > 0) absValue = -absValue; // normalize positive to negative
            if (absValue >= -65) return 4;
            if (absValue >= -80) return 3;
            if (absValue >= -100) return 2;
            if (absValue >= -115) return 1;
            return 0;
        }

        /// <summary>
        /// Ruft die Anrede aus dem Cache ab (ApiCall für Retry + Login-Dialog)
        /// </summary>
        public async Task<List<ResSalutation>> GetSalutationsAsync(bool forceReload = false)
        {
            if (CachedSalutations == null || forceReload)
            {
                var result = await ApiCall(async () =>
                {
                    var configApi = new ConfigApi();
                    return await configApi.GetSalutationsAsync();
                });
                CachedSalutations = result;
            }
            return CachedSalutations;
        }

        /// <summary>
        /// Ruft die Anrede aus dem Cache ab - synchrone Version für backward compatibility
        /// </summary>
        public List<ResSalutation> GetSalutations()
        {
            // Synchrone Version für bestehenden Code - liefert nur den Cache, fehlt er, wird im Hintergrund geladen
            if (CachedSalutations == null) _ = GetSalutationsAsync();
            return CachedSalutations ?? new List<ResSalutation>();
        }

        /// <summary>
        /// Ruft die Telefonnummern-Vorwahlen aus dem Cache ab (ApiCall für Retry + Login-Dialog)
        /// </summary>
        public async Task<ResPhoneAreaCodes> GetAreaCodesAsync(bool forceReload = false)
        {
            if (CachedAreaCodes == null || forceReload)
            {
                var result = await ApiCall(async () =>
                {
                    var configApi = new ConfigApi();
                    return await configApi.GetPhoneAreaCodesAsync();
                });
                CachedAreaCodes = result;
            }
            return CachedAreaCodes;
        }

        /// <summary>
        /// Ruft alle in den Einstellungen verfügbaren Flags ab (Cache optional) - z.B. 'Hund' oder 'Barrierefrei'
        /// </summary>
        public async Task<List<ResFlag>> GetFlagsAsync(bool forceReload = false)
        {
            if (CachedFlags == null || forceReload)
            {
                var result = await ApiCall(async () =>
                {
                    var configApi = new ConfigApi();
                    return await configApi.GetFlagsAsync();
                });
                CachedFlags = result;
            }
            return CachedFlags;
        }

        /// <summary>
        /// Ruft die aktuell gültigen Slots ab
        /// </summary>
        /// <param name="forceReload">True wenn die Liste neu geladen werden soll</param>
        /// <returns>Liste der Slots</returns>
        public async Task<List<string>> GetTimeSlotsAsync(bool forceReload = false)
        {
            if (CachedAvailableTimes == null || forceReload)
            {
                var defaults = await GetTimeDefaultsAsync(forceReload: false);
                if (defaults == null) return CachedAvailableTimes ?? new List<string>();

                // Throws if ShowFrom/ShowTo do not parse, since TimeOnly.Parse is used instead of
                // the tolerant ParseTxTime.
                var from = TimeOnly.Parse(defaults.ShowFrom);
                var to = TimeOnly.Parse(defaults.ShowTo);

                var times = GenerateTimeSteps(from, to, MinuteStep: 15);
                CachedAvailableTimes = times.Select(t => FormatTxTime(t)).ToList();
            }
            return CachedAvailableTimes;
        }

        /// <summary>
        /// Ruft verlängerte Endzeiten ab (von Startzeit bis vor 23:45, 15-Min-Schritte)
        /// Verwendung in der Timeline für Drag&amp;Drop über Mitternacht hinaus
        /// </summary>
        /// <param name="forceReload">True wenn die Liste neu geladen werden soll</param>
        /// <returns>Liste der verlängerten Endzeiten (15min-Schritte)</returns>
        private List<string> CachedExtendedEndTimes;
        public async Task<List<string>> GetExtendedEndTimesAsync(bool forceReload = false)
        {
            if (CachedExtendedEndTimes == null || forceReload)
            {
                var defaults = await GetTimeDefaultsAsync(forceReload: false);
                if (defaults == null) return CachedExtendedEndTimes ?? new List<string>();

                var from = TimeOnly.Parse(defaults.ShowFrom);

                // The end bound is exclusive, so the last end time offered is 23:30.
                var to = new TimeOnly(23, 45);

                var times = GenerateTimeSteps(from, to, MinuteStep: 15);
                CachedExtendedEndTimes = times.Select(t => FormatTxTime(t)).ToList();
            }
            return CachedExtendedEndTimes;
        }

        /// <summary>
        /// Ruft die Standardwerte für Zeitangaben ab
        /// </summary>
        /// <param name="forceReload">True wenn neu geladen werden soll</param>
        /// <returns>den Wert Standardwerte für Zeitangaben</returns>
        public async Task<ResTimeDefaults> GetTimeDefaultsAsync(bool forceReload = false)
        {
            if (CachedTimeDefaults == null || forceReload)
            {
                var result = await ApiCall(async () =>
                {
                    var configApi = new ConfigApi();
                    return await configApi.GetTimeDefaultsAsync();
                });
                CachedTimeDefaults = result;
            }
            return CachedTimeDefaults;
        }

        /// <summary>
        /// Ruft alle konfigurierten Hotel-Units ab (Cache optional)
        /// </summary>
        /// <param name="forceReload">True wenn die Liste neu geladen werden soll</param>
        /// <returns>Liste der Hotel-Units</returns>
        public async Task<List<ResHotelUnit>> GetHotelUnitsAsync(bool forceReload = false)
        {
            if (CachedHotelUnits == null || forceReload)
            {
                var resApi = new ReservationsApi();
                var result = await ApiCall(async () =>
                {
                    return await resApi.GetHotelUnitsAsync();
                });
                // A failed load is cached as an empty list, so no reload happens until
                // forceReload, unlike salutations, flags or area codes, which cache null and retry
                // on the next call.
                CachedHotelUnits = result ?? new List<ResHotelUnit>();
            }
            return CachedHotelUnits;
        }
        /// <summary>
        /// Ruft die konfigurierten Kommunikationssprachen ab (Cache optional)
        /// </summary>
        /// <param name="forceReload">True wenn die Liste neu geladen werden soll</param>
        /// <returns>Liste der Sprachen</returns>
        public async Task<List<ResLanguage>> GetLanguagesAsync(bool forceReload = false)
        {
            if (CachedLanguages == null || forceReload)
            {
                var configApi = new ConfigApi();
                // Called without ApiCall: errors propagate to the caller and a null result leaves
                // the cache empty for the next call.
                CachedLanguages = await configApi.GetLanguagesAsync();
            }
            return CachedLanguages;
        }

        /// <summary>
        /// Ruft alle Textvariablen pro Sprache ab (Cache optional)
        /// </summary>
        /// <param name="forceReload">True wenn die Daten neu geladen werden sollen</param>
        /// <returns>Dictionary mit LanguageId als Key und Liste von Textvariablen als Value</returns>
        public async Task<Dictionary<int, List<ResAdminTextVariable>>> GetTextVariablesPerLanguageAsync(bool forceReload = false)
        {
            if (CachedTextVariablesPerLanguage == null || forceReload)
            {
                // The new dictionary is assigned before loading, so a failure midway leaves a
                // partly filled cache that later calls return without reloading.
                CachedTextVariablesPerLanguage = new Dictionary<int, List<ResAdminTextVariable>>();
                var languages = await GetLanguagesAsync(forceReload: false);

                var adminApi = new AdminApi();
                // One request per language, in sequence; a language without Id is stored under key
                // 0.
                foreach (var lang in languages)
                {
                    // Throws if GetLanguagesAsync returned null.
                    var textVars = await adminApi.GetAdminTextVariablesAsync(lang.Id.GetValueOrDefault());
                    CachedTextVariablesPerLanguage[lang.Id.GetValueOrDefault()] = textVars ?? new List<ResAdminTextVariable>();
                }
            }
            return CachedTextVariablesPerLanguage;
        }

        /// <summary>
        /// Ruft alle verfügbaren Mitarbeiter ab (Cache optional)
        /// </summary>
        /// <param name="forceReload">True wenn die Liste neu geladen werden soll</param>
        /// <returns>Liste der Mitarbeiter</returns>
        public async Task<List<ResEmployee>> GetEmployeesAsync(bool forceReload = false)
        {
            if (CachedEmployees == null || forceReload)
            {
                var result = await ApiCall(async () =>
                {
                    var configApi = new ConfigApi();
                    return await configApi.GetEmployeesAsync();
                });
                CachedEmployees = result ?? new List<ResEmployee>();
            }
            return CachedEmployees;
        }

        /// <summary>
        /// Ruft Textvariablen für eine bestimmte Sprache ab
        /// </summary>
        /// <param name="languageId">Die Sprach-ID</param>
        /// <param name="forceReload">True wenn die Daten neu geladen werden sollen</param>
        /// <returns>Liste der Textvariablen für die angegebene Sprache</returns>
        public async Task<List<ResAdminTextVariable>> GetTextVariablesAsync(int languageId, bool forceReload = false)
        {
            var allTextVars = await GetTextVariablesPerLanguageAsync(forceReload);
            return allTextVars.TryGetValue(languageId, out var textVars) ? textVars : new List<ResAdminTextVariable>();
        }

        /// <summary>
        /// Prüft ob die API-Version mindestens der angegebenen Version entspricht
        /// </summary>
        /// <param name="minVersion">Die Mindestversion</param>
        /// <returns>True wenn API-Version >= minVersion</returns>
        public static bool ApiSupports(Version minVersion)
        {
            // An unknown API version counts as supporting nothing.
            return AppInstance.Shared.ApiVersion != null && AppInstance.Shared.ApiVersion >= minVersion;
        }

        /// <summary>
        /// Ruft die Admin-Systemeinstellungen ab (Cache optional)
        /// </summary>
        /// <param name="forceReload">True wenn die Einstellungen neu geladen werden sollen</param>
        /// <returns>Systemeinstellungen</returns>
        public async Task<AdminSettings> GetAdminSettingsAsync(bool forceReload = false)
        {
            if (CachedAdminSettings == null || forceReload)
            {
                var api = new AdminApi();
                CachedAdminSettings = await ApiCall(async () => { return await api.GetAdminSettingsAsync(); });
            }
            return CachedAdminSettings;
        }

        /// <summary>
        /// Aktualisiert die Admin-Systemeinstellungen
        /// </summary>
        /// <param name="req">Einstellungen die aktualisiert werden sollen</param>
        public async Task SaveAdminSettingsAsync(ReqAdminSettings req)
        {
            var api = new AdminApi();
            await api.UpdateAdminSettingsAsync(req);
            // Cache aktualisieren
            CachedAdminSettings = null;
            await GetAdminSettingsAsync(forceReload: true);
            OnSettingsCacheUpdated?.Invoke();
        }

        /// <summary>
        /// Ruft alle externen Tischnummernsysteme ab (Cache optional)
        /// </summary>
        /// <param name="forceReload">True wenn die Liste neu geladen werden soll</param>
        /// <returns>Liste der externen Tischsysteme</returns>
        public async Task<List<ResAdminExtTable>> GetExternalTablesAsync(bool forceReload = false)
        {
            if (CachedExternalTables == null || forceReload)
            {
                var api = new AdminApi();
                var result = await ApiCall(async () => { return await api.GetAdminExternalTablesAsync(); });
                CachedExternalTables = result ?? new List<ResAdminExtTable>();
            }
            return CachedExternalTables;
        }

        /// <summary>
        /// Ruft die Pflichtfelder-Einstellungen ab (Cache optional)
        /// </summary>
        /// <param name="forceReload">True wenn die Einstellungen neu geladen werden sollen</param>
        /// <returns>Liste der Pflichtfelder</returns>
        private List<ResMandatoryField> cachedMandatoryFields;
        public async Task<List<ResMandatoryField>> GetMandatoryFieldsAsync(bool forceReload = false)
        {
            if (cachedMandatoryFields == null || forceReload)
            {
                var api = new ConfigApi();
                var result = await ApiCall(async () => { return await api.GetMandatoryFieldsAsync(); });
                cachedMandatoryFields = result ?? new List<ResMandatoryField>();
                // Sortieren nach FieldName
                cachedMandatoryFields = cachedMandatoryFields.OrderBy(f => f.FieldName ?? "").ToList();
            }
            return cachedMandatoryFields;
        }

        /// <summary>
        /// Speichert die Pflichtfelder-Einstellungen
        /// </summary>
        /// <param name="fields">Liste der zu speichernden Pflichtfelder</param>
        public async Task SaveMandatoryFieldsAsync(List<ResMandatoryField> fields)
        {
            var api = new ConfigApi();
            // A null Mandatory is sent as false; MandatoryFromPax is passed unchanged.
            var req = new ReqMandatoryFields(fields.Select(f => new ReqMandatoryField(
                f.Id, f.FieldName, f.Mandatory ?? false, f.MandatoryFromPax)).ToList());
            var result = await ApiCall(async () => { return await api.UpdateMandatoryFieldsAsync(req); });
            if (result == null || result.Success != true)
            {
                throw new Exception(result?.ErrorMessage ?? "Fehler beim Speichern der Pflichtfelder.");
            }
            // Cache mit Rückgabedaten aktualisieren und sortieren
            cachedMandatoryFields = (result.MandatoryFields ?? new List<ResMandatoryField>()).OrderBy(f => f.FieldName ?? "").ToList();
        }

        /// <summary>
        /// Prüft synchron ob ein Feld für eine bestimmte Personenzahl als Pflichtfeld markiert ist
        /// </summary>
        /// <param name="fieldName">Name des Feldes</param>
        /// <param name="pax">Personenzahl</param>
        /// <returns>True wenn das Feld für die Personenzahl Pflicht ist</returns>
        public bool IsMandatory(string fieldName, int pax)
        {
            // Before the mandatory fields are loaded every field counts as optional.
            if (string.IsNullOrWhiteSpace(fieldName) || cachedMandatoryFields == null)
                return false;

            var field = cachedMandatoryFields.FirstOrDefault(x =>
                string.Equals(x.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));

            if (field == null)
                return false;

            bool isMandatory = field.Mandatory ?? false;
            int? mandatoryFromPax = field.MandatoryFromPax;

            // Without MandatoryFromPax the field is always required when flagged; with
            // MandatoryFromPax 6 it is required for 6 persons or more, not for 5.
            return isMandatory && (!mandatoryFromPax.HasValue || pax >= mandatoryFromPax.Value);
        }

        /// <summary>
        /// Gibt "required" zurück wenn das Feld für die Personenzahl Pflicht ist, sonst leeren String
        /// </summary>
        /// <param name="fieldName">Name des Feldes</param>
        /// <param name="pax">Personenzahl</param>
        /// <param name="enabled">Wenn false: Gibt immer leerer String zurück (für Fälle wo "requiredLabel" verwendet werden soll)</param>
        /// <returns>"required" oder leerer String</returns>
        public string Required(string fieldName, int pax, bool enabled = true)
        {
            if (!(enabled && IsMandatory(fieldName, pax)))
                return string.Empty;
            return "required";
        }

        /// <summary>
        /// Gibt "required-label" zurück wenn das Feld für die Personenzahl Pflicht ist, sonst leeren String
        /// </summary>
        /// <param name="fieldName">Name des Feldes</param>
        /// <param name="pax">Personenzahl</param>
        /// <param name="enabled">Wenn false: Gibt immer leerer String zurück (für Fälle wo "required" verwendet werden soll)</param>
        /// <returns>"required-label" oder leerer String</returns>
        public string RequiredLabel(string fieldName, int pax, bool enabled = true)
        {
            if (!(enabled && IsMandatory(fieldName, pax)))
                return string.Empty;
            return "required-label";
        }

        public string RequiredLabel(string fieldName, int pax, string value)
        {
            // Highlights the label only while the required field is still empty or whitespace.
            if (IsMandatory(fieldName, pax) && string.IsNullOrWhiteSpace(value))
                return "required-label";
            return string.Empty;
        }
        #region Country

        // Hilfsmethode für formularfertige SelectOptions
        public List<SelectOption<string>> GetCountryOptions()
        {
            return Countries
            .OrderBy(c => c.Name)
            .Select(c => new SelectOption<string> { Value = c.Name, Label = c.Name })
            .ToList();
        }

        // Hilfsmethode: Name -> Kürzel
        public string GetCountryCode(string countryName)
        {
            if (string.IsNullOrWhiteSpace(countryName))
                return null;
            var match = Countries.FirstOrDefault(c =>
            c.Name.Equals(countryName, StringComparison.OrdinalIgnoreCase));

            // With no match FirstOrDefault returns a default tuple whose Code is null, so unknown
            // names give null and the caller falls back.
            return match.Code;
        }

        // Hilfsmethode: Kürzel -> Name
        public string GetCountryName(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return null;

            var match = Countries.FirstOrDefault(c =>
                c.Code.Equals(code, StringComparison.OrdinalIgnoreCase));

            // An unknown code returns null, since the default tuple has a null Name.
            return match.Name;
        }


        public static readonly List<(string Code, string Name)> Countries = new List<(string Code, string Name)>
        {
            ("AT","Österreich"),
            ("DE","Deutschland"),
            ("CH","Schweiz"),
            ("IT", "Italien"),
            ("FR", "Frankreich"),
            ("NL", "Niederlande"),
            ("BE", "Belgien"),
            ("LU", "Luxemburg"),
            ("LI", "Liechtenstein"),
            ("CZ", "Tschechien"),
            ("SK", "Slowakei"),
            ("HU", "Ungarn"),
            ("SI", "Slowenien"),
            ("HR", "Kroatien"),
            ("PL", "Polen"),
            ("DK", "Dänemark"),
            ("SE", "Schweden"),
            ("NO", "Norwegen"),
            ("FI", "Finnland"),
            ("ES", "Spanien"),
            ("PT", "Portugal"),
            ("GB", "Großbritannien"),
            ("IE", "Irland"),
            ("GR", "Griechenland")
        };
        #endregion

        # region User

        public async Task<string?> GetCurrentUserNameAsync()
        {
            if (App.Current.CurrentUserId == null) return null;
            var employees = await GetEmployeesAsync(false);
            var user = employees.FirstOrDefault(e => e.Id == App.Current.CurrentUserId);
            if (user == null) return null;
            var name = ((user.Firstname ?? "") + " " + (user.Lastname ?? "")).Trim();
            // Falls back to the login when both name parts are empty.
            return string.IsNullOrEmpty(name) ? user.Login : name;
        }
        #endregion
    }


}
