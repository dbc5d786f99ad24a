extern alias basismodul;
using System.Net.Http.Json;
using System.Text.Json;
using Bunit;
using Bunit.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using ObveVik.Model;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Pages;
using Xunit;
using Admin = basismodul::ObveVik.Model;

namespace ValreFen.Tests;

/// <summary>
/// The reservations page's list view against the server replacement: the day list, search, filter,
/// note of the day, confirm (reminder), cancel, status actions, messages, online locks, the online
/// dialog (confirm, rejection, cancellations seen) and the printed list.
/// A room with T1 and T2 is entered first; today Muster waits without a table (e-mail and mobile),
/// Beispiel sits at T1 (mobile only), a walk-in at T2; Morgen comes tomorrow.
/// </summary>
public class ReservationListJobTests : AppTestContext
{
    private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
    /// <summary>
    /// Ids of the reservations saved in InitializeAsync.
    /// </summary>
    private int muster, beispiel, walkin;

    private basismodul::Basismodul.Gastro G => Store.Gastros.Values.First();
    private Admin.ResReservation Stored(int id) => G.Reservations.Single(r => r.Id == id);

    /// <summary>
    /// The store is filled directly. The reservations are saved through ReservationService, as the
    /// app saves them.
    /// </summary>
    public override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // Ids from NextId stay unique across rooms, tables and reservations.
        G.Rooms.Add(new Admin.ResAdminRoom { Id = G.NextId(), Name = "Saal", Tables = new()
        {
            new Admin.ResAdminTable { Id = G.NextId(), Name = "T1", MaxCapacity = 4 },
            new Admin.ResAdminTable { Id = G.NextId(), Name = "T2", MaxCapacity = 4 },
        } });
        G.Contacts.Add(new Admin.ResContact { Id = "c1", LastName = "Muster", FirstName = "Max", Email = "max@example.com", MobileAreaCode = "+43", MobileNationalNumber = "6640000000" });
        G.Contacts.Add(new Admin.ResContact { Id = "c2", LastName = "Beispiel", MobileAreaCode = "+43", MobileNationalNumber = "6641234567" });
        G.Contacts.Add(new Admin.ResContact { Id = "c3", LastName = "Morgen" });
        // Two columns in Order 1 and 2. The print test expects their headers side by side in this
        // order.
        G.PrintProfiles.Add(new Admin.ResAdminListPrintProfile { Id = 1, ProfileName = "Abend", Columns = new()
        {
            new Admin.ResAdminListPrintEntry { PrintColumnId = 1, Order = 1 },
            new Admin.ResAdminListPrintEntry { PrintColumnId = 5, Order = 2 },
        } });
        // Client tables built from the stored ones, with string ids.
        var tables = G.Rooms[0].Tables.Select(t => new ResTable { Id = t.Id.ToString(), Name = t.Name }).ToList();
        var service = Services.GetRequiredService<ReservationService>();
        // A reservation without a table is saved as waiting_list.
        async Task<int> Save(string? contact, ResTable? table, string start, string date) => (await service.SaveReservationAsync(new ResReservation
        {
            Date = date, StartTime = start, EndTime = "23:59", NumPeople = 2, ContactId = contact,
            Type = table == null ? "waiting_list" : "reservation", Tables = table == null ? new() : new() { table },
        }))!.Id!.Value;
        // Muster at 19:00 is the row the print test expects.
        muster = await Save("c1", null, "19:00", Today);
        beispiel = await Save("c2", tables[0], "00:00", Today);
        walkin = await Save(null, tables[1], "12:00", Today);
        // Tomorrow's reservation is for the day change and for search-all.
        await Save("c3", null, "19:00", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
    }

    /// <summary>The page with the outlets of the layout it fills (header, modals).</summary>
    private IRenderedComponent<ContainerFragment> RenderPage()
    {
        RenderDialog();
        var page = Render(b =>
        {
            // Each outlet takes sequence numbers 2i and 2i+1, so the four outlets use 0 to 7 and
            // the page at 10 stays clear of them.
            foreach (var (name, i) in new[] { "top-bar-left", "top-bar-right", "modal-root", "main-footer" }.Select((n, i) => (n, i)))
            {
                b.OpenComponent<SectionOutlet>(2 * i);
                b.AddComponentParameter(2 * i + 1, "SectionName", name);
                b.CloseComponent();
            }
            b.OpenComponent<Reservations>(10);
            b.CloseComponent();
        });
        // Muster's row shows that the day list has loaded.
        page.WaitForElement($"#res-row-{muster}");
        return page;
    }

