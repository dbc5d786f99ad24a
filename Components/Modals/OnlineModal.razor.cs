/*
 * Shows online reservations that still wait for a decision and online cancellations in two tabs
 * inside a ModalBase dialog, with the whole render tree built in code. Show resets the tab, opens
 * the dialog and loads both lists through the reservations API, and a spinner replaces the list
 * while they load. Row buttons lead to JumpTo, ConfirmAsync, RejectAsync or MarkSeen. Confirm and
 * reject both pass through the captured ConfirmReservationModal before the server call. A
 * successful action removes the row from its in-memory list and raises OnReservationChanged, so
 * the host page can refresh.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Helper;
using ValreFen.Components.Services;

namespace ValreFen.Components.Modals
{
    /// <summary>
    /// Online bookings that wait for the restaurant: unconfirmed online reservations (confirm,
    /// with tables assigned automatically when none are set, or reject) and online cancellations
    /// (mark as seen). Each entry can be shown in the plan.
    /// </summary>
    public class OnlineModal : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; } = null!;
        [Inject] private ReservationService ReservationService { get; set; } = null!;

        /// <summary>Raised after a reservation was confirmed, rejected or got tables.</summary>
        [Parameter] public EventCallback OnReservationChanged { get; set; }
        /// <summary>Asks the page to show a reservation: (date, reservation id, prefer the plan view).</summary>
        [Parameter] public EventCallback<(DateTime, int?, bool)> OnJumpRequested { get; set; }

        /// <summary>
        /// Both dialog references are filled by AddComponentReferenceCapture in BuildRenderTree, so
        /// they stay null until the component has rendered once; Show and every button handler rely
        /// on them.
        /// </summary>
        private ModalBase<bool> MBase = null!;
        private ConfirmReservationModal ConfirmModal = null!;
        private readonly ReservationsApi api = new();

        /// <summary>
        /// Holds "unconfirmed" or "canceled"; RenderBody shows the Unconfirmed list for any value
        /// other than "canceled".
        /// </summary>
        private string activeTab = "unconfirmed";
        private bool isLoading;
        /// <summary>
        /// LoadAsync replaces both lists wholesale, while SendDecisionAsync and MarkSeenCall remove
        /// single entries in place; rows are keyed by these object instances.
        /// </summary>
        private List<ResReservation> Unconfirmed = new();
        private List<ResReservation> Canceled = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<bool>>(0);
            builder.AddComponentParameter(1, "Class", "modal--md");
            builder.AddAttribute(2, "Header", (RenderFragment)(header => header.AddContent(3, L["Online_Reservations"])));
            builder.AddAttribute(4, "Body", (RenderFragment)RenderBody);
            builder.AddAttribute(5, "Footer", (RenderFragment)(footer =>
            {
                footer.OpenElement(6, "div");
                footer.AddAttribute(7, "class", "modal-footer-left");
                // The bulk button appears only on the cancellations tab and only when at least one
                // cancellation is listed.
                if (activeTab == "canceled" && Canceled.Count > 0)
                {
                    footer.OpenElement(8, "button");
                    footer.AddAttribute(9, "class", "btn");
                    footer.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MarkAllSeen));
                    footer.AddContent(11, L["Online_MarkAllSeen"]);
                    footer.CloseElement();
                }
                footer.CloseElement();
                footer.OpenElement(12, "div");
                footer.AddAttribute(13, "class", "modal-footer-right");
                footer.OpenElement(14, "button");
                footer.AddAttribute(15, "class", "btn");
                footer.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.Close()));
                footer.AddContent(17, L["Close"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(18, value => MBase = (ModalBase<bool>)value);
            builder.CloseComponent();

            // Rendered as a sibling of the main dialog with no parameters; only its captured
            // reference is used, by SendDecisionAsync.
            builder.OpenComponent<ConfirmReservationModal>(19);
            builder.AddComponentReferenceCapture(20, value => ConfirmModal = (ConfirmReservationModal)value);
            builder.CloseComponent();
        }

        private void RenderBody(RenderTreeBuilder body)
        {
            body.OpenElement(0, "div");
            body.AddAttribute(1, "class", "sub-tabs");
            // Tab counts are read from the current list sizes on each render, so they drop as rows
            // are handled.
            RenderTab(body, 2, "unconfirmed", L["Online_Reservations"], Unconfirmed.Count);
            RenderTab(body, 3, "canceled", L["Online_Canceled"], Canceled.Count);
            body.CloseElement();

            // During loading the tabs stay visible, but the spinner takes the place of the table
            // or the empty message.
            if (isLoading)
            {
                body.AddMarkupContent(4, "<div class=\"page-loading\"><span class=\"spinner\"></span></div>");
                return;
            }

            var list = activeTab == "canceled" ? Canceled : Unconfirmed;
            if (list.Count == 0)
            {
                body.OpenElement(5, "div");
                body.AddAttribute(6, "class", "page-empty small");
                body.AddContent(7, activeTab == "canceled" ? L["Online_NoCanceled"] : L["Online_NoUnconfirmed"]);
                body.CloseElement();
                return;
            }

            body.OpenElement(8, "table");
            body.OpenElement(9, "tbody");
            foreach (var r in list)
            {
                var res = r;
                body.OpenElement(10, "tr");
                // Keying each row by its reservation instance means that removing one entry does
                // not make Blazor reuse the following rows' elements and click handlers for
                // different reservations.
                body.SetKey(res);
                body.OpenElement(11, "td");
                // When ParseTxDate cannot read the stored date, the raw Date string is shown next
                // to the start time instead.
                body.AddContent(12, (AppUtils.ParseTxDate(res.Date) is DateTime d ? AppUtils.FormatUserDate(d) : res.Date) + " " + res.StartTime);
                body.CloseElement();
                body.OpenElement(13, "td");
                // Trim drops the separating space when a name part is missing; a reservation
                // without a contact shows an empty cell.
                body.AddContent(14, $"{res.Contact?.FirstName} {res.Contact?.LastName}".Trim());
                body.CloseElement();
                body.OpenElement(15, "td");
                body.AddContent(16, $"{res.NumPeople} {L["Persons"]}");
                body.CloseElement();
                body.OpenElement(17, "td");
                body.AddContent(18, string.Join(", ", res.Tables?.Select(t => t.Name) ?? Enumerable.Empty<string>()));
                body.CloseElement();
                body.OpenElement(19, "td");
                body.AddAttribute(20, "class", "td-icons");
                AddButton(body, 21, "mdi-calendar-search", L["Online_ShowInPlan"], "btn btn-icon", () => JumpTo(res));
                if (activeTab == "canceled")
                {
                    AddButton(body, 22, "mdi-eye-check-outline", L["Online_MarkAsSeen"], "btn btn-icon", () => MarkSeen(res));
                }
                else
                {
                    // A null Tables list makes the comparison false, so it counts as having no
                    // tables, and the button title switches to the assign-and-confirm text,
                    // matching the branch taken in ConfirmAsync.
                    bool hasTables = res.Tables?.Count > 0;
                    AddButton(body, 23, "mdi-check", hasTables ? L["Online_Confirm"] : L["Online_AssignAndConfirm"], "btn btn-icon", () => ConfirmAsync(res));
                    AddButton(body, 24, "mdi-close", L["Online_Reject"], "btn btn-icon btn-danger-icon", () => RejectAsync(res));
                }
                body.CloseElement();
                body.CloseElement();
            }
            body.CloseElement();
            body.CloseElement();
        }

        private void RenderTab(RenderTreeBuilder b, int sequence, string tab, string label, int count)
        {
            // The region gives each tab its own sequence space, so the fixed inner numbers 0 to 3
            // do not clash between the two calls made at sequences 2 and 3.
            b.OpenRegion(sequence);
            b.OpenElement(0, "button");
            b.AddAttribute(1, "class", "sub-tab " + (activeTab == tab ? "active" : ""));
            b.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => activeTab = tab));
            b.AddContent(3, $"{label} ({count})");
            b.CloseElement();
            b.CloseRegion();
        }

        /// <summary>
        /// Wraps each icon button in its own region for the same reason as RenderTab; the icon
        /// class is written into raw markup.
        /// </summary>
        private void AddButton(RenderTreeBuilder b, int sequence, string icon, string title, string cssClass, Func<Task> onClick)
        {
            b.OpenRegion(sequence);
            b.OpenElement(0, "button");
            b.AddAttribute(1, "class", cssClass);
            b.AddAttribute(2, "title", title);
            b.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            b.AddMarkupContent(4, $"<i class=\"mdi {icon}\"></i>");
            b.CloseElement();
            b.CloseRegion();
        }

        /// <summary>Opens the dialog with fresh lists; completes when it is closed.</summary>
        public async Task Show()
        {
            // Reset before opening, so every opening starts on the unconfirmed list.
            activeTab = "unconfirmed";
            // The dialog's task is started but not awaited yet, so loading runs while the dialog
            // is already visible; it is awaited only after loading has finished.
            var showTask = MBase.Show();
            await LoadAsync();
            await showTask;
        }

        private async Task LoadAsync()
        {
            // StateHasChanged is needed here because this runs outside an event handler, so the
            // spinner would not appear otherwise.
            isLoading = true;
            StateHasChanged();
            try
            {
                // A null result becomes an empty list; the two calls run one after the other, and
                // the finally block clears the spinner even if one of them throws.
                Unconfirmed = await AppUtils.ApiCall(() => api.GetUnconfirmedOnlineReservationsAsync()) ?? new();
                Canceled = await AppUtils.ApiCall(() => api.GetOnlineCancellationsAsync()) ?? new();
            }
            finally
            {
                isLoading = false;
                StateHasChanged();
            }
        }

        private async Task JumpTo(ResReservation r)
        {
            var date = AppUtils.ParseTxDate(r.Date);
            // An unreadable date makes the button do nothing, and the dialog stays open.
            if (date == null) return;
            // The dialog is closed before the jump is requested, so the page can show the
            // reservation.
            await MBase.Close();
            // Canceled reservations are not in the plan, so they are shown in the list.
            await OnJumpRequested.InvokeAsync((date.Value, r.Id, activeTab != "canceled"));
        }

        private async Task ConfirmAsync(ResReservation r)
        {
            // True when Tables is null or empty; only then are tables assigned automatically.
            if (!(r.Tables?.Count > 0))
            {
                // With persist set, the assignment is saved before the confirmation dialog opens,
                // so it stays even if that dialog is later dismissed; this is why the change event
                // is raised inside this branch.
                var assigned = await ReservationService.AutoAssignAsync(r, persist: true);
                // A failed assignment or an empty main table set shows an info toast and stops
                // without opening the confirmation dialog.
                if (!assigned.Success || assigned.Main.Count == 0)
                {
                    await AppUtils.ShowToast(L["Error"], L["Online_NoTableCombination"], AppUtils.ToastType.Info);
                    return;
                }
                // Updating the local reservation lets the row show the new tables and passes them
                // on to the confirmation dialog.
                r.Tables = assigned.Main;
                r.TablesAlternative = assigned.Alt;
                await OnReservationChanged.InvokeAsync();
            }
            await SendDecisionAsync(r, true, L["Online_ConfirmFailed"]);
        }

        private Task RejectAsync(ResReservation r) => SendDecisionAsync(r, false, L["Online_RejectFailed"]);

        /// <summary>
        /// Confirming and rejecting both go through the confirmation dialog (texts, channels) and
        /// the confirm call, as in the reservation list's context menu.
        /// </summary>
        private async Task SendDecisionAsync(ResReservation r, bool confirm, string failedText)
        {
            var confirmation = await ConfirmModal.Show(r, confirm);
            // A null result means the user dismissed the dialog, so nothing is sent.
            if (confirmation == null) return;
            // The call takes no confirm flag: only the dialog's result and the reservation id are
            // sent, for both confirming and rejecting.
            var change = await AppUtils.ApiCall(async () => await api.ConfirmReservationAsync(confirmation, r.Id));
            // A null response, or Success being false or null, counts as failure; the server's
            // message is preferred over the caller's fallback text.
            if (change?.Success != true)
            {
                await AppUtils.ShowToast(L["Error"], change?.ErrorMessage ?? failedText, AppUtils.ToastType.Info);
                return;
            }
            // The entry is removed only after server success, so a failed decision leaves the row
            // in place for another try.
            Unconfirmed.Remove(r);
            await OnReservationChanged.InvokeAsync();
            StateHasChanged();
        }

        private async Task<bool> MarkSeenCall(ResReservation r)
        {
            // No toast here: MarkSeen and MarkAllSeen report the result themselves, and a failed
            // entry stays in Canceled.
            var res = await AppUtils.ApiCall(async () => await api.MarkOnlineCancellationSeenAsync(r.Id));
            if (res?.Success != true) return false;
            Canceled.Remove(r);
            return true;
        }

        private async Task MarkSeen(ResReservation r)
        {
            var ok = await MarkSeenCall(r);
            await AppUtils.ShowToast(ok ? L["Online_Canceled"] : L["Error"], ok ? L["Online_MarkedAsSeen"] : L["Online_MarkFailed"], AppUtils.ToastType.Info);
            if (ok) await OnReservationChanged.InvokeAsync();
        }

        private async Task MarkAllSeen()
        {
            int failed = 0;
            // The loop iterates over a copy because MarkSeenCall removes entries from Canceled.
            // Calls run one after another, and failures are only counted: with five entries and
            // two failures, the partial toast appears and two rows remain. The change event is
            // raised even when every call failed.
            foreach (var r in Canceled.ToList())
                if (!await MarkSeenCall(r)) failed++;
            await AppUtils.ShowToast(L["Online_Canceled"], failed == 0 ? L["Online_MarkedAllSeen"] : L["Online_MarkedPartially"], AppUtils.ToastType.Info);
            await OnReservationChanged.InvokeAsync();
        }
    }
}
