/*
 * Drives the login page, the employee login dialog and pages inside MainLayout against replacement
 * servers. Tests that need the login page's HTTPS link start extra servers through
 * StartHttpsServer; the others use the HTTP server and Store from AppTestContext. StoredItems
 * makes localStorage.getItem return what earlier calls wrote, so stored flags survive from one
 * render to the next. App.Current is shared by all tests, so DisposeAsyncCore clears the signed-in
 * employee afterwards.
 */
extern alias basismodul;
using Bunit;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;
using ValreFen.Components.Controls;
using ValreFen.Components.Layout;
using ValreFen.Components.Modals;
using ValreFen.Components.Pages;
using ValreFen.Components.Services;
using Xunit;
using Stub = basismodul::Basismodul;

namespace ValreFen.Tests;

/// <summary>
/// The login page's jobs and those across pages. The login page reaches a server at
/// https://{relay_user}.{relay_host}, so those tests start a second replacement on HTTPS
/// (basismodul.dev.localhost and the development certificate, as in the README's start steps).
/// </summary>
public class LoginJobTests : AppTestContext
{
    /// <summary>
    /// These are the extra HTTPS servers of the current test; each one is disposed after the
    /// rendered components.
    /// </summary>
    private readonly List<WebApplication> httpsServers = [];

    public override async Task InitializeAsync()
    {
        // Without the handler, loose mode would answer every getItem with null, and the app would
        // never see anything it had stored.
        await base.InitializeAsync();
        // The browser's localStorage: getItem answers what setItem/removeItem last wrote.
        JSInterop.AddInvocationHandler(new StoredItems(JSInterop));
    }

    protected override async ValueTask DisposeAsyncCore()
    {
        // The base disposes the rendered components before the servers below are stopped.
        await base.DisposeAsyncCore();
        foreach (var server in httpsServers) await server.DisposeAsync();
        // The app is one for all tests: no employee stays signed in.
        App.Current!.CurrentUserId = null;
        App.Current.MustLogin = null;
    }

    /// <summary>Starts a replacement on HTTPS; gives its data and relay_host.</summary>
    private async Task<(Stub.Store Store, string Host)> StartHttpsServer(params string[] args)
    {
        // Port 0 lets the system pick a free port. The key is the one Added stores, so the stored
        // connection can authenticate.
        var server = Stub.Server.Create(["--urls", "https://127.0.0.1:0", "--api-key", "https-key", "--gateway-delay", "0", .. args], out var store);
        await server.StartAsync();
        httpsServers.Add(server);
        // The port is read back from the bound URL; because the login page puts relay_user in
        // front, the link reaches basismodul.dev.localhost on that port.
        return (store, "dev.localhost:" + new Uri(server.Urls.First()).Port);
    }

    private GastronomyStorage Stored => Services.GetRequiredService<GastronomyStorage>();

    /// <summary>
    /// These are the arguments of each ShowToast call; the tests read index 1 as the message that
    /// was shown.
    /// </summary>
    private IEnumerable<object?[]> Toasts => JSInterop.Invocations.Where(i => i.Identifier == "ShowToast").Select(i => i.Arguments.ToArray());

    // What "add restaurant" stores for the replacement's link (see the first test).
    private Task Added(string host) => Stored.Add(host, "basismodul", "https-key");

