using System.Globalization;
using System.Threading.Channels;
using Newtonsoft.Json;
using ObveVik.Model;

namespace Basismodul;

/// <summary>
/// The in-memory data of one gastronomy: everything the app's settings screens and pages
/// create, change and list. Every request works on it under <see cref="Store.Gate"/>.
/// </summary>
public class Gastro
{
    public ResGastronomy Info;
    public ResAdminGastronomy Admin;
    public AdminSettings Settings = new() { DefaultDuration = 120, PaymentCurrency = "EUR", TimeZone = "Europe/Berlin" };
    public AdminCommunicationSettings Communication = new();
    public Dictionary<int, AdminWidgetSettings> Widget = new();
    public ResPlaceCardPrintSettings PlaceCard = new();
    public List<ResAdminFlag> Flags = new();
    public List<ResAdminRoom> Rooms = new();
    public List<ResAdminHotelUnit> HotelUnits = new();
    public List<ResAdminListPrintProfile> PrintProfiles = new();
    public List<ResAdminNotificationTemplate> Templates = new();
    // A server ships one German text per notification type (NotificationTypeHelper.Type 0-8).
    public List<ResAdminNotificationText> Texts = new[] { "Bestätigung", "Empfangsbestätigung", "Ablehnung", "Erinnerung", "Storno", "Feedback", "Rechnung", "Zahlung", "Zahlungserinnerung" }
        .Select((n, i) => new ResAdminNotificationText { Type = i, Language = 1, EmailSubject = n + ": {restaurant}", EmailText = "<p>Guten Tag {vorname} {nachname}, " + n + " Ihrer Reservierung am {datum} um {uhrzeit}.</p>", SmsText = n + ": {datum} {uhrzeit}, {restaurant}" }).ToList();
    public List<ResAdminPhoneAreaCode> AreaCodes = new();
    public List<ResAdminGeneralReservationTime> GeneralTimes = new();
    public List<ResAdminSpecialReservationTime> SpecialTimes = new();
    public List<ResAdminTimeOfDay> TimesOfDay = new()
    {
        new() { Id = 1, Name = "Frühstück", StartTime = "07:00", EndTime = "11:00" },
        new() { Id = 2, Name = "Mittag", StartTime = "11:00", EndTime = "15:00" },
        new() { Id = 3, Name = "Abend", StartTime = "17:00", EndTime = "23:00" },
    };
    public ResAdminOnlineLock OnlineLock = new() { Days = new(), SpecificDays = new() };
    public List<ResOnlinelock> Locks = new();
    public List<ResMandatoryField> MandatoryFields = new[] { "firstname", "email", "mobile_number", "email_or_mobile_number", "salutation" }
        .Select((n, i) => new ResMandatoryField { Id = i + 1, FieldName = n, Mandatory = false, MandatoryFromPax = 0 }).ToList();
    public Dictionary<string, ResNote> Notes = new();
    public List<ResContact> Contacts = new();
    public List<ResReservation> Reservations = new();
    public HashSet<int> SeenCancellations = new();
    public Dictionary<int, List<ResLogMessage>> Log = new();
    public List<ResEmailMessage> Emails = new();
    public List<ResSmsMessage> Sms = new();
    public Dictionary<int, ResPayment> Payments = new();
    public List<TableReservatonSign> Signs = new();
    public List<ResAdminExtTable> ExternalTables = new();
    public List<ResEmployee> Employees = new();
    public List<ResAdminEmployee> AdminEmployees = new();
    public Dictionary<string, int> Logins = new();
    public Dictionary<string, int> Tokens = new();
    int lastId;

    public int NextId() => ++lastId;

    /// <summary>The sign-in list follows the employees of the settings; each signs in with its key.</summary>
    public void SyncEmployees()
    {
        Employees = AdminEmployees.Select(e => new ResEmployee { Id = e.Id, Login = e.Firstname, Firstname = e.Firstname, Lastname = e.Lastname }).ToList();
        Logins = AdminEmployees.ToDictionary(e => e.ApiKey, e => e.Id.Value);
    }

    public IEnumerable<ResAdminTable> Tables => Rooms.SelectMany(r => r.Tables);

    // A table linked to a cash register table goes by the register's id (the app's table dialog
    // marks a register table used by it); its internal id finds it too.
    static string ApiId(ResAdminTable t) => string.IsNullOrEmpty(t.ExternalTableId) ? t.Id.ToString() : t.ExternalTableId;

    public ResTable Table(string id) => Tables.Where(t => ApiId(t) == id || t.Id.ToString() == id)
        .Select(t => new ResTable { Id = ApiId(t), IdSelretor = t.Id, Name = t.Name, MaxCapacity = t.MaxCapacity }).FirstOrDefault();

    /// <summary>Tables held by the reservations (not canceled) of a day in [start, end).</summary>
    public HashSet<string> Occupied(string date, string start, string end, int? exceptId) =>
        Reservations.Where(r => r.Date == date && r.Type != "canceled" && r.Id != exceptId && r.StatusGuest != "done"
                && string.CompareOrdinal(r.StartTime, end) < 0 && string.CompareOrdinal(start, r.EndTime) < 0)
            .SelectMany(r => (r.Tables ?? new()).Concat(r.TablesAlternative ?? new())).Select(t => t.Id).ToHashSet();

