extern alias basismodul;
using Microsoft.AspNetCore.Builder;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;
using ValreFen.Components.Services;
using Xunit;
using Stub = basismodul::Basismodul;

namespace ValreFen.Tests;

/// <summary>
/// The app's own API classes and event service against the Basismodul stand-in, each test on its
/// own server on loopback (plain HTTP; the client takes any base path).
/// </summary>
public class BasismodulTests
{
    private const string Key = "test-key";
    private static readonly string Day = DateTime.Today.AddDays(3).ToString("yyyy-MM-dd");
    private static readonly string NextDay = DateTime.Today.AddDays(4).ToString("yyyy-MM-dd");

    private sealed class Running(WebApplication app, Stub.Store store) : IAsyncDisposable
    {
        public Stub.Store Store => store;
        public string BasePath => app.Urls.First();
        public ValueTask DisposeAsync() => app.DisposeAsync();

        public Configuration Config(string clientId = "client-1", string apiKey = Key)
        {
            var config = new Configuration { BasePath = BasePath };
            config.AddApiKey("x-api-key", apiKey);
            config.AddApiKey("x-gastro-id", "1");
            config.AddDefaultHeader("x-client-id", clientId);
            return config;
        }
    }

    private static async Task<Running> Start()
    {
        var app = Stub.Server.Create(["--urls", "http://127.0.0.1:0", "--api-key", Key], out var store);
        await app.StartAsync();
        return new Running(app, store);
    }

    private static async Task<int> SaveReservation(Configuration config, int people, bool paymentRequired = false)
    {
        var admin = new AdminApi(config);
        var room = await admin.CreateAdminRoomAsync(new ReqAdminRoom { Name = "Saal", Active = true });
        await admin.CreateAdminTableAsync(new ReqAdminTable { RoomId = room.Room.Id, Name = "T" + people, MaxCapacity = people, Active = true });
        var table = (await new RoomsAndTablesApi(config).GetRoomsAndTablesAsync()).Rooms.SelectMany(r => r.Tables).Last();
        var contact = await new ContactsApi(config).AddContactAsync(new ReqContact { FirstName = "Anna", LastName = "Muster" });
        var change = await new ReservationsApi(config).AddReservationAsync(new ReqReservation
        {
            Date = Day, StartTime = "19:00", NumPeople = people, ContactId = contact.Contact.Id, TableIds = [table.Id], PaymentRequired = paymentRequired,
        });
        Assert.True(change.Success);
        return change.Id!.Value;
    }

    [Fact]
    public async Task ReservationSavedIsListedOnItsDayAndMovesWithItsDate()
    {
        await using var server = await Start();
        var config = server.Config();
        var id = await SaveReservation(config, 4);
        var api = new ReservationsApi(config);

        var listed = Assert.Single(await api.GetReservationsAsync(Day, null));
        Assert.Equal(id, listed.Id);
        Assert.Equal("Muster", listed.Contact.LastName);
        Assert.Equal("reservation", listed.Type);
        Assert.Single(listed.Tables);

        var moved = await api.UpdateReservationAsync(new ReqReservation
        {
            Date = NextDay, StartTime = "20:00", NumPeople = 4, ContactId = listed.ContactId, TableIds = listed.Tables.Select(t => t.Id).ToList(),
        }, id, null);
        Assert.True(moved.Success);
        Assert.Empty(await api.GetReservationsAsync(Day, null));
        Assert.Equal("20:00", Assert.Single(await api.GetReservationsAsync(NextDay, null)).StartTime);
    }

    [Fact]
    public async Task NoteSavedIsListedAndGoneAfterDelete()
    {
        await using var server = await Start();
        var api = new NotesApi(server.Config());

        Assert.True((await api.UpdateNoteAsync(new ReqNote { Text = "Weihnachtsfeier", Splash = true }, Day)).Success);
        Assert.Equal("Weihnachtsfeier", Assert.Single(await api.GetNotesAsync("future")).Text);

        Assert.True((await api.DeleteNoteAsync(Day)).Success);
        Assert.Empty(await api.GetNotesAsync("future"));
        Assert.Equal(404, (await Assert.ThrowsAsync<ApiException>(() => api.GetNoteAsync(Day))).ErrorCode);
    }

