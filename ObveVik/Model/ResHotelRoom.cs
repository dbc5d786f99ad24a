using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A hotel room of a hotel unit.
    /// </summary>
    [DataContract]
    public class ResHotelRoom
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "hotel_room_name", EmitDefaultValue = false)]
        public string HotelRoomName { get; set; }
    }
}
