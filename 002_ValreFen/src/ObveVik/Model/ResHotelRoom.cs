using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A hotel room of a hotel unit.
    /// </summary>
    [DataContract]
    public class ResHotelRoom
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets HotelRoomName
        /// </summary>
        [DataMember(Name = "hotel_room_name", EmitDefaultValue = false)]
        public string HotelRoomName { get; set; }
    }
}
