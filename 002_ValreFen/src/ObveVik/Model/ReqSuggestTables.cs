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
        /// <summary>
        /// Gets or Sets NumPeople
        /// </summary>
        [DataMember(Name = "num_people", EmitDefaultValue = false)]
        public int? NumPeople { get; set; }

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
        /// Gets or Sets RoomPreferenceIds
        /// </summary>
        [DataMember(Name = "room_preference_ids", EmitDefaultValue = false)]
        public List<string> RoomPreferenceIds { get; set; }
    }
}
