/*
 * One selectable phone area code with its display label, sort position and default flag, read and
 * written under the snake_case names given in each DataMember.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A phone area code offered when entering phone numbers.
    /// </summary>
    [DataContract]
    public class ResAdminPhoneAreaCode
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        /// <summary>
        /// e.g. "+43".
        /// </summary>
        [DataMember(Name = "phone_area_code", EmitDefaultValue = false)]
        public string PhoneAreaCode { get; set; }

        [DataMember(Name = "label", EmitDefaultValue = false)]
        public string Label { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        /// <summary>
        /// Null means the flag was not sent, which is not the same as false.
        /// </summary>
        [DataMember(Name = "is_default", EmitDefaultValue = false)]
        public bool? IsDefault { get; set; }
    }
}
