using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A language of the notification texts; Language is its code.
    /// </summary>
    [DataContract]
    public class ResLanguage
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name = "language", EmitDefaultValue = false)]
        public string Language { get; set; }
    }
}
