/*
 * Server reply to a hotel unit create or change: Success and ErrorMessage report the outcome, and
 * HotelUnit carries the unit itself.
 */
using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of creating or changing a hotel unit.
    /// </summary>
    [DataContract]
    public class ResAdminHotelUnitChange
    {
        /// <summary>
        /// As a bool?, false is still serialized; only null is omitted.
        /// </summary>
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "hotel_unit", EmitDefaultValue = false)]
        public ResAdminHotelUnit HotelUnit { get; set; }
    }
}
