using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Plain result of a call: Success, or the ErrorMessage that says why not.
    /// </summary>
    [DataContract]
    public class Res
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }
    }
}
