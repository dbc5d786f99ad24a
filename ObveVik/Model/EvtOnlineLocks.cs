using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when online locks change; DateFrom and DateTo give the affected range.
    /// </summary>
    [DataContract]
    public class EvtOnlineLocks
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }

        [DataMember(Name = "date_from", EmitDefaultValue = false)]
        public string DateFrom { get; set; }

        [DataMember(Name = "date_to", EmitDefaultValue = false)]
        public string DateTo { get; set; }
    }
}
