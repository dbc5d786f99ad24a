/*
 * Tests more settings sections by rendering each with a "modal-root" SectionOutlet beside it, so
 * its modals render inside the same component, then changing a control and polling the restaurant
 * record in Store until the server call has written it. Controls are found as TxInput and
 * TxCheckbox components by their Label parameter rather than through DOM labels, and Button takes
 * the last match so a modal's button wins over a section button with the same text. Toasts are
 * checked through the recorded ShowToast calls. Waits allow twenty seconds, as several sections
 * load in steps.
 */
extern alias basismodul;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Sections;
using ValreFen.Components.Controls;
using ValreFen.Components.Controls.Admin;
using Xunit;

namespace ValreFen.Tests;

/// <summary>
/// The settings sections opening hours, widget, payments, online locks, notifications, text
/// templates, interfaces and server settings, each saved to the server replacement.
/// </summary>
public class SettingsMoreJobTests : AppTestContext
{
    /// <summary>
    /// Upper bound for waits in these tests; a WaitForAssertion without it uses the bUnit default.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

    /// <summary>
    /// The single restaurant the sections act on; First throws if the store is empty.
    /// </summary>
    private basismodul::Basismodul.Gastro G => Store.Gastros.Values.First();

    /// <summary>The section with the outlet its modals render into, as the main layout has it.</summary>
    private static RenderFragment WithModals<T>() where T : IComponent => b =>
    {
        // The section takes sequence number 0 and the outlet 1 and 2, so the outlet and its modals
        // always follow the section's markup.
        b.OpenComponent<T>(0);
        b.CloseComponent();
        b.OpenComponent<SectionOutlet>(1);
        b.AddComponentParameter(2, "SectionName", "modal-root");
        b.CloseComponent();
    };

    /// <summary>
    /// Matches on the component's Label parameter, so the value type T must match the input's
    /// generic type or the component is not found.
    /// </summary>
    private static AngleSharp.Dom.IElement Input<T>(IEnumerable<IRenderedComponent<TxInput<T>>> inputs, string label) =>
        inputs.First(c => c.Instance.Label == label).Find("input");

    private static AngleSharp.Dom.IElement Checkbox(IRenderedComponent<IComponent> cut, string label) =>
        cut.FindComponents<TxCheckbox>().First(c => c.Instance.Label == label).Find("input");

    /// <summary>
    /// Last is used because the outlet renders after the section, so a modal's button comes last
    /// when both carry the same text.
    /// </summary>
    private static AngleSharp.Dom.IElement Button(IRenderedComponent<IComponent> cut, string text) =>
        cut.FindAll("button").Last(b => b.TextContent.Trim() == text);

    /// <summary>Clicks once the element stands, as a section re-renders while it loads.</summary>
    private static void ClickWhenLoaded(IRenderedComponent<IComponent> cut, string selector) =>
        cut.WaitForAssertion(() => cut.Find(selector).Click(), Wait);

    /// <summary>
    /// StartsWith accepts a toast whose text begins with message; a non-string argument gives null
    /// and does not match.
    /// </summary>
    private bool Toasted(string message) =>
        JSInterop.Invocations.Any(i => i.Identifier == "ShowToast" && (i.Arguments[1] as string)?.StartsWith(message) == true);

