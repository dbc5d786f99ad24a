using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of creating or changing a list print profile.
    /// </summary>
    [DataContract]
    public class ResAdminListPrintProfileChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "print_profile", EmitDefaultValue = false)]
        public ResAdminListPrintProfile PrintProfile { get; set; }
    }
}