    [Fact]
    public async Task AdminSettingSavedIsReadBack()
    {
        await using var server = await Start();
        var api = new AdminApi(server.Config());

        await api.UpdateAdminSettingsAsync(new ReqAdminSettings { DefaultDuration = 90, EnableReminder = true });

        var settings = await api.GetAdminSettingsAsync();
        Assert.Equal(90, settings.DefaultDuration);
        Assert.True(settings.EnableReminder);
        Assert.Equal("EUR", settings.PaymentCurrency);
    }

    [Fact]
    public async Task ChangeReachesListeningSseEventServiceWithTheWritersClientId()
    {
        await using var server = await Start();
        var connected = new TaskCompletionSource();
        var received = new TaskCompletionSource<EvtNote>();
        using var events = new SseEventService();
        events.OnConnected += (_, _) => connected.TrySetResult();
        events.OnEvtNote += (_, e) => received.TrySetResult(e);

        var previous = Configuration.Default;
        Configuration.Default = server.Config("listener");
        try { events.StartConnection(); }
        finally { Configuration.Default = previous; }
        await connected.Task.WaitAsync(TimeSpan.FromSeconds(10));

        await new NotesApi(server.Config("writer")).UpdateNoteAsync(new ReqNote { Text = "Ruhetag" }, Day);

        var evt = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(Day, evt.Date);
        Assert.Equal("writer", evt.ClientId);
    }

    [Fact]
    public async Task WrongApiKeyIsRefused()
    {
        await using var server = await Start();

        var e = await Assert.ThrowsAsync<ApiException>(() => new VersionApi(server.Config(apiKey: "wrong")).GetVersionAsync());

        Assert.Equal(401, e.ErrorCode);
    }

    [Fact]
    public async Task ChangesNeedAnEmployeeLoginOnceEmployeesExist()
    {
        await using var server = await Start();
        server.Store.AddEmployee("4711", "Max", "Koch");
        var config = server.Config();
        var notes = new NotesApi(config);

        var refused = await Assert.ThrowsAsync<ApiException>(() => notes.UpdateNoteAsync(new ReqNote { Text = "x" }, Day));
        Assert.Equal(401, refused.ErrorCode);
        Assert.Contains("\"request_login\":true", refused.ErrorContent?.ToString());

        var wrong = await new LoginApi(config).LoginAsync(new ReqLogin { Login = "0000" });
        Assert.False(wrong.Success);
        Assert.True(wrong.RequestLogin);

        var login = await new LoginApi(config).LoginAsync(new ReqLogin { Login = "4711" });
        Assert.True(login.Success);
        config.AddApiKey("x-auth-token", login.Token);
        Assert.True((await notes.UpdateNoteAsync(new ReqNote { Text = "x" }, Day)).Success);
    }

    [Fact]
    public async Task CaptureIsRefusedUntilTheProviderReportsThePaymentPaid()
    {
        await using var server = await Start();
        var config = server.Config();
        await new AdminApi(config).UpdateAdminSettingsAsync(new ReqAdminSettings { PaymentAmount = 1000 });
        var id = await SaveReservation(config, 2, paymentRequired: true);
        var api = new PaymentApi(config);

        Assert.False((await api.CapturePaymentAsync(id)).Success);
        Assert.Equal("requested", (await api.GetReservationPaymentAsync(id, false, true)).PaymentStatus);

        server.Store.MarkPaid(id);
        var capture = await api.CapturePaymentAsync(id);

        Assert.True(capture.Success);
        Assert.Equal(20, capture.CapturedAmount);
        Assert.Equal("captured", (await api.GetReservationPaymentAsync(id, false, true)).PaymentStatus);
    }

    [Fact]
    public async Task GuestStatisticsCountOnlyReservationsNotCanceled()
    {
        await using var server = await Start();
        var config = server.Config();
        await SaveReservation(config, 4);
        var second = await SaveReservation(config, 2);

        await new ReservationsApi(config).CancelReservationAsync(second, "Krank", null, false, false);

        var day = Assert.Single((await new StatisticsApi(config).GuestdataAsync(Day, Day)).Items);
        Assert.Equal(4, day.PeopleTotal);
        Assert.Equal(4, day.PeopleLocal);
    }
}
