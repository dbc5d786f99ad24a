using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Default times: the range shown in the plan and the standard duration of a reservation
    /// ("HH:mm").
    /// </summary>
    [DataContract]
    public class ResTimeDefaults
    {
        /// <summary>
        /// Gets or Sets ShowFrom
        /// </summary>
        [DataMember(Name = "show_from", EmitDefaultValue = false)]
        public string ShowFrom { get; set; }

        /// <summary>
        /// Gets or Sets ShowTo
        /// </summary>
        [DataMember(Name = "show_to", EmitDefaultValue = false)]
        public string ShowTo { get; set; }

        /// <summary>
        /// Gets or Sets StandardDuration
        /// </summary>
        [DataMember(Name = "standard_duration", EmitDefaultValue = false)]
        public string StandardDuration { get; set; }
    }
}
