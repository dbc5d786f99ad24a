using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Mandatory setting of one contact field.
    /// </summary>
    [DataContract]
    public class ReqMandatoryField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqMandatoryField" /> class.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <param name="fieldName">FieldName.</param>
        /// <param name="mandatory">Mandatory.</param>
        /// <param name="mandatoryFromPax">MandatoryFromPax.</param>
        public ReqMandatoryField(int? id = default, string fieldName = default, bool? mandatory = default, int? mandatoryFromPax = default)
        {
            this.Id = id;
            this.FieldName = fieldName;
            this.Mandatory = mandatory;
            this.MandatoryFromPax = mandatoryFromPax;
        }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "field_name", EmitDefaultValue = false)]
        public string FieldName { get; set; }

        [DataMember(Name = "mandatory", EmitDefaultValue = false)]
        public bool? Mandatory { get; set; }

        [DataMember(Name = "mandatory_from_pax", EmitDefaultValue = false)]
        public int? MandatoryFromPax { get; set; }
    }
}
