using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A notification text rendered for preview, placeholders filled in.
    /// </summary>
    [DataContract]
    public class ResAdminTextPreview
    {
        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
