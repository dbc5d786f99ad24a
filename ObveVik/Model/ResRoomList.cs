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
        [DataMember(Name = "rooms", EmitDefaultValue = false)]
        public List<ResRoom> Rooms { get; set; }
    }
}
