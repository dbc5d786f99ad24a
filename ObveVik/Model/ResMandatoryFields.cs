using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of storing the mandatory fields, with the fields as stored.
    /// </summary>
    [DataContract]
    public class ResMandatoryFields
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "mandatory_fields", EmitDefaultValue = false)]
        public List<ResMandatoryField> MandatoryFields { get; set; }
    }
}
