using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Whether a contact field is mandatory, from MandatoryFromPax persons on.
    /// </summary>
    [DataContract]
    public class ResMandatoryField
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets FieldName
        /// </summary>
        [DataMember(Name = "field_name", EmitDefaultValue = false)]
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or Sets Mandatory
        /// </summary>
        [DataMember(Name = "mandatory", EmitDefaultValue = false)]
        public bool? Mandatory { get; set; }

        /// <summary>
        /// Gets or Sets MandatoryFromPax
        /// </summary>
        [DataMember(Name = "mandatory_from_pax", EmitDefaultValue = false)]
        public int? MandatoryFromPax { get; set; }
    }
}
