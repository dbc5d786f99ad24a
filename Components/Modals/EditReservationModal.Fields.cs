/*
 * Handles the edit actions and builds two render fragments for the reservation edit modal, all
 * working on the shared Reservation object and the component's search, series and saving state.
 * Small setters write edited values straight into Reservation or its Contact. The shift methods
 * step the date, time and head count through ParsedDate, AdjustTime and AdjustNumPeople.
 * RenderContactSearchResults draws searchResults as clickable rows that hand a contact to
 * SelectContact, and RenderFooter draws the tab bar and a save area that depends on the cancel
 * state, CanConfirmReservation, isSaving and any pending series dates. SendFunctionSheetEmail
 * takes HTML from the editor stored by SetReference and mails it to the contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using ValreFen.Components.Services;
using ValreFen.Components.Helper;
using ValreFen.Components.Controls;
using ObveVik.Api;
using ObveVik.Model;
using RestSharp;

namespace ValreFen.Components.Modals
{
    public partial class EditReservationModal : ComponentBase
    {
        #region Methods
        private void ShiftDateLeft()
        {
             // Steps one calendar day back by assigning a new value to ParsedDate, not by changing
             // Reservation directly.
             ParsedDate = ParsedDate.AddDays(-1);
        }
        
        private void ShiftDateRight()
        {
             ParsedDate = ParsedDate.AddDays(1);
        }
        
        private async Task ShiftTimeLeft()
        {
             // The step size is set here: each click passes -15 to AdjustTime and ShiftTimeRight
             // passes +15, so two clicks left and one right give a net -15.
             await AdjustTime(-15);
        }

        private async Task ShiftTimeRight()
        {
             await AdjustTime(15);
        }

        /// <summary>
        /// SetNumPeople and SetNumChildren accept null, so clearing an input stores null rather
        /// than zero, while the shift methods below go through AdjustNumPeople in steps of one.
        /// </summary>
        private void SetNumPeople(int? value) => Reservation.NumPeople = value;
        private void SetNumChildren(int? value) => Reservation.NumChildren = value;
        private void ShiftNumPeopleDown() => AdjustNumPeople(-1);
        private void ShiftNumPeopleUp() => AdjustNumPeople(1);
        private void SetNote(string value) => Reservation.Note = value;
        private void SetPaymentRequiredNull(bool? value) => Reservation.PaymentRequired = value;
        private void SetPaymentRequired(bool? value) => Reservation.PaymentRequired = value;
        /// <summary>
        /// The text passed by the event is discarded; the search text is kept in contactSearchText,
        /// which SetContactSearchText sets.
        /// </summary>
        private async Task OnSearchContactsBtnClick(string text) => await SearchContacts();
        private void SetContactSearchText(string value) => contactSearchText = value;
        /// <summary>
        /// Uses a new empty list rather than null, so RenderContactSearchResults can still
        /// enumerate it and draws a table with no rows.
        /// </summary>
        private void ClearList() => searchResults = new();

        /// <summary>
        /// Each sequence number belongs to one call site, so the renderer can match frames between
        /// renders; a newly added element needs its own unused number, and the numbers inside the
        /// conditional branches stay fixed whether or not the branch runs.
        /// </summary>
        private void RenderContactSearchResults(RenderTreeBuilder builder)
        {
            builder.OpenElement(260, "table");
            builder.AddAttribute(261, "style", "grid-template-columns:minmax(200px, 1fr) minmax(200px, 1fr)");
            builder.AddAttribute(262, "b-vebe4uw0tl");
            foreach (var contact in searchResults)
            {
                builder.OpenElement(263, "tr");
                builder.AddAttribute(264, "class", "tx-search-item");
                // The lambda captures the foreach variable, which C# creates fresh on each
                // iteration, so every row's click passes its own contact to SelectContact and not
                // the last one in the list.
                builder.AddAttribute(265, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectContact(contact)));
                builder.AddAttribute(266, "b-vebe4uw0tl");
                builder.OpenElement(267, "td");
                builder.AddAttribute(268, "style", "width:200px;");
                builder.AddAttribute(269, "b-vebe4uw0tl");
                builder.OpenElement(270, "b");
                builder.AddAttribute(271, "b-vebe4uw0tl");
                builder.AddContent(272, contact.LastName);
                builder.CloseElement();
                builder.AddMarkupContent(273, "<br b-vebe4uw0tl>");
                builder.AddContent(274, contact.FirstName);
                builder.CloseElement();
                builder.AddMarkupContent(275, "\r\n                                                                ");
                builder.OpenElement(276, "td");
                builder.AddAttribute(277, "style", "width:250px;");
                builder.AddAttribute(278, "b-vebe4uw0tl");
                // The phone appears as area code, slash and national number only when the national
                // number is non-empty, so a contact with only an area code shows no phone at all.
                if (!string.IsNullOrEmpty(contact.MobileNationalNumber))
                {
                    builder.AddContent(279, contact.MobileAreaCode);
                    builder.AddMarkupContent(280, "<span b-vebe4uw0tl>/</span>");
                    builder.AddContent(281, contact.MobileNationalNumber);
                    builder.AddMarkupContent(282, "<br b-vebe4uw0tl>");
                }
                // The email follows the phone's line break, or stands alone in the cell when no
                // phone was written.
                if (!string.IsNullOrEmpty(contact.Email))
                {
                    builder.AddContent(283, contact.Email);
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private void SetSalutation(string value) => Reservation.Contact.Salutation = value;
        private void SetCompanyName(string value) => Reservation.Contact.CompanyName = value;
        private void SetFirstName(string value) => Reservation.Contact.FirstName = value;
        private void SetLastName(string value) => Reservation.Contact.LastName = value;
        private void SetMobileAreaCode(string value) => Reservation.Contact.MobileAreaCode = value;
        private void SetMobileNationalNumber(string value) => Reservation.Contact.MobileNationalNumber = value;
        private void SetEmail(string value) => Reservation.Contact.Email = value;
        /// <summary>
        /// Birthday is stored as the string that AppUtils.FormatTxDate returns, not as the DateTime
        /// itself.
        /// </summary>
        private void SetBirthday(DateTime date) => Reservation.Contact.Birthday = AppUtils.FormatTxDate(date);
        private void SetNotes(string value) => Reservation.Contact.Note = value;
        /// <summary>
        /// A null IsRequest counts as false, so the first toggle from null stores true; after that,
        /// each toggle flips the value.
        /// </summary>
        private void ToggleIsRequest() => Reservation.IsRequest = !Reservation.IsRequest.GetValueOrDefault();
        /// <summary>
        /// Receives the editor component instance; the value must be a FunctionSheetEditor or the
        /// cast throws, and SendFunctionSheetEmail refuses to send while this field is null.
        /// </summary>
        private void SetReference(object value) => functionSheetEditor = (FunctionSheetEditor)value;

        /// <summary>
        /// Renders a four-button tab bar followed by an action area whose content depends on the
        /// reservation's cancel state.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(501, "ul");
            builder.AddAttribute(502, "class", "tab-menu");
            builder.AddAttribute(503, "style", "gap:0");
            builder.AddAttribute(504, "b-vebe4uw0tl");

            builder.OpenElement(505, "li");
            builder.AddAttribute(506, "class", "tab-menu-item");
            builder.AddAttribute(507, "b-vebe4uw0tl");
            builder.OpenElement(508, "button");
            builder.AddAttribute(509, "type", "button");
            // IsActive decides which tab gets the active class; for the others the class value
            // only has a trailing space, which has no effect in HTML.
            builder.AddAttribute(510, "class", "tab-menu-button " + (IsActive("main") ? "active" : null));
            builder.AddAttribute(511, "style", "text-align:center; padding:0");
            builder.AddAttribute(512, "title", L["Reservation"]);
            builder.AddAttribute(513, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToMain));
            builder.AddAttribute(514, "b-vebe4uw0tl");
            builder.AddMarkupContent(515, "<i class=\"mdi mdi-home\" b-vebe4uw0tl></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(516, "\r\n\r\n            ");

            builder.OpenElement(517, "li");
            builder.AddAttribute(518, "class", "tab-menu-item");
            builder.AddAttribute(519, "b-vebe4uw0tl");
            builder.OpenElement(520, "button");
            builder.AddAttribute(521, "type", "button");
            builder.AddAttribute(522, "class", "tab-menu-button " + (IsActive("contact") ? "active" : null));
            builder.AddAttribute(523, "style", "text-align:center; padding:0");
            builder.AddAttribute(524, "title", L["Contact"]);
            builder.AddAttribute(525, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToContact));
            builder.AddAttribute(526, "b-vebe4uw0tl");
            builder.AddMarkupContent(527, "<i class=\"mdi mdi-account\" b-vebe4uw0tl></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(528, "\r\n\r\n            \r\n\r\n            ");

            builder.OpenElement(529, "li");
            builder.AddAttribute(530, "class", "tab-menu-item");
            builder.AddAttribute(531, "b-vebe4uw0tl");
            builder.OpenElement(532, "button");
            builder.AddAttribute(533, "type", "button");
            builder.AddAttribute(534, "class", "tab-menu-button " + (IsActive("series") ? "active" : null));
            builder.AddAttribute(535, "style", "text-align:center; padding:0");
            builder.AddAttribute(536, "title", L["Res_Series"]);
            // The async lambda awaits SwitchToSeries, so the event callback receives a task and
            // waits for the switch to finish.
            builder.AddAttribute(537, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                await SwitchToSeries();
            }));
            builder.AddAttribute(538, "b-vebe4uw0tl");
            builder.AddMarkupContent(539, "<i class=\"mdi mdi-repeat\" b-vebe4uw0tl></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(540, "\r\n\r\n            ");

            builder.OpenElement(541, "li");
            builder.AddAttribute(542, "class", "tab-menu-item");
            builder.AddAttribute(543, "b-vebe4uw0tl");
            builder.OpenElement(544, "button");
            builder.AddAttribute(545, "type", "button");
            builder.AddAttribute(546, "class", "tab-menu-button " + (IsActive("log") ? "active" : null));
            builder.AddAttribute(547, "style", "text-align:center; padding:0");
            builder.AddAttribute(548, "title", L["Res_Log"]);
            builder.AddAttribute(549, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToLog));
            builder.AddAttribute(550, "b-vebe4uw0tl");
            builder.AddMarkupContent(551, "<i class=\"mdi mdi-history\" b-vebe4uw0tl></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(552, "\r\n\r\n\r\n\r\n        \r\n        ");

            builder.OpenElement(553, "div");
            builder.AddAttribute(554, "style", "display: flex; gap: 5px; justify-self: end;");
            builder.AddAttribute(555, "b-vebe4uw0tl");
            // The ! applies to a nullable bool, so a null Reservation makes the whole expression
            // null and ?? true picks the editable branch; a loaded reservation is editable only
            // when Type.IsCanceled() returns false, and a canceled one gets the read-only message.
            if (!Reservation?.Type.IsCanceled() ?? true)
            {
                if (CanConfirmReservation)
                {
                    builder.OpenElement(556, "button");
                    builder.AddAttribute(557, "type", "button");
                    builder.AddAttribute(558, "class", "btn btn-primary");
                    builder.AddAttribute(559, "style", "width:100%");
                    builder.AddAttribute(560, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndConfirm));
                    builder.AddAttribute(561, "title", L["Res_SaveAndConfirm"]);
                    builder.AddAttribute(562, "b-vebe4uw0tl");
                    // While isSaving is set, both buttons show a spinner in place of their icon;
                    // only their content changes.
                    if (isSaving)
                    {
                        builder.AddMarkupContent(563, "<div class=\"spinner small\" b-vebe4uw0tl></div>");
                    }
                    else
                    {
                        builder.AddMarkupContent(564, "<i class=\"mdi mdi-send\" b-vebe4uw0tl></i>");
                    }
                    builder.CloseElement();
                }
                builder.OpenElement(565, "button");
                // This button has no onclick; its form attribute ties it to reservation-form, so
                // the browser submits that form even though the button sits outside it, and saving
                // runs through the form's submit handling.
                builder.AddAttribute(566, "type", "submit");
                builder.AddAttribute(567, "form", "reservation-form");
                builder.AddAttribute(568, "style", "width:100%");
                builder.AddAttribute(569, "class", "btn btn-primary");
                // With pending series dates, the title adds the count: five entries in seriesDates
                // give the localized save-series text followed by "(5" and the localized word for
                // dates; otherwise it is the plain Save text.
                builder.AddAttribute(570, "title", HasNewSeriesDates ? $"{L["Res_SaveSeries"]} ({seriesDates.Count} {L["Res_Dates"]})" : L["Save"]);
                builder.AddAttribute(571, "b-vebe4uw0tl");
                if (isSaving)
                {
                    builder.AddMarkupContent(572, "<div class=\"spinner small\" b-vebe4uw0tl></div>");
                }
                else if (HasNewSeriesDates)
                {
                    builder.AddMarkupContent(573, "<i class=\"mdi mdi-content-save-all\" b-vebe4uw0tl></i>\r\n                        ");
                    builder.OpenElement(574, "span");
                    builder.AddAttribute(575, "b-vebe4uw0tl");
                    builder.AddContent(576, seriesDates.Count);
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(577, "<i class=\"mdi mdi-content-save\" b-vebe4uw0tl></i>");
                }
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(578, "span");
                builder.AddAttribute(579, "style", "color: var(--danger); font-weight: 500;");
                builder.AddAttribute(580, "b-vebe4uw0tl");
                builder.AddContent(581, L["Res_CanceledReadOnly"]);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        private async Task OnGotoSeriesButtonClick() => await SwitchToSeries();
        /// <summary>
        /// Creates a new ContactsApi on each call and requests the reservation ids for
        /// Reservation.ContactId; nothing is cached here.
        /// </summary>
        private async Task<List<int?>> GetReservationsForContact() => await new ContactsApi().GetReservationIdsAsync(Reservation.ContactId);
        /// <summary>
        /// A null or unparseable date falls back to DateTime.Today, so a reservation with a bad
        /// Date shows today's date instead of failing.
        /// </summary>
        private string GetReservationDateFormatted(ResReservation r) => AppUtils.FormatUserDate(AppUtils.ParseTxDate(r.Date) ?? DateTime.Today);
        private string GetDateFromSeriesDate(ObveVik.Model.ResSeriesDate sd) =>  FormatSeriesDate(sd.Date);

        private async Task SendFunctionSheetEmail()
        {
            // Both the address and the editor are checked before any work; the null-conditional
            // chain also sends a null Reservation or Contact into this branch.
            if (Reservation?.Contact?.Email == null || functionSheetEditor == null)
            {
                await AppUtils.ShowToast(L["Error"], L["Res_NoEmailAddress"], AppUtils.ToastType.Info);
                return;
            }

            // The editor reports cancellation apart from the HTML, so a cancel returns without a
            // toast while an empty result gets one below; this call is outside the try, so its
            // exceptions are not turned into toasts.
            var (cancelled, html) = await functionSheetEditor.GetHtmlForEmailAsync();
            if (cancelled)
                return;

            if (string.IsNullOrEmpty(html))
            {
                await AppUtils.ShowToast(L["Error"], L["Res_NoFunctionData"], AppUtils.ToastType.Info);
                return;
            }

            try
            {
                // ?? skips only null values, so an empty FirstName is still used; with FirstName
                // null and LastName "Smith", the greeting uses "Smith", and with both null it uses
                // the localized Guest text.
                string guestName = Reservation.Contact.FirstName ?? Reservation.Contact.LastName ?? L["Guest"];
                // A Date that DateTime.TryParse accepts under the current culture is rewritten as
                // two-digit day, two-digit month and four-digit year joined by dots; an
                // unparseable value passes through unchanged, and null or empty gives an empty
                // string.
                string dateText = !string.IsNullOrEmpty(Reservation.Date)
                    ? DateTime.TryParse(Reservation.Date, out var parsedDate) ? parsedDate.ToString("dd.MM.yyyy") : Reservation.Date
                    : "";
                string subject = string.Format(L["Function_EmailSubject"], dateText);
                // The body is HTML: a greeting paragraph with the guest name filled into the
                // localized template, the localized body paragraph, a line break, then the
                // editor's HTML appended as returned.
                string body = $"<p>{string.Format(L["Function_EmailGreeting"], guestName)}</p><p>{L["Function_EmailBody"]}</p><br>{html}";
                var api = new MessagesApi();

                // A null result, or a Success that is null or false, counts as failure and shows
                // the send-error toast.
                var result = await AppUtils.ApiCall<Res>(async () => await api.SendMailAsync(new ReqSendMail(subject, body, Reservation.Contact.Email)));
                if (result?.Success.GetValueOrDefault() ?? false)
                {
                    await AppUtils.ShowToast(L["Email"], L["Res_EmailSent"], AppUtils.ToastType.Info);
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], L["Res_EmailSendError"], AppUtils.ToastType.Info);
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
            }
        }
        #endregion
    }
}
