using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when a guest books online.
    /// </summary>
    [DataContract]
    public class EvtOnlineReservation
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }
    }
}
