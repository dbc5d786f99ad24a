/*
 * Starts the web host on a free port and checks it serves the login page, then renders that page
 * in headless Chromium, which it drives over the DevTools protocol through a WebSocket.
 * RenderedAppAsync launches the browser, opens a tab, navigates and polls the #app HTML until a
 * condition holds, while its Call helper pairs each request with its reply by id and gathers
 * script errors from the events that arrive in between. A second test builds the MAUI app and asks
 * its service provider for every type the components inject.
 */
using System.Diagnostics;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ValreFen.Tests;

public class StartTests
{
    [Fact]
    public async Task Host_serves_the_login_page_to_a_browser()
    {
        // Port 0 lets the OS pick a free port, and web.Urls then reports the address actually
        // bound.
        var web = await MauiHost.Program.StartAsync(["--urls", "http://127.0.0.1:0"]);
        try
        {
            var url = web.Urls.Single();
            using var http = new HttpClient();
            var page = await http.GetStringAsync(url);
            Assert.Contains("_framework/blazor.web.js", page);

            // The login page is rendered interactively, once the browser has connected; the
            // scripts show a toast and the icon font loads, and nothing failed on the way.
            var (app, toastAndFont, errors) = await RenderedAppAsync(url, html => html.Contains("login-content"),
                "ShowToast('Test', 'Hallo', 'info'); document.fonts.load('24px \"Material Design Icons\"')" +
                ".then(f => f.length > 0 && document.querySelector('.toast') !== null)");
            Assert.Contains("login-content", app);
            Assert.Contains("b-bce6ud13n2", app);
            Assert.True(toastAndFont);
            Assert.Empty(errors);
        }
        finally
        {
            await web.StopAsync();
            await web.DisposeAsync();
        }
    }

    [Fact]
    public void CreateMauiApp_registers_every_service_the_components_inject()
    {
        var mauiApp = MauiProgram.CreateMauiApp();
        using var scope = mauiApp.Services.CreateScope();

        // Collects the property types of every [Inject] property on the assembly's concrete,
        // closed component types, with Distinct so each type is resolved once.
        var injected = typeof(MauiProgram).Assembly.GetTypes()
            .Where(t => typeof(IComponent).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(p => p.IsDefined(typeof(InjectAttribute)))
            .Select(p => p.PropertyType)
            .Distinct();

        foreach (var type in injected)
        {
            // GetService returns null for an unregistered type, and the message names that type.
            Assert.True(scope.ServiceProvider.GetService(type) != null, $"{type} is not registered");
        }
    }

    // Opens the page in headless Chromium (Debian's package), waits until the #app element's HTML
    // satisfies done (or 30 seconds), then evaluates check; gives the HTML, check's result and the
    // page's script errors.
    private static async Task<(string Html, bool Check, List<string> Errors)> RenderedAppAsync(string url, Func<string, bool> done, string check)
    {
        // A fresh profile folder per run keeps runs from sharing browser state.
        var profile = Directory.CreateTempSubdirectory("valrefen-chromium");
        using var chromium = Process.Start(new ProcessStartInfo("chromium",
            $"--headless --no-sandbox --disable-gpu --remote-debugging-port=0 --user-data-dir={profile.FullName} about:blank")
        { RedirectStandardError = true })!;
        try
        {
            string? line, devTools = null;
            // With port 0 Chromium picks its own port and announces it on stderr, so the loop
            // reads lines until that announcement appears.
            while (devTools == null && (line = await chromium.StandardError.ReadLineAsync()) != null)
            {
                if (line.StartsWith("DevTools listening on ")) devTools = line["DevTools listening on ".Length..];
            }
            // Keeps draining stderr so a full pipe cannot stall the browser.
            _ = chromium.StandardError.ReadToEndAsync();

            using var http = new HttpClient();
            // PUT on /json/new opens a new tab; the reply carries that tab's own debugger
            // WebSocket URL.
            var target = await http.PutAsync($"http://127.0.0.1:{new Uri(devTools!).Port}/json/new?about:blank", null);
            var pageSocket = JsonDocument.Parse(await target.Content.ReadAsStringAsync())
                .RootElement.GetProperty("webSocketDebuggerUrl").GetString()!;
            using var socket = new ClientWebSocket();
            await socket.ConnectAsync(new Uri(pageSocket), CancellationToken.None);

            var errors = new List<string>();
            var id = 0;
            async Task<JsonElement> Call(string method, object args)
            {
                // Each request gets the next id; replies with other ids, or none, are events, and
                // only exceptions and console errors among them are kept, so events arriving after
                // the last call are never seen.
                var request = JsonSerializer.Serialize(new { id = ++id, method, @params = args });
                await socket.SendAsync(Encoding.UTF8.GetBytes(request), WebSocketMessageType.Text, true, CancellationToken.None);
                while (true)
                {
                    var reply = JsonDocument.Parse(await ReceiveAsync(socket)).RootElement;
                    if (reply.TryGetProperty("id", out var replyId) && replyId.GetInt32() == id) return reply.GetProperty("result");
                    var e = reply.TryGetProperty("method", out var m) ? m.GetString() : null;
                    if (e == "Runtime.exceptionThrown" || (e == "Runtime.consoleAPICalled" && reply.GetProperty("params").GetProperty("type").GetString() == "error"))
                        errors.Add(reply.GetProperty("params").ToString());
                }
            }
            // awaitPromise makes the result that of a resolved promise, and returnByValue puts the
            // value itself into the JSON.
            Task<JsonElement> Evaluate(string expression) => Call("Runtime.evaluate", new { expression, awaitPromise = true, returnByValue = true });

            // Without Runtime.enable the browser sends no exception or console events, and errors
            // would stay empty.
            await Call("Runtime.enable", new { });
            await Call("Page.navigate", new { url });
            var html = "";
            // At most 60 polls of 500 ms each gives the 30-second limit; if done never holds, the
            // last HTML is returned anyway.
            for (var i = 0; i < 60 && !done(html); i++)
            {
                await Task.Delay(500);
                html = (await Evaluate("document.getElementById('app')?.innerHTML ?? ''")).GetProperty("result").GetProperty("value").GetString() ?? "";
            }
            var checkResult = (await Evaluate(check)).GetProperty("result");
            // Only a JSON true counts; a rejected promise or any other value gives false.
            return (html, checkResult.TryGetProperty("value", out var v) && v.ValueKind == JsonValueKind.True, errors);
        }
        finally
        {
            // Its helper processes write to the profile too; one that is still ending may leave a
            // file behind, and a leftover temporary folder harms no other test.
            chromium.Kill(entireProcessTree: true);
            // Waiting for exit before deleting lets most of the profile's files be released first.
            await chromium.WaitForExitAsync();
            try { profile.Delete(true); } catch (IOException) { }
        }
    }

    private static async Task<string> ReceiveAsync(ClientWebSocket socket)
    {
        // A message larger than 64 KiB arrives in several frames, which are appended until
        // EndOfMessage.
        var buffer = new byte[64 * 1024];
        using var message = new MemoryStream();
        WebSocketReceiveResult result;
        do
        {
            result = await socket.ReceiveAsync(buffer, CancellationToken.None);
            message.Write(buffer, 0, result.Count);
        } while (!result.EndOfMessage);
        return Encoding.UTF8.GetString(message.ToArray());
    }
}
