using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A salutation and the language it belongs to.
    /// </summary>
    [DataContract]
    public class ResSalutation
    {
        [DataMember(Name = "salutation", EmitDefaultValue = false)]
        public string Salutation { get; set; }

        [DataMember(Name = "language_code", EmitDefaultValue = false)]
        public string LanguageCode { get; set; }
    }
}