    [Fact]
    public async Task Opening_hours_period_from_a_chosen_date_is_saved_there_and_the_same_date_again_is_refused()
    {
        // A period from today stands on the server. The section shows its controls once it has
        // loaded, and only then does the wizard start: a load that ended later would drop the new
        // period again.
        G.GeneralTimes.Add(new() { FromDate = DateTime.Today.ToString("yyyy-MM-dd"), Times = new() });
        var cut = Render(WithModals<AdmOpeningHours>());
        cut.WaitForElement("#tour-oh-controls", Wait);
        // The new period starts three weeks from today, which differs from the existing period
        // dated today.
        var from = DateTime.Today.AddDays(21);
        async Task NewPeriodOn(DateTime date)
        {
            ClickWhenLoaded(cut, "#tour-oh-new-period");
            cut.WaitForState(() => cut.FindComponents<TxDateInput>().Any(), Wait);
            // The date is set through the date input's OnDateChanged callback on the renderer's
            // thread rather than typed.
            await cut.InvokeAsync(() => cut.FindComponent<TxDateInput>().Instance.OnDateChanged.InvokeAsync(date));
        }

        await NewPeriodOn(from);
        cut.WaitForAssertion(() => Button(cut, L["Next"]).Click(), Wait);
        cut.WaitForElement(".oh-wizard-option", Wait);
        // The last button in the wizard actions moves on to the day editor.
        cut.WaitForAssertion(() => cut.FindAll(".oh-wizard-actions button").Last().Click(), Wait);
        // Monday gets a slot, then the period is saved.
        cut.WaitForAssertion(() => cut.Find(".oh-day-header").Click(), Wait);
        // Only an enabled save button is clicked, so the wait also covers the slot being added.
        cut.WaitForAssertion(() => cut.Find("#tour-oh-save button:not([disabled])").Click(), Wait);

        cut.WaitForAssertion(() =>
        {
            var period = Assert.Single(G.GeneralTimes, p => p.FromDate == from.ToString("yyyy-MM-dd"));
            // Weekday 1 is Monday, the day that got the slot.
            Assert.Equal(1, Assert.Single(period.Times).Weekday);
        }, Wait);

        // A second period on the same date must be refused with the already-exists text and a
        // disabled Next button.
        await NewPeriodOn(from);
        cut.WaitForAssertion(() => Assert.Contains(L["OpeningHours_AlreadyExists"], cut.Markup));
        Assert.True(Button(cut, L["Next"]).HasAttribute("disabled"));
    }

    [Fact]
    public void Date_picker_confirms_no_day_before_its_first_allowed_day()
    {
        DateTime? picked = null;
        var cut = Render<TxDatePicker>(p => p
            .Add(x => x.InitialDate, new DateTime(2030, 5, 15))
            .Add(x => x.MinDate, new DateTime(2030, 5, 1))
            .Add(x => x.OnDateSelected, d => picked = d));
        // 1 May 2030 is a Wednesday: the grid starts with 29 and 30 April.
        AngleSharp.Dom.IElement Day(int cell) => cut.FindAll(".datepicker-grid > div:not(.datepicker-day-header)")[cell];
        // With May 1 on a Wednesday, cells 0 and 1 are 29 and 30 April, so cell 2 is 1 May.
        Assert.Equal("29", Day(0).TextContent);

        cut.InvokeAsync(() => Day(0).Click()).GetAwaiter().GetResult();
        // 29 April lies before MinDate, so clicking it must not call OnDateSelected.
        Assert.Null(picked);
        cut.InvokeAsync(() => Day(2).Click()).GetAwaiter().GetResult();
        cut.WaitForAssertion(() => Assert.Equal(new DateTime(2030, 5, 1), picked), Wait);
    }

    [Fact]
    public void Place_card_is_draggable_and_a_position_typed_with_a_decimal_comma_is_saved()
    {
        // Selecting a card element shows its position field.
        var cut = Render(WithModals<AdmPlaceCardSettings>());

        ClickWhenLoaded(cut, ".pc-element-item");
        cut.WaitForAssertion(() => Input(cut.FindComponents<TxInput<string>>(), L["PlaceCard_Position"]).Change("12,5"), Wait);
        cut.WaitForAssertion(() => Button(cut, L["Save"]).Click(), Wait);
        // "12,5" typed with a decimal comma must be stored as the string "12.5".
        cut.WaitForAssertion(() => Assert.Equal("12.5", G.PlaceCard.SalutationPositionInMm), Wait);
        // The card's drag script was started once the card was there.
        Assert.Single(JSInterop.Invocations["PlaceCardEditor.init"]);
    }

