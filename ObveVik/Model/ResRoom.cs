/*
 * Describes a room and the tables it holds. ResRoomList returns these in a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// A room with its tables.
    /// </summary>
    [DataContract]
    public class ResRoom
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// IdSelretor is an int?, the same type as
        /// ResStatisticsRoomUtilizationRooms.RoomIdSelretor, whereas Id is a string.
        /// </summary>
        [DataMember(Name = "id_selretor", EmitDefaultValue = false)]
        public int? IdSelretor { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "tables", EmitDefaultValue = false)]
        public List<ResTable> Tables { get; set; }
    }
}
