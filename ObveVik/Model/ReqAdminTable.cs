using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A table to create or change.
    /// </summary>
    [DataContract]
    public class ReqAdminTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqAdminTable" /> class.
        /// </summary>
        public ReqAdminTable(int? roomId = default, string name = default, int? minCapacity = default, int? maxCapacity = default, int? priority = default, bool? active = default, int? order = default, string externalTableId = default)
        {
            this.RoomId = roomId;
            this.Name = name;
            this.MinCapacity = minCapacity;
            this.MaxCapacity = maxCapacity;
            this.Priority = priority;
            this.Active = active;
            this.Order = order;
            this.ExternalTableId = externalTableId;
        }

        [DataMember(Name = "room_id", EmitDefaultValue = false)]
        public int? RoomId { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "min_capacity", EmitDefaultValue = false)]
        public int? MinCapacity { get; set; }

        [DataMember(Name = "max_capacity", EmitDefaultValue = false)]
        public int? MaxCapacity { get; set; }

        /// <summary>
        /// Assignment priority; 50 is medium.
        /// </summary>
        [DataMember(Name = "priority", EmitDefaultValue = false)]
        public int? Priority { get; set; }

        [DataMember(Name = "active", EmitDefaultValue = false)]
        public bool? Active { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }

        /// <summary>
        /// Table of the cash register system this table is linked to.
        /// </summary>
        [DataMember(Name = "external_table_id", EmitDefaultValue = false)]
        public string ExternalTableId { get; set; }
    }
}
