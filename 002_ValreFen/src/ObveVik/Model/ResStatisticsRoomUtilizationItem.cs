using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Utilization at one time of day, in total and per room.
    /// </summary>
    [DataContract]
    public class ResStatisticsRoomUtilizationItem
    {
        /// <summary>
        /// Gets or Sets TimeOfDay
        /// </summary>
        [DataMember(Name = "time_of_day", EmitDefaultValue = false)]
        public string TimeOfDay { get; set; }

        /// <summary>
        /// Gets or Sets NumPeople
        /// </summary>
        [DataMember(Name = "num_people", EmitDefaultValue = false)]
        public int? NumPeople { get; set; }

        /// <summary>
        /// Gets or Sets Rooms
        /// </summary>
        [DataMember(Name = "rooms", EmitDefaultValue = false)]
        public List<ResStatisticsRoomUtilizationRooms> Rooms { get; set; }
    }
}
