using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The rooms of the gastronomy.
    /// </summary>
    [DataContract]
    public class ResRoomList
    {
        /// <summary>
        /// Gets or Sets Rooms
        /// </summary>
        [DataMember(Name = "rooms", EmitDefaultValue = false)]
        public List<ResRoom> Rooms { get; set; }
    }
}
