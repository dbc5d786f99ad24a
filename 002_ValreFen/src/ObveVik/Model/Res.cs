using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Plain result of a call: Success, or the ErrorMessage that says why not.
    /// </summary>
    [DataContract]
    public class Res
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
    }
}
