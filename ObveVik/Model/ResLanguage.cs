using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A language of the notification texts; Language is its code.
    /// </summary>
    [DataContract]
    public class ResLanguage
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "language", EmitDefaultValue = false)]
        public string Language { get; set; }
    }
}
