using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A hotel room that reservations can refer to.
    /// </summary>
    [DataContract]
    public class ResAdminHotelRoom
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminHotelRoom" /> class.
        /// </summary>
        public ResAdminHotelRoom(int? id = default, int? unitId = default, int? order = default, string hotelRoomName = default)
        {
            this.Id = id;
            this.UnitId = unitId;
            this.Order = order;
            this.HotelRoomName = hotelRoomName;
        }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "unit_id", EmitDefaultValue = false)]
        public int? UnitId { get; set; }

        [DataMember(Name = "hotel_room_name", EmitDefaultValue = false)]
        public string HotelRoomName { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }
    }
}
