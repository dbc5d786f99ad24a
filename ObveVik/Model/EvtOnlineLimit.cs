using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when the online or walk-in limits change. It carries no date.
    /// </summary>
    [DataContract]
    public class EvtOnlineLimit
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }
    }
}
