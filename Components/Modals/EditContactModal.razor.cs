/*
 * Edits or creates a contact inside a modal and returns the contact the server sends back after
 * saving. Show loads area codes, keeps one copy of the given contact for editing and another as a
 * baseline, loads reservation counts for an existing contact and then awaits the modal.
 * SaveClicked validates and posts the edited copy. OnBeforeCancel compares that copy with the
 * baseline to decide whether closing needs a confirmation first.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public class EditContactModal : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; } = null!;

        /// <summary>
        /// Working copy bound into ContactFields; the object passed to Show is not edited, because
        /// Show stores a copy here.
        /// </summary>
        public ResContact Contact { get; set; } = new ResContact();
        /// <summary>
        /// Baseline for the unsaved-changes check in OnBeforeCancel; it is not changed after Show.
        /// </summary>
        private ResContact OriginalContact = new ResContact();
        private ModalBase<ResContact> MBase = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<ResContact>>(0);
            builder.AddComponentParameter(1, "Class", "modal--lg");
            builder.AddComponentParameter(2, "id", "contact");
            builder.AddComponentParameter(3, "OnBeforeCancel", new Func<Task<bool>>(OnBeforeCancel));
            builder.AddAttribute(4, "Header", (RenderFragment)(header =>
            {
                header.AddContent(5, isNewContact ? L["Contacts_NewContact"] : L["Contacts_EditContact"]);
            }));
            builder.AddAttribute(6, "Body", (RenderFragment)(body =>
            {
                body.OpenComponent<ContactFields>(7);
                body.AddComponentParameter(8, "Contact", Contact);
                // A null, empty or whitespace id is passed as null, and stats are shown only when
                // an id is present.
                body.AddComponentParameter(9, "ContactId", !string.IsNullOrWhiteSpace(Contact?.Id) ? Contact.Id : null);
                body.AddComponentParameter(10, "ShowStats", !string.IsNullOrWhiteSpace(Contact?.Id));
                body.AddComponentParameter(11, "AutoLoadStats", true);
                body.CloseComponent();
            }));
            builder.AddAttribute(12, "Footer", (RenderFragment)(footer =>
            {
                footer.AddMarkupContent(13, "<div class=\"modal-footer-left\"></div>");
                footer.OpenElement(14, "div");
                footer.AddAttribute(15, "class", "modal-footer-right");
                footer.OpenElement(16, "button");
                footer.AddAttribute(17, "type", "button");
                footer.AddAttribute(18, "class", "btn");
                footer.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MBase.Close));
                footer.AddContent(20, L["Cancel"]);
                footer.CloseElement();
                footer.OpenElement(21, "button");
                footer.AddAttribute(22, "type", "button");
                footer.AddAttribute(23, "class", "btn btn-primary");
                footer.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveClicked));
                // isSaving is true only from the StateHasChanged in SaveClicked until the request
                // returns, so the spinner shows for that span.
                if (isSaving)
                {
                    footer.AddMarkupContent(25, "<div class=\"spinner small\"></div>");
                }
                footer.AddContent(26, isNewContact ? L["Create"] : L["Save"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            builder.AddComponentReferenceCapture(27, component => MBase = (ModalBase<ResContact>)component);
            builder.CloseComponent();
        }

        private int PreviousReservations { get; set; }
        private int FutureReservations { get; set; }
        private int TotalReservations { get; set; }
        private int CanceledReservations { get; set; }
        /// <summary>
        /// A null or empty id marks the contact as new, which picks the header, the button text and
        /// add versus update in SaveClicked.
        /// </summary>
        private bool isNewContact => string.IsNullOrEmpty(Contact.Id);
        /// <summary>
        /// Reads Birthday through ParseTxDate and falls back to today when the parse gives null;
        /// writing formats the date back into Birthday.
        /// </summary>
        private DateTime ParsedBirthday
        {
            get
            {
                var date = AppUtils.ParseTxDate(Contact.Birthday);
                return date ?? DateTime.Today;
            }
            set => Contact.Birthday = AppUtils.FormatTxDate(value);
        }

        private ResPhoneAreaCodes PhoneAreaCodes = new ResPhoneAreaCodes();

        public async Task<ResContact> Show(ResContact Contact)
        {
            PhoneAreaCodes = await AppUtils.GetAreaCodesAsync(false);
            // Both copies come from the argument, so Contact and OriginalContact start equal and
            // form edits reach only Contact.
            this.Contact = Contact.Copy();
            OriginalContact = Contact.Copy();

            if (string.IsNullOrEmpty(Contact.Id))
            {
                PreviousReservations = 0;
                FutureReservations = 0;
                CanceledReservations = 0;
                TotalReservations = 0;
            }
            else
            {
                // Counts the server leaves null become zero.
                var countResponse = await AppUtils.ApiCall(async () => await new ContactsApi().GetReservationCountAsync(Contact.Id));
                PreviousReservations = countResponse.ReservationsPast ?? 0;
                FutureReservations = countResponse.ReservationsFuture ?? 0;
                CanceledReservations = countResponse.ReservationsCanceled ?? 0;
                TotalReservations = countResponse.ReservationsTotal ?? 0;
            }

            return await MBase.Show();
        }

        private bool showLastNameError = false;
        private bool isSaving = false;

        private async Task SaveClicked()
        {
            // Stops a second request while one is running, for example a double click, or the Yes
            // path of OnBeforeCancel during a save.
            if (isSaving)
                return;

            // The last name is the only field checked here; a blank or whitespace-only name stops
            // the save with a toast.
            showLastNameError = string.IsNullOrWhiteSpace(Contact.LastName);
            if (showLastNameError)
            {
                await AppUtils.ShowToast(L["Error"], L["Contacts_LastnameRequired"], AppUtils.ToastType.Info);
                return;
            }

            isSaving = true;
            // Renders the spinner before the request is awaited.
            StateHasChanged();

            ResContactChange response;
            if (isNewContact)
            {
                response = await AppUtils.ApiCall(async () => await new ContactsApi().AddContactAsync(Contact.ToReqContact()));
            }
            else
            {
                response = await AppUtils.ApiCall(async () => await new ContactsApi().UpdateContactAsync(Contact.ToReqContact(), Contact.Id));
            }

            isSaving = false;

            // Success is nullable, so a null is handled like false and shows the server's error
            // message.
            if (response.Success == true)
            {
                MBase.SetResult(response.Contact);
            }
            else
            {
                await AppUtils.ShowToast(L["Error"], response.ErrorMessage, AppUtils.ToastType.Info);
            }
        }

        private async Task<bool> OnBeforeCancel()
        {
            // Equals against the baseline decides whether anything changed; with no change no
            // dialog is shown.
            if (Contact.Equals(OriginalContact))
                return true; // No changes, close directly

            var opt = await AppUtils.TxDialogInternal.ShowYesNoCancel(
                L["UnsavedChanges"],
                L["Contacts_SaveBeforeClose"],
                L["Yes"], L["No"], L["Cancel"], "");

            switch (opt)
            {
                case TxDialog.Option.NO:
                    return true; // Close without saving
                case TxDialog.Option.CANCEL:
                    return false; // Don't close
                default: // YES
                    // If the save fails validation or the server rejects it, its toast shows, and
                    // because false is returned the modal stays open.
                    await SaveClicked();
                    return false; // SaveClicked calls SetResult which closes the modal
            }
        }

        private async Task HandleBirthdayChanged(DateTime NewDate)
        {
            ParsedBirthday = NewDate;
            await Task.CompletedTask;
        }

        /// <summary>
        /// Built anew on each access from AppUtils.GetSalutations, with the same salutation text
        /// passed as both constructor arguments.
        /// </summary>
        private List<SelectOption<string>> SalutationSelectOptions => AppUtils.GetSalutations().Select(s => new SelectOption<string>(s.Salutation, s.Salutation)).ToList();

        /// <summary>
        /// Uses the area codes loaded in Show; a null list gives no options, and each code is
        /// passed as both constructor arguments.
        /// </summary>
        private List<SelectOption<string>> MobileAreaCodeSelectOptions => (PhoneAreaCodes?.AreaCodes ?? new List<ResPhoneAreaCode>()).Select(a => new SelectOption<string>(a.PhoneAreaCode, a.PhoneAreaCode)).ToList();
    }
}
