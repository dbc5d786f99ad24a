using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of creating, changing or deleting a flag: the flags afterwards, and for a dry delete the
    /// reservations that carry the flag.
    /// </summary>
    [DataContract]
    public class ResAdminFlagChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "flags", EmitDefaultValue = false)]
        public List<ResAdminFlag> Flags { get; set; }

        [DataMember(Name = "affected_reservations", EmitDefaultValue = false)]
        public ResAdminAffectedReservations AffectedReservations { get; set; }
    }
}
