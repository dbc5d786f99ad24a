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
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets IdSelretor
        /// </summary>
        [DataMember(Name = "id_selretor", EmitDefaultValue = false)]
        public int? IdSelretor { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Tables
        /// </summary>
        [DataMember(Name = "tables", EmitDefaultValue = false)]
        public List<ResTable> Tables { get; set; }

        /// <summary>
        /// The room as a room preference of a reservation.
        /// </summary>
        /// <returns>ResRoomInfo</returns>
        public ResRoomInfo ToResRoomInfo()
        {
            return new ResRoomInfo { Id = Id, Name = Name };
        }
    }
}
