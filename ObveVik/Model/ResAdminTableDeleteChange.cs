using System.Runtime.Serialization;

namespace ObveVik.Model
{
    /// <summary>
    /// Result of deleting a table, or with dry what deleting it would touch.
    /// </summary>
    [DataContract]
    public class ResAdminTableDeleteChange
    {
        [DataMember(Name = "success", EmitDefaultValue = false)]
        public bool? Success { get; set; }

        [DataMember(Name = "error_message", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "affected_combinations", EmitDefaultValue = false)]
        public int? AffectedCombinations { get; set; }

        [DataMember(Name = "affected_reservations", EmitDefaultValue = false)]
        public ResAdminAffectedReservations AffectedReservations { get; set; }
    }
}
