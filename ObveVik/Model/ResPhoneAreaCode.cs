using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A phone area code offered for mobile numbers.
    /// </summary>
    [DataContract]
    public class ResPhoneAreaCode
    {
        [DataMember(Name = "phone_area_code", EmitDefaultValue = false)]
        public string PhoneAreaCode { get; set; }
    }
}
