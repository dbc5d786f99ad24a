/*
 * Runs each nav-menu page against the HTTP replacement that AppTestContext starts and signs in to.
 * Data is seeded through the generated APIs, which use the static Configuration.Default from that
 * sign-in, and results are checked both in the rendered markup and directly in the replacement's
 * Store. RenderPage reloads the defaults and renders the error dialog and the section outlets the
 * layout would hold. It also sets the Dialog, TopBar and Footer fields that ClickYes, AssertToast
 * and the top-bar and footer steps need, so those steps only work after it. ClickWhenReady and
 * Closed keep each step from acting on a list or dialog that is still re-rendering.
 */
extern alias basismodul;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Sections;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Pages;
using Xunit;

namespace ValreFen.Tests;

/// <summary>The pages of the nav menu, each run as a user runs it against the replacement.</summary>
public class PagesJobTests : AppTestContext
{
    /// <summary>
    /// The reservation and note calls take dates in this format, and notes are keyed by it in the
    /// store.
    /// </summary>
    private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
    /// <summary>
    /// The first gastronomy in the replacement's data, read directly to check what reached the
    /// server.
    /// </summary>
    private basismodul::Basismodul.Gastro Gastro => Store.Gastros.Values.First();
    // A table sign switched on, as it registers with the server.
    protected override string[] ServerArgs => ["--signs", "A7:3000:-70"];

    // A page as the layout holds it, after the sign-in has loaded the defaults: its modals go to
    // the layout's modal section, errors to the dialog.
    private async Task<(IRenderedComponent<TPage> Page, IRenderedComponent<SectionOutlet> Modals)> RenderPage<TPage>() where TPage : IComponent
    {
        // The page expects the defaults that a sign-in loads.
        await AppUtils.ReloadDefaults();
        Dialog = RenderDialog();
        // Pages put their top-bar buttons, footer buttons and modals into these sections; without
        // outlets the tests would find none of them.
        TopBar = Render<SectionOutlet>(p => p.Add(o => o.SectionName, "top-bar-right"));
        Footer = Render<SectionOutlet>(p => p.Add(o => o.SectionName, "main-footer"));
        var modals = Render<SectionOutlet>(p => p.Add(o => o.SectionName, "modal-root"));
        return (Render<TPage>(), modals);
    }
    /// <summary>
    /// Set by RenderPage, and null in a test that renders its page directly, such as the dashboard
    /// test.
    /// </summary>
    private IRenderedComponent<ValreFen.Components.Modals.TxDialog> Dialog = null!;
    private IRenderedComponent<SectionOutlet> TopBar = null!, Footer = null!;

    /// <summary>
    /// Answers the open question in the dialog through its button.c4.
    /// </summary>
    private void ClickYes() => ClickWhenReady(Dialog, () => Dialog.Find("button.c4"));

    // A room "Saal" with tables T1 (4 seats) and T2 (6 seats), made as the settings screen makes them.
    private async Task<List<ResTable>> TablesAsync()
    {
        var room = (await new AdminApi().CreateAdminRoomAsync(new ReqAdminRoom { Name = "Saal", Active = true })).Room;
        await new AdminApi().CreateAdminTableAsync(new ReqAdminTable { RoomId = room.Id, Name = "T1", MaxCapacity = 4, Active = true });
        await new AdminApi().CreateAdminTableAsync(new ReqAdminTable { RoomId = room.Id, Name = "T2", MaxCapacity = 6, Active = true });
        // Read back, so that the tables carry the ids the server gave them.
        return (await new RoomsAndTablesApi().GetRoomsAndTablesAsync()).Rooms.Single().Tables;
    }

    /// <summary>
    /// Mobile numbers get the +43 area code; email and mobile may stay null.
    /// </summary>
    private async Task<ResContact> ContactAsync(string first, string last, string email = null, string mobile = null) =>
        (await new ContactsApi().AddContactAsync(new ReqContact { FirstName = first, LastName = last, Email = email, MobileAreaCode = "+43", MobileNationalNumber = mobile })).Contact;

    /// <summary>
    /// The reservation runs late in today's evening, 23:00 to 23:59. A null table id sends no
    /// tables.
    /// </summary>
    private static async Task<ResReservation> ReservationAsync(int people, string contactId, string tableId, bool paymentRequired = false) =>
        (await new ReservationsApi().AddReservationAsync(new ReqReservation
        {
            Date = Today, StartTime = "23:00", EndTime = "23:59", NumPeople = people, ContactId = contactId,
            TableIds = tableId == null ? null : [tableId], PaymentRequired = paymentRequired,
        })).Reservation;