    /// <summary>
    /// An unparsable text and a cancelled scan store nothing, while a full link is stored with its
    /// key, and the gastronomy it points to is then listed.
    /// </summary>
    [Fact]
    public async Task Add_connection_refuses_unparsable_text_and_stores_a_pasted_link()
    {
        var (store, host) = await StartHttpsServer();
        var login = Render<Login>();
        // Opens the add-connection dialog from the login page.
        login.WaitForAssertion(() => login.Find(".login-content .btn-primary").Click());
        // Several primary buttons may sit in the footer; only the one labelled with the localized
        // Add is meant.
        void Add() => login.FindAll(".modal-footer-right .btn-primary").Single(b => b.TextContent == L["Add"]).Click();

        login.WaitForAssertion(() => login.Find(".modal input").Change("kein link"));
        login.WaitForAssertion(Add);
        login.WaitForAssertion(() => Assert.Contains(Toasts, t => (string?)t[1] == L["Restaurants_InvalidConnectionData"]));

        // The scanner gets no camera here (its permission check is not implemented on this
        // platform): it gives null, the dialog stays open and nothing is added.
        var toasts = Toasts.Count();
        login.WaitForAssertion(() => login.Find(".modal .btn-secondary").Click());
        Assert.Equal(toasts, Toasts.Count());
        Assert.Empty(await Stored.GetAll());

        // The link carries relay_host, relay_user and api_key, which together let the login page
        // reach the HTTPS server.
        login.WaitForAssertion(() => login.Find(".modal input").Change($"selretor://basismodul?relay_host={host}&relay_user=basismodul&api_key=https-key"));
        login.WaitForAssertion(Add);
        // The name only shows once the page has reached the HTTPS server with the pasted key.
        login.WaitForAssertion(() => Assert.Contains(store.Gastros.Values.Single().Info.Name, login.Markup), TimeSpan.FromSeconds(10));
        Assert.Equal("https-key", Assert.Single(await Stored.GetAll()).api_key);
    }

    /// <summary>
    /// One stored entry is expected to fail to load and one loads. A reload keeps the failure, and
    /// a delete removes only the chosen entry.
    /// </summary>
    [Fact]
    public async Task Restaurants_are_listed_reloaded_and_deleted()
    {
        var (store, host) = await StartHttpsServer();
        await Stored.Add("dev.localhost:1", "nirgends", "gone-key");
        await Added(host);
        var dialog = RenderDialog();
        var login = Render<Login>();
        login.WaitForAssertion(() =>
        {
            Assert.Contains(store.Gastros.Values.Single().Info.Name, login.Markup);
            Assert.Contains(L["Login_LoadError"], login.Markup);
        }, TimeSpan.FromSeconds(10));

        // Only the unreachable one offers a reload; it stays unreachable.
        login.WaitForAssertion(() => login.Find(".restaurant-meta .btn-secondary").Click());
        login.WaitForAssertion(() => Assert.Contains(Toasts, t => (string?)t[1] == L["Login_ReloadingRestaurant"]));
        Assert.Contains(L["Login_LoadError"], login.Markup);

        login.WaitForAssertion(() => login.Find(".header-bar .header-button").Click());
        // The first delete button belongs to the entry stored first, the unreachable one, as the
        // last two assertions show.
        login.WaitForAssertion(() => login.Find(".restaurant-meta .btn-danger").Click());
        dialog.WaitForAssertion(() => dialog.Find(".btn-danger").Click());
        login.WaitForAssertion(() => Assert.DoesNotContain("nirgends", login.Markup));
        Assert.Equal("https-key", Assert.Single(await Stored.GetAll()).api_key);
    }

    /// <summary>
    /// Starring marks the gastronomy as the default without leaving the page; a fresh render of the
    /// login page then signs in to it and goes to /reservations.
    /// </summary>
    [Fact]
    public async Task Starred_gastronomy_signs_in_by_itself_on_the_next_start()
    {
        var (store, host) = await StartHttpsServer();
        await Added(host);
        var gastro = store.Gastros.Values.Single().Info;
        var login = Render<Login>();
        login.WaitForAssertion(() => login.Find(".star-icon").Click());
        login.WaitForAssertion(() => Assert.Contains("active", login.Find(".star-icon").ClassName));
        Assert.EndsWith("/", Navigation.Uri);

        // A second login page is rendered, as the next start would render it.
        Render<Login>();   // the page loads again
        WaitForUri("/reservations");
        Assert.Equal(gastro.Id, App.Current!.SelectedGastronomy.Id);
    }

