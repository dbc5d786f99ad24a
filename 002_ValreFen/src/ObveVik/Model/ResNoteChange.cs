using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of storing the note of a day, with the note as stored.
    /// </summary>
    [DataContract]
    public class ResNoteChange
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
        /// Gets or Sets Note
        /// </summary>
        [DataMember(Name = "note", EmitDefaultValue = false)]
        public ResNote Note { get; set; }
    }
}
