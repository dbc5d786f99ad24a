using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Mandatory settings of the contact fields.
    /// </summary>
    [DataContract]
    public class ReqMandatoryFields
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqMandatoryFields" /> class.
        /// </summary>
        /// <param name="mandatoryFields">MandatoryFields.</param>
        public ReqMandatoryFields(List<ReqMandatoryField> mandatoryFields = default)
        {
            this.MandatoryFields = mandatoryFields;
        }

        [DataMember(Name = "mandatory_fields", EmitDefaultValue = false)]
        public List<ReqMandatoryField> MandatoryFields { get; set; }
    }
}
