using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The phone area code to use by default.
    /// </summary>
    [DataContract]
    public class ReqDefaultPhoneAreaCode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqDefaultPhoneAreaCode" /> class.
        /// </summary>
        public ReqDefaultPhoneAreaCode(string phoneAreaCode = default)
        {
            this.PhoneAreaCode = phoneAreaCode;
        }

        [DataMember(Name = "phone_area_code", EmitDefaultValue = false)]
        public string PhoneAreaCode { get; set; }
    }
}
