using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A notification text with its placeholders filled in.
    /// </summary>
    [DataContract]
    public class ResTextPreview
    {
        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
