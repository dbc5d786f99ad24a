/*
 * Holds one reservation as a plain data object that is filled through an all-optional constructor
 * or public setters and turned into JSON by Json.NET. Every field is a nullable value, a string or
 * a list, and none is checked or converted on the way in. The DataMember names set the snake_case
 * keys that ToJson writes. Equals and GetHashCode compare field by field, with lists compared by
 * content and order, so the two stay in step as long as the nested item types keep their own
 * Equals and GetHashCode in step. Validate adds no rules, so any combination of values passes
 * data-annotation validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace ObveVik.Model
{
    /// <summary>
    /// DataContract makes serialization opt-in, so serializers that honour these attributes,
    /// Json.NET in ToJson among them, read and write only members marked DataMember. Every property
    /// here is marked with EmitDefaultValue=false, so a null property is left out of the output
    /// instead of being written as null. A bool? holding false or an int? holding 0 is still
    /// written, because only null is the default of a nullable type. IEquatable lets generic
    /// collections call the typed Equals directly.
    /// </summary>
    [DataContract]
    public class ResReservation :  IEquatable<ResReservation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResReservation" /> class.
        /// </summary>
        /// <param name="id">id.</param>
        /// <param name="type">type.</param>
        /// <param name="contactId">contactId.</param>
        /// <param name="numPeople">numPeople.</param>
        /// <param name="numChildren">numChildren.</param>
        /// <param name="date">date.</param>
        /// <param name="startTime">startTime.</param>
        /// <param name="endTime">endTime.</param>
        /// <param name="note">note.</param>
        /// <param name="statusGuest">statusGuest.</param>
        /// <param name="flags">flags.</param>
        /// <param name="refMainReservationId">refMainReservationId.</param>
        /// <param name="refAlternativeReservationId">refAlternativeReservationId.</param>
        /// <param name="preference">preference.</param>
        /// <param name="isWalkin">isWalkin.</param>
        /// <param name="isPartOfSeries">isPartOfSeries.</param>
        /// <param name="isLastOfSeries">isLastOfSeries.</param>
        /// <param name="isStartOfSeries">isStartOfSeries.</param>
        /// <param name="isRequest">isRequest.</param>
        /// <param name="isOnlineReservation">isOnlineReservation.</param>
        /// <param name="reservationSource">reservationSource.</param>
        /// <param name="notificationSent">notificationSent.</param>
        /// <param name="notificationSentDate">notificationSentDate.</param>
        /// <param name="notificationDescription">notificationDescription.</param>
        /// <param name="notificationPreference">notificationPreference.</param>
        /// <param name="tables">tables.</param>
        /// <param name="tablesAlternative">tablesAlternative.</param>
        /// <param name="roomPreference">roomPreference.</param>
        /// <param name="contact">contact.</param>
        /// <param name="hotelRoomIds">hotelRoomIds.</param>
        /// <param name="paymentRequired">paymentRequired.</param>
        /// <param name="paymentDeposited">paymentDeposited.</param>
        /// <param name="reservationReconfirmed">reservationReconfirmed.</param>
        /// <param name="hasFunction">hasFunction.</param>
        /// <param name="createdAt">createdAt.</param>
        /// <param name="functionBlocks">functionBlocks.</param>
        /// <param name="appProviderId">appProviderId.</param>
        /// <param name="tablePreferenceIds">tablePreferenceIds.</param>
        public ResReservation(int? id = default(int?), string type = default(string), string contactId = default(string), int? numPeople = default(int?), int? numChildren = default(int?), string date = default(string), string startTime = default(string), string endTime = default(string), string note = default(string), string statusGuest = default(string), List<ResFlag> flags = default(List<ResFlag>), int? refMainReservationId = default(int?), int? refAlternativeReservationId = default(int?), string preference = default(string), bool? isWalkin = default(bool?), bool? isPartOfSeries = default(bool?), bool? isLastOfSeries = default(bool?), bool? isStartOfSeries = default(bool?), bool? isRequest = default(bool?), bool? isOnlineReservation = default(bool?), string reservationSource = default(string), bool? notificationSent = default(bool?), string notificationSentDate = default(string), string notificationDescription = default(string), string notificationPreference = default(string), List<ResTable> tables = default(List<ResTable>), List<ResTable> tablesAlternative = default(List<ResTable>), List<ResRoomInfo> roomPreference = default(List<ResRoomInfo>), ResContact contact = default(ResContact), List<string> hotelRoomIds = default(List<string>), bool? paymentRequired = default(bool?), bool? paymentDeposited = default(bool?), bool? reservationReconfirmed = default(bool?), bool? hasFunction = default(bool?), string createdAt = default(string), List<ResFunctionBlock> functionBlocks = default(List<ResFunctionBlock>), int? appProviderId = default(int?), List<string> tablePreferenceIds = default(List<string>))
        {
            // Each argument is stored as given, with no copying, trimming or checks. Lists and the
            // Contact object are kept by reference, so if a caller later adds to a list it passed
            // in, this reservation, its hash code and its JSON output change too. Every parameter
            // defaults to null, so new ResReservation() is valid and gives an object whose ToJson
            // output is an empty JSON object. Named arguments, as in new ResReservation(numPeople:
            // 4), set only the fields needed.
            this.Id = id;
            this.Type = type;
            this.ContactId = contactId;
            this.NumPeople = numPeople;
            this.NumChildren = numChildren;
            // Date, StartTime, EndTime and the other time-like fields are raw strings that nothing
            // here parses. Equals and GetHashCode compare their text, so two spellings of the same
            // moment count as different reservations.
            this.Date = date;
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.Note = note;
            this.StatusGuest = statusGuest;
            this.Flags = flags;
            // The reference ids are plain numbers. Nothing here loads or checks the reservations
            // they point to, and Equals compares only the numbers.
            this.RefMainReservationId = refMainReservationId;
            this.RefAlternativeReservationId = refAlternativeReservationId;
            this.Preference = preference;
            // The Is… flags are three-state bool? values: null (unset and omitted from JSON), true
            // or false. Equals treats null and false as different.
            this.IsWalkin = isWalkin;
            this.IsPartOfSeries = isPartOfSeries;
            this.IsLastOfSeries = isLastOfSeries;
            this.IsStartOfSeries = isStartOfSeries;
            this.IsRequest = isRequest;
            this.IsOnlineReservation = isOnlineReservation;
            this.ReservationSource = reservationSource;
            this.NotificationSent = notificationSent;
            this.NotificationSentDate = notificationSentDate;
            this.NotificationDescription = notificationDescription;
            this.NotificationPreference = notificationPreference;
            // Tables and TablesAlternative are separate lists, and Equals compares each only with
            // its own counterpart. Moving a table from one list to the other therefore makes two
            // otherwise equal objects unequal.
            this.Tables = tables;
            this.TablesAlternative = tablesAlternative;
            this.RoomPreference = roomPreference;
            // Contact is a nested object held next to ContactId. Nothing here keeps the two in
            // step, and Equals and GetHashCode use each one separately.
            this.Contact = contact;
            this.HotelRoomIds = hotelRoomIds;
            this.PaymentRequired = paymentRequired;
            this.PaymentDeposited = paymentDeposited;
            this.ReservationReconfirmed = reservationReconfirmed;
            this.HasFunction = hasFunction;
            this.CreatedAt = createdAt;
            this.FunctionBlocks = functionBlocks;
            this.AppProviderId = appProviderId;
            this.TablePreferenceIds = tablePreferenceIds;
        }
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets ContactId
        /// </summary>
        [DataMember(Name="contact_id", EmitDefaultValue=false)]
        public string ContactId { get; set; }

        /// <summary>
        /// Gets or Sets NumPeople
        /// </summary>
        [DataMember(Name="num_people", EmitDefaultValue=false)]
        public int? NumPeople { get; set; }

        /// <summary>
        /// Gets or Sets NumChildren
        /// </summary>
        [DataMember(Name="num_children", EmitDefaultValue=false)]
        public int? NumChildren { get; set; }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name="date", EmitDefaultValue=false)]
        public string Date { get; set; }

        /// <summary>
        /// Gets or Sets StartTime
        /// </summary>
        [DataMember(Name="start_time", EmitDefaultValue=false)]
        public string StartTime { get; set; }

        /// <summary>
        /// Gets or Sets EndTime
        /// </summary>
        [DataMember(Name="end_time", EmitDefaultValue=false)]
        public string EndTime { get; set; }

        /// <summary>
        /// Gets or Sets Note
        /// </summary>
        [DataMember(Name="note", EmitDefaultValue=false)]
        public string Note { get; set; }

        /// <summary>
        /// Gets or Sets StatusGuest
        /// </summary>
        [DataMember(Name="status_guest", EmitDefaultValue=false)]
        public string StatusGuest { get; set; }

        /// <summary>
        /// Gets or Sets Flags
        /// </summary>
        [DataMember(Name="flags", EmitDefaultValue=false)]
        public List<ResFlag> Flags { get; set; }

        /// <summary>
        /// Gets or Sets RefMainReservationId
        /// </summary>
        [DataMember(Name="ref_main_reservation_id", EmitDefaultValue=false)]
        public int? RefMainReservationId { get; set; }

        /// <summary>
        /// Gets or Sets RefAlternativeReservationId
        /// </summary>
        [DataMember(Name="ref_alternative_reservation_id", EmitDefaultValue=false)]
        public int? RefAlternativeReservationId { get; set; }

        /// <summary>
        /// Gets or Sets Preference
        /// </summary>
        [DataMember(Name="preference", EmitDefaultValue=false)]
        public string Preference { get; set; }

        /// <summary>
        /// Gets or Sets IsWalkin
        /// </summary>
        [DataMember(Name="is_walkin", EmitDefaultValue=false)]
        public bool? IsWalkin { get; set; }

        /// <summary>
        /// Gets or Sets IsPartOfSeries
        /// </summary>
        [DataMember(Name="is_part_of_series", EmitDefaultValue=false)]
        public bool? IsPartOfSeries { get; set; }

        /// <summary>
        /// Gets or Sets IsLastOfSeries
        /// </summary>
        [DataMember(Name="is_last_of_series", EmitDefaultValue=false)]
        public bool? IsLastOfSeries { get; set; }

        /// <summary>
        /// Gets or Sets IsStartOfSeries
        /// </summary>
        [DataMember(Name="is_start_of_series", EmitDefaultValue=false)]
        public bool? IsStartOfSeries { get; set; }

        /// <summary>
        /// Gets or Sets IsRequest
        /// </summary>
        [DataMember(Name="is_request", EmitDefaultValue=false)]
        public bool? IsRequest { get; set; }

        /// <summary>
        /// Gets or Sets IsOnlineReservation
        /// </summary>
        [DataMember(Name="is_online_reservation", EmitDefaultValue=false)]
        public bool? IsOnlineReservation { get; set; }

        /// <summary>
        /// Gets or Sets ReservationSource
        /// </summary>
        [DataMember(Name="reservation_source", EmitDefaultValue=false)]
        public string ReservationSource { get; set; }

        /// <summary>
        /// Gets or Sets NotificationSent
        /// </summary>
        [DataMember(Name="notification_sent", EmitDefaultValue=false)]
        public bool? NotificationSent { get; set; }

        /// <summary>
        /// Gets or Sets NotificationSentDate
        /// </summary>
        [DataMember(Name="notification_sent_date", EmitDefaultValue=false)]
        public string NotificationSentDate { get; set; }

        /// <summary>
        /// Gets or Sets NotificationDescription
        /// </summary>
        [DataMember(Name="notification_description", EmitDefaultValue=false)]
        public string NotificationDescription { get; set; }

        /// <summary>
        /// Gets or Sets NotificationPreference
        /// </summary>
        [DataMember(Name="notification_preference", EmitDefaultValue=false)]
        public string NotificationPreference { get; set; }

        /// <summary>
        /// Gets or Sets Tables
        /// </summary>
        [DataMember(Name="tables", EmitDefaultValue=false)]
        public List<ResTable> Tables { get; set; }

        /// <summary>
        /// Gets or Sets TablesAlternative
        /// </summary>
        [DataMember(Name="tables_alternative", EmitDefaultValue=false)]
        public List<ResTable> TablesAlternative { get; set; }

        /// <summary>
        /// Gets or Sets RoomPreference
        /// </summary>
        [DataMember(Name="room_preference", EmitDefaultValue=false)]
        public List<ResRoomInfo> RoomPreference { get; set; }

        /// <summary>
        /// Gets or Sets Contact
        /// </summary>
        [DataMember(Name="contact", EmitDefaultValue=false)]
        public ResContact Contact { get; set; }

        /// <summary>
        /// Gets or Sets HotelRoomIds
        /// </summary>
        [DataMember(Name="hotel_room_ids", EmitDefaultValue=false)]
        public List<string> HotelRoomIds { get; set; }

        /// <summary>
        /// Gets or Sets PaymentRequired
        /// </summary>
        [DataMember(Name="payment_required", EmitDefaultValue=false)]
        public bool? PaymentRequired { get; set; }

        /// <summary>
        /// Gets or Sets PaymentDeposited
        /// </summary>
        [DataMember(Name="payment_deposited", EmitDefaultValue=false)]
        public bool? PaymentDeposited { get; set; }

        /// <summary>
        /// Gets or Sets ReservationReconfirmed
        /// </summary>
        [DataMember(Name="reservation_reconfirmed", EmitDefaultValue=false)]
        public bool? ReservationReconfirmed { get; set; }

        /// <summary>
        /// Gets or Sets HasFunction
        /// </summary>
        [DataMember(Name="has_function", EmitDefaultValue=false)]
        public bool? HasFunction { get; set; }

        /// <summary>
        /// Gets or Sets CreatedAt
        /// </summary>
        [DataMember(Name="created_at", EmitDefaultValue=false)]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Gets or Sets FunctionBlocks
        /// </summary>
        [DataMember(Name="function_blocks", EmitDefaultValue=false)]
        public List<ResFunctionBlock> FunctionBlocks { get; set; }

        /// <summary>
        /// Gets or Sets AppProviderId
        /// </summary>
        [DataMember(Name="app_provider_id", EmitDefaultValue=false)]
        public int? AppProviderId { get; set; }

        /// <summary>
        /// Gets or Sets TablePreferenceIds
        /// </summary>
        [DataMember(Name="table_preference_ids", EmitDefaultValue=false)]
        public List<string> TablePreferenceIds { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a text dump for logs and debugging, one "  Name: value" line per property in
            // declaration order, framed by "class ResReservation {" and "}\n". Nothing here reads
            // this text back; ToJson gives the machine-readable form.
            StringBuilder sb = new StringBuilder();
            sb.Append("class ResReservation {\n");
            // StringBuilder.Append(object) writes nothing for null, so an unset Id gives a line
            // that ends right after "Id: ". A set bool? appears as True or False.
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  ContactId: ").Append(ContactId).Append("\n");
            sb.Append("  NumPeople: ").Append(NumPeople).Append("\n");
            sb.Append("  NumChildren: ").Append(NumChildren).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  StartTime: ").Append(StartTime).Append("\n");
            sb.Append("  EndTime: ").Append(EndTime).Append("\n");
            sb.Append("  Note: ").Append(Note).Append("\n");
            sb.Append("  StatusGuest: ").Append(StatusGuest).Append("\n");
            // List properties go through List<T>.ToString, which returns the list's type name
            // rather than its items. The Flags, Tables and other list lines therefore never show
            // contents or counts.
            sb.Append("  Flags: ").Append(Flags).Append("\n");
            sb.Append("  RefMainReservationId: ").Append(RefMainReservationId).Append("\n");
            sb.Append("  RefAlternativeReservationId: ").Append(RefAlternativeReservationId).Append("\n");
            sb.Append("  Preference: ").Append(Preference).Append("\n");
            sb.Append("  IsWalkin: ").Append(IsWalkin).Append("\n");
            sb.Append("  IsPartOfSeries: ").Append(IsPartOfSeries).Append("\n");
            sb.Append("  IsLastOfSeries: ").Append(IsLastOfSeries).Append("\n");
            sb.Append("  IsStartOfSeries: ").Append(IsStartOfSeries).Append("\n");
            sb.Append("  IsRequest: ").Append(IsRequest).Append("\n");
            sb.Append("  IsOnlineReservation: ").Append(IsOnlineReservation).Append("\n");
            sb.Append("  ReservationSource: ").Append(ReservationSource).Append("\n");
            sb.Append("  NotificationSent: ").Append(NotificationSent).Append("\n");
            sb.Append("  NotificationSentDate: ").Append(NotificationSentDate).Append("\n");
            sb.Append("  NotificationDescription: ").Append(NotificationDescription).Append("\n");
            sb.Append("  NotificationPreference: ").Append(NotificationPreference).Append("\n");
            sb.Append("  Tables: ").Append(Tables).Append("\n");
            sb.Append("  TablesAlternative: ").Append(TablesAlternative).Append("\n");
            sb.Append("  RoomPreference: ").Append(RoomPreference).Append("\n");
            // Contact appears as whatever its own ToString returns, and a null Contact leaves
            // nothing after the label.
            sb.Append("  Contact: ").Append(Contact).Append("\n");
            sb.Append("  HotelRoomIds: ").Append(HotelRoomIds).Append("\n");
            sb.Append("  PaymentRequired: ").Append(PaymentRequired).Append("\n");
            sb.Append("  PaymentDeposited: ").Append(PaymentDeposited).Append("\n");
            sb.Append("  ReservationReconfirmed: ").Append(ReservationReconfirmed).Append("\n");
            sb.Append("  HasFunction: ").Append(HasFunction).Append("\n");
            sb.Append("  CreatedAt: ").Append(CreatedAt).Append("\n");
            sb.Append("  FunctionBlocks: ").Append(FunctionBlocks).Append("\n");
            sb.Append("  AppProviderId: ").Append(AppProviderId).Append("\n");
            sb.Append("  TablePreferenceIds: ").Append(TablePreferenceIds).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Json.NET honours the DataContract and DataMember attributes, so keys take the Names
            // given there, such as contact_id and num_people. Null properties are dropped because
            // EmitDefaultValue is false. Formatting.Indented spreads the result over indented
            // lines, and a derived class can override the method to change the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for a null argument or for any object that is not a
            // ResReservation or derived from one. The typed overload then returns false, so
            // comparing with a string or another model never throws.
            return this.Equals(input as ResReservation);
        }

        /// <summary>
        /// Returns true if ResReservation instances are equal
        /// </summary>
        /// <param name="input">Instance of ResReservation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ResReservation input)
        {
            // A null argument is never equal. Without this check the field comparisons below would
            // read members of input and throw NullReferenceException.
            if (input == null)
                return false;

            // All 38 fields must match, and the && chain stops at the first mismatch. Scalars and
            // strings pass when == holds, so two nulls match, null against 0, false or "" does
            // not, and text is compared case-sensitively. A list passes when both sides hold the
            // same reference, or both are non-null and SequenceEqual finds equal items in the same
            // order by each item type's default equality. So [A,B] against [B,A] fails, two empty
            // lists pass, and null against an empty list fails. Contact passes on == or on its own
            // Equals.
            return 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.Type == input.Type ||
                    (this.Type != null &&
                    this.Type.Equals(input.Type))
                ) && 
                (
                    this.ContactId == input.ContactId ||
                    (this.ContactId != null &&
                    this.ContactId.Equals(input.ContactId))
                ) && 
                (
                    this.NumPeople == input.NumPeople ||
                    (this.NumPeople != null &&
                    this.NumPeople.Equals(input.NumPeople))
                ) && 
                (
                    this.NumChildren == input.NumChildren ||
                    (this.NumChildren != null &&
                    this.NumChildren.Equals(input.NumChildren))
                ) && 
                (
                    this.Date == input.Date ||
                    (this.Date != null &&
                    this.Date.Equals(input.Date))
                ) && 
                (
                    this.StartTime == input.StartTime ||
                    (this.StartTime != null &&
                    this.StartTime.Equals(input.StartTime))
                ) && 
                (
                    this.EndTime == input.EndTime ||
                    (this.EndTime != null &&
                    this.EndTime.Equals(input.EndTime))
                ) && 
                (
                    this.Note == input.Note ||
                    (this.Note != null &&
                    this.Note.Equals(input.Note))
                ) && 
                (
                    this.StatusGuest == input.StatusGuest ||
                    (this.StatusGuest != null &&
                    this.StatusGuest.Equals(input.StatusGuest))
                ) && 
                (
                    this.Flags == input.Flags ||
                    this.Flags != null &&
                    input.Flags != null &&
                    this.Flags.SequenceEqual(input.Flags)
                ) && 
                (
                    this.RefMainReservationId == input.RefMainReservationId ||
                    (this.RefMainReservationId != null &&
                    this.RefMainReservationId.Equals(input.RefMainReservationId))
                ) && 
                (
                    this.RefAlternativeReservationId == input.RefAlternativeReservationId ||
                    (this.RefAlternativeReservationId != null &&
                    this.RefAlternativeReservationId.Equals(input.RefAlternativeReservationId))
                ) && 
                (
                    this.Preference == input.Preference ||
                    (this.Preference != null &&
                    this.Preference.Equals(input.Preference))
                ) && 
                (
                    this.IsWalkin == input.IsWalkin ||
                    (this.IsWalkin != null &&
                    this.IsWalkin.Equals(input.IsWalkin))
                ) && 
                (
                    this.IsPartOfSeries == input.IsPartOfSeries ||
                    (this.IsPartOfSeries != null &&
                    this.IsPartOfSeries.Equals(input.IsPartOfSeries))
                ) && 
                (
                    this.IsLastOfSeries == input.IsLastOfSeries ||
                    (this.IsLastOfSeries != null &&
                    this.IsLastOfSeries.Equals(input.IsLastOfSeries))
                ) && 
                (
                    this.IsStartOfSeries == input.IsStartOfSeries ||
                    (this.IsStartOfSeries != null &&
                    this.IsStartOfSeries.Equals(input.IsStartOfSeries))
                ) && 
                (
                    this.IsRequest == input.IsRequest ||
                    (this.IsRequest != null &&
                    this.IsRequest.Equals(input.IsRequest))
                ) && 
                (
                    this.IsOnlineReservation == input.IsOnlineReservation ||
                    (this.IsOnlineReservation != null &&
                    this.IsOnlineReservation.Equals(input.IsOnlineReservation))
                ) && 
                (
                    this.ReservationSource == input.ReservationSource ||
                    (this.ReservationSource != null &&
                    this.ReservationSource.Equals(input.ReservationSource))
                ) && 
                (
                    this.NotificationSent == input.NotificationSent ||
                    (this.NotificationSent != null &&
                    this.NotificationSent.Equals(input.NotificationSent))
                ) && 
                (
                    this.NotificationSentDate == input.NotificationSentDate ||
                    (this.NotificationSentDate != null &&
                    this.NotificationSentDate.Equals(input.NotificationSentDate))
                ) && 
                (
                    this.NotificationDescription == input.NotificationDescription ||
                    (this.NotificationDescription != null &&
                    this.NotificationDescription.Equals(input.NotificationDescription))
                ) && 
                (
                    this.NotificationPreference == input.NotificationPreference ||
                    (this.NotificationPreference != null &&
                    this.NotificationPreference.Equals(input.NotificationPreference))
                ) && 
                (
                    this.Tables == input.Tables ||
                    this.Tables != null &&
                    input.Tables != null &&
                    this.Tables.SequenceEqual(input.Tables)
                ) && 
                (
                    this.TablesAlternative == input.TablesAlternative ||
                    this.TablesAlternative != null &&
                    input.TablesAlternative != null &&
                    this.TablesAlternative.SequenceEqual(input.TablesAlternative)
                ) && 
                (
                    this.RoomPreference == input.RoomPreference ||
                    this.RoomPreference != null &&
                    input.RoomPreference != null &&
                    this.RoomPreference.SequenceEqual(input.RoomPreference)
                ) && 
                (
                    this.Contact == input.Contact ||
                    (this.Contact != null &&
                    this.Contact.Equals(input.Contact))
                ) && 
                (
                    this.HotelRoomIds == input.HotelRoomIds ||
                    this.HotelRoomIds != null &&
                    input.HotelRoomIds != null &&
                    this.HotelRoomIds.SequenceEqual(input.HotelRoomIds)
                ) && 
                (
                    this.PaymentRequired == input.PaymentRequired ||
                    (this.PaymentRequired != null &&
                    this.PaymentRequired.Equals(input.PaymentRequired))
                ) && 
                (
                    this.PaymentDeposited == input.PaymentDeposited ||
                    (this.PaymentDeposited != null &&
                    this.PaymentDeposited.Equals(input.PaymentDeposited))
                ) && 
                (
                    this.ReservationReconfirmed == input.ReservationReconfirmed ||
                    (this.ReservationReconfirmed != null &&
                    this.ReservationReconfirmed.Equals(input.ReservationReconfirmed))
                ) && 
                (
                    this.HasFunction == input.HasFunction ||
                    (this.HasFunction != null &&
                    this.HasFunction.Equals(input.HasFunction))
                ) && 
                (
                    this.CreatedAt == input.CreatedAt ||
                    (this.CreatedAt != null &&
                    this.CreatedAt.Equals(input.CreatedAt))
                ) && 
                (
                    this.FunctionBlocks == input.FunctionBlocks ||
                    this.FunctionBlocks != null &&
                    input.FunctionBlocks != null &&
                    this.FunctionBlocks.SequenceEqual(input.FunctionBlocks)
                ) && 
                (
                    this.AppProviderId == input.AppProviderId ||
                    (this.AppProviderId != null &&
                    this.AppProviderId.Equals(input.AppProviderId))
                ) && 
                (
                    this.TablePreferenceIds == input.TablePreferenceIds ||
                    this.TablePreferenceIds != null &&
                    input.TablePreferenceIds != null &&
                    this.TablePreferenceIds.SequenceEqual(input.TablePreferenceIds)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // unchecked keeps the repeated multiply-and-add from throwing OverflowException even
            // in a build with overflow checking on. With up to 38 steps of multiplying by 59, the
            // value wraps many times, which does no harm to a hash.
            unchecked // Overflow is fine, just wrap
            {
                // 41 is the seed and 59 the multiplier applied before each non-null field is
                // added, so a field's position changes its effect. Trace with only Id = 5 and
                // IsWalkin = false set: 41 * 59 + 5 = 2424, then 2424 * 59 + 0 = 143016. A false
                // bool hashes to 0 but still takes part, and every other field is null and
                // skipped.
                int hashCode = 41;
                // A null field is skipped rather than added as zero, so an object with every field
                // null hashes to 41. Objects that Equals calls equal feed the same value for each
                // field, so they hash alike, as long as the nested item types and Contact keep
                // their hashes in step with their Equals. Unequal objects may still collide.
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                // String fields hash by their exact text, which matches the case-sensitive string
                // comparison in Equals.
                if (this.Type != null)
                    hashCode = hashCode * 59 + this.Type.GetHashCode();
                if (this.ContactId != null)
                    hashCode = hashCode * 59 + this.ContactId.GetHashCode();
                if (this.NumPeople != null)
                    hashCode = hashCode * 59 + this.NumPeople.GetHashCode();
                if (this.NumChildren != null)
                    hashCode = hashCode * 59 + this.NumChildren.GetHashCode();
                if (this.Date != null)
                    hashCode = hashCode * 59 + this.Date.GetHashCode();
                if (this.StartTime != null)
                    hashCode = hashCode * 59 + this.StartTime.GetHashCode();
                if (this.EndTime != null)
                    hashCode = hashCode * 59 + this.EndTime.GetHashCode();
                if (this.Note != null)
                    hashCode = hashCode * 59 + this.Note.GetHashCode();
                if (this.StatusGuest != null)
                    hashCode = hashCode * 59 + this.StatusGuest.GetHashCode();
                // Lists go through ListHashCode instead of List<T>.GetHashCode, which does not
                // look at items. That way two distinct lists with the same items in the same order
                // hash alike, matching the SequenceEqual test in Equals.
                if (this.Flags != null)
                    hashCode = hashCode * 59 + ListHashCode(this.Flags);
                if (this.RefMainReservationId != null)
                    hashCode = hashCode * 59 + this.RefMainReservationId.GetHashCode();
                if (this.RefAlternativeReservationId != null)
                    hashCode = hashCode * 59 + this.RefAlternativeReservationId.GetHashCode();
                if (this.Preference != null)
                    hashCode = hashCode * 59 + this.Preference.GetHashCode();
                if (this.IsWalkin != null)
                    hashCode = hashCode * 59 + this.IsWalkin.GetHashCode();
                if (this.IsPartOfSeries != null)
                    hashCode = hashCode * 59 + this.IsPartOfSeries.GetHashCode();
                if (this.IsLastOfSeries != null)
                    hashCode = hashCode * 59 + this.IsLastOfSeries.GetHashCode();
                if (this.IsStartOfSeries != null)
                    hashCode = hashCode * 59 + this.IsStartOfSeries.GetHashCode();
                if (this.IsRequest != null)
                    hashCode = hashCode * 59 + this.IsRequest.GetHashCode();
                if (this.IsOnlineReservation != null)
                    hashCode = hashCode * 59 + this.IsOnlineReservation.GetHashCode();
                if (this.ReservationSource != null)
                    hashCode = hashCode * 59 + this.ReservationSource.GetHashCode();
                if (this.NotificationSent != null)
                    hashCode = hashCode * 59 + this.NotificationSent.GetHashCode();
                if (this.NotificationSentDate != null)
                    hashCode = hashCode * 59 + this.NotificationSentDate.GetHashCode();
                if (this.NotificationDescription != null)
                    hashCode = hashCode * 59 + this.NotificationDescription.GetHashCode();
                if (this.NotificationPreference != null)
                    hashCode = hashCode * 59 + this.NotificationPreference.GetHashCode();
                if (this.Tables != null)
                    hashCode = hashCode * 59 + ListHashCode(this.Tables);
                if (this.TablesAlternative != null)
                    hashCode = hashCode * 59 + ListHashCode(this.TablesAlternative);
                if (this.RoomPreference != null)
                    hashCode = hashCode * 59 + ListHashCode(this.RoomPreference);
                // Contact adds its own GetHashCode, so whether that agrees with the Contact check
                // in Equals depends on that type.
                if (this.Contact != null)
                    hashCode = hashCode * 59 + this.Contact.GetHashCode();
                if (this.HotelRoomIds != null)
                    hashCode = hashCode * 59 + ListHashCode(this.HotelRoomIds);
                if (this.PaymentRequired != null)
                    hashCode = hashCode * 59 + this.PaymentRequired.GetHashCode();
                if (this.PaymentDeposited != null)
                    hashCode = hashCode * 59 + this.PaymentDeposited.GetHashCode();
                if (this.ReservationReconfirmed != null)
                    hashCode = hashCode * 59 + this.ReservationReconfirmed.GetHashCode();
                if (this.HasFunction != null)
                    hashCode = hashCode * 59 + this.HasFunction.GetHashCode();
                if (this.CreatedAt != null)
                    hashCode = hashCode * 59 + this.CreatedAt.GetHashCode();
                if (this.FunctionBlocks != null)
                    hashCode = hashCode * 59 + ListHashCode(this.FunctionBlocks);
                if (this.AppProviderId != null)
                    hashCode = hashCode * 59 + this.AppProviderId.GetHashCode();
                if (this.TablePreferenceIds != null)
                    hashCode = hashCode * 59 + ListHashCode(this.TablePreferenceIds);
                // The hash is computed from current property values and list contents. If any of
                // them change after the object is put in a HashSet or used as a Dictionary key, it
                // stays filed under the old hash and lookups no longer find it.
                return hashCode;
            }
        }

        /// <summary>
        /// Hashes a list by content and order with the same 41 seed and 59 multiplier as
        /// GetHashCode, so lists that SequenceEqual accepts give equal results when their items
        /// hash consistently. The list must not be null, and every caller checks that first. An
        /// empty list returns 41, so a null list, which the caller skips, and an empty list usually
        /// give different object hashes, in line with Equals treating them as different.
        /// </summary>
        private static int ListHashCode<T>(List<T> list)
        {
            unchecked
            {
                int hash = 41;
                // Each item is folded in as hash * 59 + itemHash, and a null item counts as 0. For
                // items hashing to 3 and then 7: (41 * 59 + 3) * 59 + 7 = 2422 * 59 + 7 = 142905.
                // Swapping them gives 2426 * 59 + 3 = 143137, so order changes the result, as it
                // does for SequenceEqual.
                foreach (T item in list)
                    hash = hash * 59 + (item == null ? 0 : item.GetHashCode());
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked: the iterator ends at once and yields no ValidationResult. No
            // property carries a validation attribute either, so Validator accepts every instance,
            // including one with every field null or a negative NumPeople. The method is an
            // explicit interface implementation, reachable only through an IValidatableObject
            // reference, which is how Validator calls it.
            yield break;
        }
    }

}
