using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// The function sheet of a reservation.
    /// </summary>
    [DataContract]
    public class ResFunction
    {
        /// <summary>
        /// Gets or Sets ReservationId
        /// </summary>
        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        /// <summary>
        /// Gets or Sets FunctionBlocks
        /// </summary>
        [DataMember(Name = "function_blocks", EmitDefaultValue = false)]
        public List<ResFunctionBlock> FunctionBlocks { get; set; }
    }
}
