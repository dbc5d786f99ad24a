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
             ParsedDate = ParsedDate.AddDays(-1);
        }
        
        private void ShiftDateRight()
        {
             ParsedDate = ParsedDate.AddDays(1);
        }
        
        private async Task ShiftTimeLeft()
        {
             // The time moves in 15-minute steps in either direction.
             await AdjustTime(-15);
        }

        private async Task ShiftTimeRight()
        {
             await AdjustTime(15);
        }

        private void SetNumPeople(int? __value) => Reservation.NumPeople = __value;
        private void SetNumChildren(int? __value) => Reservation.NumChildren = __value;
        private void ShiftNumPeopleDown() => AdjustNumPeople(-1);
        private void ShiftNumPeopleUp() => AdjustNumPeople(1);
        private void SetNote(string __value) => Reservation.Note = __value;
        private void SetPaymentRequiredNull(bool? __value) => Reservation.PaymentRequired = __value;
        private void SetPaymentRequired(bool? __value) => Reservation.PaymentRequired = __value;
        /// <summary>
        /// The passed text is ignored. The search reads contactSearchText, which
        /// SetContactSearchText keeps current.
        /// </summary>
        private async Task OnSearchContactsBtnClick(string text) => await SearchContacts();
        private void SetContactSearchText(string __value) => contactSearchText = __value;
        /// <summary>
        /// This swaps in a new empty list rather than clearing the existing one, so the result
        /// table renders no rows.
        /// </summary>
        private void ClearList() => searchResults = new();

        private void __Render(RenderTreeBuilder __builder3)
        {
            // Sequence numbers must stay constant for each position in this method, because the
            // renderer diffs by them. Give new elements fresh numbers instead of reusing these.
            __builder3.OpenElement(260, "table");
            __builder3.AddAttribute(261, "style", "grid-template-columns:minmax(200px, 1fr) minmax(200px, 1fr)");
            __builder3.AddAttribute(262, "b-vebe4uw0tl");
            // An empty searchResults renders an empty table. Each row's click lambda captures its
            // own foreach variable, so a row selects the contact it shows.
            foreach (var contact in searchResults)
            {
                __builder3.OpenElement(263, "tr");
                __builder3.AddAttribute(264, "class", "tx-search-item");
                __builder3.AddAttribute(265, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectContact(contact)));
                __builder3.AddAttribute(266, "b-vebe4uw0tl");
                __builder3.OpenElement(267, "td");
                __builder3.AddAttribute(268, "style", "width:200px;");
                __builder3.AddAttribute(269, "b-vebe4uw0tl");
                __builder3.OpenElement(270, "b");
                __builder3.AddAttribute(271, "b-vebe4uw0tl");
                __builder3.AddContent(272, contact.LastName);
                __builder3.CloseElement();
                __builder3.AddMarkupContent(273, "<br b-vebe4uw0tl>");
                __builder3.AddContent(274, contact.FirstName);
                __builder3.CloseElement();
                __builder3.AddMarkupContent(275, "\r\n                                                                ");
                __builder3.OpenElement(276, "td");
                __builder3.AddAttribute(277, "style", "width:250px;");
                __builder3.AddAttribute(278, "b-vebe4uw0tl");
                // The phone line appears only when a national number exists. An empty area code
                // still leaves the "/" separator in front of the number.
                if (!string.IsNullOrEmpty(contact.MobileNationalNumber))
                {
                    __builder3.AddContent(279, contact.MobileAreaCode);
                    __builder3.AddMarkupContent(280, "<span b-vebe4uw0tl>/</span>");
                    __builder3.AddContent(281, contact.MobileNationalNumber);
                    __builder3.AddMarkupContent(282, "<br b-vebe4uw0tl>");
                }
                if (!string.IsNullOrEmpty(contact.Email))
                {
                    __builder3.AddContent(283, contact.Email);
                }
                __builder3.CloseElement();
                __builder3.CloseElement();
            }
            __builder3.CloseElement();
        }

        private void SetSalutation(string __value) => Reservation.Contact.Salutation = __value;
        private void SetCompanyName(string __value) => Reservation.Contact.CompanyName = __value;
        private void SetFirstName(string __value) => Reservation.Contact.FirstName = __value;
        private void SetLastName(string __value) => Reservation.Contact.LastName = __value;
        private void SetMobileAreaCode(string __value) => Reservation.Contact.MobileAreaCode = __value;
        private void SetMobileNationalNumber(string __value) => Reservation.Contact.MobileNationalNumber = __value;
        private void SetEmail(string __value) => Reservation.Contact.Email = __value;
        /// <summary>
        /// The birthday is stored as a formatted string, not as a DateTime.
        /// </summary>
        private void SetBirthday(DateTime date) => Reservation.Contact.Birthday = AppUtils.FormatTxDate(date);
        private void SetNotes(string __value) => Reservation.Contact.Note = __value;
        /// <summary>
        /// A null IsRequest counts as false, so the first toggle sets it to true.
        /// </summary>
        private void ToggleIsRequest() => Reservation.IsRequest = !Reservation.IsRequest.GetValueOrDefault();
        /// <summary>
        /// The cast throws if the reference is anything other than a FunctionSheetEditor.
        /// </summary>
        private void SetReference(object __value) => functionSheetEditor = (FunctionSheetEditor)__value;

        private void __Render2(RenderTreeBuilder __builder2)
        {
            __builder2.OpenElement(501, "ul");
            __builder2.AddAttribute(502, "class", "tab-menu");
            __builder2.AddAttribute(503, "style", "gap:0");
            __builder2.AddAttribute(504, "b-vebe4uw0tl");

            __builder2.OpenElement(505, "li");
            __builder2.AddAttribute(506, "class", "tab-menu-item");
            __builder2.AddAttribute(507, "b-vebe4uw0tl");
            __builder2.OpenElement(508, "button");
            __builder2.AddAttribute(509, "type", "button");
            // Concatenating null leaves "tab-menu-button " with a trailing space on inactive tabs,
            // which the class list ignores.
            __builder2.AddAttribute(510, "class", "tab-menu-button " + (IsActive("main") ? "active" : null));
            __builder2.AddAttribute(511, "style", "text-align:center; padding:0");
            __builder2.AddAttribute(512, "title", L["Reservation"]);
            __builder2.AddAttribute(513, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToMain));
            __builder2.AddAttribute(514, "b-vebe4uw0tl");
            __builder2.AddMarkupContent(515, "<i class=\"mdi mdi-home\" b-vebe4uw0tl></i>");
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(516, "\r\n\r\n            ");

            __builder2.OpenElement(517, "li");
            __builder2.AddAttribute(518, "class", "tab-menu-item");
            __builder2.AddAttribute(519, "b-vebe4uw0tl");
            __builder2.OpenElement(520, "button");
            __builder2.AddAttribute(521, "type", "button");
            __builder2.AddAttribute(522, "class", "tab-menu-button " + (IsActive("contact") ? "active" : null));
            __builder2.AddAttribute(523, "style", "text-align:center; padding:0");
            __builder2.AddAttribute(524, "title", L["Contact"]);
            __builder2.AddAttribute(525, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToContact));
            __builder2.AddAttribute(526, "b-vebe4uw0tl");
            __builder2.AddMarkupContent(527, "<i class=\"mdi mdi-account\" b-vebe4uw0tl></i>");
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(528, "\r\n\r\n            \r\n\r\n            ");

            __builder2.OpenElement(529, "li");
            __builder2.AddAttribute(530, "class", "tab-menu-item");
            __builder2.AddAttribute(531, "b-vebe4uw0tl");
            __builder2.OpenElement(532, "button");
            __builder2.AddAttribute(533, "type", "button");
            __builder2.AddAttribute(534, "class", "tab-menu-button " + (IsActive("series") ? "active" : null));
            __builder2.AddAttribute(535, "style", "text-align:center; padding:0");
            __builder2.AddAttribute(536, "title", L["Res_Series"]);
            __builder2.AddAttribute(537, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                await SwitchToSeries();
            }));
            __builder2.AddAttribute(538, "b-vebe4uw0tl");
            __builder2.AddMarkupContent(539, "<i class=\"mdi mdi-repeat\" b-vebe4uw0tl></i>");
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(540, "\r\n\r\n            ");

            __builder2.OpenElement(541, "li");
            __builder2.AddAttribute(542, "class", "tab-menu-item");
            __builder2.AddAttribute(543, "b-vebe4uw0tl");
            __builder2.OpenElement(544, "button");
            __builder2.AddAttribute(545, "type", "button");
            __builder2.AddAttribute(546, "class", "tab-menu-button " + (IsActive("log") ? "active" : null));
            __builder2.AddAttribute(547, "style", "text-align:center; padding:0");
            __builder2.AddAttribute(548, "title", L["Res_Log"]);
            __builder2.AddAttribute(549, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToLog));
            __builder2.AddAttribute(550, "b-vebe4uw0tl");
            __builder2.AddMarkupContent(551, "<i class=\"mdi mdi-history\" b-vebe4uw0tl></i>");
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(552, "\r\n\r\n\r\n\r\n        \r\n        ");

            __builder2.OpenElement(553, "div");
            __builder2.AddAttribute(554, "style", "display: flex; gap: 5px; justify-self: end;");
            __builder2.AddAttribute(555, "b-vebe4uw0tl");
            // When Reservation is null the left side is null and "?? true" turns it into true, so
            // the save buttons still render. Only a canceled type swaps them for the read-only
            // label.
            if (!Reservation?.Type.IsCanceled() ?? true)
            {
                if (CanConfirmReservation)
                {
                    __builder2.OpenElement(556, "button");
                    __builder2.AddAttribute(557, "type", "button");
                    __builder2.AddAttribute(558, "class", "btn btn-primary");
                    __builder2.AddAttribute(559, "style", "width:100%");
                    __builder2.AddAttribute(560, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveAndConfirm));
                    __builder2.AddAttribute(561, "title", L["Res_SaveAndConfirm"]);
                    __builder2.AddAttribute(562, "b-vebe4uw0tl");
                    if (isSaving)
                    {
                        __builder2.AddMarkupContent(563, "<div class=\"spinner small\" b-vebe4uw0tl></div>");
                    }
                    else
                    {
                        __builder2.AddMarkupContent(564, "<i class=\"mdi mdi-send\" b-vebe4uw0tl></i>");
                    }
                    __builder2.CloseElement();
                }
                __builder2.OpenElement(565, "button");
                // The form attribute ties this button to the element with id reservation-form, so
                // it submits that form wherever it sits in the markup.
                __builder2.AddAttribute(566, "type", "submit");
                __builder2.AddAttribute(567, "form", "reservation-form");
                __builder2.AddAttribute(568, "style", "width:100%");
                __builder2.AddAttribute(569, "class", "btn btn-primary");
                // With three new series dates the title reads the localized "save series" text
                // followed by "(3 dates)". Otherwise it is the plain save label.
                __builder2.AddAttribute(570, "title", HasNewSeriesDates ? $"{L["Res_SaveSeries"]} ({seriesDates.Count} {L["Res_Dates"]})" : L["Save"]);
                __builder2.AddAttribute(571, "b-vebe4uw0tl");
                if (isSaving)
                {
                    __builder2.AddMarkupContent(572, "<div class=\"spinner small\" b-vebe4uw0tl></div>");
                }
                else if (HasNewSeriesDates)
                {
                    __builder2.AddMarkupContent(573, "<i class=\"mdi mdi-content-save-all\" b-vebe4uw0tl></i>\r\n                        ");
                    __builder2.OpenElement(574, "span");
                    __builder2.AddAttribute(575, "b-vebe4uw0tl");
                    __builder2.AddContent(576, seriesDates.Count);
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.AddMarkupContent(577, "<i class=\"mdi mdi-content-save\" b-vebe4uw0tl></i>");
                }
                __builder2.CloseElement();
            }
            else
            {
                __builder2.OpenElement(578, "span");
                __builder2.AddAttribute(579, "style", "color: var(--danger); font-weight: 500;");
                __builder2.AddAttribute(580, "b-vebe4uw0tl");
                __builder2.AddContent(581, L["Res_CanceledReadOnly"]);
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
        }

        private async Task OnGotoSeriesButtonClick() => await SwitchToSeries();
        /// <summary>
        /// Looks up reservation ids by Reservation.ContactId. The list can contain null ids.
        /// </summary>
        private async Task<List<int?>> GetReservationsForContact() => await new ContactsApi().GetReservationIdsAsync(Reservation.ContactId);
        /// <summary>
        /// An unparsable or missing date displays as today's date.
        /// </summary>
        private string GetReservationDateFormatted(ResReservation r) => AppUtils.FormatUserDate(AppUtils.ParseTxDate(r.Date) ?? DateTime.Today);
        private string GetDateFromSeriesDate(ObveVik.Model.ResSeriesDate sd) =>  FormatSeriesDate(sd.Date);

        private async Task SendFunctionSheetEmail()
        {
            // Only a null address or a missing editor reference stops here. An empty address
            // string passes on to the send call.
            if (Reservation?.Contact?.Email == null || functionSheetEditor == null)
            {
                await AppUtils.ShowToast(L["Error"], L["Res_NoEmailAddress"], AppUtils.ToastType.Info);
                return;
            }

            // A cancel from the editor ends the method without any toast.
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
                // The first non-null name wins: first name, then last name, then the localized
                // "Guest". An empty first name is not null, so it is used as is.
                string guestName = Reservation.Contact.FirstName ?? Reservation.Contact.LastName ?? L["Guest"];
                // A date that parses with the current culture is reformatted as dd.MM.yyyy. An
                // unparsable value goes into the subject unchanged, and a missing date gives an
                // empty string.
                string dateText = !string.IsNullOrEmpty(Reservation.Date)
                    ? DateTime.TryParse(Reservation.Date, out var parsedDate) ? parsedDate.ToString("dd.MM.yyyy") : Reservation.Date
                    : "";
                // The localized subject is expected to hold a {0} placeholder for the date text.
                string subject = string.Format(L["Function_EmailSubject"], dateText);
                // The greeting, a fixed paragraph and then the function sheet HTML are combined
                // into a single HTML body.
                string body = $"<p>{string.Format(L["Function_EmailGreeting"], guestName)}</p><p>{L["Function_EmailBody"]}</p><br>{html}";
                var api = new MessagesApi();

                var result = await AppUtils.ApiCall<Res>(async () => await api.SendMailAsync(new ReqSendMail(subject, body, Reservation.Contact.Email)));
                // A null result or a null Success flag both count as a failed send.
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
