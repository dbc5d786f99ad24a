using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A list print profile to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminListPrintProfile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminListPrintProfile" /> class.
        /// </summary>
        public ReqAdminListPrintProfile(string profileName = default, int? order = default, List<ResAdminListPrintEntry> columns = default)
        {
            this.ProfileName = profileName;
            this.Order = order;
            this.Columns = columns;
        }

        [DataMember(Name = "profile_name", EmitDefaultValue = false)]
        public string ProfileName { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        [DataMember(Name = "columns", EmitDefaultValue = false)]
        public List<ResAdminListPrintEntry> Columns { get; set; }
    }
}
