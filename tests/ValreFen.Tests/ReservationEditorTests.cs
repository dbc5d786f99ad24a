/*
 * Drives the reservation editor against the in-process server replacement the way a user does:
 * each test seeds the store, opens EditReservationModal, fills and clicks its fields inside bUnit
 * waits, submits the form, and then reads the replacement's store to check what was saved. Open
 * starts the editor's Show task, which the tests await only after the save. Saved adds a
 * reservation straight to the store and loads it back through the API, so the editor receives it
 * in the client's model.
 */
extern alias basismodul;
using Bunit;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Controls;
using ValreFen.Components.Modals;
using Xunit;
using S = basismodul::ObveVik.Model;

namespace ValreFen.Tests;

/// <summary>
/// The reservation editor (EditReservationModal) against the server replacement: a new
/// reservation with its contact, tables, hotel room and flags; a series; function blocks.
/// </summary>
public class ReservationEditorTests : AppTestContext
{
    /// <summary>
    /// The one gastronomy the replacement creates; each test seeds it directly before opening the
    /// editor.
    /// </summary>
    private basismodul::Basismodul.Gastro G => Store.Gastros.Values.First();

    private async Task<(IRenderedComponent<EditReservationModal> Editor, Task<ResReservation?> Shown)> Open(ResReservation? res)
    {
        var editor = Render<EditReservationModal>();
        Task<ResReservation?> shown = null!;
        // Show runs on the renderer's thread; its task is kept rather than awaited, since the test
        // awaits it only after the form has been submitted.
        await editor.InvokeAsync(() => { shown = editor.Instance.Show(res); });
        // A longer wait than the default, as the form appears only after the editor has loaded its
        // data from the server.
        editor.WaitForElement("#reservation-form", TimeSpan.FromSeconds(10));
        return (editor, shown);
    }

    /// <summary>A reservation of a stored contact on the server, opened as the day list opens it.</summary>
    private async Task<(S.ResReservation Stored, ResReservation Loaded)> Saved(DateTime date)
    {
        // Editable lets the editor treat the contact as changeable, as a contact the server
        // reports as editable.
        var contact = new S.ResContact { Id = G.NextId().ToString(), LastName = "Muster", Editable = true };
        G.Contacts.Add(contact);
        var res = new S.ResReservation
        {
            Id = G.NextId(), Type = "reservation", StatusGuest = "not_started", ContactId = contact.Id, Contact = contact, NumPeople = 2,
            Date = date.ToString("yyyy-MM-dd"), StartTime = "18:00", EndTime = "20:00", Tables = new(), TablesAlternative = new(),
            Flags = new(), RoomPreference = new(), HotelRoomIds = new(), FunctionBlocks = new(),
        };
        G.Reservations.Add(res);
        // Reading the reservation back through the API gives the client-model object that the day
        // list would hand to the editor.
        return (res, await new ReservationsApi().ReservationAsync(res.Id));
    }

    [Fact]
    public async Task Editor_refuses_a_missing_last_name_and_saves_contact_persons_table_hotel_room_and_flag()
    {
        // The fixed ids trace through to the checks: hotel room 5 is why the stored HotelRoomIds
        // must equal ["5"].
        G.Rooms.Add(new S.ResAdminRoom { Id = 1, Name = "Saal", Tables = new() { new S.ResAdminTable { Id = 2, Name = "T1", MaxCapacity = 4 } } });
        G.Flags.Add(new S.ResAdminFlag { Id = 3, Label = "Vegan" });
        G.HotelUnits.Add(new S.ResAdminHotelUnit { Id = 4, UnitName = "Haus A", HotelRooms = new() { new S.ResAdminHotelRoom { Id = 5, UnitId = 4, HotelRoomName = "101" } } });
        // With this setting on, the hotel room list has its own button, the second .btn-table-list
        // the test clicks below.
        G.Settings.ShowHotelRoomsInInputArea = true;
        var (editor, shown) = await Open(null);
        // RenderDialog makes this dialog the one AppUtils uses, so the refusal message appears
        // here.
        var dialog = RenderDialog();

        // A new reservation starts as a walk-in; "New" opens the contact form.
        editor.WaitForAssertion(() => editor.Find($"button[title='{L["Res_CreateNewContact"]}']").Click());
        // Finds the TxInput by its visible label, then its input element by the component's Id,
        // and fires change; the wait retries until the label has rendered.
        void Type<T>(string label, string text) => editor.WaitForAssertion(() =>
            editor.Find("#" + editor.FindComponents<TxInput<T>>().First(c => c.Instance.Label == label).Instance.Id).Change(text));
        Type<int?>(L["Guests"], "4");
        Type<string>(L["FirstName"], "Max");
        // Tables come from the table selection, the hotel room from its own selection.
        editor.WaitForAssertion(() => editor.FindAll(".btn-table-list")[0].Click());
        editor.WaitForAssertion(() => editor.Find("#tables-content .table-button").Click());
        // Several OK buttons can be in modal footers, so the table selection's is chosen here and
        // the hotel room selection's below by position.
        editor.WaitForAssertion(() => editor.FindAll(".modal-footer .btn-primary").First(b => b.TextContent == L["OK"]).Click());
        editor.WaitForAssertion(() => editor.FindAll(".btn-table-list")[1].Click());
        editor.WaitForAssertion(() => editor.FindAll(".table-button").Single(b => b.TextContent.Contains("101")).Click());
        editor.WaitForAssertion(() => editor.FindAll(".modal-footer .btn-primary").Last(b => b.TextContent == L["OK"]).Click());
        editor.WaitForAssertion(() => editor.FindAll(".flag-chip").Single(f => f.TextContent.Contains("Vegan")).Click());

        // Without a last name the save stops at the message listing the missing field.
        var refused = editor.InvokeAsync(() => editor.Find("#reservation-form").SubmitAsync());
        dialog.WaitForAssertion(() => Assert.Contains(L["LastName"], dialog.Markup));
        // The refusal must happen before any request reaches the store.
        Assert.Empty(G.Reservations);
        // The submit started above is awaited only after its message is closed, so the test never
        // blocks while the message is open.
        dialog.WaitForAssertion(() => dialog.Find("button.c4").Click());
        await refused;

        Type<string>(L["LastName"], "Muster");
        await editor.InvokeAsync(() => editor.Find("#reservation-form").SubmitAsync());

        var saved = await shown.WaitAsync(TimeSpan.FromSeconds(10));
        // Assert.Single also returns the only stored reservation, whose fields are checked next.
        var stored = Assert.Single(G.Reservations);
        Assert.Equal(saved!.Id, stored.Id);
        Assert.Equal("Muster", Assert.Single(G.Contacts, c => c.Id == stored.ContactId).LastName);
        Assert.Equal(4, stored.NumPeople);
        Assert.Equal("T1", Assert.Single(stored.Tables).Name);
        Assert.Equal(["5"], stored.HotelRoomIds);
        Assert.Equal("Vegan", Assert.Single(stored.Flags).Label);
    }