    // Clicks once the element is there and its list has settled (a list re-rendered under the
    // click drops the handler).
    private static void ClickWhenReady<T>(IRenderedComponent<T> c, Func<AngleSharp.Dom.IElement> find) where T : IComponent =>
        c.WaitForAssertion(() => find().Click(), TimeSpan.FromSeconds(10));

    // Waits until the open dialog has closed, so that the next step finds the buttons of the next one.
    private static void Closed(IRenderedComponent<SectionOutlet> modals) =>
        modals.WaitForAssertion(() => Assert.Empty(modals.FindAll(".modal")), TimeSpan.FromSeconds(10));

    /// <summary>
    /// Waits through the dialog component only to get a renderer wait; the message is the second
    /// ShowToast argument.
    /// </summary>
    private void AssertToast(string message) =>
        Dialog.WaitForAssertion(() => Assert.Contains(JSInterop.Invocations["ShowToast"], i => Equals(i.Arguments[1], message)), TimeSpan.FromSeconds(10));

    /// <summary>
    /// Of six guests, 2 have no contact and 4 sit at a table: Walk-In is 2/6, or 33%, and Lokal is
    /// 4/6, or 67%.
    /// </summary>
    [Fact]
    public async Task Dashboard_counts_the_reservations_of_the_day()
    {
        // The two tables give 4 + 6 = 10 seats.
        var tables = await TablesAsync();
        await ReservationAsync(4, (await ContactAsync("Anna", "Huber")).Id, tables[0].Id);
        await ReservationAsync(2, null, null); // walk-in, seated

        var dashboard = Render<Dashboard>();

        dashboard.WaitForAssertion(() =>
        {
            Assert.Contains("2 / 10", dashboard.Markup); // seats occupied of all seats
            Assert.Contains("Walk-In 33%", dashboard.Markup);
            Assert.Contains("Lokal 67%", dashboard.Markup);
        }, TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task Contacts_search_and_edit_saves_on_the_server_and_refuses_an_empty_last_name()
    {
        var anna = await ContactAsync("Anna", "Huber", "anna@example.org", "6641234567");
        await ContactAsync("Bernd", "Maier");
        var (cut, modals) = await RenderPage<ValreFen.Components.Pages.Contacts>();

        cut.WaitForAssertion(() => cut.Find("input").Input("huber"));
        cut.WaitForAssertion(() => cut.Find("input").KeyDown("Enter"));
        // Only Huber matches the lower-case search.
        cut.WaitForAssertion(() => Assert.Single(cut.FindAll("tbody tr")), TimeSpan.FromSeconds(10));
        Assert.DoesNotContain("Maier", cut.Markup);

        ClickWhenReady(cut, () => cut.Find("tbody tr"));
        modals.WaitForAssertion(() => Assert.Contains(modals.FindAll(".modal input"), i => i.GetAttribute("value") == "Huber"), TimeSpan.FromSeconds(10));
        // The last-name field can only be told apart by its value, so its position is kept and
        // used again in the add dialog.
        var lastName = modals.FindAll(".modal input").ToList().FindIndex(i => i.GetAttribute("value") == "Huber");
        modals.WaitForAssertion(() => modals.FindAll(".modal input")[lastName].Change(""));
        ClickWhenReady(modals, () => modals.FindAll(".modal button.btn-primary").Last());
        AssertToast(L["Contacts_LastnameRequired"]);
        Assert.Equal("Huber", Gastro.Contacts.Single(c => c.Id == anna.Id).LastName);

        modals.WaitForAssertion(() => modals.FindAll(".modal input")[lastName].Change("Huber-Leitner"));
        ClickWhenReady(modals, () => modals.FindAll(".modal button.btn-primary").Last());
        cut.WaitForAssertion(() => Assert.Contains("Huber-Leitner", cut.Markup), TimeSpan.FromSeconds(10));
        Assert.Equal("Huber-Leitner", Gastro.Contacts.Single(c => c.Id == anna.Id).LastName);

        // A second click while the first one still saves adds no second contact.
        Closed(modals);
        ClickWhenReady(cut, () => cut.Find($"button[title='{L["Contacts_Add"]}']"));
        modals.WaitForAssertion(() => modals.FindAll(".modal input")[lastName].Change("Gruber"));
        // Both clicks run in one dispatcher call, so no render comes between them and the second
        // click hits the same button while the first save is still running.
        await modals.InvokeAsync(() =>
        {
            modals.FindAll(".modal button.btn-primary").Last().Click();
            modals.FindAll(".modal button.btn-primary").Last().Click();
        });
        Closed(modals);
        Assert.Single(Gastro.Contacts, c => c.LastName == "Gruber");
    }

    [Fact]
    public async Task Notes_are_added_edited_and_deleted_and_an_empty_one_is_refused()
    {
        // An empty note is refused with a toast, and a typed one is stored under today's date.
        // Deleting it after the question empties the store again.
        var (cut, modals) = await RenderPage<Notes>();
        cut.WaitForAssertion(() => Assert.Contains(L["Notes_NoFutureNotes"], cut.Markup), TimeSpan.FromSeconds(10));

        // The add button lives in the top-bar section, not in the page itself.
        ClickWhenReady(TopBar, () => TopBar.Find("button:has(i.fa-plus)"));
        modals.WaitForElement(".modal textarea", TimeSpan.FromSeconds(10));
        ClickWhenReady(modals, () => modals.Find(".modal-footer-right button.btn-primary"));
        AssertToast(L["Notes_EnterText"]);
        Assert.Empty(Gastro.Notes);

        modals.WaitForAssertion(() => modals.Find(".modal textarea").Input("Weihnachtsfeier 20 Personen"));
        ClickWhenReady(modals, () => modals.Find(".modal-footer-right button.btn-primary"));
        cut.WaitForAssertion(() => Assert.Contains("Weihnachtsfeier 20 Personen", cut.Markup), TimeSpan.FromSeconds(10));
        // Notes are keyed by date.
        Assert.Equal("Weihnachtsfeier 20 Personen", Gastro.Notes[Today].Text);

        ClickWhenReady(cut, () => cut.Find("tbody tr"));
        ClickWhenReady(modals, () => modals.Find(".modal .tx-delete-button"));
        ClickYes();
        cut.WaitForAssertion(() => Assert.Contains(L["Notes_NoFutureNotes"], cut.Markup), TimeSpan.FromSeconds(10));
        Assert.Empty(Gastro.Notes);
    }

    /// <summary>
    /// An amount of 1000 in the settings shows as 10 EUR, and capture is offered only after the
    /// replacement reports the payment as paid.
    /// </summary>
    [Fact]
    public async Task Payments_show_the_provider_answer_and_capture_only_what_it_reports_paid()
    {
        (Gastro.Settings.PaymentAmount, Gastro.Settings.PaymentMode) = (1000, 1); // flat: taken once
        var tables = await TablesAsync();
        var r = await ReservationAsync(4, (await ContactAsync("Anna", "Huber")).Id, tables[0].Id, paymentRequired: true);
        var (cut, modals) = await RenderPage<Payment>();

        cut.WaitForAssertion(() => Assert.Contains("10 EUR", cut.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains("Angefordert", cut.Markup); // the stand-in provider answers unpaid
        ClickWhenReady(cut, () => cut.Find("tbody tr"));
        modals.WaitForAssertion(() => Assert.Contains("pay-" + r.Id, modals.Markup), TimeSpan.FromSeconds(10));
        // While the payment is unpaid, the modal offers no capture.
        Assert.DoesNotContain(L["Payments_Capture"], modals.Markup);

        // This changes only the replacement's data; the page shows it after the modal closes and
        // the list loads again.
        Store.MarkPaid(r.Id.Value);
        ClickWhenReady(modals, () => modals.Find(".modal-header button:has(i.fa-xmark)"));
        cut.WaitForAssertion(() => Assert.Contains("Hinterlegt", cut.Markup), TimeSpan.FromSeconds(10));
        ClickWhenReady(cut, () => cut.Find("tbody tr"));
        modals.WaitForAssertion(() => Assert.Contains(L["Payments_Capture"], modals.Markup), TimeSpan.FromSeconds(10));
        ClickWhenReady(modals, () => modals.FindAll("button").First(b => b.TextContent.Contains(L["Payments_Capture"])));
        ClickYes();
        // The capture is checked in the stored payment rather than in the markup.
        cut.WaitForAssertion(() => Assert.Equal("captured", Gastro.Payments[r.Id.Value].PaymentStatus), TimeSpan.FromSeconds(10));
    }

    /// <summary>
    /// The sign A7 from ServerArgs is assigned to T2; a repair request and an order each then leave
    /// a mail in the replacement's outbox.
    /// </summary>
    [Fact]
    public async Task Table_signs_are_assigned_to_a_table_repaired_and_ordered_by_mail()
    {
        await TablesAsync();
        var (cut, modals) = await RenderPage<Aufsteller>();

        ClickWhenReady(cut, () => cut.Find(".clickable-row"));
        ClickWhenReady(Footer, () => Footer.FindAll("button").First(b => b.GetAttribute("title") == L["Auf_Assign"]));
        ClickWhenReady(modals, () => modals.Find(".modal .tx-select-trigger"));
        // The options read as room | table.
        ClickWhenReady(modals, () => modals.FindAll(".tx-select-item").First(i => i.TextContent.Contains("Saal | T2")));
        ClickWhenReady(modals, () => modals.FindAll(".modal-footer-right button.btn-primary").Last());
        cut.WaitForAssertion(() => Assert.Equal("T2", Gastro.Signs.Single().TableName), TimeSpan.FromSeconds(10));
        Closed(modals);

        // A repair request and an order go to the vendor by mail, through the server's outbox.
        ClickWhenReady(cut, () => cut.Find(".clickable-row:not(.row-selected)"));
        ClickWhenReady(Footer, () => Footer.FindAll("button").First(b => b.GetAttribute("title") == L["Auf_Repair"]));
        ClickWhenReady(modals, () => modals.Find(".modal .tx-select-trigger"));
        ClickWhenReady(modals, () => modals.FindAll(".tx-select-item").First(i => i.TextContent.Contains(L["Aufsteller_Issue_DisplayBroken"])));
        ClickWhenReady(modals, () => modals.FindAll(".modal-footer-right button.btn-primary").Last());
        cut.WaitForAssertion(() => Assert.Contains(Gastro.Emails, m => m.Subject.Contains("Reparatur") && m.MessageText.Contains("A7")), TimeSpan.FromSeconds(10));
        Closed(modals);

        // The top-bar button starts the order dialog; T2 is picked, and three more primary clicks
        // walk the dialog to its end.
        ClickWhenReady(TopBar, () => TopBar.Find(".header-button"));
        ClickWhenReady(modals, () => modals.Find(".modal .modal-footer-right button.btn-primary"));
        ClickWhenReady(modals, () => modals.FindAll(".modal *").Last(e => e.TextContent.Trim() == "T2"));
        // Each click waits for its button again, because each step re-renders the dialog.
        for (var step = 0; step < 3; step++) ClickWhenReady(modals, () => modals.Find(".modal .modal-footer-right button.btn-primary"));
        cut.WaitForAssertion(() => Assert.Contains(Gastro.Emails, m => m.Subject.Contains("[Tablini]") && m.MessageText.Contains("T2")), TimeSpan.FromSeconds(10));
    }

    /// <summary>
    /// A declined reservation with notifications on leaves a queued SMS and a mail, and the
    /// messages page lists both.
    /// </summary>
    [Fact]
    public async Task Messages_list_the_notification_of_a_cancellation_and_show_it()
    {
        var anna = await ContactAsync("Anna", "Huber", "anna@example.org", "6641234567");
        var r = await ReservationAsync(3, anna.Id, null);
        await new ReservationsApi().DeclineReservationAsync(new ReqDecline { SendSms = true, SendEmail = true, Reason = "krank", SendNotification = true }, r.Id);
        var (cut, modals) = await RenderPage<Messages>();

        // The SMS row shows the mobile number with the area code joined in front: +43 followed by
        // 6641234567.
        cut.WaitForAssertion(() => Assert.Contains("+436641234567", cut.Markup), TimeSpan.FromSeconds(10));
        ClickWhenReady(cut, () => cut.Find("tbody tr"));
        modals.WaitForAssertion(() => Assert.Contains($"Storno: {r.Date} 23:00, {Gastro.Info.Name}", modals.Markup), TimeSpan.FromSeconds(10));
        Assert.Contains(L["Messages_Pending"], modals.Markup); // queued: the gateway stand-in is off here

        // The tab switches the list from SMS to emails.
        ClickWhenReady(cut, () => cut.FindAll("button").First(b => b.TextContent.Trim() == L["Msg_Emails"]));
        cut.WaitForAssertion(() => Assert.Contains("Storno: " + Gastro.Info.Name, cut.Markup), TimeSpan.FromSeconds(10));
    }

    /// <summary>
    /// The help articles ship with the app. An article renders as HTML, and a search with no hits
    /// shows Support_NoResults with the search term filled in.
    /// </summary>
    [Fact]
    public async Task Support_lists_the_shipped_help_and_opens_an_article()
    {
        var (cut, modals) = await RenderPage<Support>();

        cut.WaitForAssertion(() => Assert.Contains("Das Dashboard im Überblick", cut.Markup), TimeSpan.FromSeconds(10));
        ClickWhenReady(cut, () => cut.FindAll(".article-item").First(a => a.TextContent.Contains("Das Dashboard im Überblick")));
        modals.WaitForAssertion(() => Assert.Contains("<strong>Heute</strong>", modals.Markup), TimeSpan.FromSeconds(10));

        cut.WaitForAssertion(() => cut.Find(".support-search input").Input("Gutschein"));
        cut.WaitForAssertion(() => Assert.Contains(string.Format(L["Support_NoResults"], "Gutschein"), cut.Markup));
    }
}