    [Fact]
    public async Task Widget_needs_the_server_settings_then_saves_its_settings()
    {
        var unset = Render<AdmWidget>();
        // Without an online server name and id the widget shows only its not-configured text.
        unset.WaitForAssertion(() => Assert.Contains(L["Widget_NotConfigured"], unset.Markup), Wait);

        (G.Settings.OnlineServerName, G.Settings.OnlineGastroId) = ("https://online.example/2.2/", "4711");
        // After the server settings are set, the admin settings are fetched again before the
        // second render, which then shows the widget form.
        await AppUtils.GetAdminSettingsAsync(true);
        var cut = Render<AdmWidget>();
        cut.WaitForState(() => cut.FindComponents<TxInput<int?>>().Any(c => c.Instance.Label == L["Widget_MaxGroupSize"]), Wait);
        Input(cut.FindComponents<TxInput<int?>>(), L["Widget_MaxGroupSize"]).Change("8");

        // The group size change is saved without a button, so the store is polled until one widget
        // has 8.
        cut.WaitForAssertion(() => Assert.Contains(G.Widget.Values, w => w.MaxGroupSize == 8), Wait);
    }

    [Fact]
    public void Payments_amount_typed_in_euros_is_saved_in_cents()
    {
        var cut = Render(WithModals<AdmPayments>());
        cut.WaitForState(() => cut.FindComponents<TxCheckbox>().Any(), Wait);
        Checkbox(cut, L["Payments_Enable"]).Change(true);
        // "12,50" euros must be stored as 1250, the amount times 100 in cents.
        Input(cut.FindComponents<TxInput<decimal?>>(), L["Payments_AmountEur"]).Change("12,50");

        cut.WaitForAssertion(() =>
        {
            Assert.True(G.Settings.PaymentFunctionActive);
            Assert.Equal(1250, G.Settings.PaymentAmount);
        }, Wait);
    }

    [Fact]
    public void Online_locks_refuse_more_incoming_than_concurrent_then_save_the_selected_slots()
    {
        var cut = Render(WithModals<AdmLocks>());
        // The cell titles name weekday and time, so this selects the 14:00 slot on Monday and
        // Tuesday.
        ClickWhenLoaded(cut, ".lock-cell[title='Mo 14:00']");
        ClickWhenLoaded(cut, ".lock-cell[title='Di 14:00']");
        cut.FindAll("button").First(b => b.TextContent.StartsWith(L["Locks_EditSelected"])).Click();
        void Limits(string incoming, string concurrent)
        {
            // The modal has two number inputs: the first for incoming, the second for concurrent.
            var inputs = cut.WaitForElements(".modal input[type=number]", Wait);
            inputs[0].Change(incoming);
            cut.FindAll(".modal input[type=number]")[1].Change(concurrent);
            Button(cut, L["Apply"]).Click();
        }

        // 5 incoming against 3 concurrent must be refused with a toast, and no day may be stored.
        Limits("5", "3");
        cut.WaitForAssertion(() => Assert.True(Toasted(L["Locks_IncomingMustBeLessThanConcurrent"])));
        Assert.Empty(G.OnlineLock.Days);

        // 2 against 4 is accepted: weekdays 1 and 2 must get the 14:00 slot with both values, and
        // weekday 3 must stay empty.
        Limits("2", "4");
        cut.WaitForAssertion(() =>
        {
            foreach (var day in new[] { 1, 2 })
                Assert.Contains(G.OnlineLock.Days.Single(d => d.Weekday == day).Times, t => t.StartTime == "14:00" && t.IncomingValue == 2 && t.ConcurrentValue == 4);
            Assert.Empty(G.OnlineLock.Days.Single(d => d.Weekday == 3).Times);
        }, Wait);
    }

    [Fact]
    public void Notifications_reminder_switched_on_is_saved()
    {
        var cut = Render(WithModals<AdmNotifications>());
        cut.WaitForState(() => cut.FindComponents<TxCheckbox>().Any(c => c.Instance.Label == L["Notifications_EnableReminder"]), Wait);
        // The reminder is saved as soon as the checkbox changes.
        Checkbox(cut, L["Notifications_EnableReminder"]).Change(true);

        cut.WaitForAssertion(() => Assert.True(G.Settings.EnableReminder), Wait);
    }

