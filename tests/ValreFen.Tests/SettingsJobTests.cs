/*
 * Drives each settings section through its rendered markup in bUnit and checks both what renders
 * again and what lands in the restaurant record of Store, which the server calls in these tests
 * read and write. RenderSection renders the question dialog and a SectionOutlet named "modal-root"
 * before the section, so a test finds modal fields in the returned Modals component and
 * confirmations in Dialog, not in the section itself. The helpers locate buttons, labelled form
 * fields and select options by their visible text, and Act finds and clicks in one dispatcher
 * call. Almost every step sits inside WaitForAssertion, which retries on each render, because
 * sections load from the server asynchronously and render again when the answers come.
 */
extern alias basismodul;
using IElement = AngleSharp.Dom.IElement;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Sections;
using ValreFen.Components.Controls.Admin;
using ValreFen.Components.Modals;
using ValreFen.Components.Pages;
using Xunit;

namespace ValreFen.Tests;

/// <summary>The settings page and its sections for device, restaurant, reservations, employees,
/// rooms and tables, flags, hotel units and print profiles, used as an administrator uses them.</summary>
public class SettingsJobTests : AppTestContext
{
    /// <summary>
    /// Upper bound for each WaitForAssertion and WaitForState here: the check is retried on every
    /// render until it passes or ten seconds have gone.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// The tests act on a single restaurant, so the first entry of the store is the one the
    /// sections change; First throws if the store is empty.
    /// </summary>
    private basismodul::Basismodul.Gastro Gastro => Store.Gastros.Values.First();

    // A section as the settings page holds it: its modals go to the layout's modal section,
    // questions to the dialog.
    private (IRenderedComponent<T> Section, IRenderedComponent<SectionOutlet> Modals, IRenderedComponent<TxDialog> Dialog) RenderSection<T>() where T : IComponent
    {
        // Modals and questions do not appear inside the section's own markup; they show in the
        // "modal-root" outlet or in the dialog, so a test must search the matching returned
        // component.
        var dialog = RenderDialog();
        var modals = Render<SectionOutlet>(p => p.Add(o => o.SectionName, "modal-root"));
        return (Render<T>(), modals, dialog);
    }

    /// <summary>
    /// Matches the exact trimmed text; when no button matches, First throws, and inside
    /// WaitForAssertion this makes the step retry until the button has rendered.
    /// </summary>
    private static IElement Button<T>(IRenderedComponent<T> c, string text) where T : IComponent =>
        c.FindAll("button").First(b => b.TextContent.Trim() == text);

    /// <summary>
    /// A field is the .form-field whose label reads exactly label; the null-forgiving input means a
    /// matched field without an input makes the next call throw rather than return null.
    /// </summary>
    private static IElement Field<T>(IRenderedComponent<T> c, string label) where T : IComponent =>
        c.FindAll(".form-field").First(f => f.QuerySelector("label")?.TextContent.Trim() == label).QuerySelector("input")!;

    private static void Pick<T>(IRenderedComponent<T> c, string label, string option) where T : IComponent
    {
        // The option items exist only after the trigger has opened the list, so the second wait
        // retries until they render; the trigger itself may still be loading, hence its own wait.
        c.WaitForAssertion(() => c.FindAll(".form-field").First(f => f.QuerySelector("label")?.TextContent.Trim() == label).QuerySelector(".tx-select-trigger")!.Click(), Wait);
        c.WaitForAssertion(() => c.FindAll(".tx-select-item").First(i => i.TextContent.Trim() == option).Click(), Wait);
    }

    // Finds and acts in one step on the renderer's thread, so a render from a server answer cannot
    // come in between.
    private static void Act<T>(IRenderedComponent<T> c, Action action) where T : IComponent =>
        c.InvokeAsync(action).GetAwaiter().GetResult();

    /// <summary>
    /// The toast text is compared with the second argument of each ShowToast call, so any earlier
    /// toast with the same text also satisfies this.
    /// </summary>
    private void AssertToast(string message) =>
        Assert.Contains(JSInterop.Invocations["ShowToast"], i => Equals(i.Arguments[1], message));

    [Fact]
    public void Settings_search_narrows_the_sections_and_opens_the_chosen_one()
    {
        // Typing "vip" into the sidebar search must leave exactly one entry, the flags section,
        // and clicking it must open that section with its add button text.
        var cut = Render<Settings>();

        cut.WaitForAssertion(() => cut.Find(".sidebar-search input").Input("vip"), Wait);

        cut.WaitForAssertion(() => Assert.Single(cut.FindAll(".sidebar-nav .nav-item")), Wait);
        Assert.Contains(L["Settings_Flags"], cut.Find(".sidebar-nav .nav-item").TextContent);
        cut.WaitForAssertion(() => cut.Find(".sidebar-nav .nav-item").Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains(L["Flags_Add"], cut.Markup), Wait);
    }

