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
        /// Gets or Sets NumPeople
        /// </summary>
        [DataMember(Name = "num_people", EmitDefaultValue = false)]
        public int? NumPeople { get; set; }

        /// <summary>
        /// Gets or Sets NumChildren
        /// </summary>
        [DataMember(Name = "num_children", EmitDefaultValue = false)]
        public int? NumChildren { get; set; }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        /// <summary>
        /// Gets or Sets StartTime
        /// </summary>
        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        /// <summary>
        /// Gets or Sets EndTime
        /// </summary>
        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }

        /// <summary>
        /// Gets or Sets Note
        /// </summary>
        [DataMember(Name = "note", EmitDefaultValue = false)]
        public string Note { get; set; }

        /// <summary>
        /// Gets or Sets Flags
        /// </summary>
        [DataMember(Name = "flags", EmitDefaultValue = false)]
        public List<string> Flags { get; set; }

        /// <summary>
        /// Gets or Sets TableIds
        /// </summary>
        [DataMember(Name = "table_ids", EmitDefaultValue = false)]
        public List<string> TableIds { get; set; }

        /// <summary>
        /// Gets or Sets TableIdsAlternative
        /// </summary>
        [DataMember(Name = "table_ids_alternative", EmitDefaultValue = false)]
        public List<string> TableIdsAlternative { get; set; }

        /// <summary>
        /// Gets or Sets RoomPreferenceIds
        /// </summary>
        [DataMember(Name = "room_preference_ids", EmitDefaultValue = false)]
        public List<string> RoomPreferenceIds { get; set; }

        /// <summary>
        /// Gets or Sets ContactId
        /// </summary>
        [DataMember(Name = "contact_id", EmitDefaultValue = false)]
        public string ContactId { get; set; }

        /// <summary>
        /// Gets or Sets HotelRoomIds
        /// </summary>
        [DataMember(Name = "hotel_room_ids", EmitDefaultValue = false)]
        public List<string> HotelRoomIds { get; set; }

        /// <summary>
        /// Gets or Sets IsRequest
        /// </summary>
        [DataMember(Name = "is_request", EmitDefaultValue = false)]
        public bool? IsRequest { get; set; }

        /// <summary>
        /// Gets or Sets PaymentRequired
        /// </summary>
        [DataMember(Name = "payment_required", EmitDefaultValue = false)]
        public bool? PaymentRequired { get; set; }

        /// <summary>
        /// Gets or Sets FunctionBlocks
        /// </summary>
        [DataMember(Name = "function_blocks", EmitDefaultValue = false)]
        public List<ResFunctionBlock> FunctionBlocks { get; set; }

        /// <summary>
        /// Gets or Sets AutoAssign
        /// </summary>
        [DataMember(Name = "auto_assign", EmitDefaultValue = false)]
        public bool? AutoAssign { get; set; }

        /// <summary>
        /// Gets or Sets UdpReload
        /// </summary>
        [DataMember(Name = "udp_reload", EmitDefaultValue = false)]
        public bool? UdpReload { get; set; }
    }
}
