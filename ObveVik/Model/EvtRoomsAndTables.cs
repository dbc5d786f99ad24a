using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when rooms or tables change.
    /// </summary>
    [DataContract]
    public class EvtRoomsAndTables
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }
    }
}