    [Fact]
    public async Task Series_dates_picked_in_the_calendar_become_reservations_of_one_series()
    {
        var day = DateTime.Today.AddDays(1);
        // One week later. If day is 28 January, next is 4 February, so the datepicker must first
        // turn to the next month.
        var next = day.AddDays(7);
        var (editor, shown) = await Open((await Saved(day)).Loaded);

        editor.WaitForAssertion(() => editor.Find($"button.tab-menu-button[title='{L["Res_Series"]}']").Click());
        // The range ends a week later; the calendar then offers its days.
        editor.WaitForElement("#tab-series .daterange-container > button");
        await editor.InvokeAsync(() => editor.Find("#tab-series .daterange-container > button").ClickAsync(new()));
        if (next.Month != day.Month) editor.WaitForAssertion(() => editor.FindAll(".datepicker-header button").Single(b => b.InnerHtml.Contains("fa-arrow-right")).Click());
        // Only enabled days whose number equals next.Day; the Single assert below proves the match
        // is unambiguous.
        IEnumerable<AngleSharp.Dom.IElement> EndDay() => editor.FindAll(".datepicker-day:not(.datepicker-day-disabled)").Where(d => d.TextContent.Trim() == next.Day.ToString());
        editor.WaitForAssertion(() => Assert.Single(EndDay()));
        await editor.InvokeAsync(() => EndDay().Single().ClickAsync(new()));
        await editor.InvokeAsync(() => editor.FindAll("button.btn-primary").Single(b => b.InnerHtml.Contains("fa-check")).ClickAsync(new()));
        // A holiday's title adds its name after the date.
        editor.WaitForAssertion(() => editor.Find($"#tab-series .day-btn[title^='{next:dd.MM.yyyy}']").Click());
        await editor.InvokeAsync(() => editor.Find("#reservation-form").SubmitAsync());

        await shown.WaitAsync(TimeSpan.FromSeconds(10));
        // The original day and the added day must both be series members; sorting the yyyy-MM-dd
        // strings orders them by date.
        Assert.Equal([day.ToString("yyyy-MM-dd"), next.ToString("yyyy-MM-dd")],
            G.Reservations.Where(r => r.IsPartOfSeries == true).Select(r => r.Date).Order());
    }

    [Fact]
    public async Task Function_blocks_from_a_template_are_saved_with_the_reservation()
    {
        // Turns on the function sheet section that offers the templates.
        G.Settings.FunctionFunctionActive = true;
        var (stored, loaded) = await Saved(DateTime.Today.AddDays(1));
        var (editor, shown) = await Open(loaded);

        // A template opens the block editor on its first block, the event information.
        editor.WaitForAssertion(() => editor.Find("#function-sheet-section .function-template").Click());
        editor.WaitForAssertion(() => editor.Find("#" + editor.FindComponents<TxInput<string>>().First(c => c.Instance.Label == L["Function_EventTitle"]).Instance.Id).Change("Omas 80."));
        editor.WaitForAssertion(() => editor.FindAll(".modal-footer .btn-primary").First(b => b.TextContent.Contains(L["Close"])).Click());
        await editor.InvokeAsync(() => editor.Find("#reservation-form").SubmitAsync());

        await shown.WaitAsync(TimeSpan.FromSeconds(10));
        // The check reads the same object Saved put into the store.
        Assert.Equal("Omas 80.", stored.FunctionBlocks.First(b => b.Type == "info").Title);
    }
}
