extern alias basismodul;
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using ObveVik.Model;
using ValreFen.Components.Controls;
using ValreFen.Components.Helper;
using ValreFen.Components.Pages;
using Xunit;
using Admin = basismodul::ObveVik.Model;
using DragEventArgs = Microsoft.AspNetCore.Components.Web.DragEventArgs;

namespace ValreFen.Tests;

/// <summary>
/// The reservations page's other views against the server replacement: the plan (a bar at its
/// table and time, moved by drag and by the move mode), the calendar and the table view. A room
/// with T1 and T2 and Huber's reservation at T1 from 19:00 are entered first.
/// </summary>
public class PlanJobTests : AppTestContext
{
    private static readonly DateTime Day = DateTime.Today.AddDays(1);
    private ResReservation huber = null!;
    private string t1 = "", t2 = "";

    public override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        var g = Store.Gastros.Values.First();
        g.Rooms.Add(new Admin.ResAdminRoom { Id = g.NextId(), Name = "Saal", Tables = new()
        {
            new Admin.ResAdminTable { Id = g.NextId(), Name = "T1", MaxCapacity = 4, Order = 1 },
            new Admin.ResAdminTable { Id = g.NextId(), Name = "T2", MaxCapacity = 2, Order = 2 },
        } });
        g.Contacts.Add(new Admin.ResContact { Id = "c1", LastName = "Huber" });
        (t1, t2) = (g.Rooms[0].Tables[0].Id.ToString()!, g.Rooms[0].Tables[1].Id.ToString()!);
        huber = (await Services.GetRequiredService<ReservationService>().SaveReservationAsync(new ResReservation
        {
            Date = Day.ToString("yyyy-MM-dd"), StartTime = "19:00", EndTime = "21:00", NumPeople = 4,
            Type = "reservation", ContactId = "c1", Tables = new() { new ResTable { Id = t1, Name = "T1" } },
        }))!;
    }

    private Admin.ResReservation Stored => Store.Gastros.Values.First().Reservations.Single(r => r.Id == huber.Id);

    [Fact]
    public async Task Plan_places_the_bar_at_its_table_and_time_and_stores_a_drag_and_a_move_mode_move()
    {
        Store.Gastros.Values.First().Settings.ShowTimeInTableCell = true;
        RenderDialog();
        (ResReservation Res, MouseEventArgs, bool, string Role) menu = default;
        var plan = Render<Belegungsplan>(p => p.Add(x => x.Date, Day).Add(x => x.OnShowContextMenu, m => menu = m));
        var rows = () => plan.FindAll(".bp-row").Where(r => !r.ClassList.Contains("bp-header")).ToList();
        var left = (string style) => style.Split("left:")[1].Split("px")[0].Trim();

        // The bar stands in T1's row, starting where T1's 19:00 cell starts; "show in plan" scrolls
        // to the bar. With "time in the table cell" on, each cell shows its time.
        plan.WaitForAssertion(() => Assert.Contains("Huber", rows()[0].QuerySelector(".bp-block")!.TextContent));
        Assert.StartsWith("T1", rows()[0].QuerySelector(".bp-label")!.TextContent);
        var cell19 = rows()[0].QuerySelector(".bp-cell[title='19:00']")!;
        Assert.Contains($"translate({left(cell19.GetAttribute("style")!)}.0px", rows()[0].QuerySelector(".bp-block")!.GetAttribute("style"));
        Assert.Contains("bp-block", plan.Find($"#bp-res-{huber.Id}").ClassList);
        Assert.Equal("19:00", cell19.TextContent);

        // Dragged by its first slot onto T2 at 21:00: the server holds T2, 21:00-23:00.
        await plan.InvokeAsync(() => plan.Find($"#bp-res-{huber.Id}").ParentElement!.TriggerEventAsync("ondragstart", new DragEventArgs { OffsetX = double.Parse(left(cell19.GetAttribute("style")!)) + 2 }));
        await plan.InvokeAsync(() => rows()[1].QuerySelector(".bp-cell[title='21:00']")!.TriggerEventAsync("ondrop", new DragEventArgs()));
        plan.WaitForAssertion(() => Assert.Equal((t2, "21:00", "23:00"), (Stored.Tables.Single().Id, Stored.StartTime, Stored.EndTime)));

        // The context menu's "move" and a click on T1: the server holds T1 at the same time.
        await plan.InvokeAsync(() => plan.Find($"#bp-res-{huber.Id}").ParentElement!.TriggerEventAsync("oncontextmenu", new MouseEventArgs()));
        await plan.InvokeAsync(() => plan.Instance.StartMoveMode(menu.Res, null, menu.Role));
        Assert.Contains("Huber", plan.Find(".bp-movebar").TextContent);
        await plan.InvokeAsync(() => rows()[0].QuerySelector(".bp-cell[title='21:00']")!.ClickAsync(new MouseEventArgs()));
        plan.WaitForAssertion(() => Assert.Equal((t1, "21:00"), (Stored.Tables.Single().Id, Stored.StartTime)));
    }

    [Fact]
    public async Task Calendar_lists_the_reservation_on_its_day_and_a_day_jumps_to_it()
    {
        DateTime? jumped = null;
        var calendar = Render<CalendarView>(p => p.Add(x => x.SelectedDate, Day).Add(x => x.OnJumpToDate, d => jumped = d));
        var day = $".calendar-day[data-date='{Day:yyyy-MM-dd}']";
        calendar.WaitForAssertion(() => Assert.Contains("Huber", calendar.Find(day).TextContent));
        Assert.Equal("4", calendar.Find(day + " .day-count").TextContent);
        await calendar.InvokeAsync(() => calendar.Find(day + " .calendar-day-header").ClickAsync(new MouseEventArgs()));
        Assert.Equal(Day, jumped);
    }

    [Fact]
    public async Task Table_view_shows_the_day_and_a_row_opens_its_reservation()
    {
        var day = await Services.GetRequiredService<ReservationService>().GetReservationsForDateAsync(Day, forceReload: true);
        ResReservation? opened = null;
        var table = Render<ReservationTable>(p => p.Add(x => x.Reservations, day).Add(x => x.OnReservationSelected, r => opened = r));
        var row = table.WaitForElement($"#res-row-{huber.Id}");
        Assert.Contains("Huber", row.TextContent);
        Assert.Contains("T1", row.TextContent);
        await table.InvokeAsync(() => table.Find($"#res-row-{huber.Id}").ClickAsync(new MouseEventArgs()));
        Assert.Equal(huber.Id, opened?.Id);
    }
}