    [Fact]
    public void Device_theme_is_stored_and_shown_again_after_a_reload()
    {
        var cut = Render<AdmDeviceSettings>();
        cut.WaitForAssertion(() => Assert.Contains(L["DeviceSettings_Theme_System"], cut.Markup), Wait);

        Pick(cut, L["DeviceSettings_Theme"], L["DeviceSettings_Theme_Dark"]);

        // Picking "dark" must both apply the theme through Theme.set and store it under the key
        // "themeMode".
        Assert.Contains(JSInterop.Invocations["Theme.set"], i => Equals(i.Arguments[0], "dark"));
        // The last setItem for that key holds the stored value; getItem for the same key is then
        // set up to return it, so the second render reads it back as a reload would.
        var stored = JSInterop.Invocations["localStorage.setItem"].Last(i => Equals(i.Arguments[0], "themeMode"));
        JSInterop.Setup<string>("localStorage.getItem", i => Equals(i.Arguments[0], stored.Arguments[0])).SetResult((string)stored.Arguments[1]!);
        var again = Render<AdmDeviceSettings>();
        again.WaitForAssertion(() => Assert.Contains(again.FindAll(".tx-select-value"), v => v.TextContent == L["DeviceSettings_Theme_Dark"]), Wait);
    }

    [Fact]
    public void Restaurant_details_are_saved_on_the_server_and_shown_again_and_basic_settings_keep_their_values()
    {
        var (cut, _, _) = RenderSection<AdmRestaurantAndHours>();
        // Changing the fields is only possible once the section has loaded and the Name field
        // exists.
        cut.WaitForAssertion(() => Field(cut, L["Name"]), Wait);

        cut.WaitForAssertion(() => Field(cut, L["Name"]).Change("Trattoria Fenna"), Wait);
        cut.WaitForAssertion(() => Field(cut, L["Restaurant_City"]).Change("Berlin"), Wait);

        // City was changed after Name, so once the server holds the City the Name is checked
        // without another wait.
        cut.WaitForAssertion(() => Assert.Equal("Berlin", Gastro.Admin.City), Wait);
        Assert.Equal("Trattoria Fenna", Gastro.Info.Name);
        // A fresh details section loads from the server, so its values prove the save, not the
        // earlier component's state; its country select must read "Deutschland".
        var again = Render<AdmRestaurantDetails>();
        again.WaitForAssertion(() => Assert.Equal("Trattoria Fenna", Field(again, L["Name"]).GetAttribute("value")), Wait);
        Assert.Contains(again.FindAll(".tx-select-value"), v => v.TextContent == "Deutschland");

        // Saving the basic settings sends each stored value back under its own name.
        Gastro.Settings.ShowCompanyInReservationBar = true;
        Gastro.Settings.AutoReloadRoomsEveryMinute = false;
        Gastro.Settings.FeedbackTimeGap = 3;
        // The settings are serialized before saving and compared afterwards: an identical JSON
        // string shows that the save wrote every value back unchanged, none lost or renamed.
        var before = Newtonsoft.Json.JsonConvert.SerializeObject(Gastro.Settings);
        var basic = Render<AdmBasicSettings>();
        // The save button stays disabled until the section has loaded its settings; Find("button")
        // takes the first button in the section.
        basic.WaitForAssertion(() => Assert.False(basic.Find("button").HasAttribute("disabled")), Wait);
        basic.WaitForAssertion(() => basic.Find("button").Click(), Wait);
        basic.WaitForAssertion(() => AssertToast(L["Settings_Saved"]), Wait);
        Assert.Equal(before, Newtonsoft.Json.JsonConvert.SerializeObject(Gastro.Settings));
    }