    /// <summary>
    /// The server, started with one employee, asks for a login on changes. A wrong code is refused,
    /// 1234 lets the waiting save finish, and after a logout the next change waits for a login
    /// again.
    /// </summary>
    [Fact]
    public async Task Sign_in_to_a_gastronomy_and_the_employee_login_its_server_asks_for()
    {
        var (store, host) = await StartHttpsServer("--employee", "1234:Max:Koch");
        await Added(host);
        RenderDialog();
        // Registered with AppUtils so that ApiCall has a login dialog to show when the server asks
        // for a login.
        var loginDialog = Render<TxLoginDialog>();
        AppUtils.TxLoginDialogInternal = loginDialog.Instance;
        var login = Render<Login>();
        login.WaitForAssertion(() => login.Find(".gastro-item").Click());
        WaitForUri("/reservations");
        // Signing in set the static Configuration.Default to the HTTPS server's key, and the
        // generated APIs below use that configuration.
        Assert.Equal("https-key", Configuration.Default.GetApiKeyWithPrefix("x-api-key"));

        // A change without an employee login: the server answers request_login, the app asks.
        var save = Renderer.Dispatcher.InvokeAsync(() => AppUtils.ApiCall(() => new NotesApi().UpdateNoteAsync(new ReqNote("Von Max"), DateTime.Today.ToString("yyyy-MM-dd"))));
        loginDialog.WaitForAssertion(() => Assert.Equal("Bitte melden Sie sich an.", loginDialog.Find(".text-danger").TextContent), TimeSpan.FromSeconds(10));
        loginDialog.WaitForAssertion(() => loginDialog.Find("input[type=password]").Input("9999"));
        loginDialog.WaitForAssertion(() => SignInButton(loginDialog).Click());
        loginDialog.WaitForAssertion(() => Assert.Equal("Anmeldung ungültig.", loginDialog.Find(".text-danger").TextContent), TimeSpan.FromSeconds(10));

        loginDialog.WaitForAssertion(() => loginDialog.Find("input[type=password]").Input("1234"));
        loginDialog.WaitForAssertion(() => SignInButton(loginDialog).Click());
        await save.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal("Von Max", store.Gastros.Values.Single().Notes.Values.Single().Text);
        Assert.NotNull(App.Current!.CurrentUserId);

        // Logout in the login dialog: the next change asks for a login again.
        var logout = Renderer.Dispatcher.InvokeAsync(() => AppUtils.DoLoginWithResult());
        loginDialog.WaitForAssertion(() => loginDialog.FindAll("button").Single(b => b.TextContent == L["Logout"]).Click());
        // DoLoginWithResult returns once the dialog is answered, here through the Logout button.
        Assert.Equal(AppUtils.LoginResult.Logout, await logout.WaitAsync(TimeSpan.FromSeconds(10)));
        _ = Renderer.Dispatcher.InvokeAsync(() => AppUtils.ApiCall(() => new NotesApi().UpdateNoteAsync(new ReqNote("Ohne Max"), DateTime.Today.ToString("yyyy-MM-dd"))));
        loginDialog.WaitForAssertion(() => Assert.Equal("Bitte melden Sie sich an.", loginDialog.Find(".text-danger").TextContent), TimeSpan.FromSeconds(10));
        // The note still has the first text, so the second change was not saved without a login.
        Assert.Equal("Von Max", store.Gastros.Values.Single().Notes.Values.Single().Text);
    }

    private AngleSharp.Dom.IElement SignInButton(IRenderedComponent<TxLoginDialog> dialog) =>
        dialog.FindAll("button").Single(b => b.TextContent == L["Login"]);

    // ---- across pages: the layout with a page in it, as the router renders it ----

    private IRenderedComponent<MainLayout> Page<T>() where T : IComponent =>
        Render<MainLayout>(p => p.Add(x => x.Body, b => { b.OpenComponent<T>(0); b.CloseComponent(); }));

    /// <summary>
    /// A high version number is stored as the last one seen, so the what's-new dialog does not open
    /// on the page; StoredItems answers later reads of this key from this call.
    /// </summary>
    private void SeenWhatsNew() => _ = JSInterop.JSRuntime.InvokeVoidAsync("localStorage.setItem", "lastSeenAppVersion", "99.0.0.0");

