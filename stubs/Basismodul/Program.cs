// Stand-in for the restaurant's server, the "Basismodul", that the app's REST client ObveVik
// calls (normally reached through the relay at https://{relay_user}.{relay_host}). It serves
// every endpoint of the table in ObveVik/README.md and the event stream
// GET /events on its own in-memory data, with the app's own ObveVik.Model classes, and starts
// with one gastronomy and nothing else. Card payments go to a payment provider stand-in that
// reports every payment unpaid (Store.MarkPaid is for tests); SMS and e-mails wait in the
// outbox until a gateway stand-in sends them a few seconds later. What other systems send the
// restaurant's server comes in through plain entries: guests' bookings, cancellations and
// reconfirmations from the online widget (POST /widget/booking, /widget/booking/{id}/cancel and
// .../reconfirm), table signs switched on (--signs) and the cash register's tables (--register-tables).
//
//   dotnet run --project stubs/Basismodul -- --urls https://127.0.0.1:5443 [--name basismodul]
//       [--api-key KEY] [--gastro-name NAME] [--employee CODE:Firstname:Lastname]
//       [--gateway-delay SECONDS] [--signs ID:MV:DBM,...] [--register-tables ROOM:TABLE,...]
using System.Globalization;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObveVik.Model;

namespace Basismodul;

public static class Server
{
    public static async Task Main(string[] args)
    {
        var app = Create(args, out var store);
        await app.StartAsync();
        var port = new Uri(app.Urls.First().Replace("*", "localhost").Replace("+", "localhost")).Port;
        Console.WriteLine("Connection data for \"add restaurant\":");
        Console.WriteLine($"selretor://basismodul?relay_host=dev.localhost:{port}&relay_user={app.Configuration["name"] ?? "basismodul"}&api_key={store.ApiKey}");
        await app.WaitForShutdownAsync();
    }

