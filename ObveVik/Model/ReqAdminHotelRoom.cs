using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A hotel room to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminHotelRoom
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminHotelRoom" /> class.
        /// </summary>
        public ReqAdminHotelRoom(int? unitId = default, string hotelRoomName = default, int? order = default)
        {
            this.UnitId = unitId;
            this.HotelRoomName = hotelRoomName;
            this.Order = order;
        }

        [DataMember(Name = "unit_id", EmitDefaultValue = false)]
        public int? UnitId { get; set; }

        [DataMember(Name = "hotel_room_name", EmitDefaultValue = false)]
        public string HotelRoomName { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }
    }
}
