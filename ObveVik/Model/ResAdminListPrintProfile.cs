using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A profile for printing the reservation list: which columns, in which order.
    /// </summary>
    [DataContract]
    public class ResAdminListPrintProfile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResAdminListPrintProfile" /> class.
        /// </summary>
        public ResAdminListPrintProfile(int? id = default, string profileName = default, int? order = default, List<ResAdminListPrintEntry> columns = default)
        {
            this.Id = id;
            this.ProfileName = profileName;
            this.Order = order;
            this.Columns = columns;
        }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "profile_name", EmitDefaultValue = false)]
        public string ProfileName { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        [DataMember(Name = "columns", EmitDefaultValue = false)]
        public List<ResAdminListPrintEntry> Columns { get; set; }
    }
}
