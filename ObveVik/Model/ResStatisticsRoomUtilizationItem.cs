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
        [DataMember(Name = "time_of_day", EmitDefaultValue = false)]
        public string TimeOfDay { get; set; }

        [DataMember(Name = "num_people", EmitDefaultValue = false)]
        public int? NumPeople { get; set; }

        [DataMember(Name = "rooms", EmitDefaultValue = false)]
        public List<ResStatisticsRoomUtilizationRooms> Rooms { get; set; }
    }
}
