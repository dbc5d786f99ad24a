using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A room to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminRoom
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "short_name", EmitDefaultValue = false)]
        public string ShortName { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        [DataMember(Name = "is_outside", EmitDefaultValue = false)]
        public bool? IsOutside { get; set; }

        /// <summary>
        /// Whether guests may ask for this room when booking online.
        /// </summary>
        [DataMember(Name = "online_room_request_availible", EmitDefaultValue = false)]
        public bool? OnlineRoomRequestAvailible { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }
    }
}