    [Fact]
    public void Text_template_needs_a_name_then_is_listed_renamed_and_deleted()
    {
        var cut = Render(WithModals<AdmNotificationTemplates>());
        var dialog = RenderDialog();
        ClickWhenLoaded(cut, ".tx-add-button");
        cut.WaitForState(() => cut.FindComponents<TxInput<string>>().Any(c => c.Instance.Label == L["Templates_Name"]), Wait);
        // Saving without a name must raise the name-required toast and store no template.
        Button(cut, L["Save"]).Click();
        cut.WaitForAssertion(() => Assert.True(Toasted(L["Templates_NameRequired"])));
        Assert.Empty(G.Templates);

        Input(cut.FindComponents<TxInput<string>>(), L["Templates_Name"]).Change("Geburtstag");
        Button(cut, L["Save"]).Click();
        cut.WaitForAssertion(() => Assert.Equal("Geburtstag", Assert.Single(G.Templates).TemplateName), Wait);
        ClickWhenLoaded(cut, "tbody tr");
        // The edit form is filled only after its Name input shows the stored name; typing earlier
        // could be overwritten when it loads.
        cut.WaitForState(() => cut.FindComponents<TxInput<string>>().Any(c => c.Instance.Label == L["Templates_Name"] && c.Instance.Value == "Geburtstag"), Wait);
        Input(cut.FindComponents<TxInput<string>>(), L["Templates_Name"]).Change("Geburtstagsgruß");
        Button(cut, L["Save"]).Click();
        cut.WaitForAssertion(() => Assert.Equal("Geburtstagsgruß", Assert.Single(G.Templates).TemplateName), Wait);

        ClickWhenLoaded(cut, $"tbody button[title='{L["Delete"]}']");
        // The delete button in the row asks first; the dialog's confirming button deletes.
        dialog.WaitForElement("button.c4").Click();
        cut.WaitForAssertion(() => Assert.Empty(G.Templates), Wait);
    }

    [Fact]
    public void Interface_to_the_cash_register_switched_on_is_saved()
    {
        var cut = Render(WithModals<AdmInterface>());
        cut.WaitForState(() => cut.FindComponents<TxCheckbox>().Any(), Wait);
        // The cash-register interface is saved as soon as its checkbox changes.
        Checkbox(cut, L["Interface_CashRegister"]).Change(true);

        cut.WaitForAssertion(() => Assert.True(G.Settings.InterfaceToCashRegisterSystem), Wait);
    }

    [Fact]
    public void Server_settings_refuse_a_wrong_password_then_save_the_online_server()
    {
        var cut = Render(WithModals<AdmServerSettings>());
        // A wrong password must show the wrong-password text in the gate's error element.
        cut.WaitForElement(".login-gate-form input").Change("falsch");
        cut.Find(".login-gate-form").Submit();
        cut.WaitForAssertion(() => Assert.Contains(L["ServerSettings_WrongPassword"], cut.Find(".login-gate-error").TextContent));

        // Submitting the password the gate accepts opens the server form, whose name and id fields
        // are then saved.
        cut.Find(".login-gate-form input").Change($"Selretor{DateTime.Now.Day:00}");
        cut.Find(".login-gate-form").Submit();
        cut.WaitForState(() => cut.FindComponents<TxInput<string>>().Any(c => c.Instance.Label == L["ServerSettings_OnlineServerName"]), Wait);
        Input(cut.FindComponents<TxInput<string>>(), L["ServerSettings_OnlineServerName"]).Change("https://online.example/2.2/");
        Input(cut.FindComponents<TxInput<string>>(), L["ServerSettings_OnlineGastroId"]).Change("4711");
        Button(cut, L["Save"]).Click();

        cut.WaitForAssertion(() =>
        {
            Assert.Equal("https://online.example/2.2/", G.Settings.OnlineServerName);
            Assert.Equal("4711", G.Settings.OnlineGastroId);
        }, Wait);
    }
}
