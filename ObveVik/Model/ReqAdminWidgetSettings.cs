using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ObveVik.Model {
    /// <summary>
    /// Request body for the admin widget settings. Newtonsoft.Json honours DataContract and
    /// DataMember, so only the DataMember properties are written, under their snake_case names.
    /// EmitDefaultValue=false drops a property only when it equals its type's default. For int?,
    /// bool? and string that default is null, so 0, false and an empty string are still written. A
    /// null property means the key is missing from the body, not that it is sent as null.
    /// </summary>
    [DataContract]
    public class ReqAdminWidgetSettings : IEquatable<ReqAdminWidgetSettings>, IValidatableObject {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminWidgetSettings" /> class.
        /// </summary>
        /// <param name="timeslotInterval">Der Intervall (in Minuten) zwischen zwei freien Zeiten z.B.: 15 -&gt; 10:15, 10:30, 10:45, etc...  .</param>
        /// <param name="maxGroupSize">Maximale Personenanzahl pro Platzanfrage  .</param>
        /// <param name="displayedMonths">Wie viele monate im Voraus im Widget angezeigt werden sollen.</param>
        /// <param name="defaultDuration">Die Standard Suchdauer in Minuten  .</param>
        /// <param name="leadTime">Die Mindestzeit (in Minuten) bis man einen Tisch reserviren kann  .</param>
        /// <param name="cancellationLeadTime">Die Vorlaufzeit für die Widgetnutzer, einen Tisch wieder zu stornieren  .</param>
        /// <param name="reservationPeriodDays">Die Anzahl an Tagen, die ein Tisch reserviert sein kann.</param>
        /// <param name="primaryColor">Die Primäre Farbe des Widgets.</param>
        /// <param name="theme">Farbschema (0 = Light, 1 = Dark).</param>
        /// <param name="firstnameMandatory">Ob der Vorname ein Pflichtfeld ist.</param>
        /// <param name="phoneMandatory">Ob die Telefonnummer ein Pflichtfeld ist.</param>
        /// <param name="roomPreferenceMandatory">Ob der Bereich ein Pflichtfeld ist.</param>
        /// <param name="showRoomPreference">Ob der Bereich &#39;Anderer Bereich&#39; angezeigt wird.</param>
        /// <param name="showBirthday">Ob der Geburtstag-Picker angezeigt wird.</param>
        /// <param name="showChildren">Ob der Kinder-Picker angezeigt wird.</param>
        /// <param name="childrenAge">Mindestalter für Kinder.</param>
        /// <param name="showBabies">Ob der Babys-Picker angezeigt wird.</param>
        /// <param name="babiesAge">Maximalalter für Babys..</param>
        /// <param name="showConfirmSms">Ob das SMS-Bestätigung Feld angezeigt wird.</param>
        /// <param name="showFirstname">Ob der Vorname-Feld angezeigt wird.</param>
        /// <param name="googleActive">Ob Google aktiviert ist.</param>
        /// <param name="googleAsynchronous">Ob Google asynchron senden soll.</param>
        /// <param name="showDuration">Ob die Reservierungsdauer im Widget angezeigt werden soll.</param>
        /// <param name="tableAllocationMode">Tischzuweisung-Modus: 0=Submit, 1=Reserve, 2=Both.</param>
        /// <param name="defaultCountryCode">Länderkennung für die Telefonnummer oder die Länderspezifische E.164-Rufnummer In der Regel sind für jeden Mandaten bzw. Aufsteller ein Wert, sollte der Typ &#39;WIDGET&#39; gewählt werden. ENUM wird gegengeprüft, ob Wert zu den Ländern gehört. Ist der Wert leer, wird der default wert &#39;DE&#39; genommen..</param>
        /// <param name="watchInformationText">Informationstext für Überwachungseinstellungen.</param>
        /// <param name="calendarInformationText">Informationstext für Kalendereinträge.</param>
        /// <param name="commentPlaceholderText">Platzhaltertext für Kommentarfeld (leer = kein Kommentar).</param>
        /// <param name="notConfirmedText">Diese Nachricht wird angezeigt, wenn die Reservierung akzeptiert wird. wird nur benutzt, dass die Reservierung an die Benutzer ist bestätigt durch einen Mitarbeiter.</param>
        /// <param name="confirmedText">Diese Nachricht wird angezeigt, wenn die Reservierung bestätigt wird.</param>
        /// <param name="paymentText">Zahlungstext (leer = kein Zahlungsschritt).</param>
        /// <param name="paymentNoticeText">Zahlungshinweistext (leer = kein Hinweis).</param>
        /// <param name="paymentBillingAddress">Rechnungsadresse (leer = keine Adresse).</param>
        public ReqAdminWidgetSettings(int? timeslotInterval = default(int?), int? maxGroupSize = default(int?), int? displayedMonths = default(int?), int? defaultDuration = default(int?), int? leadTime = default(int?), int? cancellationLeadTime = default(int?), int? reservationPeriodDays = default(int?), string primaryColor = default(string), int? theme = default(int?), bool? firstnameMandatory = default(bool?), bool? phoneMandatory = default(bool?), bool? roomPreferenceMandatory = default(bool?), bool? showRoomPreference = default(bool?), bool? showBirthday = default(bool?), bool? showChildren = default(bool?), int? childrenAge = default(int?), bool? showBabies = default(bool?), int? babiesAge = default(int?), bool? showConfirmSms = default(bool?), bool? showFirstname = default(bool?), bool? googleActive = default(bool?), bool? googleAsynchronous = default(bool?), bool? showDuration = default(bool?), int? tableAllocationMode = default(int?), string defaultCountryCode = default(string), string watchInformationText = default(string), string calendarInformationText = default(string), string commentPlaceholderText = default(string), string notConfirmedText = default(string), string confirmedText = default(string), string paymentText = default(string), string paymentNoticeText = default(string), string paymentBillingAddress = default(string)) {
            // Every parameter defaults to null and is stored unchanged, with no range or format
            // check. So new ReqAdminWidgetSettings() serializes to an empty JSON object, and only
            // the arguments actually passed become keys. The interval is in minutes: 15 gives 60 /
            // 15 = 4 start times per hour.
            this.TimeslotInterval = timeslotInterval;
            this.MaxGroupSize = maxGroupSize;
            this.DisplayedMonths = displayedMonths;
            this.DefaultDuration = defaultDuration;
            // Minutes before a table can be reserved: 120 means two hours ahead, 1440 a full day.
            this.LeadTime = leadTime;
            this.CancellationLeadTime = cancellationLeadTime;
            this.ReservationPeriodDays = reservationPeriodDays;
            // Any string is kept as given. Equals compares it case-sensitively, so the same colour
            // written in different letter case counts as a different setting.
            this.PrimaryColor = primaryColor;
            // The documented values are 0 and 1, but the int? takes any number and nothing in this
            // class limits it.
            this.Theme = theme;
            // FirstnameMandatory and ShowFirstname are stored independently. No combination of the
            // two is rejected here.
            this.FirstnameMandatory = firstnameMandatory;
            this.PhoneMandatory = phoneMandatory;
            this.RoomPreferenceMandatory = roomPreferenceMandatory;
            this.ShowRoomPreference = showRoomPreference;
            this.ShowBirthday = showBirthday;
            this.ShowChildren = showChildren;
            // ChildrenAge and BabiesAge are kept independently of each other and of ShowChildren
            // and ShowBabies. No relation between them is enforced in this class.
            this.ChildrenAge = childrenAge;
            this.ShowBabies = showBabies;
            this.BabiesAge = babiesAge;
            this.ShowConfirmSms = showConfirmSms;
            this.ShowFirstname = showFirstname;
            this.GoogleActive = googleActive;
            this.GoogleAsynchronous = googleAsynchronous;
            this.ShowDuration = showDuration;
            // Documented as 0, 1 or 2. As with Theme, any int passes through to the request
            // unchanged.
            this.TableAllocationMode = tableAllocationMode;
            // Null leaves default_country_code out of the body. An empty string is written as "",
            // because null is the only value EmitDefaultValue=false drops here.
            this.DefaultCountryCode = defaultCountryCode;
            this.WatchInformationText = watchInformationText;
            this.CalendarInformationText = calendarInformationText;
            this.CommentPlaceholderText = commentPlaceholderText;
            this.NotConfirmedText = notConfirmedText;
            this.ConfirmedText = confirmedText;
            // The docs say an empty payment text means no payment step, and an empty notice means
            // no notice. An empty string is still serialized while null leaves the key out, and
            // Equals treats "" and null as different settings.
            this.PaymentText = paymentText;
            this.PaymentNoticeText = paymentNoticeText;
            this.PaymentBillingAddress = paymentBillingAddress;
        }
        
        /// <summary>
        /// Der Intervall (in Minuten) zwischen zwei freien Zeiten z.B.: 15 -&gt; 10:15, 10:30, 10:45, etc... 
        /// </summary>
        /// <value>Der Intervall (in Minuten) zwischen zwei freien Zeiten z.B.: 15 -&gt; 10:15, 10:30, 10:45, etc... </value>
        [DataMember(Name="timeslot_interval", EmitDefaultValue=false)]
        public int? TimeslotInterval { get; set; }

        /// <summary>
        /// Maximale Personenanzahl pro Platzanfrage 
        /// </summary>
        /// <value>Maximale Personenanzahl pro Platzanfrage </value>
        [DataMember(Name="max_group_size", EmitDefaultValue=false)]
        public int? MaxGroupSize { get; set; }

        /// <summary>
        /// Wie viele monate im Voraus im Widget angezeigt werden sollen
        /// </summary>
        /// <value>Wie viele monate im Voraus im Widget angezeigt werden sollen</value>
        [DataMember(Name="displayed_months", EmitDefaultValue=false)]
        public int? DisplayedMonths { get; set; }

        /// <summary>
        /// Die Standard Suchdauer in Minuten 
        /// </summary>
        /// <value>Die Standard Suchdauer in Minuten </value>
        [DataMember(Name="default_duration", EmitDefaultValue=false)]
        public int? DefaultDuration { get; set; }

        /// <summary>
        /// Die Mindestzeit (in Minuten) bis man einen Tisch reserviren kann 
        /// </summary>
        /// <value>Die Mindestzeit (in Minuten) bis man einen Tisch reserviren kann </value>
        [DataMember(Name="lead_time", EmitDefaultValue=false)]
        public int? LeadTime { get; set; }

        /// <summary>
        /// Die Vorlaufzeit für die Widgetnutzer, einen Tisch wieder zu stornieren 
        /// </summary>
        /// <value>Die Vorlaufzeit für die Widgetnutzer, einen Tisch wieder zu stornieren </value>
        [DataMember(Name="cancellation_lead_time", EmitDefaultValue=false)]
        public int? CancellationLeadTime { get; set; }

        /// <summary>
        /// Die Anzahl an Tagen, die ein Tisch reserviert sein kann
        /// </summary>
        /// <value>Die Anzahl an Tagen, die ein Tisch reserviert sein kann</value>
        [DataMember(Name="reservation_period_days", EmitDefaultValue=false)]
        public int? ReservationPeriodDays { get; set; }

        /// <summary>
        /// Die Primäre Farbe des Widgets
        /// </summary>
        /// <value>Die Primäre Farbe des Widgets</value>
        [DataMember(Name="primary_color", EmitDefaultValue=false)]
        public string PrimaryColor { get; set; }

        /// <summary>
        /// Farbschema (0 = Light, 1 = Dark)
        /// </summary>
        /// <value>Farbschema (0 = Light, 1 = Dark)</value>
        [DataMember(Name="theme", EmitDefaultValue=false)]
        public int? Theme { get; set; }

        /// <summary>
        /// Ob der Vorname ein Pflichtfeld ist
        /// </summary>
        /// <value>Ob der Vorname ein Pflichtfeld ist</value>
        [DataMember(Name="firstname_mandatory", EmitDefaultValue=false)]
        public bool? FirstnameMandatory { get; set; }

        /// <summary>
        /// Ob die Telefonnummer ein Pflichtfeld ist
        /// </summary>
        /// <value>Ob die Telefonnummer ein Pflichtfeld ist</value>
        [DataMember(Name="phone_mandatory", EmitDefaultValue=false)]
        public bool? PhoneMandatory { get; set; }

        /// <summary>
        /// Ob der Bereich ein Pflichtfeld ist
        /// </summary>
        /// <value>Ob der Bereich ein Pflichtfeld ist</value>
        [DataMember(Name="room_preference_mandatory", EmitDefaultValue=false)]
        public bool? RoomPreferenceMandatory { get; set; }

        /// <summary>
        /// Ob der Bereich &#39;Anderer Bereich&#39; angezeigt wird
        /// </summary>
        /// <value>Ob der Bereich &#39;Anderer Bereich&#39; angezeigt wird</value>
        [DataMember(Name="show_room_preference", EmitDefaultValue=false)]
        public bool? ShowRoomPreference { get; set; }

        /// <summary>
        /// Ob der Geburtstag-Picker angezeigt wird
        /// </summary>
        /// <value>Ob der Geburtstag-Picker angezeigt wird</value>
        [DataMember(Name="show_birthday", EmitDefaultValue=false)]
        public bool? ShowBirthday { get; set; }

        /// <summary>
        /// Ob der Kinder-Picker angezeigt wird
        /// </summary>
        /// <value>Ob der Kinder-Picker angezeigt wird</value>
        [DataMember(Name="show_children", EmitDefaultValue=false)]
        public bool? ShowChildren { get; set; }

        /// <summary>
        /// Mindestalter für Kinder
        /// </summary>
        /// <value>Mindestalter für Kinder</value>
        [DataMember(Name="children_age", EmitDefaultValue=false)]
        public int? ChildrenAge { get; set; }

        /// <summary>
        /// Ob der Babys-Picker angezeigt wird
        /// </summary>
        /// <value>Ob der Babys-Picker angezeigt wird</value>
        [DataMember(Name="show_babies", EmitDefaultValue=false)]
        public bool? ShowBabies { get; set; }

        /// <summary>
        /// Maximalalter für Babys.
        /// </summary>
        /// <value>Maximalalter für Babys.</value>
        [DataMember(Name="babies_age", EmitDefaultValue=false)]
        public int? BabiesAge { get; set; }

        /// <summary>
        /// Ob das SMS-Bestätigung Feld angezeigt wird
        /// </summary>
        /// <value>Ob das SMS-Bestätigung Feld angezeigt wird</value>
        [DataMember(Name="show_confirm_sms", EmitDefaultValue=false)]
        public bool? ShowConfirmSms { get; set; }

        /// <summary>
        /// Ob der Vorname-Feld angezeigt wird
        /// </summary>
        /// <value>Ob der Vorname-Feld angezeigt wird</value>
        [DataMember(Name="show_firstname", EmitDefaultValue=false)]
        public bool? ShowFirstname { get; set; }

        /// <summary>
        /// Ob Google aktiviert ist
        /// </summary>
        /// <value>Ob Google aktiviert ist</value>
        [DataMember(Name="google_active", EmitDefaultValue=false)]
        public bool? GoogleActive { get; set; }

        /// <summary>
        /// Ob Google asynchron senden soll
        /// </summary>
        /// <value>Ob Google asynchron senden soll</value>
        [DataMember(Name="google_asynchronous", EmitDefaultValue=false)]
        public bool? GoogleAsynchronous { get; set; }

        /// <summary>
        /// Ob die Reservierungsdauer im Widget angezeigt werden soll
        /// </summary>
        /// <value>Ob die Reservierungsdauer im Widget angezeigt werden soll</value>
        [DataMember(Name="show_duration", EmitDefaultValue=false)]
        public bool? ShowDuration { get; set; }

        /// <summary>
        /// Tischzuweisung-Modus: 0&#x3D;Submit, 1&#x3D;Reserve, 2&#x3D;Both
        /// </summary>
        /// <value>Tischzuweisung-Modus: 0&#x3D;Submit, 1&#x3D;Reserve, 2&#x3D;Both</value>
        [DataMember(Name="table_allocation_mode", EmitDefaultValue=false)]
        public int? TableAllocationMode { get; set; }

        /// <summary>
        /// Länderkennung für die Telefonnummer oder die Länderspezifische E.164-Rufnummer In der Regel sind für jeden Mandaten bzw. Aufsteller ein Wert, sollte der Typ &#39;WIDGET&#39; gewählt werden. ENUM wird gegengeprüft, ob Wert zu den Ländern gehört. Ist der Wert leer, wird der default wert &#39;DE&#39; genommen.
        /// </summary>
        /// <value>Länderkennung für die Telefonnummer oder die Länderspezifische E.164-Rufnummer In der Regel sind für jeden Mandaten bzw. Aufsteller ein Wert, sollte der Typ &#39;WIDGET&#39; gewählt werden. ENUM wird gegengeprüft, ob Wert zu den Ländern gehört. Ist der Wert leer, wird der default wert &#39;DE&#39; genommen.</value>
        [DataMember(Name="default_country_code", EmitDefaultValue=false)]
        public string DefaultCountryCode { get; set; }

        /// <summary>
        /// Informationstext für Überwachungseinstellungen
        /// </summary>
        /// <value>Informationstext für Überwachungseinstellungen</value>
        [DataMember(Name="watch_information_text", EmitDefaultValue=false)]
        public string WatchInformationText { get; set; }

        /// <summary>
        /// Informationstext für Kalendereinträge
        /// </summary>
        /// <value>Informationstext für Kalendereinträge</value>
        [DataMember(Name="calendar_information_text", EmitDefaultValue=false)]
        public string CalendarInformationText { get; set; }

        /// <summary>
        /// Platzhaltertext für Kommentarfeld (leer &#x3D; kein Kommentar)
        /// </summary>
        /// <value>Platzhaltertext für Kommentarfeld (leer &#x3D; kein Kommentar)</value>
        [DataMember(Name="comment_placeholder_text", EmitDefaultValue=false)]
        public string CommentPlaceholderText { get; set; }

        /// <summary>
        /// Diese Nachricht wird angezeigt, wenn die Reservierung akzeptiert wird. wird nur benutzt, dass die Reservierung an die Benutzer ist bestätigt durch einen Mitarbeiter
        /// </summary>
        /// <value>Diese Nachricht wird angezeigt, wenn die Reservierung akzeptiert wird. wird nur benutzt, dass die Reservierung an die Benutzer ist bestätigt durch einen Mitarbeiter</value>
        [DataMember(Name="not_confirmed_text", EmitDefaultValue=false)]
        public string NotConfirmedText { get; set; }

        /// <summary>
        /// Diese Nachricht wird angezeigt, wenn die Reservierung bestätigt wird
        /// </summary>
        /// <value>Diese Nachricht wird angezeigt, wenn die Reservierung bestätigt wird</value>
        [DataMember(Name="confirmed_text", EmitDefaultValue=false)]
        public string ConfirmedText { get; set; }

        /// <summary>
        /// Zahlungstext (leer &#x3D; kein Zahlungsschritt)
        /// </summary>
        /// <value>Zahlungstext (leer &#x3D; kein Zahlungsschritt)</value>
        [DataMember(Name="payment_text", EmitDefaultValue=false)]
        public string PaymentText { get; set; }

        /// <summary>
        /// Zahlungshinweistext (leer &#x3D; kein Hinweis)
        /// </summary>
        /// <value>Zahlungshinweistext (leer &#x3D; kein Hinweis)</value>
        [DataMember(Name="payment_notice_text", EmitDefaultValue=false)]
        public string PaymentNoticeText { get; set; }

        /// <summary>
        /// Rechnungsadresse (leer &#x3D; keine Adresse)
        /// </summary>
        /// <value>Rechnungsadresse (leer &#x3D; keine Adresse)</value>
        [DataMember(Name="payment_billing_address", EmitDefaultValue=false)]
        public string PaymentBillingAddress { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Readable dump using the C# property names, unlike ToJson, which uses the DataMember
            // names. StringBuilder.Append writes nothing for null, so a null value and an empty
            // string look the same after the colon. bool? values print as True or False.
            var sb = new StringBuilder();
            sb.Append("class ReqAdminWidgetSettings {\n");
            sb.Append("  TimeslotInterval: ").Append(TimeslotInterval).Append("\n");
            sb.Append("  MaxGroupSize: ").Append(MaxGroupSize).Append("\n");
            sb.Append("  DisplayedMonths: ").Append(DisplayedMonths).Append("\n");
            sb.Append("  DefaultDuration: ").Append(DefaultDuration).Append("\n");
            sb.Append("  LeadTime: ").Append(LeadTime).Append("\n");
            sb.Append("  CancellationLeadTime: ").Append(CancellationLeadTime).Append("\n");
            sb.Append("  ReservationPeriodDays: ").Append(ReservationPeriodDays).Append("\n");
            sb.Append("  PrimaryColor: ").Append(PrimaryColor).Append("\n");
            sb.Append("  Theme: ").Append(Theme).Append("\n");
            sb.Append("  FirstnameMandatory: ").Append(FirstnameMandatory).Append("\n");
            sb.Append("  PhoneMandatory: ").Append(PhoneMandatory).Append("\n");
            sb.Append("  RoomPreferenceMandatory: ").Append(RoomPreferenceMandatory).Append("\n");
            sb.Append("  ShowRoomPreference: ").Append(ShowRoomPreference).Append("\n");
            sb.Append("  ShowBirthday: ").Append(ShowBirthday).Append("\n");
            sb.Append("  ShowChildren: ").Append(ShowChildren).Append("\n");
            sb.Append("  ChildrenAge: ").Append(ChildrenAge).Append("\n");
            sb.Append("  ShowBabies: ").Append(ShowBabies).Append("\n");
            sb.Append("  BabiesAge: ").Append(BabiesAge).Append("\n");
            sb.Append("  ShowConfirmSms: ").Append(ShowConfirmSms).Append("\n");
            sb.Append("  ShowFirstname: ").Append(ShowFirstname).Append("\n");
            sb.Append("  GoogleActive: ").Append(GoogleActive).Append("\n");
            sb.Append("  GoogleAsynchronous: ").Append(GoogleAsynchronous).Append("\n");
            sb.Append("  ShowDuration: ").Append(ShowDuration).Append("\n");
            sb.Append("  TableAllocationMode: ").Append(TableAllocationMode).Append("\n");
            sb.Append("  DefaultCountryCode: ").Append(DefaultCountryCode).Append("\n");
            sb.Append("  WatchInformationText: ").Append(WatchInformationText).Append("\n");
            sb.Append("  CalendarInformationText: ").Append(CalendarInformationText).Append("\n");
            sb.Append("  CommentPlaceholderText: ").Append(CommentPlaceholderText).Append("\n");
            sb.Append("  NotConfirmedText: ").Append(NotConfirmedText).Append("\n");
            sb.Append("  ConfirmedText: ").Append(ConfirmedText).Append("\n");
            sb.Append("  PaymentText: ").Append(PaymentText).Append("\n");
            sb.Append("  PaymentNoticeText: ").Append(PaymentNoticeText).Append("\n");
            sb.Append("  PaymentBillingAddress: ").Append(PaymentBillingAddress).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

      /// <summary>
      /// Returns the JSON string presentation of the object
      /// </summary>
      /// <returns>JSON string presentation of the object</returns>
      public virtual string ToJson() {
        // Output follows the DataContract attributes: snake_case keys, null properties left out,
        // indented layout. Virtual, so a derived type can change the format.
        return JsonConvert.SerializeObject(this, Formatting.Indented);
      }

      /// <summary>
      /// Returns true if objects are equal
      /// </summary>
      /// <param name="input">Object to be compared</param>
      /// <returns>Boolean</returns>
      public override bool Equals(object input) {
        // The as cast yields null for any other type or for null, and the typed overload then
        // returns false. The class is not sealed, so a derived instance still casts and is
        // compared on these properties only.
        return this.Equals(input as ReqAdminWidgetSettings);
      }

      /// <summary>
      /// Returns true if ReqAdminWidgetSettings instances are equal
      /// </summary>
      /// <param name="input">Instance of ReqAdminWidgetSettings to be compared</param>
      /// <returns>Boolean</returns>
      public bool Equals(ReqAdminWidgetSettings input) {
        // The class defines no == operator, so this is a plain reference check against null.
        if (input == null)
          return false;

        // For each property, two nulls are equal, null and a value are not, and otherwise the
        // values must match. Strings compare ordinally and case-sensitively, so "DE" and "de"
        // differ. Equals and GetHashCode must cover the same properties. A property hashed but not
        // compared here would let equal objects get different hash codes.
        return 
          (
            this.TimeslotInterval == input.TimeslotInterval ||
            (this.TimeslotInterval != null &&
            this.TimeslotInterval.Equals(input.TimeslotInterval))
          ) && 
          (
            this.MaxGroupSize == input.MaxGroupSize ||
            (this.MaxGroupSize != null &&
            this.MaxGroupSize.Equals(input.MaxGroupSize))
          ) && 
          (
            this.DisplayedMonths == input.DisplayedMonths ||
            (this.DisplayedMonths != null &&
            this.DisplayedMonths.Equals(input.DisplayedMonths))
          ) && 
          (
            this.DefaultDuration == input.DefaultDuration ||
            (this.DefaultDuration != null &&
            this.DefaultDuration.Equals(input.DefaultDuration))
          ) && 
          (
            this.LeadTime == input.LeadTime ||
            (this.LeadTime != null &&
            this.LeadTime.Equals(input.LeadTime))
          ) && 
          (
            this.CancellationLeadTime == input.CancellationLeadTime ||
            (this.CancellationLeadTime != null &&
            this.CancellationLeadTime.Equals(input.CancellationLeadTime))
          ) && 
          (
            this.ReservationPeriodDays == input.ReservationPeriodDays ||
            (this.ReservationPeriodDays != null &&
            this.ReservationPeriodDays.Equals(input.ReservationPeriodDays))
          ) && 
          (
            this.PrimaryColor == input.PrimaryColor ||
            (this.PrimaryColor != null &&
            this.PrimaryColor.Equals(input.PrimaryColor))
          ) && 
          (
            this.Theme == input.Theme ||
            (this.Theme != null &&
            this.Theme.Equals(input.Theme))
          ) && 
          (
            this.FirstnameMandatory == input.FirstnameMandatory ||
            (this.FirstnameMandatory != null &&
            this.FirstnameMandatory.Equals(input.FirstnameMandatory))
          ) && 
          (
            this.PhoneMandatory == input.PhoneMandatory ||
            (this.PhoneMandatory != null &&
            this.PhoneMandatory.Equals(input.PhoneMandatory))
          ) && 
          (
            this.RoomPreferenceMandatory == input.RoomPreferenceMandatory ||
            (this.RoomPreferenceMandatory != null &&
            this.RoomPreferenceMandatory.Equals(input.RoomPreferenceMandatory))
          ) && 
          (
            this.ShowRoomPreference == input.ShowRoomPreference ||
            (this.ShowRoomPreference != null &&
            this.ShowRoomPreference.Equals(input.ShowRoomPreference))
          ) && 
          (
            this.ShowBirthday == input.ShowBirthday ||
            (this.ShowBirthday != null &&
            this.ShowBirthday.Equals(input.ShowBirthday))
          ) && 
          (
            this.ShowChildren == input.ShowChildren ||
            (this.ShowChildren != null &&
            this.ShowChildren.Equals(input.ShowChildren))
          ) && 
          (
            this.ChildrenAge == input.ChildrenAge ||
            (this.ChildrenAge != null &&
            this.ChildrenAge.Equals(input.ChildrenAge))
          ) && 
          (
            this.ShowBabies == input.ShowBabies ||
            (this.ShowBabies != null &&
            this.ShowBabies.Equals(input.ShowBabies))
          ) && 
          (
            this.BabiesAge == input.BabiesAge ||
            (this.BabiesAge != null &&
            this.BabiesAge.Equals(input.BabiesAge))
          ) && 
          (
            this.ShowConfirmSms == input.ShowConfirmSms ||
            (this.ShowConfirmSms != null &&
            this.ShowConfirmSms.Equals(input.ShowConfirmSms))
          ) && 
          (
            this.ShowFirstname == input.ShowFirstname ||
            (this.ShowFirstname != null &&
            this.ShowFirstname.Equals(input.ShowFirstname))
          ) && 
          (
            this.GoogleActive == input.GoogleActive ||
            (this.GoogleActive != null &&
            this.GoogleActive.Equals(input.GoogleActive))
          ) && 
          (
            this.GoogleAsynchronous == input.GoogleAsynchronous ||
            (this.GoogleAsynchronous != null &&
            this.GoogleAsynchronous.Equals(input.GoogleAsynchronous))
          ) && 
          (
            this.ShowDuration == input.ShowDuration ||
            (this.ShowDuration != null &&
            this.ShowDuration.Equals(input.ShowDuration))
          ) && 
          (
            this.TableAllocationMode == input.TableAllocationMode ||
            (this.TableAllocationMode != null &&
            this.TableAllocationMode.Equals(input.TableAllocationMode))
          ) && 
          (
            this.DefaultCountryCode == input.DefaultCountryCode ||
            (this.DefaultCountryCode != null &&
            this.DefaultCountryCode.Equals(input.DefaultCountryCode))
          ) && 
          (
            this.WatchInformationText == input.WatchInformationText ||
            (this.WatchInformationText != null &&
            this.WatchInformationText.Equals(input.WatchInformationText))
          ) && 
          (
            this.CalendarInformationText == input.CalendarInformationText ||
            (this.CalendarInformationText != null &&
            this.CalendarInformationText.Equals(input.CalendarInformationText))
          ) && 
          (
            this.CommentPlaceholderText == input.CommentPlaceholderText ||
            (this.CommentPlaceholderText != null &&
            this.CommentPlaceholderText.Equals(input.CommentPlaceholderText))
          ) && 
          (
            this.NotConfirmedText == input.NotConfirmedText ||
            (this.NotConfirmedText != null &&
            this.NotConfirmedText.Equals(input.NotConfirmedText))
          ) && 
          (
            this.ConfirmedText == input.ConfirmedText ||
            (this.ConfirmedText != null &&
            this.ConfirmedText.Equals(input.ConfirmedText))
          ) && 
          (
            this.PaymentText == input.PaymentText ||
            (this.PaymentText != null &&
            this.PaymentText.Equals(input.PaymentText))
          ) && 
          (
            this.PaymentNoticeText == input.PaymentNoticeText ||
            (this.PaymentNoticeText != null &&
            this.PaymentNoticeText.Equals(input.PaymentNoticeText))
          ) && 
          (
            this.PaymentBillingAddress == input.PaymentBillingAddress ||
            (this.PaymentBillingAddress != null &&
            this.PaymentBillingAddress.Equals(input.PaymentBillingAddress))
          );
      }

    /// <summary>
    /// Gets the hash code
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode() {
      // After five non-null properties the multiplier alone reaches 41 * 59^5, about 2.9e10, well
      // above int.MaxValue. So for most filled-in settings the running value does wrap.
      unchecked { // Overflow is fine, just wrap
        // Seed 41, then times 59 plus the property's hash for each non-null property. Null
        // properties are skipped rather than mixed in, so which property holds a value can be
        // lost. TimeslotInterval = 15 alone and MaxGroupSize = 15 alone both give 41 * 59 + 15 =
        // 2434; Equals still tells them apart.
        int hashCode = 41;
        // All properties have public setters, so the hash changes when any of them changes. An
        // instance must not be modified while it is a dictionary key or stored in a hash set.
        if (this.TimeslotInterval != null)
          hashCode = hashCode * 59 + this.TimeslotInterval.GetHashCode();
        if (this.MaxGroupSize != null)
          hashCode = hashCode * 59 + this.MaxGroupSize.GetHashCode();
        if (this.DisplayedMonths != null)
          hashCode = hashCode * 59 + this.DisplayedMonths.GetHashCode();
        if (this.DefaultDuration != null)
          hashCode = hashCode * 59 + this.DefaultDuration.GetHashCode();
        if (this.LeadTime != null)
          hashCode = hashCode * 59 + this.LeadTime.GetHashCode();
        if (this.CancellationLeadTime != null)
          hashCode = hashCode * 59 + this.CancellationLeadTime.GetHashCode();
        if (this.ReservationPeriodDays != null)
          hashCode = hashCode * 59 + this.ReservationPeriodDays.GetHashCode();
        // string.GetHashCode is randomized per process in .NET, so this hash differs between runs
        // as soon as any text property is set. Use it only in memory; never store or send it.
        if (this.PrimaryColor != null)
          hashCode = hashCode * 59 + this.PrimaryColor.GetHashCode();
        if (this.Theme != null)
          hashCode = hashCode * 59 + this.Theme.GetHashCode();
        // A bool? hashes to 1 for true and 0 for false, so a false flag still multiplies the
        // running value by 59. FirstnameMandatory = false alone gives 41 * 59 + 0 = 2419, while
        // all-null settings give 41.
        if (this.FirstnameMandatory != null)
          hashCode = hashCode * 59 + this.FirstnameMandatory.GetHashCode();
        if (this.PhoneMandatory != null)
          hashCode = hashCode * 59 + this.PhoneMandatory.GetHashCode();
        if (this.RoomPreferenceMandatory != null)
          hashCode = hashCode * 59 + this.RoomPreferenceMandatory.GetHashCode();
        if (this.ShowRoomPreference != null)
          hashCode = hashCode * 59 + this.ShowRoomPreference.GetHashCode();
        if (this.ShowBirthday != null)
          hashCode = hashCode * 59 + this.ShowBirthday.GetHashCode();
        if (this.ShowChildren != null)
          hashCode = hashCode * 59 + this.ShowChildren.GetHashCode();
        if (this.ChildrenAge != null)
          hashCode = hashCode * 59 + this.ChildrenAge.GetHashCode();
        if (this.ShowBabies != null)
          hashCode = hashCode * 59 + this.ShowBabies.GetHashCode();
        if (this.BabiesAge != null)
          hashCode = hashCode * 59 + this.BabiesAge.GetHashCode();
        if (this.ShowConfirmSms != null)
          hashCode = hashCode * 59 + this.ShowConfirmSms.GetHashCode();
        if (this.ShowFirstname != null)
          hashCode = hashCode * 59 + this.ShowFirstname.GetHashCode();
        if (this.GoogleActive != null)
          hashCode = hashCode * 59 + this.GoogleActive.GetHashCode();
        if (this.GoogleAsynchronous != null)
          hashCode = hashCode * 59 + this.GoogleAsynchronous.GetHashCode();
        if (this.ShowDuration != null)
          hashCode = hashCode * 59 + this.ShowDuration.GetHashCode();
        if (this.TableAllocationMode != null)
          hashCode = hashCode * 59 + this.TableAllocationMode.GetHashCode();
        if (this.DefaultCountryCode != null)
          hashCode = hashCode * 59 + this.DefaultCountryCode.GetHashCode();
        if (this.WatchInformationText != null)
          hashCode = hashCode * 59 + this.WatchInformationText.GetHashCode();
        if (this.CalendarInformationText != null)
          hashCode = hashCode * 59 + this.CalendarInformationText.GetHashCode();
        if (this.CommentPlaceholderText != null)
          hashCode = hashCode * 59 + this.CommentPlaceholderText.GetHashCode();
        if (this.NotConfirmedText != null)
          hashCode = hashCode * 59 + this.NotConfirmedText.GetHashCode();
        if (this.ConfirmedText != null)
          hashCode = hashCode * 59 + this.ConfirmedText.GetHashCode();
        if (this.PaymentText != null)
          hashCode = hashCode * 59 + this.PaymentText.GetHashCode();
        if (this.PaymentNoticeText != null)
          hashCode = hashCode * 59 + this.PaymentNoticeText.GetHashCode();
        if (this.PaymentBillingAddress != null)
          hashCode = hashCode * 59 + this.PaymentBillingAddress.GetHashCode();
        return hashCode;
      }
    }

      /// <summary>
      /// To validate all properties of the instance
      /// </summary>
      /// <param name="validationContext">Validation context</param>
      /// <returns>Validation Result</returns>
      IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext) {
        // The iterator yields no results, so validation through IValidatableObject accepts every
        // instance whatever its values. The ranges named in the property docs are not checked
        // here. The implementation is explicit, so it is reached only through the interface.
        yield break;
      }
  }
}
