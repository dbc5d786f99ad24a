using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ObveVik.Model
{ 
    /// <summary>
    /// With DataContract, the member list is opt-in for DataContractSerializer and for
    /// Newtonsoft.Json alike. Only the DataMember properties are written, under their snake_case
    /// Name values. Renaming a C# property leaves the wire format unchanged. Changing a Name string
    /// changes the key the server sees, and payloads that still use the old key then leave the
    /// property null on reading. Every property is nullable, so "not sent" stays distinct from
    /// false or 0.
    /// </summary>
    [DataContract]
    public class AdminSettings : IEquatable<AdminSettings>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdminSettings" /> class.
        /// </summary>
        /// <param name="showCompanyInReservationBar">Zeige Firma im Tischplan an.</param>
        /// <param name="showHotelRoomNrInReservationBar">Zeige Sitzplatz im Tischplan an.</param>
        /// <param name="showAppProviderInReservationBar">Zeige App-Provider im Tischplan an.</param>
        /// <param name="showPaymentInReservationBar">Zeige Zahlungsstatus im Tischplan an.</param>
        /// <param name="showFunctionInReservationBar">Zeige Aktionsstatus im Tischplan an.</param>
        /// <param name="showReconfirmInReservationBar">Zeige Reconfirm im Tischplan ab ....  Stunden an. (0 = immer anzeigen).</param>
        /// <param name="showBirthdayInInputArea">Zeige Geburtsdatum im Reservierungsdialog an..</param>
        /// <param name="showHotelRoomsInInputArea">Zeige Sitzplatz im Reservierungsdialog an.</param>
        /// <param name="enableSmsNotifications">Zeige SMS-Checkbox im Reservierungsdialog an.</param>
        /// <param name="showChildrenChairsInInputArea">Zeige Kinderstühle im Reservierungsdialog an.</param>
        /// <param name="showSalutationInInputArea">Zeige Anrede im Reservierungsdialog an. Anrede N=neutral F=Frau M=Herr.</param>
        /// <param name="showCompanyInInputArea">Zeige Firma im Reservierungsdialog an.</param>
        /// <param name="enableIdOnReservationListPrint">Generiere und drucke lesbare Identifikationsnummer im Listendruck.</param>
        /// <param name="enableManualReminder">Erinnerungen Anzeige in Drei-Balken-Menü aktivieren bzw. deaktivieren.</param>
        /// <param name="showCreatedDateOnList">Zeige Spalte &#39;Datum der Reservierung&#39; in Kladde an.</param>
        /// <param name="interfaceToCashRegisterSystem">Schnittstelle zur Kasse-Synchronisierung aktivieren.</param>
        /// <param name="notCancelAlternativeOnCheckin">Alternativ-Reservierung bei Check-In nicht löschen.</param>
        /// <param name="paymentFunctionActive">Zahlungsfunktion für Reservierungen aktivieren.  Achtung! Diese Funktion benötigt ein Server-Update dazu.  Es bringt nichts, den Einstellungsschalter in der App zu bestätigen, ohne dass am Server das Update erfolgt ist..</param>
        /// <param name="enableDragDropAutoAssign">Freundschaftsliste: Tisch automatisch zuweisen (nur Windows).</param>
        /// <param name="autoReloadRoomsEveryMinute">Tischplan im Hintergrund automatisch neu laden.  <br>Es wird jede Minute ein Neuladen veranlasst, während der Bildschirm des Tischplans geöffnet ist..</param>
        /// <param name="printFreeTablesOnListPrint">Freie Tische bei Listendruck des Tages drucken.  Falls aktiviert werden die freien Tische immer unten gedruckt..</param>
        /// <param name="paymentDepositPossibleUntil">Stunden, bis die Empfehlung getroffen wird, ob Anzahlung möglich ist..</param>
        /// <param name="paymentRemindDays">Nach Tagen vor dem Essen wird eine Erinnerung an Online-Kunde gesendet..</param>
        /// <param name="paymentMode">Status: 0 = nichts, 1 = kassenbon, 2 = email, 3 = telefonisch.</param>
        /// <param name="paymentAmount">Anzahlungsbetrag pro Gast in Cent..</param>
        /// <param name="paymentCurrency">Währung.</param>
        /// <param name="defaultDuration">Standard-Funktionsdauer in Minuten..</param>
        /// <param name="functionFunctionActive">Funktion aktivieren.  Achtung! Diese Funktion benötigt ein Server-Setting.  Es bringt nichts, den Einstellungsschalter in der App zu bestätigen, ohne dass am Server der Eintrag &lt;FUNC_ACTIVE&gt;1&lt;/FUNC_ACTIVE&gt; gesetzt wird..</param>
        /// <param name="showOnlineSymbolInReservationBar">Symbol von Onlinereservierung im Tischplan anzeigen.</param>
        /// <param name="showTimeInTableCell">Uhrzeit im Sitzplan zeigen.  Lange Reservierungsnamen im Sitzplan werden bei Aktivierung reduziert dargestellt..</param>
        /// <param name="enableReminder">Alarm-Funktionalität der App.</param>
        /// <param name="reminderIntervallConfirmation">Hinweis wie lange die Reservierung noch bestätigt werden muss in Minuten.  Wird der Wert nicht mit angegeben, dann bekommt der Kunde keine Meldung und der Admin auch nicht..</param>
        /// <param name="reminderIntervallReservationDate">Erinnerungsintervall vor Reservierungsdatum in Minuten..</param>
        /// <param name="appendIcsFileOnConfirmation">Hänge Kalendereintrag an Bestätigungs-Email an (Termin+Ort).</param>
        /// <param name="enableFeedback">Kunden-Feedbackmail nach Gastronomiebesuch versenden.</param>
        /// <param name="feedbackOnlyViaEmail">Verschicke Feedbackmail nur, falls Kunde per Email erreichbar ist.</param>
        /// <param name="feedbackOnlyToCheckedinRes">Verschicke Feedbackmail nur an Kunden, deren Reservierung eingecheckt wurde.</param>
        /// <param name="feedbackTimeGap">Beginne ... Minuten nach der geplanten Ankunft mit dem Versenden der Feedbackmails an die Kunden..</param>
        /// <param name="onlineGastroId">gastro ID for social media.</param>
        /// <param name="onlineServerName">Server's URL Name(URL = XXX.selretor.de) for social media sharing.</param>
        /// <param name="timeZone">Time Zone.</param>
        /// <param name="sendAdditionalNotificationToGoogle">Sende ergänzende Adminbenachrichtigung an google.</param>
        /// <param name="sendCancellationByDefault">Löschmails automatisch versenden (falls Kundemail vorhanden).</param>
        /// <param name="automaticOnlineLockFromTime">Ab wieviel Stunden werden Onlinereservierungen automatisch gesperrt.  0 = aus..</param>
        /// <param name="autoAssignReservations">automatische Tisch-Zuweisung (diese Funktion erfordert eigentlich eine zusätzliche Einstellung im Server, dann funktioniert das:  &lt;AUTO_ASSIGN_RESERVATIONS&gt;1&lt;/AUTO_ASSIGN_RESERVATIONS&gt;).</param>
        /// <param name="autoAssignStrictRoomRequest">Tisch- und Sitzplatzwunsch streng auswerten (nur bei automatischer Zuweisung).</param>
        /// <param name="ignoreCommentsOnAutoAssign">Bemerkungen bei automatischer Zuweisung ignorieren und auch falsch zugeweiste Reservierungen wiederum neuzuweisen.</param>
        /// <param name="autoConfirmReservations">Reservierungen automatisch bestätigen (diese Funktion erfordert eigentlich eine zusätzliche Einstellung im Server, dann funktioniert das:  &lt;AUTO_CONFIRM_RESERVATIONS&gt;1&lt;/AUTO_CONFIRM_RESERVATIONS&gt;).  Dieses Feature beachtet das Intervall für die Vorab-Zuteilung. Reservierungen, die laut Vorab-Zuteilung in Zukunft noch zugeteilt oder bestätigt würden, werden NICHT bestätigt..</param>
        /// <param name="confirmResInWaitingList">Warteliste nicht bei der Bestätigung online bestätigen.</param>
        /// <param name="autoConfirmGroupSize">Automatische Bestätigung bis zu einer Gruppengröße von =&gt;.</param>
        /// <param name="ignoreCommentsOnAutoConfirm">Bei autom. Bestätigung Kommentare ignorieren.</param>
        /// <param name="confirmationOfReceiptOnlyMail">Mailbestätigung bei Bestätigungsempfang durch Kunden verschicken (keine Bestätigungsmail).</param>
        /// <param name="enableConfirmationOfReceipt">Aktiviere manuellen und/oder automatischen Versand von &#39;Empfangsbestätigungsmail&#39; bzw. &#39;Bestätigungsmail während Empfangsbestätigung&#39; nach bestätigter Onlinereservierung.</param>
        /// <param name="showHotelRoomSettings">Zeige Settings im Tischplan an.</param>
        public AdminSettings(bool? showCompanyInReservationBar = default(bool?), bool? showHotelRoomNrInReservationBar = default(bool?), bool? showAppProviderInReservationBar = default(bool?), bool? showPaymentInReservationBar = default(bool?), bool? showFunctionInReservationBar = default(bool?), bool? showReconfirmInReservationBar = default(bool?), bool? showBirthdayInInputArea = default(bool?), bool? showHotelRoomsInInputArea = default(bool?), bool? enableSmsNotifications = default(bool?), bool? showChildrenChairsInInputArea = default(bool?), bool? showSalutationInInputArea = default(bool?), bool? showCompanyInInputArea = default(bool?), bool? enableIdOnReservationListPrint = default(bool?), bool? enableManualReminder = default(bool?), bool? showCreatedDateOnList = default(bool?), bool? interfaceToCashRegisterSystem = default(bool?), bool? notCancelAlternativeOnCheckin = default(bool?), bool? paymentFunctionActive = default(bool?), bool? enableDragDropAutoAssign = default(bool?), bool? autoReloadRoomsEveryMinute = default(bool?), bool? printFreeTablesOnListPrint = default(bool?), int? paymentDepositPossibleUntil = default(int?), int? paymentRemindDays = default(int?), int? paymentMode = default(int?), int? paymentAmount = default(int?), string paymentCurrency = default(string), int? defaultDuration = default(int?), bool? functionFunctionActive = default(bool?), bool? showOnlineSymbolInReservationBar = default(bool?), bool? showTimeInTableCell = default(bool?), bool? enableReminder = default(bool?), int? reminderIntervallConfirmation = default(int?), int? reminderIntervallReservationDate = default(int?), bool? appendIcsFileOnConfirmation = default(bool?), bool? enableFeedback = default(bool?), bool? feedbackOnlyViaEmail = default(bool?), bool? feedbackOnlyToCheckedinRes = default(bool?), int? feedbackTimeGap = default(int?), string onlineGastroId = default(string), string onlineServerName = default(string), string timeZone = default(string), bool? sendAdditionalNotificationToGoogle = default(bool?), bool? sendCancellationByDefault = default(bool?), int? automaticOnlineLockFromTime = default(int?), bool? autoAssignReservations = default(bool?), bool? autoAssignStrictRoomRequest = default(bool?), bool? ignoreCommentsOnAutoAssign = default(bool?), bool? autoConfirmReservations = default(bool?), bool? confirmResInWaitingList = default(bool?), int? autoConfirmGroupSize = default(int?), bool? ignoreCommentsOnAutoConfirm = default(bool?), bool? confirmationOfReceiptOnlyMail = default(bool?), bool? enableConfirmationOfReceipt = default(bool?), bool? showHotelRoomSettings = default(bool?))
        {
            // The constructor copies each argument into its property with no checks. Every
            // parameter defaults to null, so new AdminSettings() leaves all 54 settings unset.
            // Many adjacent parameters share the type bool?, so a positional call shifted by one
            // position still compiles and fills the wrong settings. The same happens to existing
            // positional callers when a parameter is inserted anywhere but at the end. A new
            // setting must be added here, in ToString, in Equals and in GetHashCode. If it is left
            // out of Equals, instances that differ only in that setting compare equal.
            this.ShowCompanyInReservationBar = showCompanyInReservationBar;
            this.ShowHotelRoomNrInReservationBar = showHotelRoomNrInReservationBar;
            this.ShowAppProviderInReservationBar = showAppProviderInReservationBar;
            this.ShowPaymentInReservationBar = showPaymentInReservationBar;
            this.ShowFunctionInReservationBar = showFunctionInReservationBar;
            this.ShowReconfirmInReservationBar = showReconfirmInReservationBar;
            this.ShowBirthdayInInputArea = showBirthdayInInputArea;
            this.ShowHotelRoomsInInputArea = showHotelRoomsInInputArea;
            this.EnableSmsNotifications = enableSmsNotifications;
            this.ShowChildrenChairsInInputArea = showChildrenChairsInInputArea;
            this.ShowSalutationInInputArea = showSalutationInInputArea;
            this.ShowCompanyInInputArea = showCompanyInInputArea;
            this.EnableIdOnReservationListPrint = enableIdOnReservationListPrint;
            this.EnableManualReminder = enableManualReminder;
            this.ShowCreatedDateOnList = showCreatedDateOnList;
            this.InterfaceToCashRegisterSystem = interfaceToCashRegisterSystem;
            this.NotCancelAlternativeOnCheckin = notCancelAlternativeOnCheckin;
            this.PaymentFunctionActive = paymentFunctionActive;
            this.EnableDragDropAutoAssign = enableDragDropAutoAssign;
            this.AutoReloadRoomsEveryMinute = autoReloadRoomsEveryMinute;
            this.PrintFreeTablesOnListPrint = printFreeTablesOnListPrint;
            // The unit is hours, unlike the minute and day fields that follow. For example, 48
            // means two days.
            this.PaymentDepositPossibleUntil = paymentDepositPossibleUntil;
            // The unit is days before the meal. For example, 2 sends the reminder two days ahead.
            this.PaymentRemindDays = paymentRemindDays;
            // The description gives meanings for 0 to 3 only: nothing, receipt, email, phone. The
            // property is a plain int? with no enum behind it, so any other number is stored,
            // compared and serialized unchanged.
            this.PaymentMode = paymentMode;
            // The amount is in cents per guest, not in currency units. 1500 stands for 15.00 per
            // guest, so a party of 4 comes to 6000 cents. Nothing here checks the range, so
            // negative values are stored as given.
            this.PaymentAmount = paymentAmount;
            // The currency is stored exactly as passed, with no check that it is a currency code.
            // Equals compares it case-sensitively, so "EUR" and "eur" count as different settings.
            this.PaymentCurrency = paymentCurrency;
            // The unit is minutes. For example, 120 sets a default length of two hours.
            this.DefaultDuration = defaultDuration;
            this.FunctionFunctionActive = functionFunctionActive;
            this.ShowOnlineSymbolInReservationBar = showOnlineSymbolInReservationBar;
            this.ShowTimeInTableCell = showTimeInTableCell;
            this.EnableReminder = enableReminder;
            // Null omits the key from the payload. Per the property's description, neither
            // customer nor admin then gets a confirmation notice. 0 is a different value and is
            // sent. The unit is minutes, so 120 stands for two hours.
            this.ReminderIntervallConfirmation = reminderIntervallConfirmation;
            // Minutes before the reservation date. 1440 means one day before, 60 one hour.
            this.ReminderIntervallReservationDate = reminderIntervallReservationDate;
            this.AppendIcsFileOnConfirmation = appendIcsFileOnConfirmation;
            this.EnableFeedback = enableFeedback;
            this.FeedbackOnlyViaEmail = feedbackOnlyViaEmail;
            this.FeedbackOnlyToCheckedinRes = feedbackOnlyToCheckedinRes;
            // Minutes after the planned arrival before feedback mails start. For example, 90 with
            // an arrival at 19:00 gives 20:30.
            this.FeedbackTimeGap = feedbackTimeGap;
            // The three string settings from here on are stored as passed, without trimming or
            // format checks. Equals compares them ordinally and case-sensitively.
            this.OnlineGastroId = onlineGastroId;
            this.OnlineServerName = onlineServerName;
            // The time zone is kept as an opaque string and never parsed in this class. An unknown
            // or misspelled zone name is accepted here unchanged.
            this.TimeZone = timeZone;
            this.SendAdditionalNotificationToGoogle = sendAdditionalNotificationToGoogle;
            this.SendCancellationByDefault = sendCancellationByDefault;
            // Per the property's description, 0 switches the online lock off. 0 is written to
            // JSON, while null leaves the key out entirely, so 0 and null are not interchangeable
            // when settings are sent. The unit is hours.
            this.AutomaticOnlineLockFromTime = automaticOnlineLockFromTime;
            this.AutoAssignReservations = autoAssignReservations;
            this.AutoAssignStrictRoomRequest = autoAssignStrictRoomRequest;
            this.IgnoreCommentsOnAutoAssign = ignoreCommentsOnAutoAssign;
            this.AutoConfirmReservations = autoConfirmReservations;
            this.ConfirmResInWaitingList = confirmResInWaitingList;
            this.AutoConfirmGroupSize = autoConfirmGroupSize;
            this.IgnoreCommentsOnAutoConfirm = ignoreCommentsOnAutoConfirm;
            this.ConfirmationOfReceiptOnlyMail = confirmationOfReceiptOnlyMail;
            this.EnableConfirmationOfReceipt = enableConfirmationOfReceipt;
            this.ShowHotelRoomSettings = showHotelRoomSettings;
        }
        
        /// <summary>
        /// Zeige Firma im Tischplan an
        /// </summary>
        /// <value>Zeige Firma im Tischplan an</value>
        [DataMember(Name="show_company_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowCompanyInReservationBar { get; set; }

        /// <summary>
        /// Zeige Sitzplatz im Tischplan an
        /// </summary>
        /// <value>Zeige Sitzplatz im Tischplan an</value>
        [DataMember(Name="show_hotel_room_nr_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowHotelRoomNrInReservationBar { get; set; }

        /// <summary>
        /// Zeige App-Provider im Tischplan an
        /// </summary>
        /// <value>Zeige App-Provider im Tischplan an</value>
        [DataMember(Name="show_app_provider_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowAppProviderInReservationBar { get; set; }

        /// <summary>
        /// Zeige Zahlungsstatus im Tischplan an
        /// </summary>
        /// <value>Zeige Zahlungsstatus im Tischplan an</value>
        [DataMember(Name="show_payment_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowPaymentInReservationBar { get; set; }

        /// <summary>
        /// Zeige Aktionsstatus im Tischplan an
        /// </summary>
        /// <value>Zeige Aktionsstatus im Tischplan an</value>
        [DataMember(Name="show_function_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowFunctionInReservationBar { get; set; }

        /// <summary>
        /// Zeige Reconfirm im Tischplan ab ....  Stunden an. (0 &#x3D; immer anzeigen)
        /// </summary>
        /// <value>Zeige Reconfirm im Tischplan ab ....  Stunden an. (0 &#x3D; immer anzeigen)</value>
        [DataMember(Name="show_reconfirm_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowReconfirmInReservationBar { get; set; }

        /// <summary>
        /// Zeige Geburtsdatum im Reservierungsdialog an.
        /// </summary>
        /// <value>Zeige Geburtsdatum im Reservierungsdialog an.</value>
        [DataMember(Name="show_birthday_in_input_area", EmitDefaultValue=false)]
        public bool? ShowBirthdayInInputArea { get; set; }

        /// <summary>
        /// Zeige Sitzplatz im Reservierungsdialog an
        /// </summary>
        /// <value>Zeige Sitzplatz im Reservierungsdialog an</value>
        [DataMember(Name="show_hotel_rooms_in_input_area", EmitDefaultValue=false)]
        public bool? ShowHotelRoomsInInputArea { get; set; }

        /// <summary>
        /// Zeige SMS-Checkbox im Reservierungsdialog an
        /// </summary>
        /// <value>Zeige SMS-Checkbox im Reservierungsdialog an</value>
        [DataMember(Name="enable_sms_notifications", EmitDefaultValue=false)]
        public bool? EnableSmsNotifications { get; set; }

        /// <summary>
        /// Zeige Kinderstühle im Reservierungsdialog an
        /// </summary>
        /// <value>Zeige Kinderstühle im Reservierungsdialog an</value>
        [DataMember(Name="show_children_chairs_in_input_area", EmitDefaultValue=false)]
        public bool? ShowChildrenChairsInInputArea { get; set; }

        /// <summary>
        /// Zeige Anrede im Reservierungsdialog an. Anrede N&#x3D;neutral F&#x3D;Frau M&#x3D;Herr
        /// </summary>
        /// <value>Zeige Anrede im Reservierungsdialog an. Anrede N&#x3D;neutral F&#x3D;Frau M&#x3D;Herr</value>
        [DataMember(Name="show_salutation_in_input_area", EmitDefaultValue=false)]
        public bool? ShowSalutationInInputArea { get; set; }

        /// <summary>
        /// Zeige Firma im Reservierungsdialog an
        /// </summary>
        /// <value>Zeige Firma im Reservierungsdialog an</value>
        [DataMember(Name="show_company_in_input_area", EmitDefaultValue=false)]
        public bool? ShowCompanyInInputArea { get; set; }

        /// <summary>
        /// Generiere und drucke lesbare Identifikationsnummer im Listendruck.
        /// </summary>
        /// <value>Generiere und drucke lesbare Identifikationsnummer im Listendruck.</value>
        [DataMember(Name="enable_id_on_reservation_list_print", EmitDefaultValue=false)]
        public bool? EnableIdOnReservationListPrint { get; set; }

        /// <summary>
        /// Erinnerungen Anzeige in Drei-Balken-Menü aktivieren bzw. deaktivieren
        /// </summary>
        /// <value>Erinnerungen Anzeige in Drei-Balken-Menü aktivieren bzw. deaktivieren</value>
        [DataMember(Name="enable_manual_reminder", EmitDefaultValue=false)]
        public bool? EnableManualReminder { get; set; }

        /// <summary>
        /// Zeige Spalte &#39;Datum der Reservierung&#39; in Kladde an.
        /// </summary>
        /// <value>Zeige Spalte &#39;Datum der Reservierung&#39; in Kladde an.</value>
        [DataMember(Name="show_created_date_on_list", EmitDefaultValue=false)]
        public bool? ShowCreatedDateOnList { get; set; }

        /// <summary>
        /// Schnittstelle zur Kasse-Synchronisierung aktivieren
        /// </summary>
        /// <value>Schnittstelle zur Kasse-Synchronisierung aktivieren</value>
        [DataMember(Name="interface_to_cash_register_system", EmitDefaultValue=false)]
        public bool? InterfaceToCashRegisterSystem { get; set; }

        /// <summary>
        /// Alternativ-Reservierung bei Check-In nicht löschen.
        /// </summary>
        /// <value>Alternativ-Reservierung bei Check-In nicht löschen.</value>
        [DataMember(Name="not_cancel_alternative_on_checkin", EmitDefaultValue=false)]
        public bool? NotCancelAlternativeOnCheckin { get; set; }

        /// <summary>
        /// Zahlungsfunktion für Reservierungen aktivieren.  Achtung! Diese Funktion benötigt ein Server-Update dazu.  Es bringt nichts, den Einstellungsschalter in der App zu bestätigen, ohne dass am Server das Update erfolgt ist.
        /// </summary>
        /// <value>Zahlungsfunktion für Reservierungen aktivieren.  Achtung! Diese Funktion benötigt ein Server-Update dazu.  Es bringt nichts, den Einstellungsschalter in der App zu bestätigen, ohne dass am Server das Update erfolgt ist.</value>
        [DataMember(Name="payment_function_active", EmitDefaultValue=false)]
        public bool? PaymentFunctionActive { get; set; }

        /// <summary>
        /// Freundschaftsliste: Tisch automatisch zuweisen (nur Windows)
        /// </summary>
        /// <value>Freundschaftsliste: Tisch automatisch zuweisen (nur Windows)</value>
        [DataMember(Name="enable_drag_drop_auto_assign", EmitDefaultValue=false)]
        public bool? EnableDragDropAutoAssign { get; set; }

        /// <summary>
        /// Tischplan im Hintergrund automatisch neu laden.  <br>Es wird jede Minute ein Neuladen veranlasst, während der Bildschirm des Tischplans geöffnet ist.
        /// </summary>
        /// <value>Tischplan im Hintergrund automatisch neu laden.  <br>Es wird jede Minute ein Neuladen veranlasst, während der Bildschirm des Tischplans geöffnet ist.</value>
        [DataMember(Name="auto_reload_rooms_every_minute", EmitDefaultValue=false)]
        public bool? AutoReloadRoomsEveryMinute { get; set; }

        /// <summary>
        /// Freie Tische bei Listendruck des Tages drucken.  Falls aktiviert werden die freien Tische immer unten gedruckt.
        /// </summary>
        /// <value>Freie Tische bei Listendruck des Tages drucken.  Falls aktiviert werden die freien Tische immer unten gedruckt.</value>
        [DataMember(Name="print_free_tables_on_list_print", EmitDefaultValue=false)]
        public bool? PrintFreeTablesOnListPrint { get; set; }

        /// <summary>
        /// Stunden, bis die Empfehlung getroffen wird, ob Anzahlung möglich ist.
        /// </summary>
        /// <value>Stunden, bis die Empfehlung getroffen wird, ob Anzahlung möglich ist.</value>
        [DataMember(Name="payment_deposit_possible_until", EmitDefaultValue=false)]
        public int? PaymentDepositPossibleUntil { get; set; }

        /// <summary>
        /// Nach Tagen vor dem Essen wird eine Erinnerung an Online-Kunde gesendet.
        /// </summary>
        /// <value>Nach Tagen vor dem Essen wird eine Erinnerung an Online-Kunde gesendet.</value>
        [DataMember(Name="payment_remind_days", EmitDefaultValue=false)]
        public int? PaymentRemindDays { get; set; }

        /// <summary>
        /// Status: 0 &#x3D; nichts, 1 &#x3D; kassenbon, 2 &#x3D; email, 3 &#x3D; telefonisch
        /// </summary>
        /// <value>Status: 0 &#x3D; nichts, 1 &#x3D; kassenbon, 2 &#x3D; email, 3 &#x3D; telefonisch</value>
        [DataMember(Name="payment_mode", EmitDefaultValue=false)]
        public int? PaymentMode { get; set; }

        /// <summary>
        /// Anzahlungsbetrag pro Gast in Cent.
        /// </summary>
        /// <value>Anzahlungsbetrag pro Gast in Cent.</value>
        [DataMember(Name="payment_amount", EmitDefaultValue=false)]
        public int? PaymentAmount { get; set; }

        /// <summary>
        /// Währung
        /// </summary>
        /// <value>Währung</value>
        [DataMember(Name="payment_currency", EmitDefaultValue=false)]
        public string PaymentCurrency { get; set; }

        /// <summary>
        /// Standard-Funktionsdauer in Minuten.
        /// </summary>
        /// <value>Standard-Funktionsdauer in Minuten.</value>
        [DataMember(Name="default_duration", EmitDefaultValue=false)]
        public int? DefaultDuration { get; set; }

        /// <summary>
        /// Funktion aktivieren.  Achtung! Diese Funktion benötigt ein Server-Setting.  Es bringt nichts, den Einstellungsschalter in der App zu bestätigen, ohne dass am Server der Eintrag &lt;FUNC_ACTIVE&gt;1&lt;/FUNC_ACTIVE&gt; gesetzt wird.
        /// </summary>
        /// <value>Funktion aktivieren.  Achtung! Diese Funktion benötigt ein Server-Setting.  Es bringt nichts, den Einstellungsschalter in der App zu bestätigen, ohne dass am Server der Eintrag &lt;FUNC_ACTIVE&gt;1&lt;/FUNC_ACTIVE&gt; gesetzt wird.</value>
        [DataMember(Name="function_function_active", EmitDefaultValue=false)]
        public bool? FunctionFunctionActive { get; set; }

        /// <summary>
        /// Symbol von Onlinereservierung im Tischplan anzeigen
        /// </summary>
        /// <value>Symbol von Onlinereservierung im Tischplan anzeigen</value>
        [DataMember(Name="show_online_symbol_in_reservation_bar", EmitDefaultValue=false)]
        public bool? ShowOnlineSymbolInReservationBar { get; set; }

        /// <summary>
        /// Uhrzeit im Sitzplan zeigen.  Lange Reservierungsnamen im Sitzplan werden bei Aktivierung reduziert dargestellt.
        /// </summary>
        /// <value>Uhrzeit im Sitzplan zeigen.  Lange Reservierungsnamen im Sitzplan werden bei Aktivierung reduziert dargestellt.</value>
        [DataMember(Name="show_time_in_table_cell", EmitDefaultValue=false)]
        public bool? ShowTimeInTableCell { get; set; }

        /// <summary>
        /// Alarm-Funktionalität der App
        /// </summary>
        /// <value>Alarm-Funktionalität der App</value>
        [DataMember(Name="enable_reminder", EmitDefaultValue=false)]
        public bool? EnableReminder { get; set; }

        /// <summary>
        /// Hinweis wie lange die Reservierung noch bestätigt werden muss in Minuten.  Wird der Wert nicht mit angegeben, dann bekommt der Kunde keine Meldung und der Admin auch nicht.
        /// </summary>
        /// <value>Hinweis wie lange die Reservierung noch bestätigt werden muss in Minuten.  Wird der Wert nicht mit angegeben, dann bekommt der Kunde keine Meldung und der Admin auch nicht.</value>
        [DataMember(Name="reminder_intervall_confirmation", EmitDefaultValue=false)]
        public int? ReminderIntervallConfirmation { get; set; }

        /// <summary>
        /// Erinnerungsintervall vor Reservierungsdatum in Minuten.
        /// </summary>
        /// <value>Erinnerungsintervall vor Reservierungsdatum in Minuten.</value>
        [DataMember(Name="reminder_intervall_reservation_date", EmitDefaultValue=false)]
        public int? ReminderIntervallReservationDate { get; set; }

        /// <summary>
        /// Hänge Kalendereintrag an Bestätigungs-Email an (Termin+Ort)
        /// </summary>
        /// <value>Hänge Kalendereintrag an Bestätigungs-Email an (Termin+Ort)</value>
        [DataMember(Name="append_ics_file_on_confirmation", EmitDefaultValue=false)]
        public bool? AppendIcsFileOnConfirmation { get; set; }

        /// <summary>
        /// Kunden-Feedbackmail nach Gastronomiebesuch versenden
        /// </summary>
        /// <value>Kunden-Feedbackmail nach Gastronomiebesuch versenden</value>
        [DataMember(Name="enable_feedback", EmitDefaultValue=false)]
        public bool? EnableFeedback { get; set; }

        /// <summary>
        /// Verschicke Feedbackmail nur, falls Kunde per Email erreichbar ist
        /// </summary>
        /// <value>Verschicke Feedbackmail nur, falls Kunde per Email erreichbar ist</value>
        [DataMember(Name="feedback_only_via_email", EmitDefaultValue=false)]
        public bool? FeedbackOnlyViaEmail { get; set; }

        /// <summary>
        /// Verschicke Feedbackmail nur an Kunden, deren Reservierung eingecheckt wurde
        /// </summary>
        /// <value>Verschicke Feedbackmail nur an Kunden, deren Reservierung eingecheckt wurde</value>
        [DataMember(Name="feedback_only_to_checkedin_res", EmitDefaultValue=false)]
        public bool? FeedbackOnlyToCheckedinRes { get; set; }

        /// <summary>
        /// Beginne ... Minuten nach der geplanten Ankunft mit dem Versenden der Feedbackmails an die Kunden.
        /// </summary>
        /// <value>Beginne ... Minuten nach der geplanten Ankunft mit dem Versenden der Feedbackmails an die Kunden.</value>
        [DataMember(Name="feedback_time_gap", EmitDefaultValue=false)]
        public int? FeedbackTimeGap { get; set; }

        /// <summary>
        /// gastro ID for social media
        /// </summary>
        /// <value>gastro ID for social media</value>
        [DataMember(Name="online_gastro_id", EmitDefaultValue=false)]
        public string OnlineGastroId { get; set; }

        /// <summary>
        /// Server&#39;s URL Name(URL &#x3D; XXX.selretor.de) for social media sharing
        /// </summary>
        /// <value>Server&#39;s URL Name(URL &#x3D; XXX.selretor.de) for social media sharing</value>
        [DataMember(Name="online_server_name", EmitDefaultValue=false)]
        public string OnlineServerName { get; set; }

        /// <summary>
        /// Time Zone
        /// </summary>
        /// <value>Time Zone</value>
        [DataMember(Name="time_zone", EmitDefaultValue=false)]
        public string TimeZone { get; set; }

        /// <summary>
        /// Sende ergänzende Adminbenachrichtigung an google
        /// </summary>
        /// <value>Sende ergänzende Adminbenachrichtigung an google</value>
        [DataMember(Name="send_additional_notification_to_google", EmitDefaultValue=false)]
        public bool? SendAdditionalNotificationToGoogle { get; set; }

        /// <summary>
        /// Löschmails automatisch versenden (falls Kundemail vorhanden)
        /// </summary>
        /// <value>Löschmails automatisch versenden (falls Kundemail vorhanden)</value>
        [DataMember(Name="send_cancellation_by_default", EmitDefaultValue=false)]
        public bool? SendCancellationByDefault { get; set; }

        /// <summary>
        /// Ab wieviel Stunden werden Onlinereservierungen automatisch gesperrt.  0 &#x3D; aus.
        /// </summary>
        /// <value>Ab wieviel Stunden werden Onlinereservierungen automatisch gesperrt.  0 &#x3D; aus.</value>
        [DataMember(Name="automatic_online_lock_from_time", EmitDefaultValue=false)]
        public int? AutomaticOnlineLockFromTime { get; set; }

        /// <summary>
        /// automatische Tisch-Zuweisung (diese Funktion erfordert eigentlich eine zusätzliche Einstellung im Server, dann funktioniert das:  &lt;AUTO_ASSIGN_RESERVATIONS&gt;1&lt;/AUTO_ASSIGN_RESERVATIONS&gt;)
        /// </summary>
        /// <value>automatische Tisch-Zuweisung (diese Funktion erfordert eigentlich eine zusätzliche Einstellung im Server, dann funktioniert das:  &lt;AUTO_ASSIGN_RESERVATIONS&gt;1&lt;/AUTO_ASSIGN_RESERVATIONS&gt;)</value>
        [DataMember(Name="auto_assign_reservations", EmitDefaultValue=false)]
        public bool? AutoAssignReservations { get; set; }

        /// <summary>
        /// Tisch- und Sitzplatzwunsch streng auswerten (nur bei automatischer Zuweisung)
        /// </summary>
        /// <value>Tisch- und Sitzplatzwunsch streng auswerten (nur bei automatischer Zuweisung)</value>
        [DataMember(Name="auto_assign_strict_room_request", EmitDefaultValue=false)]
        public bool? AutoAssignStrictRoomRequest { get; set; }

        /// <summary>
        /// Bemerkungen bei automatischer Zuweisung ignorieren und auch falsch zugeweiste Reservierungen wiederum neuzuweisen
        /// </summary>
        /// <value>Bemerkungen bei automatischer Zuweisung ignorieren und auch falsch zugeweiste Reservierungen wiederum neuzuweisen</value>
        [DataMember(Name="ignore_comments_on_auto_assign", EmitDefaultValue=false)]
        public bool? IgnoreCommentsOnAutoAssign { get; set; }

        /// <summary>
        /// Reservierungen automatisch bestätigen (diese Funktion erfordert eigentlich eine zusätzliche Einstellung im Server, dann funktioniert das:  &lt;AUTO_CONFIRM_RESERVATIONS&gt;1&lt;/AUTO_CONFIRM_RESERVATIONS&gt;).  Dieses Feature beachtet das Intervall für die Vorab-Zuteilung. Reservierungen, die laut Vorab-Zuteilung in Zukunft noch zugeteilt oder bestätigt würden, werden NICHT bestätigt.
        /// </summary>
        /// <value>Reservierungen automatisch bestätigen (diese Funktion erfordert eigentlich eine zusätzliche Einstellung im Server, dann funktioniert das:  &lt;AUTO_CONFIRM_RESERVATIONS&gt;1&lt;/AUTO_CONFIRM_RESERVATIONS&gt;).  Dieses Feature beachtet das Intervall für die Vorab-Zuteilung. Reservierungen, die laut Vorab-Zuteilung in Zukunft noch zugeteilt oder bestätigt würden, werden NICHT bestätigt.</value>
        [DataMember(Name="auto_confirm_reservations", EmitDefaultValue=false)]
        public bool? AutoConfirmReservations { get; set; }

        /// <summary>
        /// Warteliste nicht bei der Bestätigung online bestätigen
        /// </summary>
        /// <value>Warteliste nicht bei der Bestätigung online bestätigen</value>
        [DataMember(Name="confirm_res_in_waiting_list", EmitDefaultValue=false)]
        public bool? ConfirmResInWaitingList { get; set; }

        /// <summary>
        /// Automatische Bestätigung bis zu einer Gruppengröße von =&gt;
        /// </summary>
        /// <value>Automatische Bestätigung bis zu einer Gruppengröße von =&gt;</value>
        [DataMember(Name="auto_confirm_group_size", EmitDefaultValue=false)]
        public int? AutoConfirmGroupSize { get; set; }

        /// <summary>
        /// Bei autom. Bestätigung Kommentare ignorieren
        /// </summary>
        /// <value>Bei autom. Bestätigung Kommentare ignorieren</value>
        [DataMember(Name="ignore_comments_on_auto_confirm", EmitDefaultValue=false)]
        public bool? IgnoreCommentsOnAutoConfirm { get; set; }

        /// <summary>
        /// Mailbestätigung bei Bestätigungsempfang durch Kunden verschicken (keine Bestätigungsmail)
        /// </summary>
        /// <value>Mailbestätigung bei Bestätigungsempfang durch Kunden verschicken (keine Bestätigungsmail)</value>
        [DataMember(Name="confirmation_of_receipt_only_mail", EmitDefaultValue=false)]
        public bool? ConfirmationOfReceiptOnlyMail { get; set; }

        /// <summary>
        /// Aktiviere manuellen und/oder automatischen Versand von &#39;Empfangsbestätigungsmail&#39; bzw. &#39;Bestätigungsmail während Empfangsbestätigung&#39; nach bestätigter Onlinereservierung
        /// </summary>
        /// <value>Aktiviere manuellen und/oder automatischen Versand von &#39;Empfangsbestätigungsmail&#39; bzw. &#39;Bestätigungsmail während Empfangsbestätigung&#39; nach bestätigter Onlinereservierung</value>
        [DataMember(Name="enable_confirmation_of_receipt", EmitDefaultValue=false)]
        public bool? EnableConfirmationOfReceipt { get; set; }

        /// <summary>
        /// Zeige Settings im Tischplan an
        /// </summary>
        /// <value>Zeige Settings im Tischplan an</value>
        [DataMember(Name="show_hotel_room_settings", EmitDefaultValue=false)]
        public bool? ShowHotelRoomSettings { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Each line reads "  Name: value". A null appends nothing after the colon, and bools
            // print as True or False. Strings are written raw, without quotes, so a value
            // containing a line break spreads over several lines. This text cannot be read back;
            // ToJson gives the form with the server-side names.
            var sb = new StringBuilder();
            sb.Append("class AdminSettings {\n");
            sb.Append("  ShowCompanyInReservationBar: ").Append(ShowCompanyInReservationBar).Append("\n");
            sb.Append("  ShowHotelRoomNrInReservationBar: ").Append(ShowHotelRoomNrInReservationBar).Append("\n");
            sb.Append("  ShowAppProviderInReservationBar: ").Append(ShowAppProviderInReservationBar).Append("\n");
            sb.Append("  ShowPaymentInReservationBar: ").Append(ShowPaymentInReservationBar).Append("\n");
            sb.Append("  ShowFunctionInReservationBar: ").Append(ShowFunctionInReservationBar).Append("\n");
            sb.Append("  ShowReconfirmInReservationBar: ").Append(ShowReconfirmInReservationBar).Append("\n");
            sb.Append("  ShowBirthdayInInputArea: ").Append(ShowBirthdayInInputArea).Append("\n");
            sb.Append("  ShowHotelRoomsInInputArea: ").Append(ShowHotelRoomsInInputArea).Append("\n");
            sb.Append("  EnableSmsNotifications: ").Append(EnableSmsNotifications).Append("\n");
            sb.Append("  ShowChildrenChairsInInputArea: ").Append(ShowChildrenChairsInInputArea).Append("\n");
            sb.Append("  ShowSalutationInInputArea: ").Append(ShowSalutationInInputArea).Append("\n");
            sb.Append("  ShowCompanyInInputArea: ").Append(ShowCompanyInInputArea).Append("\n");
            sb.Append("  EnableIdOnReservationListPrint: ").Append(EnableIdOnReservationListPrint).Append("\n");
            sb.Append("  EnableManualReminder: ").Append(EnableManualReminder).Append("\n");
            sb.Append("  ShowCreatedDateOnList: ").Append(ShowCreatedDateOnList).Append("\n");
            sb.Append("  InterfaceToCashRegisterSystem: ").Append(InterfaceToCashRegisterSystem).Append("\n");
            sb.Append("  NotCancelAlternativeOnCheckin: ").Append(NotCancelAlternativeOnCheckin).Append("\n");
            sb.Append("  PaymentFunctionActive: ").Append(PaymentFunctionActive).Append("\n");
            sb.Append("  EnableDragDropAutoAssign: ").Append(EnableDragDropAutoAssign).Append("\n");
            sb.Append("  AutoReloadRoomsEveryMinute: ").Append(AutoReloadRoomsEveryMinute).Append("\n");
            sb.Append("  PrintFreeTablesOnListPrint: ").Append(PrintFreeTablesOnListPrint).Append("\n");
            sb.Append("  PaymentDepositPossibleUntil: ").Append(PaymentDepositPossibleUntil).Append("\n");
            sb.Append("  PaymentRemindDays: ").Append(PaymentRemindDays).Append("\n");
            sb.Append("  PaymentMode: ").Append(PaymentMode).Append("\n");
            sb.Append("  PaymentAmount: ").Append(PaymentAmount).Append("\n");
            sb.Append("  PaymentCurrency: ").Append(PaymentCurrency).Append("\n");
            sb.Append("  DefaultDuration: ").Append(DefaultDuration).Append("\n");
            sb.Append("  FunctionFunctionActive: ").Append(FunctionFunctionActive).Append("\n");
            sb.Append("  ShowOnlineSymbolInReservationBar: ").Append(ShowOnlineSymbolInReservationBar).Append("\n");
            sb.Append("  ShowTimeInTableCell: ").Append(ShowTimeInTableCell).Append("\n");
            sb.Append("  EnableReminder: ").Append(EnableReminder).Append("\n");
            sb.Append("  ReminderIntervallConfirmation: ").Append(ReminderIntervallConfirmation).Append("\n");
            sb.Append("  ReminderIntervallReservationDate: ").Append(ReminderIntervallReservationDate).Append("\n");
            sb.Append("  AppendIcsFileOnConfirmation: ").Append(AppendIcsFileOnConfirmation).Append("\n");
            sb.Append("  EnableFeedback: ").Append(EnableFeedback).Append("\n");
            sb.Append("  FeedbackOnlyViaEmail: ").Append(FeedbackOnlyViaEmail).Append("\n");
            sb.Append("  FeedbackOnlyToCheckedinRes: ").Append(FeedbackOnlyToCheckedinRes).Append("\n");
            sb.Append("  FeedbackTimeGap: ").Append(FeedbackTimeGap).Append("\n");
            sb.Append("  OnlineGastroId: ").Append(OnlineGastroId).Append("\n");
            sb.Append("  OnlineServerName: ").Append(OnlineServerName).Append("\n");
            sb.Append("  TimeZone: ").Append(TimeZone).Append("\n");
            sb.Append("  SendAdditionalNotificationToGoogle: ").Append(SendAdditionalNotificationToGoogle).Append("\n");
            sb.Append("  SendCancellationByDefault: ").Append(SendCancellationByDefault).Append("\n");
            sb.Append("  AutomaticOnlineLockFromTime: ").Append(AutomaticOnlineLockFromTime).Append("\n");
            sb.Append("  AutoAssignReservations: ").Append(AutoAssignReservations).Append("\n");
            sb.Append("  AutoAssignStrictRoomRequest: ").Append(AutoAssignStrictRoomRequest).Append("\n");
            sb.Append("  IgnoreCommentsOnAutoAssign: ").Append(IgnoreCommentsOnAutoAssign).Append("\n");
            sb.Append("  AutoConfirmReservations: ").Append(AutoConfirmReservations).Append("\n");
            sb.Append("  ConfirmResInWaitingList: ").Append(ConfirmResInWaitingList).Append("\n");
            sb.Append("  AutoConfirmGroupSize: ").Append(AutoConfirmGroupSize).Append("\n");
            sb.Append("  IgnoreCommentsOnAutoConfirm: ").Append(IgnoreCommentsOnAutoConfirm).Append("\n");
            sb.Append("  ConfirmationOfReceiptOnlyMail: ").Append(ConfirmationOfReceiptOnlyMail).Append("\n");
            sb.Append("  EnableConfirmationOfReceipt: ").Append(EnableConfirmationOfReceipt).Append("\n");
            sb.Append("  ShowHotelRoomSettings: ").Append(ShowHotelRoomSettings).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Because of the DataContract attributes, the JSON uses the snake_case names.
            // EmitDefaultValue=false drops every null property. False and 0 are not the default of
            // a nullable type, so they are still written. An instance with nothing set therefore
            // serializes to {}. The output is indented with line breaks, not compact.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // `as` yields null for a null argument and for any other type. Equals(AdminSettings)
            // then returns false, so comparing with a string or another model gives false, not an
            // exception. A subclass instance passes the cast and is compared field by field.
            return this.Equals(input as AdminSettings);
        }

        /// <summary>
        /// Returns true if AdminSettings instances are equal
        /// </summary>
        /// <param name="input">Instance of AdminSettings to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AdminSettings input)
        {
            // Null never equals an instance. There is no reference-equality shortcut, so even
            // x.Equals(x) walks all 54 fields.
            if (input == null)
                return false;

            // Each clause holds when both sides are null or both hold the same value. For the
            // nullable structs the lifted == already decides this, and the Equals branch only
            // repeats it. For the strings, == is an ordinal, case-sensitive value comparison. A
            // null on one side never equals false, 0 or any string on the other, so an instance
            // that leaves a flag unset differs from one that sets it to false. The && chain stops
            // at the first field that differs.
            return 
                (
                    this.ShowCompanyInReservationBar == input.ShowCompanyInReservationBar ||
                    (this.ShowCompanyInReservationBar != null &&
                    this.ShowCompanyInReservationBar.Equals(input.ShowCompanyInReservationBar))
                ) && 
                (
                    this.ShowHotelRoomNrInReservationBar == input.ShowHotelRoomNrInReservationBar ||
                    (this.ShowHotelRoomNrInReservationBar != null &&
                    this.ShowHotelRoomNrInReservationBar.Equals(input.ShowHotelRoomNrInReservationBar))
                ) && 
                (
                    this.ShowAppProviderInReservationBar == input.ShowAppProviderInReservationBar ||
                    (this.ShowAppProviderInReservationBar != null &&
                    this.ShowAppProviderInReservationBar.Equals(input.ShowAppProviderInReservationBar))
                ) && 
                (
                    this.ShowPaymentInReservationBar == input.ShowPaymentInReservationBar ||
                    (this.ShowPaymentInReservationBar != null &&
                    this.ShowPaymentInReservationBar.Equals(input.ShowPaymentInReservationBar))
                ) && 
                (
                    this.ShowFunctionInReservationBar == input.ShowFunctionInReservationBar ||
                    (this.ShowFunctionInReservationBar != null &&
                    this.ShowFunctionInReservationBar.Equals(input.ShowFunctionInReservationBar))
                ) && 
                (
                    this.ShowReconfirmInReservationBar == input.ShowReconfirmInReservationBar ||
                    (this.ShowReconfirmInReservationBar != null &&
                    this.ShowReconfirmInReservationBar.Equals(input.ShowReconfirmInReservationBar))
                ) && 
                (
                    this.ShowBirthdayInInputArea == input.ShowBirthdayInInputArea ||
                    (this.ShowBirthdayInInputArea != null &&
                    this.ShowBirthdayInInputArea.Equals(input.ShowBirthdayInInputArea))
                ) && 
                (
                    this.ShowHotelRoomsInInputArea == input.ShowHotelRoomsInInputArea ||
                    (this.ShowHotelRoomsInInputArea != null &&
                    this.ShowHotelRoomsInInputArea.Equals(input.ShowHotelRoomsInInputArea))
                ) && 
                (
                    this.EnableSmsNotifications == input.EnableSmsNotifications ||
                    (this.EnableSmsNotifications != null &&
                    this.EnableSmsNotifications.Equals(input.EnableSmsNotifications))
                ) && 
                (
                    this.ShowChildrenChairsInInputArea == input.ShowChildrenChairsInInputArea ||
                    (this.ShowChildrenChairsInInputArea != null &&
                    this.ShowChildrenChairsInInputArea.Equals(input.ShowChildrenChairsInInputArea))
                ) && 
                (
                    this.ShowSalutationInInputArea == input.ShowSalutationInInputArea ||
                    (this.ShowSalutationInInputArea != null &&
                    this.ShowSalutationInInputArea.Equals(input.ShowSalutationInInputArea))
                ) && 
                (
                    this.ShowCompanyInInputArea == input.ShowCompanyInInputArea ||
                    (this.ShowCompanyInInputArea != null &&
                    this.ShowCompanyInInputArea.Equals(input.ShowCompanyInInputArea))
                ) && 
                (
                    this.EnableIdOnReservationListPrint == input.EnableIdOnReservationListPrint ||
                    (this.EnableIdOnReservationListPrint != null &&
                    this.EnableIdOnReservationListPrint.Equals(input.EnableIdOnReservationListPrint))
                ) && 
                (
                    this.EnableManualReminder == input.EnableManualReminder ||
                    (this.EnableManualReminder != null &&
                    this.EnableManualReminder.Equals(input.EnableManualReminder))
                ) && 
                (
                    this.ShowCreatedDateOnList == input.ShowCreatedDateOnList ||
                    (this.ShowCreatedDateOnList != null &&
                    this.ShowCreatedDateOnList.Equals(input.ShowCreatedDateOnList))
                ) && 
                (
                    this.InterfaceToCashRegisterSystem == input.InterfaceToCashRegisterSystem ||
                    (this.InterfaceToCashRegisterSystem != null &&
                    this.InterfaceToCashRegisterSystem.Equals(input.InterfaceToCashRegisterSystem))
                ) && 
                (
                    this.NotCancelAlternativeOnCheckin == input.NotCancelAlternativeOnCheckin ||
                    (this.NotCancelAlternativeOnCheckin != null &&
                    this.NotCancelAlternativeOnCheckin.Equals(input.NotCancelAlternativeOnCheckin))
                ) && 
                (
                    this.PaymentFunctionActive == input.PaymentFunctionActive ||
                    (this.PaymentFunctionActive != null &&
                    this.PaymentFunctionActive.Equals(input.PaymentFunctionActive))
                ) && 
                (
                    this.EnableDragDropAutoAssign == input.EnableDragDropAutoAssign ||
                    (this.EnableDragDropAutoAssign != null &&
                    this.EnableDragDropAutoAssign.Equals(input.EnableDragDropAutoAssign))
                ) && 
                (
                    this.AutoReloadRoomsEveryMinute == input.AutoReloadRoomsEveryMinute ||
                    (this.AutoReloadRoomsEveryMinute != null &&
                    this.AutoReloadRoomsEveryMinute.Equals(input.AutoReloadRoomsEveryMinute))
                ) && 
                (
                    this.PrintFreeTablesOnListPrint == input.PrintFreeTablesOnListPrint ||
                    (this.PrintFreeTablesOnListPrint != null &&
                    this.PrintFreeTablesOnListPrint.Equals(input.PrintFreeTablesOnListPrint))
                ) && 
                (
                    this.PaymentDepositPossibleUntil == input.PaymentDepositPossibleUntil ||
                    (this.PaymentDepositPossibleUntil != null &&
                    this.PaymentDepositPossibleUntil.Equals(input.PaymentDepositPossibleUntil))
                ) && 
                (
                    this.PaymentRemindDays == input.PaymentRemindDays ||
                    (this.PaymentRemindDays != null &&
                    this.PaymentRemindDays.Equals(input.PaymentRemindDays))
                ) && 
                (
                    this.PaymentMode == input.PaymentMode ||
                    (this.PaymentMode != null &&
                    this.PaymentMode.Equals(input.PaymentMode))
                ) && 
                (
                    this.PaymentAmount == input.PaymentAmount ||
                    (this.PaymentAmount != null &&
                    this.PaymentAmount.Equals(input.PaymentAmount))
                ) && 
                (
                    this.PaymentCurrency == input.PaymentCurrency ||
                    (this.PaymentCurrency != null &&
                    this.PaymentCurrency.Equals(input.PaymentCurrency))
                ) && 
                (
                    this.DefaultDuration == input.DefaultDuration ||
                    (this.DefaultDuration != null &&
                    this.DefaultDuration.Equals(input.DefaultDuration))
                ) && 
                (
                    this.FunctionFunctionActive == input.FunctionFunctionActive ||
                    (this.FunctionFunctionActive != null &&
                    this.FunctionFunctionActive.Equals(input.FunctionFunctionActive))
                ) && 
                (
                    this.ShowOnlineSymbolInReservationBar == input.ShowOnlineSymbolInReservationBar ||
                    (this.ShowOnlineSymbolInReservationBar != null &&
                    this.ShowOnlineSymbolInReservationBar.Equals(input.ShowOnlineSymbolInReservationBar))
                ) && 
                (
                    this.ShowTimeInTableCell == input.ShowTimeInTableCell ||
                    (this.ShowTimeInTableCell != null &&
                    this.ShowTimeInTableCell.Equals(input.ShowTimeInTableCell))
                ) && 
                (
                    this.EnableReminder == input.EnableReminder ||
                    (this.EnableReminder != null &&
                    this.EnableReminder.Equals(input.EnableReminder))
                ) && 
                (
                    this.ReminderIntervallConfirmation == input.ReminderIntervallConfirmation ||
                    (this.ReminderIntervallConfirmation != null &&
                    this.ReminderIntervallConfirmation.Equals(input.ReminderIntervallConfirmation))
                ) && 
                (
                    this.ReminderIntervallReservationDate == input.ReminderIntervallReservationDate ||
                    (this.ReminderIntervallReservationDate != null &&
                    this.ReminderIntervallReservationDate.Equals(input.ReminderIntervallReservationDate))
                ) && 
                (
                    this.AppendIcsFileOnConfirmation == input.AppendIcsFileOnConfirmation ||
                    (this.AppendIcsFileOnConfirmation != null &&
                    this.AppendIcsFileOnConfirmation.Equals(input.AppendIcsFileOnConfirmation))
                ) && 
                (
                    this.EnableFeedback == input.EnableFeedback ||
                    (this.EnableFeedback != null &&
                    this.EnableFeedback.Equals(input.EnableFeedback))
                ) && 
                (
                    this.FeedbackOnlyViaEmail == input.FeedbackOnlyViaEmail ||
                    (this.FeedbackOnlyViaEmail != null &&
                    this.FeedbackOnlyViaEmail.Equals(input.FeedbackOnlyViaEmail))
                ) && 
                (
                    this.FeedbackOnlyToCheckedinRes == input.FeedbackOnlyToCheckedinRes ||
                    (this.FeedbackOnlyToCheckedinRes != null &&
                    this.FeedbackOnlyToCheckedinRes.Equals(input.FeedbackOnlyToCheckedinRes))
                ) && 
                (
                    this.FeedbackTimeGap == input.FeedbackTimeGap ||
                    (this.FeedbackTimeGap != null &&
                    this.FeedbackTimeGap.Equals(input.FeedbackTimeGap))
                ) && 
                (
                    this.OnlineGastroId == input.OnlineGastroId ||
                    (this.OnlineGastroId != null &&
                    this.OnlineGastroId.Equals(input.OnlineGastroId))
                ) && 
                (
                    this.OnlineServerName == input.OnlineServerName ||
                    (this.OnlineServerName != null &&
                    this.OnlineServerName.Equals(input.OnlineServerName))
                ) && 
                (
                    this.TimeZone == input.TimeZone ||
                    (this.TimeZone != null &&
                    this.TimeZone.Equals(input.TimeZone))
                ) && 
                (
                    this.SendAdditionalNotificationToGoogle == input.SendAdditionalNotificationToGoogle ||
                    (this.SendAdditionalNotificationToGoogle != null &&
                    this.SendAdditionalNotificationToGoogle.Equals(input.SendAdditionalNotificationToGoogle))
                ) && 
                (
                    this.SendCancellationByDefault == input.SendCancellationByDefault ||
                    (this.SendCancellationByDefault != null &&
                    this.SendCancellationByDefault.Equals(input.SendCancellationByDefault))
                ) && 
                (
                    this.AutomaticOnlineLockFromTime == input.AutomaticOnlineLockFromTime ||
                    (this.AutomaticOnlineLockFromTime != null &&
                    this.AutomaticOnlineLockFromTime.Equals(input.AutomaticOnlineLockFromTime))
                ) && 
                (
                    this.AutoAssignReservations == input.AutoAssignReservations ||
                    (this.AutoAssignReservations != null &&
                    this.AutoAssignReservations.Equals(input.AutoAssignReservations))
                ) && 
                (
                    this.AutoAssignStrictRoomRequest == input.AutoAssignStrictRoomRequest ||
                    (this.AutoAssignStrictRoomRequest != null &&
                    this.AutoAssignStrictRoomRequest.Equals(input.AutoAssignStrictRoomRequest))
                ) && 
                (
                    this.IgnoreCommentsOnAutoAssign == input.IgnoreCommentsOnAutoAssign ||
                    (this.IgnoreCommentsOnAutoAssign != null &&
                    this.IgnoreCommentsOnAutoAssign.Equals(input.IgnoreCommentsOnAutoAssign))
                ) && 
                (
                    this.AutoConfirmReservations == input.AutoConfirmReservations ||
                    (this.AutoConfirmReservations != null &&
                    this.AutoConfirmReservations.Equals(input.AutoConfirmReservations))
                ) && 
                (
                    this.ConfirmResInWaitingList == input.ConfirmResInWaitingList ||
                    (this.ConfirmResInWaitingList != null &&
                    this.ConfirmResInWaitingList.Equals(input.ConfirmResInWaitingList))
                ) && 
                (
                    this.AutoConfirmGroupSize == input.AutoConfirmGroupSize ||
                    (this.AutoConfirmGroupSize != null &&
                    this.AutoConfirmGroupSize.Equals(input.AutoConfirmGroupSize))
                ) && 
                (
                    this.IgnoreCommentsOnAutoConfirm == input.IgnoreCommentsOnAutoConfirm ||
                    (this.IgnoreCommentsOnAutoConfirm != null &&
                    this.IgnoreCommentsOnAutoConfirm.Equals(input.IgnoreCommentsOnAutoConfirm))
                ) && 
                (
                    this.ConfirmationOfReceiptOnlyMail == input.ConfirmationOfReceiptOnlyMail ||
                    (this.ConfirmationOfReceiptOnlyMail != null &&
                    this.ConfirmationOfReceiptOnlyMail.Equals(input.ConfirmationOfReceiptOnlyMail))
                ) && 
                (
                    this.EnableConfirmationOfReceipt == input.EnableConfirmationOfReceipt ||
                    (this.EnableConfirmationOfReceipt != null &&
                    this.EnableConfirmationOfReceipt.Equals(input.EnableConfirmationOfReceipt))
                ) && 
                (
                    this.ShowHotelRoomSettings == input.ShowHotelRoomSettings ||
                    (this.ShowHotelRoomSettings != null &&
                    this.ShowHotelRoomSettings.Equals(input.ShowHotelRoomSettings))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The unchecked block lets the running product wrap instead of throwing
            // OverflowException, even in a build with checked arithmetic turned on. Overflow comes
            // early: 41 × 59^4 is 496,811,801, still below int.MaxValue. The fifth non-null field
            // multiplies past 2,147,483,647, so nearly every populated instance wraps.
            unchecked // Overflow is fine, just wrap
            {
                // Seed 41 and multiplier 59 fold the fields in declaration order. Reordering this
                // list changes every hash value but not correctness. With only
                // ShowCompanyInReservationBar = true set, the result is 41 × 59 + 1 = 2420. With
                // only PaymentAmount = 500 set, it is 2419 + 500 = 2919.
                var hashCode = 41;
                // A null field is skipped and adds nothing. A false field adds 0 but still
                // multiplies by 59, so null and false usually hash differently, just as Equals
                // keeps them apart. Equals and this method walk the same 54 fields, so any two
                // instances Equals calls equal get the same hash.
                if (this.ShowCompanyInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowCompanyInReservationBar.GetHashCode();
                if (this.ShowHotelRoomNrInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowHotelRoomNrInReservationBar.GetHashCode();
                if (this.ShowAppProviderInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowAppProviderInReservationBar.GetHashCode();
                if (this.ShowPaymentInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowPaymentInReservationBar.GetHashCode();
                if (this.ShowFunctionInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowFunctionInReservationBar.GetHashCode();
                if (this.ShowReconfirmInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowReconfirmInReservationBar.GetHashCode();
                if (this.ShowBirthdayInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowBirthdayInInputArea.GetHashCode();
                if (this.ShowHotelRoomsInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowHotelRoomsInInputArea.GetHashCode();
                if (this.EnableSmsNotifications != null)
                    hashCode = hashCode * 59 + this.EnableSmsNotifications.GetHashCode();
                if (this.ShowChildrenChairsInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowChildrenChairsInInputArea.GetHashCode();
                if (this.ShowSalutationInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowSalutationInInputArea.GetHashCode();
                if (this.ShowCompanyInInputArea != null)
                    hashCode = hashCode * 59 + this.ShowCompanyInInputArea.GetHashCode();
                if (this.EnableIdOnReservationListPrint != null)
                    hashCode = hashCode * 59 + this.EnableIdOnReservationListPrint.GetHashCode();
                if (this.EnableManualReminder != null)
                    hashCode = hashCode * 59 + this.EnableManualReminder.GetHashCode();
                if (this.ShowCreatedDateOnList != null)
                    hashCode = hashCode * 59 + this.ShowCreatedDateOnList.GetHashCode();
                if (this.InterfaceToCashRegisterSystem != null)
                    hashCode = hashCode * 59 + this.InterfaceToCashRegisterSystem.GetHashCode();
                if (this.NotCancelAlternativeOnCheckin != null)
                    hashCode = hashCode * 59 + this.NotCancelAlternativeOnCheckin.GetHashCode();
                if (this.PaymentFunctionActive != null)
                    hashCode = hashCode * 59 + this.PaymentFunctionActive.GetHashCode();
                if (this.EnableDragDropAutoAssign != null)
                    hashCode = hashCode * 59 + this.EnableDragDropAutoAssign.GetHashCode();
                if (this.AutoReloadRoomsEveryMinute != null)
                    hashCode = hashCode * 59 + this.AutoReloadRoomsEveryMinute.GetHashCode();
                if (this.PrintFreeTablesOnListPrint != null)
                    hashCode = hashCode * 59 + this.PrintFreeTablesOnListPrint.GetHashCode();
                if (this.PaymentDepositPossibleUntil != null)
                    hashCode = hashCode * 59 + this.PaymentDepositPossibleUntil.GetHashCode();
                if (this.PaymentRemindDays != null)
                    hashCode = hashCode * 59 + this.PaymentRemindDays.GetHashCode();
                if (this.PaymentMode != null)
                    hashCode = hashCode * 59 + this.PaymentMode.GetHashCode();
                if (this.PaymentAmount != null)
                    hashCode = hashCode * 59 + this.PaymentAmount.GetHashCode();
                // .NET randomizes string hashes per process. Once PaymentCurrency, OnlineGastroId,
                // OnlineServerName or TimeZone is set, the result changes from run to run. It must
                // not be stored, sent to the server or compared across processes.
                if (this.PaymentCurrency != null)
                    hashCode = hashCode * 59 + this.PaymentCurrency.GetHashCode();
                if (this.DefaultDuration != null)
                    hashCode = hashCode * 59 + this.DefaultDuration.GetHashCode();
                if (this.FunctionFunctionActive != null)
                    hashCode = hashCode * 59 + this.FunctionFunctionActive.GetHashCode();
                if (this.ShowOnlineSymbolInReservationBar != null)
                    hashCode = hashCode * 59 + this.ShowOnlineSymbolInReservationBar.GetHashCode();
                if (this.ShowTimeInTableCell != null)
                    hashCode = hashCode * 59 + this.ShowTimeInTableCell.GetHashCode();
                if (this.EnableReminder != null)
                    hashCode = hashCode * 59 + this.EnableReminder.GetHashCode();
                if (this.ReminderIntervallConfirmation != null)
                    hashCode = hashCode * 59 + this.ReminderIntervallConfirmation.GetHashCode();
                if (this.ReminderIntervallReservationDate != null)
                    hashCode = hashCode * 59 + this.ReminderIntervallReservationDate.GetHashCode();
                if (this.AppendIcsFileOnConfirmation != null)
                    hashCode = hashCode * 59 + this.AppendIcsFileOnConfirmation.GetHashCode();
                if (this.EnableFeedback != null)
                    hashCode = hashCode * 59 + this.EnableFeedback.GetHashCode();
                if (this.FeedbackOnlyViaEmail != null)
                    hashCode = hashCode * 59 + this.FeedbackOnlyViaEmail.GetHashCode();
                if (this.FeedbackOnlyToCheckedinRes != null)
                    hashCode = hashCode * 59 + this.FeedbackOnlyToCheckedinRes.GetHashCode();
                if (this.FeedbackTimeGap != null)
                    hashCode = hashCode * 59 + this.FeedbackTimeGap.GetHashCode();
                if (this.OnlineGastroId != null)
                    hashCode = hashCode * 59 + this.OnlineGastroId.GetHashCode();
                if (this.OnlineServerName != null)
                    hashCode = hashCode * 59 + this.OnlineServerName.GetHashCode();
                if (this.TimeZone != null)
                    hashCode = hashCode * 59 + this.TimeZone.GetHashCode();
                if (this.SendAdditionalNotificationToGoogle != null)
                    hashCode = hashCode * 59 + this.SendAdditionalNotificationToGoogle.GetHashCode();
                if (this.SendCancellationByDefault != null)
                    hashCode = hashCode * 59 + this.SendCancellationByDefault.GetHashCode();
                if (this.AutomaticOnlineLockFromTime != null)
                    hashCode = hashCode * 59 + this.AutomaticOnlineLockFromTime.GetHashCode();
                if (this.AutoAssignReservations != null)
                    hashCode = hashCode * 59 + this.AutoAssignReservations.GetHashCode();
                if (this.AutoAssignStrictRoomRequest != null)
                    hashCode = hashCode * 59 + this.AutoAssignStrictRoomRequest.GetHashCode();
                if (this.IgnoreCommentsOnAutoAssign != null)
                    hashCode = hashCode * 59 + this.IgnoreCommentsOnAutoAssign.GetHashCode();
                if (this.AutoConfirmReservations != null)
                    hashCode = hashCode * 59 + this.AutoConfirmReservations.GetHashCode();
                if (this.ConfirmResInWaitingList != null)
                    hashCode = hashCode * 59 + this.ConfirmResInWaitingList.GetHashCode();
                if (this.AutoConfirmGroupSize != null)
                    hashCode = hashCode * 59 + this.AutoConfirmGroupSize.GetHashCode();
                if (this.IgnoreCommentsOnAutoConfirm != null)
                    hashCode = hashCode * 59 + this.IgnoreCommentsOnAutoConfirm.GetHashCode();
                if (this.ConfirmationOfReceiptOnlyMail != null)
                    hashCode = hashCode * 59 + this.ConfirmationOfReceiptOnlyMail.GetHashCode();
                if (this.EnableConfirmationOfReceipt != null)
                    hashCode = hashCode * 59 + this.EnableConfirmationOfReceipt.GetHashCode();
                if (this.ShowHotelRoomSettings != null)
                    hashCode = hashCode * 59 + this.ShowHotelRoomSettings.GetHashCode();
                // Every property is settable and feeds this hash. An instance used as a key in a
                // Dictionary or HashSet must not be changed while stored there. After a change it
                // sits in the wrong bucket and lookups miss it.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // This yields no results, so Validator.TryValidateObject and other DataAnnotations
            // checks accept every combination. That includes all nulls, negative minutes and a
            // PaymentMode outside 0 to 3. No property carries a validation attribute either, so
            // any range rule for these settings lies outside this class.
            yield break;
        }
    }
}
