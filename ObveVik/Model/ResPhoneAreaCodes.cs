using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The phone area codes and the default one.
    /// </summary>
    [DataContract]
    public class ResPhoneAreaCodes
    {
        [DataMember(Name = "area_codes", EmitDefaultValue = false)]
        public List<ResPhoneAreaCode> AreaCodes { get; set; }

        [DataMember(Name = "default_area_code", EmitDefaultValue = false)]
        public ResPhoneAreaCode DefaultAreaCode { get; set; }
    }
}
