using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Persons in one room at one time of day.
    /// </summary>
    [DataContract]
    public class ResStatisticsRoomUtilizationRooms
    {
        [DataMember(Name = "room_id_selretor", EmitDefaultValue = false)]
        public int? RoomIdSelretor { get; set; }

        [DataMember(Name = "room_name", EmitDefaultValue = false)]
        public string RoomName { get; set; }

        [DataMember(Name = "num_people", EmitDefaultValue = false)]
        public int? NumPeople { get; set; }
    }
}
