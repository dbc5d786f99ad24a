using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when a guest cancels a reservation online.
    /// </summary>
    [DataContract]
    public class EvtOnlineCancellation
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }
    }
}