    /// <summary>The smallest free active table (or combination) that seats the party, in the preferred rooms.</summary>
    public List<ResTable> Suggest(int people, string date, string start, string end, List<string> roomIds, int? exceptId)
    {
        var busy = Occupied(date, start, end, exceptId);
        var rooms = Rooms.Where(r => r.Active != false && (roomIds == null || roomIds.Count == 0 || roomIds.Contains(r.Id.ToString()))).ToList();
        var single = rooms.SelectMany(r => r.Tables).Where(t => t.Active != false && t.MaxCapacity >= people && !busy.Contains(ApiId(t)))
            .OrderBy(t => t.MaxCapacity).ThenBy(t => t.Priority).FirstOrDefault();
        if (single != null)
            return new() { Table(single.Id.ToString()) };
        var combi = rooms.SelectMany(r => r.TableCombinations).Where(c => c.Active != false && c.MaxCapacity >= people
                && c.Tables.All(t => !busy.Contains(ApiId(t))))
            .OrderBy(c => c.MaxCapacity).ThenBy(c => c.Priority).FirstOrDefault();
        return combi?.Tables.Select(t => Table(t.Id.ToString())).ToList() ?? new();
    }

    /// <summary>Opening hours of a day: the special times of that date, else the general times in force.</summary>
    public List<ResAdminReservationTime> OpeningTimes(string date)
    {
        var special = SpecialTimes.FirstOrDefault(s => s.Date == date);
        if (special != null)
            return special.Times;
        var weekday = ((int)DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture).DayOfWeek + 6) % 7 + 1;
        return GeneralTimes.Where(g => string.CompareOrdinal(g.FromDate, date) <= 0).OrderBy(g => g.FromDate).LastOrDefault()?
            .Times.Where(t => t.Weekday == weekday).ToList() ?? new();
    }

    public void AddLog(int id, string user, string message) =>
        (Log.TryGetValue(id, out var l) ? l : Log[id] = new()).Add(new ResLogMessage { LogDatetime = Store.Now(), UserName = user, LogMessage = message });
}

/// <summary>
/// The gastronomies, the api key, the event streams, the payment provider stand-in and the SMS
/// and e-mail gateway stand-in.
/// </summary>
public class Store
{
    public string ApiKey;
    public Dictionary<string, Gastro> Gastros = new();
    public readonly SemaphoreSlim Gate = new(1, 1);
    readonly List<(string gastroId, Channel<string> channel)> streams = new();

    // Payment provider stand-in: the card billing service is not rebuilt. It reports every
    // payment as unpaid until a test marks it paid.
    readonly HashSet<int> paidReservations = new();

    public Store(string apiKey, string gastroName)
    {
        ApiKey = apiKey;
        Gastros["1"] = new Gastro
        {
            Info = new ResGastronomy { Id = "1", Name = gastroName, Country = "Deutschland" },
            Admin = new ResAdminGastronomy { Name = gastroName, Country = "Deutschland" },
        };
    }

    /// <summary>An employee of the first gastronomy, signing in with the code <paramref name="login"/>.</summary>
    public void AddEmployee(string login, string firstname, string lastname)
    {
        var g = Gastros.Values.First();
        g.AdminEmployees.Add(new ResAdminEmployee { Id = g.NextId(), Firstname = firstname, Lastname = lastname, Permission = 0, ApiKey = login });
        g.SyncEmployees();
    }

    public static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

    /// <summary>For tests only: the card provider reports the deposit of this reservation as paid.</summary>
    public void MarkPaid(int reservationId)
    {
        lock (paidReservations) paidReservations.Add(reservationId);
    }

    public bool ProviderPaid(int reservationId)
    {
        lock (paidReservations) return paidReservations.Contains(reservationId);
    }

    /// <summary>
    /// SMS and e-mail gateway stand-in: at each tick it takes what waits in the outboxes and
    /// reports it sent and delivered (the status values the app's message views know).
    /// </summary>
    public async Task RunGateway(TimeSpan every, CancellationToken stop)
    {
        using var timer = new PeriodicTimer(every);
        try
        {
            while (await timer.WaitForNextTickAsync(stop))
            {
                await Gate.WaitAsync();
                try
                {
                    foreach (var m in Gastros.Values.SelectMany(g => g.Sms).Where(m => m.SentTime == null))
                        (m.SentTime, m.DeliveredTime, m.DeliverStatus) = (Now(), Now(), "delivered");
                    foreach (var m in Gastros.Values.SelectMany(g => g.Emails).Where(m => m.SentTime == null))
                        (m.SentTime, m.DeliveredTime, m.DeliverStatus) = (Now(), Now(), "delivery");
                }
                finally { Gate.Release(); }
            }
        }
        catch (OperationCanceledException) { }
    }

    public ChannelReader<string> Listen(string gastroId, out Action close)
    {
        var entry = (gastroId, Channel.CreateUnbounded<string>());
        lock (streams) streams.Add(entry);
        close = () => { lock (streams) streams.Remove(entry); };
        return entry.Item2.Reader;
    }

    /// <summary>Sends an Evt* model as a server-sent event to every stream of the gastronomy.</summary>
    public void Raise(string gastroId, string clientId, object evt)
    {
        evt.GetType().GetProperty("ClientId")?.SetValue(evt, clientId);
        var frame = $"event: {evt.GetType().Name}\ndata: {JsonConvert.SerializeObject(evt)}\n\n";
        lock (streams)
            foreach (var s in streams.Where(s => s.gastroId == gastroId))
                s.channel.Writer.TryWrite(frame);
    }
}
