using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A phone area code to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminPhoneAreaCode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminPhoneAreaCode" /> class.
        /// </summary>
        public ReqAdminPhoneAreaCode(string phoneAreaCode = default, string label = default, int? order = default, bool? isDefault = default)
        {
            this.PhoneAreaCode = phoneAreaCode;
            this.Label = label;
            this.Order = order;
            this.IsDefault = isDefault;
        }

        /// <summary>
        /// e.g. "+43".
        /// </summary>
        [DataMember(Name = "phone_area_code", EmitDefaultValue = false)]
        public string PhoneAreaCode { get; set; }

        [DataMember(Name = "label", EmitDefaultValue = false)]
        public string Label { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        [DataMember(Name = "is_default", EmitDefaultValue = false)]
        public bool? IsDefault { get; set; }
    }
}
