using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of deleting a room, or with onlyCheck what deleting it would touch.
    /// </summary>
    [DataContract]
    public class ResAdminRoomDeleteChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "changes", EmitDefaultValue = false)]
        public ResAdminRoomDeleteInfo Changes { get; set; }
    }
}
