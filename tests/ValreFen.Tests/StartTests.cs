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
        var web = await MauiHost.Program.StartAsync(["--urls", "http://127.0.0.1:0"]);
        try
        {
            var url = web.Urls.Single();
            using var http = new HttpClient();
            var page = await http.GetStringAsync(url);
            Assert.Contains("_framework/blazor.web.js", page);

            // The login page is rendered interactively, once the browser has connected.
            var app = await RenderedAppAsync(url, html => html.Contains("login-content"));
            Assert.Contains("login-content", app);
            Assert.Contains("b-bce6ud13n2", app);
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

        var injected = typeof(MauiProgram).Assembly.GetTypes()
            .Where(t => typeof(IComponent).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(p => p.IsDefined(typeof(InjectAttribute)))
            .Select(p => p.PropertyType)
            .Distinct();

        foreach (var type in injected)
        {
            Assert.True(scope.ServiceProvider.GetService(type) != null, $"{type} is not registered");
        }
    }

    // Opens the page in headless Chromium (Debian's package) and returns the #app element's HTML
    // once it satisfies done, or after 30 seconds.
    private static async Task<string> RenderedAppAsync(string url, Func<string, bool> done)
    {
        var profile = Directory.CreateTempSubdirectory("valrefen-chromium");
        using var chromium = Process.Start(new ProcessStartInfo("chromium",
            $"--headless --no-sandbox --disable-gpu --remote-debugging-port=0 --user-data-dir={profile.FullName} about:blank")
        { RedirectStandardError = true })!;
        try
        {
            string? line, devTools = null;
            while (devTools == null && (line = await chromium.StandardError.ReadLineAsync()) != null)
            {
                if (line.StartsWith("DevTools listening on ")) devTools = line["DevTools listening on ".Length..];
            }
            _ = chromium.StandardError.ReadToEndAsync();

            using var http = new HttpClient();
            var target = await http.PutAsync($"http://127.0.0.1:{new Uri(devTools!).Port}/json/new?{url}", null);
            var pageSocket = JsonDocument.Parse(await target.Content.ReadAsStringAsync())
                .RootElement.GetProperty("webSocketDebuggerUrl").GetString()!;
            using var socket = new ClientWebSocket();
            await socket.ConnectAsync(new Uri(pageSocket), CancellationToken.None);

            var html = "";
            for (var id = 1; id <= 60 && !done(html); id++)
            {
                await Task.Delay(500);
                var request = JsonSerializer.Serialize(new { id, method = "Runtime.evaluate", @params = new { expression = "document.getElementById('app')?.innerHTML ?? ''" } });
                await socket.SendAsync(Encoding.UTF8.GetBytes(request), WebSocketMessageType.Text, true, CancellationToken.None);
                using var reply = JsonDocument.Parse(await ReceiveAsync(socket));
                html = reply.RootElement.GetProperty("result").GetProperty("result").GetProperty("value").GetString() ?? "";
            }
            return html;
        }
        finally
        {
            chromium.Kill();
            await chromium.WaitForExitAsync();
            profile.Delete(true);
        }
    }

    private static async Task<string> ReceiveAsync(ClientWebSocket socket)
    {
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