    /// <summary>
    /// Without SeenWhatsNew the changelog opens on its own. OK closes it and stores the seen
    /// version, and the help article opens it again.
    /// </summary>
    [Fact]
    public void Whats_new_opens_after_sign_in_and_closes_and_opens_from_its_menu()
    {
        var page = Page<Support>();
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll(".changelog-entry")));
        page.WaitForAssertion(() => page.FindAll("button").Single(b => b.TextContent == L["OK"]).Click());
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".changelog-entry")));
        Assert.Contains(JSInterop.Invocations, i => i.Identifier == "localStorage.setItem" && Equals(i.Arguments[0], "lastSeenAppVersion"));

        page.WaitForAssertion(() => page.FindAll(".article-item").Single(a => a.TextContent.Contains("Was ist neu?")).Click());
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll(".changelog-entry")));
    }

    /// <summary>
    /// The send button stays disabled until a message is typed; the sent feedback lands in the HTTP
    /// server's outbox with its text HTML-escaped.
    /// </summary>
    [Fact]
    public void Feedback_needs_a_message_and_goes_to_the_servers_outbox()
    {
        SeenWhatsNew();
        var page = Page<Support>();
        page.WaitForAssertion(() => page.FindAll(".article-item").Single(a => a.TextContent.Contains("Fehler melden")).Click());
        var send = page.WaitForElement(".feedback-form").Closest(".modal")!.QuerySelector(".tx-save-button")!;
        Assert.True(send.HasAttribute("disabled"));

        page.WaitForAssertion(() => page.Find(".feedback-form textarea").Change("Die Liste springt beim Drucken nach oben. Tisch 3 & 4 <leer>"));
        page.WaitForAssertion(() => page.Find(".tx-save-button").Click());
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".feedback-form")), TimeSpan.FromSeconds(10));
        var mail = Assert.Single(Store.Gastros.Values.Single().Emails);
        // The base server keeps messages queued, so the mail has no sent time.
        Assert.Null(mail.SentTime);
        Assert.StartsWith("[Bug]", mail.Subject);
        Assert.Contains("Die Liste springt beim Drucken nach oben.", mail.MessageText);
        Assert.Contains("Tisch 3 &amp; 4 &lt;leer&gt;", mail.MessageText);
    }

    /// <summary>
    /// The help's tour link navigates to the reservations page with the tour in the query, and a
    /// freshly rendered page starts the tour at step one.
    /// </summary>
    [Fact]
    public async Task Guided_tour_starts_from_help_and_steps_through()
    {
        SeenWhatsNew();
        var help = Page<Support>();
        help.WaitForAssertion(() => help.FindAll(".article-item").Single(a => a.TextContent.Contains("Reservierung anlegen")).Click());
        help.WaitForAssertion(() => help.FindAll(".footer-links button").Single(b => b.TextContent.Contains("Tour: Filter")).Click());
        WaitForUri("/reservations?tour=filter");
        // Removes the help page, so that the reservations page is then rendered on its own, as the
        // router would swap them.
        await DisposeComponentsAsync();

        var page = Page<Reservations>();
        page.WaitForAssertion(() => Assert.Contains("1 / 4", page.Find(".tour-step-counter").TextContent), TimeSpan.FromSeconds(10));
        // The wait runs inside each pass, so the closure reads step while it still holds that
        // pass's value.
        for (var step = 2; step <= 4; step++)
        {
            page.WaitForAssertion(() => page.Find(".tour-tooltip-footer .btn-primary").Click());
            page.WaitForAssertion(() => Assert.Contains($"{step} / 4", page.Find(".tour-step-counter").TextContent));
        }
        page.WaitForAssertion(() => page.Find(".tour-finish-buttons .btn-primary").Click());
        page.WaitForAssertion(() => Assert.Empty(page.FindAll(".tour-container")));
    }

    /// <summary>
    /// A note written under another client id reaches the open page through the event stream,
    /// without a reload.
    /// </summary>
    [Fact]
    public async Task Live_update_a_note_made_on_another_device_shows_without_reload()
    {
        SeenWhatsNew();
        Configuration.Default.AddDefaultHeader("x-client-id", App.Current!.ClientId.ToString());
        var page = Page<Reservations>();
        // The page listens once it has loaded the day and its footer.
        page.WaitForAssertion(() => Assert.Contains(Store.Gastros.Values.Single().Info.Name, page.Find(".main-footer").TextContent), TimeSpan.FromSeconds(10));
        AppUtils.StartSse();
        // The stream must report connected before the other device writes, or the event could be
        // missed.
        page.WaitForAssertion(() => Assert.True(AppUtils.IsSseConnected), TimeSpan.FromSeconds(10));

        // This configuration has the same server and keys but a new client id.
        var other = new Configuration { BasePath = Configuration.Default.BasePath };
        foreach (var key in Configuration.Default.ApiKey) other.AddApiKey(key.Key, key.Value);
        other.AddDefaultHeader("x-client-id", Guid.NewGuid().ToString());
        await new NotesApi(other).UpdateNoteAsync(new ReqNote("Geburtstag Tisch 4"), DateTime.Today.ToString("yyyy-MM-dd"));

        page.WaitForAssertion(() => Assert.Contains("Geburtstag Tisch 4", page.Markup), TimeSpan.FromSeconds(10));
        AppUtils.StopSse();
    }

    /// <summary>
    /// With a default gastronomy stored, logging out returns to the login page, which lists the
    /// restaurants without signing in again.
    /// </summary>
    [Fact]
    public async Task Logout_returns_to_the_restaurants_without_auto_login()
    {
        var (store, host) = await StartHttpsServer();
        await Added(host);
        // Stores a default gastronomy, written as the API key and the gastronomy id joined by a
        // colon.
        await JSInterop.JSRuntime.InvokeVoidAsync("localStorage.setItem", "tx.default-gastro", "https-key:" + store.Gastros.Values.Single().Info.Id);
        SeenWhatsNew();
        var page = Page<Support>();
        page.WaitForAssertion(() => page.FindAll(".nav-link").Single(a => a.TextContent.Trim() == L["NavMenu_Logout"]).Click());
        WaitForUri("/");

        var login = Render<Login>();
        login.WaitForElement(".gastro-item");
        // A sign-in would have shown the connecting overlay and left for /reservations.
        Assert.Empty(login.FindAll(".modal-overlay.active"));
        Assert.EndsWith("/", Navigation.Uri);
        // The test expects the page to remove the tx.skip-auto-login entry from storage.
        Assert.Contains(JSInterop.Invocations, i => i.Identifier == "localStorage.removeItem" && Equals(i.Arguments[0], "tx.skip-auto-login"));
    }

    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// Navigation comes from async work outside a render wait, so the URI is polled every 50 ms for
    /// up to ten seconds; the final assert reports the URI when time runs out.
    /// </summary>
    private void WaitForUri(string path)
    {
        var until = DateTime.Now.AddSeconds(10);
        while (!Navigation.Uri.EndsWith(path) && DateTime.Now < until) Thread.Sleep(50);
        Assert.EndsWith(path, Navigation.Uri);
    }
}

/// <summary>localStorage.getItem, answered from the setItem/removeItem calls made so far.</summary>
internal sealed class StoredItems(BunitJSInterop js) : JSRuntimeInvocationHandlerBase<string?>(i => i.Identifier == "localStorage.getItem", false)
{
    /// <summary>
    /// Answers with the value of the last setItem for the key, or with null when the last call for
    /// that key was removeItem or there was none.
    /// </summary>
    protected override Task<string?> HandleAsync(JSRuntimeInvocation invocation)
    {
        var key = invocation.Arguments[0];
        var last = js.Invocations.LastOrDefault(i => i.Identifier is "localStorage.setItem" or "localStorage.removeItem" && Equals(i.Arguments[0], key));
        return Task.FromResult(last.Identifier == "localStorage.setItem" ? (string?)last.Arguments[1] : null);
    }
}
