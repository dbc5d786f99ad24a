/*
 * Gathers party size, date and times as strings, contact, flags and several id lists into one
 * request body. Each member is omitted when null, so a change can carry only the members that are
 * set; an empty list is not null and is written as [].
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Creates or changes a reservation. Tables, rooms and hotel rooms are sent as ids; AutoAssign
    /// lets the server pick the tables.
    /// </summary>
    [DataContract]
    public class ReqReservation
    {
        /// <summary>
        /// NumPeople and NumChildren are separate counts; a value of 0 is still sent, as only null
        /// is skipped.
        /// </summary>
        [DataMember(Name = "num_people", EmitDefaultValue = false)]
        public int? NumPeople { get; set; }

        [DataMember(Name = "num_children", EmitDefaultValue = false)]
        public int? NumChildren { get; set; }

        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        [DataMember(Name = "flags", EmitDefaultValue = false)]
        public List<string> Flags { get; set; }

        [DataMember(Name = "table_ids", EmitDefaultValue = false)]
        public List<string> TableIds { get; set; }

        /// <summary>
        /// The alternative table ids are a second list next to TableIds; this class does not check
        /// that the two lists differ.
        /// </summary>
        [DataMember(Name = "table_ids_alternative", EmitDefaultValue = false)]
        public List<string> TableIdsAlternative { get; set; }

        [DataMember(Name = "room_preference_ids", EmitDefaultValue = false)]
        public List<string> RoomPreferenceIds { get; set; }

        [DataMember(Name = "contact_id", EmitDefaultValue = false)]
        public string ContactId { get; set; }

        [DataMember(Name = "hotel_room_ids", EmitDefaultValue = false)]
        public List<string> HotelRoomIds { get; set; }

        [DataMember(Name = "is_request", EmitDefaultValue = false)]
        public bool? IsRequest { get; set; }

        [DataMember(Name = "payment_required", EmitDefaultValue = false)]
        public bool? PaymentRequired { get; set; }

        /// <summary>
        /// FunctionBlocks reuses the response type ResFunctionBlock inside a request.
        /// </summary>
        [DataMember(Name = "function_blocks", EmitDefaultValue = false)]
        public List<ResFunctionBlock> FunctionBlocks { get; set; }

        /// <summary>
        /// AutoAssign is sent alongside TableIds; nothing here stops both from being set together.
        /// </summary>
        [DataMember(Name = "auto_assign", EmitDefaultValue = false)]
        public bool? AutoAssign { get; set; }

        [DataMember(Name = "udp_reload", EmitDefaultValue = false)]
        public bool? UdpReload { get; set; }
    }
}
