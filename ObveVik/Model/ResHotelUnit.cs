/*
 * Groups a unit's name with its rooms. A response without hotel_rooms leaves HotelRooms null, so
 * check it before iterating.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A hotel unit with its rooms.
    /// </summary>
    [DataContract]
    public class ResHotelUnit
    {
        [DataMember(Name = "unit_name", EmitDefaultValue = false)]
        public string UnitName { get; set; }

        [DataMember(Name = "hotel_rooms", EmitDefaultValue = false)]
        public List<ResHotelRoom> HotelRooms { get; set; }
    }
}
