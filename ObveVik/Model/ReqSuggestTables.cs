/*
 * Holds the party size, date, time range and preferred room ids that a table suggestion is based
 * on; null members are left out, and times stay unparsed strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Asks the server for tables that fit a reservation.
    /// </summary>
    [DataContract]
    public class ReqSuggestTables
    {
        [DataMember(Name = "num_people", EmitDefaultValue = false)]
        public int? NumPeople { get; set; }

        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }

        [DataMember(Name = "start_time", EmitDefaultValue = false)]
        public string StartTime { get; set; }

        [DataMember(Name = "end_time", EmitDefaultValue = false)]
        public string EndTime { get; set; }

        /// <summary>
        /// An empty list is still sent, since only null is omitted.
        /// </summary>
        [DataMember(Name = "room_preference_ids", EmitDefaultValue = false)]
        public List<string> RoomPreferenceIds { get; set; }
    }
}
