using System.Net;
using System.Net.Sockets;
using System.Text;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using ObveVik.Model;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Services;
using Xunit;

namespace ValreFen.Tests;

/// <summary>
/// The reservation editor (EditReservationModal) against a loopback server that answers what the
/// editor loads and records what it saves.
/// </summary>
public class ReservationEditorTests : BunitContext
{
    private sealed class FakeServer : IDisposable
    {
        private readonly HttpListener http = new();
        public readonly List<(string Method, string Path, string Body)> Requests = new();
        public string Url { get; }

        public FakeServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}";
            http.Prefixes.Add(Url + "/");
            http.Start();
            _ = Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (http.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await http.GetContextAsync(); } catch { return; }
                var path = ctx.Request.Url!.AbsolutePath;
                var body = await new StreamReader(ctx.Request.InputStream).ReadToEndAsync();
                lock (Requests) Requests.Add((ctx.Request.HttpMethod, path, body));
                var json = path switch
                {
                    "/config/time_defaults" => """{"show_from":"09:00","show_to":"23:00","standard_duration":"02:00"}""",
                    "/config/flags" or "/config/salutations" or "/config/mandatory_fields" or "/hotel_units" => "[]",
                    "/rooms_and_tables" => """{"rooms":[]}""",
                    "/contacts/new" => """{"success":true,"contact":{"id":"c1","last_name":"Muster","first_name":"Max"}}""",
                    "/reservations/create" => """{"success":true,"reservation":{"id":42}}""",
                    _ => "{}",
                };
                var bytes = Encoding.UTF8.GetBytes(json);
                ctx.Response.ContentType = "application/json";
                await ctx.Response.OutputStream.WriteAsync(bytes);
                ctx.Response.Close();
            }
        }

        public List<(string Method, string Path, string Body)> Posts(string path)
        {
            lock (Requests) return Requests.Where(r => r.Method == "POST" && r.Path == path).ToList();
        }

        public void Dispose() => http.Close();
    }

    private sealed class NoFiles : IAppPackageFileProvider
    {
        public Task<Stream> OpenFileAsync(string path) => Task.FromResult<Stream>(new MemoryStream());
    }

    [Fact]
    public async Task Editor_refuses_a_missing_last_name_and_saves_what_was_typed()
    {
        using var server = new FakeServer();
        ObveVik.Client.Configuration.Default = new ObveVik.Client.Configuration { BasePath = server.Url };

        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddBlazoredLocalStorage();
        // Registered as the app registers them (MauiProgram).
        Services.AddSingleton<IAppPackageFileProvider, NoFiles>();
        Services.AddSingleton<SseEventService>();
        Services.AddScoped<LocalizationService>();
        Services.AddScoped<ILocalizationService>(sp => sp.GetRequiredService<LocalizationService>());
        Services.AddScoped<AppUtils>();
        Services.AddScoped<ReservationService>();
        Services.AddScoped<HelpService>();
        Services.AddScoped<ModalStackService>();
        var L = Services.GetRequiredService<LocalizationService>();
        await L.InitializeAsync();

        var editor = Render<EditReservationModal>();
        Task<ResReservation?> shown = null!;
        await editor.InvokeAsync(() => { shown = editor.Instance.Show(null); });
        editor.WaitForElement("#reservation-form", TimeSpan.FromSeconds(10));

        // Errors of later calls and the missing-fields message go to the app's dialog.
        var dialog = Render<TxDialog>();
        Services.GetRequiredService<AppUtils>().TxDialogInternal = dialog.Instance;

        // A new reservation starts as a walk-in; "New" opens the contact form.
        editor.Find($"button[title='{L["Res_CreateNewContact"]}']").Click();
        void Type<T>(string label, string text) =>
            editor.Find("#" + editor.FindComponents<TxInput<T>>().First(c => c.Instance.Label == label).Instance.Id).Change(text);
        Type<int?>(L["Guests"], "4");
        Type<string>(L["FirstName"], "Max");

        // Without a last name the save stops at the message listing the missing field.
        var refused = editor.Find("#reservation-form").SubmitAsync();
        dialog.WaitForAssertion(() => Assert.Contains(L["LastName"], dialog.Markup));
        Assert.Empty(server.Posts("/contacts/new"));
        Assert.Empty(server.Posts("/reservations/create"));
        dialog.Find("button.c4").Click();
        await refused;

        Type<string>(L["LastName"], "Muster");
        await editor.Find("#reservation-form").SubmitAsync();

        var saved = await shown.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(42, saved!.Id);
        Assert.Contains("\"last_name\":\"Muster\"", Assert.Single(server.Posts("/contacts/new")).Body);
        var body = Assert.Single(server.Posts("/reservations/create")).Body;
        Assert.Contains("\"num_people\":4", body);
        Assert.Contains("\"contact_id\":\"c1\"", body);
    }
}
