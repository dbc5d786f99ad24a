/*
 * Holds the booking widget's configuration as one flat object of 33 properties, each of them
 * nullable, so any setting can be left unset. The DataContract attributes map each property to a
 * snake_case key and leave null members out when serialized, and ToJson produces that same shape
 * through Newtonsoft.Json. Equals compares every property by value, and GetHashCode folds the same
 * properties into one number, so any property added or removed must be handled in the constructor,
 * ToString, Equals and GetHashCode together. ToString gives a one-line-per-property dump, and
 * validation reports no errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;

namespace ObveVik.Model
{
    /// <summary>
    /// With DataContract the serializer is opt-in, so only members marked DataMember are written or
    /// read. Newtonsoft.Json also honours these attributes, which is why ToJson emits keys such as
    /// "timeslot_interval" rather than the C# property names.
    /// </summary>
    [DataContract]
    public class AdminWidgetSettings : IEquatable<AdminWidgetSettings>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdminWidgetSettings" /> class.
        /// </summary>
        /// <param name="timeslotInterval">TimeslotInterval.</param>
        /// <param name="maxGroupSize">MaxGroupSize.</param>
        /// <param name="displayedMonths">Number of months displayed in the booking process (arrival date selection).</param>
        /// <param name="defaultDuration">Value shown in the duration field, set to null to hide completely.</param>
        /// <param name="leadTime">LeadTime.</param>
        /// <param name="cancellationLeadTime">CancellationLeadTime.</param>
        /// <param name="reservationPeriodDays">ReservationPeriodDays.</param>
        /// <param name="primaryColor">Primary color refined manually.</param>
        /// <param name="theme">Theme.</param>
        /// <param name="firstnameMandatory">FirstnameMandatory.</param>
        /// <param name="phoneMandatory">PhoneMandatory.</param>
        /// <param name="roomPreferenceMandatory">RoomPreferenceMandatory.</param>
        /// <param name="showRoomPreference">ShowRoomPreference.</param>
        /// <param name="showBirthday">ShowBirthday.</param>
        /// <param name="showChildren">ShowChildren.</param>
        /// <param name="childrenAge">ChildrenAge.</param>
        /// <param name="showBabies">ShowBabies.</param>
        /// <param name="babiesAge">BabiesAge.</param>
        /// <param name="showConfirmSms">ShowConfirmSms.</param>
        /// <param name="showFirstname">ShowFirstname.</param>
        /// <param name="googleActive">GoogleActive.</param>
        /// <param name="googleAsynchronous">GoogleAsynchronous.</param>
        /// <param name="showDuration">ShowDuration.</param>
        /// <param name="tableAllocationMode">TableAllocationMode.</param>
        /// <param name="defaultCountryCode">Two letter country code (ISO-3166 Alpha 2), relevant for the phone number default prefix..</param>
        /// <param name="watchInformationText">WatchInformationText.</param>
        /// <param name="calendarInformationText">CalendarInformationText.</param>
        /// <param name="commentPlaceholderText">CommentPlaceholderText.</param>
        /// <param name="notConfirmedText">NotConfirmedText.</param>
        /// <param name="confirmedText">ConfirmedText.</param>
        /// <param name="paymentText">PaymentText.</param>
        /// <param name="paymentNoticeText">PaymentNoticeText.</param>
        /// <param name="paymentBillingAddress">PaymentBillingAddress.</param>
        public AdminWidgetSettings(int? timeslotInterval = default, int? maxGroupSize = default, int? displayedMonths = default, int? defaultDuration = default, int? leadTime = default, int? cancellationLeadTime = default, int? reservationPeriodDays = default, string primaryColor = default, int? theme = default, bool? firstnameMandatory = default, bool? phoneMandatory = default, bool? roomPreferenceMandatory = default, bool? showRoomPreference = default, bool? showBirthday = default, bool? showChildren = default, int? childrenAge = default, bool? showBabies = default, int? babiesAge = default, bool? showConfirmSms = default, bool? showFirstname = default, bool? googleActive = default, bool? googleAsynchronous = default, bool? showDuration = default, int? tableAllocationMode = default, string defaultCountryCode = default, string watchInformationText = default, string calendarInformationText = default, string commentPlaceholderText = default, string notConfirmedText = default, string confirmedText = default, string paymentText = default, string paymentNoticeText = default, string paymentBillingAddress = default)
        {
            // Every parameter defaults to null, so new AdminWidgetSettings() yields an object with
            // all settings unset, and callers can pass named arguments to set only a subset.
            // Values are stored exactly as given, with no range checks, so zero or negative
            // numbers pass through unchanged. The parameter order is part of the public signature:
            // inserting a parameter in the middle would shift the meaning of positional calls.
            this.TimeslotInterval = timeslotInterval;
            this.MaxGroupSize = maxGroupSize;
            this.DisplayedMonths = displayedMonths;
            // A null here is kept as null rather than replaced with a number, and EmitDefaultValue
            // = false then drops the key from the serialized output entirely.
            this.DefaultDuration = defaultDuration;
            this.LeadTime = leadTime;
            this.CancellationLeadTime = cancellationLeadTime;
            this.ReservationPeriodDays = reservationPeriodDays;
            // The colour string is stored without any format check, so any text, including an
            // empty string, is accepted.
            this.PrimaryColor = primaryColor;
            this.Theme = theme;
            this.FirstnameMandatory = firstnameMandatory;
            this.PhoneMandatory = phoneMandatory;
            this.RoomPreferenceMandatory = roomPreferenceMandatory;
            this.ShowRoomPreference = showRoomPreference;
            this.ShowBirthday = showBirthday;
            this.ShowChildren = showChildren;
            // No relation between ChildrenAge and BabiesAge is enforced here or in Validate, so
            // for example ChildrenAge = 2 with BabiesAge = 5 is stored as given.
            this.ChildrenAge = childrenAge;
            this.ShowBabies = showBabies;
            this.BabiesAge = babiesAge;
            this.ShowConfirmSms = showConfirmSms;
            this.ShowFirstname = showFirstname;
            this.GoogleActive = googleActive;
            this.GoogleAsynchronous = googleAsynchronous;
            this.ShowDuration = showDuration;
            this.TableAllocationMode = tableAllocationMode;
            // The length and case of the code are not checked, so a three-letter or lower-case
            // value is stored unchanged.
            this.DefaultCountryCode = defaultCountryCode;
            this.WatchInformationText = watchInformationText;
            this.CalendarInformationText = calendarInformationText;
            this.CommentPlaceholderText = commentPlaceholderText;
            this.NotConfirmedText = notConfirmedText;
            this.ConfirmedText = confirmedText;
            this.PaymentText = paymentText;
            this.PaymentNoticeText = paymentNoticeText;
            // The text fields are kept as separate strings with no trimming, so "" and null remain
            // distinct values for Equals and GetHashCode even though ToString prints both the same
            // way.
            this.PaymentBillingAddress = paymentBillingAddress;
        }

        /// <summary>
        /// Gets or Sets TimeslotInterval
        /// </summary>
        [DataMember(Name = "timeslot_interval", EmitDefaultValue = false)]
        public int? TimeslotInterval { get; set; }

        /// <summary>
        /// Gets or Sets MaxGroupSize
        /// </summary>
        [DataMember(Name = "max_group_size", EmitDefaultValue = false)]
        public int? MaxGroupSize { get; set; }

        /// <summary>
        /// Number of months displayed in the booking process (arrival date selection).
        /// </summary>
        /// <value>Number of months displayed in the booking process (arrival date selection).</value>
        [DataMember(Name = "displayed_months", EmitDefaultValue = false)]
        public int? DisplayedMonths { get; set; }

        /// <summary>
        /// Value shown in the duration field, set to null to hide completely.
        /// </summary>
        /// <value>Value shown in the duration field, set to null to hide completely.</value>
        [DataMember(Name = "default_duration", EmitDefaultValue = false)]
        public int? DefaultDuration { get; set; }

        /// <summary>
        /// Gets or Sets LeadTime
        /// </summary>
        [DataMember(Name = "lead_time", EmitDefaultValue = false)]
        public int? LeadTime { get; set; }

        /// <summary>
        /// Gets or Sets CancellationLeadTime
        /// </summary>
        [DataMember(Name = "cancellation_lead_time", EmitDefaultValue = false)]
        public int? CancellationLeadTime { get; set; }

        /// <summary>
        /// Gets or Sets ReservationPeriodDays
        /// </summary>
        [DataMember(Name = "reservation_period_days", EmitDefaultValue = false)]
        public int? ReservationPeriodDays { get; set; }

        /// <summary>
        /// Primary color refined manually
        /// </summary>
        /// <value>Primary color refined manually</value>
        [DataMember(Name = "primary_color", EmitDefaultValue = false)]
        public string PrimaryColor { get; set; }

        /// <summary>
        /// Gets or Sets Theme
        /// </summary>
        [DataMember(Name = "theme", EmitDefaultValue = false)]
        public int? Theme { get; set; }

        /// <summary>
        /// Gets or Sets FirstnameMandatory
        /// </summary>
        [DataMember(Name = "firstname_mandatory", EmitDefaultValue = false)]
        public bool? FirstnameMandatory { get; set; }

        /// <summary>
        /// Gets or Sets PhoneMandatory
        /// </summary>
        [DataMember(Name = "phone_mandatory", EmitDefaultValue = false)]
        public bool? PhoneMandatory { get; set; }

        /// <summary>
        /// Gets or Sets RoomPreferenceMandatory
        /// </summary>
        [DataMember(Name = "room_preference_mandatory", EmitDefaultValue = false)]
        public bool? RoomPreferenceMandatory { get; set; }

        /// <summary>
        /// Gets or Sets ShowRoomPreference
        /// </summary>
        [DataMember(Name = "show_room_preference", EmitDefaultValue = false)]
        public bool? ShowRoomPreference { get; set; }

        /// <summary>
        /// Gets or Sets ShowBirthday
        /// </summary>
        [DataMember(Name = "show_birthday", EmitDefaultValue = false)]
        public bool? ShowBirthday { get; set; }

        /// <summary>
        /// Gets or Sets ShowChildren
        /// </summary>
        [DataMember(Name = "show_children", EmitDefaultValue = false)]
        public bool? ShowChildren { get; set; }

        /// <summary>
        /// Gets or Sets ChildrenAge
        /// </summary>
        [DataMember(Name = "children_age", EmitDefaultValue = false)]
        public int? ChildrenAge { get; set; }

        /// <summary>
        /// Gets or Sets ShowBabies
        /// </summary>
        [DataMember(Name = "show_babies", EmitDefaultValue = false)]
        public bool? ShowBabies { get; set; }

        /// <summary>
        /// Gets or Sets BabiesAge
        /// </summary>
        [DataMember(Name = "babies_age", EmitDefaultValue = false)]
        public int? BabiesAge { get; set; }

        /// <summary>
        /// Gets or Sets ShowConfirmSms
        /// </summary>
        [DataMember(Name = "show_confirm_sms", EmitDefaultValue = false)]
        public bool? ShowConfirmSms { get; set; }

        /// <summary>
        /// Gets or Sets ShowFirstname
        /// </summary>
        [DataMember(Name = "show_firstname", EmitDefaultValue = false)]
        public bool? ShowFirstname { get; set; }

        /// <summary>
        /// Gets or Sets GoogleActive
        /// </summary>
        [DataMember(Name = "google_active", EmitDefaultValue = false)]
        public bool? GoogleActive { get; set; }

        /// <summary>
        /// Gets or Sets GoogleAsynchronous
        /// </summary>
        [DataMember(Name = "google_asynchronous", EmitDefaultValue = false)]
        public bool? GoogleAsynchronous { get; set; }

        /// <summary>
        /// Gets or Sets ShowDuration
        /// </summary>
        [DataMember(Name = "show_duration", EmitDefaultValue = false)]
        public bool? ShowDuration { get; set; }

        /// <summary>
        /// Gets or Sets TableAllocationMode
        /// </summary>
        [DataMember(Name = "table_allocation_mode", EmitDefaultValue = false)]
        public int? TableAllocationMode { get; set; }

        /// <summary>
        /// Two letter country code (ISO-3166 Alpha 2), relevant for the phone number default prefix.
        /// </summary>
        /// <value>Two letter country code (ISO-3166 Alpha 2), relevant for the phone number default prefix.</value>
        [DataMember(Name = "default_country_code", EmitDefaultValue = false)]
        public string DefaultCountryCode { get; set; }

        /// <summary>
        /// Gets or Sets WatchInformationText
        /// </summary>
        [DataMember(Name = "watch_information_text", EmitDefaultValue = false)]
        public string WatchInformationText { get; set; }

        /// <summary>
        /// Gets or Sets CalendarInformationText
        /// </summary>
        [DataMember(Name = "calendar_information_text", EmitDefaultValue = false)]
        public string CalendarInformationText { get; set; }

        /// <summary>
        /// Gets or Sets CommentPlaceholderText
        /// </summary>
        [DataMember(Name = "comment_placeholder_text", EmitDefaultValue = false)]
        public string CommentPlaceholderText { get; set; }

        /// <summary>
        /// Gets or Sets NotConfirmedText
        /// </summary>
        [DataMember(Name = "not_confirmed_text", EmitDefaultValue = false)]
        public string NotConfirmedText { get; set; }

        /// <summary>
        /// Gets or Sets ConfirmedText
        /// </summary>
        [DataMember(Name = "confirmed_text", EmitDefaultValue = false)]
        public string ConfirmedText { get; set; }

        /// <summary>
        /// Gets or Sets PaymentText
        /// </summary>
        [DataMember(Name = "payment_text", EmitDefaultValue = false)]
        public string PaymentText { get; set; }

        /// <summary>
        /// Gets or Sets PaymentNoticeText
        /// </summary>
        [DataMember(Name = "payment_notice_text", EmitDefaultValue = false)]
        public string PaymentNoticeText { get; set; }

        /// <summary>
        /// Gets or Sets PaymentBillingAddress
        /// </summary>
        [DataMember(Name = "payment_billing_address", EmitDefaultValue = false)]
        public string PaymentBillingAddress { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds the dump with a StringBuilder, one "Name: value" line per property, in the
            // same order the constructor assigns them.
            var sb = new StringBuilder();
            sb.Append("class AdminWidgetSettings {\n");
            // A null int? is boxed to a null object, and StringBuilder.Append adds nothing for it,
            // so an unset value prints as "TimeslotInterval: " with nothing after the colon. A
            // value of 15 prints as "TimeslotInterval: 15".
            sb.Append("  TimeslotInterval: ").Append(TimeslotInterval).Append("\n");
            sb.Append("  MaxGroupSize: ").Append(MaxGroupSize).Append("\n");
            sb.Append("  DisplayedMonths: ").Append(DisplayedMonths).Append("\n");
            sb.Append("  DefaultDuration: ").Append(DefaultDuration).Append("\n");
            sb.Append("  LeadTime: ").Append(LeadTime).Append("\n");
            sb.Append("  CancellationLeadTime: ").Append(CancellationLeadTime).Append("\n");
            sb.Append("  ReservationPeriodDays: ").Append(ReservationPeriodDays).Append("\n");
            // Null and empty strings both print nothing after the colon, so this dump cannot tell
            // an unset colour from an empty one.
            sb.Append("  PrimaryColor: ").Append(PrimaryColor).Append("\n");
            sb.Append("  Theme: ").Append(Theme).Append("\n");
            // Set booleans print through bool.ToString as "True" or "False", and an unset one
            // prints as an empty value.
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
            // Line breaks are written as "\n", not Environment.NewLine, so the output has the same
            // line endings on every platform.
            sb.Append("}\n");
            // The result is meant for logs and debugging only. It is not JSON and cannot be parsed
            // back into an instance; use ToJson for a machine-readable form.
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serializes with indentation. Because of the DataMember attributes, the keys are
            // snake_case and null properties are omitted, so an instance with only MaxGroupSize =
            // 4 yields just a "max_group_size": 4 entry inside the braces. The method is virtual,
            // so a derived type can change the output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast yields null for a null argument or for any object of another type, and
            // the typed overload then returns false. A derived instance still casts successfully
            // and is compared on these properties alone.
            return this.Equals(input as AdminWidgetSettings);
        }

        /// <summary>
        /// Returns true if AdminWidgetSettings instances are equal
        /// </summary>
        /// <param name="input">Instance of AdminWidgetSettings to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AdminWidgetSettings input)
        {
            // The class defines no == operator, so this is a reference null check and cannot
            // recurse back into Equals.
            if (input == null)
                return false;

            // The clauses are joined with &&, so comparison stops at the first property that
            // differs, in declaration order. Within each clause, == on int?, bool? and string
            // already compares values and treats two nulls as equal. The second test only calls
            // Equals after checking that the left side is not null, and it gives the same result.
            // String comparison is ordinal and case-sensitive, so "De" and "de" are different.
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
        public override int GetHashCode()
        {
            // For example, five non-null properties that each contribute 0 already push 41 × 59^5
            // (about 2.9 × 10^10) past int.MaxValue. Without unchecked, a build with overflow
            // checking turned on would throw OverflowException here.
            unchecked // Overflow is fine, just wrap
            {
                // The seed 41 and the multiplier 59 must stay paired with the property list used
                // by Equals. Instances that are equal always produce the same hash, but different
                // instances can also collide.
                int hashCode = 41;
                // Null properties are skipped entirely rather than hashed as 0. With only
                // TimeslotInterval = 5 set, the result is 41 × 59 + 5 = 2424. MaxGroupSize = 5
                // alone gives the same 2424, a collision that Equals then resolves.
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
                // String hash codes can be randomized per process on runtimes that do so, so any
                // hash that includes text may differ between runs and should not be persisted or
                // sent elsewhere.
                if (this.PrimaryColor != null)
                    hashCode = hashCode * 59 + this.PrimaryColor.GetHashCode();
                if (this.Theme != null)
                    hashCode = hashCode * 59 + this.Theme.GetHashCode();
                // A set false still changes the hash, because false hashes to 0 but the multiply
                // step still runs: 41 × 59 + 0 = 2419. With the property null, the value stays 41.
                // Unset and false therefore hash differently, which matches Equals treating them
                // as unequal.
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
                // An int hashes to its own value, so ChildrenAge = 12 alone gives 41 × 59 + 12 =
                // 2431.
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
                // Every property has a public setter, so changing any hashed property after the
                // instance is added to a HashSet or used as a Dictionary key leaves it in the
                // wrong bucket, and later lookups will miss it.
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
                // This is the last property folded in. A new property must be added here and in
                // Equals in the same position, or instances that Equals treats as equal could hash
                // differently.
                if (this.PaymentBillingAddress != null)
                    hashCode = hashCode * 59 + this.PaymentBillingAddress.GetHashCode();
                // With every property null, no step runs and the result is the seed, 41.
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
            // Yields no results, so Validator checks that rely on IValidatableObject always pass
            // for this type. No cross-field or range rule is applied. Because the implementation
            // is explicit, it can only be reached through an IValidatableObject reference.
            yield break;
        }
    }
}
