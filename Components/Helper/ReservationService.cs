/*
 * Wraps the reservations API for loading, saving, moving and auto-assigning reservations, and
 * keeps per-day caches for reservations, day notes and online locks, each keyed by the midnight of
 * the day. Day reads go through _app.ApiCall and are served from a cache only when the matching
 * AppUtils switch is on and forceReload is off, yet fetched results are stored either way. Saving
 * and moving send a ReqReservation built from the reservation, copy the server's answer back onto
 * the caller's object and reconcile Type with the table lists through EnsureTypeInvariant. Those
 * writes leave the caches alone; the public Update, Remove and Invalidate methods exist for that.
 * ResetApiInstances drops the API client together with every cache. The time helpers work on lists
 * of slot strings parsed with DateTime, with the first entry taken as the earliest and the last as
 * the latest.
 */
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Helper
{
    public class ReservationService
    {
        /// <summary>
        /// Supplies ApiCall, through which the day reads and saves are made, the date parser used
        /// for cache keys, and the CacheReservations, CacheNotes and CacheLocks switches that
        /// decide whether reads may use the caches.
        /// </summary>
        private readonly AppUtils _app;
        /// <summary>
        /// Keys are the Date part of a day, so any time of day on that day hits the same entry. The
        /// lists are shared with callers: GetReservationsForDateAsync returns the stored list
        /// itself, and the Update and Remove methods edit it in place.
        /// </summary>
        private readonly Dictionary<DateTime, List<ResReservation>> _reservationsCache = [];
        /// <summary>
        /// A null value is a real entry meaning the day was fetched and had no note; TryGetValue
        /// still reports it as a hit.
        /// </summary>
        private readonly Dictionary<DateTime, ResNote?> _notesCache = [];
        private readonly Dictionary<DateTime, List<ResOnlinelock>> _locksCache = [];

        public ReservationService(AppUtils appUtils)
        {
            _app = appUtils;
        }

        private ReservationsApi _reservationsApi;
        /// <summary>
        /// Created on first use and reused until ResetApiInstances sets the field back to null.
        /// </summary>
        private ReservationsApi ReservationsApi => _reservationsApi ??= new ReservationsApi();

        /// <summary>
        /// Also empties all three caches, so nothing loaded before the reset is served afterwards.
        /// </summary>
        public void ResetApiInstances()
        {
            _reservationsApi = null;
            ClearAllCaches();
        }

        public void ClearAllCaches()
        {
            _reservationsCache.Clear();
            _notesCache.Clear();
            _locksCache.Clear();
        }

        private void TrimCacheIfNeeded<T>(Dictionary<DateTime, T> cache)
        {
            // Nothing is removed until a cache holds more than 50 days; afterwards exactly 50
            // remain, so 53 entries lose 3 keys.
            if (cache.Count <= 50) return;

            // Entferne die am weitesten von heute entfernten Einträge
            var today = DateTime.Today;
            var keysToRemove = cache.Keys
                .OrderByDescending(d => Math.Abs((d - today).Days))
                .Skip(50)
                .ToList();

            foreach (var key in keysToRemove)
                cache.Remove(key);
        }

        /// <summary>
        /// A null date clears every day; a given date drops only its own day, whatever its time of
        /// day.
        /// </summary>
        public void InvalidateReservationsCache(DateTime? date = null)
        {
            if (date == null)
                _reservationsCache.Clear();
            else
                _reservationsCache.Remove(date.Value.Date);
        }

        /// <summary>
        /// Only edits a day that is already cached: the reservation replaces the entry with the
        /// same Id or is appended. An empty or unparsable date, or a day never loaded, leaves
        /// everything unchanged. The old day of a reservation whose date changed is not touched
        /// here.
        /// </summary>
        public void UpdateReservationInCache(ResReservation reservation)
        {
            if (string.IsNullOrEmpty(reservation.Date)) return;

            var date = _app.ParseTxDate(reservation.Date)?.Date;
            if (date == null) return;

            if (_reservationsCache.TryGetValue(date.Value, out var cached))
            {
                var index = cached.FindIndex(r => r.Id == reservation.Id);
                if (index >= 0)
                    cached[index] = reservation;
                else
                    cached.Add(reservation);
            }
        }

        /// <summary>
        /// With a date only that day's list is searched; without one every cached day is scanned,
        /// which covers a reservation whose previous date is unknown.
        /// </summary>
        public void RemoveReservationFromCache(int reservationId, DateTime? date = null)
        {
            if (date != null)
            {
                if (_reservationsCache.TryGetValue(date.Value.Date, out var cached))
                    cached.RemoveAll(r => r.Id == reservationId);
            }
            else
            {
                foreach (var list in _reservationsCache.Values)
                    list.RemoveAll(r => r.Id == reservationId);
            }
        }

        public List<ResReservation>? GetCachedReservations(DateTime date)
        {
            // Null means the day isn't cached, unlike an empty list, which means the day was
            // loaded and had no reservations.
            return _reservationsCache.TryGetValue(date.Date, out var cached) ? cached : null;
        }

        /// <summary>
        /// Ob für den Tag bereits Reservierungen geladen sind (nur aus dem Cache, ohne Abfrage).
        /// </summary>
        public bool HasReservationsForDate(DateTime? date)
        {
            // An empty cached list counts as not loaded here, whereas GetCachedReservations
            // returns it.
            return date.HasValue && _reservationsCache.TryGetValue(date.Value.Date, out var cached) && cached.Count > 0;
        }

        // ============ NOTES CACHE ============

        public void InvalidateNotesCache(DateTime? date = null)
        {
            if (date == null)
                _notesCache.Clear();
            else
                _notesCache.Remove(date.Value.Date);
        }

        public void UpdateNoteInCache(DateTime date, ResNote? note)
        {
            // Inserts or overwrites, so with CacheNotes on, GetNoteAsync serves this note without
            // a request even for a day that was never fetched.
            _notesCache[date.Date] = note;
        }

        // ============ LOCKS CACHE ============

        public void InvalidateLocksCache(DateTime? fromDate = null, DateTime? toDate = null)
        {
            // Bounds are inclusive and compared on their Date part; either may be null for an open
            // end. For example, fromDate on day D with toDate null removes D and every later
            // cached day but keeps earlier ones.
            if (fromDate == null && toDate == null)
            {
                _locksCache.Clear();
                return;
            }

            var keysToRemove = _locksCache.Keys
                .Where(d => (fromDate == null || d >= fromDate.Value.Date)
                         && (toDate == null || d <= toDate.Value.Date))
                .ToList();

            foreach (var key in keysToRemove)
                _locksCache.Remove(key);
        }

        /// <summary>
        /// Throws instead of returning a result: a null reservation or blank Date raise argument
        /// exceptions, and InvalidOperationException follows when StartTime or EndTime fails to
        /// parse or the end isn't strictly after the start, so 18:00 to 18:00 is rejected. Date is
        /// checked only for presence, not parsed.
        /// </summary>
        public void ValidateReservation(ResReservation res)
        {
            ArgumentNullException.ThrowIfNull(res);
            ArgumentException.ThrowIfNullOrWhiteSpace(res.Date);
            if (!DateTime.TryParse(res.StartTime, out var start)
                || !DateTime.TryParse(res.EndTime, out var end)
                || end <= start)
                throw new InvalidOperationException("Ungültige Start-/Endzeit");
        }
        /// <summary>
        /// On failure Success is false, Error holds the message and both lists are empty; Saved is
        /// true only when the suggestion was written to the server.
        /// </summary>
        public sealed record AutoAssignResult(bool Success, string? Error, List<ResTable> Main, List<ResTable> Alt, bool Saved);

        /// <summary>
        /// When a table list is null, ApplyMoveAsync falls back to the current ids for that side;
        /// ToWaiting and ToRoomAutoAssign choose the branch there.
        /// </summary>
        public sealed record MoveParams(string? ToStartTime, string? ToEndTime,
                           List<string> ToMainTableIds, List<string> ToAltTableIds,
                           bool ToWaiting, bool ToRoomAutoAssign);

        /// <summary>
        /// IsAlternative makes the move act on the alternative tables and switches off both the
        /// waiting-list target and auto assignment; a non-null KeepFlagIds replaces the computed
        /// flag list entirely.
        /// </summary>
        public sealed record MoveOptions(
            bool IsAlternative,
            bool RemoveFixTischFlag,
            List<string>? KeepFlagIds
        );

        // ========================================
        // NEUE METHODEN

        // >>> SERIES
        public async Task<List<ResReservation>> GetSeriesReservations(int reservationId, bool includePast = false)
        {
            var list = await new ReservationsApi().GetSeriesReservationsAsync(reservationId, includePast);
            // A null answer becomes an empty list.
            return list?.ToList() ?? new List<ResReservation>();
        }

        public async Task<ResReservationSeries?> CreateSeries(int reservationId, List<string> dates)
        {
            var body = new ReqReservationSeries { ReservationId = reservationId, SeriesDates = dates };
            return await ReservationsApi.CreateReservationSeriesAsync(body);
        }

        public async Task<Res?> UpdateSeries(int reservationId, List<string> dates)
        {
            var body = new ReqReservationSeries { ReservationId = reservationId, SeriesDates = dates };
            return await ReservationsApi.UpdateReservationSeriesAsync(body);
        }

        public ReqReservation BuildReqReservation(ResReservation res, bool autoAssign = false)
        {
            // Missing date and times fall back to today, the current time and 15 minutes later,
            // and missing counts to 0. Flags are sent by Label with blank labels dropped, tables,
            // alternatives and room preferences as id strings via ExtractIds, and a blank
            // ContactId as null.
            var body = new ReqReservation
            {
                AutoAssign = autoAssign,
                NumPeople = res.NumPeople ?? 0,
                NumChildren = res.NumChildren ?? 0,
                Date = res.Date ?? DateTime.Now.ToString("yyyy-MM-dd"),
                StartTime = res.StartTime ?? DateTime.Now.ToString("HH:mm"),
                EndTime = res.EndTime ?? DateTime.Now.AddMinutes(15).ToString("HH:mm"),
                Note = res.Note ?? string.Empty,
                Flags = res.Flags?.Select(f => f?.Label).Where(s => !string.IsNullOrWhiteSpace(s)).ToList() ?? new List<string>(),
                TableIds = ExtractIds(res.Tables),
                TableIdsAlternative = ExtractIds(res.TablesAlternative),
                RoomPreferenceIds = ExtractIds(res.RoomPreference),
                ContactId = string.IsNullOrWhiteSpace(res.ContactId) ? null : res.ContactId,
                HotelRoomIds = res.HotelRoomIds ?? new List<string>(),
                IsRequest = res.IsRequest,
                PaymentRequired = res.PaymentRequired,
                FunctionBlocks = res.FunctionBlocks,
                UdpReload = true
            };

            return body;
        }

        private List<string> ExtractIds<T>(IEnumerable<T>? items) where T : class
        {
            // Reads Id from ResTable, ResRoom or ResRoomInfo items; any other type or a missing Id
            // yields null and is filtered out, and a null sequence gives an empty list, so no null
            // list comes out of here.
            return items?
                .Select(i => (i as ResTable)?.Id?.ToString() ?? (i as ResRoom)?.Id?.ToString() ?? (i as ResRoomInfo)?.Id?.ToString())
                .Where(id => !string.IsNullOrWhiteSpace(id))
                .ToList() ?? new List<string>();
        }

        public async Task<ResReservation?> SaveReservationAsync(ResReservation res, bool autoAssign = false, bool updateSeries = false)
        {
            // Runs before anything else, so an invalid reservation throws before any request is
            // sent.
            ValidateReservation(res);

            var body = BuildReqReservation(res, autoAssign);
            ResReservationChange? change;

            // A positive Id means the reservation exists and is updated, passing updateSeries on;
            // a null, zero or negative Id creates a new one.
            if (res.Id != null && res.Id > 0)
            {
                // Update
                change = await _app.ApiCall(() => ReservationsApi.UpdateReservationAsync(body, res.Id.Value, updateSeries));
            }
            else
            {
                // Create
                change = await _app.ApiCall(() => ReservationsApi.AddReservationAsync(body));
            }

            // Throws with the server's message, or a generic text when it is blank; res has not
            // been modified at this point.
            if (change == null || change.Success != true)
            {
                throw new InvalidOperationException(string.IsNullOrWhiteSpace(change?.ErrorMessage) ? "Speichern fehlgeschlagen." : change.ErrorMessage);
            }

            // When the answer has no reservation, res itself serves as the server state, so the
            // copies below write its own values back.
            var serverRes = change.Reservation ?? res;

            // Writing the Id back means later saves of a newly created reservation go down the
            // update path.
            res.Id = serverRes.Id;

            // Tische/Flags aus Server übernehmen
            res.Tables = serverRes.Tables ?? new List<ResTable>();
            // Lists missing in the answer become empty lists, whereas most scalar fields below
            // keep the local value when the server sends null.
            res.TablesAlternative = serverRes.TablesAlternative ?? new List<ResTable>();
            res.Flags = serverRes.Flags ?? new List<ResFlag>();

            // Raum- und Hotelzimmer-Infos übernehmen
            res.RoomPreference = serverRes.RoomPreference ?? new List<ResRoomInfo>();
            res.HotelRoomIds = serverRes.HotelRoomIds ?? new List<string>();

            // Kontakt-Infos übernehmen
            res.ContactId = serverRes.ContactId ?? res.ContactId;
            res.Contact = serverRes.Contact ?? res.Contact;

            // Zeiten und Typen übernehmen
            res.StartTime = serverRes.StartTime ?? res.StartTime;
            res.EndTime = serverRes.EndTime ?? res.EndTime;
            res.Date = serverRes.Date ?? res.Date;

            // WICHTIG: Request/Online-Reservation Status übernehmen
            res.IsRequest = serverRes.IsRequest;
            res.IsOnlineReservation = serverRes.IsOnlineReservation;

            // Benachrichtigungs- und Reconfirmation-Status ebenfalls übernehmen
            res.NotificationSent = serverRes.NotificationSent;
            res.ReservationReconfirmed = serverRes.ReservationReconfirmed;

            // StatusGuest übernehmen (falls von der API zurückgegeben)
            res.StatusGuest = serverRes.StatusGuest ?? res.StatusGuest;

            // Zahlungsfelder übernehmen (falls von der API zurückgegeben)
            res.PaymentRequired = serverRes.PaymentRequired ?? res.PaymentRequired;
            res.PaymentDeposited = serverRes.PaymentDeposited ?? res.PaymentDeposited;

            // Funktionsbasierte Felder übernehmen (falls von der API zurückgegeben)
            res.HasFunction = serverRes.HasFunction;
            res.FunctionBlocks = serverRes.FunctionBlocks ?? res.FunctionBlocks;
            // Copies the merged blocks back so the returned object also carries them when the
            // server left them out.
            serverRes.FunctionBlocks = res.FunctionBlocks;

            // Falls gelesenes Datum fehlerhaft ist, Auto-Mails ausschalten
            if (serverRes.NotificationDescription?.Contains("01.01.0001") == true)
            {
                // Cleared on both objects so the returned copy and the caller's copy agree.
                serverRes.NotificationSent = false;
                res.NotificationSent = false;
            }
            // Both are reconciled because the caller keeps res and receives serverRes, which are
            // different objects unless the answer had no reservation.
            EnsureTypeInvariant(serverRes);
            EnsureTypeInvariant(res);
            return serverRes;
        }



        public async Task<AutoAssignResult> AutoAssignAsync(ResReservation res, bool persist)
        {
            // 1) Suggest
            var req = new ReqSuggestTables
            {
                NumPeople = res.NumPeople ?? 0,
                Date = res.Date ?? DateTime.Now.ToString("yyyy-MM-dd"),
                StartTime = res.StartTime ?? DateTime.Now.ToString("HH:mm"),
                EndTime = res.EndTime ?? DateTime.Now.AddMinutes(15).ToString("HH:mm"),
                RoomPreferenceIds = ExtractIds(res.RoomPreference)
            };

            // The id is 0 for an unsaved reservation. A failed suggestion returns a result rather
            // than throwing and leaves res unchanged.
            var ch = await _app.ApiCall(() => ReservationsApi.SuggestTablesAsync(req, res.Id ?? 0));
            if (ch == null || ch.Success != true)
                return new AutoAssignResult(false, ch?.ErrorMessage ?? "Netzwerkfehler", new(), new(), false);

            // >>> IMMER direkt Suggestion anwenden (sofortige UI-Übernahme)
            var mainFromSuggest = ch.Reservation?.Tables ?? new List<ResTable>();
            var altFromSuggest = ch.Reservation?.TablesAlternative ?? new List<ResTable>();

            // 2) Optional persistieren
            if (persist && (res.Id ?? 0) > 0)
            {
                // WICHTIG: robuste Persistenz – IMMER explizit IDs setzen (nie null)
                var suggestedMain = mainFromSuggest;
                var suggestedAlt = altFromSuggest;

                // Built from res with autoAssign off, then both table lists are overwritten with
                // the suggested ids, so the server stores exactly the suggestion, empty lists
                // included.
                var body = BuildReqReservation(res, false);
                body.TableIds = ExtractIds(suggestedMain);
                body.TableIdsAlternative = ExtractIds(suggestedAlt);

                var saved = await _app.ApiCall(() => ReservationsApi.UpdateReservationAsync(body, res.Id!.Value, null));
                // On failure res keeps its old tables and the suggestion is discarded.
                if (saved == null || saved.Success != true)
                    return new AutoAssignResult(false, saved?.ErrorMessage ?? "Speichern fehlgeschlagen", new(), new(), false);

                // If the answer has no reservation, the suggestion is taken as what was saved.
                var mainSaved = saved?.Reservation?.Tables ?? suggestedMain;
                var altSaved = saved?.Reservation?.TablesAlternative ?? suggestedAlt;

                // Type is copied only when the server returns a non-empty value.
                if (!string.IsNullOrEmpty(saved?.Reservation?.Type))
                    res.Type = saved.Reservation.Type;


                res.Tables = mainSaved;
                res.TablesAlternative = altSaved;

                return new AutoAssignResult(true, null, mainSaved, altSaved, true);
            }

            // 3) Nur Vorschlag, nicht speichern -> UI übernehmen
            res.Tables = mainFromSuggest;
            res.TablesAlternative = altFromSuggest;
            // Reached when persist is false or the reservation has no positive Id yet; res gets
            // the suggestion in memory only and Saved is false.
            return new AutoAssignResult(true, null, mainFromSuggest, altFromSuggest, false);
        }

        /// <summary>
        /// Sends an update built from current and the move target, rejects table and type
        /// combinations that don't fit, and on success copies the server's state onto current.
        /// Flags go as distinct Id strings taken from current, leaving out the one labelled Fix
        /// Tisch (case-insensitive) when RemoveFixTischFlag is set, unless KeepFlagIds is given.
        /// </summary>
        public async Task<ResReservation> ApplyMoveAsync(ResReservation current, MoveParams p, MoveOptions opt)
        {
            // Flags bereinigen (ohne Fix-Tisch beim Verschieben)
            var flags = (opt.KeepFlagIds ??
                         current.Flags?.Where(f => !opt.RemoveFixTischFlag || !string.Equals(f.Label, "Fix Tisch", StringComparison.OrdinalIgnoreCase))
                                       .Select(f => f?.Id?.ToString())
                                       .Where(s => !string.IsNullOrWhiteSpace(s))
                                       .Distinct()
                                       .ToList()
                         ?? new List<string>())!;

            // WICHTIG: Tischwerte für den UPDATE-Body auflösen (seat wird besonders behandelt!)
            // RoomAutoAssign darf nie bei waiting_list gesetzt sein
            var body = new ReqReservation
            {
                Date = current.Date ?? DateTime.Now.ToString("yyyy-MM-dd"),
                StartTime = p.ToStartTime,
                EndTime = p.ToEndTime,
                NumPeople = current.NumPeople,
                NumChildren = current.NumChildren,
                Note = current.Note ?? string.Empty,
                ContactId = string.IsNullOrWhiteSpace(current.ContactId) ? null : current.ContactId,
                AutoAssign = p.ToRoomAutoAssign && !opt.IsAlternative,
                Flags = flags,
                RoomPreferenceIds = ExtractIds(current.RoomPreference),
                HotelRoomIds = current.HotelRoomIds ?? new List<string>()
            };

            // A move to the waiting list sends both lists empty; room auto assignment sends
            // TableIds as null and keeps the current alternatives; any other move takes the target
            // list for the side being moved (main unless IsAlternative) and the current ids for
            // the other side. IsAlternative always leads to the last case.
            if (p.ToWaiting && !opt.IsAlternative)
            {
                // Wartelisteneintrag bleibt Wartelisteneintrag
                body.TableIds = body.TableIdsAlternative = new List<string>();
            }
            else if (p.ToRoomAutoAssign && !opt.IsAlternative)
            {
                // Auto-Hotelraumzuweisung MIT Tischen ist gültig - Tische beibehalten!
                // Backend erlaubt: auswahl an tischen + auswahl an zimmern
                body.TableIds = null;
                body.TableIdsAlternative = ExtractIds(current.TablesAlternative);
            }
            else
            {
                // Nicht null setzen, sondern IMMER beide Felder explizit setzen
                body.TableIds = !opt.IsAlternative
                    ? (p.ToMainTableIds ?? ExtractIds(current.Tables))
                    : ExtractIds(current.Tables);

                body.TableIdsAlternative = !opt.IsAlternative
                    ? ExtractIds(current.TablesAlternative)
                    : (p.ToAltTableIds ?? ExtractIds(current.TablesAlternative));
            }

            // Counts ids in both lists, with a null TableIds counting as zero.
            var hasSeat = (body.TableIds?.Count ?? 0) + (body.TableIdsAlternative?.Count ?? 0) > 0;
            var autoAssign = body.AutoAssign ?? false;
            // The check below requires a waiting-list move to have no tables and no auto
            // assignment, and a reservation move to have at least one table or auto assignment.
            // Example: IsAlternative with ToWaiting targets reservation with AutoAssign false, so
            // it throws unless one list is non-empty.
            var targetType = (p.ToWaiting && !opt.IsAlternative) ? "waiting_list" : "reservation";

            // Synthetische Tischzuweisung ausschließen
            if ((targetType == "waiting_list" && (hasSeat || autoAssign)) || (targetType == "reservation" && !hasSeat && !autoAssign))
                throw new InvalidOperationException($"Move invalid: {targetType} mit falscher Tisch-Konfiguration");

            // A missing Id is sent as 0. Failure throws and leaves current unchanged.
            var change = await _app.ApiCall(() => ReservationsApi.UpdateReservationAsync(body, current.Id.GetValueOrDefault(), null));
            if (change == null || change.Success != true)
                throw new InvalidOperationException(change?.ErrorMessage ?? "Speichern fehlgeschlagen.");

            // Serverzustand übernehmen
            var r = change.Reservation ?? current;
            // The answer's lists replace current's, empty when missing, and scalars keep the local
            // value when null; r is current itself when the answer carries no reservation.
            current.Tables = r.Tables ?? new();
            current.TablesAlternative = r.TablesAlternative ?? new();
            current.Flags = r.Flags ?? new();
            current.StartTime = r.StartTime ?? current.StartTime;
            current.EndTime = r.EndTime ?? current.EndTime;
            current.Date = r.Date ?? current.Date;
            current.Type = r.Type ?? current.Type;

            current.NotificationSent = r.NotificationSent;
            current.ReservationReconfirmed = r.ReservationReconfirmed;
            EnsureTypeInvariant(current);

            // Only current is reconciled by EnsureTypeInvariant; r is the same object only when
            // the server sent no reservation.
            return r;
        }


        public Task<ResTableAvailibility?> GetTableAvailabilityAsync(
    string dateIso, string start, string end, int? excludeId = null)
        {
            // The API takes start, end and then the date, a different order from this method's
            // parameters.
            return _app.ApiCall(() =>
                ReservationsApi.TableAvailibilityAsync(start, end, dateIso, excludeId)
            );
        }
        /// <summary>
        /// Ermittelt die freien Startzeiten vom Server für die angegebene Reservierung
        /// </summary>
        public async Task<HashSet<TimeOnly>> GetAllowedStartTimesAsync(string dateIso, int reservationId)
        {
            var list = await _app.ApiCall(() =>
                ReservationsApi.TimeAvailibilityAsync(new List<int?> { reservationId }, dateIso)
            );
            // Only the entry for the requested reservation is used; times that don't parse as
            // TimeOnly are dropped, and a missing entry gives an empty set.
            var item = list?.FirstOrDefault(x => x.ReservationId == reservationId);

            return item?.AvailibleTimes
                       .Select(s => TimeOnly.TryParse(s, out var t) ? (TimeOnly?)t : null)
                       .Where(t => t.HasValue)
                       .Select(t => t!.Value)
                       .ToHashSet() ?? new HashSet<TimeOnly>();
        }

        public async Task<List<ResReservation>> GetReservationsForDateAsync(DateTime date, bool includeCancelled = false, bool includeWalkins = true, bool forceReload = false)
        {
            // Für Stornierte: Spezialabfrage mit anderem Typ (immer frisch)
            if (includeCancelled)
            {
                // Cancelled reservations are requested with the canceled filter on every call and
                // never stored, so they don't mix into the day's cached list.
                return await _app.ApiCall(() =>
                    ReservationsApi.GetReservationsAsync(date.ToString("yyyy-MM-dd"), null, null, null, "canceled", false, includeWalkins)
                ) ?? new List<ResReservation>();
            }

            // The cache is read only when CacheReservations is on and forceReload is off, but the
            // fresh result is stored in any case. A null answer is cached as an empty list, which
            // HasReservationsForDate then reports as not loaded.
            var dateKey = date.Date;

            // Check cache first (wenn nicht forceReload)
            if (!forceReload && _app.CacheReservations && _reservationsCache.TryGetValue(dateKey, out var cached))
                return cached;

            // API call
            var cachedList = await _app.ApiCall(() =>
                ReservationsApi.GetReservationsAsync(date.ToString("yyyy-MM-dd"), null, null, null, "everything", false, includeWalkins)
            ) ?? new List<ResReservation>();

            // Update cache
            _reservationsCache[dateKey] = cachedList;
            // Trims after each insert, so the cache never holds more than 50 days once this
            // returns.
            TrimCacheIfNeeded(_reservationsCache);

            return cachedList;
        }

        public async Task<List<ResReservation>> GetReservationsForDateRangeAsync(DateTime fromDate, DateTime toDate, bool includeWalkins = true)
        {
            // Ranges bypass the cache and are not stored.
            return await _app.ApiCall(() =>
                ReservationsApi.GetReservationsAsync(fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"), null, null, "everything", false, includeWalkins)
            ) ?? new List<ResReservation>();
        }


        public Task<List<ResReservation>> SearchReservationsAsync(string term, bool includePast = false)
        {
            // Search results are not cached.
            return _app.ApiCall(() =>
                ReservationsApi.SearchReservationsAsync(term, includePast)
            );
        }

        public async Task<ResNote?> GetNoteAsync(DateTime date, bool forceReload = false)
        {
            var dateKey = date.Date;

            // Check cache first (wenn nicht forceReload)
            if (!forceReload && _app.CacheNotes && _notesCache.TryGetValue(dateKey, out var cached))
                return cached;

            // API call
            var note = await _app.ApiCall(() =>
                new NotesApi().GetNoteAsync(date.ToString("yyyy-MM-dd"))
            );

            // Update cache
            _notesCache[dateKey] = note;
            // A null note is stored too, so with CacheNotes on a day without a note isn't
            // requested again.
            TrimCacheIfNeeded(_notesCache);

            return note;
        }

        public async Task<List<ResOnlinelock>> GetLocksForDateAsync(DateTime date, bool forceReload = false)
        {
            var dateKey = date.Date;

            // Check cache first (wenn nicht forceReload)
            if (!forceReload && _app.CacheLocks && _locksCache.TryGetValue(dateKey, out var cached))
                return cached;

            // Locks are requested from this day to the next, and the whole answer is cached under
            // this day.
            var dateStr = date.ToString("yyyy-MM-dd");
            var nextDay = date.AddDays(1).ToString("yyyy-MM-dd");

            // API call
            var locks = await _app.ApiCall(async () => await new OnlineLocksApi().GetOnlineLocksAsync(dateStr, nextDay))
                ?? new List<ResOnlinelock>();

            // Update cache
            _locksCache[dateKey] = locks;
            TrimCacheIfNeeded(_locksCache);

            return locks;
        }

        public Task<ResReservation?> GetReservationAsync(int id)
        {
            // Requested fresh on every call and not put into any day cache.
            return _app.ApiCall(() =>
                ReservationsApi.ReservationAsync(id)
            );
        }

        // ========================================
        // HILFSFUNKTIONEN FÜR BearbeitenResModal
        // ========================================

        /// <summary>
        /// Gibt alle gültigen Endzeiten nach der Startzeit zurück
        /// </summary>
        public List<string> GetValidEndTimes(string? startTime, List<string> times)
        {
            // With no start, the same list instance comes back, not a copy. Otherwise only
            // strictly later entries pass, so with start 18:00 the list 17:30, 18:00, 18:30 leaves
            // 18:30. DateTime.Parse throws if the start or any entry can't be parsed.
            if (string.IsNullOrWhiteSpace(startTime))
                return times;

            return times.Where(t => DateTime.Parse(t) > DateTime.Parse(startTime)).ToList();
        }

        /// <summary>
        /// Begrenzt eine Zeit auf verfügbare Zeit-Slots
        /// </summary>
        public DateTime ClampTime(DateTime time, List<string> times)
        {
            // First is the lower and Last the upper bound, so the list is expected ascending; an
            // empty list makes First throw. Slot strings like HH:mm parse onto today, so the time
            // being clamped must be on the same day to compare as intended.
            var min = DateTime.Parse(times.First());
            var max = DateTime.Parse(times.Last());
            return time < min ? min : (time > max ? max : time);
        }

        /// <summary>
        /// Passt Startzeit an Endzeit an (beibehält Dauer)
        /// </summary>
        public string AdjustStartTime(string endTime, string currentStart, List<string> times)
        {
            // Returns currentStart unchanged when either value fails to parse; otherwise the
            // result is clamped into the slot range and formatted as HH:mm.
            if (!DateTime.TryParse(endTime, out var end) || !DateTime.TryParse(currentStart, out var start))
                return currentStart;

            var duration = end - start;
            return ClampTime(end - duration, times).ToString("HH:mm");
        }

        /// <summary>
        /// Verschiebt eine Reservierung um X Minuten
        /// </summary>
        public Task AdjustTime(ResReservation res, List<string> times, int minutes)
        {
            // Example: 18:00 to 20:00 moved by 30 with slots 17:00 to 22:00 gives 18:30 to 20:30.
            // With the last slot at 21:00 and a shift of 60, the start becomes 19:00 and the end
            // clamps to 21:00, so the duration shrinks.
            if (!DateTime.TryParse(res.StartTime, out var start) || !DateTime.TryParse(res.EndTime, out var end))
                throw new InvalidOperationException("Ungültige Zeiten");

            var duration = end - start;
            var newStart = ClampTime(start.AddMinutes(minutes), times);
            var newEnd = ClampTime(newStart + duration, times);

            // Happens when the start is clamped onto the last slot, because the end is then
            // clamped to the same time; res is not changed in that case.
            if (newEnd <= newStart)
                throw new InvalidOperationException("Endzeit muss nach Startzeit liegen");

            res.StartTime = newStart.ToString("HH:mm");
            res.EndTime = newEnd.ToString("HH:mm");
            // The work is synchronous; the returned task is already completed.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stellt sicher, dass die Endzeit nach der Startzeit liegt
        /// </summary>
        public bool EnsureEndAfterStart(ResReservation res, List<string> times, bool tryAdjustStartBackward = true)
        {
            // Returns false without touching res when there are no slots or the start can't be
            // parsed.
            if (times == null || times.Count == 0) return false;
            if (!DateTime.TryParse(res.StartTime, out var s)) return false;

            // 1) Aktuelle Endzeit OK?
            if (!DateTime.TryParse(res.EndTime, out var e)) e = s;
            // An unparsable end was set equal to the start above, so it falls through to the
            // repair steps.
            if (e > s) return true;

            // 2) Nächste gültige Endzeit in der aktuellen Liste
            var nextEnd = GetValidEndTimes(res.StartTime, times).FirstOrDefault();
            if (!string.IsNullOrWhiteSpace(nextEnd))
            {
                res.EndTime = nextEnd;
                return true;
            }

            // 3) Frühere Startzeiten versuchen, nächste gültige Endzeit holen
            if (tryAdjustStartBackward)
            {
                // Matching is ordinal on the strings, so a start not in the list exactly gives -1
                // and the loop is skipped. Example: slots 17:00, 17:30, 18:00 with start 18:00
                // finds no later end, then tries 17:30 and sets 17:30 to 18:00.
                var startIndex = times.FindIndex(t => string.Equals(t, res.StartTime, StringComparison.Ordinal));
                for (int i = startIndex - 1; i >= 0; i--)
                {
                    res.StartTime = times[i];
                    nextEnd = GetValidEndTimes(res.StartTime, times).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(nextEnd))
                    {
                        res.EndTime = nextEnd;
                        return true;
                    }
                }
            }

            // 4) Fallback: End = Start und melden, dass man aufs letzte Zeitfenster muss
            res.EndTime = res.StartTime;
            // If step 3 ran without success, StartTime has been moved back to the first slot, and
            // EndTime now equals it.
            return false;
        }

        // Startzeit setzen und Ende, wenn nötig, clampen (Dauer beibehalten)
        public void SetStartKeepDuration(
            ResReservation res,
            List<string> slots,
            string newStart,
            TimeSpan? fallback = null // Default 2h, wenn keine gesetzte Dauer
        )
        {
            // A null reservation is ignored without an exception.
            if (res is null) return;

            TimeSpan duration;
            // The current duration is kept only when both times parse and the end is after the
            // start; otherwise the fallback or two hours is used.
            if (DateTime.TryParse(res.StartTime, out var s0)
                && DateTime.TryParse(res.EndTime, out var e0)
                && e0 > s0)
            {
                duration = e0 - s0; // ursprüngliche Dauer
            }
            else
            {
                duration = fallback ?? TimeSpan.FromHours(2); // sinnvoller Default bei fehlenden Zeiten
            }

            // Set even when newStart doesn't parse; then EndTime stays as it was and
            // EnsureEndAfterStart returns false without changes because the start can't be parsed.
            res.StartTime = newStart;

            // Ende = Start + Dauer, dann auf verfügbare Slots clampen
            if (DateTime.TryParse(newStart, out var s1))
            {
                // Example: 18:00 to 20:00 moved to 21:00 with the last slot at 22:00 aims for
                // 23:00 and is clamped to 22:00, shortening the stay to one hour.
                var targetEnd = s1 + duration;
                var clamped = ClampTime(targetEnd, slots); // gibt DateTime im gleichen Raster
                res.EndTime = clamped.ToString("HH:mm");
            }

            // Falls irgendwas Querliegt, sanft korrigieren (wenige Fälle bleiben ggf. bei Ende==Start)
            EnsureEndAfterStart(res, slots, tryAdjustStartBackward: true);
        }

        // EINZIGER Ort für die Abstimmung: ResReservation.Type ↔ Tische
        private static void EnsureTypeInvariant(ResReservation r)
        {
            // Both table lists count, so a reservation with only alternative tables still has a
            // seat.
            var hasSeat = ((r.Tables?.Count ?? 0) + (r.TablesAlternative?.Count ?? 0)) > 0;
            var typeLower = r.Type?.Trim().ToLowerInvariant();

            // Examples: waiting_list with a table becomes reservation, reservation with no tables
            // becomes waiting_list, and a matching value keeps its original spelling and spacing.
            // Any other or null Type is replaced according to whether there is a seat.
            r.Type = typeLower switch
            {
                "waiting_list" when hasSeat => "reservation",
                "reservation" when !hasSeat => "waiting_list",
                "waiting_list" or "reservation" => r.Type,
                _ => hasSeat ? "reservation" : "waiting_list"
            };

            // Hinweis: Hier keine weiteren Felder anfassen (kein AutoAssign o.ä.).
        }
    }
}
