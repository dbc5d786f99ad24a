using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of storing a contact, with the contact as stored.
    /// </summary>
    [DataContract]
    public class ResContactChange
    {
        /// <summary>
        /// Gets or Sets Success
        /// </summary>
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        /// <summary>
        /// Gets or Sets ErrorMessage
        /// </summary>
        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or Sets Contact
        /// </summary>
        [DataMember(Name = "contact", EmitDefaultValue = false)]
        public ResContact Contact { get; set; }
    }
}
