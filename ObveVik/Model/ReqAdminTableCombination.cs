/*
 * Describes a combination of tables, listed by id in TableIds. Its room, capacity, priority and
 * active fields use the same wire names as ReqAdminTable's. It has no constructor, name or order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A table combination to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminTableCombination
    {
        [DataMember(Name = "room_id", EmitDefaultValue = false)]
        public int? RoomId { get; set; }

        /// <summary>
        /// A null list is left out of the body. EmitDefaultValue applies only to the property, so
        /// null entries inside the list are still written.
        /// </summary>
        [DataMember(Name = "table_ids", EmitDefaultValue = false)]
        public List<int?> TableIds { get; set; }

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
