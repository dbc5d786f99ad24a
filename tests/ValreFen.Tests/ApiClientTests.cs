/*
 * Tests the API client and API classes end to end against a loopback HttpListener. Each test
 * serves exactly one request with a fixed status and JSON reply and points a Configuration at that
 * server, carrying api key, gastro id, auth token and client id headers. It then runs one API call
 * and checks both the parsed result and the method, path, headers and body that arrived.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;
using Xunit;

namespace ValreFen.Tests;

/// <summary>
/// Calls through the real ApiClient and API classes against a loopback HTTP listener that
/// answers one request and records what arrived.
/// </summary>
public class ApiClientTests
{
    private sealed record Received(string Method, string PathAndQuery, NameValueCollectionView Headers, string Body);

    /// <summary>
    /// Exposes only a by-name lookup over the received headers, so a header that was not sent reads
    /// as null.
    /// </summary>
    private sealed class NameValueCollectionView(System.Collections.Specialized.NameValueCollection headers)
    {
        public string? this[string name] => headers[name];
    }

    private static async Task<(T Result, Received Request)> CallAgainstServer<T>(int status, string reply, Func<Configuration, Task<T>> call)
    {
        // Binding a TcpListener to port 0 makes the system pick a free port; the probe is stopped
        // at once so the HttpListener below can take that port number.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // Answers one request only: the body is read completely before the reply is written, so
        // the record holds everything the client sent.
        var serve = Task.Run(async () =>
        {
            var ctx = await listener.GetContextAsync();
            using var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8);
            var received = new Received(ctx.Request.HttpMethod, ctx.Request.Url!.PathAndQuery,
                new NameValueCollectionView(ctx.Request.Headers), await reader.ReadToEndAsync());
            var bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            await ctx.Response.OutputStream.WriteAsync(bytes);
            ctx.Response.Close();
            return received;
        });

        var config = new Configuration { BasePath = $"http://127.0.0.1:{port}" };
        // Three headers are registered as API keys and x-client-id as a default header; the first
        // test checks that all four arrive.
        config.AddApiKey("x-api-key", "key-1");
        config.AddApiKey("x-gastro-id", "7");
        config.AddApiKey("x-auth-token", "token-9");
        config.AddDefaultHeader("x-client-id", "client-3");
        try
        {
            // The call's result is awaited before the server's record, so the reply has been
            // written and closed by the time the record is read.
            return (await call(config), await serve);
        }
        catch
        {
            // The server task is still awaited on failure, so the listener is not disposed while
            // it answers; the call's own exception is then rethrown unchanged.
            await serve;
            throw;
        }
    }

    [Fact]
    public async Task DayListIsFetchedWithAuthHeadersAndOnlyTheGivenFilters()
    {
        var (list, req) = await CallAgainstServer(200,
            "[{\"id\":12,\"date\":\"2026-12-14\",\"num_people\":4,\"contact_id\":\"c-5\"}]",
            config => new ReservationsApi(config).GetReservationsAsync("2026-12-14", null, null, null, "everything", null, true));

        Assert.Equal("GET", req.Method);
        // The null arguments are left out of the query string, so only date, type and
        // include_walkins appear.
        Assert.Equal("/reservations?date=2026-12-14&type=everything&include_walkins=true", req.PathAndQuery);
        Assert.Equal("key-1", req.Headers["x-api-key"]);
        Assert.Equal("token-9", req.Headers["x-auth-token"]);
        Assert.Equal("7", req.Headers["x-gastro-id"]);
        Assert.Equal("client-3", req.Headers["x-client-id"]);
        var r = Assert.Single(list);
        Assert.Equal(12, r.Id);
        Assert.Equal(4, r.NumPeople);
        Assert.Equal("c-5", r.ContactId);
    }

    [Fact]
    public async Task SettingsChangeIsPostedAsSnakeCaseJson()
    {
        var (settings, req) = await CallAgainstServer(200,
            "{\"show_company_in_reservation_bar\":true}",
            config => new AdminApi(config).UpdateAdminSettingsAsync(new ReqAdminSettings(showCompanyInReservationBar: true)));

        Assert.Equal("POST", req.Method);
        Assert.Equal("/admin/settings/update", req.PathAndQuery);
        // Fields left null are not sent, so the server keeps their stored values.
        Assert.Equal("{\"show_company_in_reservation_bar\":true}", req.Body);
        Assert.True(settings.ShowCompanyInReservationBar);
    }

    [Fact]
    public async Task ErrorStatusBecomesApiExceptionCarryingTheBody()
    {
        const string body = "{\"error_message\":\"permission_insufficient\"}";
        var ex = await Assert.ThrowsAsync<ApiException>(() => CallAgainstServer(403, body,
            config => new ReservationsApi(config).ReservationAsync(5)));

        Assert.Equal(403, ex.ErrorCode);
        // AppUtils.ApiCall parses ErrorContent as JSON to decide between login, forbidden and retry.
        Assert.Equal(body, ex.ErrorContent?.ToString());
    }
}
