using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of storing the opening times of a special day.
    /// </summary>
    [DataContract]
    public class ResAdminSpecialReservationTimeChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }
    }
}
