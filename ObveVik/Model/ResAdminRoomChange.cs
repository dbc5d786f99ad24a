using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of creating or changing a room; a create returns the new room.
    /// </summary>
    [DataContract]
    public class ResAdminRoomChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "room", EmitDefaultValue = false)]
        public ResAdminRoom Room { get; set; }
    }
}