    [Fact]
    public void Reservation_settings_and_mandatory_fields_are_saved_and_a_bad_area_code_cannot_be_added()
    {
        var (cut, _, _) = RenderSection<AdmReservations>();
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".mandatory-field")), Wait);

        // The auto-confirm checkbox is matched by exact text, the mandatory email field by
        // Contains, since that row holds more text than its label.
        cut.WaitForAssertion(() => cut.FindAll(".tx-checkbox").First(c => c.TextContent == L["ReservationSettings_AutoConfirm"]).QuerySelector("input")!.Change(true), Wait);
        cut.WaitForAssertion(() => cut.FindAll(".mandatory-field").First(c => c.TextContent.Contains(L["ReservationSettings_MandatoryEmail"])).QuerySelector("input[type=checkbox]")!.Change(true), Wait);

        cut.WaitForAssertion(() => Assert.True(Gastro.Settings.AutoConfirmReservations), Wait);
        // Both changes take effect without a save button, so the store is polled until the server
        // has them.
        cut.WaitForAssertion(() => Assert.True(Gastro.MandatoryFields.Single(f => f.FieldName == "email").Mandatory), Wait);

        // Opening the area-code form goes through Act so the find and the click cannot be split by
        // a render from a server answer.
        Act(cut, () => cut.Find(".area-code-header button").Click());
        cut.WaitForAssertion(() => cut.FindAll(".area-code-add-form input")[0].Change("Österreich"), Wait);
        // A code with a space, "+4 3", must leave the add button disabled; the check on the next
        // line does not wait.
        cut.WaitForAssertion(() => cut.FindAll(".area-code-add-form input")[1].Change("+4 3"), Wait);
        Assert.True(cut.Find(".area-code-add-form button").HasAttribute("disabled"));
        // Without the space, "+43" enables the button, and the added entry must show in the list
        // and in the store with its label.
        cut.WaitForAssertion(() => cut.FindAll(".area-code-add-form input")[1].Change("+43"), Wait);
        Act(cut, () => cut.Find(".area-code-add-form button").Click());
        cut.WaitForAssertion(() => Assert.Contains("+43", cut.Find(".area-code-list").TextContent), Wait);
        Assert.Contains(Gastro.AreaCodes, a => a.PhoneAreaCode == "+43" && a.Label == "Österreich");
    }

    [Fact]
    public void Rooms_tables_and_combinations_are_made_edited_and_deleted_and_an_empty_name_is_refused()
    {
        var (cut, modals, dialog) = RenderSection<AdmRoomAndTables>();
        cut.WaitForAssertion(() => Assert.Contains(L["RoomsAndTables_Empty"], cut.Markup), Wait);

        // A room: first without a name, then named.
        cut.WaitForAssertion(() => cut.FindAll(".header-buttons button")[0].Click(), Wait);
        // Creating without a name must raise the NameRequired toast and keep the modal open, so
        // the name is then typed into the same modal.
        modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
        modals.WaitForAssertion(() => AssertToast(L["NameRequired"]), Wait);
        modals.WaitForAssertion(() => Field(modals, L["Name"]).Change("Saal"), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains("Saal", cut.Find(".room-header").TextContent), Wait);

        // Two tables in it and a combination of both.
        foreach (var (name, max) in new[] { ("T1", "4"), ("T2", "2") })
        {
            // In the header, button 0 adds a room, button 1 a table and button 2 a combination.
            cut.WaitForAssertion(() => cut.FindAll(".header-buttons button")[1].Click(), Wait);
            modals.WaitForAssertion(() => Field(modals, L["Name"]).Change(name), Wait);
            // Each table's maximum is typed as text; "4" must arrive as MaxCapacity 4 for T1.
            modals.WaitForAssertion(() => Field(modals, L["Tables_MaxPersons"]).Change(max), Wait);
            modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("tr"), r => r.TextContent.Contains(name)), Wait);
        }
        cut.WaitForAssertion(() => cut.FindAll(".header-buttons button")[2].Click(), Wait);
        // The combination modal offers one toggle per table, so two toggles mean both tables are
        // there.
        modals.WaitForAssertion(() => Assert.Equal(2, modals.FindAll(".combination-toggle-button").Count), Wait);
        // Act runs synchronously through GetResult, so the captured i is read before the loop
        // moves on; toggles 0 and 1 pick T1 and T2.
        for (var i = 0; i < 2; i++) Act(modals, () => modals.FindAll(".combination-toggle-button")[i].Click());
        modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
        // The combination of both tables is shown as its table names joined by " + ".
        cut.WaitForAssertion(() => Assert.Contains("T1 + T2", cut.Markup), Wait);
        var room = Assert.Single(Gastro.Rooms);
        Assert.Equal(new[] { "T1", "T2" }, room.Tables.Select(t => t.Name));
        Assert.Equal(4, room.Tables[0].MaxCapacity);
        // T2 dragged above T1: T1 closes up behind it.
        cut.InvokeAsync(() => cut.FindComponent<Components.Controls.SortableList<ObveVik.Model.ResAdminTable>>().Instance.OnUpdateJS(1, 0)).GetAwaiter().GetResult();
        // OnUpdateJS(1, 0) moves the item at index 1 to index 0, so T2 gets Order 0 and T1 Order
        // 1; a missing Order maps to -1 and fails the check.
        cut.WaitForAssertion(() => Assert.Equal(new[] { ("T2", 0), ("T1", 1) }, room.Tables.Select(t => (t.Name, t.Order ?? -1))), Wait);

        // T1 seats six from now on; T2 goes, and its combination with it.
        cut.WaitForAssertion(() => Act(cut, () => cut.FindAll("tr").First(r => r.TextContent.Contains("T1")).Click()), Wait);
        modals.WaitForAssertion(() => Field(modals, L["Tables_MaxPersons"]).Change("6"), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Save"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Equal(6, room.Tables.Single(t => t.Name == "T1").MaxCapacity), Wait);
        cut.WaitForAssertion(() => Act(cut, () => cut.FindAll("tr").First(r => r.TextContent.Contains("T2")).Click()), Wait);
        // The left footer button of an edit modal deletes; the dialog then asks, and its Delete
        // button confirms.
        modals.WaitForAssertion(() => modals.Find(".modal-footer-left button").Click(), Wait);
        dialog.WaitForAssertion(() => Button(dialog, L["Delete"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.DoesNotContain("T2", cut.Markup), Wait);
        Assert.Equal("T1", Assert.Single(room.Tables).Name);
        // Deleting T2 must also remove the combination it belonged to.
        Assert.Empty(room.TableCombinations);
    }

    [Fact]
    public void Flags_are_made_renamed_and_deleted()
    {
        var (cut, modals, dialog) = RenderSection<AdmFlags>();
        cut.WaitForAssertion(() => Assert.Contains(L["Flags_Empty"], cut.Markup), Wait);

        // The toolbar button opens the new-flag modal.
        Act(cut, () => cut.Find(".page-toolbar button").Click());
        modals.WaitForAssertion(() => Field(modals, L["Name"]).Change("VIP"), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains("VIP", cut.Find("tbody").TextContent), Wait);

        // Clicking a row opens that flag in the edit modal, where Save replaces Create.
        cut.WaitForAssertion(() => Act(cut, () => cut.FindAll("tbody tr").First(r => r.TextContent.Contains("VIP")).Click()), Wait);
        modals.WaitForAssertion(() => Field(modals, L["Name"]).Change("Stammgast"), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Save"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains("Stammgast", cut.Find("tbody").TextContent), Wait);
        // Renaming must change the one existing flag, not add a second.
        Assert.Equal("Stammgast", Assert.Single(Gastro.Flags).Label);

        cut.WaitForAssertion(() => Act(cut, () => cut.FindAll("tbody tr").First(r => r.TextContent.Contains("Stammgast")).Click()), Wait);
        // Deletion again needs the left footer button and then the dialog's Delete.
        modals.WaitForAssertion(() => modals.Find(".modal-footer-left button").Click(), Wait);
        dialog.WaitForAssertion(() => Button(dialog, L["Delete"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains(L["Flags_Empty"], cut.Markup), Wait);
        Assert.Empty(Gastro.Flags);
    }

    [Fact]
    public async Task Flag_moved_while_searching_goes_before_the_flag_it_was_dropped_on()
    {
        // The four flags are created through the admin API before rendering, with orders 0 to 3.
        foreach (var (label, order) in new[] { ("Allergie", 0), ("VIP", 1), ("Vegan", 2), ("VIP Gold", 3) })
            await new ObveVik.Api.AdminApi().CreateAdminFlagAsync(new ObveVik.Model.ReqAdminFlag(label, "#ff0000", true, order));
        var (cut, _, _) = RenderSection<AdmFlags>();
        // Filtering by "VIP" leaves two rows, "VIP" and "VIP Gold", so the indices the script
        // reports refer to this filtered list.
        cut.WaitForAssertion(() => cut.Find(".page-toolbar input").Input("VIP"), Wait);
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tbody tr").Count), Wait);

        // The script reports the drop in the shown rows: "VIP Gold" onto "VIP".
        await cut.InvokeAsync(() => cut.FindComponent<ValreFen.Components.Controls.SortableList<ObveVik.Model.ResAdminFlag>>().Instance.OnUpdateJS(1, 0));

        // Shown index 1 ("VIP Gold") dropped on shown index 0 ("VIP") must put "VIP Gold" just
        // before "VIP" in the full list: Allergie, VIP Gold, VIP, Vegan, with Vegan moving behind.
        cut.WaitForAssertion(() => Assert.Equal(new[] { "Allergie", "VIP Gold", "VIP", "Vegan" }, Gastro.Flags.OrderBy(f => f.Order).Select(f => f.Label)), Wait);
    }

    [Fact]
    public void Hotel_units_and_their_rooms_are_made_renamed_and_deleted()
    {
        var (cut, modals, dialog) = RenderSection<AdmHotelUnits>();
        cut.WaitForAssertion(() => Assert.Contains(L["Hotel_Empty"], cut.Markup), Wait);

        // Header button 0 adds a hotel unit, button 1 a room in it.
        cut.WaitForAssertion(() => cut.FindAll(".header-buttons button")[0].Click(), Wait);
        modals.WaitForAssertion(() => Field(modals, L["Name"]).Change("Haupthaus"), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains("Haupthaus", cut.Find(".room-header").TextContent), Wait);
        cut.WaitForAssertion(() => cut.FindAll(".header-buttons button")[1].Click(), Wait);
        modals.WaitForAssertion(() => Field(modals, L["Name"]).Change("101"), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("tr"), r => r.TextContent.Contains("101")), Wait);

        cut.WaitForAssertion(() => Act(cut, () => cut.FindAll("tr").First(r => r.TextContent.Contains("101")).Click()), Wait);
        modals.WaitForAssertion(() => Field(modals, L["Name"]).Change("102"), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Save"]).Click(), Wait);
        cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("tr"), r => r.TextContent.Contains("102")), Wait);
        // Exactly one unit must exist, with exactly one room, now named "102".
        Assert.Equal("102", Assert.Single(Assert.Single(Gastro.HotelUnits).HotelRooms).HotelRoomName);

        cut.WaitForAssertion(() => Act(cut, () => cut.FindAll("tr").First(r => r.TextContent.Contains("102")).Click()), Wait);
        modals.WaitForAssertion(() => modals.Find(".modal-footer-left button").Click(), Wait);
        dialog.WaitForAssertion(() => Button(dialog, L["Delete"]).Click(), Wait);
        // Once the last room is deleted, the unit shows its no-rooms text and its room list in the
        // store is empty.
        cut.WaitForAssertion(() => Assert.Contains(L["Hotel_NoRooms"], cut.Markup), Wait);
        Assert.Empty(Gastro.HotelUnits.Single().HotelRooms);
    }

    [Fact]
    public void Print_profile_keeps_its_chosen_columns()
    {
        var (cut, modals, _) = RenderSection<AdmPrintProfiles>();
        // Before the toolbar button is used, the section must have rendered at least once more
        // after its first render.
        cut.WaitForState(() => cut.RenderCount > 1, Wait); // columns and profiles loaded

        Act(cut, () => cut.Find(".page-toolbar button").Click());
        modals.WaitForAssertion(() => Field(modals, L["PrintProfiles_ProfileName"]).Change("Abendliste"), Wait);
        foreach (var column in new[] { L["Print_Col_Start"], L["Persons"] })
            modals.WaitForAssertion(() => modals.FindAll(".modal tbody tr").First(r => r.TextContent.Trim() == column).QuerySelector("input[type=checkbox]")!.Change(true), Wait);
        modals.WaitForAssertion(() => Button(modals, L["Save"]).Click(), Wait);

        cut.WaitForAssertion(() => Assert.Contains("Abendliste", cut.Markup), Wait);
        AssertToast(L["PrintProfiles_Saved"]);
        var profile = Assert.Single(Gastro.PrintProfiles);
        // Only the two ticked columns must be stored on the profile.
        Assert.Equal(2, profile.Columns.Count);

        cut.WaitForAssertion(() => Act(cut, () => cut.FindAll("tbody tr").First(r => r.TextContent.Contains("Abendliste")).Click()), Wait);
        // Reopening the profile must show just those two checked, in the order of the rows in the
        // modal.
        modals.WaitForAssertion(() => Assert.Equal(
            new[] { L["Print_Col_Start"], L["Persons"] },
            modals.FindAll(".modal tbody tr").Where(r => r.QuerySelector("input[type=checkbox]")!.HasAttribute("checked")).Select(r => r.TextContent.Trim())), Wait);
    }

    [Fact]
    public async Task Print_profile_moved_while_searching_goes_before_the_profile_it_was_dropped_on()
    {
        // Three profiles are created through the admin API with orders 0 to 2 and no columns.
        foreach (var (name, order) in new[] { ("Abend", 0), ("Mittag", 1), ("Abend groß", 2) })
            await new ObveVik.Api.AdminApi().CreateAdminListPrintProfileAsync(new ObveVik.Model.ReqAdminListPrintProfile(name, order, []));
        var (cut, _, _) = RenderSection<AdmPrintProfiles>();
        cut.WaitForAssertion(() => cut.Find(".page-toolbar input").Input("Abend"), Wait);
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tbody tr").Count), Wait);

        // The script reports the drop in the shown rows: "Abend groß" onto "Abend".
        await cut.InvokeAsync(() => cut.FindComponent<ValreFen.Components.Controls.SortableList<ObveVik.Model.ResAdminListPrintProfile>>().Instance.OnUpdateJS(1, 0));

        // Filtering by "Abend" shows "Abend" and "Abend groß"; dropping shown index 1 on index 0
        // puts "Abend groß" before "Abend", and "Mittag" moves behind: Abend groß, Abend, Mittag.
        cut.WaitForAssertion(() => Assert.Equal(new[] { "Abend groß", "Abend", "Mittag" }, Gastro.PrintProfiles.OrderBy(p => p.Order).Select(p => p.ProfileName)), Wait);
    }

    [Fact]
    public void Employees_are_made_and_once_there_is_one_changes_ask_for_a_valid_login()
    {
        var (cut, modals, dialog) = RenderSection<AdmEmployees>();
        // The rendered login dialog is set as the app's login dialog, so a login the app asks for
        // appears in this component.
        var login = Render<TxLoginDialog>();
        AppUtils.TxLoginDialogInternal = login.Instance;
        cut.WaitForAssertion(() => Assert.Contains(L["Employees_Empty"], cut.Markup), Wait);
        try
        {
            // Adds an employee through the toolbar modal with the role "Kellner".
            void Add(string first, string last)
            {
                Act(cut, () => cut.Find(".page-toolbar button").Click());
                modals.WaitForAssertion(() => Field(modals, L["FirstName"]).Change(first), Wait);
                modals.WaitForAssertion(() => Field(modals, L["LastName"]).Change(last), Wait);
                Pick(modals, L["Employees_Role"], "Kellner");
                modals.WaitForAssertion(() => Button(modals, L["Create"]).Click(), Wait);
            }
            Add("Anna", "Berger");
            cut.WaitForAssertion(() => Assert.Contains("Anna Berger", cut.Markup), Wait);
            var anna = Assert.Single(Gastro.AdminEmployees);
            // The role picked must give the new employee Permission 2.
            Assert.Equal(2, anna.Permission);

            // Her dialog shows her sign-in key, as a QR code and as text.
            Act(cut, () => cut.FindAll("tbody tr").First(r => r.TextContent.Contains("Anna Berger")).Click());
            string key = null!;
            // The key is the text in the element right after the base64 PNG image, read once the
            // modal has rendered.
            modals.WaitForAssertion(() =>
            {
                var img = modals.Find(".modal img[src^='data:image/png;base64,']");
                key = img.NextElementSibling!.TextContent.Trim();
            }, Wait);
            Assert.Equal(anna.ApiKey, key);
            // The header button closes the modal before the next employee is added.
            Act(modals, () => modals.Find(".modal-header button").Click());

            // Now the server wants to know who makes the next change.
            Add("Ben", "Koch");
            // With one employee present, adding another asks for a login; a wrong key must be
            // refused with the "Anmeldung ungültig." message.
            login.WaitForAssertion(() => login.Find("input").Input("falsch"), Wait);
            login.WaitForAssertion(() => Button(login, L["Login"]).Click(), Wait);
            login.WaitForAssertion(() => Assert.Contains("Anmeldung ungültig.", login.Markup), Wait);
            // Entering the key read from the first employee's dialog must let the pending creation
            // go through.
            login.WaitForAssertion(() => login.Find("input").Input(key), Wait);
            login.WaitForAssertion(() => Button(login, L["Login"]).Click(), Wait);
            cut.WaitForAssertion(() => Assert.Contains("Ben Koch", cut.Markup), Wait);
            Assert.Equal(2, Gastro.AdminEmployees.Count);
        }
        finally
        {
            // Clearing MustLogin in finally stops later tests in the same app from being asked to
            // log in, even if this test fails.
            App.Current!.MustLogin = null;
        }
    }
}
