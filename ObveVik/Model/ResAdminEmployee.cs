using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An employee as the admin settings list it.
    /// </summary>
    [DataContract]
    public class ResAdminEmployee
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "firstname", EmitDefaultValue = false)]
        public string Firstname { get; set; }

        [DataMember(Name = "lastname", EmitDefaultValue = false)]
        public string Lastname { get; set; }

        /// <summary>
        /// Role 1 (read only) to 5 (administrator), see EmployeeRoles.
        /// </summary>
        [DataMember(Name = "permission", EmitDefaultValue = false)]
        public int? Permission { get; set; }

        /// <summary>
        /// Login key of the employee, shown as QR code.
        /// </summary>
        [DataMember(Name = "api_key", EmitDefaultValue = false)]
        public string ApiKey { get; set; }

        /// <summary>
        /// Time credit in seconds.
        /// </summary>
        [DataMember(Name = "time_credit", EmitDefaultValue = false)]
        public int? TimeCredit { get; set; }
    }
}
