using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// An employee to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminEmployee
    {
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
        /// Time credit in seconds.
        /// </summary>
        [DataMember(Name = "time_credit", EmitDefaultValue = false)]
        public int? TimeCredit { get; set; }
    }
}
