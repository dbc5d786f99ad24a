/*
 * Data contract for one hotel unit as exchanged with the server. Every member is nullable and is
 * left out of the serialized output while null, so a partly filled unit sends only the fields that
 * are set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A hotel unit (building, floor, ...) with its rooms.
    /// </summary>
    [DataContract]
    public class ResAdminHotelUnit
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "unit_name", EmitDefaultValue = false)]
        public string UnitName { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        /// <summary>
        /// Stays null, not an empty list, when the server sends no rooms.
        /// </summary>
        [DataMember(Name = "hotel_rooms", EmitDefaultValue = false)]
        public List<ResAdminHotelRoom> HotelRooms { get; set; }
    }
}
