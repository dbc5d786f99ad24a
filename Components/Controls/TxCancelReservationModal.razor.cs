/*
 * Shows a modal dialog for cancelling a reservation and produces a CancelResult from the user's
 * choices. A caller awaits Show, which resets the form and works out from the contact data and
 * admin settings which channels (email, SMS) can be offered. It then presets those channels from
 * the reservation's notification preference and awaits the wrapped ModalBase. BuildRenderTree,
 * BuildBody and BuildFooter draw the form from the component's fields, and the checkbox and editor
 * callbacks write back into those same fields. When the user opts to edit texts, the cancellation
 * template is fetched once per Show and previewed in the editors. Confirm then packs the fields
 * into the result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls
{
    public class TxCancelReservationModal : ComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; } = default!;

        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;

        /// <summary>
        /// Set by the reference capture in BuildRenderTree. Show, Confirm and Cancel dereference it
        /// with !, so Show must not be called before this component has rendered once.
        /// </summary>
        private ModalBase<CancelResult>? MBase;
        /// <summary>
        /// Captured only while the email editor is in the tree, which needs edit mode on, templates
        /// not loading and email offered. LoadTemplatesAsync and Confirm check it for null before
        /// using it.
        /// </summary>
        private QuillEditorComponent? emailQuillRef;

        // Reservierungsdaten
        private ResReservation? reservation;

        // Formularfelder
        private string note = "";

        // Benachrichtigungs-Checkboxen
        private bool? sendNotification = false;
        /// <summary>
        /// These flags are nullable because TxCheckbox binds bool?. Every read compares with ==
        /// true, so null behaves like unchecked.
        /// </summary>
        private bool? cancelSeries = false;

        // Kanal-Checkboxen
        private bool? WantsToSendEmail = false;
        /// <summary>
        /// Show presets these from the notification preference. While both channels are offered,
        /// the change handlers keep at least one of them checked.
        /// </summary>
        private bool? WantsToSendSms = false;
        
        // Bearbeiten-Checkbox und editierbare Texte
        private bool? WantsToEditTexts = false;
        /// <summary>
        /// Filled by LoadTemplatesAsync and updated by the editor's OnContentChanged. Confirm reads
        /// the final email HTML from the editor itself, not from this field.
        /// </summary>
        private string EmailText = "";
        /// <summary>
        /// Bound to the SMS textarea and used for the character count shown beneath it.
        /// </summary>
        private string SmsText = "";

        // Can Send
        private bool CanSendEmail;
        /// <summary>
        /// Computed in Show from the contact data, plus the admin setting for SMS. BuildBody uses
        /// them to decide which checkboxes and editors to draw.
        /// </summary>
        private bool CanSendSms;

        // Loading States
        private bool IsLoadingTemplates = false;
        /// <summary>
        /// Show resets this flag, so the template is fetched again the first time editing is
        /// enabled for a new reservation. It stays false after a failed load, so a later toggle
        /// retries.
        /// </summary>
        private bool TemplatesLoaded = false;

        /// <summary>
        /// Returned through the modal. Confirm always sets Reason to other_reason, and Show swaps
        /// in the no-show reason when called with isNoShow. The two text fields stay null unless
        /// texts were edited.
        /// </summary>
        public class CancelResult
        {
            public string? Note { get; set; }
            public string Reason { get; set; } = "other_reason";
            public bool SendNotification { get; set; }
            public bool CancelSeries { get; set; }
            public bool SendEmail { get; set; }
            public bool SendSms { get; set; }
            public string? EmailText { get; set; }
            public string? SmsText { get; set; }
        }

        /// <summary>
        /// The body and footer fragments are methods of this component. They run again on each
        /// render and read the current field values, which is how checkbox changes show or hide
        /// sections.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<CancelResult>>(0);
            builder.AddComponentParameter(1, "Class", "modal--md");
            builder.AddAttribute(2, "Header", (RenderFragment)(header =>
            {
                header.AddContent(3, L["Cancel_CancelReservation"]);
            }));
            builder.AddAttribute(4, "Body", (RenderFragment)BuildBody);
            builder.AddAttribute(100, "Footer", (RenderFragment)BuildFooter);
            builder.AddComponentReferenceCapture(112, value => MBase = (ModalBase<CancelResult>)value);
            builder.CloseComponent();
        }

        private void BuildBody(RenderTreeBuilder body)
        {
            // Before the first Show there is no reservation, so the body renders nothing.
            if (reservation == null) return;

            // Reservierungsübersicht
            body.OpenElement(5, "div");
            body.AddAttribute(6, "style", "margin-bottom: 1rem;");
            body.OpenElement(7, "p");
            body.OpenElement(8, "strong");
            // Shows the last name, falling back to the first name and then to the localized guest
            // label.
            body.AddContent(9, reservation.Contact?.LastName ?? reservation.Contact?.FirstName ?? L["Guest"]);
            body.CloseElement();
            body.AddMarkupContent(10, "<br>");
            body.AddContent(11, reservation.NumPeople.GetValueOrDefault());
            body.AddContent(12, " ");
            body.AddContent(13, L["Persons"]);
            body.AddMarkupContent(14, "<br>");
            // If ParseTxDate returns null for the stored date, today's date is shown instead.
            body.AddContent(15, AppUtils.FormatUserDate(AppUtils.ParseTxDate(reservation.Date) ?? DateTime.Today));
            body.AddMarkupContent(16, ", ");
            body.AddContent(17, reservation.StartTime);
            body.AddMarkupContent(18, " – ");
            body.AddContent(19, reservation.EndTime);
            body.AddMarkupContent(20, "<br>");
            body.AddContent(21, L["Table"]);
            body.AddContent(22, ": ");
            // Reservations without any table are labelled as being on the waiting list.
            body.AddContent(23, reservation.Tables?.Any() == true
                ? string.Join(", ", reservation.Tables.Select(t => t.Name))
                : L["WaitingList"]);
            body.CloseElement();
            body.CloseElement();

            // Notiz
            body.OpenComponent<TxTextArea>(24);
            body.AddComponentParameter(25, "Label", L["Cancel_NoteOptional"]);
            body.AddComponentParameter(26, "Rows", 2);
            body.AddComponentParameter(27, "Placeholder", L["Cancel_NotePlaceholder"]);
            body.AddComponentParameter(28, "Value", note);
            // The note is kept in the field on every change. Confirm turns an empty or
            // whitespace-only note into null.
            body.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => note = value));
            body.CloseComponent();

            body.OpenElement(30, "div");
            body.AddAttribute(31, "style", "margin-top: 1rem; display: flex; flex-direction: column; gap: 0.5rem;");

            // The notify option appears only when at least one channel has the needed contact
            // data. Otherwise sendNotification stays at the false set by Show, and no channel
            // options render.
            if (CanSendEmail || CanSendSms)
            {
                body.OpenComponent<TxCheckbox>(32);
                body.AddComponentParameter(33, "Label", L["Cancel_NotifyGuest"]);
                body.AddComponentParameter(34, "Value", sendNotification);
                body.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => sendNotification = value));
                body.CloseComponent();
            }

            // Channel choices and text editing are nested under the notify option and disappear
            // when it is unchecked.
            if (sendNotification == true)
            {
                if (CanSendEmail)
                {
                    body.OpenComponent<TxCheckbox>(36);
                    body.AddComponentParameter(37, "Value", WantsToSendEmail);
                    body.AddComponentParameter(38, "ValueChanged", EventCallback.Factory.Create<bool?>(this, OnEmailCheckChanged));
                    // Disabled when SMS is not offered, because email is then the only channel and
                    // must stay checked. The tooltip switches to the "required" text in the same
                    // case.
                    body.AddComponentParameter(39, "Disabled", !CanSendSms);
                    body.AddComponentParameter(40, "Label", $"{L["Email"]} {L["Confirm_To"]} {reservation.Contact?.Email}");
                    body.AddComponentParameter(41, "Titel", CanSendSms ? L["Confirm_SendEmail"] : L["Confirm_SendEmailRequired"]);
                    body.AddComponentParameter(42, "Style", "margin-left: 28px;");
                    body.CloseComponent();
                }

                if (CanSendSms)
                {
                    body.OpenComponent<TxCheckbox>(43);
                    body.AddComponentParameter(44, "Value", WantsToSendSms);
                    body.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<bool?>(this, OnSmsCheckChanged));
                    // Mirrors the email checkbox: locked when email is not offered, so SMS alone
                    // stays selected.
                    body.AddComponentParameter(46, "Disabled", !CanSendEmail);
                    body.AddComponentParameter(47, "Label", $"SMS {L["Confirm_To"]} {reservation.Contact?.MobileAreaCode} {reservation.Contact?.MobileNationalNumber}");
                    body.AddComponentParameter(48, "Titel", CanSendEmail ? L["Confirm_SendSms"] : L["Confirm_SendSmsRequired"]);
                    body.AddComponentParameter(49, "Style", "margin-left: 28px;");
                    body.CloseComponent();
                }

                // Text editing is offered only when the backend API supports the version checked
                // here and at least one channel exists.
                if (AppUtils.ApiSupports(AppUtils.ApiVersion_1_1_3_6) && (CanSendEmail || CanSendSms))
                {
                    body.OpenElement(50, "div");
                    body.AddAttribute(51, "style", "margin-top: 10px;");
                    body.OpenComponent<TxCheckbox>(52);
                    body.AddComponentParameter(53, "Value", WantsToEditTexts);
                    body.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<bool?>(this, OnEditTextsChanged));
                    body.AddComponentParameter(55, "Label", L["Confirm_EditTexts"]);
                    body.AddComponentParameter(56, "Titel", L["Confirm_EditTextsTooltip"]);
                    body.CloseComponent();
                    body.CloseElement();
                }

                if (WantsToEditTexts == true)
                {
                    body.OpenElement(57, "div");
                    body.AddAttribute(58, "class", "confirm-message-section");

                    // While templates load, the spinner replaces both editors. The Quill editor
                    // leaves the tree, and emailQuillRef is captured again only after loading
                    // ends.
                    if (IsLoadingTemplates)
                    {
                        body.OpenElement(59, "div");
                        body.AddAttribute(60, "class", "loading-text");
                        body.AddMarkupContent(61, "<span class=\"spinner small\"></span>");
                        body.OpenElement(62, "span");
                        body.AddContent(63, L["Confirm_LoadingTemplates"]);
                        body.CloseElement();
                        body.CloseElement();
                    }
                    else
                    {
                        if (CanSendEmail)
                        {
                            body.OpenElement(64, "div");
                            body.AddAttribute(65, "class", "edit-section-header");
                            body.AddContent(66, L["Confirm_EmailMessage"]);
                            body.CloseElement();
                            body.OpenElement(68, "div");
                            body.AddAttribute(69, "class", "form-field");
                            body.OpenComponent<QuillEditorComponent>(70);
                            body.AddComponentParameter(71, "EditorId", "cancel-email-editor");
                            // InitialHtml passes EmailText as it stands at render time. Editor
                            // changes flow back into EmailText through OnContentChanged.
                            body.AddComponentParameter(72, "InitialHtml", EmailText);
                            body.AddComponentParameter(73, "OnContentChanged", EventCallback.Factory.Create<string>(this, html => EmailText = html));
                            body.AddComponentParameter(74, "Minimal", false);
                            body.AddComponentParameter(75, "Style", "min-height: 150px;");
                            body.AddComponentReferenceCapture(76, value => emailQuillRef = (QuillEditorComponent)value);
                            body.CloseComponent();
                            body.CloseElement();
                        }

                        if (CanSendSms)
                        {
                            body.OpenElement(77, "div");
                            body.AddAttribute(78, "class", "edit-section-header");
                            // The extra top margin is applied only when the email editor sits
                            // above this section.
                            body.AddAttribute(79, "style", CanSendEmail ? "margin-top: 20px;" : "");
                            body.AddContent(80, L["Confirm_SmsMessage"]);
                            body.CloseElement();
                            body.OpenElement(82, "div");
                            body.AddAttribute(83, "class", "form-field");
                            body.OpenElement(84, "textarea");
                            body.AddAttribute(85, "id", "cancel-sms-textarea");
                            body.AddAttribute(86, "class", "form-control");
                            body.AddAttribute(87, "rows", "4");
                            body.AddAttribute(88, "value", BindConverter.FormatValue(SmsText));
                            // Bound on change rather than on input, so SmsText and the character
                            // count below update when the textarea loses focus.
                            // SetUpdatesAttributeName marks value as the attribute this event
                            // writes.
                            body.AddAttribute(89, "onchange", EventCallback.Factory.CreateBinder(this, value => SmsText = value, SmsText));
                            body.SetUpdatesAttributeName("value");
                            body.CloseElement();
                            body.CloseElement();
                            body.OpenElement(91, "div");
                            body.AddAttribute(92, "style", "font-size: 0.8em; color: var(--text-muted); text-align: right;");
                            // Shows 0 when the text is null.
                            body.AddContent(93, SmsText?.Length ?? 0);
                            body.AddContent(94, " ");
                            body.AddContent(95, L["Characters"]);
                            body.CloseElement();
                        }
                    }

                    body.CloseElement();
                }
            }

            // The series option sits outside the notify block, so it shows for every series
            // reservation whether or not a notification is sent.
            if (reservation.IsPartOfSeries == true)
            {
                body.OpenComponent<TxCheckbox>(96);
                body.AddComponentParameter(97, "Label", L["Cancel_CancelSeries"]);
                body.AddComponentParameter(98, "Value", cancelSeries);
                body.AddComponentParameter(99, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => cancelSeries = value));
                body.CloseComponent();
            }

            body.CloseElement();
        }

        private void BuildFooter(RenderTreeBuilder footer)
        {
            footer.OpenElement(101, "button");
            footer.AddAttribute(102, "class", "btn btn-secondary");
            footer.AddAttribute(103, "type", "button");
            // The secondary button closes without a result through Cancel. The danger button below
            // confirms through Confirm.
            footer.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            footer.AddContent(105, L["Cancel"]);
            footer.CloseElement();
            footer.OpenElement(107, "button");
            footer.AddAttribute(108, "class", "btn btn-danger");
            footer.AddAttribute(109, "type", "button");
            footer.AddAttribute(110, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Confirm));
            footer.AddContent(111, L["Cancel_Confirm"]);
            footer.CloseElement();
        }

        /// <summary>
        /// Each call clears the note, flags and texts, so nothing from a previous reservation
        /// carries over. IsLoadingTemplates and emailQuillRef are left as they are.
        /// </summary>
        public async Task<CancelResult?> Show(ResReservation res, bool isNoShow = false)
        {
            reservation = res;
            note = "";
            sendNotification = false;
            cancelSeries = false;
            WantsToEditTexts = false;
            TemplatesLoaded = false;
            EmailText = "";
            SmsText = "";

            // Kanäle nur anzeigen, wenn die Kontaktdaten vorhanden sind (SMS zusätzlich nur, wenn aktiviert)
            CanSendEmail = !string.IsNullOrEmpty(res.Contact?.Email);
            var settings = await AppUtils.GetAdminSettingsAsync(false);
            // Only an explicit false disables SMS. A null settings object or a null flag both
            // leave smsEnabled true.
            var smsEnabled = settings?.EnableSmsNotifications != false;
            CanSendSms = smsEnabled
                      && !string.IsNullOrEmpty(res.Contact?.MobileAreaCode)
                      && !string.IsNullOrEmpty(res.Contact?.MobileNationalNumber);

            // Kanal aus Reservierung vorbelegen
            var pref = res.NotificationPreference?.ToLowerInvariant() ?? "";
            // A missing or empty preference means email. Otherwise matching is by substring on the
            // lower-cased value: "Email,SMS" yields both channels, and "sms" yields SMS only.
            var wantsEmail = string.IsNullOrEmpty(pref) || pref.Contains("email");
            var wantsSms = pref.Contains("sms");

            // A wanted channel stays checked only if it can actually be sent.
            WantsToSendEmail = CanSendEmail && wantsEmail;
            WantsToSendSms = CanSendSms && wantsSms;

            // Falls keiner aktiv, ersten verfügbaren aktivieren
            if (!WantsToSendEmail == true && !WantsToSendSms == true)
            {
                // Example: with preference "sms" but no mobile number, CanSendSms is false and
                // both flags end up false, so email is checked instead if an address exists. If
                // neither channel is possible, both stay false.
                if (CanSendEmail) WantsToSendEmail = true;
                else if (CanSendSms) WantsToSendSms = true;
            }

            // A null result is returned unchanged, so the no-show reason below is applied only to
            // a confirmed result.
            CancelResult? result = await MBase!.Show();
            
            // Confirm always writes other_reason, so the no-show reason has to be applied here,
            // after the modal closes.
            if (result != null && isNoShow)
            {
                // No-Show als Grund setzen
                result.Reason = "guest_did_not_arrive";
            }
            
            return result;
        }

        /// <summary>
        /// Verhindert, dass "Email" und "SMS" gleichzeitig deaktiviert werden.
        /// Wenn der Benutzer versucht, Email zu deaktivieren, obwohl SMS bereits deaktiviert ist,
        /// wird das Ereignis ignoriert.
        /// </summary>
        private void OnEmailCheckChanged(bool? value)
        {
            // Wenn SMS verfügbar ist und der Benutzer versucht, Email zu deaktivieren,
            // ignorieren wir das, falls SMS bereits aus ist
            if (CanSendSms && value == false && WantsToSendSms != true)
            {
                // Blockiert: Beide würden aus sein
                return;
            }
            
            // Reached when email is being checked, when SMS is not offered, or when SMS is already
            // checked. While both channels are offered, this guarantees at least one stays on.
            WantsToSendEmail = value;
        }

        /// <summary>
        /// Verhindert, dass "Email" und "SMS" gleichzeitig deaktiviert werden.
        /// Wenn der Benutzer versucht, SMS zu deaktivieren, obwohl Email bereits deaktiviert ist,
        /// wird das Ereignis ignoriert.
        /// </summary>
        private void OnSmsCheckChanged(bool? value)
        {
            // Wenn Email verfügbar ist und der Benutzer versucht, SMS zu deaktivieren,
            // ignorieren wir das, falls Email bereits aus ist
            if (CanSendEmail && value == false && WantsToSendEmail != true)
            {
                // Blockiert: Beide würden aus sein
                return;
            }
            
            // Same rule as the email handler, with the roles of the two channels swapped.
            WantsToSendSms = value;
        }

        /// <summary>
        /// Wird aufgerufen, wenn "Nachrichten bearbeiten" Checkbox geändert wird
        /// Lädt die aktuellen Templates wenn zum ersten Mal aktiviert
        /// </summary>
        private async Task OnEditTextsChanged(bool? value)
        {
            // The flag is stored first so the edit section renders while the template loads. The
            // load runs at most once per Show after a success, so unchecking and re-checking keeps
            // the user's edits.
            WantsToEditTexts = value;
            
            if (value == true && !TemplatesLoaded)
            {
                await LoadTemplatesAsync();
            }
        }

        /// <summary>
        /// Lädt das aktuelle Storno-Template aus dem Backend und generiert eine Vorschau
        /// </summary>
        private async Task LoadTemplatesAsync()
        {
            // Without a reservation id nothing can be previewed. Edit mode then shows the empty
            // texts set by Show.
            if (reservation?.Id == null) return;

            IsLoadingTemplates = true;
            // Re-renders straight away so the spinner is visible during the awaits below.
            StateHasChanged();

            try
            {
                var resApi = new ReservationsApi();
                // Cancellation is the notification type this dialog's cancellation template is matched
                // by.
                var notificationType = (int)NotificationTypeHelper.Type.Cancellation;
                
                // Gastsprache ermitteln (nutzt Anrede, sonst erste verfügbare Sprache)
                var languageId = await GetLanguageIdFromReservation();

                // All notification texts are fetched, and the cancellation template is picked from
                // them locally.
                var allTexts = await AppUtils.ApiCall<List<ResNotificationText>>(
                    () => resApi.GetNotificationTextsAsync());

                // Template in der korrekten Sprache für "Guest cancels reservation"
                var relevantTemplate = allTexts?.FirstOrDefault(t =>
                    t.Type == notificationType && t.Language == languageId)
                    ?? allTexts?.FirstOrDefault(t => t.Type == notificationType);

                // The template is chosen by matching both type and guest language, then by type
                // alone in any language. If none exists, the texts stay empty, but TemplatesLoaded
                // is still set, so no retry happens.
                if (relevantTemplate != null)
                {
                    // Live-Preview laden
                    var previewTexts = await NotificationPreviewHelper.GetPreviewTexts(
                        resApi, 
                        languageId, 
                        relevantTemplate.EmailText ?? "", 
                        relevantTemplate.SmsText ?? "", 
                        reservation.Id);
                    
                    // The first preview item is the email HTML, normalised for email. The second
                    // is the SMS text. A null part becomes an empty string.
                    EmailText = EmailHtmlNormalizer.ToEmailSafe(previewTexts.Item1 ?? "");
                    SmsText = previewTexts.Item2 ?? "";
                }

                TemplatesLoaded = true;
                IsLoadingTemplates = false;
                // Clearing IsLoadingTemplates and re-rendering puts the email editor back into the
                // tree, which gives emailQuillRef a value again.
                StateHasChanged();

                // The short delay lets that render happen. The loaded HTML is then pushed into the
                // editor once it reports being initialised. If email is not offered, the reference
                // stays null and this step is skipped.
                await Task.Delay(100);
                if (emailQuillRef != null)
                {
                    await emailQuillRef.WaitForInitAsync();
                    await emailQuillRef.SetContentAsync(EmailText);
                }
            }
            catch (Exception)
            {
                // A failure only clears the spinner. TemplatesLoaded stays false, so turning edit
                // mode off and on tries the load again, and the texts keep their previous values.
                IsLoadingTemplates = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Ermittelt die Sprache aus den Kontakt-Daten (Anrede/Salutation) der Reservierung.
        /// Falls keine Übereinstimmung, Fallback zur ersten verfügbaren Sprache.
        /// </summary>
        private async Task<int> GetLanguageIdFromReservation()
        {
            // 1. Versuch: Sprache aus Anrede (Salutation) ermitteln
            var salutation = reservation?.Contact?.Salutation;
            // The contact's salutation is matched case-insensitively against the configured
            // salutations. That salutation's language code is then matched case-insensitively
            // against each language's Language value to get its id.
            if (!string.IsNullOrEmpty(salutation))
            {
                var salutations = await AppUtils.GetSalutationsAsync();
                var matchingSalutation = salutations.FirstOrDefault(s => 
                    s.Salutation?.Equals(salutation, StringComparison.OrdinalIgnoreCase) == true);
                
                if (matchingSalutation?.LanguageCode != null)
                {
                    // Jetzt LanguageCode in LanguageId auflösen
                    var languages = await AppUtils.GetLanguagesAsync();
                    var language = languages.FirstOrDefault(l => 
                        l.Language?.Equals(matchingSalutation.LanguageCode, StringComparison.OrdinalIgnoreCase) == true);
                    
                    if (language?.Id != null)
                    {
                        return (int)language.Id;
                    }
                }
            }

            // 2. Fallback: erste verfügbare Sprache
            var languagesList = await AppUtils.GetLanguagesAsync();
            // Without a match, the first language in the list is used. Id 1 is used only when the
            // list is empty or its first entry has no id.
            var firstLanguageId = languagesList.FirstOrDefault()?.Id;
            return (int)(firstLanguageId ?? 1); // Fallback zu Sprache ID 1
        }

        /// <summary>
        /// Runs as the confirm button's click handler. It awaits the editor for the email HTML,
        /// then completes the modal with the assembled result.
        /// </summary>
        private async void Confirm()
        {
            // Editierte Texte nur wenn Edit-Checkbox aktiv war
            string? finalEmailText = null;
            string? finalSmsText = null;

            // Texts are returned only when edit mode was on and the matching channel is checked.
            // Otherwise both stay null.
            if (WantsToEditTexts == true)
            {
                if (WantsToSendEmail == true && emailQuillRef != null)
                {
                    // The email HTML is read from the editor in its email-ready form, not from
                    // EmailText.
                    finalEmailText = await emailQuillRef.GetHtmlForEmailAsync();
                }
                if (WantsToSendSms == true)
                {
                    finalSmsText = SmsText;
                }
            }

            // SendEmail and SendSms also require the notify checkbox, so channel boxes left
            // checked under a hidden notify section do not count.
            var result = new CancelResult
            {
                Reason = "other_reason",
                Note = string.IsNullOrWhiteSpace(note) ? null : note,
                SendNotification = sendNotification == true,
                CancelSeries = cancelSeries == true,
                SendEmail = sendNotification == true && WantsToSendEmail == true,
                SendSms = sendNotification == true && WantsToSendSms == true,
                EmailText = finalEmailText,
                SmsText = finalSmsText
            };
            MBase!.SetResult(result);
        }

        /// <summary>
        /// Completes the modal with null. Show skips the no-show adjustment for a null result.
        /// </summary>
        private void Cancel() => MBase!.SetResult(null);
    }
}
