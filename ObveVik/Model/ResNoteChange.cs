using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of storing the note of a day, with the note as stored.
    /// </summary>
    [DataContract]
    public class ResNoteChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "note", EmitDefaultValue = false)]
        public ResNote Note { get; set; }
    }
}