    static IResult Json(object o) => Results.Content(JsonConvert.SerializeObject(o), "application/json");
    static IResult Error(int status, string message, bool requestLogin = false) =>
        Results.Content(JsonConvert.SerializeObject(new { request_login = requestLogin, error_message = message }), "application/json", null, status);
    static async Task<T> Body<T>(HttpContext c) =>
        JsonConvert.DeserializeObject<T>(await new StreamReader(c.Request.Body).ReadToEndAsync() is { Length: > 0 } json ? json : "{}");
    // Req and Res models share their snake_case names, so one maps onto the other through JSON.
    static T Map<T>(object src) => src == null ? default : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(src));
    // An update replaces each list it sends (Populate alone would append to the stored list).
    static void Merge(object target, object src) => JsonConvert.PopulateObject(JsonConvert.SerializeObject(src), target,
        new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
    static Res Ok() => new() { Success = true };
    static Res Fail(string message) => new() { Success = false, ErrorMessage = message };
    static string Today => DateTime.Today.ToString("yyyy-MM-dd");
    static int Minutes(string time) =>
        time?.Split(':') is [var h, var m, ..] && int.TryParse(h, out var hours) && int.TryParse(m, out var minutes) ? hours * 60 + minutes : 0;
    static string Time(int minutes) => $"{Math.Clamp(minutes, 0, 1439) / 60:00}:{Math.Clamp(minutes, 0, 1439) % 60:00}";
    static string AddMinutes(string time, int minutes) => Time(Minutes(time) + minutes);

    public static WebApplication Create(string[] args, out Store store)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var s = store = new Store(app.Configuration["api-key"] ?? Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(),
            app.Configuration["gastro-name"] ?? "Restaurant Basismodul");
        if (app.Configuration["employee"] is { } employee && employee.Split(':') is { Length: 3 } e)
            s.AddEmployee(e[0], e[1], e[2]);
        // Table signs switched on (id, battery in mV, signal in dBm), on no table yet (table 0: the
        // app lists only signs with a table id), and the cash register's tables (room, table), each
        // a comma-separated list.
        IEnumerable<string[]> Entries(string option) => (app.Configuration[option] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(':'));
        var first = s.Gastros.Values.First();
        foreach (var x in Entries("signs"))
            first.Signs.Add(new TableReservatonSign { AufstellerId = x[0], BatteryLevel = int.Parse(x[1]), RssiToDevice = int.Parse(x[2]), TableIdSelretor = 0, LastSeen = Store.Now() });
        foreach (var (x, i) in Entries("register-tables").Select((x, i) => (x, i)))
            first.ExternalTables.Add(new ResAdminExtTable { Id = $"kasse-{i + 1}", RoomName = x[0], TableName = x[1], Order = i });
        // The gateway stand-in sends the outboxes every few seconds (0: never, messages stay queued).
        if (int.Parse(app.Configuration["gateway-delay"] ?? "3") is > 0 and var delay)
            _ = s.RunGateway(TimeSpan.FromSeconds(delay), app.Lifetime.ApplicationStopping);

        Gastro GastroOf(HttpContext c) => (Gastro)c.Items["gastro"];
        int? User(HttpContext c) => GastroOf(c).Tokens.TryGetValue(c.Request.Headers["x-auth-token"].ToString(), out var id) ? id : null;
        string UserName(HttpContext c) => GastroOf(c).Employees.FirstOrDefault(x => x.Id == User(c)) is { } u ? $"{u.Firstname} {u.Lastname}"
            : c.Request.Path.StartsWithSegments("/widget") ? "Online" : "App";
        void Raise(HttpContext c, object evt) => s.Raise(GastroOf(c).Info.Id, c.Request.Headers["x-client-id"], evt);

        // Headers: x-api-key always, x-gastro-id after the gastronomy is chosen, x-auth-token for
        // changes once the gastronomy has employees (the app then asks for the employee login);
        // the online widget's guests sign in to nothing.
        app.Use(async (c, next) =>
        {
            var path = c.Request.Path.Value;
            if (c.Request.Headers["x-api-key"] != s.ApiKey)
            {
                await Error(401, "invalid_api_key").ExecuteAsync(c);
                return;
            }
            if (path != "/gastronomies" && path != "/version")
            {
                if (!s.Gastros.TryGetValue(c.Request.Headers["x-gastro-id"].ToString(), out var g))
                {
                    await Error(404, "unknown_gastronomy").ExecuteAsync(c);
                    return;
                }
                c.Items["gastro"] = g;
                if (c.Request.Method != "GET" && path != "/login" && !path.StartsWith("/widget/") && g.Employees.Count > 0 && User(c) == null)
                {
                    await Error(401, "login_required", true).ExecuteAsync(c);
                    return;
                }
            }
            if (path == "/events")
            {
                await next();
                return;
            }
            await s.Gate.WaitAsync();
            try { await next(); }
            finally { s.Gate.Release(); }
        });

        // ---- Event stream ----
        app.MapGet("/events", async (HttpContext c) =>
        {
            c.Response.ContentType = "text/event-stream";
            var reader = s.Listen(GastroOf(c).Info.Id, out var close);
            try
            {
                await c.Response.WriteAsync("retry: 3000\n\n");
                await c.Response.Body.FlushAsync();
                while (!c.RequestAborted.IsCancellationRequested)
                {
                    using var wait = CancellationTokenSource.CreateLinkedTokenSource(c.RequestAborted);
                    wait.CancelAfter(TimeSpan.FromSeconds(15));
                    string frame;
                    try { frame = await reader.ReadAsync(wait.Token); }
                    catch (OperationCanceledException) { frame = "event: EvtKeepAlive\ndata: {}\n\n"; }
                    await c.Response.WriteAsync(frame);
                    await c.Response.Body.FlushAsync();
                }
            }
            catch (OperationCanceledException) { }
            finally { close(); }
        });

        // ---- Gastronomies, version, login ----
        app.MapGet("/gastronomies", () => Json(s.Gastros.Values.Select(g => g.Info)));
        app.MapGet("/version", () => Json(new ResVersion { Version = "1.1.3.7" }));
        app.MapGet("/apipermissions", (HttpContext c) => Json(new ResApiPermission { MustLogin = GastroOf(c).Employees.Count > 0, ForceUser = false, UserId = User(c) }));
        app.MapPost("/login", async (HttpContext c) =>
        {
            var g = GastroOf(c);
            var q = await Body<ReqLogin>(c);
            if (g.Employees.Count == 0)
                return Json(new ResLogin { Success = false, ErrorMessage = "Für diese Gastronomie ist keine Anmeldung eingerichtet." });
            if (q.Login == null || !g.Logins.TryGetValue(q.Login, out var id))
                return Json(new ResLogin { Success = false, RequestLogin = true, ErrorMessage = "Anmeldung ungültig." });
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            g.Tokens[token] = id;
            return Json(new ResLogin { Success = true, Token = token, UserId = id });
        });

        // ---- Config ----
        app.MapGet("/config/employees", (HttpContext c) => Json(GastroOf(c).Employees));
        app.MapGet("/config/flags", (HttpContext c) => Json(GastroOf(c).Flags.Where(f => f.Active != false).OrderBy(f => f.Order).Select(ToFlag)));
        app.MapGet("/config/gastronomy", (HttpContext c) => Json(GastroOf(c).Info));
        app.MapGet("/config/languages", () => Json(new[] { "de", "en", "fr", "it" }.Select((l, i) => new ResLanguage { Id = i + 1, Language = l })));
        app.MapGet("/config/mandatory_fields", (HttpContext c) => Json(GastroOf(c).MandatoryFields));
        app.MapPost("/config/mandatory_fields/update", async (HttpContext c) =>
        {
            foreach (var f in (await Body<ReqMandatoryFields>(c)).MandatoryFields ?? new())
                if (GastroOf(c).MandatoryFields.FirstOrDefault(x => x.Id == f.Id) is { } m)
                    Merge(m, f);
            Raise(c, new EvtSettings());
            return Json(new ResMandatoryFields { Success = true, MandatoryFields = GastroOf(c).MandatoryFields });
        });
        app.MapGet("/config/phone_area_codes", (HttpContext c) => Json(new ResPhoneAreaCodes
        {
            AreaCodes = GastroOf(c).AreaCodes.OrderBy(a => a.Order).Select(a => new ResPhoneAreaCode { PhoneAreaCode = a.PhoneAreaCode }).ToList(),
            // Without a chosen default the first code of the list is the default.
            DefaultAreaCode = GastroOf(c).AreaCodes.OrderByDescending(a => a.IsDefault == true).ThenBy(a => a.Order).Select(a => new ResPhoneAreaCode { PhoneAreaCode = a.PhoneAreaCode }).FirstOrDefault(),
        }));
        app.MapGet("/config/salutations", () => Json(new[] { ("Herr", "de"), ("Frau", "de"), ("Mr.", "en"), ("Mrs.", "en") }
            .Select(x => new ResSalutation { Salutation = x.Item1, LanguageCode = x.Item2 })));
        // The whole day, whatever the opening hours: the app's time lists leave out ShowTo, so 23:59 offers 23:45 last.
        app.MapGet("/config/time_defaults", (HttpContext c) =>
            Json(new ResTimeDefaults { ShowFrom = "00:00", ShowTo = "23:59", StandardDuration = Time(GastroOf(c).Settings.DefaultDuration ?? 120) }));

        // ---- Reservations ----
        ResReservation Find(HttpContext c, int id) => GastroOf(c).Reservations.FirstOrDefault(r => r.Id == id);
        ResReservation Apply(Gastro g, ReqReservation q, ResReservation r, bool keepDate = false)
        {
            if (!keepDate) r.Date = q.Date ?? r.Date ?? Today;
            r.NumPeople = q.NumPeople ?? r.NumPeople;
            r.NumChildren = q.NumChildren ?? r.NumChildren;
            r.StartTime = q.StartTime ?? r.StartTime ?? "12:00";
            r.EndTime = q.EndTime ?? AddMinutes(r.StartTime, g.Settings.DefaultDuration ?? 120);
            r.Note = q.Note;
            // The app names flags by their label.
            r.Flags = (q.Flags ?? new()).Select(x => g.Flags.FirstOrDefault(f => f.Label == x || f.Id.ToString() == x)).Where(f => f != null).Select(ToFlag).ToList();
            r.Tables = (q.TableIds ?? new()).Select(g.Table).Where(t => t != null).ToList();
            r.TablesAlternative = (q.TableIdsAlternative ?? new()).Select(g.Table).Where(t => t != null).ToList();
            r.RoomPreference = (q.RoomPreferenceIds ?? new()).Select(id => g.Rooms.FirstOrDefault(x => x.Id.ToString() == id))
                .Where(x => x != null).Select(x => new ResRoomInfo { Id = x.Id.ToString(), Name = x.Name }).ToList();
            if (q.AutoAssign == true && r.Tables.Count == 0)
                r.Tables = g.Suggest(r.NumPeople ?? 1, r.Date, r.StartTime, r.EndTime, q.RoomPreferenceIds, r.Id);
            r.ContactId = q.ContactId;
            r.Contact = g.Contacts.FirstOrDefault(x => x.Id == r.ContactId);
            // A booking without a contact is a walk-in.
            r.IsWalkin = string.IsNullOrEmpty(r.ContactId);
            r.HotelRoomIds = q.HotelRoomIds ?? new();
            r.IsRequest = q.IsRequest ?? r.IsRequest ?? false;
            r.PaymentRequired = q.PaymentRequired ?? r.PaymentRequired ?? false;
            r.FunctionBlocks = q.FunctionBlocks ?? new();
            r.HasFunction = r.FunctionBlocks.Count > 0;
            // Saving a canceled booking again takes the cancellation back.
            r.Type = r.Tables.Count + r.TablesAlternative.Count > 0 ? "reservation" : "waiting_list";
            if (r.PaymentRequired == true && !g.Payments.ContainsKey(r.Id.Value))
                g.Payments[r.Id.Value] = new ResPayment
                {
                    PaymentId = "pay-" + r.Id, ReservationId = r.Id, PaymentStatus = "requested", Currency = g.Settings.PaymentCurrency,
                    // A flat amount (mode 1) is taken once, else per person.
                    Amount = (g.Settings.PaymentAmount ?? 0) * (g.Settings.PaymentMode == 1 ? 1 : r.NumPeople ?? 1) / 100.0, LastActionTime = Store.Now(), Logs = new(),
                };
            return r;
        }
        // Messages go to the outbox, unsent (no sent time, no status) until the gateway stand-in takes them.
        void Send(HttpContext c, ResReservation r, bool? sms, bool? email, string smsText, string emailText, string subject)
        {
            var g = GastroOf(c);
            subject = Preview(g, r, subject);
            var name = $"{r.Contact?.FirstName} {r.Contact?.LastName}".Trim();
            var log = new ResLogMessage { LogDatetime = Store.Now(), UserName = UserName(c) };
            if (email == true && !string.IsNullOrEmpty(r.Contact?.Email))
                g.Emails.Add(log.EmailMessage = new ResEmailMessage { MessageId = g.NextId(), ReservationId = r.Id, ContactId = r.ContactId, ContactName = name,
                    RecipientEmail = r.Contact.Email, Subject = subject, MessageText = Preview(g, r, emailText) });
            if (sms == true && !string.IsNullOrEmpty(r.Contact?.MobileNationalNumber))
                g.Sms.Add(log.SmsMessage = new ResSmsMessage { MessageId = g.NextId(), ReservationId = r.Id, ContactId = r.ContactId, ContactName = name,
                    ToNumber = r.Contact.MobileAreaCode + r.Contact.MobileNationalNumber, MessageText = Preview(g, r, smsText) });
            if (log.EmailMessage == null && log.SmsMessage == null)
                return;
            log.LogMessage = subject + (log.EmailMessage != null ? " (E-Mail)" : "") + (log.SmsMessage != null ? " (SMS)" : "");
            (g.Log.TryGetValue(r.Id.Value, out var l) ? l : g.Log[r.Id.Value] = new()).Add(log);
            r.NotificationSent = true;
            r.NotificationSentDate = log.LogDatetime;
            r.ReservationReconfirmed ??= false; // until the guest confirms again
        }
        // Without texts of its own a message takes the settings' text of its type (0 confirmation,
        // 2 rejection, 3 reminder, 4 cancellation), its subject too.
        void SendText(HttpContext c, ResReservation r, bool? sms, bool? email, string smsText, string emailText, int type)
        {
            var t = GastroOf(c).Texts.FirstOrDefault(x => x.Type == type);
            Send(c, r, sms, email, smsText ?? t?.SmsText, emailText ?? t?.EmailText, t?.EmailSubject);
        }
        List<ResReservation> Series(Gastro g, ResReservation r) =>
            r.RefMainReservationId == null ? new() { r } : g.Reservations.Where(x => x.RefMainReservationId == r.RefMainReservationId).OrderBy(x => x.Date).ToList();
        void MarkSeries(List<ResReservation> series)
        {
            var live = series.Where(x => x.Type != "canceled").OrderBy(x => x.Date).ToList();
            foreach (var x in live)
            {
                x.IsPartOfSeries = true;
                x.IsStartOfSeries = x == live[0];
                x.IsLastOfSeries = x == live[^1];
            }
        }
        // Copies a reservation onto another day; its tables go with it where they are free there.
        ResReservation CopyTo(Gastro g, ResReservation r, string date)
        {
            var x = Map<ResReservation>(r);
            x.Id = g.NextId();
            x.Date = date;
            x.StatusGuest = "not_started";
            x.CreatedAt = Store.Now();
            var busy = g.Occupied(date, x.StartTime, x.EndTime, null);
            if (x.Tables.Concat(x.TablesAlternative).Any(t => busy.Contains(t.Id)))
            {
                x.Tables = new();
                x.TablesAlternative = new();
                x.Type = "waiting_list";
            }
            g.Reservations.Add(x);
            return x;
        }
        IResult Changed(HttpContext c, ResReservation r, string oldDate, string log)
        {
            GastroOf(c).AddLog(r.Id.Value, UserName(c), log);
            Raise(c, new EvtReservation { OldDate = oldDate, NewDate = r.Date });
            return Json(new ResReservationChange { Success = true, Id = r.Id, Reservation = r });
        }
        IResult Cancel(HttpContext c, ResReservation r, string reason, string note, bool cancelSeries)
        {
            foreach (var x in cancelSeries ? Series(GastroOf(c), r).Where(x => string.CompareOrdinal(x.Date, r.Date) >= 0) : new[] { r })
            {
                x.Type = "canceled";
                x.IsRequest = false;
                // Cancelled here, so no online cancellation of the guest to be seen.
                GastroOf(c).SeenCancellations.Add(x.Id.Value);
                if (!string.IsNullOrEmpty(note)) x.Note = string.IsNullOrEmpty(x.Note) ? note : x.Note + "\n" + note;
                if (x != r) Changed(c, x, x.Date, "Storniert (Serie)");
            }
            MarkSeries(Series(GastroOf(c), r));
            return Changed(c, r, r.Date, "Storniert" + (string.IsNullOrEmpty(reason) ? "" : ": " + reason));
        }

        app.MapGet("/reservations", (HttpContext c, string date, string date_to, string time_from, string time_to, string type, bool? request, bool? include_walkins) =>
        {
            date ??= Today;
            var list = GastroOf(c).Reservations.Where(r => string.CompareOrdinal(r.Date, date) >= 0 && string.CompareOrdinal(r.Date, date_to ?? date) <= 0
                && (time_from == null || string.CompareOrdinal(r.EndTime, time_from) > 0) && (time_to == null || string.CompareOrdinal(r.StartTime, time_to) < 0)
                && (type == "canceled" ? r.Type == "canceled" : r.Type != "canceled" && (type == null || type == "everything" || r.Type == type))
                && (request != true || r.IsRequest == true) && (include_walkins == true || r.IsWalkin != true));
            return Json(list.OrderBy(r => r.Date).ThenBy(r => r.StartTime));
        });
        app.MapGet("/reservations/search", (HttpContext c, string search, bool? include_past) =>
        {
            var words = (search ?? "").ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return Json(GastroOf(c).Reservations.Where(r => (include_past == true || string.CompareOrdinal(r.Date, Today) >= 0) && words.All(w =>
                    $"{r.Id} {r.Contact?.FirstName} {r.Contact?.LastName} {r.Contact?.CompanyName} {r.Contact?.Email} {r.Contact?.MobileNationalNumber} {r.Note}".ToLowerInvariant().Contains(w)))
                .OrderBy(r => r.Date).ThenBy(r => r.StartTime));
        });
        app.MapGet("/reservations/functions", (HttpContext c, string from_date, string to_date) =>
            Json(GastroOf(c).Reservations.Where(r => r.Type != "canceled" && r.HasFunction == true && string.CompareOrdinal(r.Date, from_date ?? Today) >= 0
                    && string.CompareOrdinal(r.Date, to_date ?? from_date ?? Today) <= 0)
                .Select(r => new ResFunction { ReservationId = r.Id, FunctionBlocks = r.FunctionBlocks })));
        app.MapGet("/reservations/{reservation_id:int}", (HttpContext c, int reservation_id) =>
            Find(c, reservation_id) is { } r ? Json(r) : Error(404, "not_found"));
        app.MapGet("/reservations/{reservation_id:int}/log", (HttpContext c, int reservation_id) =>
            Json(GastroOf(c).Log.TryGetValue(reservation_id, out var l) ? l : new()));
        app.MapGet("/reservations/{reservation_id:int}/series", (HttpContext c, int reservation_id, bool? include_past) =>
            Find(c, reservation_id) is { } r
                ? Json(Series(GastroOf(c), r).Where(x => x.Type != "canceled" && (include_past == true || string.CompareOrdinal(x.Date, Today) >= 0))) : Error(404, "not_found"));
        app.MapPost("/reservations/create", async (HttpContext c) =>
        {
            var r = Apply(GastroOf(c), await Body<ReqReservation>(c), new ResReservation
            {
                Id = GastroOf(c).NextId(), IsOnlineReservation = false, ReservationSource = "app", CreatedAt = Store.Now(),
            });
            r.StatusGuest = r.IsWalkin == true ? "arrived" : "not_started";
            GastroOf(c).Reservations.Add(r);
            return Changed(c, r, null, "Angelegt");
        });
        app.MapPost("/reservations/{reservation_id:int}/update", async (HttpContext c, int reservation_id, bool? update_series) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            var q = await Body<ReqReservation>(c);
            var oldDate = r.Date;
            Apply(GastroOf(c), q, r);
            if (update_series == true)
                foreach (var x in Series(GastroOf(c), r).Where(x => x != r && x.Type != "canceled" && string.CompareOrdinal(x.Date, r.Date) > 0))
                {
                    Apply(GastroOf(c), q, x, keepDate: true);
                    Changed(c, x, x.Date, "Geändert (Serie)");
                }
            return Changed(c, r, oldDate, "Geändert");
        });
        app.MapPost("/reservations/{reservation_id:int}/cancel", (HttpContext c, int reservation_id, string reason, string note, bool? send_notification, bool? cancel_series) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            if (send_notification == true)
                SendText(c, r, true, true, null, null, 4);
            return Cancel(c, r, reason, note, cancel_series == true);
        });
        app.MapPost("/reservations/{reservation_id:int}/confirm", async (HttpContext c, int reservation_id) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            var q = await Body<ReqConfirmation>(c);
            // A rejected request is declined with the rejection text.
            SendText(c, r, q.SendSms, q.SendEmail, q.SmsText, q.EmailText, q.Confirm != false ? 0 : 2);
            if (q.Confirm == false) return Cancel(c, r, "Abgelehnt", null, false);
            r.IsRequest = false;
            return Changed(c, r, r.Date, "Bestätigt");
        });
        app.MapPost("/reservations/{reservation_id:int}/decline", async (HttpContext c, int reservation_id) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            var q = await Body<ReqDecline>(c);
            if (q.SendNotification == true)
                SendText(c, r, q.SendSms, q.SendEmail, q.SmsText, q.EmailText, 4);
            return Cancel(c, r, q.Reason, q.Note, q.CancelSeries == true);
        });
        app.MapPost("/reservations/{reservation_id:int}/remind", async (HttpContext c, int reservation_id) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            var q = await Body<ReqRemind>(c);
            SendText(c, r, q.SendSms, q.SendEmail, q.SmsText, q.EmailText, 3);
            return Changed(c, r, r.Date, "Erinnerung gesendet");
        });
        app.MapPost("/reservations/{reservation_id:int}/walkin", (HttpContext c, int reservation_id, bool? undo) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            // Undo goes one step back: checked out -> arrived -> not started.
            r.StatusGuest = undo != true ? "arrived" : r.StatusGuest == "done" ? "arrived" : "not_started";
            return Changed(c, r, r.Date, undo == true ? "Check-in zurückgenommen" : "Eingecheckt");
        });
        app.MapPost("/reservations/{reservation_id:int}/walkout", (HttpContext c, int reservation_id) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            r.StatusGuest = "done";
            return Changed(c, r, r.Date, "Ausgecheckt");
        });
        app.MapPost("/reservations/{reservation_id:int}/suggest_tables", async (HttpContext c, int reservation_id) =>
        {
            var q = await Body<ReqSuggestTables>(c);
            var tables = GastroOf(c).Suggest(q.NumPeople ?? 1, q.Date ?? Today, q.StartTime, q.EndTime ?? AddMinutes(q.StartTime, GastroOf(c).Settings.DefaultDuration ?? 120), q.RoomPreferenceIds, reservation_id);
            return Json(tables.Count == 0
                ? new ResReservationChange { Success = false, ErrorMessage = "Kein freier Tisch für diese Personenzahl." }
                : new ResReservationChange { Success = true, Id = reservation_id, Reservation = new ResReservation { Id = reservation_id, Tables = tables, TablesAlternative = new() } });
        });
        app.MapPost("/reservations/series/create", async (HttpContext c) =>
        {
            var g = GastroOf(c);
            var q = await Body<ReqReservationSeries>(c);
            if (g.Reservations.FirstOrDefault(r => r.Id == q.ReservationId) is not { } main) return Error(404, "not_found");
            main.RefMainReservationId ??= main.Id;
            var result = new ResReservationSeries { SeriesDates = new() };
            foreach (var date in (q.SeriesDates ?? new()).Where(d => Series(g, main).All(x => x.Date != d)))
            {
                var x = CopyTo(g, main, date);
                result.SeriesDates.Add(new ResSeriesDate { Date = date, AssignSuccess = x.Tables.Count > 0 || main.Tables.Count == 0 });
            }
            MarkSeries(Series(g, main));
            Raise(c, new EvtReservationSeries { Dates = result.SeriesDates.Select(d => d.Date).Append(main.Date).ToList() });
            return Json(result);
        });
        app.MapPost("/reservations/series/update", async (HttpContext c) =>
        {
            var g = GastroOf(c);
            var q = await Body<ReqReservationSeries>(c);
            if (g.Reservations.FirstOrDefault(r => r.Id == q.ReservationId) is not { } r) return Error(404, "not_found");
            r.RefMainReservationId ??= r.Id;
            var dates = q.SeriesDates ?? new();
            var changed = new List<string>();
            foreach (var x in Series(g, r).Where(x => x.Type != "canceled" && !dates.Contains(x.Date)))
            {
                x.Type = "canceled";
                changed.Add(x.Date);
            }
            foreach (var date in dates.Where(d => Series(g, r).All(x => x.Date != d || x.Type == "canceled")))
                changed.Add(CopyTo(g, r, date).Date);
            MarkSeries(Series(g, r));
            Raise(c, new EvtReservationSeries { Dates = changed });
            return Json(Ok());
        });
        app.MapPost("/text_preview", async (HttpContext c) =>
        {
            var q = await Body<ReqTextPreview>(c);
            return Json(new ResTextPreview { Message = Preview(GastroOf(c), GastroOf(c).Reservations.FirstOrDefault(r => r.Id == q.ReservationId), q.Message) });
        });
        app.MapGet("/table_availibility", (HttpContext c, string start_time, string end_time, string date, int? exclude_reservation_id) =>
            Json(new ResTableAvailibility { TableIdsOccupied = GastroOf(c).Occupied(date ?? Today, start_time, end_time, exclude_reservation_id).ToList() }));
        app.MapGet("/time_availibility", (HttpContext c, int[] reservation_ids, string date) =>
        {
            var g = GastroOf(c);
            date ??= Today;
            var opening = g.OpeningTimes(date);
            var blocks = opening.Count > 0 ? opening.Select(t => (Minutes(t.StartTime), Minutes(string.IsNullOrEmpty(t.CloseTime) ? t.EndTime : t.CloseTime))).ToList() : new() { (0, 24 * 60 - 15) };
            return Json(reservation_ids.Select(id => g.Reservations.FirstOrDefault(r => r.Id == id)).Where(r => r != null).Select(r =>
            {
                var length = Math.Max(15, Minutes(r.EndTime) - Minutes(r.StartTime));
                var tables = r.Tables.Concat(r.TablesAlternative).Select(t => t.Id).ToList();
                var times = blocks.SelectMany(b => Enumerable.Range(0, Math.Max(0, (b.Item2 - b.Item1) / 15 + 1)).Select(i => b.Item1 + i * 15))
                    .Select(Time)
                    .Where(t => !g.Occupied(date, t, AddMinutes(t, length), r.Id).Overlaps(tables)).Distinct().ToList();
                return new ResTimeAvailibility { ReservationId = r.Id, AvailibleTimes = times };
            }));
        });
        app.MapGet("/online_limits", (HttpContext c, string date) =>
        {
            var g = GastroOf(c);
            date ??= Today;
            var weekday = ((int)DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture).DayOfWeek + 6) % 7 + 1;
            var times = g.OnlineLock.SpecificDays.FirstOrDefault(d => d.Date == date)?.Times ?? g.OnlineLock.Days.FirstOrDefault(d => d.Weekday == weekday)?.Times ?? new();
            return Json(times.Select(t => new OnlineLimit { StartTime = t.StartTime, EndTime = t.EndTime, MaxPersons = t.ConcurrentValue ?? g.OnlineLock.DefaultConcurrentValue }));
        });
        app.MapGet("/hotel_units", (HttpContext c) => Json(GastroOf(c).HotelUnits.OrderBy(u => u.Order).Select(u => new ResHotelUnit
        {
            UnitName = u.UnitName, HotelRooms = u.HotelRooms.OrderBy(h => h.Order).Select(h => new ResHotelRoom { Id = h.Id, HotelRoomName = h.HotelRoomName }).ToList(),
        })));
        app.MapGet("/notification_templates", (HttpContext c) => Json(GastroOf(c).Templates.Select((t, i) => new ResNotificationTemplate
        {
            Id = t.Id, TemplateName = t.TemplateName, Active = t.Active, Order = i,
            TemplateTexts = t.TemplateTexts.Select(x => new ResNotificationText { Language = x.Language, EmailText = x.EmailText, SmsText = x.SmsText }).ToList(),
        })));
        app.MapGet("/notification_texts", (HttpContext c) => Json(GastroOf(c).Texts.Select(Map<ResNotificationText>)));

        // ---- Rooms and tables ----
        app.MapGet("/rooms_and_tables", (HttpContext c) => Json(new ResRoomList
        {
            Rooms = GastroOf(c).Rooms.Where(r => r.Active != false).OrderBy(r => r.Order).Select(r => new ResRoom
            {
                Id = r.Id.ToString(), IdSelretor = r.Id, Name = r.Name,
                Tables = r.Tables.Where(t => t.Active != false).OrderBy(t => t.Order).Select(t => GastroOf(c).Table(t.Id.ToString())).ToList(),
            }).ToList(),
        }));

        // ---- Notes ----
        app.MapGet("/notes", (HttpContext c, string filter) =>
            Json(GastroOf(c).Notes.Values.Where(n => filter != "future" || string.CompareOrdinal(n.Date, Today) >= 0).OrderBy(n => n.Date)));
        app.MapGet("/notes/{date}", (HttpContext c, string date) => GastroOf(c).Notes.TryGetValue(date, out var n) ? Json(n) : Error(404, "not_found"));
        app.MapPost("/notes/{date}/update", async (HttpContext c, string date) =>
        {
            var q = await Body<ReqNote>(c);
            var note = GastroOf(c).Notes[date] = new ResNote { Date = date, Text = q.Text, Splash = q.Splash };
            Raise(c, new EvtNote { Date = date });
            return Json(new ResNoteChange { Success = true, Note = note });
        });
        app.MapPost("/notes/{date}/delete", (HttpContext c, string date) =>
        {
            if (!GastroOf(c).Notes.Remove(date)) return Json(Fail("not_found"));
            Raise(c, new EvtNote { Date = date });
            return Json(Ok());
        });

        // ---- Online locks ----
        bool InRange(string start, string from, string to) =>
            DateTime.TryParse(start, CultureInfo.InvariantCulture, out var d) && (from == null || d.ToString("yyyy-MM-dd").CompareTo(from) >= 0) && (to == null || d.ToString("yyyy-MM-dd").CompareTo(to) <= 0);
        void LocksChanged(HttpContext c, IEnumerable<ResOnlinelock> locks)
        {
            var days = locks.SelectMany(l => new[] { l.Start, l.End }).Where(x => x != null).Select(x => x[..Math.Min(10, x.Length)]).OrderBy(x => x).ToList();
            Raise(c, new EvtOnlineLocks { DateFrom = days.FirstOrDefault(), DateTo = days.LastOrDefault() });
        }
        app.MapGet("/online_locks", (HttpContext c, string from_date, string to_date) => Json(GastroOf(c).Locks.Where(l => InRange(l.Start, from_date, to_date)).OrderBy(l => l.Start)));
        app.MapPost("/online_locks/create", async (HttpContext c) =>
        {
            var added = (await Body<ReqOnlinelocks>(c)).Locks?.Select(q => Map<ResOnlinelock>(q)).ToList() ?? new();
            foreach (var l in added)
            {
                l.Id = GastroOf(c).NextId();
                l.Transferedtoonline = false;
                l.UpdateDate = Store.Now();
                l.UpdateFrom = User(c);
                GastroOf(c).Locks.Add(l);
            }
            LocksChanged(c, added);
            return Json(added.Select(_ => Ok()));
        });
        app.MapPost("/online_locks/{lock_id:int}/update", async (HttpContext c, int lock_id) =>
        {
            if (GastroOf(c).Locks.FirstOrDefault(l => l.Id == lock_id) is not { } l) return Json(Fail("not_found"));
            var before = Map<ResOnlinelock>(l);
            Merge(l, await Body<ReqOnlinelock>(c));
            l.UpdateDate = Store.Now();
            l.UpdateFrom = User(c);
            LocksChanged(c, new[] { before, l });
            return Json(Ok());
        });
        app.MapPost("/online_locks/{lock_id:int}/delete", (HttpContext c, int lock_id) =>
        {
            if (GastroOf(c).Locks.FirstOrDefault(l => l.Id == lock_id) is not { } l) return Json(Fail("not_found"));
            GastroOf(c).Locks.Remove(l);
            LocksChanged(c, new[] { l });
            return Json(Ok());
        });

        // ---- Contacts ----
        ResContact NewContact(HttpContext c, ReqContact q)
        {
            var contact = Map<ResContact>(q);
            // The app takes a contact id for a GUID (ContactFields loads its counts only then).
            contact.Id = Guid.NewGuid().ToString();
            contact.Editable = true;
            GastroOf(c).Contacts.Add(contact);
            return contact;
        }
        IResult ContactSaved(HttpContext c, ResContact contact)
        {
            foreach (var r in GastroOf(c).Reservations.Where(r => r.ContactId == contact.Id))
                r.Contact = contact;
            return Json(new ResContactChange { Success = true, Contact = contact });
        }
        app.MapGet("/contacts/search", (HttpContext c, string search) =>
        {
            var words = (search ?? "").ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return Json(GastroOf(c).Contacts.Where(x => words.All(w => $"{x.FirstName} {x.LastName} {x.CompanyName} {x.Email} {x.MobileAreaCode}{x.MobileNationalNumber}".ToLowerInvariant().Contains(w)))
                .OrderBy(x => x.LastName).ThenBy(x => x.FirstName));
        });
        app.MapGet("/contacts/{contact_id}", (HttpContext c, string contact_id) => GastroOf(c).Contacts.FirstOrDefault(x => x.Id == contact_id) is { } x ? Json(x) : Error(404, "not_found"));
        app.MapGet("/contacts/{contact_id}/reservation_ids", (HttpContext c, string contact_id) =>
            Json(GastroOf(c).Reservations.Where(r => r.ContactId == contact_id).OrderBy(r => r.Date).Select(r => r.Id)));
        app.MapGet("/contacts/{contact_id}/reservation_count", (HttpContext c, string contact_id) =>
        {
            var list = GastroOf(c).Reservations.Where(r => r.ContactId == contact_id).ToList();
            var live = list.Where(r => r.Type != "canceled").ToList();
            return Json(new ResReservationCount
            {
                ReservationsTotal = live.Count, ReservationsPast = live.Count(r => string.CompareOrdinal(r.Date, Today) < 0),
                ReservationsFuture = live.Count(r => string.CompareOrdinal(r.Date, Today) >= 0), ReservationsCanceled = list.Count - live.Count,
            });
        });
        app.MapPost("/contacts/create", async (HttpContext c) =>
        {
            var contact = NewContact(c, await Body<ReqContact>(c));
            return ContactSaved(c, contact);
        });
        app.MapPost("/contacts/{contact_id}/update", async (HttpContext c, string contact_id) =>
        {
            if (GastroOf(c).Contacts.FirstOrDefault(x => x.Id == contact_id) is not { } contact) return Json(new ResContactChange { Success = false, ErrorMessage = "not_found" });
            Merge(contact, await Body<ReqContact>(c));
            return ContactSaved(c, contact);
        });
        // From the reservation dialog and the online widget: a new contact, or (save_to_new_contact=false)
        // the stored contact with the same e-mail or mobile number, or else the same name, brought up to date.
        ResContact NewOrSame(HttpContext c, ReqContact q, bool? saveToNew)
        {
            var same = saveToNew == true ? null : GastroOf(c).Contacts.FirstOrDefault(x =>
                (!string.IsNullOrEmpty(q.Email) && x.Email == q.Email) || (!string.IsNullOrEmpty(q.MobileNationalNumber) && x.MobileNationalNumber == q.MobileNationalNumber)
                || (x.FirstName == q.FirstName && x.LastName == q.LastName));
            if (same == null) return NewContact(c, q);
            Merge(same, q);
            return same;
        }
        app.MapPost("/contacts/new", async (HttpContext c, bool? save_to_new_contact) =>
        {
            var q = await Body<ReqContact>(c);
            // Without name, phone and e-mail it is a walk-in's contact: not stored, no id, not editable.
            if (new[] { q.FirstName, q.LastName, q.CompanyName, q.Email, q.MobileNationalNumber, q.Phone }.All(string.IsNullOrWhiteSpace))
                return Json(new ResContactChange { Success = true, Contact = new ResContact { Editable = false, MobileAreaCode = q.MobileAreaCode } });
            return ContactSaved(c, NewOrSame(c, q, save_to_new_contact));
        });

        // ---- Messages (outbox: not yet sent by the gateway stand-in; pages count from 1) ----
        app.MapGet("/messages/emails", (HttpContext c, int? page_size, int? page_index, bool? is_outbox) =>
        {
            var list = GastroOf(c).Emails.Where(m => (m.SentTime == null) == (is_outbox != false)).OrderByDescending(m => m.SentTime).ToList();
            var size = Math.Max(1, page_size ?? 50);
            return Json(new ResEmailMessages { Messages = list.Skip((Math.Max(1, page_index ?? 1) - 1) * size).Take(size).ToList(), PageCount = (list.Count + size - 1) / size });
        });
        app.MapGet("/messages/sms", (HttpContext c, int? page_size, int? page_index, bool? is_outbox) =>
        {
            var list = GastroOf(c).Sms.Where(m => (m.SentTime == null) == (is_outbox != false)).OrderByDescending(m => m.SentTime).ToList();
            var size = Math.Max(1, page_size ?? 50);
            return Json(new ResSmsMessages { Messages = list.Skip((Math.Max(1, page_index ?? 1) - 1) * size).Take(size).ToList(), PageCount = (list.Count + size - 1) / size });
        });
        app.MapGet("/messages/emails/search", (HttpContext c, int? reservation_id, string contact) =>
            Json(GastroOf(c).Emails.Where(m => (reservation_id == null || m.ReservationId == reservation_id) && (contact == null || m.ContactId == contact))));
        app.MapGet("/messages/sms/search", (HttpContext c, int? reservation_id, string contact) =>
            Json(GastroOf(c).Sms.Where(m => (reservation_id == null || m.ReservationId == reservation_id) && (contact == null || m.ContactId == contact))));
        app.MapGet("/messages/sms/{message_id:int}/deliver_status", (HttpContext c, int message_id) =>
            GastroOf(c).Sms.FirstOrDefault(m => m.MessageId == message_id) is { } m
                ? Json(new ResSmsDeliverStatus { DeliverStatus = m.DeliverStatus, DeliveredTime = m.DeliveredTime, ErrorMessage = m.ErrorMessage }) : Error(404, "not_found"));
        app.MapPost("/messages/{message_id:int}/delete", (HttpContext c, int message_id) =>
            Json(GastroOf(c).Emails.RemoveAll(m => m.MessageId == message_id) + GastroOf(c).Sms.RemoveAll(m => m.MessageId == message_id) > 0 ? Ok() : Fail("not_found")));
        app.MapPost("/messages/send_mail", async (HttpContext c) =>
        {
            var q = await Body<ReqSendMail>(c);
            if (string.IsNullOrEmpty(q.RecipientEmail)) return Json(Fail("recipient_missing"));
            var contact = GastroOf(c).Contacts.FirstOrDefault(x => string.Equals(x.Email, q.RecipientEmail, StringComparison.OrdinalIgnoreCase));
            GastroOf(c).Emails.Add(new ResEmailMessage
            {
                MessageId = GastroOf(c).NextId(), ContactId = contact?.Id, ContactName = contact == null ? null : $"{contact.FirstName} {contact.LastName}".Trim(),
                RecipientEmail = q.RecipientEmail, Subject = q.Subject, MessageText = q.Text,
            });
            return Json(Ok());
        });

        // ---- Payments (the card provider is a stand-in that answers unpaid) ----
        ResPayment Payment(HttpContext c, int id, bool withLog)
        {
            if (!GastroOf(c).Payments.TryGetValue(id, out var p)) return null;
            if (p.PaymentStatus == "requested" && s.ProviderPaid(id))
                p.PaymentStatus = "authorised";
            var result = Map<ResPayment>(p);
            result.Reservation = GastroOf(c).Reservations.FirstOrDefault(r => r.Id == id);
            if (result.Reservation != null)
                result.Reservation.PaymentDeposited = p.PaymentStatus is "authorised" or "captured";
            if (!withLog) result.Logs = null;
            return result;
        }
        void PaymentAction(HttpContext c, ResPayment p, string status, string message)
        {
            p.PaymentStatus = status;
            p.LastActionTime = Store.Now();
            p.LastActionUserId = User(c);
            p.Logs.Add(new ResPaymentLog { Time = p.LastActionTime, UserId = User(c), Message = message });
            GastroOf(c).AddLog(p.ReservationId.Value, UserName(c), message);
            Raise(c, new EvtReservation { OldDate = GastroOf(c).Reservations.FirstOrDefault(r => r.Id == p.ReservationId)?.Date, NewDate = GastroOf(c).Reservations.FirstOrDefault(r => r.Id == p.ReservationId)?.Date });
        }
        app.MapGet("/payments", (HttpContext c, string from_date, string to_date) =>
            Json(GastroOf(c).Payments.Keys.Select(id => Payment(c, id, false)).Where(p => p.Reservation != null
                && (from_date == null || string.CompareOrdinal(p.Reservation.Date, from_date) >= 0) && (to_date == null || string.CompareOrdinal(p.Reservation.Date, to_date) <= 0))));
        app.MapGet("/payments/{reservation_id:int}", (HttpContext c, int reservation_id, bool? include_log, bool? refresh) =>
            Payment(c, reservation_id, include_log == true) is { } p ? Json(p) : Error(404, "not_found"));
        app.MapPost("/payments/{reservation_id:int}/capture", (HttpContext c, int reservation_id) =>
        {
            if (Payment(c, reservation_id, false) == null) return Error(404, "not_found");
            var p = GastroOf(c).Payments[reservation_id];
            if (p.PaymentStatus != "authorised")
                return Json(new ResPaymentCapture { Success = false, ErrorMessage = "Der Zahlungsanbieter meldet keine Zahlung." });
            PaymentAction(c, p, "captured", $"Eingezogen: {p.Amount} {p.Currency}");
            return Json(new ResPaymentCapture { Success = true, CapturedAmount = p.Amount, Message = "Eingezogen" });
        });
        app.MapPost("/payments/{reservation_id:int}/refund", (HttpContext c, int reservation_id) =>
        {
            if (Payment(c, reservation_id, false) == null) return Error(404, "not_found");
            var p = GastroOf(c).Payments[reservation_id];
            if (p.PaymentStatus is not ("captured" or "authorised")) return Json(Fail("Der Zahlungsanbieter meldet keine Zahlung."));
            PaymentAction(c, p, p.PaymentStatus == "captured" ? "refunded" : "released", "Erstattet");
            return Json(Ok());
        });
        app.MapPost("/payments/{reservation_id:int}/send_invoice", (HttpContext c, int reservation_id) =>
        {
            if (Payment(c, reservation_id, false) == null) return Error(404, "not_found");
            var p = GastroOf(c).Payments[reservation_id];
            if (p.PaymentStatus != "requested") return Json(Fail("Die Anzahlung ist bereits geleistet."));
            var r = GastroOf(c).Reservations.First(x => x.Id == reservation_id);
            Send(c, r, false, true, null, $"Bitte leisten Sie die Anzahlung von {p.Amount} {p.Currency} für Ihre Reservierung am {r.Date}.", "Anzahlung");
            PaymentAction(c, p, "requested", "Zahlungsaufforderung gesendet");
            return Json(Ok());
        });

        // ---- Statistics (computed from the stored reservations) ----
        List<ResReservation> Live(HttpContext c, string date) => GastroOf(c).Reservations.Where(r => r.Date == date && r.Type != "canceled").ToList();
        app.MapGet("/statistics/guestdata", (HttpContext c, string from_date, string to_date) =>
        {
            var from = DateTime.ParseExact(from_date ?? Today, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var to = DateTime.ParseExact(to_date ?? from_date ?? Today, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            return Json(new ResStatisticsGuestdata
            {
                Items = Enumerable.Range(0, Math.Max(0, (to - from).Days + 1)).Select(i => from.AddDays(i).ToString("yyyy-MM-dd")).Select(d =>
                {
                    var day = Live(c, d);
                    int People(Func<ResReservation, bool> f) => day.Where(f).Sum(r => r.NumPeople ?? 0);
                    return new ResStatisticsGuestdataItem
                    {
                        Date = d, PeopleWalkin = People(r => r.IsWalkin == true), PeopleOnline = People(r => r.IsOnlineReservation == true && r.IsWalkin != true),
                        PeopleLocal = People(r => r.IsOnlineReservation != true && r.IsWalkin != true), PeopleTotal = People(_ => true),
                    };
                }).ToList(),
            });
        });
        IEnumerable<ResReservation> OnlineCanceled(HttpContext c) => GastroOf(c).Reservations.Where(r => r.Type == "canceled" && r.IsOnlineReservation == true
            && !GastroOf(c).SeenCancellations.Contains(r.Id ?? 0) && string.CompareOrdinal(r.Date, Today) >= 0);
        IEnumerable<ResReservation> OnlineUnconfirmed(HttpContext c) => GastroOf(c).Reservations.Where(r => r.Type != "canceled" && r.IsOnlineReservation == true
            && r.IsRequest == true && string.CompareOrdinal(r.Date, Today) >= 0);
        app.MapGet("/statistics/online_cancellation_count", (HttpContext c) => Json(OnlineCanceled(c).Count()));
        app.MapGet("/statistics/unconfirmed_online_count", (HttpContext c) => Json(OnlineUnconfirmed(c).Count()));
        app.MapGet("/reservations/online/canceled", (HttpContext c) => Json(OnlineCanceled(c)));
        app.MapGet("/reservations/online/unconfirmed", (HttpContext c) => Json(OnlineUnconfirmed(c)));
        app.MapPost("/reservations/{id:int}/online_cancellation_seen", (HttpContext c, int id) =>
        {
            GastroOf(c).SeenCancellations.Add(id);
            return Json(Ok());
        });
        // The online widget: a guest's booking (date, start_time, num_people, note and the contact's
        // fields in one object) is an online request unless the settings confirm it by themselves
        // (up to the group size, not with a note where notes are excluded, on the waiting list only
        // where that is chosen); with automatic assignment it gets the tables the suggestion finds.
        app.MapPost("/widget/booking", async (HttpContext c) =>
        {
            var (g, json) = (GastroOf(c), await new StreamReader(c.Request.Body).ReadToEndAsync());
            var (q, guest, set) = (JsonConvert.DeserializeObject<ReqReservation>(json), JsonConvert.DeserializeObject<ReqContact>(json), g.Settings);
            var noted = !string.IsNullOrWhiteSpace(q.Note);
            guest.Note = null; // the note is the booking's
            q.ContactId = NewOrSame(c, guest, false).Id;
            q.AutoAssign = set.AutoAssignReservations == true;
            var r = Apply(g, q, new ResReservation { Id = g.NextId(), IsOnlineReservation = true, ReservationSource = "Online", CreatedAt = Store.Now(), StatusGuest = "not_started" });
            r.IsRequest = !(set.AutoConfirmReservations == true && r.NumPeople <= (set.AutoConfirmGroupSize ?? int.MaxValue)
                && !(noted && set.IgnoreCommentsOnAutoConfirm == true) && (r.Type != "waiting_list" || set.ConfirmResInWaitingList == true));
            g.Reservations.Add(r);
            // Confirmed by itself, the guest gets the confirmation text as the app's confirm sends it: by e-mail, else by SMS.
            if (r.IsRequest == false)
                SendText(c, r, string.IsNullOrEmpty(r.Contact?.Email) && set.EnableSmsNotifications != false, true, null, null, 0);
            Raise(c, new EvtOnlineReservation());
            return Changed(c, r, null, r.IsRequest == true ? "Online angefragt" : "Online gebucht und automatisch bestätigt");
        });
        app.MapPost("/widget/booking/{reservation_id:int}/cancel", (HttpContext c, int reservation_id) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            var request = r.IsRequest == true;
            var result = Cancel(c, r, "vom Gast online", null, false);
            GastroOf(c).SeenCancellations.Remove(r.Id.Value); // the guest's cancellation waits to be seen in the app
            Raise(c, new EvtOnlineCancellation());
            if (request) Raise(c, new EvtOnlineReservation()); // one request fewer
            return result;
        });
        // The guest confirms once more (the link in a confirmation or reminder).
        app.MapPost("/widget/booking/{reservation_id:int}/reconfirm", (HttpContext c, int reservation_id) =>
        {
            if (Find(c, reservation_id) is not { } r) return Error(404, "not_found");
            r.ReservationReconfirmed = true;
            return Changed(c, r, r.Date, "Vom Gast erneut bestätigt");
        });
        app.MapGet("/statistics/room_utilization", (HttpContext c, string date) =>
        {
            var day = Live(c, date ?? Today);
            return Json(new ResStatisticsRoomUtilization
            {
                Items = GastroOf(c).TimesOfDay.Select(t =>
                {
                    var during = day.Where(r => string.CompareOrdinal(r.StartTime, t.EndTime) < 0 && string.CompareOrdinal(t.StartTime, r.EndTime) < 0).ToList();
                    return new ResStatisticsRoomUtilizationItem
                    {
                        TimeOfDay = t.Name, NumPeople = during.Sum(r => r.NumPeople ?? 0),
                        Rooms = GastroOf(c).Rooms.Select(room => new ResStatisticsRoomUtilizationRooms
                        {
                            RoomIdSelretor = room.Id, RoomName = room.Name,
                            NumPeople = during.Where(r => r.Tables.Any(x => room.Tables.Any(rt => rt.Id == x.IdSelretor))).Sum(r => r.NumPeople ?? 0),
                        }).ToList(),
                    };
                }).ToList(),
            });
        });
        app.MapGet("/statistics/summary", (HttpContext c) =>
        {
            var now = DateTime.Now.ToString("HH:mm");
            var seated = Live(c, Today).Where(r => r.StatusGuest == "arrived" || (r.StatusGuest != "done" && string.CompareOrdinal(r.StartTime, now) <= 0 && string.CompareOrdinal(now, r.EndTime) < 0)).ToList();
            var tables = GastroOf(c).Tables.Where(t => t.Active != false).ToList();
            return Json(new ResStatisticsSummary
            {
                SeatsOccupied = seated.Sum(r => r.NumPeople ?? 0), SeatsTotal = tables.Sum(t => t.MaxCapacity ?? 0),
                TablesOccupied = seated.SelectMany(r => r.Tables).Select(t => t.Id).Distinct().Count(), TablesTotal = tables.Count,
            });
        });

        // ---- Table signs (the devices switched on at start, --signs) ----
        app.MapGet("/table_reservation_signs", (HttpContext c) => Json(GastroOf(c).Signs));
        app.MapPost("/table_reservation_signs/assign", async (HttpContext c) =>
        {
            var q = await Body<ReqAssignTableReservatonSign>(c);
            if (GastroOf(c).Signs.FirstOrDefault(x => x.AufstellerId == q.AufstellerUuid) is not { } sign) return Json(Fail("not_found"));
            var table = GastroOf(c).Table(q.TableId);
            sign.TableIdSelretor = table?.IdSelretor;
            sign.TableName = table?.Name;
            return Json(Ok());
        });

        MapAdmin(app, s, GastroOf, User, Raise);
        return app;
    }

    static ResFlag ToFlag(ResAdminFlag f) => new() { Id = f.Id, Label = f.Label, Color = f.Color };

    /// <summary>The text variables the templates and previews know, filled from a reservation.</summary>
    static readonly (string name, string description, Func<Gastro, ResReservation, string> value)[] Variables =
    {
        ("{vorname}", "Vorname des Gastes", (g, r) => r?.Contact?.FirstName),
        ("{nachname}", "Nachname des Gastes", (g, r) => r?.Contact?.LastName),
        ("{datum}", "Datum der Reservierung", (g, r) => r?.Date),
        ("{uhrzeit}", "Beginn der Reservierung", (g, r) => r?.StartTime),
        ("{personen}", "Anzahl Personen", (g, r) => r?.NumPeople?.ToString()),
        ("{restaurant}", "Name des Restaurants", (g, r) => g.Info.Name),
    };

    static string Preview(Gastro g, ResReservation r, string text) =>
        Variables.Aggregate(text ?? "", (t, v) => t.Replace(v.name, v.value(g, r) ?? ""));

    // ---- /admin: the settings screens ----
    static void MapAdmin(WebApplication app, Store s, Func<HttpContext, Gastro> GastroOf, Func<HttpContext, int?> User, Action<HttpContext, object> Raise)
    {
        // create / {id}/update / {id}/delete of a list whose entries carry an int Id.
        void Crud<TReq, TRes>(string one, Func<Gastro, List<TRes>> list, Func<HttpContext, TRes, object> result, Func<object> evt, Action<Gastro, TRes> saved = null, bool delete = true)
        {
            TRes Get(HttpContext c, int id) => list(GastroOf(c)).FirstOrDefault(e => ((dynamic)e).Id == id);
            app.MapPost($"/admin/{one}/create", async (HttpContext c) =>
            {
                var x = Map<TRes>(await Body<TReq>(c));
                ((dynamic)x).Id = GastroOf(c).NextId();
                list(GastroOf(c)).Add(x);
                saved?.Invoke(GastroOf(c), x);
                Raise(c, evt());
                return Json(result(c, x));
            });
            app.MapPost($"/admin/{one}/{{id:int}}/update", async (HttpContext c, int id) =>
            {
                if (Get(c, id) is not { } x) return Json(Fail("not_found"));
                Merge(x, await Body<TReq>(c));
                saved?.Invoke(GastroOf(c), x);
                Raise(c, evt());
                return Json(result(c, x));
            });
            if (delete)
                app.MapPost($"/admin/{one}/{{id:int}}/delete", (HttpContext c, int id) =>
                {
                    if (Get(c, id) is not { } x) return Json(Fail("not_found"));
                    list(GastroOf(c)).Remove(x);
                    Raise(c, evt());
                    return Json(Ok());
                });
        }
        // The saved entry goes to its order in its list and the others close up behind it.
        static void Place<T>(List<T> list, T x) where T : class
        {
            var sorted = list.Where(e => e != x).OrderBy(e => (int?)((dynamic)e).Order).ToList();
            sorted.Insert(Math.Clamp((int?)((dynamic)x).Order ?? sorted.Count, 0, sorted.Count), x);
            list.Clear();
            list.AddRange(sorted);
            for (var i = 0; i < list.Count; i++) ((dynamic)list[i]).Order = i;
        }
        bool Future(ResReservation r) => string.CompareOrdinal(r.Date, Today) >= 0;
        ResAdminAffectedReservations Affected(Gastro g, int? tableId, Func<ResReservation, bool> uses)
        {
            var hit = g.Reservations.Where(r => r.Type != "canceled" && uses(r)).ToList();
            return new ResAdminAffectedReservations { TableId = tableId, ReservationCount = hit.Count, FutureReservationCount = hit.Count(Future) };
        }
        bool UsesTable(ResReservation r, int? id) => r.Tables.Concat(r.TablesAlternative).Any(t => t.IdSelretor == id);
        void DropTable(Gastro g, ResAdminTable t)
        {
            foreach (var room in g.Rooms)
            {
                room.Tables.Remove(t);
                room.TableCombinations.RemoveAll(k => k.Tables.Any(x => x.Id == t.Id));
            }
            foreach (var r in g.Reservations)
            {
                r.Tables.RemoveAll(x => x.IdSelretor == t.Id);
                r.TablesAlternative.RemoveAll(x => x.IdSelretor == t.Id);
            }
        }
        ResAdminTable TableById(Gastro g, int? id) => g.Tables.FirstOrDefault(t => t.Id == id);
        // Reservations show a copy of their tables' and flags' names: keep them current.
        void Refresh(Gastro g)
        {
            foreach (var r in g.Reservations)
            {
                r.Tables = r.Tables.Select(t => g.Table(t.IdSelretor.ToString())).Where(t => t != null).ToList();
                r.TablesAlternative = r.TablesAlternative.Select(t => g.Table(t.IdSelretor.ToString())).Where(t => t != null).ToList();
                r.Flags = r.Flags.Select(f => g.Flags.FirstOrDefault(x => x.Id == f.Id)).Where(f => f != null).Select(ToFlag).ToList();
            }
        }

        // ---- Gastronomy, settings, communication, widget, place cards ----
        app.MapGet("/admin/gastronomy", (HttpContext c) => Json(GastroOf(c).Admin));
        app.MapPost("/admin/gastronomy/update", async (HttpContext c) =>
        {
            var g = GastroOf(c);
            Merge(g.Admin, await Body<ResAdminGastronomy>(c));
            (g.Info.Name, g.Info.Email, g.Info.Phone, g.Info.Country) = (g.Admin.Name, g.Admin.Email, g.Admin.Phone, g.Admin.Country);
            Raise(c, new EvtSettings());
            return Json(new ResAdminGastronomyChange { Success = true });
        });
        app.MapGet("/admin/settings", (HttpContext c) => Json(GastroOf(c).Settings));
        app.MapPost("/admin/settings/update", async (HttpContext c) =>
        {
            Merge(GastroOf(c).Settings, await Body<ReqAdminSettings>(c));
            Raise(c, new EvtSettings());
            return Json(GastroOf(c).Settings);
        });
        app.MapGet("/admin/communication_settings", (HttpContext c) => Json(GastroOf(c).Communication));
        app.MapPost("/admin/communication_settings/update", async (HttpContext c) =>
        {
            // The SMS api key is for the SMS gateway, which is not rebuilt: it is not kept.
            Merge(GastroOf(c).Communication, Map<AdminCommunicationSettings>(await Body<ReqAdminCommunicationSettings>(c)));
            Raise(c, new EvtSettings());
            return Json(GastroOf(c).Communication);
        });
        ResAdminWidgetSettings Widget(HttpContext c, int language) =>
            new() { Language = language, Settings = GastroOf(c).Widget.TryGetValue(language, out var w) ? w : GastroOf(c).Widget[language] = new AdminWidgetSettings() };
        app.MapGet("/admin/widget_settings", (HttpContext c, int? language) => Json(Widget(c, language ?? 1)));
        app.MapPost("/admin/widget_settings/update", async (HttpContext c, int? language) =>
        {
            var w = Widget(c, language ?? 1);
            Merge(w.Settings, await Body<ReqAdminWidgetSettings>(c));
            Raise(c, new EvtSettings());
            return Json(w);
        });
        app.MapGet("/admin/place_card_print_settings", (HttpContext c) => Json(GastroOf(c).PlaceCard));
        app.MapPost("/admin/place_card_print_settings/update", async (HttpContext c) =>
        {
            Merge(GastroOf(c).PlaceCard, await Body<ReqPlaceCardPrintSettings>(c));
            return Json(GastroOf(c).PlaceCard);
        });

        // ---- Employees (a new one gets a sign-in key, shown to the admin) ----
        Crud<ReqAdminEmployee, ResAdminEmployee>("employee", g => g.AdminEmployees, (c, x) => new ResAdminEmployeeChange { Success = true, Employee = x }, () => new EvtEmployees(),
            (g, x) => { x.ApiKey ??= Convert.ToHexString(RandomNumberGenerator.GetBytes(4)); g.SyncEmployees(); }, delete: false);
        app.MapPost("/admin/employee/{id:int}/delete", (HttpContext c, int id) =>
        {
            if (GastroOf(c).AdminEmployees.RemoveAll(e => e.Id == id) == 0) return Json(Fail("not_found"));
            GastroOf(c).SyncEmployees();
            Raise(c, new EvtEmployees());
            return Json(Ok());
        });
        app.MapGet("/admin/employees", (HttpContext c) => Json(GastroOf(c).AdminEmployees));

        // ---- Flags ----
        Crud<ReqAdminFlag, ResAdminFlag>("flag", g => g.Flags, (c, _) => new ResAdminFlagChange { Success = true, Flags = GastroOf(c).Flags.OrderBy(f => f.Order).ToList() },
            () => new EvtFlags(), (g, x) => { Place(g.Flags, x); Refresh(g); }, delete: false);
        app.MapGet("/admin/flags", (HttpContext c) => Json(GastroOf(c).Flags.OrderBy(f => f.Order)));
        app.MapPost("/admin/flag/{id:int}/delete", (HttpContext c, int id, bool? dry) =>
        {
            var g = GastroOf(c);
            if (g.Flags.FirstOrDefault(f => f.Id == id) is not { } flag) return Json(Fail("not_found"));
            var affected = Affected(g, null, r => r.Flags.Any(f => f.Id == id));
            if (dry != true)
            {
                g.Flags.Remove(flag);
                Refresh(g);
                Raise(c, new EvtFlags());
            }
            return Json(new ResAdminFlagChange { Success = true, Flags = g.Flags.OrderBy(f => f.Order).ToList(), AffectedReservations = affected });
        });

        // ---- Rooms, tables, combinations ----
        Crud<ReqAdminRoom, ResAdminRoom>("room", g => g.Rooms, (c, x) => new ResAdminRoomChange { Success = true, Room = x }, () => new EvtRoomsAndTables(),
            (g, x) => { x.Tables ??= new(); x.TableCombinations ??= new(); Place(g.Rooms, x); }, delete: false);
        app.MapGet("/admin/rooms", (HttpContext c) => Json(GastroOf(c).Rooms.OrderBy(r => r.Order)));
        app.MapPost("/admin/room/{id:int}/delete", (HttpContext c, int id, bool? only_check) =>
        {
            var g = GastroOf(c);
            if (g.Rooms.FirstOrDefault(r => r.Id == id) is not { } room) return Json(Fail("not_found"));
            var tables = room.Tables.Select(t => Affected(g, t.Id, r => UsesTable(r, t.Id))).ToList();
            var info = new ResAdminRoomDeleteInfo
            {
                TotalReservations = tables.Sum(t => t.ReservationCount), TotalFutureReservations = tables.Sum(t => t.FutureReservationCount),
                AffectedCombinations = room.TableCombinations.Count, TableList = tables,
            };
            if (only_check != true)
            {
                foreach (var t in room.Tables.ToList()) DropTable(g, t);
                g.Rooms.Remove(room);
                Raise(c, new EvtRoomsAndTables());
            }
            return Json(new ResAdminRoomDeleteChange { Success = true, Changes = info });
        });
        void PlaceTable(Gastro g, ResAdminTable t)
        {
            foreach (var room in g.Rooms) room.Tables.Remove(t);
            if (g.Rooms.FirstOrDefault(r => r.Id == t.RoomId) is { } to) Place(to.Tables, t);
            Refresh(g);
        }
        app.MapPost("/admin/table/create", async (HttpContext c) =>
        {
            var t = Map<ResAdminTable>(await Body<ReqAdminTable>(c));
            if (GastroOf(c).Rooms.All(r => r.Id != t.RoomId)) return Json(Fail("room_not_found"));
            t.Id = GastroOf(c).NextId();
            PlaceTable(GastroOf(c), t);
            Raise(c, new EvtRoomsAndTables());
            return Json(Ok());
        });
        app.MapPost("/admin/table/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (TableById(GastroOf(c), id) is not { } t) return Json(Fail("not_found"));
            Merge(t, await Body<ReqAdminTable>(c));
            PlaceTable(GastroOf(c), t);
            Raise(c, new EvtRoomsAndTables());
            return Json(Ok());
        });
        app.MapPost("/admin/table/{id:int}/delete", (HttpContext c, int id, bool? dry) =>
        {
            var g = GastroOf(c);
            if (TableById(g, id) is not { } t) return Json(Fail("not_found"));
            var change = new ResAdminTableDeleteChange
            {
                Success = true, AffectedCombinations = g.Rooms.Sum(r => r.TableCombinations.Count(k => k.Tables.Any(x => x.Id == id))),
                AffectedReservations = Affected(g, id, r => UsesTable(r, id)),
            };
            if (dry != true)
            {
                DropTable(g, t);
                Raise(c, new EvtRoomsAndTables());
            }
            return Json(change);
        });
        ResAdminTableCombination Combination(Gastro g, int id) => g.Rooms.SelectMany(r => r.TableCombinations).FirstOrDefault(k => k.Id == id);
        void SetCombination(Gastro g, ResAdminTableCombination k, ReqAdminTableCombination q)
        {
            Merge(k, new ReqAdminTableCombination { MinCapacity = q.MinCapacity, MaxCapacity = q.MaxCapacity, Priority = q.Priority, Active = q.Active });
            if (q.TableIds != null) k.Tables = q.TableIds.Select(id => TableById(g, id)).Where(t => t != null).ToList();
            foreach (var room in g.Rooms) room.TableCombinations.Remove(k);
            (g.Rooms.FirstOrDefault(r => r.Id == q.RoomId) ?? g.Rooms.FirstOrDefault(r => r.Tables.Any(t => k.Tables.Contains(t))))?.TableCombinations.Add(k);
        }
        app.MapPost("/admin/table_combination/create", async (HttpContext c) =>
        {
            var k = new ResAdminTableCombination { Id = GastroOf(c).NextId(), Tables = new() };
            SetCombination(GastroOf(c), k, await Body<ReqAdminTableCombination>(c));
            Raise(c, new EvtRoomsAndTables());
            return Json(Ok());
        });
        app.MapPost("/admin/table_combination/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (Combination(GastroOf(c), id) is not { } k) return Json(Fail("not_found"));
            SetCombination(GastroOf(c), k, await Body<ReqAdminTableCombination>(c));
            Raise(c, new EvtRoomsAndTables());
            return Json(Ok());
        });
        app.MapPost("/admin/table_combination/{id:int}/delete", (HttpContext c, int id) =>
        {
            if (Combination(GastroOf(c), id) is not { } k) return Json(Fail("not_found"));
            foreach (var room in GastroOf(c).Rooms) room.TableCombinations.Remove(k);
            Raise(c, new EvtRoomsAndTables());
            return Json(Ok());
        });
        // Tables of the cash register (--register-tables); a table links one by its external_table_id.
        app.MapGet("/admin/external_tables", (HttpContext c) => Json(GastroOf(c).ExternalTables));

        // ---- Hotel units and rooms ----
        Crud<ReqAdminHotelUnit, ResAdminHotelUnit>("hotel_unit", g => g.HotelUnits, (c, x) => new ResAdminHotelUnitChange { Success = true, HotelUnit = x },
            () => new EvtSettings(), (g, x) => { x.HotelRooms ??= new(); Place(g.HotelUnits, x); });
        app.MapGet("/admin/hotel_units", (HttpContext c) => Json(GastroOf(c).HotelUnits.OrderBy(u => u.Order)));
        ResAdminHotelRoom HotelRoom(Gastro g, int id) => g.HotelUnits.SelectMany(u => u.HotelRooms).FirstOrDefault(h => h.Id == id);
        void PlaceHotelRoom(Gastro g, ResAdminHotelRoom h)
        {
            foreach (var u in g.HotelUnits) u.HotelRooms.Remove(h);
            if (g.HotelUnits.FirstOrDefault(u => u.Id == h.UnitId) is { } to) Place(to.HotelRooms, h);
        }
        app.MapPost("/admin/hotel_room/create", async (HttpContext c) =>
        {
            var h = Map<ResAdminHotelRoom>(await Body<ReqAdminHotelRoom>(c));
            if (GastroOf(c).HotelUnits.All(u => u.Id != h.UnitId)) return Json(new ResAdminHotelRoomChange { Success = false, ErrorMessage = "unit_not_found" });
            h.Id = GastroOf(c).NextId();
            PlaceHotelRoom(GastroOf(c), h);
            Raise(c, new EvtSettings());
            return Json(new ResAdminHotelRoomChange { Success = true, HotelRoom = h });
        });
        app.MapPost("/admin/hotel_room/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (HotelRoom(GastroOf(c), id) is not { } h) return Json(new ResAdminHotelRoomChange { Success = false, ErrorMessage = "not_found" });
            Merge(h, await Body<ReqAdminHotelRoom>(c));
            PlaceHotelRoom(GastroOf(c), h);
            Raise(c, new EvtSettings());
            return Json(new ResAdminHotelRoomChange { Success = true, HotelRoom = h });
        });
        app.MapPost("/admin/hotel_room/{id:int}/delete", (HttpContext c, int id) =>
        {
            if (HotelRoom(GastroOf(c), id) is not { } h) return Json(Fail("not_found"));
            foreach (var u in GastroOf(c).HotelUnits) u.HotelRooms.Remove(h);
            Raise(c, new EvtSettings());
            return Json(Ok());
        });

        // ---- List print profiles ----
        Crud<ReqAdminListPrintProfile, ResAdminListPrintProfile>("list_print_profile", g => g.PrintProfiles,
            (c, x) => new ResAdminListPrintProfileChange { Success = true, PrintProfile = x }, () => new EvtSettings(), (g, x) => Place(g.PrintProfiles, x));
        app.MapGet("/admin/list_print_profiles", (HttpContext c) => Json(GastroOf(c).PrintProfiles.OrderBy(p => p.Order)));
        app.MapGet("/admin/list_print_columns", () => Json(new[] { "start_time", "end_time", "duration", "date", "name", "salutation_name", "firstname", "lastname", "company", "pax", "tables", "rooms",
            "preferred_room", "mobil", "email", "comment", "comment_flags", "flags", "contact_note", "hotel_room_nr", "status", "reservation_id", "created_date" }
            .Select((n, i) => new ResAdminListPrintColumn { Id = i + 1, PrintColumnName = n })));

        // ---- Notification templates and texts, text variables, preview ----
        Crud<ReqAdminNotificationTemplate, ResAdminNotificationTemplate>("notification_template", g => g.Templates,
            (c, x) => new ResAdminNotificationTemplateChange { Success = true }, () => new EvtSettings(), (g, x) => x.TemplateTexts ??= new());
        app.MapGet("/admin/notification_templates", (HttpContext c) => Json(GastroOf(c).Templates));
        app.MapGet("/admin/notification_texts", (HttpContext c, int? language) => Json(GastroOf(c).Texts.Where(t => language == null || t.Language == language)));
        app.MapPost("/admin/notification_text/update", async (HttpContext c) =>
        {
            var q = await Body<ReqAdminNotificationText>(c);
            GastroOf(c).Texts.RemoveAll(t => t.Type == q.Type && t.Language == q.Language);
            GastroOf(c).Texts.Add(Map<ResAdminNotificationText>(q));
            Raise(c, new EvtSettings());
            return Json(Ok());
        });
        app.MapGet("/admin/text_variables", (int? language) => Json(Variables.Select(v => new ResAdminTextVariable { Name = v.name, Description = v.description })));
        app.MapPost("/admin/text_preview", async (HttpContext c) =>
        {
            var q = await Body<ReqAdminTextPreview>(c);
            return Json(new ResTextPreview { Message = Preview(GastroOf(c), GastroOf(c).Reservations.FirstOrDefault(r => r.Id == q.IdReservation), q.Message) });
        });

        // ---- Phone area codes ----
        // The first in order is the one default.
        void OneDefault(Gastro g, ResAdminPhoneAreaCode x)
        {
            Place(g.AreaCodes, x);
            foreach (var a in g.AreaCodes) a.IsDefault = a.Order == 0;
        }
        Crud<ReqAdminPhoneAreaCode, ResAdminPhoneAreaCode>("phone_area_code", g => g.AreaCodes, (c, x) => Ok(), () => new EvtPhoneAreaCodes(), OneDefault);
        app.MapGet("/admin/phone_area_codes", (HttpContext c) => Json(GastroOf(c).AreaCodes.OrderBy(a => a.Order)));
        app.MapPost("/admin/default_phone_area_code/update", async (HttpContext c) =>
        {
            var code = (await Body<ReqDefaultPhoneAreaCode>(c)).PhoneAreaCode;
            if (GastroOf(c).AreaCodes.FirstOrDefault(a => a.PhoneAreaCode == code) is not { } x) return Json(Fail("not_found"));
            x.Order = 0;
            OneDefault(GastroOf(c), x);
            Raise(c, new EvtPhoneAreaCodes());
            return Json(Ok());
        });

        // ---- Opening hours: general periods (valid from a date on) and special days ----
        List<ResAdminReservationTime> Times(Gastro g, IEnumerable<ReqAdminReservationTime> entries) =>
            (entries ?? []).Select(e => { var t = Map<ResAdminReservationTime>(e); t.Id = g.NextId(); return t; }).ToList();
        void SetPeriod(Gastro g, string from, List<ResAdminReservationTime> times)
        {
            g.GeneralTimes.RemoveAll(p => p.FromDate == from);
            g.GeneralTimes.Add(new ResAdminGeneralReservationTime { FromDate = from, Times = times });
        }
        app.MapGet("/admin/general_reservation_times", (HttpContext c, bool? include_past) =>
        {
            var current = GastroOf(c).GeneralTimes.Where(p => string.CompareOrdinal(p.FromDate, Today) <= 0).MaxBy(p => p.FromDate);
            return Json(GastroOf(c).GeneralTimes.Where(p => include_past == true || p == current || string.CompareOrdinal(p.FromDate, Today) > 0).OrderBy(p => p.FromDate));
        });
        // From start_date on (without one: the hours in force today); with an end date the hours
        // in force before come back the day after.
        app.MapPost("/admin/general_reservation_time", async (HttpContext c) =>
        {
            var g = GastroOf(c);
            var q = await Body<ReqAdminGeneralReservationTimeChanges>(c);
            q.StartDate ??= g.GeneralTimes.Where(p => string.CompareOrdinal(p.FromDate, Today) <= 0).MaxBy(p => p.FromDate)?.FromDate ?? Today;
            if (q.EndDate != null)
            {
                var after = DateTime.Parse(q.EndDate).AddDays(1).ToString("yyyy-MM-dd");
                var before = g.GeneralTimes.Where(p => string.CompareOrdinal(p.FromDate, after) <= 0).MaxBy(p => p.FromDate);
                if (g.GeneralTimes.All(p => p.FromDate != after))
                    SetPeriod(g, after, Map<List<ResAdminReservationTime>>(before?.Times) ?? new());
            }
            SetPeriod(g, q.StartDate, Times(g, q.Entries));
            Raise(c, new EvtSettings());
            return Json(new ResAdminGeneralReservationTimeChange { Success = true });
        });
        app.MapPost("/admin/general_reservation_times/{from_date}/update", async (HttpContext c, string from_date) =>
        {
            SetPeriod(GastroOf(c), from_date, Times(GastroOf(c), (await Body<ReqAdminGeneralReservationTime>(c)).Times));
            Raise(c, new EvtSettings());
            return Json(Ok());
        });
        app.MapPost("/admin/general_reservation_times/{from_date}/delete", (HttpContext c, string from_date) =>
        {
            if (GastroOf(c).GeneralTimes.RemoveAll(p => p.FromDate == from_date) == 0) return Json(Fail("not_found"));
            Raise(c, new EvtSettings());
            return Json(Ok());
        });
        void SetSpecial(Gastro g, string date, IEnumerable<ReqAdminReservationTime> entries)
        {
            g.SpecialTimes.RemoveAll(d => d.Date == date);
            g.SpecialTimes.Add(new ResAdminSpecialReservationTime { Date = date, Times = Times(g, entries) });
        }
        app.MapGet("/admin/special_reservation_times", (HttpContext c, bool? include_past) =>
            Json(GastroOf(c).SpecialTimes.Where(d => include_past == true || string.CompareOrdinal(d.Date, Today) >= 0).OrderBy(d => d.Date)));
        async Task<IResult> SpecialChange(HttpContext c)
        {
            var q = await Body<ReqAdminSpecialReservationTimeChanges>(c);
            if (q.Date == null) return Json(new ResAdminSpecialReservationTimeChange { Success = false, ErrorMessage = "date_missing" });
            SetSpecial(GastroOf(c), q.Date, q.Entries);
            Raise(c, new EvtSettings());
            return Json(new ResAdminSpecialReservationTimeChange { Success = true });
        }
        app.MapPut("/admin/special_reservation_time_change", (Func<HttpContext, Task<IResult>>)SpecialChange);
        app.MapPost("/admin/special_reservation_time_change/special", (Func<HttpContext, Task<IResult>>)SpecialChange);
        app.MapPost("/admin/special_reservation_times/{date}/update", async (HttpContext c, string date) =>
        {
            SetSpecial(GastroOf(c), date, (await Body<ReqAdminSpecialReservationTimes>(c)).Times);
            Raise(c, new EvtSettings());
            return Json(Ok());
        });
        app.MapPost("/admin/special_reservation_times/{date}/delete", (HttpContext c, string date) =>
        {
            if (GastroOf(c).SpecialTimes.RemoveAll(d => d.Date == date) == 0) return Json(Fail("not_found"));
            Raise(c, new EvtSettings());
            return Json(Ok());
        });

        // ---- Times of day ----
        app.MapGet("/admin/times_of_day", (HttpContext c) => Json(GastroOf(c).TimesOfDay));
        app.MapPost("/admin/time_of_day/{id:int}/update", async (HttpContext c, int id) =>
        {
            if (GastroOf(c).TimesOfDay.FirstOrDefault(t => t.Id == id) is not { } t) return Json(Fail("not_found"));
            Merge(t, await Body<ReqAdminTimeOfDay>(c));
            Raise(c, new EvtSettings());
            return Json(Ok());
        });

        // ---- Online limits (week days and specific days) ----
        app.MapGet("/admin/online_lock", (HttpContext c) => Json(GastroOf(c).OnlineLock));
        app.MapPost("/admin/online_lock_days/update", async (HttpContext c) =>
        {
            var q = await Body<ReqAdminOnlineLockDays>(c);
            var l = GastroOf(c).OnlineLock;
            (l.Days, l.DefaultConcurrentValue, l.DefaultIncomingValue) = (q.Days ?? new(), q.DefaultConcurrentValue, q.DefaultIncomingValue);
            Raise(c, new EvtOnlineLimit());
            return Json(Ok());
        });
        app.MapPost("/admin/online_lock_day/update", async (HttpContext c) =>
        {
            var day = (await Body<ReqAdminOnlineLockDay>(c)).Day;
            if (day?.Date == null) return Json(Fail("date_missing"));
            GastroOf(c).OnlineLock.SpecificDays.RemoveAll(d => d.Date == day.Date);
            GastroOf(c).OnlineLock.SpecificDays.Add(day);
            Raise(c, new EvtOnlineLimit());
            return Json(Ok());
        });
        app.MapPost("/admin/online_lock_day/{date}/delete", (HttpContext c, string date) =>
        {
            if (GastroOf(c).OnlineLock.SpecificDays.RemoveAll(d => d.Date == date) == 0) return Json(Fail("not_found"));
            Raise(c, new EvtOnlineLimit());
            return Json(Ok());
        });
    }
}
