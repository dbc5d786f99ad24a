using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Tables already taken in a time range.
    /// </summary>
    [DataContract]
    public class ResTableAvailibility
    {
        [DataMember(Name = "table_ids_occupied", EmitDefaultValue = false)]
        public List<string> TableIdsOccupied { get; set; }
    }
}
