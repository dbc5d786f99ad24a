/*
 * Reports Success or ErrorMessage for a hotel room change and carries the room as returned; a
 * response without hotel_room leaves HotelRoom null.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of creating or changing a hotel room.
    /// </summary>
    [DataContract]
    public class ResAdminHotelRoomChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "hotel_room", EmitDefaultValue = false)]
        public ResAdminHotelRoom HotelRoom { get; set; }
    }
}
