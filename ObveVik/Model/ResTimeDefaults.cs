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
        [DataMember(Name = "show_from", EmitDefaultValue = false)]
        public string ShowFrom { get; set; }

        [DataMember(Name = "show_to", EmitDefaultValue = false)]
        public string ShowTo { get; set; }

        [DataMember(Name = "standard_duration", EmitDefaultValue = false)]
        public string StandardDuration { get; set; }
    }
}
