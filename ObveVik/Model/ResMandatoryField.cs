/*
 * Holds one contact field's requirement rule, as listed in ResMandatoryFields.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Whether a contact field is mandatory, from MandatoryFromPax persons on.
    /// </summary>
    [DataContract]
    public class ResMandatoryField
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "field_name", EmitDefaultValue = false)]
        public string FieldName { get; set; }

        [DataMember(Name = "mandatory", EmitDefaultValue = false)]
        public bool? Mandatory { get; set; }

        /// <summary>
        /// Gives a person count: with 6 here, the field is required from a party of 6 on. Null
        /// means no such count was sent.
        /// </summary>
        [DataMember(Name = "mandatory_from_pax", EmitDefaultValue = false)]
        public int? MandatoryFromPax { get; set; }
    }
}
