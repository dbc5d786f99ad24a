using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Event payload sent when the note of a day changes.
    /// </summary>
    [DataContract]
    public class EvtNote
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }

        [DataMember(Name = "date", EmitDefaultValue = false)]
        public string Date { get; set; }
    }
}