    private static AngleSharp.Dom.IElement Button(IRenderedComponent<ContainerFragment> page, string text) =>
        page.FindAll("button").Last(b => b.TextContent.Trim() == text);

    private void Menu(IRenderedComponent<ContainerFragment> page, int id, string item)
    {
        // Opened again until the row shows the state of the last action; the pauses leave the
        // renderer to the list's reload.
        for (var tries = 0; ; tries++)
        {
            try
            {
                // The row may be missing during a reload. Then only the menu lookup runs.
                page.FindAll($"#res-row-{id}").FirstOrDefault()?.ContextMenu(new MouseEventArgs());
                // A prefix match also accepts entries that carry appended text.
                var entry = page.FindAll(".contextmenu-item").FirstOrDefault(i => i.TextContent.Trim().StartsWith(item));
                if (entry != null) { entry.Click(); return; }
            }
            catch (UnknownEventHandlerIdException) { } // the row was rendered anew meanwhile
            // 100 tries of 100 ms gives about 10 s.
            Assert.True(tries < 100, "no menu item " + item);
            Thread.Sleep(100);
        }
    }

    // What the restaurant's online widget sends the server: a guest's booking or cancellation.
    private async Task<int> Widget(string path, object? booking = null)
    {
        using var http = new HttpClient { BaseAddress = new Uri(Server.Urls.First()) };
        http.DefaultRequestHeaders.Add("x-api-key", Key);
        http.DefaultRequestHeaders.Add("x-gastro-id", G.Info.Id);
        var answer = await http.PostAsJsonAsync(path, booking);
        // Both the booking and the cancel answers carry an "id".
        return (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetInt32();
    }

    private string[] Rows(IRenderedComponent<ContainerFragment> page) => page.FindAll("tr[id^=res-row-]").Select(r => r.Id!).ToArray();

    [Fact]
    public void Day_list_groups_waiting_and_assigned_leaves_out_walk_ins_by_the_device_setting_and_turns_to_the_next_day()
    {
        // The device setting that hides walk-ins from the day list.
        JSInterop.Setup<string?>("localStorage.getItem", "includeWalkins").SetResult("false");
        var page = RenderPage();
        page.WaitForAssertion(() => Assert.DoesNotContain($"res-row-{walkin}", Rows(page)));
        var groups = page.FindAll(".list-pane > div:has(h3)");
        // Only the heading's first text node is compared, so any further content in the h3 is left
        // out.
        Assert.Equal(new[] { L["Res_WaitingList"], L["Res_Assigned"] }, groups.Select(g => g.QuerySelector("h3")!.FirstChild!.TextContent));
        Assert.NotNull(groups[0].QuerySelector($"#res-row-{muster}"));
        Assert.NotNull(groups[1].QuerySelector($"#res-row-{beispiel}"));

        page.WaitForAssertion(() => page.Find("img.nav-arrow-right").ParentElement!.Click());
        page.WaitForAssertion(() => Assert.Contains("Morgen", page.Find(".list-pane").TextContent));
        Assert.DoesNotContain($"res-row-{muster}", Rows(page));
    }

    [Fact]
    public void Search_filters_the_day_and_finds_another_day_through_search_all()
    {
        var page = RenderPage();
        page.WaitForAssertion(() => page.Find(".search-input-wrapper input").Input("Beisp"));
        // "Beisp" narrows the day to Beispiel alone.
        page.WaitForAssertion(() => Assert.Equal(new[] { $"res-row-{beispiel}" }, Rows(page)));

        page.WaitForAssertion(() => page.Find(".search-input-wrapper input").Input("Morgen"));
        // Tomorrow's name finds nothing on today's date, which is shown as dd.MM.yyyy.
        page.WaitForAssertion(() => Assert.Contains(string.Format(L["Res_NoResultsOnDate"], DateTime.Today.ToString("dd.MM.yyyy"), "Morgen"), page.Markup));
        page.WaitForAssertion(() => Button(page, L["Res_SearchAll"]).Click());
        page.WaitForAssertion(() => Assert.Contains("Morgen", page.Find(".list-pane").TextContent));

        // The calendar shows what the search found.
        var views = page.FindComponents<TxSelect<string>>().First(s => s.Instance.Options.Any(o => o.Value == "calendar"));
        // The view is switched through ValueChanged itself. The test is synchronous, so it blocks
        // on the result.
        page.InvokeAsync(() => views.Instance.ValueChanged.InvokeAsync("calendar")).GetAwaiter().GetResult();
        page.WaitForAssertion(() => Assert.Contains("Morgen", page.Find($".calendar-day[data-date='{DateTime.Today.AddDays(1):yyyy-MM-dd}']").TextContent));
    }

    [Fact]
    public void Filter_on_the_waiting_list_shows_only_the_waiting_reservation()
    {
        var page = RenderPage();
        page.WaitForAssertion(() => page.Find($"button[title='{L["Filter"]}']").Click());
        page.WaitForAssertion(() => page.FindAll("button.chip-btn").First(b => b.TextContent.Trim() == L["Filter_WaitingList"]).Click());
        page.WaitForAssertion(() => Button(page, L["Apply"]).Click());
        page.WaitForAssertion(() => Assert.Equal(new[] { $"res-row-{muster}" }, Rows(page)));
    }

    [Fact]
    public void Note_of_the_day_refuses_an_empty_text_and_saves_the_typed_one()
    {
        var page = RenderPage();
        page.WaitForAssertion(() => page.Find($".topbar-right button[title='{L["Note"]}']").Click());
        page.WaitForAssertion(() => Button(page, L["Create"]).Click());
        page.WaitForAssertion(() => Assert.Contains(JSInterop.Invocations["ShowToast"], i => (string)i.Arguments[1]! == L["Notes_EnterText"]));
        Assert.Empty(G.Notes);

        page.WaitForAssertion(() => page.Find(".modal textarea").Input("Weihnachtsfeier ab 18 Uhr"));
        page.WaitForAssertion(() => Button(page, L["Create"]).Click());
        page.WaitForAssertion(() => Assert.Equal("Weihnachtsfeier ab 18 Uhr", G.Notes[Today].Text));
    }

    [Fact]
    public void Confirm_sends_the_e_mail_the_row_shows_confirmed_then_a_reminder_sends_its_text()
    {
        G.Settings.EnableManualReminder = true;
        var page = RenderPage();
        Menu(page, muster, L["Res_ConfirmReservation"]);
        // Unticking the only chosen channel is refused: the e-mail box stays ticked.
        page.WaitForAssertion(() => page.Find(".modal .tx-checkbox input").Change(false));
        Assert.True(page.Find(".modal .tx-checkbox input").HasAttribute("checked"));
        page.WaitForAssertion(() => Button(page, L["Confirm"]).Click());
        page.WaitForAssertion(() => Assert.NotNull(page.Find($"#res-row-{muster} .fa-check")));
        Assert.True(Stored(muster).NotificationSent);
        Assert.Equal("max@example.com", G.Emails.Single().RecipientEmail);
        // E-mail only: Muster's mobile gets no SMS.
        Assert.Empty(G.Sms);

        Menu(page, muster, L["Res_SendReminder"]);
        page.WaitForAssertion(() => Button(page, L["Send"]).Click());
        page.WaitForAssertion(() => Assert.Equal("Erinnerung: " + G.Info.Name, G.Emails.Last().Subject));
    }

    [Fact]
    public async Task Online_dialog_assigns_and_confirms_a_widget_booking_rejects_one_and_marks_a_guest_cancellation_seen()
    {
        var tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
        // Three widget bookings for tomorrow. The third is cancelled by the guest.
        var booking = await Widget("/widget/booking", new { date = tomorrow, start_time = "19:00", num_people = 2, first_name = "Eva", last_name = "Gast", email = "eva@example.org" });
        var rejected = await Widget("/widget/booking", new { date = tomorrow, start_time = "19:30", num_people = 2, last_name = "Rolf", mobile_area_code = "+43", mobile_national_number = "6649876543" });
        var canceled = await Widget("/widget/booking", new { date = tomorrow, start_time = "20:00", num_people = 3, last_name = "Storno" });
        await Widget($"/widget/booking/{canceled}/cancel");
        var page = RenderPage();

        page.WaitForAssertion(() => page.Find(".online-button").Click());
        page.WaitForAssertion(() => page.Find($".modal button[title='{L["Online_AssignAndConfirm"]}']").Click());
        page.WaitForAssertion(() => Button(page, L["Confirm"]).Click());
        // Confirming turns the request into a reservation and assigns it T1.
        page.WaitForAssertion(() => Assert.False(Stored(booking).IsRequest));
        Assert.Equal("T1", Stored(booking).Tables.Single().Name);
        Assert.Equal("eva@example.org", G.Emails.Single().RecipientEmail);
        // Rejecting declines the request with the rejection text; it is no cancellation of the guest.
        page.WaitForAssertion(() => page.FindAll(".modal tr").Single(r => r.TextContent.Contains("Rolf")).QuerySelector($"button[title='{L["Online_Reject"]}']")!.Click());
        page.WaitForAssertion(() => Button(page, L["Reject"]).Click());
        page.WaitForAssertion(() => Assert.Equal("canceled", Stored(rejected).Type));
        // Rolf has only a mobile number, so the rejection goes by SMS.
        Assert.StartsWith("Ablehnung: ", G.Sms.Single().MessageText);

        // The second sub-tab lists the guests' cancellations.
        page.WaitForAssertion(() => page.FindAll(".modal .sub-tab")[1].Click());
        page.WaitForAssertion(() => Assert.Single(page.FindAll($".modal button[title='{L["Online_MarkAsSeen"]}']")).Click());
        page.WaitForAssertion(() => Assert.Contains(canceled, G.SeenCancellations));
    }

    [Fact]
    public void Cancel_takes_the_reservation_off_the_list_with_its_reason()
    {
        var page = RenderPage();
        Menu(page, beispiel, L["Res_Cancel"]);
        page.WaitForAssertion(() => page.Find(".modal textarea").Input("Gast hat abgesagt"));
        page.WaitForAssertion(() => page.Find(".modal-footer .btn-danger").Click());
        page.WaitForAssertion(() => Assert.DoesNotContain($"res-row-{beispiel}", Rows(page)));
        Assert.Equal("canceled", Stored(beispiel).Type);
        Assert.Contains("Gast hat abgesagt", Stored(beispiel).Note);
    }

    [Fact]
    public void Status_actions_check_the_guest_in_and_out_on_the_server()
    {
        var page = RenderPage();
        // " (" picks the check-in entry that has a bracketed suffix, not another entry with the
        // same start.
        Menu(page, beispiel, L["Res_CheckIn"] + " (");
        page.WaitForAssertion(() => Assert.Equal("arrived", Stored(beispiel).StatusGuest));
        Menu(page, beispiel, L["Res_CheckOut"]);
        // Check-out makes the status done; undoing it returns to arrived.
        page.WaitForAssertion(() => Assert.Equal("done", Stored(beispiel).StatusGuest));
        Menu(page, beispiel, L["Res_UndoCheckOut"]);
        page.WaitForAssertion(() => Assert.Equal("arrived", Stored(beispiel).StatusGuest));
    }

    [Fact]
    public void Send_message_puts_the_typed_sms_in_the_outbox()
    {
        var page = RenderPage();
        Menu(page, beispiel, L["Message_SendMessage"]);
        page.WaitForElement("#send-sms-textarea");
        // Send stays disabled while the text is empty.
        Assert.True(Button(page, L["Send"]).HasAttribute("disabled"));
        page.WaitForAssertion(() => page.Find("#send-sms-textarea").Change("Ihr Tisch ist bereit."));
        page.WaitForAssertion(() => Button(page, L["Send"]).Click());
        // Sent to area code and national number joined.
        page.WaitForAssertion(() => Assert.Equal(("+436641234567", "Ihr Tisch ist bereit."), (G.Sms.Single().ToNumber, G.Sms.Single().MessageText)));
    }

    [Fact]
    public void Locks_of_the_day_create_an_online_lock_for_today()
    {
        var page = RenderPage();
        page.WaitForAssertion(() => Button(page, L["Res_Lock"]).Click());
        page.WaitForAssertion(() => page.Find(".modal button:has(i.mdi-plus)").Click());
        page.WaitForAssertion(() => Button(page, L["Create"]).Click());
        // A lock starts on today's date by default.
        page.WaitForAssertion(() => Assert.StartsWith(Today, G.Locks.Single().Start));
    }

    [Fact]
    public void Print_hands_the_list_with_the_profile_columns_to_the_browser()
    {
        var page = RenderPage();
        page.WaitForAssertion(() => page.Find($"button[title='{L["Print"]}']").Click());
        page.WaitForAssertion(() => Button(page, L["Print_PrintList"]).Click());
        page.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["TxUiHelper.printHtml"]));
        // printHtml's first argument is the whole list as HTML.
        var html = (string)JSInterop.Invocations["TxUiHelper.printHtml"].Single().Arguments[0]!;
        Assert.Contains($"<td>19:00</td><td>Max <b>Muster</b></td>", html);
        Assert.Contains($"<th>{L["Print_Col_Start"]}</th><th>{L["Name"]}</th>", html);
    }
}
