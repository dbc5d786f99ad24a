/*
 * Has only Success and ErrorMessage; no stored times come back, and members absent from the
 * response stay null.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of storing weekly opening times.
    /// </summary>
    [DataContract]
    public class ResAdminGeneralReservationTimeChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }
    }
}
