/*
 * Ties a reservation, by ReservationId, to the blocks of its function sheet. An unset list is
 * omitted when serialized and stays null when read back, so null and empty differ.
 */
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
        [DataMember(Name = "reservation_id", EmitDefaultValue = false)]
        public int? ReservationId { get; set; }

        [DataMember(Name = "function_blocks", EmitDefaultValue = false)]
        public List<ResFunctionBlock> FunctionBlocks { get; set; }
    }
}
