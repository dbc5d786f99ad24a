using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of storing a contact, with the contact as stored.
    /// </summary>
    [DataContract]
    public class ResContactChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "contact", EmitDefaultValue = false)]
        public ResContact Contact { get; set; }
    }
}
