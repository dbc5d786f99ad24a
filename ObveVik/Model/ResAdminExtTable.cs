using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A table of the cash register system that a table can be linked to.
    /// </summary>
    [DataContract]
    public class ResAdminExtTable
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "room_name", EmitDefaultValue = false)]
        public string RoomName { get; set; }

        [DataMember(Name = "table_name", EmitDefaultValue = false)]
        public string TableName { get; set; }

        [DataMember(Name = "order", EmitDefaultValue = false)]
        public int? Order { get; set; }
    }
}
