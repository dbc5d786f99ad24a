/*
 * A group of tables from one room that may be booked together. It has its own capacity range,
 * priority and active flag, stored apart from the values on each table, and it nests full
 * ResAdminTable objects.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Tables of one room that can be booked together.
    /// </summary>
    [DataContract]
    public class ResAdminTableCombination
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "tables", EmitDefaultValue = false)]
        public List<ResAdminTable> Tables { get; set; }

        /// <summary>
        /// These capacities belong to the combination as a whole; nothing in this class derives
        /// them from Tables.
        /// </summary>
        [DataMember(Name = "min_capacity", EmitDefaultValue = false)]
        public int? MinCapacity { get; set; }

        [DataMember(Name = "max_capacity", EmitDefaultValue = false)]
        public int? MaxCapacity { get; set; }

        [DataMember(Name = "priority", EmitDefaultValue = false)]
        public int? Priority { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }
    }
}
